/*
 * Holds the long id of a drop object whose life ended.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBDropObjectLifeEndEventBody : Body
	{
		public long id;
	}
}
