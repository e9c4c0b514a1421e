/*
 * Empty command; the response returns a PDMail array named mails.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class MailListCommandBody : Body
	{
	}

	public class MailListResponseBody : Body
	{
		public PDMail[] mails;
	}
}
