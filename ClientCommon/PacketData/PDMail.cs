/*
 * A mail keyed by Guid: title and content each pair with a type int and a string argument array,
 * and attachments come in mailAttachments.
 */
using System;

namespace ClientCommon.PacketData
{
	public class PDMail
	{
		public string content;
		public string[] contentTextArgs;
		public int contentType;
		public Guid id;
		public int magicPowder;
		public bool opened;
		public int ownDia;
		public long ownGold;
		public bool received;
		public float remainTime;
		public string senderName;
		public string title;
		public string[] titleTextArgs;
		public int titleType;
		public PDMailAttachment[] mailAttachments;
	}
}
