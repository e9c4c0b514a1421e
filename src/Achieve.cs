/*
 * Achievement data with a title looked up from Config.instance.Dic and a list of buffs;
 * AchieveBuff links a buff to an achievement id, and GetBuffValue reads a buff's value by
 * attribute id.
 */
using System.Collections.Generic;
using UnityEngine;
using ClientCommon.PacketData;

public class Achieve {
    public Achieve(int nCharacterId, int nAchieveId, string sTitle, string sTitleKey, int nPoint) {
        this.CharacterId = nCharacterId;
        this.AchieveId = nAchieveId;
        this.Title = sTitle;
        this.TitleKey = sTitleKey;
        this.Point = nPoint;
        this.AchieveBuffList = new List<BaseBuff>();

        // The sTitle argument is overwritten here by the Config.instance.Dic entry for TitleKey.
        this.Title = Config.instance.Dic[TitleKey];
    }

    public int CharacterId { get; private set; }

    public int AchieveId { get; private set; }

    public string Title { get; private set; }

    public string TitleKey { get; private set; }

    public int Point { get; private set; }

    public List<BaseBuff> AchieveBuffList { get; private set; }

    public float GetBuffValue(int nAttrId) {
        float value = 0f;
        // Takes the first buff with this AttrId; if it is not an AchieveBuff the cast gives null
        // and 0 is returned, e.g. AchieveBuff(AttrId 5, Value 12.5) yields 12.5 for 5 and 0 for 6.
        AchieveBuff buff = AchieveBuffList.Find(a => a.AttrId == nAttrId) as AchieveBuff;
        if (buff != null)
            value = buff.Value;

        return value;
    }
}

public class AchieveBuff : BaseBuff {
    public AchieveBuff(int nHoldId, int nAchieveId, int nAttrId, float fValue) : base(nAttrId, fValue) {
        this.HeroId = nHoldId;
        this.AchieveId = nAchieveId;
    }

    public int HeroId { get; private set; }

    public int AchieveId { get; private set; }
}
