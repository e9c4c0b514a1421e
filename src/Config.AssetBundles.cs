using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The asset bundles loaded at the start and the assets and fonts taken from them.
/// </summary>
public partial class Config
{
	#region Asset bundles

	/// <summary>
	/// Bundle entries from the auth server, each "path prefix`path suffix`version".
	/// </summary>
	public List<string> VersionList { get; set; } = new List<string>();

	/// <summary>
	/// Placed between the prefix and the suffix of each VersionList entry.
	/// </summary>
	public string AssetBundleVersion { get; set; }

	/// <summary>
	/// The loaded bundles by url and version ("url" + version).
	/// </summary>
	public Dictionary<string, AssetBundleRef> AssetBundleRefList { get; set; } = new Dictionary<string, AssetBundleRef>();

	/// <summary>
	/// The loaded bundles by bundle name, filled as they are asked for.
	/// </summary>
	public Dictionary<string, AssetBundle> AssetBundlesDic { get; set; } = new Dictionary<string, AssetBundle>();

	public Dictionary<string, GameObject> GuiPoolList { get; set; } = new Dictionary<string, GameObject>();

	/// <summary>
	/// The bundle loaded from that url and version, or null.
	/// </summary>
	public AssetBundle GetAssetBundle(string sUrl, int nVersion)
	{
		AssetBundleRef abRef;
		if (AssetBundleRefList.TryGetValue(sUrl + nVersion.ToString(), out abRef))
			return abRef.assetBundle;

		return null;
	}

	/// <summary>
	/// The loaded bundle of that name (the last part of its url), or null.
	/// </summary>
	public AssetBundle GetAssetBundle(string sBundleName)
	{
		foreach (AssetBundleRef abRef in AssetBundleRefList.Values)
		{
			string sUrl = abRef.url;
			int nQuery = sUrl.IndexOf('?');
			if (nQuery >= 0)
				sUrl = sUrl.Substring(0, nQuery);

			string sName = sUrl.Substring(sUrl.LastIndexOf('/') + 1);
			int nDot = sName.LastIndexOf('.');
			if (nDot > 0)
				sName = sName.Substring(0, nDot);

			if (sName == sBundleName)
				return abRef.assetBundle;
		}

		return null;
	}

	public AssetBundle GetAssetBundleFromDic(string sBundleName)
	{
		AssetBundle assetBundle;
		if (!AssetBundlesDic.TryGetValue(sBundleName, out assetBundle) || assetBundle == null)
		{
			assetBundle = GetAssetBundle(sBundleName);
			if (assetBundle != null)
				AssetBundlesDic[sBundleName] = assetBundle;
		}

		return assetBundle;
	}

	/// <summary>
	/// The asset of that name and type from the named bundle; null when the bundle is not loaded.
	/// When the bundle has no such asset, the fallback asset is taken, if one is named.
	/// </summary>
	public T LoadBundleAsset<T>(string sBundleName, string sAssetName, string sFallbackBundleName = null, string sFallbackAssetName = null) where T : Object
	{
		if (sFallbackBundleName != null && !ContainsBundleAsset(sBundleName, sAssetName))
			return LoadBundleAsset<T>(sFallbackBundleName, sFallbackAssetName);

		AssetBundle assetBundle = GetAssetBundleFromDic(sBundleName);
		if (assetBundle == null)
			return null;

		return assetBundle.LoadAsset<T>(sAssetName);
	}

	public bool ContainsBundleAsset(string sBundleName, string sAssetName)
	{
		AssetBundle assetBundle = GetAssetBundleFromDic(sBundleName);
		return assetBundle != null && assetBundle.Contains(sAssetName);
	}

	#endregion

	#region Fonts

	private Font m_font;

	/// <summary>
	/// Takes the font of the current language from that language's resource bundle.
	/// </summary>
	public void InitializeFont()
	{
		m_font = LoadBundleAsset<Font>("res_" + Language, "Font");
	}

	/// <summary>
	/// Gives every text under the object the current language's font.
	/// </summary>
	public void SetObjectFont(GameObject go)
	{
		if (go == null || m_font == null)
			return;

		foreach (Text text in go.GetComponentsInChildren<Text>(true))
			text.font = m_font;
	}

	/// <summary>
	/// Gives every text of the scene (the game UI's, the character monitor's) the current
	/// language's font.
	/// </summary>
	public void SetGameUIFont()
	{
		SetSceneFont();
	}

	public void SetCharacterMonitorFont()
	{
		SetSceneFont();
	}

	private void SetSceneFont()
	{
		if (m_font == null)
			return;

		foreach (Text text in Object.FindObjectsOfType<Text>())
			text.font = m_font;
	}

	public void SetGUIPoolFont()
	{
		foreach (GameObject go in GuiPoolList.Values)
			SetObjectFont(go);
	}

	#endregion
}
