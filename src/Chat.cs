/*
 * Holds one chat line with sender, target, attached items, party advertisement and dungeon data,
 * and turns it into display text and a color code based on ChatType. ChatMessage picks a localized
 * format string from Config.instance.Dic for each chat type and fills in names and text.
 * ChatColorType maps each type to a number.
 */
using UnityEngine;
using ClientCommon;

public class Chat
{
	public Chat()
	{
		
	}

	// 채팅 종류
	public byte ChatType
	{
		get;
		set;
	}

	// 보낸 캐릭터 아이디
	public int SenderAccountHeroId
	{
		get;
		set;
	}

	// 보낸 캐릭터 닉네임
	public string SenderNicName
	{
		get;
		set;
	}

	// 보낸 메시지 내용
	public string Message
	{
		get;
		set;
	}


	// 받는 캐릭터 아이디
	public int TargetAccountHeroId
	{
		get;
		set;
	}

	// 받는 캐릭터 닉네임
	public string TargetNicName
	{
		get;
		set;
	}

	public PacketData.PDChatItem[] ChatItemList
	{
		get;
		set;
	}
    
    public bool PartyAdvertisement
	{
		get;
		set;
	}

	public int DungeonType
	{
		get;
		set;
	}

	public long DungeonInstanceId
	{
		get;
		set;
	}

	public int	LanguageId
	{
		get;
		set;
	}

	public string ChatMessage
	{
		get
		{
			// Stays empty for any type not handled below, including system chat, so such messages
			// render as an empty string.
			string chatMessage = string.Empty;
			switch (ChatType)
			{
			case (byte)ProtocolEnum.ChatType.CHAT_TYPE_WORLD:
				chatMessage = string.Format(Config.instance.Dic["A04_TXT_002"], SenderNicName, Message);
				break;
			case (byte)ProtocolEnum.ChatType.CHAT_TYPE_GUILD:
				chatMessage = string.Format(Config.instance.Dic["A04_TXT_003"], SenderNicName, Message);
				break;
			case (byte)ProtocolEnum.ChatType.CHAT_TYPE_PARTY:
				chatMessage = string.Format(Config.instance.Dic["A04_TXT_004"], SenderNicName, Message);
				break;
			case (byte)ProtocolEnum.ChatType.CHAT_TYPE_WHISPER:
				// A match with the selected character's account id means this client sent the
				// whisper, so the line shows the target's nickname; otherwise it shows the
				// sender's nickname with a different format.
				if( SenderAccountHeroId == Config.instance.SelectedPlayCharacter.CharacterAccountId)
				{
					chatMessage = string.Format(Config.instance.Dic["A04_TXT_005"], TargetNicName, Message);
				}
				else
				{
					chatMessage = string.Format(Config.instance.Dic["A04_TXT_020"], SenderNicName, Message);
				}
				break;
			case (byte)ProtocolEnum.ChatType.CHAT_TYPE_FAME:
				chatMessage = string.Format(Config.instance.Dic["A04_TXT_001"], SenderNicName, Message);
				break;
			case (byte)ProtocolEnum.ChatType.CHAT_TYPE_ADVERTISEMENT:
				// Only Message is passed, so this format must use just {0}; a second placeholder
				// would make string.Format throw FormatException.
				chatMessage = string.Format(Config.instance.Dic["A04_TXT_022"], Message);
				break;
			}

			return chatMessage;
		}
	}

	/// <summary>
	/// Defaults to 1 for any unlisted type, and fame maps to 1 explicitly. Unlike ChatMessage,
	/// system chat gets its own value here, 18.
	/// </summary>
	public int ChatColorType
	{
		get
		{
			int colorType = 1;
			switch (ChatType)
			{
			case (byte)ProtocolEnum.ChatType.CHAT_TYPE_WORLD:
				colorType = 5;
				break;
			case (byte)ProtocolEnum.ChatType.CHAT_TYPE_GUILD:
				colorType = 9;
				break;
			case (byte)ProtocolEnum.ChatType.CHAT_TYPE_PARTY:
				colorType = 6;
				break;
			case (byte)ProtocolEnum.ChatType.CHAT_TYPE_WHISPER:
				colorType = 17;
				break;
			case (byte)ProtocolEnum.ChatType.CHAT_TYPE_FAME:
				colorType = 1;
				break;
			case (byte)ProtocolEnum.ChatType.CHAT_TYPE_ADVERTISEMENT:
				colorType = 10;
				break;
            case (byte)ProtocolEnum.ChatType.CHAT_TYPE_SYSTEM:
                colorType = 18;
				break;
			}

			return colorType;
		}

	
	}
}
