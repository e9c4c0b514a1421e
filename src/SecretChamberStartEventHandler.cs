/*
 * Handles the server event that sends the player into a Secret Chamber. Unless the character is
 * already there, the view behind the GameUIController loads the scene of the first floor; whenever
 * a controller is set, the character is flagged as teleporting.
 */
using UnityEngine;
using System;
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;

public class SecretChamberStartEventHandler : PhotonEventHandler
{
    /// <summary>
    /// This field hides the inherited _controller within this class; the base gets null, so this
    /// field is the one the handler uses.
    /// </summary>
    private GameUIController _controller = null;

    public SecretChamberStartEventHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get { return (byte)EventCode.ServerEvent; }
    }
    public override int? SubCode
    {
        get
        {
            return base.SubCode;
        }
    }

    public override void OnHandleEvent(ExitGames.Client.Photon.EventData eventData)
    {
		// Stored server time plus the realtime elapsed since it was stored; if 20 s have elapsed,
		// 20 s are added.
		DateTime newServerTime = Config.instance.GameConfig.ServerTime 
				+ TimeSpan.FromSeconds(Time.realtimeSinceStartup - Config.instance.GameConfig.RealtimeSinceStartup);

        if (_controller != null)
        {
            ClientCommon.ServerEventBody.SEBSecretChamberStartEventBody body = Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBSecretChamberStartEventBody>((byte[])eventData.Parameters[(byte)1]);

            if (Config.instance.SelectedPlayCharacter.InDungeonInfo.Location != PlayerLocation.SecretChamber)
            {
                // SecretChamberFloorList must be non-empty; entry always uses the scene of element
                // 0.
                _controller._view.StartCoroutine("LoadScene", Config.instance.SecretChamber.SecretChamberFloorList[0].SceneName);
            }
            // Unlike the Fallen City start event, this flag is set even when no scene is loaded.
            Config.instance.SelectedPlayCharacter.IsTeleport = true;
        }
    }
}
