using UnityEngine;

/// <summary>
/// An NPC in the field, on the object named "npc_" and its four-digit id. QuestComplete marks it
/// as the NPC the current quest is handed in to, and is passed on to its HUD ("npcHUD_" and the
/// same id). Talking to it opens the quest dialogue, as its HUD does.
/// </summary>
public class NPCControl : MonoBehaviour
{
	private bool m_bQuestComplete;

	public bool QuestComplete
	{
		get { return m_bQuestComplete; }
		set
		{
			m_bQuestComplete = value;

			GameObject hudObj = GameObject.Find("npcHUD_" + name.Substring(name.Length - 4));
			if (hudObj != null)
			{
				hudObj.GetComponent<NPCHUDControl>().QuestComplete = value;
			}
		}
	}

	public void OpenNpcPopup()
	{
		GameObject.Find("GameUI").GetComponent<GameUI>().OnNpcDialogue(name);
	}
}
