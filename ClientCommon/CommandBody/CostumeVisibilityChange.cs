/*
 * Command sends a visible flag; the response has no fields.
 */
namespace ClientCommon.CommandBody
{
	public class CostumeVisibilityChangeCommandBody : Body
	{
		public bool visible;
	}

	public class CostumeVisibilityChangeResponseBody : Body
	{
	}
}
