// Stand-in for the engine's assets (Resources, AssetBundle, TextAsset, Font...): the art is not here, so every asset asked for is a blank placeholder, holding what the start says it holds (EngineHost.RegisterAsset); a bundle loaded whole gives the assets asked of it by name, a folder (LoadAll) those asked of it under its path.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get { return ""; } }
	}

	public class Font : Object
	{
	}

	public enum TextAnchor
	{
		UpperLeft = 0,
		UpperCenter = 1,
		UpperRight = 2,
		MiddleLeft = 3,
		MiddleCenter = 4,
		MiddleRight = 5,
		LowerLeft = 6,
		LowerCenter = 7,
		LowerRight = 8
	}

	public class ResourceRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}

	public class AssetBundleRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
		public Object[] allAssets { get; internal set; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> s_assets = new Dictionary<string, Object>();

		// 같은 경로, 같은 형은 같은 자리 (one placeholder per path and type, as the engine gives one asset)
		internal static Object Placeholder(Dictionary<string, Object> cache, string path, Type type)
		{
			string key = type.FullName + ":" + path;
			Object asset;
			if (cache.TryGetValue(key, out asset) && asset)
				return asset;
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (type == typeof(Object) || type == typeof(GameObject))
				asset = EngineHost.CreateAsset(name);
			else if (typeof(Component).IsAssignableFrom(type))
				asset = EngineHost.CreateAsset(name).GetComponent(type);
			else if (!type.IsAbstract && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				asset = (Object)Activator.CreateInstance(type, true);
			if (asset == null)
				return null;
			asset.name = name;
			cache[key] = asset;
			EngineHost.BuildAsset(path, asset);
			return asset;
		}

		public static Object Load(string path) { return Placeholder(s_assets, path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Placeholder(s_assets, path, typeof(T)); }
		public static Object Load(string path, Type systemTypeInstance) { return Placeholder(s_assets, path, systemTypeInstance); }

		// 폴더를 통째로 읽으면 그 아래에서 이름으로 물어 본 것들 (a folder loaded whole gives the assets asked of it under its path, the start's among them)
		public static T[] LoadAll<T>(string path) where T : Object
		{
			EngineHost.BuildAsset(path, null);
			List<T> list = new List<T>();
			foreach (KeyValuePair<string, Object> asset in s_assets)
				if (asset.Key.StartsWith(typeof(T).FullName + ":" + path + "/") && asset.Value)
					list.Add((T)asset.Value);
			return list.ToArray();
		}

		public static ResourceRequest LoadAsync(string path) { return LoadAsync<Object>(path); }

		public static ResourceRequest LoadAsync<T>(string path) where T : Object
		{
			return new ResourceRequest { asset = Load<T>(path), m_done = true };
		}

		public static void UnloadAsset(Object assetToUnload) { }

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { m_done = true }; }
	}

	public class AssetBundle : Object
	{
		readonly Dictionary<string, Object> m_assets = new Dictionary<string, Object>();

		public bool Contains(string name) { return true; }

		public T LoadAsset<T>(string name) where T : Object { return (T)Resources.Placeholder(m_assets, name, typeof(T)); }

		public AssetBundleRequest LoadAssetAsync(string name) { return LoadAssetAsync(name, typeof(Object)); }
		public AssetBundleRequest LoadAssetAsync<T>(string name) { return LoadAssetAsync(name, typeof(T)); }

		public AssetBundleRequest LoadAssetAsync(string name, Type type)
		{
			Object asset = Resources.Placeholder(m_assets, name, type);
			return new AssetBundleRequest { asset = asset, allAssets = new[] { asset }, m_done = true };
		}

		// 통째로 읽으면 이름으로 물어 본 것들 (loaded whole, a bundle gives the assets asked of it by name, the start's among them)
		public T[] LoadAllAssets<T>() where T : Object { return Array.ConvertAll(LoadAll(typeof(T)), asset => (T)asset); }

		public AssetBundleRequest LoadAllAssetsAsync<T>() { return new AssetBundleRequest { allAssets = LoadAll(typeof(T)), m_done = true }; }

		Object[] LoadAll(Type type)
		{
			List<Object> list = new List<Object>();
			foreach (Object asset in m_assets.Values)
				if (type.IsInstanceOfType(asset) && asset)
					list.Add(asset);
			return list.ToArray();
		}
	}

	public static class Caching
	{
		static readonly HashSet<string> s_cached = new HashSet<string>();

		public static bool ready { get { return true; } }
		public static int expirationDelay { get; set; }
		public static long maximumAvailableDiskSpace { get; set; }

		public static bool IsVersionCached(string url, int version) { return s_cached.Contains(version + ":" + url); }
		public static bool MarkAsUsed(string url, int version) { return IsVersionCached(url, version); }
		internal static void Add(string url, int version) { s_cached.Add(version + ":" + url); }
	}
}
