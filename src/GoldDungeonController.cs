using System;
using System.Collections.Generic;
using System.Text;
using ClientCommon;
using ClientCommon.ClientEventBody;
using ClientCommon.CommandBody;
using ClientCommon.PacketData;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;
using UnityEngine;
using Assets;

/// <summary>
/// Controller for the gold dungeon scene: registers its command and event handlers, enters the
/// dungeon with the server and tracks wave progress.
/// </summary>
public class GoldDungeonController : InGameController
{
	private GoldDungeonView _view;
	private static GoldDungeonController _instance;
	private GoldDungeon m_goldDungeon;
	private int m_nMaxOwnGold;
	private int m_nOwnGold;
	private int m_nCurrentMonsterCount;
	private int m_nMonsterCount;
	private int m_nCurrentWave;

	public GoldDungeonController(View controlledView, byte subOperationCode = 1) : base(controlledView, subOperationCode)
	{
		_view = (GoldDungeonView)controlledView;

		_location = PlayerLocation.GoldDungeon;
		ResetInstanceController();

		_instance = this;

		// Handlers are added to dictionaries, so building a second controller on the same
		// collections would fail on duplicate keys.
		OperationHandlers.Add((short)ClientCommandName.EnterGoldDungeon, new EnterGoldDungeonHandler(this));
		OperationHandlers.Add((short)ClientCommandName.SetMonsterOwnership, new SetMonsterGoldDungeonOwnershipHandler(this));
		OperationHandlers.Add((short)ClientCommandName.GoldDungeonMonsterRunAway, new GoldDungeonMonsterRunAwayHandler(this));

		EventSubCodeHandlers.Add((short)ServerEventName.GoldDungeonClearEvent, new GoldDungeonClearEventHandler(this));
		EventSubCodeHandlers.Add((short)ServerEventName.GoldDungeonFailEvent, new GoldDungeonFailEventHandler(this));
		EventSubCodeHandlers.Add((short)ServerEventName.GoldDungeonExitEvent, new GoldDungeonExitEventHandler(this));
		EventSubCodeHandlers.Add((short)ServerEventName.GoldDungeonWaveStartEvent, new GoldDungeonWaveStartEventHandler(this));

		// The enter command goes out before Init and before the character's dungeon info is set,
		// so the response handler must not rely on those.
		SendEnterDungeon();

		Init();

		Config.instance.SelectedPlayCharacter.InDungeonInfo.Location = PlayerLocation.GoldDungeon;
		Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonId = 1; // GoldDungeon Id
		Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonDifficultyLevel = Config.instance.SelectedPlayCharacter.Tradition;
		Config.instance.SelectedPlayCharacter.AutoQuest = false;
		Config.instance.SelectedPlayCharacter.AutomoveContinentId = -1;

		_view.FollowBackCamera(false);
	}

	public static GoldDungeonController Inst
	{
		get { return _instance; }
		set { _instance = value; }
	}

	void Init()
	{
		m_goldDungeon = Config.instance.GoldDungeonList[0];
		// m_nOwnGold is still zero here, so the maximum starts at zero.
		m_nMaxOwnGold = m_nOwnGold;

	}

	public void UpdateDungeonScore()
	{
		_view.gameUI.UpdateDungeonScore(m_nOwnGold);
	}

	private void SendEnterDungeon()
	{
		Debug.Log("Send Enter Dungeon :: " + OperationHandlers.Count);
		GoldDungeonPlayCommandBody cmdBody = new GoldDungeonPlayCommandBody();
		DateTime tempTime = Config.instance.GameConfig.ServerTime;
		// DateTime is immutable and the result of AddSeconds is discarded; tempTime is never sent.
		tempTime.AddSeconds(Time.realtimeSinceStartup - Config.instance.GameConfig.RealtimeSinceStartup);
		tempTime = tempTime.Date;

		SendGenericCommand(cmdBody, ClientCommandName.EnterGoldDungeon);
	}

	public void SendExitDungeon()
	{

	}

	private void SendHeroPortalEnterCommand()
	{
		// main hero portal request from server
		EnterPortalCommandBody cmdBody = new EnterPortalCommandBody();
		int HeroPortal = 1;
		cmdBody.portalId = HeroPortal;
		SendGenericCommand(cmdBody, ClientCommandName.EnterPortal);
	}

