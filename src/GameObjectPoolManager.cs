/*
 * Keeps one CObjectPool<GameObject> per string key. Each pool's factory clones a prefab as an
 * inactive object under a shared PoolingObjects container and names the clone after its key. Keys
 * are either a Resources path such as "Effects/Fire" or "bundle:asset" for asset bundles.
 * PopObject hands out an object and can schedule its return with a coroutine tracked in
 * _dicCoroutine. PushObject cancels that coroutine, deactivates the object and returns it to its
 * pool. Awake must run before any pool is added.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

////////////////////////////////////////
// GameObject Object Pool Manager Class
////////////////////////////////////////
public class GameObjectPoolManager : MonoBehaviour
{

    /// <summary>
    /// Variable
    /// </summary>
    private Dictionary<string, CObjectPool<GameObject>> _dicPool;

    // Time 후에 Pool로 들어갈 Object들
    private Dictionary<GameObject, Coroutine> _dicCoroutine = new Dictionary<GameObject, Coroutine>();


    /// <summary>
    /// Property
    /// </summary>
    public Transform containerTransform { get; private set; }


    public void Awake()
    {
        _dicPool = new Dictionary<string, CObjectPool<GameObject>>();
        // All pooled clones are parented here while idle.
        containerTransform = new GameObject("PoolingObjects").transform;
    }



    // 들어온 키값에 대한 prefab을 Pool에 추가
    private void AddObjectPool(string key, int creationCount, Func<GameObject> createFunction = null)
    {
        // A repeated key is ignored, so the first registration and its factory win.
        if (_dicPool.ContainsKey(key) == true)
            return;

        if (createFunction != null)
        {
            _dicPool.Add(key, new CObjectPool<GameObject>(creationCount, createFunction));
        }
        else
        {
            _dicPool.Add(key, new CObjectPool<GameObject>(creationCount, () =>
            {
                // The default factory treats the key itself as a Resources path and loads the
                // prefab once per created object.
                GameObject obj = Instantiate(Resources.Load<GameObject>(key));
                obj.transform.SetParent(containerTransform);
                obj.SetActive(false);
                obj.name = key;

                return obj;
            })); //Func<GameObject>    
        }


    }

    // Resource 폴더 안에 있는 prefab을 자동으로 Pool에 추가
    public void AddObjectPoolByResources(string resourcePath, int creationCount)
    {
        GameObject[] prefabs = Resources.LoadAll<GameObject>(resourcePath);

        for (int i = 0; i < prefabs.Length; ++i)
        {
            // For example, resourcePath "Effects" and prefab "Fire" give key "Effects/Fire", which
            // is also the path the default factory loads.
            string key = resourcePath + "/" + prefabs[i].name;
            AddObjectPool(key, creationCount);
        }
    }


    // AssetBundle 안에 있는 asset을 자동으로 Pool에 추가
    public void AddObjectPoolByAssetBundle(string bundleName, int creationCount)
    {
        AssetBundle bundle = Config.instance.GetAssetBundle(bundleName);
        // Assets are loaded here only to learn their names. Each pool's factory loads its asset
        // again through Config whenever it creates an object.
        GameObject[] assets = bundle.LoadAllAssets<GameObject>();

        for (int i = 0; i < assets.Length; ++i)
        {
            AddObjectPoolByAssetBundle(bundleName, assets[i].name, creationCount);
        }
    }

    // AssetBundle 안에 있는 asset을 자동으로 Pool에 추가
    public IEnumerator AddObjectPoolByAssetBundleAsync(string bundleName, int creationCount)
    {
        AssetBundle bundle = Config.instance.GetAssetBundleFromDic(bundleName);



        AssetBundleRequest resReq = bundle.LoadAllAssetsAsync<GameObject>();
        yield return resReq; 

        for (int i = 0; i < resReq.allAssets.Length; ++i)
        {
            // Unlike the synchronous variant, these pools clone the asset object that is already
            // loaded.
            AddObjectPoolByAssetBundle(bundleName, (GameObject)resReq.allAssets[i], creationCount);
        }
    }

    // AssetBundle에 있는 asset을 Pool에 추가
    public void AddObjectPoolByAssetBundle(string bundleName, GameObject gmObj, int creationCount)
    {
        // For example, bundle "ui" and asset "Button" give key "ui:Button".
        string key = bundleName + ":" + gmObj.name;

        AddObjectPool(key, creationCount, () =>
        {
            GameObject obj = Instantiate(gmObj);
            obj.transform.SetParent(containerTransform);
            obj.SetActive(false);
            obj.name = key;

            return obj;
        }); //Func<GameObject>    

    }

    // AssetBundle에 있는 asset을 Pool에 추가
    public void AddObjectPoolByAssetBundle(string bundleName, string assetName, int creationCount)
    {
        string key = bundleName + ":" + assetName;

        AddObjectPool(key, creationCount, () =>
        {
            GameObject go = Config.instance.LoadBundleAsset<GameObject>(bundleName, assetName);
            GameObject obj = Instantiate(go);
            obj.transform.SetParent(containerTransform);
            obj.SetActive(false);
            obj.name = key;

            return obj;
         }); //Func<GameObject>    

    }

    // Pool에 있는 객체 제거
    public void RemoveObjectPool(string key)
    {
        if (_dicPool.ContainsKey(key) == false)
            return;

        GameObject removeGO = null;

        // Only objects currently in the pool are destroyed. Objects handed out earlier stay alive,
        // and pushing them back later under this key is ignored.
        while (_dicPool[key].Count > 0)
        {
            removeGO = _dicPool[key].Pop();
            Destroy(removeGO);
        }

        _dicPool.Remove(key);
    }

    // Pool에서 객체를 불러옴
    public GameObject PopObject(string key, float lifetime = 0, bool activate = true)
    {
        // Returns null for an unknown key or when the pool yields null.
        if (_dicPool.ContainsKey(key) == false)
            return null;

        GameObject popObject = _dicPool[key].Pop();

        if (popObject == null)
        {
            Debug.Log(key + " :: NULL");
            return null;
        }

        popObject.SetActive(activate);
        // World position and rotation are reset, but the object stays parented under the
        // container.
        popObject.transform.position = Vector3.zero;
        popObject.transform.rotation = Quaternion.identity;

        // 일정시간 후에 다시 Pool로 들어가는 객체라면 동작됨
        if (lifetime > 0)
        {
            // Any existing timer for the same object is stopped first, so at most one timed return
            // is pending per object.
            if (_dicCoroutine.ContainsKey(popObject) == true)
            {
                Coroutine curCoroutine = _dicCoroutine[popObject];

                StopCoroutine(curCoroutine);
                _dicCoroutine.Remove(popObject);
            }

            _dicCoroutine.Add(popObject, StartCoroutine(PushObjectAfterTime(key, popObject, lifetime)));
        }

        return popObject;
    }

    // Pool로 객체를 다시 넣음
    public void PushObject(string key, GameObject pushObject)
    {
        // A null object or an unknown key leaves the object untouched, including any pending timed
        // return.
        if (_dicPool.ContainsKey(key) == false || pushObject == null)
            return;

        // 일정시간 후에 다시 Pool로 들어가는 객체인 경우 코루틴 제거
        if (_dicCoroutine.ContainsKey(pushObject) == true)
        {
            // Cancelling the timer stops a manual push from being followed by a second push of the
            // same object when its lifetime ends.
            Coroutine curCoroutine = _dicCoroutine[pushObject];

            StopCoroutine(curCoroutine);
            _dicCoroutine.Remove(pushObject);
        }

        pushObject.SetActive(false);
        pushObject.transform.SetParent(containerTransform);

        _dicPool[key].Push(pushObject);
    }

	// 해당 키의 Pool이 있는지 확인
	public bool ContainsKey(string key)
	{
		return _dicPool.ContainsKey(key);
	}

    // Time 후에 객체를 Pool로 다시 넣음
    private IEnumerator PushObjectAfterTime(string key, GameObject pushObject, float time)
    {
        // WaitForSeconds uses scaled time, so a paused game also delays the return. PushObject
        // then removes this coroutine's own entry.
        yield return new WaitForSeconds(time);
        PushObject(key, pushObject);
    }
}
