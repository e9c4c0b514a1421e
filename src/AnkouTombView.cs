/*
 * Unity view for the Ankou tomb scene. Awake creates the AnkouTombController with the default
 * sub-operation code, Start registers it with the game UI, and Initialize sets up the HUD and lets
 * the player move once the controller's enter response arrives. DungeonClear is the coroutine the
 * controller starts by name on the clear event; it closes popups, plays the player's win animation
 * and then shows the clear result.
 */
#region

using System.Collections;
using ClientCommon;
using UnityEngine;
using UnityEngine.UI;

#endregion

public class AnkouTombView : InGame
{
    private AnkouTombController _controller;

    public override IViewController Controller
    {
        get { return _controller; }
        protected set { _controller = value as AnkouTombController; }
    }

    public override void Awake()
    {
        Controller = new AnkouTombController(this);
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
        _gameUI.OpenDungeonPanel(PlayerLocation.AnkouTomb);
        _gameUI.IsMovable = true;
    }

    public void UpdateAnkouTombEnter(ClientCommon.CommandBody.AnkouTombEnterResponseBody body)
    {
        _gameUI.m_popTrainingCtrl.UpdateAnkouTombEnter(body);
    }

    public IEnumerator DungeonClear(ClientCommon.ServerEventBody.SEBAnkouTombClearEventBody body)
    {
        gameUI.ClearPopup();
        // Waits 1 second, triggers "win" on the Animator of the object named "Player", then waits
        // 2 more, so the clear result appears 3 seconds after the event.
        yield return new WaitForSeconds(1f);
        GameObject.Find("Player").GetComponent<Animator>().SetTrigger("win");
        yield return new WaitForSeconds(2f);
        gameUI.DisplayDungeonClear(body, false);
    }

    public override void PlayStartBGM()
    {
        PlayBGM("BGM_A_TombOfAnkou", true);
    }
}
