/*
 * Sets up the cursed dock scene view. Awake creates its CursedDockController, and Start then
 * registers that controller's handlers with the game UI, switches the HUD into dungeon battle mode
 * and starts music. DungeonClear plays a timed clear sequence as a coroutine.
 */
using UnityEngine;
using System.Collections;
using ClientCommon;

public class CursedDockView : PartyDungeon
{
    CursedDockController _controller;
    GameObject m_objMainBox;

    // Use this for initialization
    protected override void Start()
    {
        base.Start();
        _gameUI.RegisterHandlers(_controller);
        _gameUI.ShowRightBottomBattleMenu(true);
        _gameUI.ShowQuestInfo(false);
        _gameUI.ShowAutoPlayerButton(true);
        _gameUI.ShowRightTopMenu(false);
        _gameUI.ShowLeftTopMenu(false);
        _gameUI.OpenDungeonPanel(PlayerLocation.CursedDock);
        // Start music is played through the main in-game view, and is skipped when no
        // InGameController exists.
        if (InGameController.Inst != null) ((InGame)InGameController.Inst.ControlledView).PlayStartBGM();
    }
    public override void PlayStartBGM()
    {
        PlayBGM("BGM_A_EroneFactories");
    }

    public CursedDockView()
    {
    }

    public override IViewController Controller
    {
        get { return _controller; }
        // Any value that is not a CursedDockController is stored as null.
        protected set { _controller = value as CursedDockController; }
    }

    void Awake()
    {
        // Unity runs Awake before Start, so the controller exists by the time Start registers its
        // handlers.
        Controller = new CursedDockController(this);
    }

    /// <summary>
    /// The coroutine clears the popup, waits 1 second, fires the win trigger on the Player object's
    /// animator, waits 2 more seconds (3 in all) and then shows the clear result. An active object
    /// named Player must exist.
    /// </summary>
    public IEnumerator DungeonClear(ServerEventBody.SEBCursedDockClearEventBody body)
    {
        gameUI.ClearPopup();
        yield return new WaitForSeconds(1);
        GameObject.Find("Player").GetComponent<Animator>().SetTrigger("win");
        yield return new WaitForSeconds(2);
        gameUI.DisplayDungeonClear(body, false);
    }
}
