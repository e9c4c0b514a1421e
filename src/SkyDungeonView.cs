/*
 * Unity view for the sky dungeon scene. Awake creates the controller bound to this view. Start
 * registers that controller's handlers with gameUI, sets up the dungeon HUD and plays BGM. The
 * controller calls back into this view for the delayed boss intro and its camera, UI and music
 * changes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using ClientCommon;
using ClientCommon.PacketData;

/// <summary>
/// View Class for "SkyDungeon" Scene
/// </summary>
public class SkyDungeonView : PartyDungeon
{
    // A field that refers to the sky dungeon controller being controlled.
    private SkyDungeonController _controller = null;

    /// <summary>
    /// getter/setter method for Controller property.
    /// </summary>
    public override IViewController Controller
    {
        get { return _controller; }
        protected set { this._controller = value as SkyDungeonController; }
    }

    public override void Awake()
    {
        // Awake runs before Start, so the controller exists when Start registers its handlers.
        Controller = new SkyDungeonController(this);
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
        _gameUI.OpenDungeonPanel(PlayerLocation.SkyDungeon);

        if (InGameController.Inst != null)
        {
            ((InGame)InGameController.Inst.ControlledView).PlayStartBGM();
        }
    }

    public override void PlayStartBGM()
    {
        this.PlayBGM("BGM_A_StoryDungeon");
    }

    public IEnumerator DungeonBossWaitSec(PDSkyDungeonMonsterInstance[] monsters, bool bAuto)
    {
        // Waits two seconds of scaled game time before spawning the boss.
        yield return new WaitForSeconds(2.0f);

        _controller.DisplayDungeonBoss(monsters, bAuto);
    }

    public void DungeonBossAppears(Transform boss, PlayerControl player, string DungeonName, string bossName, bool bAuto)
    {
        // Player movement is locked while the boss intro is displayed.
        gameUI.IsMovable = false;

        gameUI.DisplayDungeonBossAppears(boss, cameraControl, DungeonName, bossName, bAuto);
        PlayBGM("BGM_A_BossBattle");
    }
}
