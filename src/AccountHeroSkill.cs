/// <summary>
/// Tracks a learned hero skill: its level, degree, slot and upgrade costs, plus runtime timers for
/// the cooldown and the abnormal-state duration. Static data comes from the HeroSkill found in
/// Config.instance.HeroSkillList at construction, and Mp, NextMp, Description and NextDescription
/// derive current and next-level values from it. ResetHeroSkill starts the timers, and the two
/// Update*Time methods count them down by elapsed seconds.
/// </summary>
public class AccountHeroSkill
{
    public int HeroSkillId { get; private set; }           
    public int Level { get; private set; }                 
    public int SkillDegree { get; private set; }           
    public int SlotId { get; set; }                        
    public int RequiredHeroLevel { get; private set; }     
    public int RequiredGold { get; private set; }          
    public int RequiredMagicPowder { get; private set; }   
    public int RequiredSkillDegree { get; private set; }   
    public int MaxHeroSkillLevel { get; private set; }    
    public HeroSkill HeroSkill { get; private set; }


    public int Mp {
        get 
        {
            // The cost grows linearly from level 1: Mp 10 with MpPerLevel 2 gives 10 at level 1
            // and 14 at level 3, and NextMp then gives the level 4 value of 16.
            return HeroSkill.Mp + HeroSkill.MpPerLevel * (Level - 1);
        }
    }

    public int NextMp
    {
        get
        {
            return HeroSkill.Mp + HeroSkill.MpPerLevel * Level;
        }
    }

    public string Description {
        get {
            // The skill id chooses which values fill the description's placeholders. The last
            // argument is always the level-scaled factor times 100, so Factor 1.5 with
            // FactorPerLevel 0.1 shows 170 at level 3.
            switch(HeroSkillId)
            {
                case 2:
                case 4:
                case 6:
                case 9:
                case 11:
                    return string.Format(HeroSkill.Description, HeroSkill.CoolTime, HeroSkill.Height, (HeroSkill.Factor + (Level - 1) * HeroSkill.FactorPerLevel) * 100);

                case 8:
                case 14:
                    return string.Format(HeroSkill.Description, HeroSkill.CoolTime, HeroSkill.Radius, HeroSkill.Duration, (HeroSkill.Factor + (Level - 1) * HeroSkill.FactorPerLevel) * 100);

                case 5:
                case 10:
                case 15:
                    // These skills take their duration and factor from the attached AbnormalState,
                    // not from the skill itself.
                    return string.Format(HeroSkill.Description, HeroSkill.CoolTime, HeroSkill.Radius, HeroSkill.AbnormalState.Duration, (HeroSkill.AbnormalState.Factor + (Level - 1) * HeroSkill.AbnormalState.FactorPerLevel) * 100);

                default:
                    return string.Format(HeroSkill.Description, HeroSkill.CoolTime, HeroSkill.Radius, (HeroSkill.Factor + (Level - 1) * HeroSkill.FactorPerLevel) * 100);
            }
        }
    }

    public string NextDescription
    {
        get
        {
            
            // At the maximum level there is no next description, so an empty string is returned.
            if(Level == MaxHeroSkillLevel)
            {
                return string.Empty;
            }

            switch (HeroSkillId)
            {
                case 2:
                case 4:
                case 6:
                case 9:
                case 11:
                    // Uses the same layout as Description but scales by Level instead of Level -
                    // 1, which gives the next level's value.
                    return string.Format(HeroSkill.Description, HeroSkill.CoolTime, HeroSkill.Height, (HeroSkill.Factor + Level * HeroSkill.FactorPerLevel) * 100);

                case 8:
                case 14:
                    return string.Format(HeroSkill.Description, HeroSkill.CoolTime, HeroSkill.Radius, HeroSkill.Duration, (HeroSkill.Factor + Level * HeroSkill.FactorPerLevel) * 100);

                case 5:
                case 10:
                case 15:
                    return string.Format(HeroSkill.Description, HeroSkill.CoolTime, HeroSkill.Radius, HeroSkill.AbnormalState.Duration, (HeroSkill.AbnormalState.Factor + Level * HeroSkill.AbnormalState.FactorPerLevel) * 100);

                default:
                    return string.Format(HeroSkill.Description, HeroSkill.CoolTime, HeroSkill.Radius, (HeroSkill.Factor + Level * HeroSkill.FactorPerLevel) * 100);
            }
        }
    }

    public float RemainCoolTime { get; set; }            
    public float AbnormalStateDurationTime { get; set; }      


    public AccountHeroSkill(int nHeroSkillId, int nLevel, int nSkillDegree, int nSlotId, int nRequiredHeroLevel, int nRequiredGold, int nRequiredMagicPowder, int nRequiredSkillDegree, int nMaxHeroSkillLevel)
    {
        HeroSkillId = nHeroSkillId;
        Level = nLevel;
        SkillDegree = nSkillDegree;
        SlotId = nSlotId;
        RequiredHeroLevel = nRequiredHeroLevel;
        RequiredGold = nRequiredGold;
        RequiredMagicPowder = nRequiredMagicPowder;
        RequiredSkillDegree = nRequiredSkillDegree;
        MaxHeroSkillLevel = nMaxHeroSkillLevel;
        HeroSkill = Config.instance.HeroSkillList.Find(a => a.HeroSkillId == nHeroSkillId);

        RemainCoolTime = 0;
    }

    public float UpdateRemainCoolTime(float fSec)
    {
        // Counts down by the elapsed seconds and clamps at zero, then returns the fraction
        // remaining. CoolTime 10 with 4 left after a 1 second tick gives 0.3. The division is done
        // in float, so a CoolTime of 0 gives NaN once the timer reaches 0.
        RemainCoolTime -= fSec;
        if (RemainCoolTime < 0)
        { 
            RemainCoolTime = 0;
        }

        return RemainCoolTime / HeroSkill.CoolTime;
    }

    public void UpdateAbnormalStateDurationTime(float fSec)
    {
        AbnormalStateDurationTime -= fSec;
        if (AbnormalStateDurationTime < 0)
        {
            AbnormalStateDurationTime = 0;
        }
    }

    public void ResetHeroSkill()
    {
        // Starts the full cooldown. The abnormal-state timer is set only when the skill has an
        // abnormal state; otherwise it keeps its previous value.
        RemainCoolTime = HeroSkill.CoolTime;

        if(HeroSkill.AbnormalState != null)
        {
            AbnormalStateDurationTime = HeroSkill.AbnormalState.Duration;
        }
    }

    public void UpdateSkillDegree(int nSkillDegree)
    {
        SkillDegree = nSkillDegree;
    }

    public void UpdateLevel(int nLevel)
    {
        Level = nLevel;
    }

    /// <summary>
    /// Refreshes the level, degree and upgrade costs together; SlotId, MaxHeroSkillLevel and the
    /// timers are left unchanged.
    /// </summary>
    public void Update(int nLevel, int nSkillDegree, int nRequiredHeroLevel, int nRequiredGold, int nRequiredMagicPowder, int nRequiredSkillDegree)
    {
        Level = nLevel;
        SkillDegree = nSkillDegree;
        RequiredHeroLevel = nRequiredHeroLevel;
        RequiredGold = nRequiredGold;
        RequiredMagicPowder = nRequiredMagicPowder;
        RequiredSkillDegree = nRequiredSkillDegree;
    }
}
