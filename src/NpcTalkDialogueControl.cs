/*
 * Fills an NPC dialogue popup with a portrait and a title, and types the script into its text
 * three characters at a time. When the script is fully shown, the Next button is enabled.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class NpcTalkDialogueControl : MonoBehaviour
{
	private Continent	m_continent;
	private Text		m_scriptText;

	void Awake ()
	{
		m_scriptText = transform.Find ("PopupBackground/TextContents/Viewport/Text").GetComponent<Text> ();
		// Cached once in Awake from the character's continent. ChangeNpcImage looks up NPC names
		// here.
		m_continent = Config.instance.ContinentList.Find (a => a.ContinentId == Config.instance.SelectedPlayCharacter.ContinentId);
	}

	public void ChangeNpcImage (int nNpcId)
	{
		// Id 0 shows the player's own character. Its sprite name joins CharacterId, "00" and
		// FaceId.
		if(nNpcId == 0)
		{
			transform.Find("PopupBackground/ImageNpc").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite> ("gui_quests", "npc_" + Config.instance.SelectedPlayCharacter.CharacterId + "00" + Config.instance.SelectedPlayCharacter.FaceId);
			transform.Find("PopupBackground/ImageTitle/Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Name;
		}
		else
		{
			Sprite npcSprite = Config.instance.LoadBundleAsset<Sprite>("gui_quests", "npc_" + nNpcId.ToString ("0000"));
			// An id with no portrait in the bundle falls back to "npc_0002". The title still comes
			// from the continent's NPC list.
			if(npcSprite == null) //퀘스트 npc 업데이트 없어서 빈 이미지 아니면 에러 
				npcSprite = Config.instance.LoadBundleAsset<Sprite>("gui_quests", "npc_0002");
			transform.Find("PopupBackground/ImageNpc").GetComponent<Image>().sprite = npcSprite;
			transform.Find("PopupBackground/ImageTitle/Text").GetComponent<Text>().text = m_continent.NpcList.Find (a => a.NpcId == nNpcId).Name;
		}
	}
	
	public void OnNextScript()
	{

	}

	public IEnumerator TextOutput(string npcScript)
	{
		// Each step waits one fixed update, appends up to three characters, then waits another.
		// For "Hello" the first step appends "Hel" and the second appends "lo".
		int typingLength = 3;

		for (int i = 0; i < npcScript.Length; ) 
		{            
			yield return new WaitForFixedUpdate ();

			for(int j=i; j<i+typingLength && j<npcScript.Length; ++j)
			{
				m_scriptText.text +=	npcScript[j];

				// Compares the whole text length with the script length, so the text must be empty
				// when typing starts for this check to match the script's end.
				if(m_scriptText.text.Length >= npcScript.Length)
				{
					transform.Find("PopupBackground/ButtonNext").GetComponent<Button>().interactable = true;
					transform.Find("ButtonNext/Image").gameObject.SetActive(false);
					StopCoroutine("TextOutput");
				}
			}

			yield return new WaitForFixedUpdate ();
			i += typingLength;
		}
	}
	
}