	public void SendGoldDungeonExitEvent()
	{
		Debug.Log("exit");
		CEBGoldDungeonExitEventBody cmdBody = new CEBGoldDungeonExitEventBody();

		SendGenericEvent(cmdBody, ClientEventName.GoldDungeonExit);
	}

	public void SendGoldDungeonAbandonEvent()
	{
		Debug.Log("Abandon");
		CEBGoldDungeonAbandonEventBody cmdBody = new CEBGoldDungeonAbandonEventBody();
		FindPlayer().GetComponent<PlayerControl>().StopAuto();
		SendGenericEvent(cmdBody, ClientEventName.GoldDungeonAbandon);
	}

	public void SendGoldDungeonMonsterRunAwayCommand(long lnmonsterInstanceId)
	{
		GoldDungeonMonsterRunAwayCommandBody cmdBody = new GoldDungeonMonsterRunAwayCommandBody();
		cmdBody.monsterInstanceId = lnmonsterInstanceId;
		SendGenericCommand(cmdBody, ClientCommandName.GoldDungeonMonsterRunAway);
	}

	public override void ReceiveEnterPlayer(PDAccountHero myAccountHero, PDAccountHero[] accountHeroes, PDMonsterInstance[] monsters = null, PDDropObject[] dropObjects = null)
	{
		base.ReceiveEnterPlayer(myAccountHero, accountHeroes, monsters, dropObjects);
		_view.gameUI.UpdateAssignmentButton();
	}

	/// <summary>
	/// Ignores ids already removed, so a repeated run-away reply is harmless.
	/// </summary>
	public void ReceiveGoldDungeonMonsterRunAway(long lnInstanceId)
	{
		if (MonsterManager.ContainsKey(lnInstanceId))
		{
			(MonsterManager[lnInstanceId] as CGoldDungeonMonsterObject).ArriveObject();
			MonsterManager.Remove(lnInstanceId);
			_view.RemoveMonsterMinimap(lnInstanceId);
		}
	}


	public void ReceiveClearDungeonEvent(SEBGoldDungeonClearEventBody goldDungeonClearEventBody)
	{
		// Assumes the local hero is in HeroManager under PlayerId when clear arrives.
		_view.cameraControl.FocusAction(HeroManager[PlayerId].transform, 3);
		_view.StartCoroutine("DungeonClear", goldDungeonClearEventBody);

		HeroManager[PlayerId].playerControl.StopAuto();
	}

	public void ReceiveFailDungeonEvent(SEBGoldDungeonFailEventBody goldDungeonFailEventBody)
	{
		_view.gameUI.DisplayDungeonFail(goldDungeonFailEventBody, false, 0);
		HeroManager[PlayerId].playerControl.StopAuto();
	}

	public void ReceiveExitDungeonEvent(SEBGoldDungeonExitEventBody body)
	{
		// Continent 0 means town; otherwise the id is padded to two digits, for example 3 gives
		// Region_03 and 12 gives Region_12.
		string SceneName = body.continentId == 0 ? "Town" : "Region_" + body.continentId.ToString("0#");
		string Type = body.continentId == 0 ? "Town" : "Region";

		_view.gameUI.StartCoroutine("LoadScene", SceneName);
	}

	/// <summary>
	/// Starts a wave: stores how many monsters to expect so ReceiveMonsterAddEvent can tell when
	/// the wave has fully spawned.
	/// </summary>
	public void ReceiveMonstersAddEvent(int nMonsterCount, int nWave)
	{
		m_nMonsterCount = nMonsterCount;
		m_nCurrentWave = nWave;

		_view.gameUI.DisplayToastMessage(string.Format(Config.instance.Dic["A07_TXT_134"], m_nCurrentWave), 0, ToastPosition.Center);
		_view.gameUI.UpdateDungeonWaveCount(nWave);
	}

