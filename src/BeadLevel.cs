/*
 * Bead level data whose Name comes from Config.instance.Dic by NameKey and whose BattlePower is
 * derived from the attribute's weighting factor.
 */
using UnityEngine;

public class BeadLevel {
    public BeadLevel(int nBeadId, string sName, string sNameKey, int nBeadRankId, int nLevel, int nExp, int nGrade, int nRequiredExp, int nAttrId, float fValue) {
        this.BeadId = nBeadId;
        this.Name = sName;
        this.NameKey = sNameKey;

        // Overwrites the sName argument with the Config.instance.Dic entry.
        this.Name = Config.instance.Dic[NameKey];

        this.BeadRankId = nBeadRankId;
        this.Level = nLevel;
        this.Exp = nExp;
        this.Grade = nGrade;
        this.RequiredExp = nRequiredExp;
        this.AttrId = nAttrId;
        this.Value = fValue;
    }

    public int BeadId { get; private set; }

    public string Name { get; private set; }

    public string NameKey { get; private set; }

    public int BeadRankId { get; private set; }

    public int Level { get; private set; }

    public int Exp { get; private set; }

    public int Grade { get; private set; }

    public int RequiredExp { get; private set; }

    public int AttrId { get; private set; }

    public float Value { get; private set; }

    public float BattlePower {
        get {
            // The five listed attribute ids give 0. Any other gives floor(Value × WeightingFactor
            // / 10000), e.g. Value 37 with WeightingFactor 15000 is 55.5, floored to 55. This
            // needs an Attr with this AttrId in Config.instance.AttrList.
            if (AttrId == 19 || AttrId == 17 || AttrId == 18 || AttrId == 29 || AttrId == 30)
                return 0;
            else
                return Mathf.Floor(Value * (Config.instance.AttrList.Find(delegate (Attr a) { return a.AttrId == AttrId; }).WeightingFactor / 10000f));
        }
    }
}
