/*
 * Reacts to a server event announcing that the cursed dock has started. When a controller is set,
 * it reads the event body from parameter 1. It then starts the view's LoadScene coroutine for the
 * cursed dock scene if the selected character is not already located there, and marks the
 * character as teleporting.
 */
using System;

public class CursedDockStartEventHandler : PhotonEventHandler
{
	private GameUIController _controller;

	public override byte Code
	{
		get
		{
			return 0;
		}
	}

	public override int? SubCode
	{
		get
		{
			return base.SubCode;
		}
	}

	public CursedDockStartEventHandler(GameUIController controller)
		: base(null)
	{
		_controller = controller;
	}

	public override void OnHandleEvent(ExitGames.Client.Photon.EventData eventData)
	{
		UnityEngine.Debug.Log("CursedDockStartEventBody :: " + eventData.Code);
		GameUIController controller = _controller;
		TimeSpan ts = TimeSpan.FromSeconds(UnityEngine.Time.realtimeSinceStartup - Config.instance.GameConfig.RealtimeSinceStartup);
		DateTime networkTime = Config.instance.GameConfig.ServerTime.Add(ts);
		// With no controller, the event is ignored apart from the log line.
		if (_controller != null)
		{
			ClientCommon.ServerEventBody.SEBCursedDockStartEventBody sEBCursedDockStartEventBody = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBCursedDockStartEventBody>((byte[])eventData.Parameters[(byte)1]);
			if (Config.instance.SelectedPlayCharacter.InDungeonInfo.Location != PlayerLocation.CursedDock)
			{
				controller._view.StartCoroutine("LoadScene", "CursedDock");
			}
			Config.instance.SelectedPlayCharacter.IsTeleport = true;
		}
	}
}
