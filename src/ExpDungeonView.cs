/*
 * The scene view for the exp dungeon: Awake creates its ExpDungeonController, Start registers the
 * UI handlers and sets up the dungeon menus, and the controller starts the clear coroutine defined
 * here.
 */
using UnityEngine;
using System.Collections;
using ClientCommon.ServerEventBody;

public class ExpDungeonView : InGame
{
    ExpDungeonController _controller;

    public override IViewController Controller
    {
        get
        {
            return _controller;
        }

        protected set
        {
            this._controller = value as ExpDungeonController;
        }
    }

    public override void Awake()
    {
        // The controller's constructor sends the enter command at once, so the controller exists
        // before Start runs.
        this.Controller = new ExpDungeonController(this);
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
        _gameUI.OpenDungeonPanel(PlayerLocation.ExpDungeon);
    }

    /// <summary>
    /// Clears popups, waits 1 s, triggers the win animation on the object named "Player", then
    /// shows the clear result 2 s later.
    /// </summary>
    public IEnumerator DungeonClear(SEBExpDungeonClearEventBody expDungeonClearEventBody)
    {
        gameUI.ClearPopup();

        yield return new WaitForSeconds(1);

        GameObject.Find("Player").GetComponent<Animator>().SetTrigger("win");

        yield return new WaitForSeconds(2);

        gameUI.DisplayDungeonClear(expDungeonClearEventBody, false, 0f);
    }

    public void CameraDamageAction()
    {
        if (_cameraControl == null)
            _cameraControl = Camera.main.GetComponent<CameraControl>();

        if (_cameraControl != null)
            _cameraControl.DamageAction(0.4f);
    }

    public override void PlayStartBGM()
    {
        PlayBGM("BGM_A_Mokomoci", true);
    }
}
