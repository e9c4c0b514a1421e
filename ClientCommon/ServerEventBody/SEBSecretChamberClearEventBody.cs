/*
 * Bundles a hero snapshot, the date, play time, and int rewards for bead powder, exp and gold.
 */
using System;
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBSecretChamberClearEventBody : Body
	{
		public PDAccountHero accountHero;
		public DateTime date;
		public float playTime;
		public int rewardBeadPowder;
		public int rewardExp;
		public int rewardOwnGold;
	}
}
