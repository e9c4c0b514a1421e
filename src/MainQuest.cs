/*
 * Holds one main quest's data and tracks its progress: monster kills for type 2 quests and held
 * items for type 3 quests. Display texts are looked up from Config.instance.Dic at construction,
 * and the two guide texts are wrapped in a color tag on each read, with a level note added while
 * the selected character is below RequiredHeroLevel. Progress updates are ignored below that
 * level, and each change that counts raises UpdateMainQuest. It also finds the continent holding a
 * given NPC.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainQuest
{
    /// <summary>
    /// The s-prefixed text arguments are not stored; each text comes from the Dic lookup of its key
    /// argument.
    /// </summary>
    public MainQuest(int nMainQuestId, int nChapterId, bool bObjectiveCompleted, bool bCompleted, int nMonsterKilledCount, string sName, string sNameKey, string sTargetGuide, string sTargetGuideKey, string sCompleteGuide, string sCompleteGuideKey, int nNpcId, int nType, int nItemId, int nItemCount, int nMonsterId, int nMonsterCount, int nCompleteNpcId, string sCompleteDialogue, string sCompleteDialogueKey, long lnExp, int nGold, int nTargetContinentId, float fTargetXPosition, float fTargetYPosition, float fTargetZPosition, float fRadius, int nNextMainQuestId, int nHoldItemCount, int nRequiredHeroLevel, int nMoveType)
    {
        MainQuestId = nMainQuestId;
	    ChapterId = nChapterId;
	    ObjectiveCompleted = bObjectiveCompleted;
	    Completed = bCompleted;
	    MonsterKilledCount = nMonsterKilledCount;
	    // Each of these lookups uses the key argument, so a key missing from Dic fails the whole
	    // construction.
	    Name = Config.instance.Dic[sNameKey];
	    NameKey = sNameKey;
	    TargetGuide = Config.instance.Dic[sTargetGuideKey];
	    TargetGuideKey = sTargetGuideKey;
	    CompleteGuide = Config.instance.Dic[sCompleteGuideKey];
	    CompleteGuideKey = sCompleteGuideKey;
	    NpcId = nNpcId;
	    Type = nType;
	    ItemId = nItemId;
	    ItemCount = nItemCount;
	    MonsterId = nMonsterId;
	    MonsterCount = nMonsterCount;
	    CompleteNpcId = nCompleteNpcId;
	    CompleteDialogue = Config.instance.Dic[sCompleteDialogueKey];
	    CompleteDialogueKey = sCompleteDialogueKey;
	    Exp = lnExp;
	    Gold = nGold;
	    TargetContinentId = nTargetContinentId;
	    TargetXPosition = fTargetXPosition;
	    TargetYPosition = fTargetYPosition;
	    TargetZPosition = fTargetZPosition;
	    Radius = fRadius;
	    NextMainQuestId = nNextMainQuestId;
	    HoldItemCount = nHoldItemCount;
	    RequiredHeroLevel = nRequiredHeroLevel;
	    MoveType = nMoveType;

	    MainQuestDialogueList = new List<MainQuestDialogue>();
	    MainQuestRewardList = new List<MainQuestReward>();
	}

	public int MainQuestId { get; private set; }
	public int ChapterId { get; private set; }
	public bool ObjectiveCompleted { get; set; }
	public bool Completed { get; private set; }
	public int MonsterKilledCount { get; private set; }
	public string Name { get; private set; }
	public string NameKey { get; private set; }
    /// <summary>
    /// Backing field for TargetGuide; holds the plain localized text without color tag or level
    /// note.
    /// </summary>
    string m_sTargetGuide;
	public string TargetGuide
	{
		get
		{
            // {0} becomes the color and {1} the text, so the result reads like
            // <color=#FFFFFF>text</color>.
            string sTargetGuide = "<color={0}>{1}</color>";
            // Evaluated on every read, so the level note disappears as soon as the selected
            // character reaches RequiredHeroLevel.
            if (Config.instance.SelectedPlayCharacter.TotalLevel >= RequiredHeroLevel)
            {
                return string.Format(sTargetGuide, "#FFFFFF", m_sTargetGuide);
            }
            else
            {
                // The note is the "A01_TXT_038" format filled with RequiredHeroLevel, appended in
                // parentheses inside the color tag.
                return string.Format(sTargetGuide, "#FFFFFF", m_sTargetGuide + " (" + string.Format(Config.instance.Dic["A01_TXT_038"], RequiredHeroLevel) + ")");
            }
        }
		private set
		{
            m_sTargetGuide = value;
        }
	}
	public string TargetGuideKey { get; private set; }
    /// <summary>
    /// Backing field for CompleteGuide; stores the plain localized text, formatted on read exactly
    /// like TargetGuide.
    /// </summary>
    string m_sCompleteGuide;
    public string CompleteGuide
	{
		get
		{
            string sCompleteGuide = "<color={0}>{1}</color>";
            // Same level test as TargetGuide, read fresh each time.
            if (Config.instance.SelectedPlayCharacter.TotalLevel >= RequiredHeroLevel)
            {
                return string.Format(sCompleteGuide, "#FFFFFF", m_sCompleteGuide);
            }
            else
            {
                return string.Format(sCompleteGuide, "#FFFFFF", m_sCompleteGuide + " (" + string.Format(Config.instance.Dic["A01_TXT_038"], RequiredHeroLevel) + ")");
            }
        }
		private set
		{
            m_sCompleteGuide = value;
        }
	}
	public string CompleteGuideKey { get; private set; }

	public int NpcId { get; private set; }
	public int Type { get; private set; }
	public int ItemId { get; private set; }
	public int ItemCount { get; private set; }
	public int MonsterId { get; private set; }
	public int MonsterCount { get; private set; }

	public int CompleteNpcId { get; private set; }
	public string CompleteDialogue { get; private set; }
	public string CompleteDialogueKey { get; private set; }
	public long Exp { get; private set; }
	public int Gold { get; private set; }

	public int TargetContinentId { get; private set; }
	public float TargetXPosition { get; private set; }
	public float TargetYPosition { get; private set; }
	public float TargetZPosition { get; private set; }
	public float Radius { get; private set; }
	public int NextMainQuestId { get; private set; }
	public int HoldItemCount { get; private set; }
	public int RequiredHeroLevel { get; private set; }
	public int MoveType { get; private set; }

	public List<MainQuestDialogue> MainQuestDialogueList { get; set; }
	public List<MainQuestReward> MainQuestRewardList { get; set; }

	/// <summary>
	/// Raised on progress only when a subscriber is attached.
	/// </summary>
	public event UpdateMainQuestDelegate UpdateMainQuest;
	/// <summary>
	/// Handlers take no arguments; subscribers read the quest's counts themselves.
	/// </summary>
	public delegate void UpdateMainQuestDelegate();

	/// <summary>
	/// Counts one kill toward a type 2 quest when nMonId matches MonsterId, and raises
	/// UpdateMainQuest only when the count changes.
	/// </summary>
	public void UpdateQuestMonster(int nMonId)
	{
        // Below RequiredHeroLevel no progress is recorded at all, so kills made before reaching
        // the level are lost.
        if (Config.instance.SelectedPlayCharacter.TotalLevel < RequiredHeroLevel)
        {
            return;
        }

        if (Type == 2 && nMonId == MonsterId)
		{
			// Stops counting at MonsterCount: with MonsterCount 5, the sixth kill leaves
			// MonsterKilledCount at 5 and raises no event.
			if (MonsterCount > MonsterKilledCount)
			{
                MonsterKilledCount++;
                if (UpdateMainQuest != null) UpdateMainQuest();
            }
		}
	}

	/// <summary>
	/// Records the current held total of ItemId for a type 3 quest, capped at ItemCount, and raises
	/// UpdateMainQuest when it is recorded.
	/// </summary>
	public void UpdateQuestItem(int nItemId, int nTotCnt)
	{
        if (Config.instance.SelectedPlayCharacter.TotalLevel < RequiredHeroLevel)
        {
            return;
        }

        // Only type 3 quests whose ItemId matches respond; other items are ignored.
        if (Type == 3 && ItemId == nItemId)
		{
			// Once HoldItemCount has reached ItemCount, later calls change nothing, even if the
			// held total drops.
			if (ItemCount > HoldItemCount)
			{
				// Stores min(ItemCount, nTotCnt): with ItemCount 10, a total of 12 stores 10 and a
				// total of 7 stores 7.
				if(ItemCount <= nTotCnt)
				{
					HoldItemCount = ItemCount;
				}
				else
				{
					HoldItemCount = nTotCnt;
				}
				if (UpdateMainQuest != null) UpdateMainQuest();
			}
		}
	}

	/// <summary>
	/// Scans continents in list order and returns the first whose NpcList has an NPC with nNpcId.
	/// </summary>
	public Continent GetContinentByCompleteNpcId(int nNpcId)
	{
		for (int i = 0; i < Config.instance.ContinentList.Count; i++)
		{
			Npc Npc = Config.instance.ContinentList[i].NpcList.Find
			(
				delegate (Npc a)
				{
					return a.NpcId == nNpcId;
				}
			);

			// The first matching continent wins, so a duplicate NPC id in a later continent is
			// never reached.
			if(Npc != null)
			{
                return Config.instance.ContinentList[i];
            }
		}

        // No continent holds the NPC, or the list is empty.
        return null;
    }
}
