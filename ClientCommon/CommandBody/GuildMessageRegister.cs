/*
 * Request carries a message string; the reply body is empty.
 */
namespace ClientCommon.CommandBody
{
	public class GuildMessageRegisterCommandBody : Body
	{
		public string message;
	}

	public class GuildMessageRegisterResponseBody : Body
	{
	}
}
