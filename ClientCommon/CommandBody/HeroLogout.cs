/*
 * Command body only, with no fields.
 */
namespace ClientCommon.CommandBody
{
	public class HeroLogoutCommandBody : Body
	{
	}
}