	public override void ReceiveMonsterAddEvent(PDMonsterInstance monster)
	{
		base.ReceiveMonsterAddEvent(monster);

		m_nCurrentMonsterCount++;

		// After the last expected monster spawns, shows either the final-wave message or the
		// next-wave message with its interval, then resets the counter for the next wave.
		if (m_nCurrentMonsterCount >= m_nMonsterCount)
		{
			int nNextWaveTime = Config.instance.GoldDungeonList[0].WaveInterval;

			// The final wave is recognised by exact equality with the configured wave count.
			if (m_nCurrentWave == Config.instance.GoldDungeonList[0].WaveCount)
			{
				_view.gameUI.DisplayToastMessage(string.Format(Config.instance.Dic["A07_TXT_133"], m_nCurrentWave), 0, ToastPosition.Center);
			}
			else
			{
				_view.gameUI.DisplayToastMessage(string.Format(Config.instance.Dic["A07_TXT_132"], m_nCurrentWave, nNextWaveTime), 0, ToastPosition.Center);
			}

			m_nCurrentMonsterCount = 0;
		}
	}
}

#region GoldDungeonHandler
public class EnterGoldDungeonHandler : PhotonOperationHandler
{
	public EnterGoldDungeonHandler(GoldDungeonController controller) : base(controller) { }

	public override byte Code
	{
		get { return 0; }
	}

	public override void OnHandleResponse(OperationResponse response)
	{
		Debug.Log("EnterGoldDungeonHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

		GoldDungeonController goldController = controller as GoldDungeonController;

		byte[] serializedBody = (byte[])response.Parameters[(byte)ParameterCode.CharacterBody];


		if (serializedBody != null)
		{
			// Estimates current server time as the last server time plus elapsed real time, then
			// compares calendar dates to decide whether today's entry count continues or the
			// counts reset.
			TimeSpan timeSpan = TimeSpan.FromSeconds(Time.realtimeSinceStartup - Config.instance.GameConfig.RealtimeSinceStartup);
			DateTime tempTime = Config.instance.GameConfig.ServerTime + timeSpan;

			if (controller != null)
			{
				GoldDungeonPlayResponseBody body = Body.DeserializeRaw<GoldDungeonPlayResponseBody>((byte[])response.Parameters[(byte)ParameterCode.CharacterBody]);

				if (body.date == tempTime.Date)
					Config.instance.GoldDungeonList[0].UpdateGoldDungeonCount();
				else
					Config.instance.ResetDungeonCounts();

				((InGame)goldController.ControlledView).gameUI.SetMainQuestComplete(-5);

				// Only the local hero is passed; other heroes are null.
				goldController.ReceiveEnterPlayer(body.myAccountHero, null);

				if (Config.instance.GameConfig.AutoBattleBaseSetting)
				{
					Config.instance.SelectedPlayCharacter.IsTeleport = true;
				}
			}
		}
		else
		{
			// A missing body is treated as a failed entry and returns to the previous scene.
			goldController.MovePrevScene();
		}
	}
}

public class ExitGoldDungeonHandler : PhotonOperationHandler
{
	public ExitGoldDungeonHandler(GoldDungeonController controller) : base(controller) { }

	public override byte Code
	{
		get { return 0; }
	}

	public override void OnHandleResponse(OperationResponse response)
	{
	}
}

#endregion

#region GoldDungeonEvent Handler
public class GoldDungeonClearEventHandler : PhotonEventHandler
{
	public GoldDungeonClearEventHandler(GoldDungeonController controller) : base(controller) { }

	public override byte Code
	{
		get { return 0; }
	}

	public override int? SubCode
	{
		get { return base.SubCode; }
	}

	public override void OnHandleEvent(EventData eventData)
	{
		GoldDungeonController goldController = controller as GoldDungeonController;
		if (goldController != null)
		{
			SEBGoldDungeonClearEventBody body = Body.DeserializeRaw<SEBGoldDungeonClearEventBody>((byte[])eventData.Parameters[(byte)ParameterCode.EventBody]);

			// Continent id -5 marks a main quest that targets this dungeon, matching
			// SetMainQuestComplete(-5) on entry.
			if (Config.instance.SelectedPlayCharacter.MainQuest != null && Config.instance.SelectedPlayCharacter.MainQuest.TargetContinentId == -5)
			{
				Config.instance.SelectedPlayCharacter.MainQuest.ObjectiveCompleted = true;
			}

			goldController.ReceiveClearDungeonEvent(body);
		}
	}
}

public class GoldDungeonExitEventHandler : PhotonEventHandler
{
	public GoldDungeonExitEventHandler(GoldDungeonController controller) : base(controller) { }

