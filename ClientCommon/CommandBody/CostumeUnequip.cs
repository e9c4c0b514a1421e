/*
 * Command and response bodies with no fields, identified by type alone.
 */
namespace ClientCommon.CommandBody
{
	public class CostumeUnequipCommandBody : Body
	{
	}

	public class CostumeUnequipResponseBody : Body
	{
	}
}
