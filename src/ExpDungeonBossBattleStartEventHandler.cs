/*
 * On the wave-start event, reads parameter 1, switches the dungeon UI into its started state, and
 * hands the wave number and monster list to ReceiveMonstersAddEvent, which updates the counters
 * and spawns the monsters.
 */
using UnityEngine;
using ClientCommon.ServerEventBody;
using ExitGames.Client.Photon;

public class ExpDungeonBossBattleStartEventHandler : PhotonEventHandler
{
    public ExpDungeonBossBattleStartEventHandler(ExpDungeonController controller)
        : base(controller)
    {
    }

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

    public override void OnHandleEvent(EventData eventData)
    {
        ExpDungeonController expDungeonController = _controller as ExpDungeonController;

        if (expDungeonController != null)
        {
            // The body carries the wave number and that wave's monster instances.
            SEBExpDungeonWaveStartEventBody body = ClientCommon.Body.DeserializeRaw<SEBExpDungeonWaveStartEventBody>((byte[])eventData.Parameters[1]);

            ((InGame)expDungeonController.ControlledView).gameUI.DungeonStart();
            expDungeonController.ReceiveMonstersAddEvent(body.wave, body.monsters);
        }
    }
}
