/*
 * Handles the reply to starting the cursed dock, on the cursed dock controller rather than the
 * game UI controller. On a zero return code with a controller set, it reads the reply body and
 * marks the main quest objective complete when the quest targets continent -10. It also sets the
 * character teleporting if the auto battle base setting is on.
 */
using System;

public class CursedDockStartHandler : PhotonOperationHandler
{
	private CursedDockController _controller;

	public override byte Code
	{
		get
		{
			return 0;
		}
	}

	public CursedDockStartHandler(CursedDockController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		UnityEngine.Debug.Log("CursedDockStartResponseBody :: " + response.ReturnCode + " :: " + response.DebugMessage);
		// Any nonzero return code stops here, after only the log line.
		if (response.ReturnCode != 0)
		{
			return;
		}
		CursedDockController controller = _controller;
		TimeSpan ts = TimeSpan.FromSeconds(UnityEngine.Time.realtimeSinceStartup - Config.instance.GameConfig.RealtimeSinceStartup);
		DateTime networkTime = Config.instance.GameConfig.ServerTime.Add(ts);
		if (_controller != null)
		{
			ClientCommon.CommandBody.CursedDockStartResponseBody cursedDockStartResponseBody = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.CursedDockStartResponseBody>((byte[])response.Parameters[(byte)2]);
			if (Config.instance.SelectedPlayCharacter.MainQuest != null && Config.instance.SelectedPlayCharacter.MainQuest.TargetContinentId == -10)
			{
				Config.instance.SelectedPlayCharacter.MainQuest.ObjectiveCompleted = true;
			}
			if (Config.instance.GameConfig.AutoBattleBaseSetting)
			{
				Config.instance.SelectedPlayCharacter.IsTeleport = true;
			}
		}
	}
}
