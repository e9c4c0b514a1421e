/*
 * Handles the server event that sends the player into a Fallen City. It refills the shared monster
 * list in Config from the event body and, unless the character is already in the Fallen City,
 * loads its scene through the GameUIController's view and marks the character as teleporting.
 */
using UnityEngine;
using System;
using ClientCommon;
using ClientCommon.CommandBody;
using ExitGames.Client.Photon;

public class FallenCityStartEventHandler : PhotonEventHandler
{
    private GameUIController _controller = null;

    public FallenCityStartEventHandler(GameUIController controller)
        : base(null)
    {
        _controller = controller;
    }

    public override byte Code
    {
        get { return (byte)EventCode.ServerEvent; }
    }

    public override void OnHandleEvent(ExitGames.Client.Photon.EventData response)
    {
		// Adds the real time elapsed since the last sync to the stored server time: synced at 100
		// s of realtime and now at 130 s gives ServerTime plus 30 s.
		DateTime newServerTime = Config.instance.GameConfig.ServerTime 
				+ TimeSpan.FromSeconds(Time.realtimeSinceStartup - Config.instance.GameConfig.RealtimeSinceStartup);

        if (_controller != null)
        {
			ClientCommon.ServerEventBody.SEBFallenCityStartEventBody body = Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBFallenCityStartEventBody>((byte[])response.Parameters[(byte)1]);

            Config.instance.FallenCity.MonsterList.Clear();
            // When the character is already in the Fallen City, the list stays empty after the
            // clear above and no scene loads.
            if (Config.instance.SelectedPlayCharacter.InDungeonInfo.Location != PlayerLocation.FallenCity)
            {
                for (int i = 0; i < body.monsters.Length; ++i)
                    Config.instance.FallenCity.MonsterList.Add(body.monsters[i]);
                _controller._view.StartCoroutine("LoadScene", Config.instance.FallenCity.SceneName);

                Config.instance.SelectedPlayCharacter.IsTeleport = true;
            }       
        }
    }
}