	public override byte Code
	{
		get { return 0; }
	}

	public override int? SubCode
	{
		get { return base.SubCode; }
	}

	public override void OnHandleEvent(EventData eventData)
	{
		GoldDungeonController goldController = controller as GoldDungeonController;
		if (goldController != null)
		{
			SEBGoldDungeonExitEventBody body = Body.DeserializeRaw<SEBGoldDungeonExitEventBody>((byte[])eventData.Parameters[(byte)ParameterCode.EventBody]);
			goldController.ReceiveExitDungeonEvent(body);
		}
	}
}

public class GoldDungeonFailEventHandler : PhotonEventHandler
{
	public GoldDungeonFailEventHandler(GoldDungeonController controller) : base(controller) { }

	public override byte Code
	{
		get { return 0; }
	}

	public override int? SubCode
	{
		get { return base.SubCode; }
	}

	public override void OnHandleEvent(EventData eventData)
	{
		GoldDungeonController goldController = controller as GoldDungeonController;
		if (goldController != null)
		{
			SEBGoldDungeonFailEventBody body = Body.DeserializeRaw<SEBGoldDungeonFailEventBody>((byte[])eventData.Parameters[(byte)ParameterCode.EventBody]);
			goldController.ReceiveFailDungeonEvent(body);
		}

	}
}

public class GoldDungeonMonsterRunAwayHandler : PhotonOperationHandler
{
	private GoldDungeonController _controller;

	public GoldDungeonMonsterRunAwayHandler(GoldDungeonController controller) : base(controller)
	{
		_controller = controller;
	}

	public override byte Code
	{
		get { return 0; }
	}

	public override void OnHandleResponse(OperationResponse response)
	{
		Debug.Log("GoldDungeonMonsterRunAwayHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);

		// Only a zero return code removes the monster; otherwise it stays in MonsterManager.
		if (response.ReturnCode == 0)
		{
			GoldDungeonMonsterRunAwayResponseBody cmdBody = Body.DeserializeRaw<GoldDungeonMonsterRunAwayResponseBody>((byte[])response.Parameters[(byte)ParameterCode.CharacterBody]);
			_controller.ReceiveGoldDungeonMonsterRunAway(cmdBody.monsterInstanceId);
		}
	}
}

public class GoldDungeonWaveStartEventHandler : PhotonEventHandler
{
	public GoldDungeonWaveStartEventHandler(GoldDungeonController controller) : base(controller) { }

	public override byte Code
	{
		get { return 0; }
	}

	public override int? SubCode
	{
		get { return base.SubCode; }
	}

	public override void OnHandleEvent(EventData eventData)
	{
		GoldDungeonController goldController = controller as GoldDungeonController;
		if (goldController != null)
		{
			SEBGoldDungeonWaveStartEventBody body = Body.DeserializeRaw<SEBGoldDungeonWaveStartEventBody>((byte[])eventData.Parameters[(byte)ParameterCode.EventBody]);

			((InGame)goldController.ControlledView).gameUI.DungeonStart();
			goldController.ReceiveMonstersAddEvent(body.monsterCount, body.wave);
		}
	}
}

public class SetMonsterGoldDungeonOwnershipHandler : PhotonOperationHandler
{
	public SetMonsterGoldDungeonOwnershipHandler(GoldDungeonController controller) : base(controller) { }

	public override byte Code
	{
		get { return 0; }
	}

	public override void OnHandleResponse(OperationResponse response)
	{
		// GetString never returns null for a non-null array, so this check always passes.
		if (Encoding.UTF8.GetString((byte[])response.Parameters[(byte)ParameterCode.CharacterBody]) != null)
		{
			GoldDungeonController goldController = controller as GoldDungeonController;
			if (goldController != null)
			{
				SetMonsterOwnershipResponseBody body = Body.DeserializeRaw<SetMonsterOwnershipResponseBody>((byte[])response.Parameters[(byte)ParameterCode.CharacterBody]);
				goldController.ReceiveMonsterOwnerShipEvent(body.isSet);
			}
		}
	}
}
#endregion
