/*
 * Describes a purchasable money buff: price in a money type, duration, localized name and the
 * attribute buffs it grants, which other code adds to MoneyBuffAttrList.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoneyBuff
{
	public MoneyBuff(int nBuffId, string sName, string sNameKey, int nDuration, int nMoneyType, int nPrice)
	{
		BuffId = nBuffId;
		Name = sName;
		NameKey = sNameKey;
		// Replaces the sName assigned above with the localized text, so the passed name is not
		// kept.
		Name = Config.instance.Dic[sNameKey];
		Duration = nDuration;
		MoneyType = nMoneyType;
		Price = nPrice;
		// Starts empty; holds BaseBuff items such as MoneyBuffAttr, added through this reference.
		MoneyBuffAttrList = new List<BaseBuff>();
	}

	public int BuffId { get; private set; }
	public string Name { get; private set; }
	public string NameKey { get; private set; }
	public int Duration { get; private set; }
	public int MoneyType { get; private set; }
	public int Price { get; private set; }
	public List<BaseBuff> MoneyBuffAttrList { get; private set; }
}
