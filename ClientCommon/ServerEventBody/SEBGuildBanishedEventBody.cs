/*
 * Empty Body subclass whose type alone conveys the banishment.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBGuildBanishedEventBody : Body
	{
	}
}
