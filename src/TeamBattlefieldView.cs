/*
 * View for the team battlefield scene. It creates its TeamBattlefieldController in Awake and
 * configures the game UI in Start. Because Awake runs before Start, the controller exists by the
 * time it is registered with the UI handlers.
 */
using UnityEngine;

public class TeamBattlefieldView : InGame
{
    #region Fields

    private TeamBattlefieldController _controller;

    #endregion

    #region Constructor

    public TeamBattlefieldView()
        : base()
    {
    }

    #endregion

    #region View Base methods

	public override IViewController Controller
	{
		get 
		{
			return this._controller;
		}
		protected set 
		{
			// Any value that is not a TeamBattlefieldController is stored as null.
			this._controller = (value as TeamBattlefieldController);
		}
	}

	public override void Awake()
	{
		this.Controller = new TeamBattlefieldController(this, 1);
	}
	#endregion

    #region Initialize methods

	protected override void Start()
	{
		base.Start();
		_gameUI.RegisterHandlers(_controller);

		// Battle UI Menu 상속
		_gameUI.ShowRightBottomBattleMenu(true);
		_gameUI.ShowQuestInfo(false);
		_gameUI.ShowAutoPlayerButton(true);

		// 상단 관련 메뉴 제거
		_gameUI.ShowRightTopMenu(false);
		_gameUI.ShowLeftTopMenu(false);

		// The dungeon panel is opened last, after the menus above are shown or hidden.
		_gameUI.OpenDungeonPanel(PlayerLocation.TeamBattleField);
	}

	public override void PlayStartBGM()
	{
		PlayBGM("BGM_A_Arena", true);
	}
    #endregion
}
