/*
 * Keeps a client copy of one hero on the friend lists. It is built either from a PDFriend packet
 * or from the five values the shorter constructor takes. TypeName turns Type into a label read
 * from Config.instance.Dic.
 */
using System;
using ClientCommon.PacketData;

/// <summary>
/// A friend, enemy or blocked hero of the friend list, or a hero recommended as friend.
/// </summary>
public class Friend
{

	public Friend(PDFriend friend)
	{
		AccountHeroId = friend.accountHeroId;
		Name = friend.name;
		// The packet's heroId is kept as CharacterId.
		CharacterId = friend.heroId;
		FaceId = friend.faceId;
		Level = friend.level;
		Tradition = friend.tradition;
		BattlePower = friend.battlePower;
		LocationId = friend.locationId;
		IsOnline = friend.isOnline;
		Type = friend.type;
		RegTime = friend.regTime;
	}

	/// <summary>
	/// Fields not passed here keep their defaults: Type 0, FaceId 0, IsOnline false and RegTime
	/// DateTime.MinValue.
	/// </summary>
	public Friend(int nAccountHeroId, int nCharacterId, int nLevel, string sName, int nTradition)
	{
		AccountHeroId = nAccountHeroId;
		CharacterId = nCharacterId;
		Level = nLevel;
		Name = sName;
		Tradition = nTradition;
	}

	public int AccountHeroId { get; private set; }
	public string Name { get; private set; }
	public int CharacterId { get; private set; }
	public int FaceId { get; private set; }
	public int Level { get; private set; }
	public int Tradition { get; private set; }
	public int BattlePower { get; private set; }
	public int LocationId { get; private set; }
	public bool IsOnline { get; private set; }

	/// <summary>
	/// 1 friend, 2 enemy, 3 blocked.
	/// </summary>
	public int Type { get; private set; }
	public DateTime RegTime { get; private set; }

	public string TypeName
	{
		get
		{
			switch (Type)
			{
				case 1: return Config.instance.Dic["A16_TXT_053"];
				case 2: return Config.instance.Dic["A16_TXT_055"];
				case 3: return Config.instance.Dic["A16_TXT_054"];
				// Any Type outside 1 to 3, including the 0 left by the short constructor, shows no
				// label.
				default: return string.Empty;
			}
		}
	}
}
