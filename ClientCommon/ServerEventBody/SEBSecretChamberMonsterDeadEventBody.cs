/*
 * Pairs a boss flag with the killer's id.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBSecretChamberMonsterDeadEventBody : Body
	{
		public bool isBoss;
		public int killerId;
	}
}
