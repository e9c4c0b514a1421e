/*
 * Keeps one persistent instance holding a pool manager component and two load-tag lists; any later
 * copy removes its own component in Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResourceContainer : MonoBehaviour
{
	private static ResourceContainer _instance = null;
	public static ResourceContainer Instance 
	{
		get
		{
			return _instance;
		}
	}

	public GameObjectPoolManager GameObjectPoolManager { get; private set; }

	public List<LoadTag> BundleLoadTagList { get; private set; }
	public List<LoadTag> ResourcesLoadTagList { get; private set; }

	void Awake()
	{
		if(_instance == null)
		{
			_instance = this;
			DontDestroyOnLoad(this);
			
			BundleLoadTagList = new List<LoadTag>();
			ResourcesLoadTagList = new List<LoadTag>();

			// Initialize is public, and each call adds another GameObjectPoolManager component.
			Initialize();
		}
		else if(_instance != this)
		{
			Destroy(this);
		}
	}

	public void Initialize()
	{
		GameObjectPoolManager = gameObject.AddComponent<GameObjectPoolManager>();
		// Parents the pool's container under this persistent object, so it is kept across scene
		// loads with it.
		GameObjectPoolManager.containerTransform.SetParent(transform);
	}

	public struct LoadTag
	{
		public string name;
		public int count;

		public LoadTag(string name, int count)
		{
			this.name = name;
			this.count = count;
		}
	}
}
