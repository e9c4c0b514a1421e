/*
 * Achievement body: achievePoint, ownDia and an int array of entries.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBAchieveAccomplishedEventBody : Body
	{
		public int achievePoint;
		public int[] entries;
		public int ownDia;
	}
}
