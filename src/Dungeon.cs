/*
 * Unity view for story dungeons, paired with a DungeonController created in Awake. Start registers
 * UI handlers and sets up the dungeon layout right away. The view runs delayed UI steps for the
 * controller: talk popups, the clear window and the boss entrance. Destroying the view sends the
 * exit-dungeon command.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using ClientCommon.PacketData;

public class Dungeon : InGame 
{
    private DungeonController _controller;

    public override IViewController Controller
    {
        get
        {
            return _controller;
        }
        protected set
        {
            // The setter casts with as, so a controller of any other type leaves _controller null.
            _controller = value as DungeonController;
        }
    }

    public override void Awake()
    {
        Controller = new DungeonController(this);
    }

    protected override void Start()
    {
        base.Start();
        _gameUI.RegisterHandlers(_controller);
        _gameUI.ShowRightBottomBattleMenu(true);
        _gameUI.ShowQuestInfo(false);
        _gameUI.ShowAutoPlayerButton(true);
        _gameUI.ShowRightTopMenu(false);
        _gameUI.ShowLeftTopMenu(false);
        _gameUI.OpenDungeonPanel(PlayerLocation.Dungeon);
    }

    #region 던전 중간 진행상황 팝업
    public void OpenDungeonTalk(TalkScriptElement[] scripts)
    {
        StartCoroutine(OpenDungeonTalkSequence(scripts));    
    }

    IEnumerator OpenDungeonTalkSequence(TalkScriptElement[] scripts)
    {
        // Movement is locked at once and the talk popup opens one second later; nothing in this
        // view unlocks it again.
        _gameUI.IsMovable = false;

        yield return new WaitForSeconds(1f);
        _gameUI.OpenDungeonTalkPopup(scripts);
    }
    #endregion

    #region 던전 종료
    private void OnDestroy()
    {
        // Runs whenever this object is destroyed, such as on a scene change, so the exit command
        // goes out on every way of leaving the view.
        _controller.SendExitDungeon();
    }
    #endregion

    #region 스토리 던전 클리어 알림창

    public IEnumerator DungeonClear(ClientCommon.ServerEventBody.SEBStoryDungeonClearEventBody storyDungeonClearEventBody)
    {
        gameUI.ClearPopup();

        gameUI.CloseBuffPopup();
        // The success state is set before the waits, so it already holds during the 1 + 2 second
        // delay before the clear window.
        gameUI.UpdateDungeonState((int)InDungeonState.Success);

        yield return new WaitForSeconds(1f);

        GameObject.Find("Player").GetComponent<Animator>().SetTrigger("win");
        yield return new WaitForSeconds(2f);

        gameUI.DisplayDungeonClear(storyDungeonClearEventBody, false, 0f);
    }
    #endregion

    #region 보스등장 알림창

    public IEnumerator DungeonBossWaitSec(PDStoryDungeonMonsterInstance[] monsters, bool bAuto)
    {
        // Waits 2 seconds, then asks the controller to display the boss with the same monsters and
        // auto flag.
        yield return new WaitForSeconds(2.0F);
        _controller.DisplayDungeonBoss(monsters,bAuto);
    }

    public void DungeonBossAppears(Transform boss, PlayerControl player, string DungeonName, string bossName, bool bAuto)
    {
        // Movement is locked while the entrance plays, and the boss theme replaces the current
        // music.
        gameUI.IsMovable = false;
        gameUI.DisplayDungeonBossAppears(boss, cameraControl, DungeonName, bossName, bAuto);
        PlayBGM("BGM_A_BossBattle", true);
    }
    #endregion

    #region Sound
    //던전 시작
    public override void PlayStartBGM()
    {
        // The base method runs first, then the story dungeon track is requested.
        base.PlayStartBGM();
        PlayBGM("BGM_A_StoryDungeon", true);
    }
    #endregion

    #region 고래 몬스터 소환

    public void DestroyGameObject(GameObject gmObj)
    {
        // Unity carries out the destroy at the end of the current frame, not at this call.
        Destroy(gmObj);
    }
    #endregion
}
