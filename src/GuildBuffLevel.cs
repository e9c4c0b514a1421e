/*
 * One level of a guild buff: its required costs, its duration and a multiplier Factor. Description
 * turns the factor into a percentage inside text chosen per buff.
 */
using System;

public class GuildBuffLevel
{
    public int BuffId { get; private set; }
    public int Level { get; private set; }
    public int RequiredWaterOfLife { get; private set; }
    public int RequiredUnOwnGold { get; private set; }
    public int Duration { get; private set; }
    public float Factor { get; private set; }
    public string Description
    {
        get 
        {
            // Buff ids 1 to 4 each pick their own text key, and the key order does not follow the
            // id order. Any other id yields string.Empty.
            switch(BuffId)
            {
                case 1:
                    // The percentage is (Factor - 1) * 100, rounded by Convert.ToInt32. For Factor
                    // 1.15f the product lands slightly below 15 and rounds to 15, where a plain
                    // cast would give 14.
                    return string.Format(Config.instance.Dic["A27_TXT_131"], Convert.ToInt32((Factor - 1.0f) * 100));
                case 2:
                    return string.Format(Config.instance.Dic["A27_TXT_133"], Convert.ToInt32((Factor - 1.0f) * 100));
                case 3:
                    return string.Format(Config.instance.Dic["A27_TXT_134"], Convert.ToInt32((Factor - 1.0f) * 100));
                case 4:
                    return string.Format(Config.instance.Dic["A27_TXT_132"], Convert.ToInt32((Factor - 1.0f) * 100));
            }

            return string.Empty;
        }
    }

    public GuildBuffLevel(int nBuffId, int nLevel, int nRequiredWaterOfLife, int nRequiredUnOwnGold, int nDuration, float fFactor)
    {
        BuffId = nBuffId;
        Level = nLevel;
        RequiredWaterOfLife = nRequiredWaterOfLife;
        RequiredUnOwnGold = nRequiredUnOwnGold;
        Duration = nDuration;
        Factor = fFactor;
    }
}
