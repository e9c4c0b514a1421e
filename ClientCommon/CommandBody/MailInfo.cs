/*
 * Command names one mail by Guid; the response returns a single PDMail.
 */
using System;
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class MailInfoCommandBody : Body
	{
		public Guid mailId;
	}

	public class MailInfoResponseBody : Body
	{
		public PDMail mail;
	}
}
