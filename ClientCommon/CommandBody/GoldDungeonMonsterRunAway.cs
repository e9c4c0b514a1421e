/*
 * Request and reply both carry a long monsterInstanceId.
 */
namespace ClientCommon.CommandBody
{
	public class GoldDungeonMonsterRunAwayCommandBody : Body
	{
		public long monsterInstanceId;
	}

	public class GoldDungeonMonsterRunAwayResponseBody : Body
	{
		public long monsterInstanceId;
	}
}
