/*
 * Command sends an int costume id; the response returns a visible flag.
 */
namespace ClientCommon.CommandBody
{
	public class CostumeEquipCommandBody : Body
	{
		public int id;
	}

	public class CostumeEquipResponseBody : Body
	{
		public bool visible;
	}
}
