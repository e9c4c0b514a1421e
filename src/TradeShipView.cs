/*
 * Serves as the scene view for the trade ship dungeon. Awake builds its TradeShipController, which
 * sends the enter request at once; Start then registers the UI handlers with it and sets the
 * camera angle. The controller calls Initialize after the enter response to set up dungeon menus
 * and start the hit-message timer, and it starts DungeonClear by name on a clear event.
 */
using ClientCommon;
using ClientCommon.ServerEventBody;
using System.Collections;
using UnityEngine;

public class TradeShipView : InGame
{
    #region Declare Member Variables

    private TradeShipController _controller = null;

    #endregion

    #region Init

    public override IViewController Controller
    {
        get { return _controller; }
        // The setter keeps the value only if it is a TradeShipController; anything else stores
        // null.
        protected set { _controller = value as TradeShipController; }
    }

    public override void Awake()
    {
        Controller = new TradeShipController(this);
    }

    protected override void Start()
    {
        base.Start();
        cameraControl.Angle = 135f;
        _gameUI.RegisterHandlers(_controller);
    }

    #endregion

    #region Control Proc

    public void Initialize()
    {
        _gameUI.ShowRightBottomBattleMenu(true);
        _gameUI.InitializeCharacterInfo();
        _gameUI.ShowQuestInfo(false);
        _gameUI.ShowAutoPlayerButton(true);

        _gameUI.ShowRightTopMenu(false);
        _gameUI.ShowLeftTopMenu(false);
        _gameUI.OpenDungeonPanel(PlayerLocation.TradeShip);

        StartCoroutine(_controller.CalculateMessageInterval());
    }

    public void UpdateTradeShipEnter(CommandBody.TradeShipEnterResponseBody body)
    {
        _gameUI.m_popTrainingCtrl.UpdateTradeShipEnter(body);
    }

    /// <summary>
    /// Started by name from the controller's clear handler. It waits one second before triggering
    /// "win" on the object named "Player", then two more before showing the clear result.
    /// </summary>
    public IEnumerator DungeonClear(SEBTradeShipClearEventBody body)
    {
        gameUI.ClearPopup();
        yield return new WaitForSeconds(1f);
        GameObject.Find("Player").GetComponent<Animator>().SetTrigger("win");
        yield return new WaitForSeconds(2);
        gameUI.DisplayDungeonClear(body, false);
    }

    #endregion

    public override void PlayStartBGM()
    {
        PlayBGM("BGM_A_LaChristiana", true);
    }
}
