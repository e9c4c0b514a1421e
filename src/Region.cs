/*
 * Sets up the region scene view. Awake creates the RegionController and preloads the current
 * continent's type 1 monster prefabs, taking the continent id from the loaded scene's name. Start
 * wires up the GameUI and preloads region background music. PlayStartBGM resumes a paused track or
 * picks a different random track, and registers itself so the next track is chosen when the
 * current one ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Region : InGame
{
    #region CONFIGURATION
    private RegionController _controller;
    const int _regionBGMCount = 3;
    /// <summary>
    /// Static, so the last track index carries over into later Region instances.
    /// </summary>
    static int _bgmIdx = 0;
    #endregion

    #region PROPERTIES
    /// <summary>
    /// Assigning any controller that is not a RegionController stores null.
    /// </summary>
    public override IViewController Controller { get { return _controller; } protected set { _controller = value as RegionController; } }
    #endregion

    #region METHODS
    #region Unity
    public override void Awake()
    {
        // The controller is created before the monster preload, since that coroutine reads
        // MonsterResManager through Controller.
        Controller = new RegionController(this);

        for(int idx = 0; idx < SceneManager.sceneCount; idx++) {
            Scene scene = SceneManager.GetSceneAt(idx);

            if(scene.name.Contains("Region")) {
                // The continent id is the token after the first underscore. For example,
                // "Region_3" gives 3, and a non-numeric token makes int.Parse throw.
                int continentId = int.Parse(scene.name.Split('_')[1]);
                PreinstantiateMonsterAll(continentId);
                break;
            }
        }
    }

	protected override void Start()
	{
		base.Start();
        _gameUI = GameObject.Find("GameUI").GetComponent<GameUI>();
        _gameUI.RegisterHandlers(_controller);
        _gameUI.ShowRightBottomBattleMenu(true);
        _gameUI.InitializeCharacterInfo();
        _gameUI.ShowLeftTopMenu(true);
        _gameUI.ShowRightTopMenu(true);
        _gameUI.ShowQuestInfo(true);
        _gameUI.SetQuest1();

        // This preloads "BGM_S_Region_00" through "BGM_S_Region_02".
        for(int idx = 0; idx < _regionBGMCount; idx++)
            SoundController.Instance.PreloadBgm("BGM_S_Region_" + idx.ToString("00"));
    }
    #endregion

    public void PreinstantiateMonsterAll(int nContinentId)
    {
        Continent con = Config.instance.ContinentList.Find(a => a.ContinentId == nContinentId);
        StartCoroutine(StartInstantiateMonsterAll(con.ContinentMonsterList.FindAll(a => a.Type == 1)));
    }

    private IEnumerator StartInstantiateMonsterAll(List<ContinentMonster> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (((InGameController)Controller).MonsterResManager.ContainsKey(list[i].MonsterCharacterId) == false)
            {
                // The asset name pads the id with "000#". For example, id 12 loads "mon_0012".
                AssetBundleRequest async = Config.instance.GetAssetBundleFromDic("monster").LoadAssetAsync("mon_" + list[i].MonsterCharacterId.ToString("000#"), typeof(GameObject));

                yield return async;
                GameObject obj = (GameObject)async.asset;
                EditorShaderFixer.FixEditorShader(obj);
                // The key is checked again because another load may have added it while this one
                // was waiting on the yield.
                if (obj != null && ((InGameController)Controller).MonsterResManager.ContainsKey(list[i].MonsterCharacterId) == false)
                    ((InGameController)Controller).MonsterResManager.Add(list[i].MonsterCharacterId, obj);
            }
        }
    }

    public override void PlayStartBGM()
    {
        if(SoundController.Instance.ContainsPausedBgm("BGM_S_Region_" + _bgmIdx.ToString("00"))) {
            Debug.Log("Resume");
            SoundController.Instance.ResumeBgm("BGM_S_Region_" + _bgmIdx.ToString("00"));
            SoundController.Instance.OnTimeEndPlayingBGM = null;
            SoundController.Instance.OnTimeEndPlayingBGM = this.PlayStartBGM;
            return;
        }

        // The roll repeats until the index differs from the previous one. Random.Range with ints
        // gives 1 to _regionBGMCount.
        for(int prevRoll = _bgmIdx; prevRoll == _bgmIdx; ) {
            _bgmIdx = UnityEngine.Random.Range(1, _regionBGMCount + 1);
        }
        PlayBGM("BGM_S_Region_" + _bgmIdx.ToString("00"), false);
        // Nulling first drops any other end-of-track handlers before this method registers itself.
        SoundController.Instance.OnTimeEndPlayingBGM = null;
        SoundController.Instance.OnTimeEndPlayingBGM = this.PlayStartBGM;
    }
    #endregion
}
