/*
 * Creates the gold dungeon controller in Awake, then in Start configures the dungeon UI, registers
 * the controller with it, finds the main gold box and shows the score. ChangeGoldBox swaps the
 * box's visible stage, and DungeonClear is the coroutine the controller starts by name on a clear.
 */
using System.Collections;
using ClientCommon;
using ClientCommon.ServerEventBody;
using UnityEngine;

public class GoldDungeonView : InGame
{
	private GoldDungeonController _controller;
	private GameObject m_objMainBox;

	override public IViewController Controller
	{
		get
		{
			return _controller;
		}

		protected set
		{
			_controller = value as GoldDungeonController;
		}
	}

	public override void Awake()
	{
		Controller = new GoldDungeonController(this);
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
		_gameUI.OpenDungeonPanel(PlayerLocation.GoldDungeon);

		m_objMainBox = GameObject.Find("01_Gd_3");

		((GoldDungeonController)Controller).UpdateDungeonScore();

	}

	public void ChangeGoldBox(float fPer)
	{
		// The fraction becomes a percent that picks a stage: above 90 is 5, above 70 is 4, above
		// 50 is 3, above 30 is 2, and anything else is 1. For example, 0.6 gives 60 and stage 3,
		// which turns Gd_3_3 on and Gd_3_4 off unless Gd_3_3 is already active.
		fPer *= 100;
		int nValue = 5;
		if (fPer > 90)
		{
			nValue = 5;
		}
		else if (fPer > 70)
		{
			nValue = 4;
		}
		else if (fPer > 50)
		{
			nValue = 3;
		}
		else if (fPer > 30)
		{
			nValue = 2;
		}
		else
		{
			nValue = 1;
		}

		if (!(m_objMainBox.transform.FindChild("Gd_3_" + nValue)).gameObject.activeInHierarchy)
		{
			m_objMainBox.transform.FindChild("Gd_3_" + nValue).gameObject.SetActive(true);
			m_objMainBox.transform.FindChild("Gd_3_" + (nValue + 1)).gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 던전에서의 승리.
	/// </summary>
	/// <param name="goldDungeonClearEventBody">Body.</param>
	public IEnumerator DungeonClear(SEBGoldDungeonClearEventBody goldDungeonClearEventBody)
	{
		// ReceiveClearDungeonEvent starts this method by name, so the name must match that string.
		// The result panel appears three seconds after the popups are cleared.
		gameUI.ClearPopup();
		yield return new WaitForSeconds(1);
		GameObject.Find("Player").GetComponent<Animator>().SetTrigger("win");
		yield return new WaitForSeconds(2);
		gameUI.DisplayDungeonClear(goldDungeonClearEventBody, false, 0);
	}

	#region override
	public override void PlayStartBGM()
	{
		PlayBGM("BGM_A_SaintDock", true);
	}
	#endregion
}
