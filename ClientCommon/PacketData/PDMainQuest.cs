/*
 * A main quest definition: target monster or NPC, target continent and position, dialogue and
 * reward arrays, a level requirement, and exp, gold and item rewards; nextMainQuestId points to
 * the following quest.
 */
namespace ClientCommon.PacketData
{
	public class PDMainQuest
	{
		public string completeDialogueKey;
		public string completeGuideKey;
		public int completeNpcId;
		public PDMainQuestDialogue[] dialogues;
		public long exp;
		public int gold;
		public int id;
		public int itemCount;
		public int itemId;
		public int mainChapterId;
		public int monsterCount;
		public int monsterId;
		public int moveType;
		public string nameKey;
		public int nextMainQuestId;
		public int npcId;
		public float radius;
		public int requiredHeroLevel;
		public PDMainQuestReward[] rewards;
		public int targetContinentId;
		public string targetGuideKey;
		public PDVector3 targetPosition;
		public int type;
	}
}
