/*
 * Reports the battlefield outcome: the winner guild Guid and name, the hero's own point and
 * ranking, rewards in exp, fame points and magic powder, and the updated exp, level, hp and stats.
 */
using System;

namespace ClientCommon.ServerEventBody
{
	public class SEBGuildBattlefieldCompletedEventBody : Body
	{
		public long exp;
		public int famePoint;
		public int hp;
		public int level;
		public long magicPowder;
		public int point;
		public int ranking;
		public long rewardExp;
		public int rewardFamePoint;
		public long rewardMagicPowder;
		public int statAgility;
		public int statIntelligence;
		public int statPoint;
		public int statStamina;
		public int statStrength;
		public Guid winnerGuildId;
		public string winnerGuildName;
	}
}
