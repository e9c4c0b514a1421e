/*
 * Command targets a pet by Guid; the response returns heart, level and an owned flag.
 */
using System;

namespace ClientCommon.CommandBody
{
	public class LevelUpPetCommandBody : Body
	{
		public Guid targetAccountHeroPetId;
	}

	public class LevelUpPetResponseBody : Body
	{
		public int heart;
		public int level;
		public bool owned;
	}
}
