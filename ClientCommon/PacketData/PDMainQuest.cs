namespace ClientCommon.PacketData
{
	public class PDMainQuest
	{
		public int id;
		public int mainChapterId;
		public string nameKey;
		public int npcId;
		public int type;
		public int itemId;
		public int itemCount;
		public int monsterId;
		public int monsterCount;
		public int completeNpcId;
		public long exp;
		public int gold;
		public int targetContinentId;
		public PDVector3 targetPosition;
		public float radius;
		public string targetGuideKey;
		public string completeGuideKey;
		public string completeDialogueKey;
		public int nextMainQuestId;
		public int requiredHeroLevel;
		public int moveType;
		public PDMainQuestDialogue[] dialogues;
		public PDMainQuestReward[] rewards;
	}
}
