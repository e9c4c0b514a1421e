/*
 * Unity view for the boss annihilation map. Awake builds the BossAnnihilationController, whose
 * constructor already sends the enter command, and Start then registers the UI handlers. The
 * controller calls Initialize to set up the dungeon layout once the enter response is applied. The
 * view also supplies the clear coroutine the controller starts by name, and the start music.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using ClientCommon.PacketData;

public class BossAnnihilationView : InGame 
{
    private BossAnnihilationController _controller;

    public override IViewController Controller
    {
        get
        {
            return _controller;
        }
        protected set
        {
            // The setter casts with as, so a controller of any other type leaves _controller null.
            _controller = value as BossAnnihilationController;
        }
    }

    public override void Awake()
    {
        Controller = new BossAnnihilationController(this);
    }

    protected override void Start()
    {
        base.Start();

        _gameUI.RegisterHandlers(_controller);
    }

    public void Initialize()
    {
        _gameUI.ShowRightBottomBattleMenu(true);
        _gameUI.InitializeCharacterInfo();
        _gameUI.ShowQuestInfo(false);
        _gameUI.ShowAutoPlayerButton(true);
        _gameUI.ShowRightTopMenu(false);
        _gameUI.ShowLeftTopMenu(false);
        _gameUI.OpenDungeonPanel(PlayerLocation.BossAnnihilation);
    }

    public void UpdateBossAnnihilationEnter(ClientCommon.CommandBody.BossAnnihilationEnterResponseBody body)
    {        
        _gameUI.m_popTrainingCtrl.UpdateBossAnnihilationEnter(body);
    }
    
        #region 보스 섬멸전 클리어 알림창

    /// <summary>
    /// Started by name from the controller on clear. Popups close at once; after 1 second the
    /// object named Player plays its win trigger, and after 2 more seconds the clear window opens,
    /// 3 seconds in all.
    /// </summary>
    public IEnumerator DungeonClear(ClientCommon.ServerEventBody.SEBBossAnnihilationClearEventBody body)
    {
        gameUI.ClearPopup();

        yield return new WaitForSeconds(1f);

        GameObject.Find("Player").GetComponent<Animator>().SetTrigger("win");
        yield return new WaitForSeconds(2f);

        gameUI.DisplayDungeonClear(body, false, 0f);
    }

    #endregion

    #region Sound
    //던전 시작
    public override void PlayStartBGM()
    {
        // The base method is not called here, so only this track is requested.
        PlayBGM("BGM_A_Colosseum", true);
    }

    #endregion
}
