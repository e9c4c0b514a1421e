/*
 * Plays the selected character's main-quest dialogue in a popup. Each line is typed out three
 * characters per fixed-update step. The portrait and title follow each line's NpcId, and the Next
 * button stays disabled until the line is complete. Awake caches the continent, UI references and
 * character, then sets the index and count before InitString and ChangeNpcImage read the dialogue
 * list. Pressing Next after the last line ends the talk, which either runs the quest automatically
 * or shows the main-quest arrow, and then asks GameUI to close the popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class PopupNpcTalkControl : MonoBehaviour {
    GameUI _gameUI;

    Transform m_trnfBg;
    Transform m_trnfQstRst;
    Character m_character;
    int m_nNowScriptNum;
    int m_nMaxScriptNum;
    string m_sScript;

    Text tScriptText;

    string npcNum;
    string characterNum;

    int m_nQstRewardExp;
    int m_nQstRewardGold;
    List<int> m_QstRewardItems;

    Continent m_continent;

    void Awake() {
		// The continent matching the character's ContinentId supplies the NPC list used for
		// speaker names.
		m_continent = Config.instance.ContinentList.Find(a => a.ContinentId == Config.instance.SelectedPlayCharacter.ContinentId );

        _gameUI = GameObject.Find("GameUI").GetComponent<GameUI>();

        m_trnfBg = transform.Find("PopupBackground");
        tScriptText = m_trnfBg.Find("TextContents/Viewport/Text").GetComponent<Text>();
        m_character = Config.instance.SelectedPlayCharacter;
        InitDisplay();
        // The index and count must be set before InitString, which indexes the dialogue list with
        // m_nNowScriptNum.
        m_nNowScriptNum = 0;
        m_nMaxScriptNum = m_character.MainQuest.MainQuestDialogueList.Count;
        InitString();
        ChangeNpcImage();
    }

    void InitString() {
        m_trnfBg.Find("ButtonNext/Text").GetComponent<Text>().text = Config.instance.Dic["A08_BTN_014"];

        m_sScript = m_character.MainQuest.MainQuestDialogueList[m_nNowScriptNum].Dialogue;
        StartCoroutine(TextOutputAWard());

		// NpcId 0 marks a line spoken by the player character; ChangeNpcImage, called right after
		// in Awake, sets this title again from the current entry.
		if (m_character.MainQuest.MainQuestDialogueList[0].NpcId == 0) {
            m_trnfBg.Find("ImageTitle/Text").GetComponent<Text>().text = m_character.Name;
        } else {
            m_trnfBg.Find("ImageTitle/Text").GetComponent<Text>().text = m_continent.NpcList.Find(a => a.NpcId == m_character.MainQuest.MainQuestDialogueList[0].NpcId).ToString();
        }
    }

    void InitDisplay() {
        // The background is switched on here only for MainQuestId 1; otherwise its active state is
        // left unchanged.
        if (m_character.MainQuestId == 1) {
            m_trnfBg.gameObject.SetActive(true);
        }

        m_trnfBg.Find("ButtonNext").GetComponent<Button>().interactable = false;
        m_trnfBg.Find("ButtonNext/Image").gameObject.SetActive(true);
    }

    void ChangeNpcImage() {
        if (m_character.MainQuest.MainQuestDialogueList[m_nNowScriptNum].NpcId == 0) {
            // The player portrait key joins CharacterId, "00" and FaceId, so CharacterId 3 with
            // FaceId 1 gives npc_3001.
            m_trnfBg.Find("ImageNpc").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>( "gui_quests", "npc_" + m_character.CharacterId + "00" + m_character.FaceId );
            m_trnfBg.Find("ImageTitle/Text").GetComponent<Text>().text = m_character.Name;
        } else {
			Sprite shareSprite;
			// NPC ids are zero-padded to four digits (12 becomes npc_0012), and npc_0002 is loaded
			// when that sprite is missing.
			if((shareSprite = Config.instance.LoadBundleAsset<Sprite>( "gui_quests", "npc_" + m_character.MainQuest.MainQuestDialogueList[m_nNowScriptNum].NpcId.ToString("0000") )) == null) {
				shareSprite =Config.instance.LoadBundleAsset<Sprite>( "gui_quests", "npc_0002" );
			}
			m_trnfBg.Find("ImageNpc").GetComponent<Image>().sprite = shareSprite;
            m_trnfBg.Find("ImageTitle/Text").GetComponent<Text>().text = m_continent.NpcList.Find(a => a.NpcId == m_character.MainQuest.MainQuestDialogueList[m_nNowScriptNum].NpcId).Name;
        }
    }

    public void OnNextScript() {
        // With four lines the index runs from 0 to 3, and pressing Next at index 3 ends the talk
        // instead.
        if (m_nNowScriptNum < m_nMaxScriptNum - 1) {
            // The text is cleared because the typing coroutine appends to whatever is already
            // shown.
            tScriptText.text = string.Empty;
            m_trnfBg.Find("ButtonNext").GetComponent<Button>().interactable = false;
            m_trnfBg.Find("ButtonNext/Image").gameObject.SetActive(true);
            ++m_nNowScriptNum;

            StartCoroutine(TextOutputAWard());

            ChangeNpcImage();
            m_sScript = m_character.MainQuest.MainQuestDialogueList[m_nNowScriptNum].Dialogue;
        } else {
            OnNpcTalkEnd();
            _gameUI.CloseNpcTalkPopup();
        }
    }

    public void OnNpcTalkEnd() {
        // With auto-quest on, the quest proceeds directly; otherwise the arrow appears only for
        // Tradition 0.
        if(Config.instance.GameConfig.AutoQuestBaseSetting) {
            _gameUI.DoQuest1();
        }
        else if(!Config.instance.GameConfig.AutoQuestBaseSetting && Config.instance.SelectedPlayCharacter.Tradition == 0) {
            _gameUI.SetVisibleMainQuestArrow(true);
        }
    }

    public IEnumerator TextOutputAWard() {
        int typingLength = 3;

        // Each outer step waits one fixed update and then appends up to three characters, so a
        // 7-character line takes three steps of 3, 3 and 1.
        for (int i = 0; i < m_sScript.Length; i += typingLength) {
            yield return new WaitForFixedUpdate();
            for (int j = i; j < i + typingLength; ++j ) {
                // This guard stops appending once the text is as long as the script, which keeps
                // the last partial step from indexing past its end.
                if(tScriptText.text.Length < m_sScript.Length)
                    tScriptText.text = tScriptText.text + m_sScript[j];
                // When the whole line is shown, Next becomes clickable and its image is hidden.
                if(tScriptText.text.Length == m_sScript.Length) {
                    m_trnfBg.Find("ButtonNext").GetComponent<Button>().interactable = true;
                    m_trnfBg.Find("ButtonNext/Image").gameObject.SetActive(false);
                    StopCoroutine("TextOutputAWard");
                }
            }
        }
    }

    void textScripltLengthCheck() {
        
    }
}
