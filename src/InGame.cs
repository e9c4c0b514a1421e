/*
 * Runs the in-game scene view and creates the objects the server sends. Awake builds the
 * InGameController. Start then sets up the main camera's per-layer cull distances, the UI and the
 * sound, and launches long-running coroutines that empty the controller's hero and monster
 * creation queues. Server snapshots arrive through CreateObjects, which registers hero and monster
 * data in the controller at once. It then spawns heroes, monsters, drops and NPCs over several
 * frames while moving the loading bar forward. Effects and other pooled objects come from the
 * resource pool when one exists; otherwise they are loaded and instantiated directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class InGame : View {
	/// <summary>
	/// Cached GameUI. The getter searches the scene only while this is null, and Unity's overloaded
	/// null check also treats a destroyed component as null, so a destroyed UI causes a fresh
	/// search on the next access.
	/// </summary>
	protected GameUI _gameUI;
	public GameUI gameUI {
		get {
			if (_gameUI == null) {
				_gameUI = GameObject.FindObjectOfType<GameUI>();
			}
			return _gameUI;
		}
	}
	
    protected InGameController inGameController;
	/// <summary>
	/// The setter casts with as, so assigning any controller that is not an InGameController stores
	/// null. Every ((InGameController)Controller) cast below depends on Awake having set a real
	/// one.
	/// </summary>
	public override IViewController Controller {
        get { return inGameController; }
		protected set { inGameController = value as InGameController; }
	}

	/// <summary>
	/// Found and cached the same way as gameUI. It stays null when the scene has no CameraControl,
	/// which is why CameraDamageAction and FollowBackCamera check it first.
	/// </summary>
	protected CameraControl _cameraControl;
	public CameraControl cameraControl {
		get {
			if (_cameraControl == null) {
				_cameraControl = GameObject.FindObjectOfType<CameraControl>();
			}
			return _cameraControl;
		}
	}
	
	/// <summary>
	/// Written only by PlayBGM, so these hold the last track and loop flag requested through it.
	/// </summary>
	public string PlayedBgmKey { get; protected set; }
	public bool PlayedBgmLoop { get; protected set; }

    public override void Awake() {
		// Awake runs before Start, so the controller already exists when Start and the creation
		// coroutines cast Controller.
		Controller = new InGameController(this, PhotonOperationCommon.PhotonConnectType.TestServer);
	}
	

	protected virtual void Start() {        
        
        InitCullDistance();
        // Makes sure the main camera carries a CameraControl, so the lazy cameraControl lookup has
        // something to find.
        if (Camera.main.GetComponent<CameraControl>() == null) {
            Camera.main.gameObject.AddComponent<CameraControl>();
        }
	    
        gameUI.UpdateQuestNpc += OnUpdateQuestNpc;     //InGameController에서 퀘스트 수행상태가 변경될때
	    gameUI.InitializeCharacterInfo();
        gameUI.SetContinent();
        gameUI.CloseTargetInfo();

        int typetemp = SceneManager.GetActiveScene().name.Split('_').Length;

		if(Config.instance.SelectedPlayCharacter.MainQuestId == 1) {
			gameUI.OpenStartAdventurePopup();
		}

		// Any music still playing is stopped and preloaded tracks are cleared, but only once the
		// sound controller reports it is initialized.
		if(SoundController.Instance.Initialized) {
			SoundController.Instance.ClearPreloadedBgm();
            SoundController.Instance.StopBgm(true);
		}
            
		// These coroutines are started by name because StopCoroutine with a string, as used in
		// OnDestroy, only halts coroutines started with that same string.
		StartCoroutine("CreateMonsterCoroutine");
        StartCoroutine("CreateHeroCoroutine");
        StartCoroutine("StartGC");
	}

	public void CameraDamageAction() {
		if (cameraControl == null) {
			return;
		}

		cameraControl.DamageAction(0.3f);
	}
	
	public void FollowBackCamera(bool flag) {
        if (cameraControl == null) 
            return;

		cameraControl.FollowingBack = flag;
	}

	/// <summary>
	/// Waits in 60-second steps forever until OnDestroy stops it or the object goes away.
	/// </summary>
	IEnumerator StartGC()
	{
   		while(true) { 
        	yield return new WaitForSeconds(60);
        }
  	}

	void OnDestroy() {
		StopCoroutine("StartGC");
	}

	/// <summary>
	/// Finds the NPC object by its zero-padded name and sets its QuestComplete flag. For example,
	/// id 15 becomes npc_0015. NPCs not currently in the scene are skipped.
	/// </summary>
	public void OnUpdateQuestNpc(int nNpcId, bool bVisible)
	{
		string sNpcName = "npc_" + nNpcId.ToString("0000");
		GameObject useNpcGameObject = GameObject.Find(sNpcName);
		if (useNpcGameObject != null)
		{
			useNpcGameObject.GetComponent<NPCControl>().QuestComplete = bVisible;
		}
	}

    public void UpdateMonsterPosition(Vector3 position, long lnInstanceId)
    {
        gameUI.UpdateMonsterOnMap(lnInstanceId, position);
    }

    public void RemoveMonsterMinimap(long lnInstanceId)
    {
        gameUI.RemoveMonsterOnMap(lnInstanceId);
    }

    static float[] _CullDistances = null;
    /// <summary>
    /// Builds, once per run, the 32-entry array that Camera.layerCullDistances expects, indexed by
    /// layer number. Layers left at 0 cull at the camera's far clip plane. Every named layer must
    /// exist, because NameToLayer returns -1 for an unknown name and indexing with -1 throws.
    /// </summary>
    static void InitCullDistance() {
        if(_CullDistances == null) {
            _CullDistances = new float[32];
            _CullDistances[LayerMask.NameToLayer("Cull Far")] = 65;
            _CullDistances[LayerMask.NameToLayer("Cull Middle")] = 40;
            _CullDistances[LayerMask.NameToLayer("Cull Near")] = 30;
            _CullDistances[LayerMask.NameToLayer("Npc")] = 40;
            _CullDistances[LayerMask.NameToLayer("User")] = 40;
            _CullDistances[LayerMask.NameToLayer("Mob")] = 30;
            _CullDistances[LayerMask.NameToLayer("Effect")] = 20;
            _CullDistances[LayerMask.NameToLayer("Pet")] = 40;
        }

        // Assigned on every call, not only the first, so whichever camera is Camera.main at that
        // moment receives the cached distances.
        Camera.main.layerCullDistances = _CullDistances;
    }

    /// <summary>
    /// After a 3-second wait, if the monster's object still exists, plays its dead sound and
    /// removes the object, its minimap marker and its controller data, then refreshes the monster
    /// count.
    /// </summary>
    public IEnumerator RemoveObject(int nKillerID, long lnInstanceId)
	{
		yield return new WaitForSeconds(3);
		CMonsterObject go = ((InGameController)Controller).FindMonster(lnInstanceId);
        if (null != go)
        {
            go.PlayDeadSound();
            go.RemoveObject();
            _gameUI.RemoveMonsterOnMap(lnInstanceId);
            ((InGameController)Controller).RemoveMonsterManger(nKillerID, lnInstanceId);
            ((InGameController)Controller).UpdateMonsterCount();
        }

        //서버에서 매니저 데이터가 생성되었지만, 클라이언트에서 생성되지 않은 몬스터는, 매니져로규에서 삭제해준다.
        if (null != ((InGameController)Controller).FindMonsterData(lnInstanceId)) {
            ((InGameController)Controller).RemoveMonsterManger(nKillerID, lnInstanceId);
            ((InGameController)Controller).UpdateMonsterCount();
        }

    }
	
    /// <summary>
    /// Runs the drop on its own coroutine so the caller returns immediately.
    /// </summary>
    public void CreateDelayedDrop(ClientCommon.PacketData.PDDropObject dropObject, long lnMonsterInstanceId) {
        StartCoroutine(CreateDropObject(dropObject, lnMonsterInstanceId));
    }

    /// <summary>
    /// While the monster's data is still registered, the drop waits until that monster's Hp is 0 or
    /// lower, so the item appears only after the death. With no data, StartCoroutine runs through
    /// to CreateDropItem during the call itself.
    /// </summary>
    IEnumerator CreateDropObject(ClientCommon.PacketData.PDDropObject dropObject, long lnMonsterInstanceId) {
        Mob mob = ((InGameController)Controller).FindMonsterData(lnMonsterInstanceId);
        if(mob != null) {
            yield return new WaitUntil(() => mob.Hp <= 0 || mob == null);
        }
        ((InGameController)Controller).CreateDropItem(dropObject);
        yield return null;
    }

    /// <summary>
    /// Registers every hero and monster snapshot in the controller before any object is spawned, so
    /// id lookups such as FindMonsterData can succeed while the coroutine is still spawning over
    /// later frames. bFirst is not passed, so it takes its default of true.
    /// </summary>
    public void CreateObjects(ClientCommon.PacketData.PDAccountHero myAccountHero, ClientCommon.PacketData.PDAccountHero[] accountHeroes, ClientCommon.PacketData.PDMonsterInstance[] monsters = null, ClientCommon.PacketData.PDDropObject[] dropObjects = null, List<Npc> npcList = null) {
        if(monsters != null) {
            for(int i = 0; i < monsters.Length; ++i) {
                ((InGameController)Controller).AddMonsterData(monsters[i]);
            }
        }

        if(accountHeroes != null) {
            for(int i = 0; i < accountHeroes.Length; ++i) {
                ((InGameController)Controller).AddHeroData(accountHeroes[i]);
            }
        }

		StartCoroutine(CreateObjectsCoroutine(myAccountHero, accountHeroes, monsters, dropObjects, npcList));
	}

    /**
    @brief InGame의 생성관리 코루틴
    @param myAccountHero 본 클라이언트가 조종하는 히어로의 PDAccountHero 데이터
    @param accountHeroes 당장 화면에 나타나는 히어로의 PDAccountHero 데이터들
    @param monsters 당장 화면에 나타나는 몬스터의 PDMonsterInstance 데이터들
    @param dropObjects 당장 화면에 나타나는 드롭 아이템의 PDDropObject 데이터들
    @param npcList 당장 화면에 나타나는 Npc 데이터들
    @param bFirst 초기접속인지 여부
    */
	public IEnumerator CreateObjectsCoroutine(ClientCommon.PacketData.PDAccountHero myAccountHero, ClientCommon.PacketData.PDAccountHero[] accountHeroes, ClientCommon.PacketData.PDMonsterInstance[] monsters = null, ClientCommon.PacketData.PDDropObject[] dropObjects = null, List<Npc> npcList = null, bool bFirst = true) {
        // On a first load the player's own hero is created before any other object.
        if (bFirst) {
			((InGameController)Controller).CreatePlayerObject(myAccountHero);
		}

		if (bFirst) {
			gameUI.SendLog(this.gameObject.scene.name, 0);
		}        
        
		if (gameUI != null) {
            gameUI.SetLoadingProgressValue(0.58f);
        }
        
		
		// Heroes fill the loading bar from 0.58 toward 0.66 in equal steps. For example, with 4
		// heroes, index 2 sets 0.58 + 2 * 0.02 = 0.62. Progress is set and a frame yielded only
		// when CreateUserObject returns true, so failed creations pass within the same frame.
		if (accountHeroes != null) {
			for(int i = 0; i < accountHeroes.Length; ++i) {
                if(((InGameController)Controller).CreateUserObject(accountHeroes[i])) {
                    if (gameUI != null) {
                        gameUI.SetLoadingProgressValue(0.58f + (i * (0.08f / accountHeroes.Length)));
                    }
                    yield return null;
                }
			}
		}

		if (bFirst) {
			gameUI.SendLog(this.gameObject.scene.name, 20);
		}

		if (gameUI != null) {
			gameUI.SetLoadingProgressValue(0.66f);
		}
        
		
		// Monsters fill the next band, 0.66 toward 0.74, under the same rule: only a successful
		// CreateMonster updates progress and yields.
		if (monsters != null) {
			for(int i = 0; i < monsters.Length; ++i) {
				if(((InGameController)Controller).CreateMonster(monsters[i])) {
                    if (gameUI != null) {
                        gameUI.SetLoadingProgressValue(0.66f + (i * (0.08f / monsters.Length)));
                    }
                    yield return null;
                }
			}
		}

		if (bFirst) {
			gameUI.SendLog(this.gameObject.scene.name, 40);
		}        

		if (gameUI != null) {
			gameUI.SetLoadingProgressValue(0.74f);
		}
        

		// Drops fill 0.74 toward 0.82 and yield one frame after every item, whatever
		// CreateDropItem does.
		if (dropObjects != null) {
			for (int i = 0; i < dropObjects.Length; ++i) {				
				((InGameController)Controller).CreateDropItem(dropObjects[i]);
                if (gameUI != null) {
                    gameUI.SetLoadingProgressValue(0.74f + (i * (0.08f / dropObjects.Length)));
                }

                yield return null;
			}
		}

		if (bFirst) {
			gameUI.SendLog(this.gameObject.scene.name, 60);
		}        

		if (gameUI != null) {
			gameUI.SetLoadingProgressValue(0.82f);
		}
        
		
		// Each NPC is built by its own CreateNpcAsync coroutine, which is started but not awaited,
		// so NPCs may still be loading after the bar reaches 0.9.
		if (npcList != null) {
            Debug.Log("Npc Count : " + npcList.Count);
            for (int i = 0; i < npcList.Count; ++i) {

                StartCoroutine(((InGameController)Controller).CreateNpcAsync(npcList[i]));
                if (gameUI != null) {
                    gameUI.SetLoadingProgressValue(0.82f + (i * (0.08f / npcList.Count)));
                }
                yield return null;
			}
		}

		if (bFirst) {
			gameUI.SendLog(this.gameObject.scene.name, 80);
		}        

        
		if (gameUI != null) {
			gameUI.SetLoadingProgressValue(0.9f);
		}

        
		
		
        // This runs only after every batch above has been spawned or started, so the scene change
        // ends once heroes, monsters and drops are in place.
        if (bFirst) {
            Debug.Log("MainQuest :: " + Config.instance.SelectedPlayCharacter.MainQuestId);
            if (gameUI != null) {
				gameUI.SetQuest1();
				gameUI.SetContinent();
                gameUI.EndSceneChange();
                gameUI.ReleaseSceneData();
                gameUI.SendLog(this.gameObject.scene.name, 100);
            }
			
			
			// A character saved as flying, with SelectedFlyDungeon equal to 0, re-enters flight
			// through the same handler as the flying button.
			if(Config.instance.SelectedPlayCharacter.IsFlying
			&& Config.instance.SelectedPlayCharacter.SelectedFlyDungeon == 0
			&& gameUI != null) {
				gameUI.OnClickFlyingButton();
			}

        }
    }

	/// <summary>
	/// Consumes the controller's CreateHeroList one id at a time, as long as this view exists;
	/// Unity's null check ends the loop after destruction. Ids with no hero data, an existing hero
	/// object or an entry in DicAccountAsyn are removed without yielding. Otherwise the id is added
	/// to DicAccountAsyn before CreateUserAsync starts, so the same id queued again during the
	/// async load is skipped.
	/// </summary>
	IEnumerator CreateHeroCoroutine() {
		InGameController temp = (InGameController)Controller;
		while (this != null) {
			yield return new WaitUntil(() => temp.CreateHeroList.Count != 0);

			AccountHero temp2 = temp.FindHeroData(temp.CreateHeroList[0]);
			if (temp2 == null || temp.FindHero(temp.CreateHeroList[0]) != null || temp.DicAccountAsyn.ContainsKey(temp.CreateHeroList[0]))
			{
				temp.CreateHeroList.RemoveAt(0);
				continue;
			}
			temp.DicAccountAsyn.Add(temp2.AccountHeroId, 0);
			StartCoroutine(temp.CreateUserAsync(temp2));
			temp.CreateHeroList.RemoveAt(0);
			yield return null;
		}
    }
    
    /// <summary>
    /// Same queue pattern for CreateMonsterList. Here monsters are built synchronously by
    /// CreateMonsterByData, so no in-progress set is kept. Stale ids are removed without a yield,
    /// which lets several be discarded in one frame.
    /// </summary>
    IEnumerator CreateMonsterCoroutine()
	{
        while (this != null) {
            yield return new WaitUntil(() => ((InGameController)Controller).CreateMonsterList.Count != 0);
            if (((InGameController)Controller).CreateMonsterList.Count == 0) {
                yield return null;
                continue;
            }

            Mob monster = ((InGameController)Controller).FindMonsterData(((InGameController)Controller).CreateMonsterList[0]);
            if (monster == null || ((InGameController)Controller).FindMonster(((InGameController)Controller).CreateMonsterList[0]) != null) {
                ((InGameController)Controller).CreateMonsterList.RemoveAt(0);
                continue;
            }
            else {
                ((InGameController)Controller).CreateMonsterByData(monster, 0f, 0, 0, 0);
                ((InGameController)Controller).CreateMonsterList.RemoveAt(0);
            }
                            
            yield return null;
        }
    }

	/// <summary>
	/// Creates the given NPCs synchronously, one per frame.
	/// </summary>
	IEnumerator CreateNpcCoroutine(List<Npc> npcList) {
		for (int i = 0; i < npcList.Count; ++i) {
			((InGameController)Controller).CreateNpc(npcList[i]);
			yield return null;
		}
    }
    

    /// <summary>
    /// Maps a cull tier to a distance that matches InitCullDistance: 1 gives 30 (Cull Near), 2
    /// gives 40 (Cull Middle) and 3 gives 65 (Cull Far). Any other value returns 0.
    /// </summary>
    public float GetCullDistance(int nType) {
        switch (nType) {
            case 1: return 30f;
            case 2:  return 40f;
            case 3: return 65f;
        }

        return 0.0f;
    }

	public Transform PlayCommonEffect(string effectName, Vector3 position, Quaternion rotation, float lifeTime = 3f) {
		return PopObjectInPoolAssetBundle("effect_common", effectName, position, rotation, lifeTime);
	}
    
    /// <summary>
    /// Hero effects come from one bundle per character index. For example, index 2 reads the
    /// effect_2 bundle.
    /// </summary>
    public Transform PlayHeroEffect(int characterIdx, string effectName, Vector3 position, Quaternion rotation, float lifeTime = 3f)
    { 
        return PopObjectInPoolAssetBundle("effect_" + characterIdx.ToString(), effectName, position, rotation, lifeTime);
	}

	/// <summary>
	/// Monster effect names pad the id to four digits and the skill to two. For example, monsterId
	/// 7 with skillId 2 gives mon_0007_attack02 from effect_mon. The methods below change only the
	/// suffix.
	/// </summary>
	public Transform PlayMonsterAttackEffect(int monsterId, int skillId, Vector3 position, Quaternion rotation, float lifeTime = 3f) {
		return PopObjectInPoolAssetBundle("effect_mon", "mon_" + monsterId.ToString("000#") + "_attack" + skillId.ToString("00"), position, rotation, lifeTime);
	}

	public Transform PlayMonsterAttackBulletEffect(int monsterId, int skillId, Vector3 position, Quaternion rotation, float lifeTime = 3f) {
		return PopObjectInPoolAssetBundle("effect_mon", "mon_" + monsterId.ToString("000#") + "_attack_Bullet" + skillId.ToString("00"), position, rotation, lifeTime);
	}

	public Transform PlayMonsterAttackBulletHitEffect(int monsterId, int skillId, Vector3 position, Quaternion rotation, float lifeTime = 3f) {
		return PopObjectInPoolAssetBundle("effect_mon", "mon_" + monsterId.ToString("000#") + "_attack_BulletHit" + skillId.ToString("00"), position, rotation, lifeTime);
	}

	public Transform PlayMonsterDeadEffect(int monsterId, int skillId, Vector3 position, Quaternion rotation, float lifeTime = 3f) {
		return PopObjectInPoolAssetBundle("effect_mon", "mon_" + monsterId.ToString("000#") + "_dead" + skillId.ToString("00"), position, rotation, lifeTime);
	}

	public Transform PlayMonsterSkillEffect(int monsterId, int skillId, Vector3 position, Quaternion rotation, float lifeTime = 3f) {
		return PopObjectInPoolAssetBundle("effect_mon", "mon_" + monsterId.ToString("000#") + "_skill" + skillId.ToString("00"), position, rotation, lifeTime);
	}
        
    /// <summary>
    /// Cast and hit effects do not include the monster id; the name depends only on skillId. For
    /// example, skillId 3 gives mon_skill_cast03.
    /// </summary>
    public Transform PlayMonsterCastEffect(int monsterId, int skillId, Vector3 position, Quaternion rotation, float lifeTime = 3f) {
        return PopObjectInPoolAssetBundle("effect_mon", "mon_skill_cast" + skillId.ToString("00"), position, rotation, lifeTime);
	}

	public Transform PlayMonsterHitEffect(int monsterId, int skillId, Vector3 position, Quaternion rotation, float lifeTime = 3f) {
		return PopObjectInPoolAssetBundle("effect_mon", "mon_skill_hit" + skillId.ToString("00"), position, rotation, lifeTime);
	}

	public Transform PlayMonsterBulletEffect(int monsterId, int skillId, Vector3 position, Quaternion rotation, float lifeTime = 3f) {
		return PopObjectInPoolAssetBundle("effect_mon", "mon_" + monsterId.ToString("000#") + "_skill_Bullet" + skillId.ToString("00"), position, rotation, lifeTime);
	}

	public Transform PlayMonsterBulletHitEffect(int monsterId, int skillId, Vector3 position, Quaternion rotation, float lifeTime = 3f) {
		return PopObjectInPoolAssetBundle("effect_mon", "mon_" + monsterId.ToString("000#") + "_skill_BulletHit" + skillId.ToString("00"), position, rotation, lifeTime);
	}

	/// <summary>
	/// With no pool manager, the asset is loaded from the bundle, instantiated in place and
	/// destroyed after lifeTime seconds when lifeTime is positive. With a pool manager, an object
	/// is popped under the key bundleName:assetName and moved into place. Null is returned only on
	/// the pool path, when nothing could be popped.
	/// </summary>
	public Transform PopObjectInPoolAssetBundle(string bundleName, string assetName, Vector3 position, Quaternion rotation, float lifeTime = 0) {
		GameObject go = null;

		if (ResourceContainer.Instance.GameObjectPoolManager == null) {
			go = Config.instance.LoadBundleAsset<GameObject>(bundleName, assetName);
			go = Instantiate(go, position, rotation) as GameObject;
			if (lifeTime > 0) {
				Destroy(go, lifeTime);
			}


            EditorShaderFixer.FixEditorShader(go);
            return go.transform;
		}

		go = ResourceContainer.Instance.GameObjectPoolManager.PopObject(bundleName + ":" + assetName, lifeTime, true);
		if (go != null) {
			EditorShaderFixer.FixEditorShader(go);
			go.transform.position = position;
			go.transform.rotation = rotation;
			return go.transform;
		}
        else
        {
            Debug.Log("NullNull:" + bundleName + ":" + assetName);
        }
		return null;
    }
    
	/// <summary>
	/// Same two paths as the bundle version, but keyed by a Resources path. That one string is both
	/// the Resources.Load path and the pool key.
	/// </summary>
	public Transform PopObjectInPoolResources(string key, Vector3 position, Quaternion rotation, float lifeTime = 0) {
		GameObject go = null;

		if (ResourceContainer.Instance.GameObjectPoolManager == null) {
			go = Resources.Load<GameObject>(key);
			go = Instantiate(go, position, rotation) as GameObject;
			if (lifeTime > 0) {
				Destroy(go, lifeTime);
			}
			return go.transform;
		}

		go = ResourceContainer.Instance.GameObjectPoolManager.PopObject(key, lifeTime, true);
		if (go != null) {
			go.transform.position = position;
			go.transform.rotation = rotation;
			return go.transform;
		}
		return null;
	}

	/// <summary>
	/// Calls the pool manager directly, so GameObjectPoolManager must exist; unlike the pop
	/// methods, this has no fallback.
	/// </summary>
	public void PushObjectInPool(string key, GameObject pushObject) {
		ResourceContainer.Instance.GameObjectPoolManager.PushObject(key, pushObject);
    }
	
	/// <summary>
	/// Virtual hook with an empty default that scene-specific subclasses can override.
	/// </summary>
	public virtual void PlayStartBGM() {
		
	}
    /// <summary>
    /// The key and loop flag are stored before playback, so PlayedBgmKey and PlayedBgmLoop report
    /// the last requested track.
    /// </summary>
    public void PlayBGM(string sBgmName, bool loop = true) {
		PlayedBgmKey = sBgmName;
		PlayedBgmLoop = loop;
		SoundController.Instance.PlayBgm(sBgmName, loop, false);
	}
}
