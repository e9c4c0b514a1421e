/*
 * Unity view for the Field of Honor scene. Awake creates its controller. Start registers that
 * controller with the game UI, configures the battle menus and launches hero creation. Spawning
 * waits until the active scene is named FieldOfHonor, and the match starts after a fixed delay
 * once the controller requests it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FieldOfHonorView : InGame
{
    private FieldOfHonorController _controller;

    public FieldOfHonorView() {}

	public override IViewController Controller
    {
        get { return _controller; }
        protected set
        {
            // A controller of any other type is stored as null.
            _controller = value as FieldOfHonorController;
        }
    }

	public override void Awake ()
	{
	    // Creating the controller in Awake ensures it exists before Start registers it with the
	    // UI.
	    Controller = new FieldOfHonorController(this);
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
		_gameUI.OpenDungeonPanel(PlayerLocation.FieldOfHonor);

        // Started by name, so the string must match the coroutine method below.
        StartCoroutine("CreateFieldOfHonorHero");
    }

    private IEnumerator CreateFieldOfHonorHero()
    {
        Debug.Log("Name :: " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        // Spawning is held until the active scene's name is FieldOfHonor, checked each frame.
        yield return new WaitUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "FieldOfHonor");
        _controller.CreateFieldOfHonorHero();
    }

    public IEnumerator FieldOfHonorStart()
    {
        // The match begins 4 seconds after the controller starts this coroutine.
        yield return new WaitForSeconds(4);
        _controller.GameStart();
    }

    public override void PlayStartBGM()
    {
        PlayBGM("BGM_A_BossBattle");
    }
}
