/*
 * Plays a dialogue popup from a queue of script entries, typing each line out a couple of
 * characters per physics step. StartTalk appends the entries and shows the first. Each
 * OnNextScript call dequeues the next entry, swaps face and name, clears the text and starts the
 * typing coroutine. That coroutine re-enables the Next button only once the full line is shown.
 * When the queue is empty, OnNextScript asks GameUI to close the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// One dialogue line: nameKey and faceFileName may be the literal "Player" to use the selected
/// character, and content is a key into Config.instance.Dic, not the text itself.
/// </summary>
public class TalkScriptElement
{
	public string nameKey;
	public string faceFileName;
	public string content;

	public TalkScriptElement(string sNameKey, string sFaceFileName, string sContent)
	{
		nameKey = sNameKey;
		faceFileName = sFaceFileName;
		content = sContent;
	}
}

public class PopupDungeonTalkControl : MonoBehaviour
{
	GameUI						_gameUI;
	private Transform			m_trnfBg;
	private Text				m_tScriptText;
	private Text				m_textNameTitle;
	private Button				m_buttonNext;
	private Image				m_buttonImageNext;
	private Image				m_imageFace;
	private TalkScriptElement	m_currentTalkScript;
	/// <summary>
	/// Entries waiting to be shown; StartTalk adds to it without clearing, so any earlier unplayed
	/// entries come first.
	/// </summary>
	private Queue<TalkScriptElement> m_queueScripts = new Queue<TalkScriptElement>();

	void Awake()
	{
		_gameUI = GameObject.Find("GameUI").GetComponent<GameUI>();
		m_trnfBg = transform.Find("PopupBackground");
		m_buttonNext = m_trnfBg.Find ("ButtonNext").GetComponent<Button>();
		m_buttonImageNext = m_trnfBg.Find ("ButtonNext/Image").GetComponent<Image>();
		m_imageFace = m_trnfBg.Find ("ImageNpc").GetComponent<Image>();
		m_tScriptText = m_trnfBg.Find ("TextContents/Viewport/Text").GetComponent<Text>();
		m_textNameTitle = m_trnfBg.Find ("ImageTitle/Text").GetComponent<Text>();

		InitDisplay();
		InitString();
	}

	void InitString()
	{
		m_trnfBg.Find ("ButtonNext/Text").GetComponent<Text>().text = Config.instance.Dic["A08_BTN_014"];
	}

	void InitDisplay()
	{
		// Next stays disabled, with its image shown, until a line has finished typing.
		m_trnfBg.Find ("ButtonNext").GetComponent<Button>().interactable = false;
		m_trnfBg.Find ("ButtonNext/Image").gameObject.SetActive(true);
	}

	void ChangeFace(string faceFileName)
	{
		Sprite sprItem = null;
		if (faceFileName == "Player")
		{
			// The player's face name is built from the character and face ids, e.g. CharacterId 3
			// and FaceId 2 give "npc_3002", and is loaded from a different bundle than other
			// faces.
			faceFileName = "npc_" + (Config.instance.SelectedPlayCharacter.CharacterId * 1000 + Config.instance.SelectedPlayCharacter.FaceId).ToString();
			sprItem = Config.instance.LoadBundleAsset<Sprite>("gui_quests", faceFileName);
		}
		else
		{
			sprItem = Config.instance.LoadBundleAsset<Sprite>("gui_indungeon", faceFileName);
		}

		m_imageFace.sprite = sprItem;
		// A missing sprite is made fully transparent instead of drawing an empty image.
		m_imageFace.color = sprItem == null ? Color.clear : Color.white;
	}
	void ChangeName(string nameKey)
	{
		if(nameKey == "Player")
		{
			m_textNameTitle.text = Config.instance.SelectedPlayCharacter.Name;
		}
		else if(!Config.instance.Dic.ContainsKey(nameKey))
		{
			// Keys missing from the dictionary show this placeholder rather than being looked up.
			m_textNameTitle.text = "INVALID_NAMEKEY";
		}
		else
		{
			m_textNameTitle.text = Config.instance.Dic[nameKey];
		}
	}

	bool MoveNextScript()
	{
		// False tells OnNextScript the talk is over and the popup should close.
		if (m_queueScripts.Count <= 0)
			return false;

		m_currentTalkScript = m_queueScripts.Dequeue();

		ChangeFace(m_currentTalkScript.faceFileName);
		ChangeName(m_currentTalkScript.nameKey);

		return true;
	}
	
	public void StartTalk(TalkScriptElement[] scripts)
	{
		for(int i=0; i<scripts.Length; i++)
		{
			m_queueScripts.Enqueue(scripts[i]);
		}
		OnNextScript();
	}

	public void OnNextScript()
	{
		if (MoveNextScript ())
		{
			m_tScriptText.text = string.Empty;
			m_trnfBg.Find ("ButtonNext").GetComponent<Button>().interactable = false;
			m_trnfBg.Find ("ButtonNext/Image").gameObject.SetActive(true);
			StartCoroutine(TextOutputAWard());
		}
		else
		{
			_gameUI.CloseDungeonTalkPopup();
		}
	}

	public IEnumerator TextOutputAWard()
	{
		StringBuilder stringBuider = new StringBuilder ();
		int numAddCharacter = 2;

		// After the first character, two characters are appended per wait: for "abcde" the text
		// goes "a", wait, "ab" then "abc", wait, "abcd" then "abcde", wait, then the inner
		// MoveNext fails and Next is enabled.
		System.CharEnumerator stringEnumerator = Config.instance.Dic[m_currentTalkScript.content].GetEnumerator ();
		while (stringEnumerator.MoveNext ()) {
			stringBuider.Append (stringEnumerator.Current);
			m_tScriptText.text = stringBuider.ToString ();
			yield return new WaitForFixedUpdate ();
			
			for (int i=1; i<numAddCharacter; i++)
			{
				if (!stringEnumerator.MoveNext ())
				{
					m_buttonNext.interactable = true;
					m_buttonImageNext.gameObject.SetActive(false);
					yield break;
				}
				stringBuider.Append (stringEnumerator.Current);
				m_tScriptText.text = stringBuider.ToString ();
			}
		}
		// Reached when the outer MoveNext runs out, as with an even-length or empty line; the
		// early exit above covers odd lengths.
		m_buttonNext.interactable = true;
		m_buttonImageNext.gameObject.SetActive(false);
	}
}
