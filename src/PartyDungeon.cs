/*
 * Scene view for a party dungeon: on Awake it creates its PartyDungeonController with
 * sub-operation code 1 and stores it through Controller.
 */
using UnityEngine;

public class PartyDungeon : InGame
{
    private PartyDungeonController _controller = null;

    #region Constructor
    public PartyDungeon() : base()
	{
	}
	#endregion
    #region Properties
    public override IViewController Controller
    {
        get
        {
            return _controller;
        }
        protected set
        {
			// The as cast stores null for any other controller type.
			_controller = value as PartyDungeonController;
        }
    }
    #endregion
    #region Functions
    public override void Awake()
	{
		Controller = new PartyDungeonController(this, 1);
	}

	protected override void Start()
	{
		base.Start ();
    }
    #endregion
}
