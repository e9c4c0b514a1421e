/*
 * Drives a guild management panel. Four left-hand toggles switch between lazily instantiated
 * displays: the player's own guild, the member list, the guild search list, and a journal or
 * invitation page. Two overlays show another guild's info and the join applications. Choosing a
 * display asks m_guildControl to send a request, and the server's answer comes back through the
 * public Update methods, which refresh cached lists and rebuild card rows over several frames
 * while reusing card objects by position. Selected member, guild card and application are held in
 * fields so that menu buttons and reply handlers act on the same entry. EntryAction must run
 * before the first fixed-update step after Awake and before any click, because it binds the
 * m_guildControl that the loader and every handler call through.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupGuildManagementControl : MonoBehaviour
{
	/// <summary>
	/// PopupGuildControl 쪽에서 만든 함수를 가져다 쓰기 위해서 일단 PopupGuildControl 을 가져옴.
	/// </summary>
	private PopupGuildControl m_guildControl;

	/// <summary>
	/// Signature of the toast callback: message text, a type code and a screen position.
	/// DisplayToasting always passes 0 and ToastPosition.Center.
	/// </summary>
	public delegate void ToastingDelegate(string Msg, int type, ToastPosition position);

	/// <summary>
	/// Raised only by DisplayToasting. It must have a subscriber when that runs, because a C# event
	/// with no handlers is null and invoking it throws NullReferenceException.
	/// </summary>
	public event ToastingDelegate ToastingEvent;

	#region Initialization

	/// <summary>
	/// 각 Toggle 들이 선택되었을 때 활성화 시켜줄 Display 목록
	/// </summary>
	private const int k_nDisplayCount = 4;
	/// <summary>
	/// Prefab per display index. LoadResource fills one per fixed-update step, and ChangeDisplay
	/// loads an entry on demand when it is still empty.
	/// </summary>
	private GameObject[] m_objDisplay = new GameObject[k_nDisplayCount];
	/// <summary>
	/// Live instance per display index, created on first selection and after that only hidden and
	/// shown. A null entry means that display has never been opened.
	/// </summary>
	private Transform[] m_trnfDisplay = new Transform[k_nDisplayCount];
	/// <summary>
	/// 현재 활성화된 Display 의 번호
	/// </summary>
	private int m_nDisplayIndex = -1;

	/// <summary>
	/// Runs before EntryAction. The loader coroutine yields before its first GetDisplayObject call,
	/// which leaves room for EntryAction to assign m_guildControl.
	/// </summary>
	private void Awake()
	{
		// GuildObject 로드
		StartCoroutine(LoadResource());
		InitTransform();
		InitString();
		InitToggle();

		// Restarts the own-guild countdown when the panel opens during a disband. SetTime does
		// nothing until display 0 exists, so the loop idles until the player opens that tab.
		if (Config.instance.SelectedPlayCharacter.Guild.IsDisbanding)
		{
			StartCoroutine(UpdateTime());
		}
	}

	private void InitTransform()
	{
	}

	private void InitString()
	{
		// The four toggle labels and four shortcut buttons sit under the same Toggles node. The
		// shortcut handlers call m_guildControl only when clicked, so they work once EntryAction
		// has run.
		Transform trnfToggles = transform.Find("Toggles");
		trnfToggles.Find("Toggle0/Label").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_010"];
		trnfToggles.Find("Toggle1/Label").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_012"];
		trnfToggles.Find("Toggle2/Label").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_011"];
		trnfToggles.Find("Toggle3/Label").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_013"];

		trnfToggles.Find("Button0/Label").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_050"];
		// Clearing first keeps exactly one handler per button even if this setup runs again.
		trnfToggles.Find("Button0").GetComponent<Button>().onClick.RemoveAllListeners();
		trnfToggles.Find("Button0").GetComponent<Button>().onClick.AddListener(() =>
		{
			// The two numbers are passed straight to OpenGuild; this class reads neither of them.
			m_guildControl.OpenGuild(20, 0);
		});
		trnfToggles.Find("Button1/Label").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_051"];
		trnfToggles.Find("Button1").GetComponent<Button>().onClick.RemoveAllListeners();
		trnfToggles.Find("Button1").GetComponent<Button>().onClick.AddListener(() =>
		{
			m_guildControl.OpenGuild(20, 1);
		});
		trnfToggles.Find("Button2/Label").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_057"];
		trnfToggles.Find("Button2").GetComponent<Button>().onClick.RemoveAllListeners();
		trnfToggles.Find("Button2").GetComponent<Button>().onClick.AddListener(() =>
		{
			m_guildControl.OpenGuild(30, 0);
		});
		trnfToggles.Find("Button3/Label").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_055"];
		trnfToggles.Find("Button3").GetComponent<Button>().onClick.RemoveAllListeners();
		trnfToggles.Find("Button3").GetComponent<Button>().onClick.AddListener(() =>
		{
			m_guildControl.OpenGuild(40, 0);
		});
	}

	private void InitToggle()
	{
		Transform trnfToggles = transform.Find("Toggles");

		for (int nIndex = 0; nIndex < k_nDisplayCount; nIndex++)
		{
			// Copies the loop variable so each lambda keeps its own index. The for-variable itself
			// is shared across iterations and would read 4 in every handler once the loop ends.
			int nToggleIndex = nIndex;
			trnfToggles.Find("Toggle" + nToggleIndex).GetComponent<Toggle>().onValueChanged.AddListener((value) =>
			{
				// Both directions restyle the label, but only the toggle that turns on switches
				// the display and sends a request.
				if (value)
				{
					OnChangeLeftToggleValue(nToggleIndex);
				}
				else
				{
					OffChangeLeftToggleValue(nToggleIndex);
				}
			});
		}
	}
	#endregion

	#region LoadResource
	/// <summary>
	/// Spreads prefab loading over physics steps, one display per step, and then the
	/// application-list prefab. A display chosen before its prefab arrives is loaded directly by
	/// ChangeDisplay, and a later step here overwrites that m_objDisplay entry.
	/// </summary>
	IEnumerator LoadResource()
	{
		for (int i = 0; i < k_nDisplayCount; ++i)
		{
			yield return new WaitForFixedUpdate();
			// Calls through m_guildControl, so EntryAction must have run by the first fixed-update
			// step. For index 3 the prefab is chosen from HasGuild as it stands at this moment.
			m_objDisplay[i] = GetDisplayObject(i);
		}

		yield return new WaitForFixedUpdate();
		m_objGuildApplicationDisplay = Config.instance.LoadBundleAsset<GameObject>(
			"gui_guild", "DisplayGuildApplication");
	}
	#endregion

	#region Entry
	/// <summary>
	/// Public entry point that binds the parent controller and opens tab nToggleIndex, which must
	/// be 0 to 3 because it indexes the display arrays.
	/// </summary>
	public void EntryAction(int nToggleIndex)
	{
		m_guildControl = transform.GetComponentInParent<PopupGuildControl>();

		// Setting isOn fires the toggle listener only when the value actually changes. The loop
		// below styles every toggle and opens the chosen display either way.
		transform.Find("Toggles/Toggle" + nToggleIndex).GetComponent<Toggle>().isOn = true;

		for (int nIndex = 0; nIndex < k_nDisplayCount; nIndex++)
		{
			if (nIndex == nToggleIndex)
			{
				OnChangeLeftToggleValue(nIndex);
			}
			else
			{
				OffChangeLeftToggleValue(nIndex);
			}

		}
	}
	#endregion

	#region ToggleMethod
	/// <summary>
	/// nDisplayIndex - 0: 내 길드, 1: 길드 멤버, 2: 길드 검색, 3: 길드 가입 신청
	/// </summary>
	/// <param name="nDisplayIndex"></param>
	private void OnChangeLeftToggleValue(int nDisplayIndex)
	{
		// Restyles the label, records the index, shows the display and closes both overlays, then
		// sends the request that belongs to this tab.
		Toggle toggle = transform.Find("Toggles/Toggle" + nDisplayIndex).GetComponent<Toggle>();
		ChangeToggleLabel(toggle);

		m_nDisplayIndex = nDisplayIndex;

		// Must come before the switch. On a tab's first selection ChangeDisplay runs the Init
		// method that assigns fields the switch uses, such as m_trnfGuildMemberSelectImage for tab
		// 1 and m_toggleAuto for tab 2.
		ChangeDisplay();

		// 길드 정보조회 등의 Display를 종료시킴
		if(m_trnfGuildInfoDisplay != null)
		{
			// Hiding the inspected-guild overlay also ends UpdateTime(guild) on its next frame,
			// because that loop stops once the overlay is inactive in the hierarchy.
			m_trnfGuildInfoDisplay.gameObject.SetActive(false);
		}
		// 길드 가입신청 Display를 종료시킴
		if(m_trnfGuildApplicationDisplay != null)
		{
			m_trnfGuildApplicationDisplay.gameObject.SetActive(false);
		}

		switch (nDisplayIndex)
		{
			case 0:
				// The answer arrives through UpdateGuildInfo, which redraws display 0.
				m_guildControl.SendGuildInfo();
				break;
			case 1:
				// The reply arrives through UpdateGuildRequestGuildMemberList. Menu, highlight and
				// selection are cleared now so that nothing points at a card from the previous
				// list.
				m_guildControl.SendGuildRequestGuildMemberList();
				CloseGuildMemberMenu();
				m_trnfGuildMemberSelectImage.gameObject.SetActive(false);
				if (m_trnfGuildApplicationDisplay != null)
				{
					CloseApplicationListDisplay();
				}
				m_selectedMember = null;
				break;
			case 2:
				// Passes the current auto toggle state; the answer comes back through
				// UpdateGuildRequestGuildList.
				m_guildControl.SendGuildRequestGuildList(m_toggleAuto.isOn);
				CloseGuildMenu();
				m_trnfGuildListSelectImage.gameObject.SetActive(false);
				m_selectedGuildCard = null;
				break;
			case 3:
				// With a guild, the journal is requested and answered through
				// UpdateGuildActiveJournal. Without a guild, the invitation list is requested
				// instead, matching the prefab GetDisplayObject picks for index 3.
				if (m_guildControl.HasGuild)
				{
					m_guildControl.SendGuildActiveJournal();
				}
				else
				{
					m_guildControl.SendGuildRequestGuildInviteList();
				}

				break;
		}
	}

	/// <summary>
	/// nDisplayIndex - 0: 내 길드, 1: 길드 멤버, 2: 길드 검색, 3: 길드 가입 신청
	/// </summary>
	/// <param name="nDisplayIndex"></param>
	private void OffChangeLeftToggleValue(int nDisplayIndex)
	{
		// Only restyles the label. The display stays until another toggle's on path hides it in
		// ChangeDisplay.
		Toggle toggle = transform.Find("Toggles/Toggle" + nDisplayIndex).GetComponent<Toggle>();
		ChangeToggleLabel(toggle);
	}

	/// <summary>
	/// Toggle 의 On/Off 상태에 따라 Label 의 폰트 사이즈를 변경
	/// </summary>
	/// <param name="toggle"></param>
	private void ChangeToggleLabel(
		Toggle toggle)
	{
		// resizeTextMaxSize moves with fontSize so best-fit text cannot grow past the chosen size.
		// The selected tab gets 33 with its outline on; the others get 30 with it off.
		Text textLabel = toggle.transform.Find("Label").GetComponent<Text>();

		if (toggle.isOn)
		{
			textLabel.fontSize = 33;
			textLabel.resizeTextMaxSize = 33;
			textLabel.color = new Color32(109, 60, 30, 255);
			textLabel.GetComponent<Outline>().enabled = true;
		}
		else
		{
			textLabel.fontSize = 30;
			textLabel.resizeTextMaxSize = 30;
			textLabel.color = new Color32(219, 167, 113, 255);
			textLabel.GetComponent<Outline>().enabled = false;
		}
	}
	#endregion
	#region Create Display

	/// <summary>
	/// Window.Display 의 자식인 Display 를 모조리 비활성화 시킨 후, m_nDisplayIndex 값에 해당하는 페이지 활성화&생성여부 판단.
	/// </summary>
	private void ChangeDisplay()
	{
		// Hides every instance that exists; null slots are displays never opened.
		for (int nIndex = 0; nIndex < m_trnfDisplay.Length; nIndex++)
		{
			if (m_trnfDisplay[nIndex] != null)
			{
				m_trnfDisplay[nIndex].gameObject.SetActive(false);
			}
		}
		// Needs m_nDisplayIndex in 0 to 3. Its initial -1 never reaches here, because every caller
		// assigns the index first.
		if (m_trnfDisplay[m_nDisplayIndex] == null)
		{
			if(m_objDisplay[m_nDisplayIndex] == null)
			{
				// 리소스가 아직 로드되지 않았으면 바로 불러오도록 함
				m_objDisplay[m_nDisplayIndex] = GetDisplayObject(m_nDisplayIndex);
			}
			// First visit instantiates the page under this panel, resets its position and scale,
			// and runs that page's Init. Later visits only reactivate it, so each Init runs once
			// per instance.
			m_trnfDisplay[m_nDisplayIndex] = GameObject.Instantiate(m_objDisplay[m_nDisplayIndex]).transform;
			m_trnfDisplay[m_nDisplayIndex].SetParent(transform);
			m_trnfDisplay[m_nDisplayIndex].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 0f, 0f);
			m_trnfDisplay[m_nDisplayIndex].GetComponent<RectTransform>().localScale = Vector3.one;

			switch (m_nDisplayIndex)
			{ // 활성화된 페이지에 따라 추가 수행해야 할 함수
				case 0:
					InitMyGuild();
					break;
				case 1:
					InitGuildMemberList();
					break;
				case 2:
					InitGuildList();
					break;
				case 3:
					InitGuildHistory();
					break;
			}
		}
		else
		{
			m_trnfDisplay[m_nDisplayIndex].gameObject.SetActive(true);
		}
	}
	#endregion

	#region MyGuild
	// 길드 마스터 체크.
	bool bIsGuildMaster
	{
		get{
			// Compares names, not ids, so any change to MasterName, as in UpdateGuildMandate,
			// changes the result at once.
			return (Config.instance.SelectedPlayCharacter.Name == Config.instance.SelectedPlayCharacter.Guild.MasterName);
		}
	}

	/// <summary>
	/// Cached on the first SetTime call that finds display 0, then reused every frame.
	/// </summary>
	private Text m_textRemainingTime;

	/// <summary>
	/// One-time setup for display 0: fixed labels, the cached notice field, and all three notice
	/// buttons hidden. UpdateMyGuild later reveals ButtonInput for the master. The guild info
	/// request at the end lets UpdateGuildInfo fill in the values.
	/// </summary>
	private void InitMyGuild()
	{
		Transform trnfDisplay = m_trnfDisplay[0];

		// 길드 버튼 관련
		m_noticeInputField = m_trnfDisplay[0].Find("Section1/TextNotice").GetComponent<InputField>();

		trnfDisplay.Find("Section0/ImageInfoBg/TextMaster").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_017"];
		trnfDisplay.Find("Section0/ImageInfoBg/TextMemberCount").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_018"];
		trnfDisplay.Find("Section0/ImageInfoBg/TextFund").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_020"];
		trnfDisplay.Find("Section0/ImageInfoBg/TextCost").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_021"];
		trnfDisplay.Find("Section1/ImageBanner/TextNotice").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_015"];

		trnfDisplay.Find("Section1/ButtonInput/Text").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_067"];
		trnfDisplay.Find("Section1/ButtonApply/Text").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_069"];
		trnfDisplay.Find("Section1/ButtonCancel/Text").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_068"];

		trnfDisplay.Find("Section1/ButtonInput").gameObject.SetActive(false);
		trnfDisplay.Find("Section1/ButtonApply").gameObject.SetActive(false);
		trnfDisplay.Find("Section1/ButtonCancel").gameObject.SetActive(false);

		m_guildControl.SendGuildInfo();
	}

	/// <summary>
	/// Copies the character's current guild state into display 0. It requires that display to exist
	/// and is reached from UpdateGuildInfo and UpdateGuildMandate.
	/// </summary>
	private void UpdateMyGuild()
	{
		m_trnfDisplay[0].Find("Section0/ImageGuildNameBg/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A27_TXT_016"], 
			Config.instance.SelectedPlayCharacter.Guild.Name, Config.instance.SelectedPlayCharacter.Guild.Level);
		m_trnfDisplay[0].Find("Section0/ImageInfoBg/TextMaster/TextValue").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Guild.MasterName;
		m_trnfDisplay[0].Find("Section0/ImageInfoBg/TextMemberCount/TextValue").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Guild.MemberCount.ToString();
		m_trnfDisplay[0].Find("Section0/ImageInfoBg/TextFund/TextValue").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Guild.Gold.ToString();
		m_trnfDisplay[0].Find("Section0/ImageInfoBg/TextCost/TextValue").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Guild.Water.ToString();
		m_trnfDisplay[0].Find("Section1/TextNotice").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Guild.Message;
		m_trnfDisplay[0].Find("ImageGoldBg/TextValue").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Guild.Gold.ToString();
		m_trnfDisplay[0].Find("ImageWaterBg/TextValue").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Guild.Water.ToString();

		// Listeners are cleared before adding because this method runs on every info reply.
		// Without the clearing, each reply would stack another handler on the same buttons.
		if (bIsGuildMaster)
		{
			// 길드 마스터만 공지 편집 버튼을 사용
			m_trnfDisplay[0].Find("Section1/ButtonInput").GetComponent<Button>().onClick.RemoveAllListeners();
			m_trnfDisplay[0].Find("Section1/ButtonApply").GetComponent<Button>().onClick.RemoveAllListeners();
			m_trnfDisplay[0].Find("Section1/ButtonCancel").GetComponent<Button>().onClick.RemoveAllListeners();

			m_trnfDisplay[0].Find("Section1/ButtonInput").GetComponent<Button>().onClick.AddListener(GuildMessageInput);
			// Apply only sends the notice. The buttons return to their resting state in
			// GuildMessageApply once the server confirms through UpdateGuildMessageRegister.
			m_trnfDisplay[0].Find("Section1/ButtonApply").GetComponent<Button>().onClick.AddListener(() => {
				m_guildControl.SendGuildMessageRegister(m_noticeInputField.text);});
			m_trnfDisplay[0].Find("Section1/ButtonCancel").GetComponent<Button>().onClick.AddListener(GuildMessageCancel);
			
			m_trnfDisplay[0].Find("Section1/ButtonInput").gameObject.SetActive(true);
			// The field stays read-only until ButtonInput calls GuildMessageInput.
			m_noticeInputField.enabled = false;
		}

		// 길드 해산 여부에 따라 다르게 보이도록
		if (Config.instance.SelectedPlayCharacter.Guild.IsDisbanding)
		{
			m_trnfDisplay[0].Find("Section1/RemainingTime").gameObject.SetActive(true);
			// 길드 해산까지 남은 시간 : 
			m_trnfDisplay[0].Find("Section1/RemainingTime/Text").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_236"];
			// Draws the countdown once now. The per-frame refresh comes from the UpdateTime
			// coroutine started in Awake or in UpdateGuildDisband.
			SetTime();
		}
		else
		{
			m_trnfDisplay[0].Find("Section1/RemainingTime").gameObject.SetActive(false);
		}

		// 길드 해산 / 나가기 버튼 텍스트 변경
		if (bIsGuildMaster)
		{
			// 해산 진행중일 때에는 다른 텍스트를 보여줌.
			if (Config.instance.SelectedPlayCharacter.Guild.IsDisbanding)
			{
				m_trnfDisplay[0].Find("ButtonBreak/Text").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_072"];
			}
			else
			{
				m_trnfDisplay[0].Find("ButtonBreak/Text").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_016"];
			}
		}
		else{
			// Members who are not the master always get this leave label, whatever the disband
			// state.
			m_trnfDisplay[0].Find("ButtonBreak/Text").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_015"];
		}

		m_trnfDisplay[0].Find("ButtonBreak").GetComponent<Button>().onClick.RemoveAllListeners();
		// The branch is chosen at click time from the current state, so one handler serves leave,
		// disband and cancel without being rebound when the disband state changes.
		m_trnfDisplay[0].Find("ButtonBreak").GetComponent<Button>().onClick.AddListener(() => {
			if(bIsGuildMaster){
				if(Config.instance.SelectedPlayCharacter.Guild.IsDisbanding)
				{
					// 길드 해산 중일 때에는 해산취소
					CancelDisbanding();
				}
				else
				{
					BreakGuild();
				}
			}else{
				LeaveGuild();
			}
		});
	}

	/// <summary>
	/// This and the next two methods only open a confirmation popup. The request method passed as
	/// the callback runs when the player confirms.
	/// </summary>
	private void CancelDisbanding()
	{
		m_guildControl.OpenAlertPopup(Config.instance.Dic["A27_TXT_242"], m_guildControl.SendGuildDisbandCancellation);
	}

	private void BreakGuild()
	{
		m_guildControl.OpenAlertPopup(Config.instance.Dic["A27_TXT_235"], m_guildControl.SendGuildDisband);
	}

	private void LeaveGuild()
	{
		m_guildControl.OpenAlertPopup(Config.instance.Dic["A27_TXT_024"], m_guildControl.SendGuildExit);
	}
	/// <summary>
	/// The InputField at Section1/TextNotice of display 0, assigned in InitMyGuild.
	/// </summary>
	private InputField m_noticeInputField;
	/// <summary>
	/// Notice text saved when editing starts and restored by GuildMessageCancel.
	/// </summary>
	private string m_guildMessage;

	/// <summary>
	/// Enters edit mode. It saves the text shown by the Text component on the field's object,
	/// clears it, swaps ButtonInput for Apply and Cancel, enables the field and focuses it.
	/// </summary>
	private void GuildMessageInput()
	{
		m_guildMessage = m_noticeInputField.GetComponent<Text>().text;
		m_noticeInputField.GetComponent<Text>().text = string.Empty;
		m_trnfDisplay[0].Find("Section1/ButtonInput").gameObject.SetActive(false);
		m_trnfDisplay[0].Find("Section1/ButtonApply").gameObject.SetActive(true);
		m_trnfDisplay[0].Find("Section1/ButtonCancel").gameObject.SetActive(true);
		m_noticeInputField.enabled = true;
		m_noticeInputField.Select();
	}

	private void GuildMessageCancel()
	{
		// Writes back through InputField.text rather than the Text component that
		// GuildMessageInput read from.
		m_noticeInputField.text = m_guildMessage;
		m_trnfDisplay[0].Find("Section1/ButtonInput").gameObject.SetActive(true);
		m_trnfDisplay[0].Find("Section1/ButtonApply").gameObject.SetActive(false);
		m_trnfDisplay[0].Find("Section1/ButtonCancel").gameObject.SetActive(false);
		m_noticeInputField.enabled = false;
	}


	/// <summary>
	/// Leaves edit mode without touching the text; it runs after the server accepts the new notice.
	/// </summary>
	private void GuildMessageApply()
	{
		m_trnfDisplay[0].Find("Section1/ButtonInput").gameObject.SetActive(true);
		m_trnfDisplay[0].Find("Section1/ButtonApply").gameObject.SetActive(false);
		m_trnfDisplay[0].Find("Section1/ButtonCancel").gameObject.SetActive(false);
		m_noticeInputField.enabled = false;
	}
	#endregion

	#region GuildMember
	/// <summary>
	/// Member card prefab, loaded in InitGuildMemberList and loaded again by CreateGuildMemberCard
	/// if it is still null.
	/// </summary>
	private GameObject m_objGuildMemberCard;
	private Transform m_trnfGuildMemberContent;
	/// <summary>
	/// After each member-list reply this refers to the guild's own GuildMemberList object, so a
	/// removal from one list is a removal from the other.
	/// </summary>
	private List<GuildMember> m_guildMemberList = new List<GuildMember>();
	private List<GuildMember> m_guildMemberFilteredList = new List<GuildMember>();
	// 길드원 선택 메뉴.
	private Transform m_trnfGuildMemberMenu;
	// 길드원 선택 Image
	private Transform m_trnfGuildMemberSelectImage;
	// 길드원 Filter Transform
	private Transform m_trnfGuildMemberFilter;
	/// <summary>
	/// Button that opens the filter panel; it is hidden while the panel is open.
	/// </summary>
	private Transform m_trnfGuildMemberFilterButton;

	/// <summary>
	/// 선택 된 길드 번호.
	/// </summary>
	private int m_nSelectedGuildMemberId;
	/// <summary>
	/// 필터 체크값.
	/// </summary>
	private int m_nGuildMemberFilterIndex;
	/// <summary>
	/// Filter Button String
	/// </summary>
	private string[] m_sFilterString;

	/// <summary>
	/// Member that the open menu and the banish, assign and grade handlers act on; null when
	/// nothing is selected.
	/// </summary>
	private GuildMember m_selectedMember;

	/// <summary>
	/// Non-null while UpdateGuildMemberCardList is running. Card clicks check it and show a toast
	/// instead of selecting.
	/// </summary>
	private Coroutine m_updatingGuildMember;

	/// <summary>
	/// One-time setup for display 1, run by ChangeDisplay on the first visit. The menu-button
	/// lambdas read m_selectedMember at click time, so they act on whichever member is selected
	/// then.
	/// </summary>
	private void InitGuildMemberList()
	{
		Transform trnfDisplay = m_trnfDisplay[1];

		m_objGuildMemberCard = Config.instance.LoadBundleAsset<GameObject>(
			"gui_guild", "GuildMember");
		m_trnfGuildMemberContent = trnfDisplay.Find("Display/Viewport/Content");
		m_trnfGuildMemberMenu = trnfDisplay.Find("Display/ImageMenuBg");
		m_trnfGuildMemberFilter = trnfDisplay.Find("Filter");
		m_trnfGuildMemberFilterButton = trnfDisplay.Find("ButtonFilter");
		m_trnfGuildMemberSelectImage = trnfDisplay.Find("Display/ImageSelect");
		// Order matches the filter index used in UpdateGuildMemberCardList: 0 all, 1 connected, 2
		// disconnected.
		m_sFilterString = new string[3] { Config.instance.Dic["A27_TXT_074"], Config.instance.Dic["A27_TXT_072"], Config.instance.Dic["A27_TXT_073"] };

		// String
		trnfDisplay.Find("Display/ImageTagBg/TextName").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_066"];
		trnfDisplay.Find("Display/ImageTagBg/TextJob").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_067"];
		trnfDisplay.Find("Display/ImageTagBg/TextLevel").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_068"];
		trnfDisplay.Find("Display/ImageTagBg/TextBP").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_069"];
		trnfDisplay.Find("Display/ImageTagBg/TextClass").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_070"];
		trnfDisplay.Find("Display/ImageTagBg/TextConnect").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_071"];
		trnfDisplay.Find("Display/ImageMenuBg/ButtonInquiry/Text").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_029"];
		trnfDisplay.Find("Display/ImageMenuBg/ButtonWhisper/Text").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_030"];
		trnfDisplay.Find("Display/ImageMenuBg/ButtonBanish/Text").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_031"];
		trnfDisplay.Find("Display/ImageMenuBg/ButtonAssign/Text").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_032"];
		trnfDisplay.Find("ButtonFilter/Text").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_074"];
		trnfDisplay.Find("Filter/ButtonAll/Text").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_074"];
		trnfDisplay.Find("Filter/ButtonConnect/Text").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_072"];
		trnfDisplay.Find("Filter/ButtonDisconnect/Text").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_073"];
		trnfDisplay.Find("ButtonApplicationList/Text").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_028"];
		trnfDisplay.Find("ButtonAddMember/Text").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_027"];
		trnfDisplay.Find("ToggleAuto/Label").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_076"];

		// Add Listener
		trnfDisplay.Find("Display/ImageMenuBg/ButtonInquiry").GetComponent<Button>().onClick.AddListener(() =>
		{
			m_guildControl.InquiryCharacter(m_selectedMember.AccountHeroId);
		});
		trnfDisplay.Find("Display/ImageMenuBg/ButtonWhisper").GetComponent<Button>().onClick.AddListener(() =>
		{
			m_guildControl.WhisperCharacter(m_selectedMember.Name);
		});
		trnfDisplay.Find("Display/ImageMenuBg/ButtonBanish").GetComponent<Button>().onClick.AddListener(() =>
		{
			m_guildControl.OpenAlertPopup(string.Format(Config.instance.Dic["A27_TXT_105"], m_selectedMember.Name), BanishGuildMember);
		});
		trnfDisplay.Find("Display/ImageMenuBg/ButtonAssign").GetComponent<Button>().onClick.AddListener(AssignGuildMember);
		trnfDisplay.Find("ButtonApplicationList").GetComponent<Button>().onClick.AddListener(OpenApplicationListDisplay);
		trnfDisplay.Find("ButtonAddMember").GetComponent<Button>().onClick.AddListener(InviteByName);

		m_trnfGuildMemberFilterButton.GetComponent<Button>().onClick.AddListener(SelectFilterButton);

		trnfDisplay.Find("ToggleAuto").GetComponent<Toggle>().onValueChanged.AddListener((value) =>
		{
			SetAutoJoin();
		});

		// The auto toggle on this page is hidden from the start.
		trnfDisplay.Find("ToggleAuto").gameObject.SetActive(false);
	}

	/// <summary>
	/// 한 프레임씩 쉬어가며 GuildMemberCard 를 추가한다.
	/// </summary>
	/// <returns></returns>
	private IEnumerator UpdateGuildMemberCardList()
	{
		// The menu is no card: it leaves the content before the cards are reused by position.
		m_trnfGuildMemberMenu.SetParent(m_trnfDisplay[1].Find("Display"));
		// Fills card i from member i, one card per frame. It reuses child i of the content when it
		// exists and creates a card otherwise. Because children are matched by position, a reused
		// card's name is rewritten to the new member's id for SelectGuildMemberCard to parse.
		for (int nIndex = 0; nIndex < m_guildMemberList.Count; nIndex++)
		{
			// A MinValue logout time counts as online. The filter then maps that to visibility: 0
			// shows all, 1 keeps online members, 2 flips the flag so only offline members show.
			// Example: an offline member under filter 2 starts false, becomes true and stays
			// visible.
			bool bConnect = (m_guildMemberList[nIndex].LogoutTime == System.DateTime.MinValue);
			// 필터대로 출력
			if (m_nGuildMemberFilterIndex == 0)
			{
				bConnect = true;
			}
			else if (m_nGuildMemberFilterIndex == 2)
			{
				bConnect = !bConnect;
			}

			RectTransform trnfCard;
			if (nIndex >= m_trnfGuildMemberContent.childCount)
			{
				trnfCard = CreateGuildMemberCard(m_guildMemberList[nIndex].AccountHeroId);
				// 생성이 끝난 후에, 데이터를 기반으로 각각 어떤 멤버인지 분류 지어준다.
				AssembleGuildMemberCard(trnfCard, m_guildMemberList[nIndex]);
			}
			else
			{
				trnfCard = m_trnfGuildMemberContent.GetChild(nIndex).GetComponent<RectTransform>();
				trnfCard.name = m_guildMemberList[nIndex].AccountHeroId.ToString();
				AssembleGuildMemberCard(trnfCard, m_guildMemberList[nIndex]);

			}
			// Filtered-out members keep their card, only hidden, so list positions still line up
			// with content children.
			trnfCard.gameObject.SetActive(bConnect);

			yield return new WaitForEndOfFrame();
		}

		// Cards left over from a longer earlier list are hidden rather than destroyed, ready to be
		// reused.
		if (m_guildMemberList.Count < m_trnfGuildMemberContent.childCount)
		{
			for (int nIndex = m_guildMemberList.Count; nIndex < m_trnfGuildMemberContent.childCount; nIndex++)
			{
				m_trnfGuildMemberContent.GetChild(nIndex).gameObject.SetActive(false);
			}
		}

		// Clearing the handle re-enables card clicks.
		m_updatingGuildMember = null;
	}

	/// <summary>
	/// Instantiates a card under the content and names it with the member id, so that clicks and
	/// RemoveGuildMemberCard can find it by name.
	/// </summary>
	private RectTransform CreateGuildMemberCard(
		int nAccountHeroId)
	{
		if(m_objGuildMemberCard == null)
		{
			m_objGuildMemberCard = Config.instance.LoadBundleAsset<GameObject>(
				"gui_guild", "GuildMember");
		}
		RectTransform trnfCard = GameObject.Instantiate(m_objGuildMemberCard).GetComponent<RectTransform>();
		trnfCard.transform.SetParent(m_trnfGuildMemberContent);
		trnfCard.name = nAccountHeroId.ToString();
		trnfCard.anchoredPosition3D = Vector3.zero;
		trnfCard.rotation = Quaternion.Euler(Vector3.zero);
		trnfCard.localScale = Vector3.one;

		return trnfCard;
	}

	/// <summary>
	/// 길드원 정보에서, 길드원 카드를 등록하여 주는 함수이며,
	/// 초기 데이터를 설정한다.
	/// </summary>
	private void AssembleGuildMemberCard(Transform trnfCard, GuildMember member)
	{
		trnfCard.Find("TextName").GetComponent<Text>().text = member.Name;
		// Expects every member's CharacterId to exist in DefaultCharacterList. Otherwise Find
		// returns null and reading Name throws.
		trnfCard.Find("TextJob").GetComponent<Text>().text = Config.instance.DefaultCharacterList.Find(
			(character) => { return character.CharacterId == member.CharacterId; }).Name;
		trnfCard.Find("TextLevel").GetComponent<Text>().text = member.TotalLevel.ToString();
		trnfCard.Find("TextBP").GetComponent<Text>().text = member.BattlePower.ToString();
		// The grade is padded to two digits for the sprite name, so grade 3 loads
		// ico_guildspot_03.
		trnfCard.Find("Class/ImageClass").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_guild", "ico_guildspot_" + member.Grade.ToString("D2"));
		trnfCard.Find("TextConnect").GetComponent<Text>().text = member.LogoutTimeName;
		Button btnGuildMember = trnfCard.GetComponent<Button>();
		// Adds a Button when the prefab has none, so every card can be clicked.
		if(btnGuildMember == null) {
			btnGuildMember = trnfCard.gameObject.AddComponent<Button>();
		}
		// Cards are reassembled on every rebuild, so old listeners are cleared to keep one handler
		// per card.
		trnfCard.GetComponent<Button>().onClick.RemoveAllListeners();
		trnfCard.GetComponent<Button>().onClick.AddListener(() => {
			if(m_updatingGuildMember == null)
			{
				SelectGuildMemberCard();
			}
			else
			{
				m_guildControl.DisplayToasting(Config.instance.Dic["A27_TXT_225"]);
			}
		});
	}

	/// <summary>
	/// 길드원 카드가 삭제되었을 경우 사용.
	/// </summary>
	/// <param name="nAccountHeroId"></param>
	private void RemoveGuildMemberCard(
		int nAccountHeroId)
	{
		// Finds the card by its id name. Transform.Find returns null when no child has that name,
		// so the card must exist. Hiding instead of destroying keeps the positional reuse intact.
		Transform trnfGuildMember = m_trnfGuildMemberContent.Find(nAccountHeroId.ToString());
		// 삭제하지 않고 비활성화함.
		trnfGuildMember.gameObject.SetActive(false);
	}

	/// <summary>
	/// 길드원 카드가 선택되었을 경우 사용. 하단에 ContextMenu 를 활성화시킨다.
	/// </summary>
	private void SelectGuildMemberCard()
	{
		// Identifies the clicked card through the EventSystem's current selection and parses its
		// name as the member id. This is why cards are named with AccountHeroId.
		Transform trnfSelect = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.transform;
		int nSelectedGuildMemberId = int.Parse(trnfSelect.name);
		// 이미 선택된 상태면, 메뉴를 껐다 킨다.
		if(m_selectedMember!=null && 
			m_selectedMember.AccountHeroId == nSelectedGuildMemberId){
			// A second click on the member already selected only toggles the menu.
			if(m_trnfGuildMemberMenu.gameObject.activeSelf)
			{
				CloseGuildMemberMenu();	
			}
			else
			{
				OpenGuildMemberMenu(Config.instance.SelectedPlayCharacter.Guild.GuildMemberGrade);
			}

			return;
		}

		// The highlight becomes a child of the card, so it moves with the card and does not count
		// among the content's children.
		m_trnfGuildMemberSelectImage.SetParent(trnfSelect);
		m_trnfGuildMemberSelectImage.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
		m_trnfGuildMemberSelectImage.gameObject.SetActive(true);
		// The menu is parented to the card only while m_guildControl works out its position. It is
		// then moved under the content, which is why the rebuild coroutine moves it out again
		// before reusing children by position.
		m_trnfGuildMemberMenu.SetParent(trnfSelect);
		m_guildControl.SetMenuPosition(
			m_trnfGuildMemberMenu,
			m_guildControl.CheckOverMenu(m_trnfGuildMemberContent, m_trnfGuildMemberMenu, trnfSelect));
		m_trnfGuildMemberMenu.SetParent(m_trnfGuildMemberContent);
		
		m_selectedMember = m_guildMemberList.Find((gm) => {return gm.AccountHeroId == nSelectedGuildMemberId;});
		OpenGuildMemberMenu(Config.instance.SelectedPlayCharacter.Guild.GuildMemberGrade);
	}

	/// <summary>
	/// 선택한 길드원에 대해 각종 메뉴를 표시.
	/// </summary>
	/// <param name="nPosition"></param>
	private void OpenGuildMemberMenu(
		int nPosition)
	{
		// nPosition is the viewer's own grade, not the selected member's. Grade 1 shows banish and
		// assign, grade 2 shows banish only, and grades 3 and 4 show neither. Any other value
		// leaves both buttons as they were. Inquiry and whisper are never touched here.
		switch (nPosition)
		{

			case 1:
				m_trnfGuildMemberMenu.Find("ButtonBanish").gameObject.SetActive(true);
				m_trnfGuildMemberMenu.Find("ButtonAssign").gameObject.SetActive(true);
				break;
			case 2:
				m_trnfGuildMemberMenu.Find("ButtonBanish").gameObject.SetActive(true);
				m_trnfGuildMemberMenu.Find("ButtonAssign").gameObject.SetActive(false);
				break;
			case 3:
				m_trnfGuildMemberMenu.Find("ButtonBanish").gameObject.SetActive(false);
				m_trnfGuildMemberMenu.Find("ButtonAssign").gameObject.SetActive(false);
				break;
			case 4:
				m_trnfGuildMemberMenu.Find("ButtonBanish").gameObject.SetActive(false);
				m_trnfGuildMemberMenu.Find("ButtonAssign").gameObject.SetActive(false);
				break;
		}

		m_trnfGuildMemberMenu.gameObject.SetActive(true);

		// 선택한 멤버값과 내 정보.
		Debug.Log("m_selectedMember : " + m_selectedMember.Grade + " SelectedPlayCharacter" + Config.instance.SelectedPlayCharacter.Guild.GuildMemberGrade);
	}

	/// <summary>
	/// 길드원 선택 메뉴를 닫는다.
	/// </summary>
	private void CloseGuildMemberMenu()
	{
		m_trnfGuildMemberMenu.gameObject.SetActive(false);
	}

	/// <summary>
	/// 필터 선택 버튼을 눌렀다.
	/// </summary>
	private void SelectFilterButton()
	{
		// Relabels the filter panel around the current filter before showing it.
		SetFilterButton(m_nGuildMemberFilterIndex);
		OpenFilter();
	}

	/// <summary>
	/// 필터를 연다.
	/// </summary>
	private void OpenFilter()
	{
		m_trnfGuildMemberFilter.gameObject.SetActive(true);
		m_trnfGuildMemberFilterButton.gameObject.SetActive(false);
	}

	/// <summary>
	/// 필터를 닫는다.
	/// </summary>
	private void CloseFilter()
	{
		m_trnfGuildMemberFilter.gameObject.SetActive(false);
		m_trnfGuildMemberFilterButton.gameObject.SetActive(true);
	}

	/// <summary>
	/// 선택된 Filter 의 index 에 따라 Filter Setting.
	/// </summary>
	private void SetFilterButton(int nFilterIndex)
	{
		// Rotates the three labels so the current filter lands on the last child and the others
		// follow toward child 0. Example with nFilterIndex 1: offset 0 puts filter 1 on child 2,
		// offset 1 puts filter 2 on child 1, and offset 2 gives 3, wrapped to 0, on child 0.
		for(int nOffset = 0; nOffset < 3; nOffset++)
		{
			int nButtonIndex = nOffset + nFilterIndex;
			if(nButtonIndex > 2)
			{
				nButtonIndex -= 3;
			}
			// These are per-iteration locals, so each listener keeps its own filter index and
			// child index.
			int nIndex = 2 - nOffset;

			m_trnfGuildMemberFilter.GetChild(nIndex).Find("Text").GetComponent<Text>().text = 
				m_sFilterString[nButtonIndex];
			m_trnfGuildMemberFilter.GetChild(nIndex).GetComponent<Button>().onClick.RemoveAllListeners();
			m_trnfGuildMemberFilter.GetChild(nIndex).GetComponent<Button>().onClick.AddListener(()=>{
				// Choosing a filter stores it, copies its label onto the closed button, and
				// redraws the list through UpdateGuildRequestGuildMemberList, which applies the
				// filter in the rebuild.
				m_nGuildMemberFilterIndex = nButtonIndex;
				m_trnfGuildMemberFilterButton.Find("Text").GetComponent<Text>().text = 
					m_trnfGuildMemberFilter.GetChild(nIndex).Find("Text").GetComponent<Text>().text;

                CloseFilter();
				
				UpdateGuildRequestGuildMemberList();
			});
		}
	}

    private void SetAutoJoin()
    {
    }

	/// <summary>
	/// 선택한 길드원을 추방한다.
	/// </summary>
	private void BanishGuildMember()
	{
		// 본인 체크
		if(m_selectedMember.AccountHeroId == Config.instance.SelectedPlayCharacter.CharacterAccountId){
			m_guildControl.DisplayToasting(Config.instance.Dic["A27_TXT_204"]);
			return;
		}

		// 등급 체크
		if(m_selectedMember.Grade <= Config.instance.SelectedPlayCharacter.Guild.GuildMemberGrade)
		{
			Debug.Log("m_selectedMember : " + m_selectedMember.Grade + " SelectedPlayCharacter" + Config.instance.SelectedPlayCharacter.Guild.GuildMemberGrade);
			// Lower grade numbers rank higher, since the new master receives grade 1 in
			// UpdateGuildMandate. A target whose grade is less than or equal to the viewer's is
			// refused. Example: a viewer of grade 2 cannot banish grade 2 but can banish grade 3.
			m_guildControl.DisplayToasting(Config.instance.Dic["A27_TXT_082"]);
			return;
		}

		// Closes the confirmation popup itself, then sends the banish request; the reply is
		// handled by UpdateGuildBanish.
		m_guildControl.CloseAlertPopup();

		m_guildControl.SendGuildBanish(m_selectedMember.AccountHeroId);
	}

	/// <summary>
	/// 선택한 길드원에게 권한을 부여한다.
	/// </summary>
	private void AssignGuildMember()
	{
		// 본인 체크
		if(m_selectedMember.AccountHeroId == Config.instance.SelectedPlayCharacter.CharacterAccountId){
			m_guildControl.DisplayToasting(Config.instance.Dic["A27_TXT_204"]);
			return;
		}

		// UpdateGuildChangeMemberGrade and UpdateGuildMandate act on m_selectedMember, so it must
		// still be the member chosen here when their replies arrive.
		m_guildControl.OpenMemberManagementPopup(m_selectedMember.AccountHeroId, m_selectedMember.Grade);
	}

	#region GuildMemberDisplay
	/// <summary>
	/// 길드원 정보창을 비활성화 시킨다.
	/// </summary>
	private void SleepGuildMemberDisplay()
	{
		// Hides display 1 while the application overlay is shown; selecting tab 1 again
		// reactivates it.
		m_trnfDisplay[1].gameObject.SetActive(false);
	}

	/// <summary>
	/// 이름 검색으로 초대해보자
	/// </summary>
	private void InviteByName()
	{
        // 길드 해산 중엔 비활성화
        if (Config.instance.SelectedPlayCharacter.Guild.IsDisbanding)
        {
            DisplayToasting(Config.instance.Dic["A27_TXT_238"]);
            return;
        }
        // The popup hands the entered name to SendGuildInviteByName.
        m_guildControl.OpenSearchPopup(Config.instance.Dic["A27_NAME_009"], Config.instance.Dic["A27_TXT_096"], Config.instance.Dic["A27_BTN_043"], m_guildControl.SendGuildInviteByName);
	}

	/// <summary>
	/// 선택 된 길드원에 대한 정보를 초기화.
	/// </summary>
	private void RelieveSelectMember()
	{
		// Clears menu, highlight and selection together, so no handler acts on a member from an
		// older list.
		CloseGuildMemberMenu();
		m_trnfGuildMemberSelectImage.gameObject.SetActive(false);
		m_selectedMember = null;
	}
	#endregion
	#endregion

	#region Guild List
	private Transform m_trnfGuildListMenuBg;
	private Transform m_trnfGuildListSelectImage;
	/// <summary>
	/// Overlay that shows another guild, created once by CreateGuildInfoDisplay. Whether it is
	/// active also decides whether the UpdateTime(guild) loop keeps running.
	/// </summary>
	private RectTransform m_trnfGuildInfoDisplay;
	private Transform m_trnfGuildListContent;
	private GameObject m_objGuildCard;
	/// <summary>
	/// Prefab for that overlay. It is the DisplayMyGuild asset, so the overlay has the same child
	/// paths as display 0.
	/// </summary>
	private GameObject m_objGuildInfoDisplay;
	private Toggle m_toggleAuto;
	/// <summary>
	/// Filled from server replies. After each rebuild, its positions match the children of
	/// m_trnfGuildListContent.
	/// </summary>
	private List<GuildCard> m_guildCardList = new List<GuildCard>();

	/// <summary>
	/// GuildCard is a value type, so it is wrapped in a nullable and null means no selection.
	/// List.Find returns default(GuildCard), not null, when nothing matches.
	/// </summary>
	private GuildCard? m_selectedGuildCard;
	/// <summary>
	/// Non-null while UpdateGuildCardList runs; card clicks are refused with a toast meanwhile.
	/// </summary>
	private Coroutine m_updatingGuildList;

	private void InitGuildList()
	{
		Transform trnfDisplay = m_trnfDisplay[2];

		// One-time setup for display 2, run by ChangeDisplay on the first visit. m_toggleAuto,
		// assigned here, is read by the tab 2 request in OnChangeLeftToggleValue.
		m_objGuildCard = Config.instance.LoadBundleAsset<GameObject>("gui_guild", "GuildUnit");
		m_objGuildInfoDisplay = Config.instance.LoadBundleAsset<GameObject>("gui_guild", "DisplayMyGuild");
		m_trnfGuildListMenuBg = trnfDisplay.Find("Display/ImageMenuBg");
		m_trnfGuildListSelectImage = trnfDisplay.Find("Display/ImageSelect");
		m_trnfGuildListContent = trnfDisplay.Find("Display/Viewport/Content");

		// String
		trnfDisplay.Find("Display/ImageTagBg/TextName").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_043"];
		trnfDisplay.Find("Display/ImageTagBg/TextMaster").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_044"];
		trnfDisplay.Find("Display/ImageTagBg/TextMemberCount").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_045"];
		trnfDisplay.Find("Display/ImageTagBg/TextBP").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_046"];
		trnfDisplay.Find("Display/ImageTagBg/TextLevel").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_047"];
		trnfDisplay.Find("Display/ImageMenuBg/ButtonInquiry/Text").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_056"];
		trnfDisplay.Find("Display/ImageMenuBg/ButtonWhisper/Text").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_057"];
		trnfDisplay.Find("Display/ImageMenuBg/ButtonExplore/Text").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_058"];
		trnfDisplay.Find("ButtonSearch/Text").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_025"];
		trnfDisplay.Find("ButtonApplication/Text").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_026"];
		trnfDisplay.Find("ToggleAuto/Label").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_049"];

		trnfDisplay.Find("ButtonSearch").GetComponent<Button>().onClick.AddListener(SearchGuild);
		trnfDisplay.Find("ButtonApplication").GetComponent<Button>().onClick.AddListener(ApplyGuild);

		trnfDisplay.Find("Display/ImageMenuBg/ButtonInquiry").GetComponent<Button>().onClick.AddListener(() => {
			// Reads the selection at click time and requires one to exist, since Value on an empty
			// nullable throws InvalidOperationException.
			m_guildControl.InquiryCharacter(m_selectedGuildCard.Value.MasterId); });
		trnfDisplay.Find("Display/ImageMenuBg/ButtonWhisper").GetComponent<Button>().onClick.AddListener(() => { 
			m_guildControl.WhisperCharacter(m_selectedGuildCard.Value.MasterName); });
		trnfDisplay.Find("Display/ImageMenuBg/ButtonExplore").GetComponent<Button>().onClick.AddListener(ExploreGuild);

		m_toggleAuto = trnfDisplay.Find("ToggleAuto").GetComponent<Toggle>();
		// Every flip of the auto toggle requests the guild list again with the new value.
		m_toggleAuto.onValueChanged.AddListener((value) => 
		{
			m_guildControl.SendGuildRequestGuildList(value);
		});
	}

	/// <summary>
	/// 길드 리스트 카드를 점진적으로 추가
	/// </summary>
	/// <returns></returns>
	private IEnumerator UpdateGuildCardList()
	{
		// The menu is no card: it leaves the content before the cards are reused by position.
		m_trnfGuildListMenuBg.SetParent(m_trnfDisplay[2].Find("Display"));
		// Same position-based reuse as the member list, one card per frame, without any filtering.
		for (int i = 0; i < m_guildCardList.Count; i++)
		{
			RectTransform trnfCard;
			if (i >= m_trnfGuildListContent.childCount)
			{
				trnfCard = CreateGuildCard(m_guildCardList[i].GuildId);
				// 생성이 끝난 후에, 데이터를 기반으로 각각 어떤 길드인지 분류 지어준다.
				AssembleGuildCard(trnfCard, m_guildCardList[i]);
			}
			else
			{
				trnfCard = m_trnfGuildListContent.GetChild(i).GetComponent<RectTransform>();
				// Reused cards are renamed to the guild id because SelectGuildCard identifies
				// cards by name.
				trnfCard.name = m_guildCardList[i].GuildId;
				AssembleGuildCard(trnfCard, m_guildCardList[i]);
				// Reactivates cards that an earlier, shorter list had hidden.
				trnfCard.gameObject.SetActive(true);
			}

			yield return new WaitForEndOfFrame();
		}

		if (m_guildCardList.Count < m_trnfGuildListContent.childCount)
		{
			for (int i = m_guildCardList.Count; i < m_trnfGuildListContent.childCount; i++)
			{
				m_trnfGuildListContent.GetChild(i).gameObject.SetActive(false);
			}
		}

		// Clearing the handle re-enables card clicks.
		m_updatingGuildList = null;
	}

	/// <summary>
	/// 새로운 길드 카드를 추가.
	/// </summary>
	/// <param name="sGuildId"></param>
	private RectTransform CreateGuildCard(
		string sGuildId)
	{
		if(m_objGuildCard == null)
		{
			m_objGuildCard = Config.instance.LoadBundleAsset<GameObject>(
				"gui_guild", "GuildUnit");
		}
		RectTransform trnfCard = GameObject.Instantiate(m_objGuildCard).GetComponent<RectTransform>();
		trnfCard.transform.SetParent(m_trnfGuildListContent);
		// The card name carries the GuildId string that SelectGuildCard reads back.
		trnfCard.name = sGuildId;
		trnfCard.anchoredPosition3D = Vector3.zero;
		trnfCard.rotation = Quaternion.Euler(Vector3.zero);
		trnfCard.localScale = Vector3.one;

		return trnfCard;
	}

	/// <summary>
	/// 생성된 길드카드에, 슬롯마다 다른 길드 정보를 설정해줍니다.
	/// </summary>
	/// <param name="trnfCard"></param>
	/// <param name="guildCard"></param>
	private void AssembleGuildCard(Transform trnfCard, GuildCard guildCard)
	{
		trnfCard.Find("TextGuildName").GetComponent<Text>().text = guildCard.Name;
		trnfCard.Find("TextLeaderName").GetComponent<Text>().text = guildCard.MasterName;
		// 최대 인원은 설정의 최대값으로 표시함.
		trnfCard.Find("TextMemberCount").GetComponent<Text>().text = string.Format(Config.instance.Dic["A27_TXT_048"], guildCard.MemberCount, Config.instance.GameConfig.GuildMemberMaxCount);
		trnfCard.Find("TextBP").GetComponent<Text>().text = guildCard.BattlePower.ToString();
		trnfCard.Find("TextLevel").GetComponent<Text>().text = string.Format(Config.instance.Dic["A27_TXT_051"], guildCard.Level);
		// RemoveAllListeners keeps a reused card at a single handler.
		trnfCard.GetComponent<Button>().onClick.RemoveAllListeners();
		trnfCard.GetComponent<Button>().onClick.AddListener(() => {
			if(m_updatingGuildList == null)
			{
				SelectGuildCard();
			}
			else
			{
				m_guildControl.DisplayToasting(Config.instance.Dic["A27_TXT_224"]);
			}
		});
	}

	/// <summary>
	/// 선택된 길드에 대한 정보를 받아 갱신.
	/// </summary>
	private void SelectGuildCard()
	{
		// Same selection mechanism as members, except the card name is used directly as the
		// GuildId string, without parsing.
		Transform trnfSelect = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.transform;
		string SelectedGuildId = trnfSelect.name;
		if(m_selectedGuildCard != null)
		{
			// 같은 길드에 대한 정보라면, 창을 온오프 시킨다.
			if(SelectedGuildId == m_selectedGuildCard.Value.GuildId)
			{
				if(m_trnfGuildListMenuBg.gameObject.activeSelf)
				{
					CloseGuildMenu();
				}
				else
				{
					OpenGuildMenu();
				}

				return;
			}
		}

		m_trnfGuildListSelectImage.SetParent(trnfSelect);
		m_trnfGuildListSelectImage.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
		m_trnfGuildListSelectImage.gameObject.SetActive(true);
		// The menu is positioned relative to the card, then moved under the content like the
		// member menu.
		m_trnfGuildListMenuBg.SetParent(trnfSelect);
		m_guildControl.SetMenuPosition(
			m_trnfGuildListMenuBg,
			m_guildControl.CheckOverMenu(m_trnfGuildListContent, m_trnfGuildListMenuBg, trnfSelect));
		m_trnfGuildListMenuBg.SetParent(m_trnfGuildListContent);
		
		// If no entry matches, Find yields a default GuildCard, so the selection becomes non-null
		// with default field values.
		m_selectedGuildCard = m_guildCardList.Find((gc) => {return gc.GuildId == SelectedGuildId;});
		OpenGuildMenu();
	}

	/// <summary>
	/// 선택한 길드에 대해 각종 메뉴를 표시.
	/// </summary>
	private void OpenGuildMenu()
	{
		m_trnfGuildListMenuBg.gameObject.SetActive(true);
	}

	/// <summary>
	/// 길드 선택 메뉴를 닫는다.
	/// </summary>
	private void CloseGuildMenu()
	{
		m_trnfGuildListMenuBg.gameObject.SetActive(false);
	}

	/// <summary>
	/// 이 길드에 가입신청을 한다.
	/// </summary>
	private void ApplyGuild()
	{
		// Requires a selection; the join request carries the selected GuildId.
		if(m_selectedGuildCard == null)
		{
			// toasting : 길드를 선택해주세요.
			m_guildControl.DisplayToasting(Config.instance.Dic["A27_TXT_205"]);
			return;
		}
		// 패킷 날리기(가입신청)
		m_guildControl.SendGuildApply(m_selectedGuildCard.Value.GuildId);
	}

	/// <summary>
	/// 이름으로 길드를 검색한다.
	/// </summary>
	private void SearchGuild()
	{
		// The popup hands the entered name to SendGuildSearchByName. Results come back through
		// UpdateGuildSearchByName as at most one card.
		m_guildControl.OpenSearchPopup(Config.instance.Dic["A27_NAME_011"], Config.instance.Dic["A27_TXT_102"], Config.instance.Dic["A27_BTN_047"], m_guildControl.SendGuildSearchByName);
	}

	/// <summary>
	/// 길드 정보 조회
	/// </summary>
	private void ExploreGuild()
	{
		if(m_selectedGuildCard == null)
		{
			// toasting : 길드를 선택해주세요.
			m_guildControl.DisplayToasting(Config.instance.Dic["A27_TXT_205"]);
			return;
		}
		// The answer returns through UpdateGuildInfoOther, which builds and shows the overlay.
		m_guildControl.SendGuildInfoOther(m_selectedGuildCard.Value.GuildId);
	}

	/// <summary>
	/// 길드정보 Display 를 생성한다, 1회에 한해서 사용
	/// </summary>
	private void CreateGuildInfoDisplay()
	{
		// Only the first call builds the overlay; later calls return at once. It writes the fixed
		// labels and leaves the values to AssembleGuildInfoDisplay.
		if(m_trnfGuildInfoDisplay != null){
			return;
		}
		// 한번만 쓰고 쓸 일이 없는 함수이므로, 바로 값을 할당해준다.
		m_trnfGuildInfoDisplay = GameObject.Instantiate(m_objGuildInfoDisplay).GetComponent<RectTransform>();
		m_trnfGuildInfoDisplay.SetParent(transform);
		m_trnfGuildInfoDisplay.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 0f, 0f);
		m_trnfGuildInfoDisplay.GetComponent<RectTransform>().localScale = Vector3.one;

		// submit STring
		m_trnfGuildInfoDisplay.Find("Section0/ImageInfoBg/TextMaster").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_017"];
		m_trnfGuildInfoDisplay.Find("Section0/ImageInfoBg/TextMemberCount").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_018"];
		m_trnfGuildInfoDisplay.Find("Section0/ImageInfoBg/TextFund").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_020"];
		m_trnfGuildInfoDisplay.Find("Section0/ImageInfoBg/TextCost").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_021"];
		m_trnfGuildInfoDisplay.Find("Section1/ImageBanner/TextNotice").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_015"];
	}

	private void AssembleGuildInfoDisplay(Guild guild)
	{
		// Fills the overlay from the given guild, as the read-only counterpart of UpdateMyGuild.
		// Requires CreateGuildInfoDisplay to have run.
		m_trnfGuildInfoDisplay.Find("Section0/ImageGuildNameBg/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A27_TXT_016"], 
			guild.Name, guild.Level);
		m_trnfGuildInfoDisplay.Find("Section0/ImageInfoBg/TextMaster/TextValue").GetComponent<Text>().text = guild.MasterName;
		m_trnfGuildInfoDisplay.Find("Section0/ImageInfoBg/TextMemberCount/TextValue").GetComponent<Text>().text = guild.MemberCount.ToString();
		m_trnfGuildInfoDisplay.Find("Section0/ImageInfoBg/TextFund/TextValue").GetComponent<Text>().text = guild.Gold.ToString();
		m_trnfGuildInfoDisplay.Find("Section0/ImageInfoBg/TextCost/TextValue").GetComponent<Text>().text = guild.Water.ToString();
		m_trnfGuildInfoDisplay.Find("Section1/TextNotice").GetComponent<Text>().text = guild.Message;
		// 편집 불가.
		m_trnfGuildInfoDisplay.Find("Section1/ButtonInput").gameObject.SetActive(false);
		m_trnfGuildInfoDisplay.Find("Section1/ButtonApply").gameObject.SetActive(false);
		m_trnfGuildInfoDisplay.Find("Section1/ButtonCancel").gameObject.SetActive(false);
		
		m_trnfGuildInfoDisplay.Find("ImageGoldBg/TextValue").GetComponent<Text>().text = guild.Gold.ToString();
		m_trnfGuildInfoDisplay.Find("ImageWaterBg/TextValue").GetComponent<Text>().text = guild.Water.ToString();

		// 탈퇴하기 버튼 숨기기
		m_trnfGuildInfoDisplay.Find("ButtonBreak").gameObject.SetActive(false);

		// 해산중인 길드인 경우 남은 해산 시간 보여주기
		if(guild.IsDisbanding)
		{
			m_trnfGuildInfoDisplay.Find("Section1/RemainingTime/Text").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_236"];
			m_trnfGuildInfoDisplay.Find("Section1/RemainingTime").gameObject.SetActive(true);
			// Draws once, then stores the coroutine handle in m_updateTime so that
			// UpdateTime(guild) can stop itself.
			SetTime(guild);
			m_updateTime = StartCoroutine(UpdateTime(guild));
		}
		else
		{
			m_trnfGuildInfoDisplay.Find("Section1/RemainingTime").gameObject.SetActive(false);
		}
	}

	private void RelieveSelectGuild()
	{
		// Clears menu, highlight and selection so that a new list starts unselected.
		CloseGuildMenu();
		m_trnfGuildListSelectImage.gameObject.SetActive(false);
		m_selectedGuildCard = null;
	}

	/// <summary>
	/// Returns true when the menu's anchored distance plus its own height exceeds the content's
	/// height. Example: content height 500, menu anchored y -420 and height 120 gives 420 + 120 =
	/// 540 &gt; 500, so it returns true.
	/// </summary>
	private bool CheckOverMenu(Transform trnfContent, Transform trnfMenu)
	{
		RectTransform trnfCon = trnfContent.GetComponent<RectTransform>();
		RectTransform trnfMen = trnfMenu.GetComponent<RectTransform>();

		if(trnfCon.rect.height < Mathf.Abs(trnfMen.anchoredPosition.y)+trnfMen.rect.height)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// 길드 해산 카운팅
	/// </summary>
	private void SetTime()
	{
		// 내 길드 해산 중이고
		// 내 Display가 열려있으면
		if(Config.instance.SelectedPlayCharacter.Guild.IsDisbanding 
		&& m_trnfDisplay[0] != null)
		{
			// DisbandRemainingTime is treated as a deadline on the Time.realtimeSinceStartup
			// clock. The difference is truncated to whole seconds and clamped at zero, so a passed
			// deadline shows 00:00:00 in each field.
			int nRemainingTime = (int)(Config.instance.SelectedPlayCharacter.Guild.DisbandRemainingTime - Time.realtimeSinceStartup);
			if(nRemainingTime <= 0)
			{
				nRemainingTime = 0;
			}

			// Example: 3725 seconds gives 1 hour, leaving 125, then 2 minutes and 5 seconds, shown
			// as 01, 02 and 05. Hours do not wrap, so 100 hours shows as 100.
			int nHour = nRemainingTime / 3600;
			nRemainingTime -= nHour * 3600;
			int nMinute = nRemainingTime / 60;
			int nSecond = nRemainingTime % 60;

			// The Text is looked up once and cached; both branches then write the same string.
			if(m_textRemainingTime == null)
			{
				m_textRemainingTime = m_trnfDisplay[0].Find("Section1/RemainingTime/Value").GetComponent<Text>();
				m_textRemainingTime.text = string.Format(Config.instance.Dic["A27_TXT_245"], nHour.ToString("D2"), nMinute.ToString("D2"), nSecond.ToString("D2"));
			}
			else
			{
				m_textRemainingTime.text = string.Format(Config.instance.Dic["A27_TXT_245"], nHour.ToString("D2"), nMinute.ToString("D2"), nSecond.ToString("D2"));
			}
		}
	}

	/// <summary>
	/// 조회한 길드의 해산 카운팅. SetTime 의 overloading
	/// </summary>
	private void SetTime(Guild guild)
	{
		// Same arithmetic for the inspected guild, writing into the overlay through its own cached
		// Text. It does nothing until the overlay exists.
		if(guild.IsDisbanding && m_trnfGuildInfoDisplay != null)
		{
			int nRemainingTime = (int)(guild.DisbandRemainingTime - Time.realtimeSinceStartup);
			if(nRemainingTime <= 0)
			{
				nRemainingTime = 0;
			}

			int nHour = nRemainingTime / 3600;
			nRemainingTime -= nHour * 3600;
			int nMinute = nRemainingTime / 60;
			int nSecond = nRemainingTime % 60;

			if (m_textRemainingTimeOtherGuild == null)
			{
				m_textRemainingTimeOtherGuild = m_trnfGuildInfoDisplay.Find("Section1/RemainingTime/Value").GetComponent<Text>();
				m_textRemainingTimeOtherGuild.text = string.Format(Config.instance.Dic["A27_TXT_245"], nHour.ToString("D2"), nMinute.ToString("D2"), nSecond.ToString("D2"));
			}
			else{
				m_textRemainingTimeOtherGuild.text = string.Format(Config.instance.Dic["A27_TXT_245"], nHour.ToString("D2"), nMinute.ToString("D2"), nSecond.ToString("D2"));
			}
		}
	}

	#endregion

	#region Guild Journal
	private Transform m_trnfGuildHistoryContent;
	private GameObject m_objGuildHistory;
	/// <summary>
	/// Created fresh in InitGuildHistory. It exists before UpdateGuildActiveJournal fills it,
	/// because the tab 3 request is sent only after ChangeDisplay has run that Init.
	/// </summary>
	private List<GuildActiveLog> m_GuildActiveLogList;

    /// <summary>
    /// Handle of the journal rebuild, used to stop a running rebuild before a new one starts.
    /// </summary>
    private Coroutine m_updatingHistory;
    private void InitGuildHistory()
    {
        // One-time setup for display 3: content root, card prefab, an empty log list and the two
        // column headers.
        Transform trnfDisplay = m_trnfDisplay[3];

        m_trnfGuildHistoryContent = trnfDisplay.Find("Display/Viewport/Content");
        m_objGuildHistory = Config.instance.LoadBundleAsset<GameObject>("gui_guild", "GuildHistory");
        m_GuildActiveLogList = new List<GuildActiveLog>();

        trnfDisplay.Find("Display/ImageTagBg/TextTime").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_192"];
        trnfDisplay.Find("Display/ImageTagBg/TextContents").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_193"];
    }

    private IEnumerator UpdateGuildHistoryCardList()
    {

        // Same position-based reuse as the other lists. Journal cards are never selected, so they
        // are not renamed.
        for (int i = 0; i < m_GuildActiveLogList.Count; i++)
        {
            RectTransform trnfCard;
            if (i >= m_trnfGuildHistoryContent.childCount)
            {
                trnfCard = CreateGuildHistoryCard();
                AssembleGuildHistoryCard(trnfCard, m_GuildActiveLogList[i]);
            }
            else
            {
                //이미 만들어진 경우에는, 재사용하자.
                trnfCard = m_trnfGuildHistoryContent.GetChild(i).GetComponent<RectTransform>();
                AssembleGuildHistoryCard(trnfCard, m_GuildActiveLogList[i]);
                trnfCard.gameObject.SetActive(true);
            }

            yield return new WaitForEndOfFrame(); 
        }

        if (m_GuildActiveLogList.Count < m_trnfGuildHistoryContent.childCount)
        {
            // Extra children from a longer earlier journal are hidden, not destroyed.
            for (int i = m_GuildActiveLogList.Count; i < m_trnfGuildHistoryContent.childCount; i++)
            {
				m_trnfGuildHistoryContent.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    private RectTransform CreateGuildHistoryCard()
    {
		if(m_objGuildHistory == null)
		{
			m_objGuildHistory = Config.instance.LoadBundleAsset<GameObject>(
				"gui_guild", "GuildHistory");
		}
        RectTransform trnfCard = GameObject.Instantiate(m_objGuildHistory).GetComponent<RectTransform>();
        trnfCard.transform.SetParent(m_trnfGuildHistoryContent);
        trnfCard.anchoredPosition3D = Vector3.zero;
        trnfCard.rotation = Quaternion.Euler(Vector3.zero);
        trnfCard.localScale = Vector3.one;

        return trnfCard;
    }

    private void AssembleGuildHistoryCard(Transform trnfCard, GuildActiveLog guildActiveLog)
    {
        // Type picks the format. A Type outside 1 to 7 leaves the description text that the reused
        // card already had.
        trnfCard.Find("TextTime").GetComponent<Text>().text = guildActiveLog.RegTime;
        switch (guildActiveLog.Type)
        {
            case 1:
                string sStringFormat1 = Config.instance.Dic["A27_TXT_061"];
                trnfCard.Find("TextDescription1").GetComponent<Text>().text = string.Format(sStringFormat1, guildActiveLog.HeroName);
                break;
            case 2:
                string sStringFormat2 = Config.instance.Dic["A27_TXT_062"];
                trnfCard.Find("TextDescription1").GetComponent<Text>().text = string.Format(sStringFormat2, guildActiveLog.HeroName);
                break;
            case 3:
				string sStringFormat3 = Config.instance.Dic["A27_TXT_065"];
				// For type 3 the second argument depends on UnOwnGold: a positive value picks
				// A27_TXT_207, anything else picks A27_TXT_208.
				trnfCard.Find("TextDescription1").GetComponent<Text>().text = 
					string.Format(sStringFormat3, 
					guildActiveLog.HeroName, 
					(guildActiveLog.UnOwnGold > 0 ? Config.instance.Dic["A27_TXT_207"] : Config.instance.Dic["A27_TXT_208"]), 
					guildActiveLog.DonationCount);
                break;
            case 4:
				string sStringFormat4 = Config.instance.Dic["A27_TXT_063"];
				// Grades index this four-entry array, so MemberOldGrade and MemberNewGrade must be
				// 0 to 3. Entries 0 and 3 read the same key.
				string[] trnfStrings = new string[4]{Config.instance.Dic["A27_BTN_040"],
						Config.instance.Dic["A27_BTN_038"],
						Config.instance.Dic["A27_BTN_039"],
						Config.instance.Dic["A27_BTN_040"]};
				trnfCard.Find("TextDescription1").GetComponent<Text>().text = 
					string.Format(sStringFormat4, guildActiveLog.HeroName, 
					trnfStrings[guildActiveLog.MemberOldGrade],
					trnfStrings[guildActiveLog.MemberNewGrade]);
                break;
            case 5:
                string sStringFormat5 = Config.instance.Dic["A27_TXT_064"];
                trnfCard.Find("TextDescription1").GetComponent<Text>().text = string.Format(sStringFormat5, guildActiveLog.HeroName, guildActiveLog.Damage);
                break;
            case 6:
                trnfCard.Find("TextDescription1").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_237"];
                break;
            case 7:
                trnfCard.Find("TextDescription1").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_244"];
                break;
        }
        
        // Only the first description line is used; the second is always hidden.
        trnfCard.Find("TextDescription1").gameObject.SetActive(true);
        trnfCard.Find("TextDescription2").gameObject.SetActive(false);
        
    }
	#endregion

	/// <summary>
	/// Handle of the inspected-guild countdown only. The own-guild UpdateTime coroutine is started
	/// without keeping a handle.
	/// </summary>
	private Coroutine m_updateTime;

	/// <summary>
	/// 내 길드의 해산 남은 시간을 매 프레임 갱신.
	/// 해산 중이 아니거나 시간이 끝나면 종료한다.
	/// </summary>
	/// <returns></returns>
	private IEnumerator UpdateTime()
	{
		// Per-frame loop. While the character's guild exists and is disbanding, it redraws through
		// SetTime and ends once the deadline passes. Losing the guild or the disband state ends it
		// on the next check.
		while (true)
		{
			// 해산 중인 길드라면, 시간을 업데이트하고 시간이 끝나면 종료
			if (Config.instance.SelectedPlayCharacter.Guild != null && Config.instance.SelectedPlayCharacter.Guild.IsDisbanding)
			{
				SetTime();
				if (Config.instance.SelectedPlayCharacter.Guild.DisbandRemainingTime - Time.realtimeSinceStartup <= 0)
				{
					yield break;
				}
			}
			else
			{
					// 해산 상태가 아니면 종료
					yield break;
			}
			
			// yield return null resumes on the next frame, so the text updates every frame.
			yield return null;
		}
	}

	/// <summary>
	/// 조회한 길드의 해산 남은 시간을 매 프레임 갱신.
	/// 조회창이 닫혀 있거나 해산 중이 아니거나 시간이 끝나면 종료한다.
	/// </summary>
	/// <returns></returns>
	private IEnumerator UpdateTime(Guild guild)
	{
		// Checks the overlay first, so hiding it, for example by switching tabs, ends the loop. A
		// finished or non-disbanding guild ends it as well.
		while (true)
		{
			// 열려있지 않으면 종료
			if(m_trnfGuildInfoDisplay == null || !m_trnfGuildInfoDisplay.gameObject.activeInHierarchy)
			{
				if(m_updateTime != null)
				{
					// Clears the stored handle on every exit path, so m_updateTime does not
					// outlive the loop.
					StopCoroutine(m_updateTime);
					m_updateTime = null;
				}
				break;
			}
			// 해산 중인 길드라면, 시간을 업데이트하고 시간이 끝나면 종료
			if(guild != null && guild.IsDisbanding)
			{
				SetTime(guild);
				if(guild.DisbandRemainingTime - Time.realtimeSinceStartup <= 0)
				{
					if(m_updateTime != null)
					{
						StopCoroutine(m_updateTime);
						m_updateTime = null;
					}
					break;
				}
			}
			else{
				// 아무도 해산상태가 아님
				if (m_updateTime != null)
				{
					StopCoroutine(m_updateTime);
					m_updateTime = null;
				}
				break;
			}
			
			yield return null;
		}
	}

	#region ApplicationListDisplay
	/// <summary>
	/// 가입 신청 목록 Display.
	/// </summary>
	// Application List
	private Transform m_trnfGuildApplicationDisplay;
	/// <summary>
	/// Content root of the application overlay, whose children are the reusable applicant cards.
	/// </summary>
	private Transform m_trnfGuildApplicationContent;
	/// <summary>
	/// 가입 신청 목록 Display 의 Prefab.
	/// </summary>
	private GameObject m_objGuildApplicationDisplay;
	/// <summary>
	/// 가입 신청 목록의 card 의 Prefab.
	/// </summary>
	private GameObject m_objGuildApplicationCard;
	/// <summary>
	/// 가입 신청 목록 Select Image.
	/// </summary>
	private Transform m_trnfGuildApplicationSelectImage;


	/// <summary>
	/// Created in InitApplicationListDisplay, so the overlay must be initialised before any
	/// applicant-list reply arrives.
	/// </summary>
	private List<GuildApplication> m_guildApplicationList;
	/// <summary>
	/// Set by the card buttons before a request, so that the accept and refuse replies know which
	/// entry to remove.
	/// </summary>
	private GuildApplication? m_selectedApplication;

	/// <summary>
	/// Non-null during UpdateApplicationListDisplay; card selection clicks are ignored meanwhile,
	/// without a toast.
	/// </summary>
	private Coroutine m_updatingApplication;

	/// <summary>
	/// 가입신청 목록을 생성한다.
	/// </summary>
	private void CreateApplicationListDisplay()
	{
		// Loads the prefab whenever no overlay exists, then instantiates a new overlay under this
		// panel.
		if (m_trnfGuildApplicationDisplay == null)
		{
			m_objGuildApplicationDisplay = Config.instance.LoadBundleAsset<GameObject>(
				"gui_guild", "DisplayGuildApplication");
		}
		m_trnfGuildApplicationDisplay = GameObject.Instantiate(m_objGuildApplicationDisplay).transform;
		m_trnfGuildApplicationDisplay.SetParent(transform);
		m_trnfGuildApplicationDisplay.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 0f, 0f);
		m_trnfGuildApplicationDisplay.GetComponent<RectTransform>().localScale = Vector3.one;
	}

	private void InitApplicationListDisplay()
	{
		// Must run after CreateApplicationListDisplay: it reads children of the new overlay and
		// allocates the list that the reply handlers fill.
		m_guildApplicationList = new List<GuildApplication>();

		m_trnfGuildApplicationContent = m_trnfGuildApplicationDisplay.Find("Display/Viewport/Content");
		m_trnfGuildApplicationSelectImage = m_trnfGuildApplicationDisplay.Find("Display/ImageSelect");

		// String
		m_trnfGuildApplicationDisplay.Find("Display/ImageTagBg/TextName").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_034"];
		m_trnfGuildApplicationDisplay.Find("Display/ImageTagBg/TextJob").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_035"];
		m_trnfGuildApplicationDisplay.Find("Display/ImageTagBg/TextLevel").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_036"];
		m_trnfGuildApplicationDisplay.Find("Display/ImageTagBg/TextApply").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_037"];
		m_trnfGuildApplicationDisplay.Find("ButtonAllCancel/Text").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_023"];
		m_trnfGuildApplicationDisplay.Find("ButtonInquiry/Text").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_024"];
		m_trnfGuildApplicationDisplay.Find("ToggleAuto/Label").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_076"];

		// Add Listener
		m_trnfGuildApplicationDisplay.Find("ButtonAllCancel").GetComponent<Button>().onClick.AddListener(() => { m_guildControl.SendGuildApplyRefuseAll(); });
	}

	/// <summary>
	/// 가입신청자 목록을 요청하고 Display를 연다.
	/// </summary>
	private void OpenApplicationListDisplay()
	{
		// Only the master, judged by name comparison, may open the list; everyone else gets a
		// toast.
		if(!bIsGuildMaster)
		{
			m_guildControl.DisplayToasting(Config.instance.Dic["A27_TXT_081"]);
			return;
		}
		if (m_trnfGuildApplicationDisplay == null)
		{
			// Built on the first open only, then reused.
			CreateApplicationListDisplay();
			InitApplicationListDisplay();
		}

		// Requests the applicants, hides the member display, shows the overlay, and syncs the
		// toggle from the cached guild flag.
		m_guildControl.SendGuildRequestApplyUserList();
		SleepGuildMemberDisplay();
		m_trnfGuildApplicationDisplay.gameObject.SetActive(true);

		ChangeGuildAutoJoinState(Config.instance.SelectedPlayCharacter.Guild.GuildAutoJoin);
	}

	private void CloseApplicationListDisplay()
	{
		m_trnfGuildApplicationDisplay.gameObject.SetActive(false);
	}

	/// <summary>
	/// 한 프레임씩 쉬어가며 GuildApplication List 를 채움.
	/// </summary>
	private IEnumerator UpdateApplicationListDisplay()
	{
		// Same position-based reuse as the member list, one card per frame, renaming reused cards
		// to the applicant id.
		for (int i = 0; i < m_guildApplicationList.Count; i++)
		{
			RectTransform trnfCard;
			if (i >= m_trnfGuildApplicationContent.childCount)
			{
				trnfCard = CreateGuildApplicationCard(m_guildApplicationList[i].AccountHeroId);
				// 생성이 끝난 후에, 데이터를 기반으로 각각 어떤 신청자인지 분류 지어준다.
				AssembleGuildApplicationCard(trnfCard, m_guildApplicationList[i]);
			}
			else
			{
				trnfCard = m_trnfGuildApplicationContent.GetChild(i).GetComponent<RectTransform>();
				// 이미 만들어진 카드를 재사용한다.
				GuildApplication application = m_guildApplicationList[i];
				trnfCard.name = application.AccountHeroId.ToString();
				AssembleGuildApplicationCard(trnfCard, m_guildApplicationList[i]);
				trnfCard.gameObject.SetActive(true);
			}

			yield return new WaitForEndOfFrame();
		}

		if (m_guildApplicationList.Count < m_trnfGuildApplicationContent.childCount)
		{
			for (int i = m_guildApplicationList.Count; i < m_trnfGuildApplicationContent.childCount; i++)
			{
				m_trnfGuildApplicationContent.GetChild(i).gameObject.SetActive(false);
			}
		}

		m_updatingApplication = null;
	}

	private RectTransform CreateGuildApplicationCard(
		int nAccountHeroId)
	{
		if(m_objGuildApplicationCard == null)
		{
			m_objGuildApplicationCard = Config.instance.LoadBundleAsset<GameObject>(
				"gui_guild", "GuildApplication");
		}
		RectTransform trnfCard = GameObject.Instantiate(m_objGuildApplicationCard).GetComponent<RectTransform>();
		trnfCard.transform.SetParent(m_trnfGuildApplicationContent);
		trnfCard.name = nAccountHeroId.ToString();
		trnfCard.anchoredPosition3D = Vector3.zero;
		trnfCard.rotation = Quaternion.Euler(Vector3.zero);
		trnfCard.localScale = Vector3.one;

		return trnfCard;
	}

	private void AssembleGuildApplicationCard(Transform trnfCard, GuildApplication application)
	{
		trnfCard.Find("TextName").GetComponent<Text>().text = application.Name;
		// Expects every applicant's CharacterId to exist in DefaultCharacterList; otherwise Find
		// returns null and reading Name throws.
		trnfCard.Find("TextJob").GetComponent<Text>().text = Config.instance.DefaultCharacterList.Find(
			(dc) => { return dc.CharacterId == application.CharacterId;}).Name;
		// The shown level is Tradition times 100 plus Level. Example: Tradition 2 and Level 35
		// display 235.
		trnfCard.Find("TextLevel").GetComponent<Text>().text = (application.Tradition * 100 + application.Level).ToString();
		trnfCard.Find("ButtonApply/Text").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_022"];
		trnfCard.Find("ButtonCancel/Text").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_021"];

		trnfCard.GetComponent<Button>().onClick.RemoveAllListeners();
		trnfCard.GetComponent<Button>().onClick.AddListener(() => {
			if(m_updatingApplication == null)
			{
				SelectGuildApplication();
			}
		});
		trnfCard.Find("ButtonApply").GetComponent<Button>().onClick.RemoveAllListeners();
		trnfCard.Find("ButtonApply").GetComponent<Button>().onClick.AddListener(() => { 
			// Accepting is blocked while the own guild is disbanding; refusing is not.
			if(Config.instance.SelectedPlayCharacter.Guild.IsDisbanding)
			{
				DisplayToasting(Config.instance.Dic["A27_TXT_238"]);
				return;
			}
			// Stored before sending so that UpdateGuildApplyAccept removes this applicant when the
			// reply arrives.
			m_selectedApplication = application;
			m_guildControl.SendGuildApplyAccept(application.AccountHeroId);
		});
		trnfCard.Find("ButtonCancel").GetComponent<Button>().onClick.RemoveAllListeners();
		trnfCard.Find("ButtonCancel").GetComponent<Button>().onClick.AddListener(() => { 
			m_selectedApplication = application;
			m_guildControl.SendGuildApplyRefuse(application.AccountHeroId);
		});
	}

	private void RemoveGuildApplication(int nAccountHeroId)
	{
		// Hides the card rather than destroying it; the next rebuild reassigns cards by position.
		Transform trnfGuildApplication = m_trnfGuildApplicationContent.Find(nAccountHeroId.ToString());
		trnfGuildApplication.gameObject.SetActive(false);
	}

	private void SelectGuildApplication()
	{
		// Reads the clicked card's id through m_guildControl.SearchObjectName and ignores a repeat
		// click on the applicant already selected.
		int AccountHeroId = int.Parse(m_guildControl.SearchObjectName());
		if (m_selectedApplication.HasValue && AccountHeroId == m_selectedApplication.Value.AccountHeroId)
		{
			return;
		}
		// The highlight is parented to the clicked card so it moves with it.
		m_trnfGuildApplicationSelectImage.SetParent(UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.transform);
		m_trnfGuildApplicationSelectImage.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
		m_trnfGuildApplicationSelectImage.gameObject.SetActive(true);

		m_selectedApplication = m_guildApplicationList.Find((ga) => { return ga.AccountHeroId == AccountHeroId; });
	}

	private void AcceptAllApplication()
	{
	}
	#endregion 

	#region AutoJoinField
	/// <summary>
	/// UI toggle 자동/수동 가입상태 갱신
	/// </summary>
	private void ChangeGuildAutoJoinState(bool bAutoJoin)
	{
		// Writes the flag to the guild, then rebinds the toggle. Listeners are removed before isOn
		// is set, so showing the saved state does not fire a change request, and are added again
		// afterwards.
		Config.instance.SelectedPlayCharacter.Guild.GuildAutoJoin = bAutoJoin;
		m_bGuildAutoJoin = Config.instance.SelectedPlayCharacter.Guild.GuildAutoJoin;
		m_trnfGuildApplicationDisplay.Find("ToggleAuto").GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
		m_trnfGuildApplicationDisplay.Find("ToggleAuto").GetComponent<Toggle>().isOn = m_bGuildAutoJoin;
        m_trnfGuildApplicationDisplay.Find("ToggleAuto").GetComponent<Toggle>().onValueChanged.AddListener((value)=>{
			// Stores only the requested value. UpdateGuildChangeAutoJoin commits it through this
			// method once the server confirms.
			m_bGuildAutoJoin = value;
			//요청시에 설정한 값을 success 메세지 받으면 저장
			m_guildControl.SendGuildChangeAutoJoin();
			});
	}

	/// <summary>
	/// Pending or current auto-join state, shared between the toggle listener and
	/// UpdateGuildChangeAutoJoin.
	/// </summary>
	private bool m_bGuildAutoJoin;
	#endregion


	/// <summary>
	/// 선택된 가입신청 정보를 초기화.
	/// </summary>
	private void RelieveSelectApplication()
	{
		// Requires the application overlay to have been initialised, since the select image is one
		// of its children.
		m_trnfGuildApplicationSelectImage.gameObject.SetActive(false);
		m_selectedApplication = null;
	}


	/// <summary>
	/// Toggle Index 에 따른 Display GameObject 리턴.
	/// </summary>
	/// <param name="nDisplayIndex"></param>
	/// <returns></returns>
	private GameObject GetDisplayObject(int nDisplayIndex)
	{
		// Maps a toggle index to a prefab name looked up through m_guildControl. Index 3 yields
		// the journal prefab with a guild and the invitation prefab without one; any other index
		// gives null.
		switch (nDisplayIndex)
		{
			case 0:
				return m_guildControl.GetGuildObject("DisplayMyGuild");
			case 1:
				return m_guildControl.GetGuildObject("DisplayGuildMember");
			case 2:
				return m_guildControl.GetGuildObject("DisplayGuildList");
			case 3:
				if (m_guildControl.HasGuild)
				{
					return m_guildControl.GetGuildObject("DisplayGuildHistory");
				}
				return m_guildControl.GetGuildObject("DisplayGuildInvitation");
			default:
				return null;
		}
	}

	#region 서버 응답 처리

	public void UpdateGuildMessageRegister()
	{
		// The server accepted the notice, so the panel leaves edit mode.
		GuildMessageApply();
	}

	public void UpdateGuildDisbandCancellation()
	{
		// Does nothing when display 0 was never created. Otherwise it hides the countdown and sets
		// the master's break label from the current IsDisbanding flag.
		if(m_trnfDisplay[0] != null)
		{
			m_trnfDisplay[0].Find("Section1/RemainingTime").gameObject.SetActive(false);
			StopCoroutine(UpdateTime());
			// 길드 마스터에게만 해산 상태에 따른 버튼 텍스트를 설정
			if(bIsGuildMaster)
			{
				if(Config.instance.SelectedPlayCharacter.Guild.IsDisbanding)
				{
						m_trnfDisplay[0].Find("ButtonBreak/Text").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_072"];
				}
				else
				{
						m_trnfDisplay[0].Find("ButtonBreak/Text").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_016"];
				}
			}
		}
	}

	public void UpdateGuildDisband()
	{
		// Only when display 0 exists: shows and draws the countdown, starts a per-frame UpdateTime
		// loop for it, and updates the master's break label.
		if (m_trnfDisplay[0] != null)
		{
			m_trnfDisplay[0].Find("Section1/RemainingTime/Text").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_236"];
			m_trnfDisplay[0].Find("Section1/RemainingTime").gameObject.SetActive(true);
			SetTime();
			StartCoroutine(UpdateTime());
			// 길드 마스터에게만 해산 상태에 따른 버튼 텍스트를 설정
			if(bIsGuildMaster)
			{
				if(Config.instance.SelectedPlayCharacter.Guild.IsDisbanding)
				{
						m_trnfDisplay[0].Find("ButtonBreak/Text").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_072"];
				}
				else
				{
						m_trnfDisplay[0].Find("ButtonBreak/Text").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_016"];
				}
			}
		}
	}

	public void UpdateGuildExit()
	{
		// The argument goes straight to SwitchGuild; this class reads no meaning from it.
		m_guildControl.SwitchGuild(10);
	}

	public void UpdateGuildBanish()
	{
		// Order matters. The card and model are removed while m_selectedMember still names the
		// banished member, and only then is the selection cleared. The rebuild afterwards shifts
		// the remaining cards into place by position.
		RemoveGuildMemberCard(m_selectedMember.AccountHeroId);
		// After a member-list reply, m_guildMemberList refers to this same list, so the member
		// disappears from both.
		Config.instance.SelectedPlayCharacter.Guild.GuildMemberList.Remove(m_selectedMember);
		// 길드원 정보 삭제.
		RelieveSelectMember();
		if (m_updatingGuildMember != null)
		{
			StopCoroutine(m_updatingGuildMember);
		}
		m_updatingGuildMember = StartCoroutine(UpdateGuildMemberCardList());
	}

    public void UpdateGuildInfo()
    {
        UpdateMyGuild();
    }

    private Text m_textRemainingTimeOtherGuild;
	/// <summary>
	/// Creates the overlay once, hides the guild list behind it, shows the overlay and fills it.
	/// </summary>
	public void UpdateGuildInfoOther(Guild guild)
	{
		// 길드조회창 한번도 생성된 적 없으면
		if(m_trnfGuildInfoDisplay == null)
		{
			CreateGuildInfoDisplay();
		}

		// 길드 목록 창 닫기
		if(m_trnfDisplay[2] != null)
		{
			m_trnfDisplay[2].gameObject.SetActive(false);
		}
		// 조회창 활성화 시키기
		m_trnfGuildInfoDisplay.gameObject.SetActive(true);

		// 조회창에 내용 채워넣기
		AssembleGuildInfoDisplay(guild);
	}

	public void UpdateGuildSearchByName(GuildCard guildCard)
	{
		RelieveSelectGuild();
		m_guildCardList.Clear();

		// 비어있지 않으면?
		if(guildCard.GuildId != string.Empty)
		{
			m_guildCardList.Add(guildCard);
		}

		// 기존 카드 리스트 Update 중이면, 중단
		// null 체크하는 이유는, 기존에 생성된 길드카드가 전혀 없을 수 있기 때문.
		if (m_updatingGuildList != null)
		{
			StopCoroutine(m_updatingGuildList);
		}
		m_updatingGuildList = StartCoroutine(UpdateGuildCardList());
	}

	public void UpdateGuildRequestGuildList(ClientCommon.PacketData.PDGuild[] guilds)
	{
	    // Rebuilds the models from the packet array and then clears the selection, so no selection
	    // survives into the new list.
	    m_guildCardList.Clear();
		for (int i = 0; i < guilds.Length; i++)
		{
		    m_guildCardList.Add(new GuildCard(guilds[i]));
		}

		RelieveSelectGuild();

		// 기존 카드 리스트 Update 중이면, 중단
		// null 체크하는 이유는, 기존에 생성된 길드카드가 전혀 없을 수 있기 때문.
		if (m_updatingGuildList != null)
		{
			StopCoroutine(m_updatingGuildList);
		}
		m_updatingGuildList = StartCoroutine(UpdateGuildCardList());
	}

	public void UpdateGuildRequestGuildMemberList()
	{
        // 서버로부터 읽어온 길드원 명단에 따라 멤버 리스트를 갱신
		m_guildMemberList = Config.instance.SelectedPlayCharacter.Guild.GuildMemberList;
		// 길드원 정보 삭제.
		RelieveSelectMember();
		if (m_updatingGuildMember != null)
		{
			StopCoroutine(m_updatingGuildMember);
		}
		m_updatingGuildMember = StartCoroutine(UpdateGuildMemberCardList());
	}

	public void UpdateGuildRequestApplyUserList(ClientCommon.PacketData.PDGuildApplyUser[] pdAppUsers)
	{
		// 서버로부터 읽어온 가입신청자 명단에 따라 리스트를 갱신
		m_guildApplicationList.Clear();
		// Each packet entry becomes one GuildApplication, in packet order, which is also card
		// order after the rebuild.
		for (int i = 0; i < pdAppUsers.Length; i++)
		{
			m_guildApplicationList.Add(new GuildApplication(pdAppUsers[i]));
		}
		// 선택 정보 삭제.
		RelieveSelectApplication();
		if (m_updatingApplication != null)
		{
			StopCoroutine(m_updatingApplication);
		}
		m_updatingApplication = StartCoroutine(UpdateApplicationListDisplay());
	}

	public void UpdateGuildApplyAccept()
	{
		// Requires m_selectedApplication to hold a value, which the card's button sets before the
		// request; Value on an empty nullable throws.
		RemoveGuildApplication(m_selectedApplication.Value.AccountHeroId);
		// List.Remove takes out the first entry equal to the stored value.
		m_guildApplicationList.Remove(m_selectedApplication.Value);
		RelieveSelectApplication();
	}

	public void UpdateGuildApplyRefuse()
	{
		RemoveGuildApplication(m_selectedApplication.Value.AccountHeroId);
		m_guildApplicationList.Remove(m_selectedApplication.Value);
		RelieveSelectApplication();
	}

	public void UpdateGuildApplyRefuseAll()
	{
		// Emptying the list lets the rebuild hide every card.
		m_guildApplicationList.Clear();
		RelieveSelectApplication();
		if (m_updatingApplication != null)
		{
			StopCoroutine(m_updatingApplication);
		}
		m_updatingApplication = StartCoroutine(UpdateApplicationListDisplay());
	}

	public void UpdateGuildInvite()
	{
		// Use Popup - nothing to do
	}

	public void UpdateGuildInviteByName()
	{
		Debug.Log("Receive Guild Inviteeeeeeeeeeeeeeeeeeeeeeeeee");
	}

    public void UpdateGuildActiveJournal(ClientCommon.PacketData.PDGuildActiveLog[] activeLogs)
    {
        Debug.Log("Receive Guild ActiveJournal : " + activeLogs.Length);

        // Requires InitGuildHistory to have created the list; the rebuild then fills the journal
        // cards in packet order.
        m_GuildActiveLogList.Clear();
        for (int i = 0; i < activeLogs.Length; i++)
        {
            m_GuildActiveLogList.Add(new GuildActiveLog(activeLogs[i]));
        }

        if (m_updatingHistory != null)
        {
            StopCoroutine(m_updatingHistory);
        }
        m_updatingHistory = StartCoroutine(UpdateGuildHistoryCardList());
    }

    public void UpdateGuildChangeAutoJoin()
    {
        // Commits the value that the toggle listener stored, now that the server has confirmed it.
        ChangeGuildAutoJoinState(m_bGuildAutoJoin);
    }

    // 선택한 길드원의 등급을 바꾼 뒤 멤버 리스트를 다시 요청한다.
    public void UpdateGuildChangeMemberGrade(int nGrade)
    {
        // Updates the cached model first, then asks for the full member list again.
        m_selectedMember.SetGrade(nGrade);
		m_guildControl.SendGuildRequestGuildMemberList();
    }

    /// <summary>
    /// After the mandate, bIsGuildMaster compares against the new MasterName. The refresh therefore
    /// switches the break button to the leave label for the former master, whose name no longer
    /// matches.
    /// </summary>
    public void UpdateGuildMandate()
    {
        // 위임받은 길드원의 등급을 길드 마스터로 변경
        m_selectedMember.SetGrade(1);
		// 길드정보에 Master 바꾸기
		Config.instance.SelectedPlayCharacter.Guild.MasterId = m_selectedMember.AccountHeroId;
		// 이름도 바꿔줌.
		Config.instance.SelectedPlayCharacter.Guild.MasterName = m_selectedMember.Name;
		// 길드 정보 화면 열려있으면 바로 갱신해줌
		if (m_trnfDisplay[0] != null)
		{
			UpdateMyGuild();
		}
        m_guildControl.SendGuildRequestGuildMemberList();
    }

    public void UpdateGuildApplicationReceivedEvent()
    {
        Debug.Log("Receive Guild Application");
    }

	public void UpdateGuildBanishedEvent()
	{
		// "길드에서 강제 퇴거당했습니다."
		m_guildControl.OpenNoticePopup(Config.instance.Dic["A27_TXT_104"]);
		// The notice is opened before the guild is torn down through m_guildControl.
		m_guildControl.DestroyGuild();
	}

	public void UpdateGuildDisbandedEvent()
	{
		// The guild switch happens first, then the notice popup is opened.
		m_guildControl.SwitchGuild(10);
		m_guildControl.OpenNoticePopup(Config.instance.Dic["A27_TXT_104"]);
	}

	public void UpdateGuildMemberGradeChanged(int nGrade)
	{
		// Redraws the cards from the guild's member list and clears the selection, the same way as
		// a member-list reply.
		m_guildMemberList = Config.instance.SelectedPlayCharacter.Guild.GuildMemberList;

		// 길드원 정보 삭제.
		RelieveSelectMember();
		if (m_updatingGuildMember != null)
		{
			StopCoroutine(m_updatingGuildMember);
		}
		m_updatingGuildMember = StartCoroutine(UpdateGuildMemberCardList());
	}

	#endregion

	public void DisplayToasting(string sMessage)
	{
		// Always a centred toast of type 0. It requires a subscriber, since a null event
		// invocation throws.
		ToastingEvent(sMessage, 0, ToastPosition.Center);
	}
}
