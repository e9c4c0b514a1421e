/*
 * Has no fields, so receiving this type is the whole message.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBGuildApplicationReceivedEventBody : Body
	{
	}
}
