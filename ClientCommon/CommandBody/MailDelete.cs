/*
 * Command-only body carrying a Guid array mailIds; no response body is declared.
 */
using System;

namespace ClientCommon.CommandBody
{
	public class MailDeleteCommandBody : Body
	{
		public Guid[] mailIds;
	}
}
