/*
 * Renders incoming chat messages into a Unity UI chat panel and opens the item and gear detail
 * popups that their links point to. UpdateChattingMessage hands each Chat to CatchAndWrite.
 * CatchAndWrite builds a row group holding a clickable sender label, followed by plain text pieces
 * and link pieces that a regex splits out of the message. CheckOverflow measures each piece one
 * character at a time and starts a new row group when the row's remaining width runs out. The
 * current row group and text unit live in m_trnfChatGroup and m_trnfChatMember, which
 * CheckOverflow both reads and replaces, so a unit must be created before every CheckOverflow
 * call. Sounds, toasts, party joins, character lookups and gear belonging to other accounts leave
 * the class through its public events.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using ClientCommon.PacketData;

public class ChatControl : MonoBehaviour
{
	/// <summary>
	/// Raised by SendAccountHeroGearInfo when a gear link belongs to a hero other than the selected
	/// play character. It passes the hero id and the gear id, which is converted to a string, so a
	/// listener can fetch that gear.
	/// </summary>
	public delegate void SendAccountHeroGearInfoDelegate (int nAccountHeroId, string sAccountHeroGearId);
	public event SendAccountHeroGearInfoDelegate		SendAccountHeroGearInfoEvent;
	
	/// <summary>
	/// Raised when a party advertisement link is clicked. The handlers in this class pass 2 as the
	/// first argument, the chat's dungeon type as the second and the dungeon instance id as the
	/// third.
	/// </summary>
	public delegate void JoinPartyDelegate(int nDungeonIndex, int nDungeonTyne, long nInstanceId);
	public event JoinPartyDelegate	JoinPartyEvent;

	/// <summary>
	/// Raised by SendAccountHeroGearInfo with a localized message, type 1 and a centered position
	/// when a gear id is not found in the selected character's equipped gear, inventory or pick
	/// product list.
	/// </summary>
	public delegate void ToastingDelegate(string Msg, int type, ToastPosition position);
	public event ToastingDelegate 	ToastingEvent;
	
	/// <summary>
	/// Raised with a sound key: "BTN" for button clicks and "CHK" for toggles. It fires from the
	/// pointer-click triggers that InsertSoundEvent attaches.
	/// </summary>
	public delegate void PlaySoundDelegate (string sSnd);
	public event PlaySoundDelegate PlaySound;

	/// <summary>
	/// Raised with the sender's account hero id when the sender-name label of a chat row is
	/// clicked.
	/// </summary>
	public delegate void InquiryCharacterDelegate (int nAccountHeroId);
	public event InquiryCharacterDelegate InquiryCharacter;

	/// <summary>
	/// Canvas that popups are parented to. It is looked up again by name each time a popup opens,
	/// and this field is overwritten with the result.
	/// </summary>
	private Transform		m_trnfCanvas2;
	/// <summary>
	/// Container under this object with one child per row group. UpdateChattingMessage trims it
	/// back to the newest four rows.
	/// </summary>
	private Transform		m_trnfChatDisplay;

	/// <summary>
	/// Prefab templates loaded from asset bundles in InitTransform. ChatMsg is a plain text unit,
	/// ItemMsg is a clickable link unit and ChatGroup is the row that lines units up. ItemMsg must
	/// carry a Button and an EventTrigger, because both are fetched with GetComponent and used
	/// directly.
	/// </summary>
	private GameObject		m_objChatMsg;
	private GameObject		m_objItemMsg;
	private GameObject		m_objChatGroup;
	/// <summary>
	/// Template row that CreateInfoOpt clones for each option line added to a gear popup.
	/// </summary>
	private Transform		m_trnfTextOpt;
	/// <summary>
	/// m_trnfChatGroup and m_trnfChatMember hold the row group and text unit currently being
	/// written. CatchAndWrite creates them, and CheckOverflow writes into m_trnfChatMember and
	/// swaps both for new ones when a line wraps.
	/// </summary>
	private RectTransform	m_trnfChatGroup;
	private RectTransform	m_trnfChatMember;
	/// <summary>
	/// Popup prefab, loaded on first use and reused for all later item and gear popups.
	/// </summary>
	private GameObject	m_objInfoPopup;

	/// <summary>
	/// Full usable width of the chat display, read once in InitData. Every new row starts with this
	/// width as its budget.
	/// </summary>
	private float			m_fRestWidth;
	/// <summary>
	/// Set while an unidentified-gear popup exists, so CreateUndefinedPopup builds at most one.
	/// CloseUndefinedPopup clears it.
	/// </summary>
	private bool			m_bCreateUndefinedPopup = false;

	/// <summary>
	/// InitTransform must run before InitData, because InitData reads the width of the chat display
	/// transform that InitTransform finds.
	/// </summary>
	void Awake ()
	{
		InitTransform();
		InitData ();
	}

	private void InitTransform ()
	{
		// GameObject.Find only searches active objects in the loaded scenes. An active object
		// named Canvas2 must therefore exist when Awake runs, or reading .transform on the null
		// result throws.
		m_trnfCanvas2			= GameObject.Find("Canvas2").transform;
		m_trnfChatDisplay		= this.transform.Find("Image");
		m_trnfTextOpt 			= Config.instance.LoadBundleAsset<GameObject> ("gui_equipments", "TextOpt").transform;
		m_objChatMsg			= Config.instance.LoadBundleAsset<GameObject> ("gui_chat", "ChatMsg");
		m_objItemMsg			= Config.instance.LoadBundleAsset<GameObject> ("gui_chat", "ItemMsg");
		m_objChatGroup			= Config.instance.LoadBundleAsset<GameObject> ("gui_chat", "ChatGroup");

		// The font size is written onto the loaded prefab assets themselves. Every unit later
		// instantiated from them inherits 26, and the width measurements in CheckOverflow use that
		// size.
		m_objChatMsg.GetComponent<Text> ().fontSize = 26;
		m_objItemMsg.GetComponent<Text> ().fontSize = 26;
	}

	private void InitData ()
	{
		// The width is captured only here. Resizing the display later does not change where rows
		// wrap.
		m_fRestWidth = m_trnfChatDisplay.GetComponent<RectTransform> ().rect.width;
	}

	/// <summary>
	/// Public entry point. It builds all rows for one message, then trims the oldest rows.
	/// </summary>
	public void UpdateChattingMessage (Chat chat)
	{
		CatchAndWrite (chat);

		// Destroy only takes effect at the end of the frame, so childCount does not shrink while
		// this loop runs. The loop removes the first childCount - 4 children, which are the
		// oldest. For example, with 7 children it destroys indices 0, 1 and 2 and leaves the
		// newest four.
		if (m_trnfChatDisplay.childCount >= 4) {
			for (int i = 0; i < m_trnfChatDisplay.childCount - 4; i++) {
				Destroy (m_trnfChatDisplay.GetChild (i).gameObject);
			}
		}
	}

	/// <summary>
	/// Builds the UI for one chat. It picks the sender label by chat type, creates a row group with
	/// a clickable sender name, and then either lays out a party advertisement or splits the
	/// message into plain text and link pieces. The width left on the current row is threaded
	/// through every CheckOverflow call as fRestWidth.
	/// </summary>
	private void CatchAndWrite (Chat chat)
	{
		// Matches a color-tagged bracketed segment such as <color=#ABCDEF>[Sword]</color>. The
		// lazy quantifiers end each match at the first closing bracket and closing tag, so two
		// tagged segments in a row give two matches.
		string sFilter = @"\<color=#\w+?\>\[.+?\]\<\/color\>";
		string sName = string.Empty;
		int nChatItemCount = 0;
		// The chat's color type is applied to the sender name and to every plain piece of the
		// message.
		int nColor = chat.ChatColorType;

		// Local copy that shrinks as units are added to the current row.
		float fRestWidth = m_fRestWidth;

		// 채팅 보낸 사람 색 설정
		switch (chat.ChatType) 
		{
		// Each label is a localized format string filled with the nickname as {0} and an empty
		// string as {1}. Chat types without a case here, including 6, leave sName empty.
		case 1:		// 일반
			sName = string.Format (Config.instance.Dic["A04_TXT_002"], chat.SenderNicName, string.Empty);
			break;

		case 2:		// 그룹 
			sName = string.Format (Config.instance.Dic["A04_TXT_003"], chat.SenderNicName, string.Empty);
			break;

		case 3:		// 귓말
			sName = string.Format (Config.instance.Dic["A04_TXT_004"], chat.SenderNicName, string.Empty);
			break;

		case 4:		// 외침
			// 수신자를 검사한다.
			if (chat.SenderAccountHeroId == Config.instance.SelectedPlayCharacter.CharacterAccountId) {
				sName = string.Format (Config.instance.Dic["A04_TXT_005"], chat.TargetNicName, string.Empty);
			} else {
				sName = string.Format (Config.instance.Dic["A04_TXT_020"], chat.SenderNicName, string.Empty);
			}
			break;

		case 5:		// 제국
			sName = string.Format (Config.instance.Dic["A04_TXT_001"], chat.SenderNicName, string.Empty);
			break;

		case 7:		// 거래
			sName = string.Format (Config.instance.Dic["A04_TXT_027"], chat.SenderNicName, string.Empty);
			break;
		}

		// For type 6 chats whose first attached item is not type 3, the filter drops the color
		// tags and matches any bracketed text. Plain [..] segments then become link candidates.
		if (chat.ChatType == 6 && chat.ChatItemList.Length > 0 && chat.ChatItemList[0] != null && chat.ChatItemList[0].type != 3) {
			sFilter = @"\[.+?\]";
		}

		// Matches are taken from the raw message. Split below uses the same pattern, so split
		// pieces and matches interleave: piece 0, match 0, piece 1, match 1, and so on.
		MatchCollection regMatches = Regex.Matches (chat.Message, sFilter);

		// 채팅 그룹을 생성 해 준다.
		m_trnfChatGroup 		= CreateChatUnit (m_objChatGroup, m_trnfChatDisplay, "ChatGroup");
		// The sender label is created from the plain text prefab, and its preferred width is
		// subtracted from the row budget. For example, with a 600-wide display and a 120-wide
		// name, 480 is left for the message on the first row.
		m_trnfChatMember 	= CreateChatUnit (m_objChatMsg, m_trnfChatGroup, "ChatSender");
		// 보낸 사람 색 적용 해 준다.
		m_trnfChatMember.GetComponent<Text> ().color = GetColor32 (nColor);
		m_trnfChatMember.GetComponent<Text> ().text = sName;
		fRestWidth -= m_trnfChatMember.GetComponent<Text> ().preferredWidth;
		// raycastTarget has to be on for the Text to receive the pointer events that drive the
		// Button added next.
		m_trnfChatMember.GetComponent<Text> ().raycastTarget = true;

		// 보낸 사람에 버튼 겸용 이벤트를 붙인다.
		Button btnSender = m_trnfChatMember.gameObject.AddComponent< Button> ();

		btnSender.onClick.RemoveAllListeners();
		btnSender.onClick.AddListener (
			() =>  {
				// The lambda captures chat, so the click reports this message's sender even after
				// later messages are written.
				InquiryCharacter.Invoke (chat.SenderAccountHeroId);
			}
		);

		// For a party advertisement, the whole message goes into one plain unit. A colored link
		// unit follows; its text is a localized label and its click raises JoinPartyEvent with the
		// chat's dungeon type and instance id.
		if (chat.PartyAdvertisement) {
			m_trnfChatMember 	= CreateChatUnit (m_objChatMsg, m_trnfChatGroup, "ChatMsg");
			// 파티참가 채팅을 조립해 준다.
			fRestWidth = CheckOverflow (chat.Message, fRestWidth, chat.DungeonType, chat.DungeonInstanceId);

			// This unit is named ItemMsg. Because of that, the dungeon-argument CheckOverflow
			// makes any wrapped continuation of the label another party link with the same
			// arguments.
			m_trnfChatMember 	= CreateChatUnit (m_objItemMsg, m_trnfChatGroup, "ItemMsg");
			m_trnfChatMember.GetComponent<Text> ().color = ColorUtility.GetColor32 (6);

			m_trnfChatMember.GetComponent<Button> ().onClick.RemoveAllListeners();
			m_trnfChatMember.GetComponent<Button> ().onClick.AddListener (
				() =>  {
					JoinPartyEvent (2, chat.DungeonType, chat.DungeonInstanceId);
				}
			);

			// The label is laid out after its listener is bound. If it wraps, the unit bound here
			// keeps the first part, and CheckOverflow gives each continuation unit its own
			// listener.
			fRestWidth = CheckOverflow (Config.instance.Dic["SYSTEM_NAME_0034"], fRestWidth, chat.DungeonType, chat.DungeonInstanceId);
		} else {
			// The pattern has no capture groups, so Split returns only the text between matches,
			// which is one more piece than there are matches; pieces can be empty. Example: "hi
			// <color=#ABCDEF>[A]</color> ok" gives pieces "hi " and " ok" and one match. Iteration
			// 0 writes "hi " and then the link, and iteration 1 writes " ok".
			string[] sChatList = Regex.Split (chat.Message, sFilter);
			for (int i = 0; i < sChatList.Length; i++) {
				// Whitespace-only pieces get no unit. Other pieces are written untrimmed, so their
				// spaces are kept.
				if (sChatList [i].Trim ().Length > 0) {
					m_trnfChatMember = CreateChatUnit (m_objChatMsg, m_trnfChatGroup, "ChatMsg");
					m_trnfChatMember.GetComponent<Text> ().color = GetColor32 (nColor);
					// Passing null selects the PDChatItem overload and marks this unit as plain
					// text, so wrapped continuations stay plain.
					fRestWidth = CheckOverflow (sChatList [i], fRestWidth, null, chat.SenderAccountHeroId);
				}

				// After its text piece, each iteration handles match i if there is one. The last
				// piece has no following match.
				if (i < regMatches.Count) {
					// 아직 아이템이 남아있을 경우
					if (nChatItemCount < chat.ChatItemList.Length) {
						// A match becomes an item link only when its character offset in the
						// message equals the position recorded for the next item. Items are
						// therefore consumed in the order they appear in the message.
						if (regMatches [i].Index == chat.ChatItemList [nChatItemCount].position) {
							// 아이템 정보
							string sTextInfo = DecapsulateItemName (regMatches [i].Value);
	
							// 아이템 색상
							Color32 c32ItemColor = HexColorToColor32 (regMatches [i].Value);
	
							// 아이템 정보 객체 생성
							m_trnfChatMember = CreateChatUnit (m_objItemMsg, m_trnfChatGroup, "ItemMsg");
	
							// 아이템 문구 색상 적용
							m_trnfChatMember.GetComponent<Text> ().color = c32ItemColor;
							// Copies the counter so the click handler keeps this item's index.
							// Without the copy, the closure would read nChatItemCount after later
							// increments.
							int tmpIndex = nChatItemCount;

							// 아이템 링크 버튼에 이벤트 붙인다.
							m_trnfChatMember.GetComponent<Button> ().onClick.RemoveAllListeners();
							m_trnfChatMember.GetComponent<Button> ().onClick.AddListener (
								() =>  {
									OpenInfoPopup (chat.ChatItemList [tmpIndex], chat.SenderAccountHeroId);
								}
							);
							// Adds the button sound to the link unit. InsertSoundEvent replaces
							// any triggers the prefab came with.
							InsertSoundEvent (m_trnfChatMember.transform, 1);
	
							// The visible text is the match with its color tags stripped, and the
							// text color came from the tag itself. The item is passed on so that
							// wrapped continuations open the same popup.
							fRestWidth = CheckOverflow (sTextInfo, fRestWidth, chat.ChatItemList[tmpIndex], chat.SenderAccountHeroId);

							nChatItemCount++;

						} else {
							// Covers position mismatches in chats that use the bracket-only
							// filter. The match still becomes a link to the next item, but it uses
							// the chat's color and its raw text, because these matches carry no
							// color tag.
							if (chat.ChatType == 6 && chat.ChatItemList [0] != null && chat.ChatItemList [0].type != 3) {
								// 아이템 정보 객체 생성
								m_trnfChatMember = CreateChatUnit (m_objItemMsg, m_trnfChatGroup, "ItemMsg");
								// 아이템 문구 색상 적용
								m_trnfChatMember.GetComponent<Text> ().color = GetColor32 (nColor);

								int tmpIndex = nChatItemCount;
								// 아이템 링크 버튼에 이벤트 붙인다.
								m_trnfChatMember.GetComponent<Button> ().onClick.RemoveAllListeners();
								m_trnfChatMember.GetComponent<Button> ().onClick.AddListener (
									() =>  {
										OpenInfoPopup (chat.ChatItemList [tmpIndex], chat.SenderAccountHeroId);
									}
								);
								InsertSoundEvent (m_trnfChatMember.transform, 1);

								fRestWidth = CheckOverflow (regMatches [i].Value, fRestWidth, chat.ChatItemList[tmpIndex], chat.SenderAccountHeroId);

								nChatItemCount++;
							} else {
								// In every other mismatch case, the matched segment is shown as
								// ordinary text in the chat color, and no item is consumed.
								m_trnfChatMember = CreateChatUnit (m_objChatMsg, m_trnfChatGroup, "ChatMsg");
								m_trnfChatMember.GetComponent<Text> ().color = GetColor32 (nColor);
	
								// 다른 생성하기
								fRestWidth = CheckOverflow (regMatches [i].Value, fRestWidth, null, chat.SenderAccountHeroId);
							}
						}
					} else {
						// 이미 아이템을 다 처리했을 경우
						m_trnfChatMember = CreateChatUnit (m_objChatMsg, m_trnfChatGroup, "ChatMsg");
						m_trnfChatMember.GetComponent<Text> ().color = GetColor32 (nColor);

						// 다른 생성하기
						fRestWidth = CheckOverflow (regMatches [i].Value, fRestWidth, null, chat.SenderAccountHeroId);
					}
				}
			}

			// Clears the shared fields once the message is built, so no later call writes into
			// this message's units.
			m_trnfChatGroup = null;
			m_trnfChatMember = null;
		}
	}

	/// <summary>
	/// Instantiates a prefab under the given parent and resets its placement. SetParent keeps the
	/// world transform by default, so position, rotation and scale are reset to put the unit at its
	/// parent's origin with unit scale. The name set here is what CheckOverflow tests to choose the
	/// kind of continuation unit.
	/// </summary>
	private RectTransform CreateChatUnit (GameObject objUnit, Transform trnfParent, string sName)
	{
		RectTransform rtTransform = Instantiate (objUnit).GetComponent<RectTransform> ();
		rtTransform.transform.SetParent (trnfParent);

		rtTransform.anchoredPosition3D	= Vector3.zero;

		rtTransform.name				= sName;
		rtTransform.rotation			= Quaternion.identity;
		rtTransform.localScale			= Vector3.one;

		return rtTransform;
	}

	/// <summary>
	/// Removes the first opening color tag and the first closing tag from a match and keeps the
	/// brackets. For example, &lt;color=#ABCDEF&gt;[Sword]&lt;/color&gt; becomes [Sword].
	/// </summary>
	private string DecapsulateItemName (string sCapsule)
	{
		string sFind = @"<color=#\w+?>";
		// Matches "</color" followed by one or more '>' characters, taking the fewest possible.
		string sBefore = @"<\/color>+?";

		Match matUnit = Regex.Match (sCapsule, sFind);

		sCapsule = sCapsule.Replace (matUnit.Value, string.Empty);

		matUnit = Regex.Match (sCapsule, sBefore);
		sCapsule = sCapsule.Replace (matUnit.Value, string.Empty);

		return sCapsule;
	}

	/// <summary>
	/// Writes sChat into m_trnfChatMember one character at a time and returns the width left on the
	/// row. When the text reaches the budget minus 30, it wraps: it backs up to the last space,
	/// starts a new row group with a unit of the same kind, and recurses on the rest with the full
	/// display width. Continuations of an ItemMsg unit are bound to JoinPartyEvent with the given
	/// dungeon type and instance id.
	/// </summary>
	private float CheckOverflow (string sChat, float fRestWidth, int nDungeonType, long nInstanceId)
	{
		string sSubject = string.Empty;
		float fReturnWidth = fRestWidth;

		// The unit is cleared first so that preferredWidth starts at zero for the first character.
		Text txTemp = m_trnfChatMember.GetComponent<Text> ();
		txTemp.text = sSubject;

		// 채팅 내용을 한 글자씩 확인하며
		for (int i = 0; i < sChat.Length; i++) {
			// 남은 길이를 넘지 않으면 채팅 글씨에 붙여 넣기를 한다.
			if (txTemp.preferredWidth < fRestWidth - 30) {
				sSubject += sChat.Substring (i, 1);
				txTemp.text = sSubject;
				// Records the width still free on this row, so the caller can place the next unit
				// on the same line.
				fReturnWidth = fRestWidth - txTemp.preferredWidth;
			}
			// 남은 길이를 넘으면 새로운 채팅 그룹을 생성 해 준다.
			else {
				// 공백을 검사해서 단어의 잘림을 막아준다.
				bool bExistSpace = false;

				// Scans the text written so far from its end for an ASCII space or an ideographic
				// space (U+3000), so a wrap falls between words. i is set to the index just after
				// that space, which is where the rest resumes.
				for (int k = txTemp.text.Length - 1; k >= 0; k--) {
					if (txTemp.text [k].CompareTo (' ') == 0 || txTemp.text [k].CompareTo ('　') == 0) {
						bExistSpace = true;
						i = k + 1;
						break;
					}
				}

				// When a space was found, the written text is cut back to just before it, because
				// i - 1 is the space's index. When none was found, nothing is cut and the rest
				// starts at the first character not appended, which breaks the word.
				if (bExistSpace) {
					sSubject = sSubject.Substring (0, i - 1);
					txTemp.text = sSubject;
				}

				// 넘치고 남은 채팅 내용은 따로 채팅 내용에 추가하게 하기 위해, 새로운 채팅 그룹 생성후에 재귀 호출을 해준다.
				string sRest = sChat.Substring (i, sChat.Length - i);

				Color32 lastColor;

				// The new unit copies the current unit's color, so the continuation looks the
				// same.
				lastColor = m_trnfChatMember.GetComponent<Text> ().color;

				// The new row group is added after the existing rows and replaces the shared field
				// that later units attach to.
				m_trnfChatGroup 		= CreateChatUnit (m_objChatGroup, m_trnfChatDisplay, "ChatGroup");
				// The unit's name, set by CreateChatUnit, decides whether the continuation is
				// plain text or a party link.
				if(m_trnfChatMember.name == "ChatMsg") {
					m_trnfChatMember = CreateChatUnit (m_objChatMsg, m_trnfChatGroup, "ChatMsg");
				} else {
					m_trnfChatMember = CreateChatUnit (m_objItemMsg, m_trnfChatGroup, "ItemMsg");
					// 파티 링크 버튼에 이벤트 붙인다.
					m_trnfChatMember.GetComponent<Button> ().onClick.RemoveAllListeners();
					m_trnfChatMember.GetComponent<Button> ().onClick.AddListener (
						() =>  {
							JoinPartyEvent (2, nDungeonType, nInstanceId);
						}
					);
					InsertSoundEvent (m_trnfChatMember.transform, 1);
				}

				m_trnfChatMember.GetComponent<Text> ().color = lastColor;

				fRestWidth = m_fRestWidth;
				// The recursion lays out the rest on a fresh row, and its return value becomes
				// this call's result. The loop then ends because the rest is handled. Each wrap
				// adds one level of recursion.
				fReturnWidth = CheckOverflow (sRest, fRestWidth, nDungeonType, nInstanceId);

				break;
			}
		}

		return fReturnWidth;
	}

	/// <summary>
	/// Uses the same layout and wrap steps as the dungeon overload, but pdChatItem decides the kind
	/// of continuation. Null gives plain text; otherwise the continuation is a link unit whose
	/// click calls OpenInfoPopup for that item and sender.
	/// </summary>
	private float CheckOverflow (string sChat, float fRestWidth, ClientCommon.PacketData.PDChatItem pdChatItem, int nSenderHeroId)
	{
		string sSubject = string.Empty;
		float fReturnWidth = fRestWidth;

		Text txTemp = m_trnfChatMember.GetComponent<Text> ();
		txTemp.text = sSubject;

		// 채팅 내용을 한 글자씩 확인하며
		for (int i = 0; i < sChat.Length; i++) {
			// 남은 길이를 넘지 않으면 채팅 글씨에 붙여 넣기를 한다.
			if (txTemp.preferredWidth < fRestWidth - 30) {
				sSubject += sChat.Substring (i, 1);
				txTemp.text = sSubject;
				fReturnWidth = fRestWidth - txTemp.preferredWidth;
			}
			// 남은 길이를 넘으면 새로운 채팅 그룹을 생성 해 준다.
			else {
				// 공백을 검사해서 단어의 잘림을 막아준다.
				bool bExistSpace = false;

				for (int k = txTemp.text.Length - 1; k >= 0; k--) {
					if (txTemp.text [k].CompareTo (' ') == 0 || txTemp.text [k].CompareTo ('　') == 0) {
						bExistSpace = true;
						i = k + 1;
						break;
					}
				}

				if (bExistSpace) {
					sSubject = sSubject.Substring (0, i - 1);
					txTemp.text = sSubject;
				}

				// 넘치고 남은 채팅 내용은 따로 채팅 내용에 추가하게 하기 위해, 새로운 채팅 그룹 생성후에 재귀 호출을 해준다.
				string sRest = sChat.Substring (i, sChat.Length - i);

				Color32 lastColor;

				lastColor = m_trnfChatMember.GetComponent<Text> ().color;

				m_trnfChatGroup 		= CreateChatUnit (m_objChatGroup, m_trnfChatDisplay, "ChatGroup");
				// Null marks plain text, because CatchAndWrite passes null for every non-link
				// piece.
				if(pdChatItem == null) {
					m_trnfChatMember = CreateChatUnit (m_objChatMsg, m_trnfChatGroup, "ChatMsg");
				} else {
					m_trnfChatMember = CreateChatUnit (m_objItemMsg, m_trnfChatGroup, "ItemMsg");
					// 아이템 링크 버튼에 이벤트 붙인다.
					m_trnfChatMember.GetComponent<Button> ().onClick.RemoveAllListeners();
					m_trnfChatMember.GetComponent<Button> ().onClick.AddListener (
						() =>  {
							OpenInfoPopup (pdChatItem, nSenderHeroId);
						}
					);
					InsertSoundEvent (m_trnfChatMember.transform, 1);
				}

				m_trnfChatMember.GetComponent<Text> ().color = lastColor;

				fRestWidth = m_fRestWidth;
				// Continuations recurse with the same item and sender, so every row of a wrapped
				// item name opens the same popup.
				fReturnWidth = CheckOverflow (sRest, fRestWidth, pdChatItem, nSenderHeroId);

				break;
			}
		}

		return fReturnWidth;
	}

	/// <summary>
	/// Turns a type 2 chat item into a HeroItem with only ItemId and Owned set. For any other type
	/// it logs a message and returns null.
	/// </summary>
	private HeroItem RelieveChatItem (PDChatItem chatItem)
	{
		if (chatItem.type == 2) {
			return new HeroItem () {
				ItemId = chatItem.itemId,
				Owned = chatItem.owned
			};
		} else {
			Debug.Log ("아이템이 아닙니다.");
			return null;
		}
	}

	/// <summary>
	/// Returns true when the sum of the five bless values is positive. The result decides both the
	/// option badge in the item section and whether the bless section is shown.
	/// </summary>
	private bool GetIsBlessed (HeroGear heroGear)
	{
		if (heroGear.BlessAgility + heroGear.BlessIntelligence + heroGear.BlessStrength + heroGear.BlessStamina + heroGear.BlessCritical > 0) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// Fills the fixed labels of the gear popup from the localized dictionary. Every Find path must
	/// exist in the popup prefab.
	/// </summary>
	private void InitGearPopupString (Transform trnfInfo)
	{
		Transform 	trnfImage = trnfInfo.Find("ImageEquipmentInfo");
		Transform 	trnfSection = trnfImage.Find("Sections");

		trnfSection.Find("ItemSection/TextBattlePower").GetComponent<Text>().text		= Config.instance.Dic["A03_TXT_050"];
		trnfSection.Find("QualificationSection/TextQualification").GetComponent<Text>().text	= Config.instance.Dic["A03_TXT_279"];
		trnfSection.Find("QualificationSection/TextJob").GetComponent<Text>().text		= Config.instance.Dic["A03_TXT_057"];
		trnfSection.Find("QualificationSection/TextLvl").GetComponent<Text>().text		= Config.instance.Dic["A03_TXT_058"];
		trnfSection.Find("OptionSection/TextOption").GetComponent<Text>().text			= Config.instance.Dic["A03_TXT_056"];
		trnfSection.Find("DisassembleSection/TextDisassemble").GetComponent<Text>().text	= Config.instance.Dic["A03_TXT_053"];

		trnfImage = trnfInfo.Find ("ImageEquipmentOptions/Scroll View/Viewport/Content");

		trnfImage.Find("TextOptionChange").GetComponent<Text>().text 		= Config.instance.Dic["A03_TXT_076"];
		trnfImage.Find("TextOptionRare").GetComponent<Text>().text 			= Config.instance.Dic["A03_TXT_109"];
		trnfImage.Find("TextOptionRare/TextNo").GetComponent<Text>().text	= Config.instance.Dic["A03_TXT_178"];
		trnfImage.Find("TextOptionAttr/TextNo").GetComponent<Text>().text	= Config.instance.Dic["A03_TXT_179"];
		trnfImage.Find("TextOptionBless").GetComponent<Text>().text			= Config.instance.Dic["A03_TXT_173"];
	}

	/// <summary>
	/// Fills the fixed labels of the item popup. These paths sit under ImageItemInfo of the same
	/// popup prefab the gear popup uses.
	/// </summary>
	private void InitItemPopupString (Transform trnfInfo)
	{
		trnfInfo.Find("Item/TextJob").GetComponent<Text> ().text = Config.instance.Dic["A03_TXT_185"];
		trnfInfo.Find("Item/TextJob/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_213"];
		trnfInfo.Find("Item/TextLvl").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_186"];
		trnfInfo.Find("SellDiv/TextSellPrice").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_188"];
	}

	/// <summary>
	/// Click handler for item links. Type 1 looks the gear up through SendAccountHeroGearInfo by
	/// its id. Type 2 instantiates and fills a new item popup on Canvas2, and other types do
	/// nothing. Each click creates a separate popup, which its own close button destroys.
	/// </summary>
	private void OpenInfoPopup (PDChatItem chatItem, int nSenderId)
	{
		if (chatItem.type == 1) {
			string sGearId = chatItem.accountHeroGearId.ToString();
			SendAccountHeroGearInfo (nSenderId, sGearId);

		} else if (chatItem.type == 2) {
			if (m_objInfoPopup == null) {
				m_objInfoPopup = Config.instance.LoadBundleAsset<GameObject> ("gui_chat", "PopupInfo");
			}

			Transform trnfChatItemInfo = Instantiate (m_objInfoPopup).transform;

			// Canvas2 is found again when the link is clicked, and the field is updated with the
			// result.
			m_trnfCanvas2	= GameObject.Find("Canvas2").transform;

			trnfChatItemInfo.SetParent (m_trnfCanvas2);

			// Offset reset
			trnfChatItemInfo.GetComponent<RectTransform> ().offsetMin = Vector2.zero;
			// Zero offsets put the popup's edges on its anchors. The position, rotation and scale
			// resets undo the world transform that SetParent preserved.
			trnfChatItemInfo.GetComponent<RectTransform> ().offsetMax = Vector2.zero;
			trnfChatItemInfo.GetComponent<RectTransform> ().anchoredPosition3D = Vector3.zero; 
			trnfChatItemInfo.GetComponent<RectTransform> ().localRotation = Quaternion.identity;
			trnfChatItemInfo.GetComponent<RectTransform> ().localScale = Vector3.one;

			// chat item 해석
			HeroItem heroItem = new HeroItem ();

			// The HeroItem created above is replaced by RelieveChatItem's result. This branch only
			// runs for type 2, so the result is not null.
			heroItem = RelieveChatItem (chatItem);

			// 각각 팝업 안의 그것들에 집어 넣습니다.
			Transform trnfInfo = trnfChatItemInfo.Find("ImageItemInfo");

			InitItemPopupString (trnfInfo);

			// Item Name
			trnfInfo.Find("ItemName").GetComponent<Text>().text = heroItem.Item.Name;

			// Item 세팅
			trnfInfo.Find ("Item/ImageItem").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite> ("gui_items", "item_" + heroItem.ItemId);
			trnfInfo.Find ("Item/ImageItem").gameObject.SetActive (true);
			trnfInfo.Find ("Item/ImageBelong").gameObject.SetActive (false);

			// Item 종류
			trnfInfo.Find("Item/TextType").GetComponent<Text>().text = heroItem.Item.ItemTypeName;

			// Item 요구 레벨
			if (heroItem.Item.CsRequiredHeroLevel != null && heroItem.Item.CsRequiredHeroLevel > Config.instance.SelectedPlayCharacter.TotalLevel) {
				// The level label and its value turn color 8 when the item's required level is
				// above the selected character's total level.
				trnfInfo.Find("Item/TextLvl").GetComponent<Text>().color = GetColor32 (8);
				trnfInfo.Find("Item/TextLvl/Text").GetComponent<Text>().color = GetColor32 (8);
			} else {
				// Otherwise both labels use color 1; a null required level also lands here.
				trnfInfo.Find("Item/TextLvl").GetComponent<Text>().color = GetColor32(1);
				trnfInfo.Find("Item/TextLvl/Text").GetComponent<Text>().color = GetColor32(1);
			}

			trnfInfo.Find("Item/TextLvl/Text").GetComponent<Text>().text = string.Format (Config.instance.Dic["A03_TXT_187"], heroItem.Item.CsRequiredHeroLevel.ToString());

			// Item 설명
			trnfInfo.Find("TextDescription").GetComponent<Text>().text = heroItem.Item.Description;

			// Item 판매 가격
			trnfInfo.Find("SellDiv/TextSellPrice/Text").GetComponent<Text>().text = heroItem.Item.SellingPrice.ToString("#,###,##0");

			// The root and its info panel are activated only after every field is filled. The sell
			// price above uses "#,###,##0", which prints 1234567 as 1,234,567 and zero as 0.
			trnfChatItemInfo.gameObject.SetActive(true);
			trnfInfo.gameObject.SetActive(true);

			trnfInfo.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
			trnfInfo.Find("ButtonClose").GetComponent<Button> ().onClick.AddListener (
				() => {
					// Destroying the instantiated root removes the whole popup and leaves the
					// cached prefab untouched.
					Destroy(trnfChatItemInfo.gameObject);
				}
			);
			InsertSoundEvent (trnfInfo.Find("ButtonClose"), 1);
		}
	}

	/// <summary>
	/// Builds a new gear popup for a HeroGear; SendAccountHeroGearInfo calls it for identified
	/// gear. It fills, in order, the item header, requirements, base options, the difference from
	/// the gear equipped in the same slot, rare options, attribute enchant, runes and bless
	/// options, and then wires the close button. optList is cleared before each group because
	/// Dictionary.Add throws on a key that is already present.
	/// </summary>
	public void UpdateRequestGearInfo (HeroGear heroGear)
	{
		if (m_objInfoPopup == null) {
			m_objInfoPopup = Config.instance.LoadBundleAsset<GameObject> ("gui_chat", "PopupInfo");
		}

		Transform trnfChatItemInfo = Instantiate (m_objInfoPopup).transform;

		m_trnfCanvas2	= GameObject.Find("Canvas2").transform;

		trnfChatItemInfo.SetParent (m_trnfCanvas2);

		// Offset reset
		trnfChatItemInfo.GetComponent<RectTransform> ().offsetMin = Vector2.zero;
		trnfChatItemInfo.GetComponent<RectTransform> ().offsetMax = Vector2.zero;
		trnfChatItemInfo.GetComponent<RectTransform> ().anchoredPosition3D = Vector3.zero; 
		trnfChatItemInfo.GetComponent<RectTransform> ().localRotation = Quaternion.identity;
		trnfChatItemInfo.GetComponent<RectTransform> ().localScale = Vector3.one;

		// 받아온 아이템 정보 표시
		Transform 	trnfImage	= trnfChatItemInfo.Find ("ImageEquipmentOptions/Scroll View/Viewport/Content");

		Transform 	trnfData = trnfChatItemInfo.Find ("ImageEquipmentInfo");

		// nCount is reset before each section that uses it, and its meaning changes: for the base
		// options it is the next row number, and for requirements and rare options it counts
		// filled entries.
		int 		nCount = 1;
		Dictionary<Attribute, float> optList = new Dictionary<Attribute, float> ();

		InitGearPopupString (trnfChatItemInfo);

		// Gear Name
		trnfData.Find ("ItemName").GetComponent<Text> ().text = heroGear.ItemName;

		// The frame sprite name pads the grade to two digits with "D2", so grade 3 loads grd_03.
		Transform trnfData2 = trnfData.Find ("Sections/ItemSection");
		// Gear Tier / Grade
		trnfData2.Find ("Item/ImageFrame").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite> ("gui_equipments", "grd_" + heroGear.Grade.ToString ("D2"));
		// Gear Icon
		trnfData2.Find ("Item/ImageEquipment").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite> ("gui_equipments", "eqmt_" + heroGear.GearId);
		// Gear Tier
		SetTierTextColor(trnfData2.Find("Item/TextCount"), heroGear.Tier);

		// The option badge also uses the two-digit grade in its sprite name and is shown only for
		// blessed gear.
		if (GetIsBlessed (heroGear)) {
			// Gear True
			trnfData2.Find ("Item/ImageOption").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite> ("gui_equipments", "opt_" + heroGear.Grade.ToString ("D2"));
			trnfData2.Find ("Item/ImageOption").gameObject.SetActive (true);
		} else {
			trnfData2.Find ("Item/ImageOption").gameObject.SetActive (false);
		}

		trnfData2.Find ("Item/ImageEquipment").gameObject.SetActive (true);
		// The ownership marker follows heroGear.Owned.
		trnfData2.Find ("Item/ImageBelong").gameObject.SetActive (heroGear.Owned);

		// Battle Point
		trnfData2.Find ("TextBattlePower/Text").GetComponent<Text> ().text = heroGear.BattlePoint.ToString ();

		// Gear Grade
		trnfData2.Find ("TextTier").GetComponent<Text> ().text = string.Format (Config.instance.Dic["A03_TXT_051"], heroGear.ItemColor, heroGear.Tier, heroGear.GradeName);

		// Integer division by 100 keeps the hundreds digit of the gear type. Type 105 gives 1 and
		// is shown with the hand and weapon rows, while type 205 gives 2 and hides them.
		if (heroGear.GearType / 100 == 1) {
			// 무기
			trnfData2.Find ("TextHand").GetComponent<Text> ().text = heroGear.TwoHand ? Config.instance.Dic["A03_TXT_206"] : Config.instance.Dic["A03_TXT_205"];
			trnfData2.Find ("TextWeapon").GetComponent<Text> ().text = heroGear.GearTypeName;
			trnfData2.Find ("TextHand").gameObject.SetActive (true);
			trnfData2.Find ("TextWeapon").gameObject.SetActive (true);
			trnfData2.Find ("Image").gameObject.SetActive (true);
		} else {
			trnfData2.Find ("TextHand").gameObject.SetActive (false);
			trnfData2.Find ("TextWeapon").gameObject.SetActive (false);
			trnfData2.Find ("Image").gameObject.SetActive (false);
		}

		// Gear 조건 정보
		trnfData2 = trnfData.Find ("Sections/QualificationSection");
		// A CharacterId of 0, or one equal to the selected character's id, shows the class row in
		// color 1. Any other id shows it in color 8.
		if (heroGear.CharacterId == 0) {
			// 모두 착용 가능
			trnfData2.Find ("TextJob").GetComponent<Text> ().color = GetColor32 (1);
			trnfData2.Find ("TextJob/Text").GetComponent<Text> ().color = GetColor32 (1);
		}
		else if (heroGear.CharacterId == Config.instance.SelectedPlayCharacter.CharacterId) {
			// 캐릭터에 맞게 직업 색상 표시
			trnfData2.Find ("TextJob").GetComponent<Text> ().color = GetColor32 (1);
			trnfData2.Find ("TextJob/Text").GetComponent<Text> ().color = GetColor32 (1);
		} else {
			// 착용 불가능
			trnfData2.Find ("TextJob").GetComponent<Text> ().color = GetColor32 (8);
			trnfData2.Find ("TextJob/Text").GetComponent<Text> ().color = GetColor32 (8);
		}
		trnfData2.Find ("TextJob/Text").GetComponent<Text> ().text = heroGear.CharacterName;

		// 레벨 제한
		if (heroGear.RequiredHeroLevel > Config.instance.SelectedPlayCharacter.TotalLevel) {
			// The level requirement turns color 8 when it is above the selected character's total
			// level.
			trnfData2.Find ("TextLvl").GetComponent<Text> ().color = GetColor32 (8);
			trnfData2.Find ("TextLvl/Text").GetComponent<Text> ().color = GetColor32 (8);
		} else {
			trnfData2.Find ("TextLvl").GetComponent<Text> ().color = GetColor32 (1);
			trnfData2.Find ("TextLvl/Text").GetComponent<Text> ().color = GetColor32 (1);
		}

		trnfData2.Find ("TextLvl/Text").GetComponent<Text> ().text = string.Format (Config.instance.Dic["A03_TXT_187"], heroGear.RequiredHeroLevel);

		// 능력 제한
		nCount = 0;
		// Both requirement slots start hidden. Each requirement above zero fills TextStat1 while
		// nCount is still 0 and TextStat2 after that, in the order strength, agility,
		// intelligence, stamina.
		trnfData2.Find ("TextStat1").gameObject.SetActive (false);
		trnfData2.Find ("TextStat2").gameObject.SetActive (false);

		// 힘 제한
		if (heroGear.RequiredStrength > 0) {
			// This color code is passed into the localized formats. It becomes "FF0000" when the
			// selected character's own stat is below the requirement.
			string sAttrColor = "FFFFFF";

			if (heroGear.RequiredStrength > Config.instance.SelectedPlayCharacter.CharacterStrength) {
				sAttrColor = "FF0000";
			}

			if (nCount == 0) {
				trnfData2.Find ("TextStat1").GetComponent<Text> ().text = string.Format (Config.instance.Dic["A03_TXT_278"], sAttrColor, Config.instance.GetAttrName(1));
				trnfData2.Find ("TextStat1/Text").GetComponent<Text> ().text = string.Format (Config.instance.Dic["A03_TXT_211"], sAttrColor, heroGear.RequiredStrength);
				trnfData2.Find ("TextStat1").gameObject.SetActive (true);
			} else {
				trnfData2.Find ("TextStat2").GetComponent<Text> ().text = string.Format (Config.instance.Dic["A03_TXT_278"], sAttrColor, Config.instance.GetAttrName(1));
				trnfData2.Find ("TextStat2/Text").GetComponent<Text> ().text = string.Format (Config.instance.Dic["A03_TXT_211"], sAttrColor, heroGear.RequiredStrength);
				trnfData2.Find ("TextStat2").gameObject.SetActive (true);
			}

			nCount++;
		}

		// 민첩 제한
		if (heroGear.RequiredAgility > 0) {
			string sAttrColor = "FFFFFF";

			if (heroGear.RequiredAgility > Config.instance.SelectedPlayCharacter.CharacterAgility) {
				sAttrColor = "FF0000";
			}

			if (nCount == 0) {
				trnfData2.Find ("TextStat1").GetComponent<Text> ().text = string.Format (Config.instance.Dic["A03_TXT_278"], sAttrColor, Config.instance.GetAttrName(2));
				trnfData2.Find ("TextStat1/Text").GetComponent<Text> ().text = string.Format (Config.instance.Dic["A03_TXT_211"], sAttrColor, heroGear.RequiredAgility);
				trnfData2.Find ("TextStat1").gameObject.SetActive (true);
			} else {
				trnfData2.Find ("TextStat2").GetComponent<Text> ().text = string.Format (Config.instance.Dic["A03_TXT_278"], sAttrColor, Config.instance.GetAttrName(2));
				trnfData2.Find ("TextStat2/Text").GetComponent<Text> ().text = string.Format (Config.instance.Dic["A03_TXT_211"], sAttrColor, heroGear.RequiredAgility);
				trnfData2.Find ("TextStat2").gameObject.SetActive (true);
			}

			nCount++;
		}

		// 지능 제한
		if (heroGear.RequiredIntelligence > 0) {
			string sAttrColor = "FFFFFF";

			if (heroGear.RequiredIntelligence > Config.instance.SelectedPlayCharacter.CharacterIntelligence) {
				sAttrColor = "FF0000";
			}

			if (nCount == 0) {
				trnfData2.Find ("TextStat1").GetComponent<Text> ().text = string.Format (Config.instance.Dic["A03_TXT_278"], sAttrColor, Config.instance.GetAttrName(3));
				trnfData2.Find ("TextStat1/Text").GetComponent<Text> ().text = string.Format (Config.instance.Dic["A03_TXT_211"], sAttrColor, heroGear.RequiredIntelligence);
				trnfData2.Find ("TextStat1").gameObject.SetActive (true);
			} else {
				trnfData2.Find ("TextStat2").GetComponent<Text> ().text = string.Format (Config.instance.Dic["A03_TXT_278"], sAttrColor, Config.instance.GetAttrName(3));
				trnfData2.Find ("TextStat2/Text").GetComponent<Text> ().text = string.Format (Config.instance.Dic["A03_TXT_211"], sAttrColor, heroGear.RequiredIntelligence);
				trnfData2.Find ("TextStat2").gameObject.SetActive (true);
			}

			nCount++;
		}

		// 체력 제한
		if (heroGear.RequiredStamina > 0) {
			string sAttrColor = "FFFFFF";

			if (heroGear.RequiredStamina > Config.instance.SelectedPlayCharacter.CharacterStamina) {
				sAttrColor = "FF0000";
			}

			if (nCount == 0) {
				trnfData2.Find ("TextStat1").GetComponent<Text> ().text = string.Format (Config.instance.Dic["A03_TXT_278"], sAttrColor, Config.instance.GetAttrName(4));
				trnfData2.Find ("TextStat1/Text").GetComponent<Text> ().text = string.Format (Config.instance.Dic["A03_TXT_211"], sAttrColor, heroGear.RequiredStamina);
				trnfData2.Find ("TextStat1").gameObject.SetActive (true);
			} else {
				trnfData2.Find ("TextStat2").GetComponent<Text> ().text = string.Format (Config.instance.Dic["A03_TXT_278"], sAttrColor, Config.instance.GetAttrName(4));
				trnfData2.Find ("TextStat2/Text").GetComponent<Text> ().text = string.Format (Config.instance.Dic["A03_TXT_211"], sAttrColor, heroGear.RequiredStamina);
				trnfData2.Find ("TextStat2").gameObject.SetActive (true);
			}
		}

		trnfData2 = trnfData.Find ("Sections/OptionSection");

		// 장비 옵션
		nCount = 1;
		// The base list holds twenty-one attributes, and only the positive values are shown.
		optList.Clear();
		optList.Add (Attribute.Strength, heroGear.Strength);
		optList.Add (Attribute.Agility, heroGear.Agility);
		optList.Add (Attribute.Intelligence, heroGear.Intelligence);
		optList.Add (Attribute.Stamina, heroGear.Stamina);
		optList.Add (Attribute.MaxHp, heroGear.MaxHp);
		optList.Add (Attribute.MaxMp, heroGear.MaxMp);
		optList.Add (Attribute.PhysicalOffense, heroGear.PhysicalOffense);
		optList.Add (Attribute.MagicalOffense, heroGear.MagicalOffense);
		optList.Add (Attribute.PhysicalDefense, heroGear.PhysicalDefense);
		optList.Add (Attribute.MagicalDefense, heroGear.MagicalDefense);
		optList.Add (Attribute.Accuracy, heroGear.Accuracy);
		optList.Add (Attribute.Dodge, heroGear.Dodge);
		optList.Add (Attribute.Critical, heroGear.Critical);
		optList.Add (Attribute.Block, heroGear.Block);
		optList.Add (Attribute.AttackSpeed, heroGear.AttackSpeed);
		optList.Add (Attribute.MoveSpeed, heroGear.MoveSpeed);
		optList.Add (Attribute.PhysicalOffenseAmp, heroGear.PhysicalOffenseAmp);
		optList.Add (Attribute.MagicalOffenseAmp, heroGear.MagicalOffenseAmp);
		optList.Add (Attribute.PhysicalDefenseAmp, heroGear.PhysicalDefenseAmp);
		optList.Add (Attribute.MagicalDefenseAmp, heroGear.MagicalDefenseAmp);
		optList.Add (Attribute.HpAmp, heroGear.HpAmp);

		// Hides rows TextOpt1 to TextOpt3. Positive options then fill them in dictionary
		// enumeration order, and the loop stops once three rows are shown.
		for (int i = 1; i < 4; i++) {
			trnfData2.Find ("TextOpt" + i).gameObject.SetActive(false);
		}

		// Example: if only Strength 5 and Accuracy 2 are positive, they fill TextOpt1 and
		// TextOpt2, and TextOpt3 stays hidden.
		foreach (KeyValuePair<Attribute, float> pair in optList) {
			if (pair.Value > 0) {
				AssembleInfoOpt (trnfData2.Find ("TextOpt" + nCount), (int)pair.Key, pair.Value);
				trnfData2.Find ("TextOpt" + nCount).gameObject.SetActive(true);
				nCount++;

				if (nCount >= 4)
					break;
			}
		}
			
		// 분해 패널
		trnfData2 = trnfData.Find ("Sections/DisassembleSection");

		// The disassemble count uses the same grouping format as prices, so 12000 shows as 12,000.
		trnfData2.Find ("TextDisassemble/Text").GetComponent<Text> ().text = heroGear.MagicPowderCount.ToString ("#,###,##0");

		// 변화량을 계산하기 위해서 장착되어 있는 장비 획득
		HeroGear heroGearSlot = null;
		// Finds the selected character's equipped entry whose slot id matches the gear's
		// EquippedSlotId. The search runs twice, once to test for a match and once to read the
		// gear.
		if (Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find((EquippedHeroGear gear) => {return gear.SlotId == heroGear.EquippedSlotId;}) != null) {
			heroGearSlot = Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find((EquippedHeroGear gear) => {return gear.SlotId == heroGear.EquippedSlotId;}).HeroGear;
		}

		// 장착된 장비와 비교
		if (heroGearSlot != null) {
			optList.Clear();
			optList.Add (Attribute.Strength, heroGear.TotalStrength - heroGearSlot.TotalStrength);
			optList.Add (Attribute.Agility, heroGear.TotalAgility - heroGearSlot.TotalAgility);
			optList.Add (Attribute.Intelligence, heroGear.TotalIntelligence - heroGearSlot.TotalIntelligence);
			optList.Add (Attribute.Stamina, heroGear.TotalStamina - heroGearSlot.TotalStamina);
			optList.Add (Attribute.MaxHp, heroGear.TotalMaxHp - heroGearSlot.TotalMaxHp);
			optList.Add (Attribute.MaxMp, heroGear.TotalMaxMp - heroGearSlot.TotalMaxMp);
			optList.Add (Attribute.PhysicalOffense, heroGear.TotalPhysicalOffense - heroGearSlot.TotalPhysicalOffense);
			optList.Add (Attribute.MagicalOffense, heroGear.TotalMagicalOffense - heroGearSlot.TotalMagicalOffense);
			optList.Add (Attribute.PhysicalDefense, heroGear.TotalPhysicalDefense - heroGearSlot.TotalPhysicalDefense);
			optList.Add (Attribute.MagicalDefense, heroGear.TotalMagicalDefense - heroGearSlot.TotalMagicalDefense);
			optList.Add (Attribute.Accuracy, heroGear.TotalAccuracy - heroGearSlot.TotalAccuracy);
			optList.Add (Attribute.Dodge, heroGear.TotalDodge - heroGearSlot.TotalDodge);
			optList.Add (Attribute.Critical, heroGear.TotalCritical - heroGearSlot.TotalCritical);
			optList.Add (Attribute.Block, heroGear.TotalBlock - heroGearSlot.TotalBlock);
			optList.Add (Attribute.AttackSpeed, heroGear.TotalAttackSpeed - heroGearSlot.TotalAttackSpeed);
			optList.Add (Attribute.MoveSpeed, heroGear.TotalMoveSpeed - heroGearSlot.TotalMoveSpeed);
			optList.Add (Attribute.PhysicalOffenseAmp, (heroGear.TotalPhysicalOffenseAmp - heroGearSlot.TotalPhysicalOffenseAmp) * 10000);
			optList.Add (Attribute.MagicalOffenseAmp, (heroGear.TotalMagicalOffenseAmp - heroGearSlot.TotalMagicalOffenseAmp) * 10000);
			optList.Add (Attribute.HpAmp, (heroGear.TotalHpAmp - heroGearSlot.TotalHpAmp) * 10000);
			optList.Add (Attribute.MpAmp, (heroGear.TotalMpAmp - heroGearSlot.TotalMpAmp) * 10000);
			optList.Add (Attribute.HpPerSecond, heroGear.TotalHpPerSecond - heroGearSlot.TotalHpPerSecond);
			optList.Add (Attribute.MpPerSecond, heroGear.TotalMpPerSecond - heroGearSlot.TotalMpPerSecond);
			optList.Add (Attribute.HpPerHit, heroGear.TotalHpPerHit - heroGearSlot.TotalHpPerHit);
			optList.Add (Attribute.MpPerHit, heroGear.TotalMpPerHit - heroGearSlot.TotalMpPerHit);
			optList.Add (Attribute.AddDamage, heroGear.TotalAddDamage - heroGearSlot.TotalAddDamage);
			optList.Add (Attribute.DamageReduction, heroGear.TotalDamageReduction - heroGearSlot.TotalDamageReduction);
			optList.Add (Attribute.DamageReflex, heroGear.TotalOptDamageReflex - heroGearSlot.TotalOptDamageReflex);
			optList.Add (Attribute.AllStat, heroGear.TotalAllStat - heroGearSlot.TotalAllStat);

			foreach (KeyValuePair<Attribute, float> pair in optList) {
				if (pair.Value > 0) {
					CreateInfoOpt (trnfImage.Find ("TextOptionChange"), (int)pair.Key, pair.Value, 6);
				} else if (pair.Value < 0) {
					CreateInfoOpt (trnfImage.Find ("TextOptionChange"), (int)pair.Key, pair.Value, 8);
				}
			}

			trnfImage.Find("TextOptionChange").gameObject.SetActive (true);
			trnfImage.Find("ImageSplit1").gameObject.SetActive (true);
		} else {
			trnfImage.Find("TextOptionChange").gameObject.SetActive (false);
			trnfImage.Find("ImageSplit1").gameObject.SetActive (false);
		}

		// Rare options are read only for grades above 1. For grade 1 or lower, the "none" row is
		// shown directly.
		if (heroGear.Grade > 1) {
			// 장비 Rare 옵션
			nCount = 0;
			optList.Clear();
			optList.Add (Attribute.Strength, heroGear.OptStrength);
			optList.Add (Attribute.Agility, heroGear.OptAgility);
			optList.Add (Attribute.Intelligence, heroGear.OptIntelligence);
			optList.Add (Attribute.Stamina, heroGear.OptStamina);
			optList.Add (Attribute.MaxHp, heroGear.OptMaxHp);
			optList.Add (Attribute.MaxMp, heroGear.OptMaxMp);
			optList.Add (Attribute.PhysicalOffense, heroGear.OptPhysicalOffense);
			optList.Add (Attribute.MagicalOffense, heroGear.OptMagicalOffense);
			optList.Add (Attribute.PhysicalDefense, heroGear.OptPhysicalDefense);
			optList.Add (Attribute.MagicalDefense, heroGear.OptMagicalDefense);
			optList.Add (Attribute.Accuracy, heroGear.OptAccuracy);
			optList.Add (Attribute.Dodge, heroGear.OptDodge);
			optList.Add (Attribute.Critical, heroGear.OptCritical);
			optList.Add (Attribute.Block, heroGear.OptBlock);
			optList.Add (Attribute.AttackSpeed, heroGear.OptAttackSpeed);
			optList.Add (Attribute.MoveSpeed, heroGear.OptMoveSpeed);
			optList.Add (Attribute.PhysicalOffenseAmp, heroGear.OptPhysicalOffenseAmp);
			optList.Add (Attribute.MagicalOffenseAmp, heroGear.OptMagicalOffenseAmp);
			optList.Add (Attribute.HpAmp, heroGear.OptHpAmp);
			optList.Add (Attribute.MpAmp, heroGear.OptMpAmp);
			optList.Add (Attribute.HpPerSecond, heroGear.OptHpPerSecond);
			optList.Add (Attribute.MpPerSecond, heroGear.OptMpPerSecond);
			optList.Add (Attribute.HpPerHit, heroGear.OptHpPerHit);
			optList.Add (Attribute.MpPerHit, heroGear.OptMpPerHit);
			optList.Add (Attribute.AddDamage, heroGear.OptAddDamage);
			optList.Add (Attribute.DamageReduction, heroGear.OptDamageReduction);
			optList.Add (Attribute.DamageReflex, heroGear.OptDamageReflex);
			optList.Add (Attribute.AllStat, heroGear.OptAllStat);

			foreach (KeyValuePair<Attribute, float> pair in optList) {
				if (pair.Value > 0) {
					CreateInfoOpt (trnfImage.Find ("TextOptionRare"), (int)pair.Key, pair.Value);
					nCount++;
				}
			}

			// TextNo is shown when no rare option value is positive.
			if (nCount > 0) {
				trnfImage.Find ("TextOptionRare/TextNo").gameObject.SetActive (false);
			} else {
				trnfImage.Find ("TextOptionRare/TextNo").gameObject.SetActive (true);
			}
		} else {
			trnfImage.Find ("TextOptionRare/TextNo").gameObject.SetActive (true);
		}

		Transform trnfAttribute = trnfImage.Find ("TextOptionAttr");

		// 속성 수치인용구
		if (heroGear.attrEnchantEnabled) {
			// The grade record for the gear's grade supplies the maximum attribute enchant level,
			// which is printed next to the current level.
			int nMaxEnchantLevel = Config.instance.GradeList.Find ((Grade a) => {
				return a.GradeId == heroGear.Grade;
			}).MaxGearAttrEnchantLevel;

			trnfAttribute.GetComponent<Text> ().text = string.Format (Config.instance.Dic["A03_TXT_138"], heroGear.AttrEnchantLevel, nMaxEnchantLevel);
			trnfAttribute.gameObject.SetActive (true);

			trnfImage.Find ("ImageSplit2").gameObject.SetActive (true);

			// At enchant level 0, the TextNo row is shown and both attribute rows are hidden.
			if (heroGear.AttrEnchantLevel == 0) {
				// 강화 되지 않은 수치 인용구
				trnfAttribute.Find ("TextNo").gameObject.SetActive (true);

				for (int i = 0; i < 2; i++) {
					trnfAttribute.Find ("TextAttr" + i).gameObject.SetActive (false);
				}
			} else {
				// 강화 된 수치 인용구
				trnfAttribute.Find ("TextNo").gameObject.SetActive (false);

				List<GearAttrEnchantLevelAttr> gearLevelAttrList = heroGear.GetGearAttrEnchantLevelAttrList ();

				// At most two enchant attributes are shown, in TextAttr0 and TextAttr1. Further
				// list entries are ignored, and a slot with no entry is hidden.
				for (int i = 0; i < 2; i++) {
					if (i < gearLevelAttrList.Count) {
						Transform trnfText = trnfAttribute.Find ("TextAttr" + i);
						trnfText.gameObject.SetActive (true);
						trnfText.GetComponent<Text> ().text = Config.instance.GetAttrName(gearLevelAttrList [i].AttrId);
						// The element icon name uses the gear type's enchant material item id
						// modulo 100, so an id of 40312 loads elem_12.
						trnfText.Find ("Image").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite> ("gui_equipments", "elem_" + Config.instance.GearTypeList.Find ((GearType a) => {
							return a.GearTypeId == heroGear.GearType;
						}).AttrEnchantMaterialItemId % 100);
						trnfText.Find ("Text").GetComponent<Text> ().text = string.Format (Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue (gearLevelAttrList [i].AttrId, gearLevelAttrList [i].Value));
					} else {
						trnfAttribute.Find ("TextAttr" + i).gameObject.SetActive (false);
					}
				}
			}
		} else {
			// 수치 인용구 비활성화
			trnfAttribute.gameObject.SetActive (false);
			trnfImage.Find ("ImageSplit2").gameObject.SetActive (false);
		}

		Transform trnfRune = trnfImage.Find ("TextOptionPiercing");

		// 보석 장착
		Grade gearGrade = Config.instance.GradeList.Find ((Grade a) => {
			return a.GradeId == heroGear.Grade;
		});
		// Runes are shown only when both the gear and its grade enable rune enchant.
		if (heroGear.RuneEnchantEnabled && gearGrade.RuneEnchantEnabled) {
			trnfRune.gameObject.SetActive (true);

			trnfImage.Find ("ImageSplit3").gameObject.SetActive (true);

			// 보석 이름 출력
			trnfRune.GetComponent<Text> ().text = Config.instance.Dic["A03_TXT_401"];
			List<GearTypeRune> listRune = Config.instance.GearTypeRuneList.FindAll ((GearTypeRune a) => {return a.GearType == heroGear.GearType;});

			// 보석 수치 인용구
			trnfImage.Find ("ImageSplit3").gameObject.SetActive (true);
			trnfRune.gameObject.SetActive (true);
			// There is one row, TextP0, TextP1 and so on, for each rune defined for this gear
			// type. The prefab needs at least as many rows as the longest such list.
			for (int i = 0; i < listRune.Count; i++) {
				Transform trnfLevel = trnfRune.Find ("TextP" + i);
				trnfLevel.gameObject.SetActive (true);

				HeroGearRune heroGearRune = heroGear.HeroGearRuneList.Find ((HeroGearRune a) => {return a.RuneId == listRune[i].RuneId;});

				// When the gear holds this rune, the row shows the gear's own attribute and value.
				// Otherwise the attribute comes from the rune definition and the value reads 0.
				if (heroGearRune != null) {
					// 수치 인용구 출력
					trnfLevel.GetComponent<Text> ().text = Config.instance.GetAttrName(heroGearRune.AttrId);

					GearRune gearRune = Config.instance.GearRuneList.Find ((GearRune a) => {return a.RuneId == heroGearRune.RuneId;});

					trnfLevel.Find ("Image").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite> ("gui_equipments","socket_" + gearRune.MaterialItemId % 100);
					trnfLevel.Find ("Text").GetComponent<Text> ().text = Config.instance.FormatAttributeValue (heroGearRune.AttrId, heroGearRune.Value);

					// 최대 옵션 수치 출력
					GearRuneEnchantSetting gearRuneESetting = Config.instance.GearRuneEnchantSettingList.Find ((GearRuneEnchantSetting a) => {
						return a.GearId == heroGear.GearId && a.Grade == heroGear.Grade && a.RuneId == heroGearRune.RuneId;
					});

					if (gearRuneESetting != null) {
						trnfLevel.Find ("TextMax").GetComponent<Text> ().text = string.Format (Config.instance.Dic["A03_TXT_398"], Config.instance.FormatAttributeValue (heroGearRune.AttrId, gearRuneESetting.MaxValue));
						// If the maximum is 0 or less, the formatted maximum is replaced by the
						// fallback string. The same fallback is used when no matching setting
						// exists.
						if (gearRuneESetting.MaxValue <= 0) {
							// 최대값 자체가 0임 == 옵션을 제대로 읽어오지 못했음. 따라서 안내값을 출력
							trnfLevel.Find ("TextMax").GetComponent<Text> ().text = Config.instance.Dic["A05_TXT_236"];
						}
					} else {
						// xml에 리스트 자체가 존재하지 않음. 따라서 안내값을 출력
						trnfLevel.Find ("TextMax").GetComponent<Text> ().text = Config.instance.Dic["A05_TXT_236"];
					}
				} else {
					// 수치 인용구 출력
					GearRune gearRune = Config.instance.GearRuneList.Find ((GearRune a) => {return a.RuneId == listRune[i].RuneId;});
					trnfLevel.GetComponent<Text> ().text = Config.instance.GetAttrName(gearRune.AttrId);

					trnfLevel.Find ("Image").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite> ("gui_equipments", "socket_" + gearRune.MaterialItemId % 100);
					trnfLevel.Find ("Text").GetComponent<Text> ().text = "0";

					// 최대 옵션 수치 출력
					GearRuneEnchantSetting gearRuneESetting = Config.instance.GearRuneEnchantSettingList.Find ((GearRuneEnchantSetting a) => {
						return a.GearId == heroGear.GearId && a.Grade == heroGear.Grade && a.RuneId == listRune[i].RuneId;
					});

					if (gearRuneESetting != null) {
						trnfLevel.Find ("TextMax").GetComponent<Text> ().text = string.Format (Config.instance.Dic["A03_TXT_398"], Config.instance.FormatAttributeValue (gearRune.AttrId, gearRuneESetting.MaxValue));

						if (gearRuneESetting.MaxValue <= 0) {
							// 최대값 자체가 0임 == 옵션을 제대로 읽어오지 못했음. 따라서 안내값을 출력
							trnfLevel.Find ("TextMax").GetComponent<Text> ().text = Config.instance.Dic["A05_TXT_236"];
						}
					} else {
						// xml에 리스트 자체가 존재하지 않음. 따라서 안내값을 출력
						trnfLevel.Find ("TextMax").GetComponent<Text> ().text = Config.instance.Dic["A05_TXT_236"];
					}
				}
			}
		} else {
			trnfRune.gameObject.SetActive (false);
			trnfImage.Find ("ImageSplit3").gameObject.SetActive (false);
		}

		// 축복 옵션
		optList.Clear();
		// Bless options cover five attributes, each cast from its stored type to float.
		optList.Add (Attribute.Strength, (float)heroGear.BlessStrength);
		optList.Add (Attribute.Agility, (float)heroGear.BlessAgility);
		optList.Add (Attribute.Intelligence, (float)heroGear.BlessIntelligence);
		optList.Add (Attribute.Stamina, (float)heroGear.BlessStamina);
		optList.Add (Attribute.Critical, (float)heroGear.BlessCritical);

		if (GetIsBlessed (heroGear)) {
			foreach (KeyValuePair<Attribute, float> pair in optList) {
				if (pair.Value > 0) {
					// Each positive bless value writes into the same TextBless row, so the row
					// ends up showing the last positive entry enumerated.
					AssembleInfoOpt (trnfImage.Find("TextOptionBless/TextBless"), (int)pair.Key, pair.Value);

				}
			}

			trnfImage.Find("TextOptionBless").gameObject.SetActive (true);
			trnfImage.Find("ImageSplit4").gameObject.SetActive (true);
		} else {
			trnfImage.Find("TextOptionBless").gameObject.SetActive (false);
			trnfImage.Find("ImageSplit4").gameObject.SetActive (false);
		}

		// The popup and its two panels are activated only after every section is filled.
		trnfChatItemInfo.gameObject.SetActive(true);
		trnfChatItemInfo.Find("ImageEquipmentOptions").gameObject.SetActive (true);
		trnfChatItemInfo.Find("ImageEquipmentInfo").gameObject.SetActive (true);

		trnfData.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
		trnfData.Find("ButtonClose").GetComponent<Button> ().onClick.AddListener (
			() => {
				Destroy(trnfChatItemInfo.gameObject);
			}
		);
		InsertSoundEvent (trnfData.Find("ButtonClose"), 1);
	}

	/// <summary>
	/// Fills an existing option row with the attribute name and the value, passed through a
	/// localized format. The value is made absolute, so no sign appears.
	/// </summary>
	private void AssembleInfoOpt (Transform trnfOpt, int nAttributeId, float nOptValue)
	{
		trnfOpt.GetComponent<Text> ().text = Config.instance.GetAttrName(nAttributeId);

		trnfOpt.Find ("Text").GetComponent<Text> ().text = string.Format (Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue (nAttributeId, Mathf.Abs (nOptValue)));

	}

	/// <summary>
	/// This overload wraps the name in a color tag and chooses the format by sign: A03_TXT_209 for
	/// positive values and A03_TXT_210 for negative values, each given the hex color. A zero value
	/// leaves the value text as it was.
	/// </summary>
	private void AssembleInfoOpt (Transform trnfOpt, int nAttributeId, float nOptValue, int nColor)
	{
		trnfOpt.GetComponent<Text> ().text = CoverColorToString(nColor, Config.instance.GetAttrName(nAttributeId));

		if (nOptValue > 0) {
			trnfOpt.Find ("Text").GetComponent<Text> ().text = string.Format (Config.instance.Dic["A03_TXT_209"], GetHexColor (nColor), Config.instance.FormatAttributeValue (nAttributeId, Mathf.Abs (nOptValue)));
		} else if (nOptValue < 0) {
			trnfOpt.Find ("Text").GetComponent<Text> ().text = string.Format (Config.instance.Dic["A03_TXT_210"], GetHexColor (nColor), Config.instance.FormatAttributeValue (nAttributeId, Mathf.Abs (nOptValue)));
		}
	}

	/// <summary>
	/// Clones the option row template under trnfParent, names it TextOpt plus the attribute id,
	/// resets its placement and fills it the same way the uncolored AssembleInfoOpt does. Every
	/// call adds another row.
	/// </summary>
	private void CreateInfoOpt (Transform trnfParent, int nAttributeId, float nOptValue)
	{
		Transform trnfOpt = Instantiate (m_trnfTextOpt, trnfParent.position, Quaternion.identity) as Transform;
		RectTransform rtTemp = trnfOpt.GetComponent<RectTransform> ();
		rtTemp.SetParent (trnfParent);
		rtTemp.name = "TextOpt" + nAttributeId;
		rtTemp.anchoredPosition3D = new Vector3 (0, 0, 0);
		rtTemp.offsetMax = new Vector2 (0, 1);
		rtTemp.offsetMin = new Vector2 (0, 1);
		rtTemp.localScale = new Vector3 (1, 1, 1);
		rtTemp.localEulerAngles = new Vector3 (0, 0, 0);

		trnfOpt.GetComponent<Text> ().text = Config.instance.GetAttrName(nAttributeId);
		trnfOpt.Find ("Text").GetComponent<Text> ().text = string.Format (Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue (nAttributeId, Mathf.Abs (nOptValue)));
	}

	/// <summary>
	/// The comparison rows use this colored version. The sign chooses the format string in the same
	/// way as the colored AssembleInfoOpt.
	/// </summary>
	private void CreateInfoOpt (Transform trnfParent, int nAttributeId, float nOptValue, int nColor)
	{
		Transform trnfOpt = Instantiate (m_trnfTextOpt, trnfParent.position, Quaternion.identity) as Transform;
		RectTransform rtTemp = trnfOpt.GetComponent<RectTransform> ();
		rtTemp.SetParent (trnfParent);
		rtTemp.name = "TextOpt" + nAttributeId;
		rtTemp.anchoredPosition3D = new Vector3 (0, 0, 0);
		rtTemp.offsetMax = new Vector2 (0, 1);
		rtTemp.offsetMin = new Vector2 (0, 1);
		rtTemp.localScale = new Vector3 (1, 1, 1);
		rtTemp.localEulerAngles = new Vector3 (0, 0, 0);

		trnfOpt.GetComponent<Text> ().text = CoverColorToString(nColor, Config.instance.GetAttrName(nAttributeId));

		if (nOptValue > 0) {
			trnfOpt.Find ("Text").GetComponent<Text> ().text = string.Format (Config.instance.Dic["A03_TXT_209"], GetHexColor (nColor), Config.instance.FormatAttributeValue (nAttributeId, Mathf.Abs (nOptValue)));
		} else if (nOptValue < 0) {
			trnfOpt.Find ("Text").GetComponent<Text> ().text = string.Format (Config.instance.Dic["A03_TXT_210"], GetHexColor (nColor), Config.instance.FormatAttributeValue (nAttributeId, Mathf.Abs (nOptValue)));
		}
	}

	// 미확인 팝업 띄우기
	private void CreateUndefinedPopup ()
	{
		// The flag prevents a second popup while one is open. The prefab is loaded from the bundle
		// each time a popup is created and is not cached.
		if (m_bCreateUndefinedPopup) {
			return;
		}

		// The instance is named PopupUndefined so that InitUndefinedPopupString,
		// OpenUndefinedPopup and CloseUndefinedPopup can find it by path under Canvas2.
		RectTransform rtPopup = Instantiate (Config.instance.LoadBundleAsset<GameObject> ("gui_chat", "PopupUndefined")).GetComponent<RectTransform> ();

		m_trnfCanvas2	= GameObject.Find("Canvas2").transform;
		rtPopup.SetParent (m_trnfCanvas2);
		rtPopup.name = "PopupUndefined";
		rtPopup.anchoredPosition3D = Vector3.zero;
		rtPopup.localScale = Vector3.one;
		rtPopup.offsetMin = Vector3.zero;
		rtPopup.offsetMax = Vector3.zero;

		m_bCreateUndefinedPopup = true;
	}

	/// <summary>
	/// Relies on CreateUndefinedPopup having run first, because it reads m_trnfCanvas2 and finds
	/// the popup by its name.
	/// </summary>
	private void InitUndefinedPopupString ()
	{
		Transform trnfInfo = m_trnfCanvas2.Find ("PopupUndefined/PopupBackground");
		trnfInfo.Find ("ItemSection/TextBattlePower").GetComponent<Text> ().text = Config.instance.Dic["A03_TXT_181"];
		trnfInfo.Find ("ItemSection/TextBattlePower/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_182"];
		trnfInfo.Find("TextDescription").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_184"];
	}

	// 미확인 정보 화면 채우기
	public void OpenUndefinedPopup (HeroGear heroGear)
	{
		// Reuses an open popup instead of creating another, and in both cases refills its texts
		// for the given gear. Creation has to come before the string setup, which finds the popup
		// by path.
		CreateUndefinedPopup ();

		InitUndefinedPopupString ();

		Transform trnfInfo = m_trnfCanvas2.Find ("PopupUndefined/PopupBackground");

		// Title
		trnfInfo.Find ("TextName").GetComponent<Text> ().text = string.Format (Config.instance.Dic["A03_TXT_273"], heroGear.ItemName);

		// Item 칸
		Transform trnfItemSection = trnfInfo.Find ("ItemSection");

		// Item 세팅
		trnfItemSection.Find ("Item/ImageEquipment").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite> ("gui_equipments", "eqmt_" + heroGear.GearId);
		trnfItemSection.Find ("Item/ImageEquipment").gameObject.SetActive (true);
		// The ownership marker is shown only for owned gear.
		if (heroGear.Owned) {
			trnfItemSection.Find ("Item/ImageBelong").gameObject.SetActive (true);
		} else {
			trnfItemSection.Find ("Item/ImageBelong").gameObject.SetActive (false);
		}

		// Gear Grade
		trnfItemSection.Find ("TextTier").GetComponent<Text> ().text = string.Format (Config.instance.Dic["A03_TXT_183"], heroGear.Tier);
		// Uses the same hundreds-digit weapon test as the full gear popup.
		if (heroGear.GearType / 100 == 1) {
			// 무기
			trnfItemSection.Find ("TextHand").GetComponent<Text> ().text = heroGear.TwoHand ? Config.instance.Dic["A03_TXT_206"] : Config.instance.Dic["A03_TXT_205"];
			trnfItemSection.Find ("TextWeapon").GetComponent<Text> ().text = heroGear.GearTypeName;
			trnfItemSection.Find ("TextHand").gameObject.SetActive (true);
			trnfItemSection.Find ("TextWeapon").gameObject.SetActive (true);
			trnfItemSection.Find ("Image").gameObject.SetActive (true);
		} else {
			trnfItemSection.Find ("TextHand").gameObject.SetActive (false);
			trnfItemSection.Find ("TextWeapon").gameObject.SetActive (false);
			trnfItemSection.Find ("Image").gameObject.SetActive (false);
		}

		// X 버튼
		trnfInfo.Find ("ButtonClose").GetComponent<Button> ().onClick.RemoveAllListeners ();
		trnfInfo.Find ("ButtonClose").GetComponent<Button> ().onClick.AddListener (
			() => {
				CloseUndefinedPopup ();
			}
		);
		InsertSoundEvent (trnfInfo.Find ("ButtonClose"), 1);

		// The parent of PopupBackground is the popup root, which is activated after all fields are
		// filled.
		trnfInfo.parent.gameObject.SetActive (true);
	}

	/// <summary>
	/// Destroys the popup found by name and clears the flag, so the next OpenUndefinedPopup creates
	/// a fresh popup.
	/// </summary>
	private void CloseUndefinedPopup ()
	{
		Transform trnfPopup = m_trnfCanvas2.Find ("PopupUndefined");

		Destroy (trnfPopup.gameObject);

		m_bCreateUndefinedPopup = false;
	}

	/// <summary>
	/// Takes the first "#" followed by word characters from the string; for example,
	/// "&lt;color=#74E521FF&gt;[A]&lt;/color&gt;" yields "#74E521FF". It maps that code through the
	/// same codes CoverColorToString writes. The comparison is case-sensitive, and an unlisted code
	/// returns the default Color32, with every channel including alpha at 0.
	/// </summary>
	private Color32 HexColorToColor32 (string sHexColor)
	{
		Color32 color32 = new Color32 ();

		string sTemp = "#\\w+";

		Match matTemp = Regex.Match (sHexColor, sTemp);

		switch (matTemp.Value) {
		case "#FFFFFFFF":
			color32 = new Color32 (255, 255, 255, 255);
			break;
		case "#DBA771FF":
			color32 = new Color32 (219, 167, 113, 255);
			break;
		case "#FFD52CFF":
			color32 = new Color32 (255, 213, 44, 255);
			break;
		case "#74E521FF":
			color32 = new Color32 (116, 229, 33, 255);
			break;
		case "#FC29FFFF":
			color32 = new Color32 (252, 41, 255, 255);
			break;
		case "#FF0000FF":
			color32 = new Color32 (255, 0, 0, 255);
			break;
		case "#10D5FFFF":
			color32 = new Color32 (16, 213, 255, 255);
			break;
		case "#FF7200FF":
			color32 = new Color32 (255, 114, 0, 255);
			break;
		case "#FF64B8FF":
			color32 = new Color32 (255, 100, 184, 255);
			break;
		}

		return color32;
	}

	// 색상 메모 (1:하양, 4:노랑, 5:핑크, 6:연두, 7:보라(시스템 알림), 8:빨강, 9:파랑, 10:주황, 17:핑크(외침), 18:하늘(거래))
	private Color32 GetColor32 (int nColorType)
	{
		// Types without a case here, such as 2 or 3, keep this initial value.
		Color32 color32 = new Color32 (255, 255, 255, 255);

		switch (nColorType) {
		case 1 :
			// 일반
			color32 = new Color32 (255, 255, 255, 255);
			break;

		case 4 :
			// 37					아이템 이름
			color32 = new Color32 (219, 167, 113, 255);
			break;

		case 5 :
			// A05, A06			재련인용구, 귓속말띄움
			color32 = new Color32 (255, 213, 44, 255);
			break;

		case 6 :
			// A03, A09			아이템 문구, 외침 UI
			color32 = new Color32 (116, 229, 33, 255);
			break;

		case 7 :
			// System 알림			게임 진행도 안내
			color32 = new Color32 (252, 41, 255, 255);
			break;

		case 8 :
			// 장비조건 제한, 장비품령 제한	유저 제재
			color32 = new Color32 (255, 0, 0, 255);
			break;

		case 9 :
			color32 = new Color32 (16, 213, 255, 255);
			break;

		case 10 :
			color32 = new Color32 (255, 114, 0, 255);
			break;

		case 17 :
			// A03 외침채팅			전체 알림
			color32 = new Color32 (255, 100, 184, 255);
			break;

		case 18 :
			// A03 거래채팅
			color32 = new Color32 (0, 255, 191, 255);
			break;
		}

		return color32;
	}

	/// <summary>
	/// Wraps the contents in a rich-text color tag. For a type without a case here, it returns an
	/// empty string instead of the contents.
	/// </summary>
	private string CoverColorToString (int nColorType, string sContents)
	{
		string sReturn = string.Empty;

		switch (nColorType) {
		case 1 :
			// 일반
			sReturn = "<color=#FFFFFFFF>" + sContents + "</color>";
			break;

		case 4 :
			// 37					아이템 이름
			sReturn = "<color=#DBA771FF>" + sContents + "</color>";
			break;

		case 5 :
			// A05, A06			재련인용구, 귓속말띄움
			sReturn = "<color=#FFD52CFF>" + sContents + "</color>";
			break;

		case 6 :
			// A03, A09			아이템 문구, 외침 UI
			sReturn = "<color=#74E521FF>" + sContents + "</color>";
			break;

		case 8 :
			// 장비조건 제한, 장비품령 제한, 유저 제재
			sReturn = "<color=#FF0000FF>" + sContents + "</color>";
			break;

		case 9 :
			sReturn = "<color=#10D5FFFF>" + sContents + "</color>";
			break;

		case 10 :
			sReturn = "<color=#FF7200FF>" + sContents + "</color>";
			break;

		case 17 :
			// A03 외침채팅			전체 알림
			sReturn = "<color=#FF64B8FF>" + sContents + "</color>";
			break;
		}

		return sReturn;
	}

	// 색상 메모 (4:노랑, 6:연두, 8:빨강)
	private string GetHexColor (int nColorType)
	{
		// Returns a hex code without "#" for types 4, 6 and 8, and an empty string for any other
		// type. Callers pass the result into localized format strings.
		string sReturn = string.Empty;

		switch (nColorType) {
		case 4 :
			// 37					아이템 이름
			sReturn = "DBA771FF";
			break;

		case 6 :
			// A03, A09			아이템 문구, 외침 UI
			sReturn = "74E521FF";
			break;

		case 8 :
			// 장비조건 제한
			sReturn = "FF0000FF";
			break;
		}

		return sReturn;
	}

	/// <summary>
	/// Replaces every trigger on the target's EventTrigger with a single PointerClick entry. Type 1
	/// plays the button sound and type 2 the toggle sound; any other type adds an entry with no
	/// listener. Clearing first keeps repeated calls on the same target from stacking sounds. The
	/// target must already have an EventTrigger component.
	/// </summary>
	private void InsertSoundEvent(Transform trnf, int nType)
	{
		EventTrigger.Entry entry = new EventTrigger.Entry();
		entry.callback.RemoveAllListeners();
		entry.eventID = EventTriggerType.PointerClick;

		switch (nType)
		{
		case 1:
			// 버튼 사운드
			entry.callback.AddListener(PlayButtonSound);
			break;

		case 2:
			entry.callback.AddListener(PlayToggleSound);
			break;
		}

		trnf.GetComponent<EventTrigger>().triggers.Clear();
		trnf.GetComponent<EventTrigger>().triggers.Add(entry);
	}

	private void PlayButtonSound(BaseEventData data)
	{
		// "BTN" is the key the PlaySound listener receives for button clicks.
		PlaySound.Invoke("BTN");
	}

	private void PlayToggleSound(BaseEventData data)
	{
		// "CHK" is the key the PlaySound listener receives for toggle clicks.
		PlaySound.Invoke("CHK");
	}

	/// <summary>
	/// Gear of another account is handed off through SendAccountHeroGearInfoEvent. For the selected
	/// character, it searches equipped gear, then the inventory, then the pick product list,
	/// comparing AccountHeroGearId as strings. Identified gear opens the full popup, unidentified
	/// gear opens the undefined popup, and no match shows a toast.
	/// </summary>
	private void SendAccountHeroGearInfo (int nAccountHeroId, string sAccountHeroGearId)
	{
		if (nAccountHeroId != Config.instance.SelectedPlayCharacter.CharacterAccountId) {
			// 다른 사람의 정보라면
			SendAccountHeroGearInfoEvent (nAccountHeroId, sAccountHeroGearId);
		} else {
			HeroGear heroGear = null;

			// 가지고 있는 장비 중에서 찾는다.
			// 착용 장비 먼저
			if (Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find((EquippedHeroGear item) => {return item.HeroGear.AccountHeroGearId == sAccountHeroGearId;}) != null) {
				heroGear = Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find((EquippedHeroGear item) => {return item.HeroGear.AccountHeroGearId == sAccountHeroGearId;}).HeroGear;
			} 

			if (heroGear != null) {
				// 있다면
				if (heroGear.Identified) {
					UpdateRequestGearInfo (heroGear);
				} else {
					// 미확인 상태인가?
					OpenUndefinedPopup (heroGear);
				}
			} else {
				// 없다면 아이템 가방이랑 픽업 인벤토리에서 찾는다.
				List<InventorySlot> invenList = new List<InventorySlot> ();
				// Only slots with SlotItemType 1 are kept, because the searches below cast each
				// slot's item to HeroGear.
				invenList = Config.instance.SelectedPlayCharacter.InventoryList.FindAll ((InventorySlot slot) => {return slot.SlotItemType == 1;});

				if (invenList.Find ((InventorySlot slot) => {return ((HeroGear)slot.SlotItem).AccountHeroGearId == sAccountHeroGearId;}) != null) {
					heroGear = (HeroGear)invenList.Find ((InventorySlot slot) => {return ((HeroGear)slot.SlotItem).AccountHeroGearId == sAccountHeroGearId;}).SlotItem;
					if (heroGear.Identified) {
						UpdateRequestGearInfo (heroGear);
					} else {
						// 미확인 상태인가?
						OpenUndefinedPopup (heroGear);
					}
				} else {
					// The pick product list is searched only when the inventory has no match, with
					// the same type filter and cast.
					invenList = Config.instance.SelectedPlayCharacter.PickProductList.FindAll ((InventorySlot pickProduct) => {return pickProduct.SlotItemType == 1;});
					if (invenList.Find ((InventorySlot slot) => {return ((HeroGear)slot.SlotItem).AccountHeroGearId == sAccountHeroGearId;}) != null) {
						heroGear = (HeroGear)invenList.Find ((InventorySlot slot) => {return ((HeroGear)slot.SlotItem).AccountHeroGearId == sAccountHeroGearId;}).SlotItem;
						if (heroGear.Identified) {
							UpdateRequestGearInfo (heroGear);
						} else {
							// 미확인 상태인가?
							OpenUndefinedPopup (heroGear);
						}
					} else {
						// 없다.
						ToastingEvent (Config.instance.Dic["A04_TXT_021"], 1, ToastPosition.Center);
					}
				}
			}
		}
	}

	/// <summary>
	/// Writes the tier text, forces it to white and gives it an outline; a null transform is
	/// ignored. A missing Outline is added, and the outline settings are applied again afterwards,
	/// so an outline that came with the prefab ends up with the same values.
	/// </summary>
	private void SetTierTextColor (Transform trText, int nTier)
	{
		if (trText == null) {
			return;
		}

		Text txTemp = trText.GetComponent<Text>();
		txTemp.text = string.Format(Config.instance.Dic["A03_TXT_437"], nTier);
		txTemp.color = new Color32 (255,255,255,255);

		Outline outline = trText.GetComponent<Outline>();

		if(outline == null)
		{
			outline = trText.gameObject.AddComponent<Outline>();
			outline.effectColor = new Color32 (44,40,37,255);
			outline.effectDistance = new Vector2 (1,-1);
			outline.useGraphicAlpha = true;
		}

		outline.effectColor = new Color32 (44,40,37,255);
		outline.effectDistance = new Vector2 (1,-1);
		outline.useGraphicAlpha = true;

		trText.gameObject.SetActive(true);
	}
}
