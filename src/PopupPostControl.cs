/*
 * Runs a mailbox popup. It lists mails as UI rows, shows one mail's sender, text, gold, diamonds
 * and up to five attachment slots, and lets the player receive or delete the selected mails.
 * Requests go out through four events, and replies are applied through the public Update* methods.
 * Those methods refresh the cached transforms and the mail lists held in fields. Each PostMail's
 * bSelected is mirrored by a per-row checkbox and one select-all toggle, kept in step by the
 * m_bClickEvent and m_bAllClickEvent flags. Attachment slots open an item info popup that is built
 * once, and confirmations reuse one shared message popup.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The cached transform fields are filled in Awake, so every other method assumes Awake has already
/// run. m_nMail points at the list entry whose contents are shown, or is null when none is.
/// </summary>
public class PopupPostControl : MonoBehaviour {

	// GameUI
	private GameUI m_GameUI;

	// Cache
	private Transform m_trnfBg;
	private Transform m_trnfPopup;

	private Transform m_trnfPostList; 
	private Transform m_trnfPostContents;
	private Transform m_trnfPostAttachItem;
	private Transform m_trnfPopupMessage;
	private Transform m_trnfPopupItemInfo;

	private GameObject gmObjMailPref;

	// Parameter
	private string[] announceMsg = new string[3];

	/// <summary>
	/// Holds the current mails in list order. UpdateMailList replaces it wholesale, and the row
	/// handlers search it by nId or sMailId, so both ids are expected to be unique within it.
	/// </summary>
	private List<PostMail> m_lMailList;
	/// <summary>
	/// Holds the mails queued for the next receive request; each receive path clears it and
	/// rebuilds it before use.
	/// </summary>
	private List<PostMail> m_lReceivedMailList;
	/// <summary>
	/// Holds the sMailId values sent with the last delete request. They are kept until
	/// UpdateDeletedMailUI, so it can tell whether the mail being shown was among them.
	/// </summary>
	private List<string> m_lDeletedMailList;

	/// <summary>
	/// The m_lMailList entry whose row toggle fired last. DeleteAccept, UpdateMailInfo and the
	/// single-receive button read its nId, so it must be set before those run.
	/// </summary>
	private PostMail m_nMail;
	/// <summary>
	/// The single-receive button sets this and ReceiveSelectedMail clears it. When it is still set
	/// after a successful receive, UpdateReceivedMailUI opens the recommendation popup once and
	/// clears it.
	/// </summary>
	private bool m_bReceiveOneOnly;

	private int m_nReceivedMailCount;
	private int m_nUpdateType;
	/// <summary>
	/// While false, per-mail checkbox changes come from the select-all pass, so
	/// OnValueChangedSelect only stores bSelected instead of recounting.
	/// </summary>
	private bool m_bClickEvent;
	/// <summary>
	/// While false, select-all changes come from a per-mail handler, so OnValueChangedSelectAll
	/// moves the header toggle silently instead of pushing the value to every row.
	/// </summary>
	private bool m_bAllClickEvent;

	/// <summary>
	/// RECOMMAND and ALERT share the one PopupMessage instance and differ only in their texts and
	/// confirm action; ITEMINFO builds the separate PopupInfo instance.
	/// </summary>
	private enum PopupType
	{
		RECOMMAND = 0,
		ALERT = 1,
		ITEMINFO = 2,
	}

	/// <summary>
	/// These are outgoing requests. Each event is raised with no null check, so the path being run
	/// needs a handler attached to the event it raises; otherwise raising it throws a
	/// NullReferenceException.
	/// </summary>
	public delegate void SendMailListDelegate();
	public delegate void SendMailInfoDelegate(string id);
	public delegate void SendReceivedMailDelegate(string[] id);
	public delegate void SendDeletedMailDelegate(string[] id);

	public event SendMailListDelegate SendMailListEvent;
	public event SendMailInfoDelegate SendMailInfoEvent;
	public event SendReceivedMailDelegate SendReceivedMailEvent;
	public event SendDeletedMailDelegate SendDeletedMailEvent;


	/*****  Monobehaviour Function *****/

	void Awake()
	{
		// 팝업 메시지
		announceMsg[0] = Config.instance.Dic["A11_TXT_008"];		// 수령할 보상이 없습니다.
		announceMsg[1] = Config.instance.Dic["A11_TXT_009"];		// 우편함이 가득 찼습니다.
		announceMsg[2] = Config.instance.Dic["A11_TXT_010"];		// 보상을 모두 수령하였습니다.

		// Cache
		m_trnfBg = transform.Find("PopupBackground");
		// PopupBackground must be cached before the Display children below are found under it.
		m_trnfPopup = transform.Find("Popup");

		// GameUI is looked up by object name, so an active object with that name and component
		// must exist in the scene when this Awake runs.
		m_GameUI = GameObject.Find("GameUI").GetComponent<GameUI>();
		// Display0 receives the mail rows, Display1 the sender, title and body texts, and Display2
		// the gold, diamonds and attachment slots.
		m_trnfPostList = m_trnfBg.Find("Display0");
		m_trnfPostContents = m_trnfBg.Find("Display1");
		m_trnfPostAttachItem = m_trnfBg.Find("Display2");

		// The row prefab is loaded once here and cloned by InstantiateMail for every mail.
		gmObjMailPref = Config.instance.LoadBundleAsset<GameObject>("gui_post", "Post0");

		// The order matters. Lists and flags come first, then texts and button listeners are set
		// on the cached transforms, and ResetPostInfo(true) then blanks the contents and the five
		// attachment slots.
		InitParameter();
		InitString();
		InitButton();
		ResetPostInfo (true);
	}

	void Start()
	{
		// Raising this in Start means every Awake in the scene has already run, so a handler
		// attached in another component's Awake is in place for this first list request.
		SendMailListEvent();
	}

	/*****  Initialization Function *****/

	private void InitParameter()
	{
		// Both selection flags start true, so user clicks on either kind of toggle take the full
		// path in their handlers.
		m_lMailList = new List<PostMail>();
		m_lReceivedMailList = new List<PostMail>();
		m_lDeletedMailList = new List<string>();
		m_nReceivedMailCount = 0;
		m_bClickEvent = true;
		m_bAllClickEvent = true;
		m_nMail = null;
	}

	private void InitString()
	{
		// These paths must match the prefab hierarchy. A missing child makes Find return null, and
		// the chained GetComponent call then throws.
		m_trnfBg.Find("Title/Text").GetComponent<Text>().text = Config.instance.Dic["A11_NAME_001"];
		m_trnfPostList.Find("Title/TextAll").GetComponent<Text>().text = Config.instance.Dic["A11_TXT_001"];
		m_trnfPostList.Find("Title/Text").GetComponent<Text>().text = Config.instance.Dic["A11_TXT_002"];
		m_trnfBg.Find("Buttons/Button0/Text").GetComponent<Text>().text = Config.instance.Dic["A11_BTN_001"];
		m_trnfBg.Find("Buttons/Button1/Text").GetComponent<Text>().text = Config.instance.Dic["A11_BTN_002"];
		m_trnfBg.Find("Button/Text").GetComponent<Text>().text = Config.instance.Dic["A11_BTN_003"];

		// Display1
		m_trnfPostContents.Find("TextSender/Text0").GetComponent<Text>().text = Config.instance.Dic["A11_TXT_003"];
		// The sender and title values start empty; UpdateMailInfoUI fills them when a mail is
		// shown.
		m_trnfPostContents.Find("TextSender/Text1").GetComponent<Text>().text = string.Empty;
		m_trnfPostContents.Find("TextTitle/Text0").GetComponent<Text>().text = Config.instance.Dic["A11_TXT_004"];
		m_trnfPostContents.Find("TextTitle/Text1").GetComponent<Text>().text = string.Empty;

		// Display2
		m_trnfPostAttachItem.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A11_TXT_005"];
	}

	/// <summary>
	/// Needs m_trnfPopupItemInfo, so it is called only right after InstantiatePopup(ITEMINFO)
	/// builds that popup. The labels set here stay for the popup's lifetime.
	/// </summary>
	private void InitGearPopupString()
	{
		Transform t = null;

		t = m_trnfPopupItemInfo.Find("ImageEquipmentInfo");
		t.Find("Item/TextBattlePower").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_050"];		// 전투력
		t.Find("TextOption").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_056"];				// 기본
		t.Find("TextOption/TextJob").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_057"];		// 직업
		t.Find("TextOption/TextLvl").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_058"];		// 레벨

		t = m_trnfPopupItemInfo.Find("ImageEquipmentOptions/Scroll View/Viewport/Content");
		t.Find("TextOptionRare").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_109"];			// 레어
		t.Find("TextOptionRare/TextNo").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_178"];		// 레어 어트리뷰트 없음
		t.Find("TextOptionAttr").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_138"];			// 엘리멘탈 인챈트
		t.Find("TextOptionAttr/TextNo").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_179"];		// 엘리멘탈 인챈트 없음
	}

	private void InitButton()
	{
		// This is the select-all header toggle. OnValueChangedSelectAll removes and re-adds an
		// equivalent listener when it moves this toggle silently, so the two lambdas must stay
		// equal in effect.
		m_trnfPostList.Find("Title/Image").GetComponent<Toggle>().onValueChanged.AddListener ((value) => { OnValueChangedSelectAll(value);});
		m_trnfBg.Find("Buttons/Button0").GetComponent<Button>().onClick.AddListener(() => 	{ ReceiveSelectedMail(); });
		m_trnfBg.Find("Buttons/Button1").GetComponent<Button>().onClick.AddListener(() => 	{ DeleteSelectedMail(false); });
		// Single-receive button. It marks the request as a one-mail receive, so that a successful
		// reply opens the recommendation popup, then sends only the mail being shown.
		m_trnfBg.Find("Button").GetComponent<Button>().onClick.AddListener(() => 			{ 
			m_bReceiveOneOnly = true;
			if (m_nMail == null) 
				m_GameUI.DisplayToastMessage(announceMsg[0], 1, ToastPosition.Center);   // 수령할 우편이 없습니다.
			else
			{
				// Looks the shown mail up again in m_lMailList by nId. ReceiveMail then refuses it
				// with the announceMsg[0] toast if it has already been received.
				PostMail mail = m_lMailList.Find(a => a.nId == m_nMail.nId);
				m_lReceivedMailList.Clear();
				m_lReceivedMailList.Add(mail);
				ReceiveMail(m_lReceivedMailList);
			}	
		});
	}

	/// <summary>
	/// Adds one rare-option line under trnfParant from the TextOpt prefab; the sign of nValue picks
	/// both the colour and the template. For example, nValue -5 uses sColor2 and A03_TXT_210,
	/// formatting the value 5, while nValue 5 uses sColor1 and A03_TXT_209.
	/// </summary>
	private void MakeTextOptRare(Transform trnfParant, int attrid, float nValue, 
	                             string sColor1 = "FFFFFF", string sColor2 = "FFFFFF")
	{

		Transform clone = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_equipments","TextOpt").transform, trnfParant.position, Quaternion.identity) as Transform;
		RectTransform trnfOpt = clone.GetComponent<RectTransform>();
		// SetParent keeps the world position by default, so the anchor, offsets, scale and
		// rotation are reset right after it to fit the parent's layout.
		trnfOpt.SetParent(trnfParant);
		
		trnfOpt.anchoredPosition3D = new Vector3 (0f, 0f, 0f);
		trnfOpt.offsetMax = new Vector2(0f, 1f);
		trnfOpt.offsetMin = new Vector2(0f, 1f);
		trnfOpt.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
		trnfOpt.localEulerAngles = new Vector3 (0, 0, 0);

		if (nValue >= 0) {
			clone.GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"],
			                                                sColor1,
			                                                Config.instance.GetAttrName(attrid));
			
			clone.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_209"],
			                                                             sColor1,
			                                                             Config.instance.FormatAttributeValue(attrid, nValue));
		} else {
			clone.GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"],
			                                                sColor2,
			                                                Config.instance.GetAttrName(attrid));
			
			clone.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_210"],
			                                                             sColor2,
			                                                             Config.instance.FormatAttributeValue(attrid, Mathf.Abs(nValue)));
		}
	}

	/// <summary>
	/// Builds one list row named Mail plus nId. The select-all, select and received-mail code find
	/// rows by that name, so nId must be unique among the listed mails.
	/// </summary>
	private void InstantiateMail(PostMail mail)
	{
		GameObject clone = Instantiate(gmObjMailPref) as GameObject;
		RectTransform trnfMail = clone.GetComponent<RectTransform>();
		trnfMail.name = "Mail" + mail.nId;
		trnfMail.SetParent(m_trnfPostList.Find("ImageView/List"));
		
		trnfMail.anchoredPosition3D = new Vector3 (0f, 0f, 0f);
		trnfMail.offsetMax = new Vector2(0f, 0f);
		trnfMail.offsetMin = new Vector2(0f, 0f);
		trnfMail.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
		trnfMail.localEulerAngles = new Vector3 (0, 0, 0);
		
		// The row's main toggle joins the list's ToggleGroup, so only one row is open at a time.
		// Opening another row turns the previous one off and fires its off event.
		trnfMail.Find("ImagePost").GetComponent<Toggle>().group = m_trnfPostList.Find("ImageView").GetComponent<ToggleGroup>();
		trnfMail.Find("ImagePost").GetComponent<Toggle>().onValueChanged.AddListener ((value) => 
		{
			// m_nMail is assigned on off events as well as on events, so it ends at whichever
			// row's event fired last.
			m_nMail = m_lMailList.Find(a => a.sMailId == mail.sMailId);
			// Opening a row asks for that mail's full contents by sMailId. Closing a row whose
			// mail was opened shows its read mark.
			if (value)
			{
				m_nUpdateType = 0;
				SendMailInfoEvent(mail.sMailId);
			} 
			else if (!value && mail.bOpened) 
				trnfMail.Find("ImageRead").GetComponent<Image>().enabled = true;
			
		});
		// The separate Toggle child is the selection checkbox; it only drives bSelected through
		// OnValueChangedSelect.
		trnfMail.Find("Toggle").GetComponent<Toggle>().onValueChanged.AddListener ((value) => { OnValueChangedSelect(value, mail);});

		// nRemainTime is read as seconds and split into parts for the template. For example, 90061
		// gives 1 day, 1 hour, 1 minute and 1 second.
		TimeSpan t = TimeSpan.FromSeconds (mail.nRemainTime);
		trnfMail.Find("ImagePost/ImageLine0/Text").GetComponent<Text>().text = Config.instance.Dic["A11_TXT_014"] + " " + mail.sTitle;
		trnfMail.Find("ImagePost/ImageLine1/Text").GetComponent<Text>().text = 
			string.Format(Config.instance.Dic["A11_TXT_015"], t.Days, t.Hours, t.Minutes, t.Seconds);

		if (mail.bOpened) 
			trnfMail.Find("ImageRead").GetComponent<Image>().enabled = true;
		// Received mails show the img_gift_02 sprite, the same one UpdateReceivedMailUI sets after
		// a receive.
		if (mail.bReceived) 
			 trnfMail.Find("ImagePost/ImageGoods/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_post", "img_gift_02");
	}

	/// <summary>
	/// Clones a popup prefab under Popup and stores it in the field for its type. Callers check
	/// that field for null first, so each popup is built once and then reused.
	/// </summary>
	private void InstantiatePopup (PopupType type)
	{
		RectTransform trnfPopup = null;

		switch (type)
		{
		case PopupType.RECOMMAND:
		case PopupType.ALERT:
			m_trnfPopupMessage = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_post", "PopupMessage")).transform;
			trnfPopup = m_trnfPopupMessage.GetComponent<RectTransform>();
			trnfPopup.name = "PopupMessage";
			break;
		case PopupType.ITEMINFO:
			m_trnfPopupItemInfo = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_post", "PopupInfo")).transform;
			trnfPopup = m_trnfPopupItemInfo.GetComponent<RectTransform>();
			trnfPopup.name = "PopupInfo";
			break;
		default: break;
		}

		// Zero offsets on both corners make the rect match its anchors exactly.
		trnfPopup.SetParent(m_trnfPopup);
		trnfPopup.anchoredPosition3D = new Vector3 (0f, 0f, 0f);
		trnfPopup.offsetMin = new Vector2(0f, 0f);
		trnfPopup.offsetMax = new Vector2(0f, 0f);
		trnfPopup.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
		trnfPopup.localEulerAngles = new Vector3 (0, 0, 0);
	}
		 
	/*****  Protocol Function *****/

	public void DeleteAccept()
	{
		// Confirm action of the RECOMMAND popup. It deletes only the mail being shown, looked up
		// again by m_nMail.nId, so m_nMail must be non-null here.
		m_lDeletedMailList.Clear();
		m_lDeletedMailList.Add(m_lMailList.Find(a => a.nId == m_nMail.nId).sMailId);
		SendDeletedMailEvent(m_lDeletedMailList.ToArray());

		CloseMessagePopup();
	}

	public void DeleteAllAccept()
	{
		// Confirm action of the ALERT popup. Passing true skips the unreceived check that opened
		// the alert, so every selected mail is sent for deletion.
		DeleteSelectedMail(true);
		CloseMessagePopup();
	}

	/// <summary>
	/// Builds one row per frame, spreading the work over frames. The loop bound rereads
	/// m_lMailList.Count on each step, while mailList keeps the reference taken at the start.
	/// </summary>
	private IEnumerator Coroutine_InstantiateMail()
	{
		List<PostMail> mailList = m_lMailList;
		for (int i = 0; m_lMailList.Count > i; i++) 
		{
			InstantiateMail(mailList[i]);
			yield return null;
		}
	}

	/// <summary>
	/// Batch receive of the mails that are selected but not yet received. For example, three
	/// selected with one already received queues two. All selected ones already received shows the
	/// announceMsg[0] toast, and none selected clears the toggles and shows A11_TXT_012.
	/// </summary>
	public void ReceiveSelectedMail()			// 우편 수령
	{
		bool bCheckButton = false;
		bool bCheckMail = false;
		m_lReceivedMailList.Clear();
		// Clearing the flag makes a batch receive skip the recommendation popup.
		m_bReceiveOneOnly = false;
		
		for (int i = 0; i < m_lMailList.Count; i++)
		{
			if (m_lMailList[i].bSelected) 
			{ 
				bCheckButton = true;
				if (!m_lMailList[i].bReceived)
				{
					bCheckMail = true;
					m_lReceivedMailList.Add(m_lMailList[i]);
				}
			}
		}
		
		if (!bCheckButton) 
		{
			ResetAllToggleOff();
			m_GameUI.DisplayToastMessage(Config.instance.Dic["A11_TXT_012"], 0, ToastPosition.Center);   // 선택 값이 없습니다.
		} 
		else if (!bCheckMail) 
		{
			m_GameUI.DisplayToastMessage(announceMsg[0], 1, ToastPosition.Center);   // 수령할 우편이 없습니다.
		} 
		else 
		{
			// GetReceivingMailInfo sends the queued mails and unchecks every row right away,
			// before any reply arrives.
			m_nReceivedMailCount = 0;
			GetReceivingMailInfo(m_nReceivedMailCount);
		}
	}
	
	/// <summary>
	/// With CheckedItem false, the first selected mail that is still unreceived opens the ALERT
	/// popup and returns. Nothing is sent until that popup's confirm calls this method again with
	/// true.
	/// </summary>
	public void DeleteSelectedMail(bool CheckedItem)					// 우편 삭제
	{
		bool bCheckButton = false;
		bool bDelete = true;
		
		m_lDeletedMailList.Clear();
		
		if (!CheckedItem) 
		{
			for (int i = 0; i < m_lMailList.Count; i++) 
			{
				if (m_lMailList[i].bSelected) 
				{ 
					bCheckButton = true;
					if (!m_lMailList[i].bReceived) 
					{
						OpenMessagePopup(PopupType.ALERT);
						bDelete = false;
						return;
					}
				}
			}
		} 
		else 
		{ 
			bCheckButton = true; 
			bDelete = true; 
		}
		
		if (!bCheckButton) 
		{
			ResetAllToggleOff();
			m_GameUI.DisplayToastMessage(Config.instance.Dic["A11_TXT_012"], 0, ToastPosition.Center);   // 선택 값이 없습니다.
			return;
		} 
	
		// Only selected mails are sent, in list order. With CheckedItem true and nothing selected,
		// an empty array is still raised.
		if (bDelete) 
		{
			foreach (PostMail mail in m_lMailList)
				if (mail.bSelected) 
					m_lDeletedMailList.Add(mail.sMailId);
		}
		
		SendDeletedMailEvent(m_lDeletedMailList.ToArray());
	}

	/// <summary>
	/// Sends the sMailId of each given mail, but aborts the whole request with the announceMsg[0]
	/// toast as soon as one mail is already received. For example, the list [unreceived A, received
	/// B] sends nothing.
	/// </summary>
	public void ReceiveMail(List<PostMail> mail)					// 단일 우편 수령
	{
		List<string> temp = new List<string>();

		for (int i = 0; i < mail.Count; i++) 
		{
			if (mail [i].bReceived) 
			{
				m_GameUI.DisplayToastMessage(announceMsg[0], 1, ToastPosition.Center);   // 수령할 우편이 없습니다.
				return;
			}
			temp.Add (mail [i].sMailId);
		}
		// An empty input list reaches SendReceivedMail as an empty array, which shows a toast
		// instead of raising the event.
		SendReceivedMail (temp.ToArray ());
	}

	/*****  UI Function *****/

	private void ResetPostInfo(bool DeleteAllData)
	{
		// Display1
		if (DeleteAllData)
		{
			// DeleteAllData true also blanks the sender, title and body. False keeps that text and
			// resets only the gold, diamonds and slots, as done before a mail's contents are
			// redrawn.
			m_trnfPostContents.Find("TextSender/Text1").GetComponent<Text>().text = null;
			m_trnfPostContents.Find("TextTitle/Text1").GetComponent<Text>().text = null;
			m_trnfPostContents.Find("TextContent/List/Text").GetComponent<Text>().text = null;
		}

		// Display2
		m_trnfPostAttachItem.Find("ImageGold/Text").GetComponent<Text>().text = "0";
		m_trnfPostAttachItem.Find("ImageDia/Text").GetComponent<Text>().text = "0";
		
		// Exactly five slots, Item0 to Item4, are reset; UpdateMailInfoUI fills them in attachment
		// order.
		for (int i = 0; i < 5; i++)
		{
			Transform trnfAttachItem = m_trnfPostAttachItem.Find("List/Item" + i);
			trnfAttachItem.Find ("ImageOption").gameObject.SetActive (false);
			trnfAttachItem.Find ("ImageEquipment").gameObject.SetActive (false);
			trnfAttachItem.Find ("ImageBelong").gameObject.SetActive (false);
			trnfAttachItem.Find ("ImageItemLock").gameObject.SetActive (false);
			trnfAttachItem.Find ("TextCount").gameObject.SetActive (false);
			trnfAttachItem.Find ("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset <Sprite>("gui_post", "frm_eqmout_01");
			// Removing the click listeners here keeps each slot to one handler, because
			// UpdateMailInfoUI adds a new one every time it fills a slot. This reset must
			// therefore run before those slots are filled.
			trnfAttachItem.GetComponent<Button>().onClick.RemoveAllListeners();
		}
	}

	/// <summary>
	/// If the header is on, turning it off fires its listener, which clears every row. If it is
	/// already off, setting it would fire no event, so the handler is called directly to clear any
	/// rows still checked. Forcing m_bAllClickEvent to true makes the handler take its clearing
	/// branch.
	/// </summary>
	public void ResetAllToggleOff()
	{
		m_bAllClickEvent = true;
		if (m_trnfPostList.Find("Title/Image").GetComponent<Toggle>().isOn)
			m_trnfPostList.Find("Title/Image").GetComponent<Toggle>().isOn = false;
		else
			OnValueChangedSelectAll(false);
	}
	
	/// <summary>
	/// Sends the queued m_lReceivedMailList and then unchecks all rows.
	/// </summary>
	public void GetReceivingMailInfo(int startListIndex)
	{
		ReceiveMail(m_lReceivedMailList);
		ResetAllToggleOff();
	}

	/// <summary>
	/// Both message types reuse one instance, built on first use. Each open then writes the texts
	/// and the three button listeners for the requested type.
	/// </summary>
	private void OpenMessagePopup(PopupType type)
	{
		if (m_trnfPopupMessage == null)
			InstantiatePopup(type);
		
		switch (type)
		{
		case PopupType.RECOMMAND:
			m_trnfPopupMessage.Find("PopupBackground/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A11_NAME_002"]; 		// 우편 정리 권장
			m_trnfPopupMessage.Find("PopupBackground/ImageBackground/Text").GetComponent<Text>().text = Config.instance.Dic["A11_TXT_006"]; 		// 수령할 우편이 남아 있습니다.
			m_trnfPopupMessage.Find("PopupBackground/Buttons/Button0/Text").GetComponent<Text>().text = Config.instance.Dic["A11_BTN_004"]; 		// 삭제
			m_trnfPopupMessage.Find("PopupBackground/Buttons/Button1/Text").GetComponent<Text>().text = Config.instance.Dic["A11_BTN_005"]; 		// 돌아가기
			// Listeners are added on every open and removed by CloseMessagePopup. Any path that
			// hides this popup must therefore go through CloseMessagePopup, or the next open
			// doubles the handlers.
			m_trnfPopupMessage.Find("PopupBackground/ButtonClose").GetComponent<Button>().onClick.AddListener(() => { CloseMessagePopup(); });
			m_trnfPopupMessage.Find("PopupBackground/Buttons/Button0").GetComponent<Button>().onClick.AddListener(() => { DeleteAccept(); });
			m_trnfPopupMessage.Find("PopupBackground/Buttons/Button1").GetComponent<Button>().onClick.AddListener(() => { CloseMessagePopup(); });
			break;
		case PopupType.ALERT:
			m_trnfPopupMessage.Find("PopupBackground/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A11_NAME_003"]; 		// 삭제 알림
			m_trnfPopupMessage.Find("PopupBackground/ImageBackground/Text").GetComponent<Text>().text = Config.instance.Dic["A11_TXT_007"]; 		// 보상받지 못하고 사라집니다. 그래도 삭제하시겠습니까?
			m_trnfPopupMessage.Find("PopupBackground/Buttons/Button0/Text").GetComponent<Text>().text = Config.instance.Dic["A11_BTN_006"]; 		// 삭제
			m_trnfPopupMessage.Find("PopupBackground/Buttons/Button1/Text").GetComponent<Text>().text = Config.instance.Dic["A11_BTN_007"]; 		// 돌아가기
			m_trnfPopupMessage.Find("PopupBackground/ButtonClose").GetComponent<Button>().onClick.AddListener(() => { CloseMessagePopup(); });
			m_trnfPopupMessage.Find("PopupBackground/Buttons/Button0").GetComponent<Button>().onClick.AddListener(() => { DeleteAllAccept(); });
			m_trnfPopupMessage.Find("PopupBackground/Buttons/Button1").GetComponent<Button>().onClick.AddListener(() => { CloseMessagePopup(); });
			break;
		default: break;
		}
		
		m_trnfPopupMessage.gameObject.SetActive(true);
	}

	/// <summary>
	/// Clears all three button listeners before hiding, undoing what OpenMessagePopup added.
	/// </summary>
	private void CloseMessagePopup()
	{
		m_trnfPopupMessage.Find("PopupBackground/ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
		m_trnfPopupMessage.Find("PopupBackground/Buttons/Button0").GetComponent<Button>().onClick.RemoveAllListeners();
		m_trnfPopupMessage.Find("PopupBackground/Buttons/Button1").GetComponent<Button>().onClick.RemoveAllListeners();
		m_trnfPopupMessage.gameObject.SetActive(false);
	}

	/// <summary>
	/// The first call builds the popup, sets its fixed labels and wires both close buttons once.
	/// Later calls move it to the last sibling, so it draws above its siblings, and reactivate it.
	/// </summary>
	private void OpenItemInfoPopup()
	{
		if (m_trnfPopupItemInfo == null)
		{
			InstantiatePopup(PopupType.ITEMINFO);
			InitGearPopupString();
			
			m_trnfPopupItemInfo.Find("ImageEquipmentInfo/ButtonClose").GetComponent<Button>().onClick.AddListener(() => { CloseItemPopup(); });
			m_trnfPopupItemInfo.Find("ImageItemInfo/ButtonClose").GetComponent<Button>().onClick.AddListener(() => { CloseItemPopup(); });
		}
		else
		{
			m_trnfPopupItemInfo.SetAsLastSibling();
			m_trnfPopupItemInfo.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Every child is deactivated, so the Display method that opens the popup next must reactivate
	/// the panels it uses, as both of them do.
	/// </summary>
	private void CloseItemPopup()
	{
		for (int i = 0; i < m_trnfPopupItemInfo.childCount; i++)
			m_trnfPopupItemInfo.GetChild(i).gameObject.SetActive(false);
		
		m_trnfPopupItemInfo.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Fills a slot with gear visuals. The option badge appears only when the five bless stats sum
	/// above zero; the method also sets the gear and frame images, the owned and lock marks, and
	/// the tier text.
	/// </summary>
	private void DisplayHeroGearImage(Transform trnfSlot, HeroGear heroGear, bool bBattlePoint = true)
	{
		// Option
		if ((heroGear.BlessAgility + heroGear.BlessIntelligence + heroGear.BlessStamina + heroGear.BlessStrength + heroGear.BlessCritical) > 0)
		{
			trnfSlot.Find("ImageOption").gameObject.SetActive(true);
			// Grade is zero-padded to two digits; for example, grade 3 loads opt_03.
			trnfSlot.Find("ImageOption").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "opt_" + heroGear.Grade.ToString("00"));
		}
		else
			trnfSlot.Find("ImageOption").gameObject.SetActive(false);
		
		// Item
		trnfSlot.Find("ImageEquipment").gameObject.SetActive(true);
		trnfSlot.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + heroGear.GearId);
		// The frame sprite set here is replaced at the end of the method by the zero-padded grd_
		// name, which is the one that stays. For example, grade 3 first loads grd_3, then grd_03.
		trnfSlot.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + heroGear.Grade);
		
		// Owned
		if (heroGear.Owned)
			trnfSlot.Find("ImageBelong").gameObject.SetActive(true);
		else
			trnfSlot.Find("ImageBelong").gameObject.SetActive(false);
		
		// 전투력 drop down
		if (bBattlePoint)
		{
			// For slots 2 and 4 the paired slot 3 or 5 is read as well. When the main slot holds
			// gear, equippedHeroGear becomes the paired gear if that slot is empty or has fewer
			// battle points.
			int slotId = heroGear.EquippedSlotId;
			HeroGear equippedHeroGear = Config.instance.SelectedPlayCharacter.GetEquippedHeroGear(slotId);
			HeroGear equippedSubHeroGear = null;
			if (slotId == 2 || slotId == 4) 
			{
				equippedSubHeroGear = Config.instance.SelectedPlayCharacter.GetEquippedHeroGear(slotId + 1);
				if (equippedHeroGear != null) 
				{
					if (equippedSubHeroGear == null || equippedHeroGear.BattlePoint > equippedSubHeroGear.BattlePoint)
						equippedHeroGear = equippedSubHeroGear;
				}
			}
		}
		
		// 캐릭명, TradeLock
		if (heroGear.CharacterId == 0 || Config.instance.SelectedPlayCharacter.CharacterId == heroGear.CharacterId)
			trnfSlot.Find("ImageItemLock").gameObject.SetActive(false);
		else
			trnfSlot.Find("ImageItemLock").gameObject.SetActive(true);

		// SetTierTextColor also activates TextCount, so gear slots show the tier there. Item slots
		// use the same text for their count.
		SetTierTextColor(trnfSlot.Find("TextCount"), heroGear.Tier);
		trnfSlot.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + heroGear.Grade.ToString("00"));
	}
	
	/// <summary>
	/// Fills the gear panels of the info popup: name, image, battle power, tier line, weapon hand,
	/// class and level requirements, up to three primary stats, rare options, elemental enchant and
	/// runes. bInven only decides whether DisplayHeroGearImage runs its equipped-gear lookup.
	/// </summary>
	private void DisplayHeroGearInfo(HeroGear heroGear, bool bInven)
	{
		OpenItemInfoPopup();
		// The two gear panels are shown and the plain item panel is hidden, the reverse of
		// DisplayHeroItemInfo.
		m_trnfPopupItemInfo.Find("ImageEquipmentOptions").gameObject.SetActive(true);
		m_trnfPopupItemInfo.Find("ImageEquipmentInfo").gameObject.SetActive(true);
		m_trnfPopupItemInfo.Find("ImageItemInfo").gameObject.SetActive(false);

		Transform trnfOption = m_trnfPopupItemInfo.Find("ImageEquipmentOptions");
		Transform trnfInfo = m_trnfPopupItemInfo.Find("ImageEquipmentInfo");
		
		// 장비 정보
		trnfInfo.Find("ItemName").GetComponent<Text>().text = heroGear.ItemName;
		Transform trnfItem = trnfInfo.Find("Item");
		if (bInven)
			DisplayHeroGearImage(trnfItem, heroGear);
		else
			DisplayHeroGearImage(trnfItem, heroGear, false);
		
		// The #,##0 format groups thousands; for example, 12345 becomes 12,345 in cultures that
		// use a comma separator.
		trnfItem.Find("TextBattlePower/Text").GetComponent<Text>().text = heroGear.BattlePoint.ToString("#,##0");
		trnfItem.Find("TextTier").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_051"], 		// 작동레벨 : 
		                                                                    heroGear.ItemColor, heroGear.Tier, heroGear.GradeName);
		trnfItem.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + heroGear.Grade.ToString("D2"));
		
		// 무기(종류)
		if (heroGear.GearType < 200)
		{
			// GearType below 200 shows the hand, image and weapon-type rows; any other type hides
			// those three objects.
			trnfItem.Find("TextHand").gameObject.SetActive(true);
			trnfItem.Find("Image").gameObject.SetActive(true);
			trnfItem.Find("TextWeapon").gameObject.SetActive(true);
			if (heroGear.TwoHand) {
				trnfItem.Find("TextHand").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_206"];				// 양손무기
			} else {
				trnfItem.Find("TextHand").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_205"];				// 한손무기
			}
			trnfItem.Find("TextWeapon").GetComponent<Text>().text = heroGear.GearTypeName;
		} else {
			trnfItem.Find("TextHand").gameObject.SetActive(false);
			trnfItem.Find("Image").gameObject.SetActive(false);
			trnfItem.Find("TextWeapon").gameObject.SetActive(false);
		}

		// 기본값 정보 (공통)
		string sColor1 = "FF0000";
		// The class labels turn red through template A03_TXT_211 with sColor1 when the gear
		// belongs to another character. The level labels below do the same when the gear needs
		// more than the selected character's TotalLevel.
		Transform trnfItemOptionsPrimary = trnfInfo.Find("TextOption");
		if (heroGear.CharacterId == 0 || heroGear.CharacterId == Config.instance.SelectedPlayCharacter.CharacterId) {
			trnfItemOptionsPrimary.Find("TextJob").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_057"];		// 직업
			trnfItemOptionsPrimary.Find("TextJob/Text").GetComponent<Text>().text = heroGear.CharacterName;						// 직업 
		} else {
			trnfItemOptionsPrimary.Find("TextJob").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], 	// 직업 (RED)
			                                                                                 sColor1, Config.instance.Dic["A03_TXT_057"]);
			trnfItemOptionsPrimary.Find("TextJob/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"],	// 직업 Text(RED)
			                                                                                      sColor1, heroGear.CharacterName);
		}
		
		if (heroGear.RequiredHeroLevel <= Config.instance.SelectedPlayCharacter.TotalLevel) {
			trnfItemOptionsPrimary.Find("TextLvl").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_058"];			// 레벨
			trnfItemOptionsPrimary.Find("TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_059"],	// 레벨 Text
			                                                                                      heroGear.RequiredHeroLevel);
		} else {
			trnfItemOptionsPrimary.Find("TextLvl").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], 	// 레벨 Text (RED)
			                                                                                 sColor1, Config.instance.Dic["A03_TXT_058"]);
			trnfItemOptionsPrimary.Find("TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"],	// 레벨 Text (RED)
			                                                                                      sColor1, (string.Format(Config.instance.Dic["A03_TXT_059"], 	// 레벨 Text
			                                                                                                              heroGear.RequiredHeroLevel)));
		}
		
		// All three stat rows start hidden and are shown as stats fill them.
		for (int i = 0; i < 3; i++)
			trnfItemOptionsPrimary.Find("TextOpt" + (i + 1)).gameObject.SetActive(false);
		
		// nCount is the next free row, from 1 to 3. The first three stats need no limit check,
		// since on their own they cannot pass row 3, but every later stat needs nCount < 4. For
		// example, Strength and MaxHp above zero fill TextOpt1 and TextOpt2 and leave TextOpt3
		// hidden.
		int nCount = 1;
		// option - attr1 : 힘
		if (heroGear.Strength > 0)
		{
			trnfItemOptionsPrimary.Find("TextOpt" + nCount).gameObject.SetActive(true);
			trnfItemOptionsPrimary.Find("TextOpt" + nCount).GetComponent<Text>().text = Config.instance.GetAttrName(1);
			trnfItemOptionsPrimary.Find("TextOpt" + nCount + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], 
		                                                                                                  Config.instance.FormatAttributeValue(1, heroGear.Strength));
			nCount++;
		}
		
		// option - attr2 : 민첩
		if (heroGear.Agility > 0)
		{
			trnfItemOptionsPrimary.Find("TextOpt" + nCount).gameObject.SetActive(true);
			trnfItemOptionsPrimary.Find("TextOpt" + nCount).GetComponent<Text>().text = Config.instance.GetAttrName(2);
			trnfItemOptionsPrimary.Find("TextOpt" + nCount + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"],
		                                                                                                  Config.instance.FormatAttributeValue(2, heroGear.Agility));
			nCount++;
		}
		
		// option - attr3 : 체력
		if (heroGear.Stamina > 0)
		{
			trnfItemOptionsPrimary.Find("TextOpt" + nCount).gameObject.SetActive(true);
			// Stamina is shown with attribute id 4 and Intelligence, checked next, with id 3, so
			// the display order differs from id order.
			trnfItemOptionsPrimary.Find("TextOpt" + nCount).GetComponent<Text>().text = Config.instance.GetAttrName(4);
			trnfItemOptionsPrimary.Find("TextOpt" + nCount + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], 
			                                                                                                  Config.instance.FormatAttributeValue(4, heroGear.Stamina));
			nCount++;
		}
		
		// option - attr4 : 지능
		if (heroGear.Intelligence > 0 && nCount < 4)
		{
			trnfItemOptionsPrimary.Find("TextOpt" + nCount).gameObject.SetActive(true);
			trnfItemOptionsPrimary.Find("TextOpt" + nCount).GetComponent<Text>().text = Config.instance.GetAttrName(3);
			trnfItemOptionsPrimary.Find("TextOpt" + nCount + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"],
			                                                                                                  Config.instance.FormatAttributeValue(3, heroGear.Intelligence));
			nCount++;
		}
		
		// option - attr5 : 최대체력
		if (heroGear.MaxHp > 0 && nCount < 4)
		{
			trnfItemOptionsPrimary.Find("TextOpt" + nCount).gameObject.SetActive(true);
			trnfItemOptionsPrimary.Find("TextOpt" + nCount).GetComponent<Text>().text = Config.instance.GetAttrName(5);
			trnfItemOptionsPrimary.Find("TextOpt" + nCount + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"],
		                                                                                                  Config.instance.FormatAttributeValue(5, heroGear.MaxHp));
			nCount++;
		}
		
		// option - attr6 : 최대마나
		if (heroGear.MaxMp > 0 && nCount < 4)
		{
			trnfItemOptionsPrimary.Find("TextOpt" + nCount).gameObject.SetActive(true);
			trnfItemOptionsPrimary.Find("TextOpt" + nCount).GetComponent<Text>().text = Config.instance.GetAttrName(6);
			trnfItemOptionsPrimary.Find("TextOpt" + nCount + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"],
			                                                                                                  Config.instance.FormatAttributeValue(6, heroGear.MaxMp));
			nCount++;
		}
		
		// option - attr7 : 물리공격력(하나만 보임)
		if (heroGear.PhysicalOffense > 0 && nCount < 4)
		{
			trnfItemOptionsPrimary.Find("TextOpt" + nCount).gameObject.SetActive(true);
			trnfItemOptionsPrimary.Find("TextOpt" + nCount).GetComponent<Text>().text = Config.instance.GetAttrName(7);			// 물리공격력
			trnfItemOptionsPrimary.Find("TextOpt" + nCount + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"],
		                                                                                                  Config.instance.FormatAttributeValue(7, heroGear.PhysicalOffense));
			nCount++;
		}
		
		// option - attr8 : 마법공격력(하나만 보임)
		if (heroGear.MagicalOffense > 0 && nCount < 4)
		{
			trnfItemOptionsPrimary.Find("TextOpt" + nCount).gameObject.SetActive(true);
			trnfItemOptionsPrimary.Find("TextOpt" + nCount).GetComponent<Text>().text = Config.instance.GetAttrName(8);			// 마법공격력
			trnfItemOptionsPrimary.Find("TextOpt" + nCount + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"],
		                                                                                                  Config.instance.FormatAttributeValue(8, heroGear.MagicalOffense));
			nCount++;
		}
		
		// option - attr9 : 물리방어력
		if (heroGear.PhysicalDefense > 0 && nCount < 4)
		{
			trnfItemOptionsPrimary.Find("TextOpt" + nCount).gameObject.SetActive(true);
			trnfItemOptionsPrimary.Find("TextOpt" + nCount).GetComponent<Text>().text = Config.instance.GetAttrName(9);			// 물리방어력
			trnfItemOptionsPrimary.Find("TextOpt" + nCount + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"],
		                                                                                                  Config.instance.FormatAttributeValue(9, heroGear.PhysicalDefense));
			nCount++;
		}
		
		// option - attr10 : 마법방어력
		if (heroGear.MagicalDefense > 0 && nCount < 4)
		{
			trnfItemOptionsPrimary.Find("TextOpt" + nCount).gameObject.SetActive(true);
			trnfItemOptionsPrimary.Find("TextOpt" + nCount).GetComponent<Text>().text = Config.instance.GetAttrName(10);			// 마법방어력
			trnfItemOptionsPrimary.Find("TextOpt" + nCount + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"],
		                                                                                                  Config.instance.FormatAttributeValue(10, heroGear.MagicalDefense));
			nCount++;
		}
		
		// option - attr11 : 명중
		if (heroGear.Accuracy > 0 && nCount < 4)
		{
			trnfItemOptionsPrimary.Find("TextOpt" + nCount).gameObject.SetActive(true);
			trnfItemOptionsPrimary.Find("TextOpt" + nCount).GetComponent<Text>().text = Config.instance.GetAttrName(11);
			trnfItemOptionsPrimary.Find("TextOpt" + nCount + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"],
		                                                                                                  Config.instance.FormatAttributeValue(11, heroGear.Accuracy));
			nCount++;
		}
		
		// option - attr12 : 회피
		if (heroGear.Dodge > 0 && nCount < 4)
		{
			trnfItemOptionsPrimary.Find("TextOpt" + nCount).gameObject.SetActive(true);
			trnfItemOptionsPrimary.Find("TextOpt" + nCount).GetComponent<Text>().text = Config.instance.GetAttrName(12);
			trnfItemOptionsPrimary.Find("TextOpt" + nCount + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"],
		                                                                                                  Config.instance.FormatAttributeValue(12, heroGear.Dodge));
			nCount++;
		}
		
		// option - attr13 : 치명타
		if (heroGear.Critical > 0 && nCount < 4)
		{
			trnfItemOptionsPrimary.Find("TextOpt" + nCount).gameObject.SetActive(true);
			trnfItemOptionsPrimary.Find("TextOpt" + nCount).GetComponent<Text>().text = Config.instance.GetAttrName(13);
			trnfItemOptionsPrimary.Find("TextOpt" + nCount + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"],
		                                                                                                  Config.instance.FormatAttributeValue(13, heroGear.Critical));
			nCount++;
		}
		
		// option - attr14 : 방패막기
		if (heroGear.Block > 0 && nCount < 4)
		{
			trnfItemOptionsPrimary.Find("TextOpt" + nCount).gameObject.SetActive(true);
			trnfItemOptionsPrimary.Find("TextOpt" + nCount).GetComponent<Text>().text = Config.instance.GetAttrName(14);
			trnfItemOptionsPrimary.Find("TextOpt" + nCount + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"],
		                                                                                                  Config.instance.FormatAttributeValue(14, heroGear.Block));
			nCount++;
		}
		
		// option - attr15 : 공격속도
		if (heroGear.AttackSpeed > 0 && nCount < 4) 
		{
			Debug.Log(heroGear.AttackSpeed);
			trnfItemOptionsPrimary.Find("TextOpt" + nCount).gameObject.SetActive(true);
			trnfItemOptionsPrimary.Find("TextOpt" + nCount).GetComponent<Text>().text = Config.instance.GetAttrName(15);
			trnfItemOptionsPrimary.Find("TextOpt" + nCount + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"],
		                                                                                                  Config.instance.FormatAttributeValue(15, heroGear.AttackSpeed));
			nCount++;
		}
		
		// option - attr16 : 이동속도
		if (heroGear.MoveSpeed > 0 && nCount < 4) 
		{
			trnfItemOptionsPrimary.Find("TextOpt" + nCount).gameObject.SetActive(true);
			trnfItemOptionsPrimary.Find("TextOpt" + nCount).GetComponent<Text>().text = Config.instance.GetAttrName(16);
			trnfItemOptionsPrimary.Find("TextOpt" + nCount + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"],
		                                                                                                  Config.instance.FormatAttributeValue(16, heroGear.MoveSpeed));
			nCount++;
		}
		
		// option - attr17 : 물리공격력증폭
		if (heroGear.PhysicalOffenseAmp > 0 && nCount < 4)
		{
			trnfItemOptionsPrimary.Find("TextOpt" + nCount).gameObject.SetActive(true);
			trnfItemOptionsPrimary.Find("TextOpt" + nCount).GetComponent<Text>().text = Config.instance.GetAttrName(17);
			trnfItemOptionsPrimary.Find("TextOpt" + nCount + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"],
		                                                                                                  Config.instance.FormatAttributeValue(17, heroGear.PhysicalOffenseAmp));
			nCount++;
		}
		
		// option - attr18 : 마법공격력증폭
		if (heroGear.MagicalOffenseAmp > 0 && nCount < 4)
		{
			trnfItemOptionsPrimary.Find("TextOpt" + nCount).gameObject.SetActive(true);
			trnfItemOptionsPrimary.Find("TextOpt" + nCount).GetComponent<Text>().text = Config.instance.GetAttrName(18);
			trnfItemOptionsPrimary.Find("TextOpt" + nCount + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"],
		                                                                                                  Config.instance.FormatAttributeValue(18, heroGear.MagicalOffenseAmp));
			nCount++;
		}
		
		// option - attr29 : 물리방어력증폭
		if (heroGear.PhysicalDefenseAmp > 0 && nCount < 4)
		{
			// Ids 29 and 30 are checked before 19, so they take the last free row ahead of HpAmp
			// when all of them compete.
			trnfItemOptionsPrimary.Find("TextOpt" + nCount).gameObject.SetActive(true);
			trnfItemOptionsPrimary.Find("TextOpt" + nCount).GetComponent<Text>().text = Config.instance.GetAttrName(29);
			trnfItemOptionsPrimary.Find("TextOpt" + nCount + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"],
		                                                                                                  Config.instance.FormatAttributeValue(29, heroGear.PhysicalDefenseAmp));
			nCount++;
		}
		
		// option - attr30 : 마법방어력증폭
		if (heroGear.MagicalDefenseAmp > 0 && nCount < 4)
		{
			trnfItemOptionsPrimary.Find("TextOpt" + nCount).gameObject.SetActive(true);
			trnfItemOptionsPrimary.Find("TextOpt" + nCount).GetComponent<Text>().text = Config.instance.GetAttrName(30);
			trnfItemOptionsPrimary.Find("TextOpt" + nCount + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"],
		                                                                                                  Config.instance.FormatAttributeValue(30, heroGear.MagicalDefenseAmp));
			nCount++;
		}
		
		// option - attr19 : HP증폭
		if (heroGear.HpAmp > 0 && nCount < 4)
		{
			trnfItemOptionsPrimary.Find("TextOpt" + nCount).gameObject.SetActive(true);
			trnfItemOptionsPrimary.Find("TextOpt" + nCount).GetComponent<Text>().text = Config.instance.GetAttrName(19);
			trnfItemOptionsPrimary.Find("TextOpt" + nCount + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"],
		                                                                                                  Config.instance.FormatAttributeValue(19, heroGear.HpAmp));
			nCount++;
		}
		
		// 레어 정보 (공통)
		Transform trnfSecondary = trnfOption.Find("Scroll View/Viewport/Content");
		((RectTransform)trnfSecondary.GetComponent<RectTransform>()).localPosition = new Vector3 (0f, 0f, 0f);
		
		// Rare rows left from the previous gear are removed before the new ones are added.
		Transform trnfRare = trnfSecondary.Find("TextOptionRare");
		int nrTransformCount = trnfRare.childCount;
		// Children are destroyed from the last down to index 1, keeping index 0, and going
		// downward keeps the remaining indices valid. DestroyImmediate removes them at once, so
		// the childCount read after the Make calls counts only new rows.
		for (int i = nrTransformCount - 1; i > 0; i--) {
			Transform child = trnfRare.GetChild(i);
			DestroyImmediate(child.gameObject);
		}
		trnfRare.Find("TextNo").gameObject.SetActive(false);
		
		// Each positive rare stat adds one row in attribute id order from 1 to 30. Only values
		// above zero are passed, so MakeTextOptRare always takes its non-negative branch from
		// here.
		if (heroGear.OptStrength > 0)
			MakeTextOptRare(trnfRare, 1, heroGear.OptStrength);
		if (heroGear.OptAgility > 0)
			MakeTextOptRare(trnfRare, 2, heroGear.OptAgility);
		if (heroGear.OptIntelligence > 0)
			MakeTextOptRare(trnfRare, 3, heroGear.OptIntelligence);
		if (heroGear.OptStamina > 0)
			MakeTextOptRare(trnfRare, 4, heroGear.OptStamina);
		if (heroGear.OptMaxHp > 0)
			MakeTextOptRare(trnfRare, 5, heroGear.OptMaxHp);
		if (heroGear.OptMaxMp > 0)
			MakeTextOptRare(trnfRare, 6, heroGear.OptMaxMp);
		if (heroGear.OptPhysicalOffense > 0)
			MakeTextOptRare(trnfRare, 7, heroGear.OptPhysicalOffense);
		if (heroGear.OptMagicalOffense > 0)
			MakeTextOptRare(trnfRare, 8, heroGear.OptMagicalOffense);
		if (heroGear.OptPhysicalDefense > 0)
			MakeTextOptRare(trnfRare, 9, heroGear.OptPhysicalDefense);
		if (heroGear.OptMagicalDefense > 0)
			MakeTextOptRare(trnfRare, 10, heroGear.OptMagicalDefense);
		if (heroGear.OptAccuracy > 0)
			MakeTextOptRare(trnfRare, 11, heroGear.OptAccuracy);
		if (heroGear.OptDodge > 0)
			MakeTextOptRare(trnfRare, 12, heroGear.OptDodge);
		if (heroGear.OptCritical > 0)
			MakeTextOptRare(trnfRare, 13, heroGear.OptCritical);
		if (heroGear.OptBlock > 0)
			MakeTextOptRare(trnfRare, 14, heroGear.OptBlock);
		if (heroGear.OptAttackSpeed > 0)
			MakeTextOptRare(trnfRare, 15, heroGear.OptAttackSpeed);
		if (heroGear.OptMoveSpeed > 0)
			MakeTextOptRare(trnfRare, 16, heroGear.OptMoveSpeed);
		if (heroGear.OptPhysicalOffenseAmp > 0)
			MakeTextOptRare(trnfRare, 17, heroGear.OptPhysicalOffenseAmp);
		if (heroGear.OptMagicalOffenseAmp > 0)
			MakeTextOptRare(trnfRare, 18, heroGear.OptMagicalOffenseAmp);
		if (heroGear.OptHpAmp > 0)
			MakeTextOptRare(trnfRare, 19, heroGear.OptHpAmp);
		if (heroGear.OptMpAmp > 0)
			MakeTextOptRare(trnfRare, 20, heroGear.OptMpAmp);
		if (heroGear.OptHpPerSecond > 0)
			MakeTextOptRare(trnfRare, 21, heroGear.OptHpPerSecond);
		if (heroGear.OptMpPerSecond > 0)
			MakeTextOptRare(trnfRare, 22, heroGear.OptMpPerSecond);
		if (heroGear.OptHpPerHit > 0)
			MakeTextOptRare(trnfRare, 23, heroGear.OptHpPerHit);
		if (heroGear.OptMpPerHit > 0)
			MakeTextOptRare(trnfRare, 24, heroGear.OptMpPerHit);
		if (heroGear.OptAddDamage > 0)
			MakeTextOptRare(trnfRare, 25, heroGear.OptAddDamage);
		if (heroGear.OptDamageReduction > 0)
			MakeTextOptRare(trnfRare, 26, heroGear.OptDamageReduction);
		if (heroGear.OptDamageReflex > 0)
			MakeTextOptRare(trnfRare, 27, heroGear.OptDamageReflex);
		if (heroGear.OptAllStat > 0)
			MakeTextOptRare(trnfRare, 28, heroGear.OptAllStat);
		if (heroGear.OptPhysicalDefenseAmp > 0)
			MakeTextOptRare(trnfRare, 29, heroGear.OptPhysicalDefenseAmp);
		if (heroGear.OptMagicalDefenseAmp > 0)
			MakeTextOptRare(trnfRare, 30, heroGear.OptMagicalDefenseAmp);
		
		// Fewer than two children means only the kept child remains, so no rare row was added and
		// TextNo is shown. For example, one rare stat gives two children and TextNo stays hidden.
		if (trnfRare.childCount < 2)
			trnfRare.Find("TextNo").gameObject.SetActive(true);
		
		// 엘레멘탈 인챈트
		Transform trnfElemental = trnfSecondary.Find("TextOptionAttr");
		// The heading shows the current enchant level and the grade's maximum. That maximum is
		// looked up in GradeList by Grade, which must have a matching entry.
		if (heroGear.attrEnchantEnabled) 
		{
			int maxLv = Config.instance.GradeList.Find(a => a.GradeId == heroGear.Grade).MaxGearAttrEnchantLevel;
			trnfElemental.GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_138"],
			                                                        heroGear.AttrEnchantLevel, maxLv);
			trnfElemental.gameObject.SetActive(true);
			trnfSecondary.Find ("ImageSplit2").gameObject.SetActive (true);
			// Level 0 shows TextNo and hides both attribute rows. Otherwise TextAttr0 and
			// TextAttr1 are filled from the enchant list, and any row beyond its length is hidden.
			if (heroGear.AttrEnchantLevel == 0)
			{
				trnfElemental.Find("TextNo").gameObject.SetActive(true);
				for (int i = 0; i < 2; i++)
					trnfElemental.Find("TextAttr" + i).gameObject.SetActive(false);
			}
			else
			{
				trnfElemental.Find("TextNo").gameObject.SetActive(false);
				List<GearAttrEnchantLevelAttr> heroGearAttrs = heroGear.GetGearAttrEnchantLevelAttrList();
				
				for (int i = 0; i < 2; i++)
				{
					if (i < heroGearAttrs.Count)
					{
						Transform trnf = trnfElemental.Find("TextAttr" + i);
						trnf.gameObject.SetActive(true);
						trnf.GetComponent<Text>().text = Config.instance.GetAttrName(heroGearAttrs[i].AttrId);	// 아이템명
						// The icon name uses the last two decimal digits of the gear type's
						// material item id; for example, 12345 gives elem_45.
						trnf.Find ("Image").GetComponent<Image>().sprite = 
							Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "elem_" + 
							                                        Config.instance.GearTypeList.Find(a => a.GearTypeId == heroGear.GearType).AttrEnchantMaterialItemId % 100);	// 아이콘

						trnf.Find ("Text").GetComponent<Text> ().text = string.Format (Config.instance.Dic ["A03_TXT_207"], Config.instance.FormatAttributeValue (heroGearAttrs [i].AttrId, heroGearAttrs [i].Value));	// 값
					} 
					else
					{
						trnfElemental.Find("TextAttr" + i).gameObject.SetActive(false);
					}

				}
			}
		}
		else
		{
			trnfElemental.gameObject.SetActive(false);
			trnfSecondary.Find ("ImageSplit2").gameObject.SetActive (false);
		}
		

		// 젬
		Transform trnfPiercing = trnfSecondary.Find("TextOptionPiercing");
		// Runes show only when both the gear and its grade enable them. Rows come from the
		// GearTypeRuneList entries for this GearType, one TextP row each, in that list's order.
		Grade grade = Config.instance.GradeList.Find (a => a.GradeId == heroGear.Grade);
		if (heroGear.RuneEnchantEnabled && grade.RuneEnchantEnabled) {
			trnfPiercing.gameObject.SetActive (true); 
			trnfSecondary.Find ("ImageSplit3").gameObject.SetActive (true); 
			trnfPiercing.GetComponent<Text> ().text = Config.instance.Dic ["A03_TXT_401"];						// 젬
			List<GearTypeRune> listRune = Config.instance.GearTypeRuneList.FindAll ( a => a.GearType == heroGear.GearType);
			trnfSecondary.Find ("ImageSplit3").gameObject.SetActive (true); 
			trnfPiercing.gameObject.SetActive (true);
			// Rows shown for an earlier gear with more runes are hidden first.
			for (int i = 0; i < trnfPiercing.childCount; i++) {
				if (trnfPiercing.GetChild (i).name.StartsWith ("TextP"))
					trnfPiercing.GetChild (i).gameObject.SetActive (false);
			}
			for (int i = 0; i < listRune.Count ; i++) {
				Transform trnf = trnfPiercing.Find ("TextP" + i);
				trnf.gameObject.SetActive (true);
				// A rune the gear already has shows its own attribute and value. A missing rune
				// shows the table rune's attribute with the value 0.
				HeroGearRune heroGearRune = heroGear.HeroGearRuneList.Find (a => a.RuneId == listRune [i].RuneId);
				if (heroGearRune != null) 
				{
					trnf.GetComponent<Text> ().text = Config.instance.GetAttrName (heroGearRune.AttrId);			// 속성명
					GearRune grune = Config.instance.GearRuneList.Find (a => a.RuneId == heroGearRune.RuneId);
					trnf.Find ("Image").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite> ("gui_equipments", "socket_" + grune.MaterialItemId % 100);					// Sprite 아이콘
					trnf.Find ("Text").GetComponent<Text> ().text = Config.instance.FormatAttributeValue (heroGearRune.AttrId, heroGearRune.Value);					// 값

					// The maximum comes from the setting that matches the gear id, grade and rune.
					// No setting, or a maximum of 0 or less, shows the A05_TXT_236 text instead.
					GearRuneEnchantSetting gearRuneEnchantSetting = Config.instance.GearRuneEnchantSettingList.Find (a => a.GearId == heroGear.GearId && a.Grade == heroGear.Grade && a.RuneId == heroGearRune.RuneId);
					if (gearRuneEnchantSetting != null) {
						trnf.Find ("TextMax").GetComponent<Text> ().text = string.Format (Config.instance.Dic ["A03_TXT_398"], Config.instance.FormatAttributeValue (heroGearRune.AttrId, gearRuneEnchantSetting.MaxValue));// max값
						if (gearRuneEnchantSetting.MaxValue <= 0) {
							trnf.Find ("TextMax").GetComponent<Text> ().text =  Config.instance.Dic ["A05_TXT_236"];	// 비활성
						}
					} else {
						trnf.Find ("TextMax").GetComponent<Text> ().text =  Config.instance.Dic ["A05_TXT_236"];	// 비활성
					}
				}
				else
				{
					GearRune grune = Config.instance.GearRuneList.Find (a => a.RuneId == listRune[i].RuneId);
					trnf.GetComponent<Text> ().text = Config.instance.GetAttrName (grune.AttrId);			// 속성명
					trnf.Find ("Image").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite> ("gui_equipments", "socket_" + grune.MaterialItemId % 100);					// Sprite 아이콘
					trnf.Find ("Text").GetComponent<Text> ().text ="0";					// 값
					GearRuneEnchantSetting gearRuneEnchantSetting = Config.instance.GearRuneEnchantSettingList.Find (a => a.GearId == heroGear.GearId && a.Grade == heroGear.Grade && a.RuneId == listRune [i].RuneId);
					if (gearRuneEnchantSetting != null) {
						trnf.Find ("TextMax").GetComponent<Text> ().text = string.Format (Config.instance.Dic ["A03_TXT_398"], Config.instance.FormatAttributeValue (grune.AttrId, gearRuneEnchantSetting.MaxValue));// max값
						if (gearRuneEnchantSetting.MaxValue <= 0) {
							trnf.Find ("TextMax").GetComponent<Text> ().text =  Config.instance.Dic ["A05_TXT_236"];	// 비활성
						}
					} else {
						trnf.Find ("TextMax").GetComponent<Text> ().text =  Config.instance.Dic ["A05_TXT_236"];	// 비활성
					}
				}
			}
		} else {
			trnfPiercing.gameObject.SetActive (false);
			trnfSecondary.Find ("ImageSplit3").gameObject.SetActive (false);
		}
	}
	
	/// <summary>
	/// Shows only the plain item panel, with bOwn driving the owned mark.
	/// </summary>
	private void DisplayHeroItemInfo(HeroItem heroItem, bool bOwn)
	{
		OpenItemInfoPopup();
		m_trnfPopupItemInfo.Find("ImageEquipmentOptions").gameObject.SetActive(false);
		m_trnfPopupItemInfo.Find("ImageEquipmentInfo").gameObject.SetActive(false);
		m_trnfPopupItemInfo.Find("ImageItemInfo").gameObject.SetActive(true);

		Transform trnfPopup = m_trnfPopupItemInfo.Find("ImageItemInfo");
		trnfPopup.gameObject.SetActive(true);
		
		Item item = heroItem.Item;
		
		// 아이템 정보
		trnfPopup.Find("ItemName").GetComponent<Text>().text = item.Name;
		Transform trnfItem = trnfPopup.Find("Item");
		
		// Job
		trnfItem.Find("TextJob").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_185"];  // 사용가능 직업 : 
		trnfItem.Find("TextJob/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_213"];  // 모든 직업
		trnfItem.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + item.Grade.ToString("D2"));
		
		// CsRequiredHeroLevel may be null. Only a non-null level above the character's TotalLevel
		// turns both texts red; null takes the normal branch.
		if (item.CsRequiredHeroLevel != null && Config.instance.SelectedPlayCharacter.TotalLevel < (int) item.CsRequiredHeroLevel)
		{
			string sColor = "FF0000";
			trnfItem.Find("TextLvl").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sColor, Config.instance.Dic["A03_TXT_186"]);
			trnfItem.Find("TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sColor, (string.Format(Config.instance.Dic["A03_TXT_059"], item.CsRequiredHeroLevel)));
		}	
		else
		{
			trnfItem.Find("TextLvl").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_186"];  // 사용가능 레벨 : 
			trnfItem.Find("TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_059"], item.CsRequiredHeroLevel);
		}
		
		// Image
		trnfItem.Find("TextType").GetComponent<Text>().text = item.ItemTypeName;
		trnfItem.Find("ImageEquipment").gameObject.SetActive(true);
		// Item images come from the gui_items bundle by ItemId, while their frames still come from
		// gui_equipments by two-digit grade.
		trnfItem.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + heroItem.ItemId);
		if (bOwn)
			trnfItem.Find("ImageBelong").gameObject.SetActive(true);
		else
			trnfItem.Find("ImageBelong").gameObject.SetActive(false);
		
		// DescriptionText
		trnfPopup.Find("TextDescription").GetComponent<Text>().text = item.Description;
	}
	
	/// <summary>
	/// On a user click (m_bAllClickEvent true), it pushes isOn to every row checkbox whose mail
	/// differs, with m_bClickEvent false so each row handler only stores bSelected. When called
	/// from a row handler, it instead sets the header toggle with its listener removed, so no event
	/// fires back into the rows.
	/// </summary>
	private void OnValueChangedSelectAll(bool isOn)
	{
		if (m_bAllClickEvent)
		{
			m_bClickEvent = false;
			m_lMailList.ForEach(a => { 
				if (a.bSelected != isOn) m_trnfPostList.Find("ImageView/List/Mail" + a.nId + "/Toggle").GetComponent<Toggle>().isOn = isOn; });
			m_bClickEvent = true;
		}
		else
		{
			m_trnfPostList.Find("Title/Image").GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
			m_trnfPostList.Find("Title/Image").GetComponent<Toggle>().isOn = isOn;
			// The re-added listener must stay equal in effect to the one added in InitButton.
			m_trnfPostList.Find("Title/Image").GetComponent<Toggle>().onValueChanged.AddListener ((value) => { OnValueChangedSelectAll(value);});
		}
	}
	
	/// <summary>
	/// bSelected is stored first on every path. On a user click the checked rows are counted: all
	/// checked turns the header on, and fewer turns it off if it is on. For example, with 3 mails
	/// and 2 checked, checking the third gives 3 and sets the header on silently.
	/// </summary>
	private void OnValueChangedSelect(bool isOn, PostMail mail)
	{
		mail.bSelected = isOn;
		
		if (m_bClickEvent)
		{
			// Setting the flag to false makes OnValueChangedSelectAll take its silent branch and
			// leave the rows alone.
			m_bAllClickEvent = false;
			int ActiveCount = 0;
			m_lMailList.ForEach(a => { if (a.bSelected) ActiveCount++;});
			if (ActiveCount == m_lMailList.Count) OnValueChangedSelectAll (true);
			else if (ActiveCount < m_lMailList.Count && m_trnfPostList.Find("Title/Image").GetComponent<Toggle>().isOn) OnValueChangedSelectAll (false);
			m_bAllClickEvent = true;
		}
		else
		{
			// During a select-all pass, the row toggle is set with its listener removed and then
			// re-added, so the value is applied without re-entering this method.
			m_trnfPostList.Find("ImageView/List/Mail" + mail.nId + "/Toggle").GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
			m_trnfPostList.Find("ImageView/List/Mail" + mail.nId + "/Toggle").GetComponent<Toggle>().isOn = isOn;
			m_trnfPostList.Find("ImageView/List/Mail" + mail.nId + "/Toggle").GetComponent<Toggle>().onValueChanged.AddListener ((value) => { OnValueChangedSelect(value, mail);});
		}
	}

	/// <summary>
	/// Returns true when any mail is neither received nor opened; an empty list gives false.
	/// </summary>
	public bool GetIsRemainSealedMail()
	{
		bool bCheckMail = false;
		for (int i = 0; i < m_lMailList.Count; i++)
			if (!m_lMailList[i].bReceived && !m_lMailList[i].bOpened)
				bCheckMail = true;
		return bCheckMail;
	}

	/// <summary>
	/// Writes the tier text in white, makes sure an Outline exists with a fixed dark colour and a
	/// 1,-1 offset, and activates the object. A null transform is ignored.
	/// </summary>
	private void SetTierTextColor(Transform trText, int nTier)
	{
		// Tier Text Color

		if (trText == null) {
			return;
		}

		Text txtTier = trText.GetComponent<Text> ();
		txtTier.text = string.Format(Config.instance.Dic["A03_TXT_437"], nTier);
		txtTier.color = new Color32 (255, 255, 255, 255);

		Outline outline = trText.GetComponent<Outline> ();
		if (outline == null) {
			outline = trText.gameObject.AddComponent<Outline> ();
			outline.effectColor = new Color32 (44, 40, 37, 255);
			outline.effectDistance = new Vector2 (1, -1);
			outline.useGraphicAlpha = true;
		}
		
		// These values are set again on an Outline that already existed, so every tier text ends
		// with the same outline.
		outline.effectColor = new Color32 (44, 40, 37, 255);
		outline.effectDistance = new Vector2 (1, -1);
		outline.useGraphicAlpha = true;

		trText.gameObject.SetActive(true);
	}

	/// <summary>
	/// Raises the event only for a non-empty array; an empty one shows the announceMsg[0] toast and
	/// raises nothing.
	/// </summary>
	public void SendReceivedMail(string[] mailId)
	{
		if (mailId.Length > 0) {
			SendReceivedMailEvent (mailId);
		} else {
			m_GameUI.DisplayToastMessage (announceMsg [0], 1, ToastPosition.Center);   // 수령할 우편이 없습니다.
		}
	}

	/******* Data Function ********/

	public void UpdateMailList(List<PostMail> mailList)
	{
		// The old list is cleared before the field takes the new reference, so anything still
		// holding the old list sees it emptied. Rows are not removed here; UpdateDeletedMailUI
		// destroys them before it asks for a new list.
		m_lMailList.Clear();
		m_lMailList = mailList;

		m_trnfPostList.Find("Scrollbar").GetComponent<Scrollbar>().value = 1f;
		if (m_lMailList.Count > 0)
		{
			// The coroutine is started by name, so the string must match the method name. Nothing
			// is built for an empty list.
			StartCoroutine("Coroutine_InstantiateMail");
		}
	}
	
	public void UpdateMailInfo (PostMail mail)
	{
		// Marks the fetched mail opened, carries over nId (through SetMailId) and bSelected from
		// m_nMail, copies the result into the list entry with the same sMailId, and draws it.
		// m_nMail must be set, and an entry with that sMailId must exist.
		mail.bOpened = true;
		// This must run before UpdateMailInfoUI, so the old slot listeners are gone before the new
		// ones are added.
		ResetPostInfo (false);
		mail.SetMailId (m_nMail.nId);
		mail.bSelected = m_nMail.bSelected;
		m_lMailList.Find (a => a.sMailId == mail.sMailId).setValue (mail);
		UpdateMailInfoUI(mail);
	}

	public void UpdateReceivedMail (string[] ReceivedMailId)
	{
		UpdateReceivedMailUI(ReceivedMailId);
	}

	public void UpdateDeletedMail ()
	{
		UpdateDeletedMailUI ();
	}

	/////////

	private void UpdateDeletedMailUI()
	{	
		// After a delete, all rows are destroyed and the contents are blanked if the shown mail
		// was deleted. The checkboxes are then cleared, the deleted list and m_nMail are reset,
		// and a fresh list is requested.
		m_GameUI.DisplayToastMessage(Config.instance.Dic["A11_TXT_013"], 0, ToastPosition.Center);   // 메시지가 삭제되었습니다
		foreach (Transform child in m_trnfPostList.Find("ImageView/List"))
			Destroy(child.gameObject);
		
		// This check reads m_nMail.sMailId, so it must run before m_nMail is cleared below.
		m_lDeletedMailList.ForEach (a => { if (m_nMail != null && a ==  m_nMail.sMailId) ResetPostInfo(true);});
		ResetAllToggleOff ();
		m_lDeletedMailList.Clear ();
		m_nMail = null;
		SendMailListEvent();
	}

	/// <summary>
	/// An empty id array shows announceMsg[1]. Otherwise each id marks its mail received and toasts
	/// each gear or item attachment plus any gold and diamonds, then updates that row's read mark
	/// and gift icon.
	/// </summary>
	private void UpdateReceivedMailUI(string[] ReceivedMailId)
	{ 
		if (ReceivedMailId.Length > 0) 
		{ 
			m_GameUI.DisplayToastMessage(announceMsg[2], 1, ToastPosition.Center); 	// 보상을 모두 수령하였습니다.
			if (m_bReceiveOneOnly) 
			{
				OpenMessagePopup(PopupType.RECOMMAND); 
				m_bReceiveOneOnly = false;
			}
			for (int i = 0; i < ReceivedMailId.Length; i++)
			{
				// Find must succeed here, so every returned id has to be present in m_lMailList.
				PostMail mail = m_lMailList.Find(a => a.sMailId == ReceivedMailId[i]);
				mail.bReceived = true;
				
				if (mail.lMailAttachments.Count > 0)
				{
					foreach (MailAttach attachments in mail.lMailAttachments)
					{
						if (attachments.ItemType == (int)MailAttach.AttachItemType.GEAR_ITEM)
						{
							HeroGear gear = attachments.AttachItem as HeroGear;			// 명칭 : 아이템명 수량 : 
							m_GameUI.DisplayToastMessage(string.Format(Config.instance.Dic["A11_TXT_011"], gear.ItemName, attachments.Count), 1, ToastPosition.Center);
						}
						else if (attachments.ItemType == (int)MailAttach.AttachItemType.ITEM)
						{
							HeroItem item = attachments.AttachItem as HeroItem;
							m_GameUI.DisplayToastMessage(string.Format(Config.instance.Dic["A11_TXT_011"], item.Item.Name, attachments.Count), 1, ToastPosition.Center);
						}
					}
				}
				
				if (mail.nOwnGold > 0 || mail.nOwnDia > 0)
				{
					if (mail.nOwnGold > 0)
					{
						// The n0 format groups digits and drops decimals; for example, 1500
						// becomes 1,500 in cultures with a comma separator.
						m_GameUI.DisplayToastMessage(string.Format(Config.instance.Dic["A11_TXT_011"], Config.instance.Dic["A11_TXT_019"], mail.nOwnGold.ToString("n0")), 1, ToastPosition.Center);   // 골드
					}
					if (mail.nOwnDia > 0)
					{
						m_GameUI.DisplayToastMessage(string.Format(Config.instance.Dic["A11_TXT_011"], Config.instance.Dic["A11_TXT_018"], mail.nOwnDia.ToString("n0")), 1, ToastPosition.Center);      // 다이아
					}
				}
				m_trnfPostList.Find("ImageView/List/Mail" + mail.nId + "/ImageRead").GetComponent<Image>().enabled = mail.bOpened;
				m_trnfPostList.Find("ImageView/List/Mail" + mail.nId + "/ImagePost/ImageGoods/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_post", "img_gift_02");
			}
			// m_nMail is the same list object marked received above, so UpdateMailInfoUI takes its
			// received branch and clears the slots.
			if (m_nMail != null) UpdateMailInfoUI(m_nMail);
		} else {
			m_GameUI.DisplayToastMessage(announceMsg[1], 1, ToastPosition.Center); 
		}
	}

	/// <summary>
	/// Writes the sender, title, body, gold and diamonds. Attachment slots are filled only while
	/// the mail is unreceived, one per attachment in order from Item0, and only five slots exist.
	/// </summary>
	private void UpdateMailInfoUI(PostMail mail)		// 우편 내용
	{
		m_trnfPostContents.Find("TextSender/Text1").GetComponent<Text>().text = mail.sSenderName;
		m_trnfPostContents.Find("TextTitle/Text1").GetComponent<Text>().text = mail.sTitle;
		m_trnfPostContents.Find("TextContent/List/Text").GetComponent<Text>().text = mail.sContent;
		
		m_trnfPostAttachItem.Find("ImageGold/Text").GetComponent<Text>().text = mail.nOwnGold.ToString("n0");
		m_trnfPostAttachItem.Find("ImageDia/Text").GetComponent<Text>().text = mail.nOwnDia.ToString("n0");

		if (mail.bReceived == false) {
			if (mail.lMailAttachments.Count > 0)
			{
				int nAttachCount = 0;
				foreach (MailAttach attachments in mail.lMailAttachments)
				{
					Transform trnfAttach = m_trnfPostAttachItem.Find("List/Item" + nAttachCount);
					trnfAttach.Find("ImageEquipment").gameObject.SetActive(true);
				
					if (attachments.ItemType == (int)MailAttach.AttachItemType.GEAR_ITEM)
					{
						HeroGear heroGear = attachments.AttachItem as HeroGear;
						DisplayHeroGearImage(trnfAttach, heroGear, false);
						// Gear slots open the gear panel and item slots open the item panel. These
						// listeners stay until ResetPostInfo removes them.
						trnfAttach.GetComponent<Button>().onClick.AddListener(() => { DisplayHeroGearInfo(heroGear, true); } );
						trnfAttach.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + heroGear.GearId);
						trnfAttach.Find("ImageEquipment").gameObject.SetActive(true);
						trnfAttach.Find("ImageBelong").gameObject.SetActive(heroGear.Owned);

						SetTierTextColor(trnfAttach.Find("TextCount"), heroGear.Tier);
						trnfAttach.Find("ImageFrame").GetComponent<Image>().sprite = 
							Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + heroGear.Grade.ToString("D2"));
					}
					else if (attachments.ItemType == (int)MailAttach.AttachItemType.ITEM)
					{
						HeroItem heroItem = attachments.AttachItem as HeroItem;
						trnfAttach.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + heroItem.ItemId);
						trnfAttach.GetComponent<Button>().onClick.AddListener(() => { DisplayHeroItemInfo(heroItem, heroItem.Owned); } );
						trnfAttach.Find("ImageEquipment").GetComponent<Image>().enabled = true;
						trnfAttach.Find("TextCount").gameObject.SetActive(true);
						trnfAttach.Find("TextCount").GetComponent<Text>().text = attachments.Count.ToString();
						trnfAttach.Find("ImageBelong").gameObject.SetActive(heroItem.Owned);
						trnfAttach.Find("ImageFrame").GetComponent<Image>().sprite = 
							Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + heroItem.Item.Grade.ToString("D2"));
					}
					nAttachCount++;
				}
			}
		} else {
			// For a received mail, ResetPostInfo(false) keeps the text but sets gold and diamonds
			// back to 0 and empties the slots, overwriting the values written above.
			ResetPostInfo(false);
		}
	}
}
