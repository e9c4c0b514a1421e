/*
 * Pairs a hero id and costume id with whether the costume is shown.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBCostumeChangedEventBody : Body
	{
		public int accountHeroId;
		public int costumeId;
		public bool costumeVisible;
	}
}
