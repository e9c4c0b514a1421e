/*
 * Sets up the floating name and quest mark over one NPC and links it to that NPC's scene object.
 * SetHUD must run first, since it looks up the quest-mark child that QuestComplete toggles.
 */
using UnityEngine;
using UnityEngine.UI;

public class NPCHUDControl : MonoBehaviour
{
	private GameUI m_gameUI;
	private NPCControl m_npcControl;

	private Transform m_trnfQuestMark;
	private Transform m_trnfBuildingIcon;

	public bool QuestComplete
	{
		set 
		{
			m_trnfQuestMark.gameObject.SetActive (value);
		}
	}

	public void SetHUD (string sName, int nNpcId)
	{
		m_gameUI = GameObject.Find ("GameUI").GetComponent<GameUI> ();

		// Names the HUD from the id with four digits: id 7 gives "npcHUD_0007", and the NPC object
		// is found as "npc_0007".
		name = "npcHUD_" + nNpcId.ToString ("0000");
		transform.Find ("TextName").GetComponent<Text> ().text = sName;
		m_trnfQuestMark = transform.Find ("QuestMark");
		m_trnfQuestMark.gameObject.SetActive (false);
		transform.Find ("TextName").GetComponent<Text> ().color = new Color (255 / 255f, 213 / 255f, 44 / 255f);

		GameObject npcObj = GameObject.Find ("npc_" + nNpcId.ToString ("0000"));
		if (npcObj != null)
		{
			m_npcControl = npcObj.GetComponent<NPCControl> ();
			QuestComplete = m_npcControl.QuestComplete;
		}
	}


	/// <summary>
	/// Without a linked NPC object, the dialogue is opened through GameUI with this HUD's name.
	/// </summary>
	public void OpenNpcPopup()
	{
		if (m_npcControl != null)
			m_npcControl.OpenNpcPopup ();
		else if (m_gameUI != null)
			m_gameUI.OnNpcDialogue (name);
	}
}
