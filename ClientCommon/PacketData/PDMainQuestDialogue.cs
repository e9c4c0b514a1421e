/*
 * One quest dialogue line: its key, NPC and owning mainQuestId.
 */
namespace ClientCommon.PacketData
{
	public class PDMainQuestDialogue
	{
		public string dialogueKey;
		public int id;
		public int mainQuestId;
		public int npcId;
	}
}
