/*
 * Pairs the wave number with how many monsters it has.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBGoldDungeonWaveStartEventBody : Body
	{
		public int monsterCount;
		public int wave;
	}
}
