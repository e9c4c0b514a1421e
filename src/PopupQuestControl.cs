/*
 * Drives the quest popup's three tabs: main chapter quests, daily quests and suppression quests.
 * It reads progress from Config.instance and the selected character and writes it into UI objects
 * found by path under PopupBackground. Awake caches scene references, fills cached counters in
 * InitializeData and sets the fixed labels. A tab change then goes through OnValueChangedLeftMenu,
 * which instantiates the chosen DisplayN prefab, destroys the other two and fills the new one
 * through OnCreateDisplay. Outside callers use the Update* and Display* methods to redraw the open
 * display from the same cached fields, and button handlers send requests back through GameUI. The
 * chapter-buff popup, the all-complete confirmation and the monster preview are built when first
 * needed and then reused.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupQuestControl : MonoBehaviour {
	// events and delegates
	public delegate void SetPopupPageDelegate(int nPg);
	/// <summary>
	/// Raised by OnValueChangedLeftMenu with a different value for each tab it opens. It is invoked
	/// without a null check, so a handler must be subscribed before any tab is switched.
	/// </summary>
	public event SetPopupPageDelegate SetPopupPageEvent;

	/// <summary>
	/// Found once in Awake by the scene object name "GameUI". Toasts, info popups, quest requests,
	/// movement and closing the popup all go through it.
	/// </summary>
	GameUI _gameUI;
	/// <summary>
	/// Selected character cached in Awake. Other methods read the same data either through this
	/// field or straight from Config.instance.SelectedPlayCharacter, and use the two
	/// interchangeably.
	/// </summary>
	Character m_character;

	/// <summary>
	/// PopupBackground child of this object. Every toggle, display and label path in the class is
	/// looked up beneath it, so it must exist before InitString runs in Awake.
	/// </summary>
	Transform m_trnfBg = null;
	/// <summary>
	/// Monster preview rig created by DisplaySuppressionMob. It stays null until the suppression
	/// tab first shows an active round, and it is hidden whenever the main or daily tab is opened.
	/// </summary>
	Transform m_trnfMdl = null;
	/// <summary>
	/// Confirmation popup for finishing all daily rounds at once. Awake looks for an existing child
	/// with this name; if none is found, DisplayAllComplete instantiates one.
	/// </summary>
	Transform m_trnfCompleteMsg = null;
	/// <summary>
	/// Chapter buff popup. It is instantiated on the first DisplayPopupChapterReward and only
	/// reactivated after that.
	/// </summary>
	Transform m_trnfChapterBg = null;

	bool isToastRoutineRunning = false;

	/// <summary>
	/// The order here matters. m_trnfBg must be found before InitString writes labels under it, and
	/// m_character must be set before InitializeData looks up daily and suppression rewards through
	/// it.
	/// </summary>
	void Awake() {
		_gameUI = GameObject.Find("GameUI").GetComponent<GameUI>();
		m_character = Config.instance.SelectedPlayCharacter;
		m_trnfBg = transform.Find("PopupBackground");
		m_trnfCompleteMsg = transform.Find("PopupAllComplete");

		InitializeData();
		InitString();
	}

	/// <summary>
	/// Tab whose display is currently built (0 main, 1 daily, 2 suppression). MoveImmediately
	/// dispatches on this value.
	/// </summary>
	int m_nNowDisplayNum = 0;
	/// <summary>
	/// Last tab selected. InitializeData sets it to -1, so the first activation of any tab, tab 0
	/// included, passes the "differs from current" test in OnValueChangedLeftMenu.
	/// </summary>
	int m_nMenu = 0;
	/// <summary>
	/// <para> int m_QstPerChapter = chapter.mainQuestCount List </para>
	/// </summary>
	int[] m_QstPerChapter = null;
	/// <summary>
	/// Zero-based index into ChapterList of the chapter now in progress. It is also the highest
	/// page OnChangeChapterPages lets the player browse to.
	/// </summary>
	int m_nClearChapterNum = 0;
	/// <summary>
	/// Number of chapters. ClearQuestReward only moves to the next chapter while m_nClearChapterNum
	/// is below this value minus one.
	/// </summary>
	int m_nMaxChapterNum = 0;
	/// <summary>
	/// Index of the chapter page on screen. OnChangeChapterPages keeps it within
	/// 0..m_nClearChapterNum, and the buff popup reads it to choose which chapter's buffs to show.
	/// </summary>
	int m_nChapterPageNum;
	/// <summary>
	/// Size of the current chapter and the number of its quests finished. Their ratio fills the
	/// gauge only while the current chapter's page is showing.
	/// </summary>
	int m_nChapterQstMaxRound = 0;
	int m_nChapterClearQstRound = 0;
	
	string m_sChapterProgressTitle;
	long m_lnChpterRewardExp;
	int m_nChpterRewardGold;
	List<int> m_ChapterItem; 

	/// <summary>
	/// Number of stars drawn for the current daily round: the round's StarGrade, or 5 once
	/// IsStarGradeUp is set.
	/// </summary>
	int m_nDayQstGrade;
	/// <summary>
	/// Number of the active daily round (CurrentRound.No). Rounds shown as finished are this value
	/// minus one.
	/// </summary>
	int m_nDayQstClearRound;
	int m_nDayQstMaxRound;
	/// <summary>
	/// Diamonds needed to finish every remaining daily round at once. See the worked formula in
	/// InitializeData.
	/// </summary>
	int m_nNessesaryDia;
	/// <summary>
	/// Diamond price of the paid reward option for a single daily round. OnDayQuestCompleteReward
	/// checks the player's diamonds against it.
	/// </summary>
	int m_nDoubleExpDia;
	/// <summary>
	/// Per-round reward values. The exp shown is multiplied by two once the round's star grade has
	/// been upgraded.
	/// </summary>
	int m_nDayRewardExp;
	int m_nDayRewardStarEssense;
	/// <summary>
	/// Reward for the whole daily quest. Only the exp value is filled; UpdateDailyQuest writes it
	/// to the centre panel.
	/// </summary>
	int m_nDayFinalRewardExp;
	int m_nDayFinalRewardStarEssense;

	/// <summary>
	/// Active suppression round number and the total round count, displayed as (round - 1) of
	/// total.
	/// </summary>
	int m_nSuppressionClearRound;
	int m_nSuppressionMaxRound;
	/// <summary>
	/// Per-round exp and diamond rewards, plus the total diamond reward for finishing every
	/// suppression round, shown in the centre panel.
	/// </summary>
	int m_nSuppressionRewardExp;
	int m_nSuppressionRewardDia;
	int m_nSuppressionRewardTotalDia;

	/// <summary>
	/// Fills the cached counters once, from Awake. UpdateDailyQuestRound and
	/// UpdateSuppressionQuestRound later recompute the daily and suppression fields the same way.
	/// The chapter fields change only through ClearQuestReward.
	/// </summary>
	void InitializeData () {
		m_nMenu = -1;
		if(Config.instance.SelectedPlayCharacter.MainQuest != null)
		{
			// Exp and gold of the active main quest, shown in the right-centre panel of the main
			// display.
			m_lnChpterRewardExp = Config.instance.SelectedPlayCharacter.MainQuest.Exp;
			m_nChpterRewardGold = Config.instance.SelectedPlayCharacter.MainQuest.Gold;
		
			m_nMaxChapterNum = Config.instance.ChapterList.Count;

			// Snapshot of MainQuestCount for each chapter, by list position. OnChangeChapterPages
			// uses it to draw past chapters, and ClearQuestReward uses it to load the next
			// chapter's size.
			m_QstPerChapter = new int[Config.instance.ChapterList.Count];
			for(int ii=0; ii<m_QstPerChapter.Length; ii++)
			{
				m_QstPerChapter[ii] = Config.instance.ChapterList[ii].MainQuestCount;
			}
			// The loop adds one for each value below ChapterId - 1, so the result is ChapterId - 1
			// when ChapterId is at least 1, and 0 otherwise. For example, ChapterId 3 gives index
			// 2, the third ChapterList entry.
			m_nClearChapterNum = 0;
			for (int i = 0; i < Config.instance.SelectedPlayCharacter.MainQuest.ChapterId - 1; i++)
			{
				m_nClearChapterNum++;
			}
			// Read by list position here, so ChapterList is expected to be ordered with index k
			// holding ChapterId k + 1. The else branch searches for that same relation explicitly.
			m_nChapterQstMaxRound = Config.instance.ChapterList[m_nClearChapterNum].MainQuestCount;
			m_nChapterClearQstRound = Config.instance.ChapterList[m_nClearChapterNum].CompletedCount;
            m_sChapterProgressTitle = Config.instance.SelectedPlayCharacter.MainQuest.Name;
		}
		else
		{
			// With no active main quest, the chapter index comes from the last completed chapter
			// and is clamped to the final entry. With 5 chapters, last completed 3 gives index 2;
			// last completed 5 or more gives index 4.
			m_nMaxChapterNum = Config.instance.ChapterList.Count;
			if(m_nMaxChapterNum > Config.instance.SelectedPlayCharacter.LastCompletedMainChapterId)
				m_nClearChapterNum = Config.instance.SelectedPlayCharacter.LastCompletedMainChapterId - 1;
			else
				m_nClearChapterNum = Config.instance.ChapterList.Count - 1;

			// Matches ChapterId == index + 1, so a chapter with that id must exist for these two
			// lookups to return a value.
			m_nChapterQstMaxRound = Config.instance.ChapterList.Find(a => a.ChapterId == m_nClearChapterNum + 1).MainQuestCount;
			m_nChapterClearQstRound = Config.instance.ChapterList.Find(a => a.ChapterId == m_nClearChapterNum + 1).CompletedCount;

			m_QstPerChapter = new int[Config.instance.ChapterList.Count];
			for(int ii=0; ii<m_QstPerChapter.Length; ii++)
			{
				m_QstPerChapter[ii] = Config.instance.ChapterList[ii].MainQuestCount;
			}
		}

		// Daily fields are filled only when a daily quest with an active round exists. Otherwise
		// they stay zero until UpdateDailyQuestRound sets them.
		if(Config.instance.SelectedPlayCharacter.DailyQuest != null && Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound != null)
		{
			m_nDayQstMaxRound = Config.instance.GameConfig.DailyQuestRoundCount;
			m_nDayQstClearRound = Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound.No;
			// Per-round price times the rounds left, the current one included. With 10 rounds,
			// round 4 active and 10 diamonds per round: 10 × (10 − (4 − 1)) = 70.
			m_nNessesaryDia = Config.instance.GameConfig.DailyQuestClearUnOwnDiaPerRound * (Config.instance.GameConfig.DailyQuestRoundCount - (m_nDayQstClearRound - 1));
			m_nDoubleExpDia = Config.instance.GameConfig.DailyQuestRoundClearUnOwnDia;
			// Both round reward values come from the entry whose RewardId matches the current
			// round. The final exp comes from the quest-level reward list, matched by the daily
			// quest's RewardId.
			m_nDayRewardExp = Config.instance.DailyQuestRoundRewardList.Find(a => a.RewardId == m_character.DailyQuest.CurrentRound.RewardId).Exp;
			m_nDayRewardStarEssense = Config.instance.DailyQuestRoundRewardList.Find(a => a.RewardId == m_character.DailyQuest.CurrentRound.RewardId).StarEssense;
			m_nDayFinalRewardExp = Config.instance.DailyQuestRewardList.Find(a => a.RewardId == m_character.DailyQuest.RewardId).Exp;
			// An upgraded round counts as full five stars no matter what its stored StarGrade
			// holds.
			if(!m_character.DailyQuest.CurrentRound.IsStarGradeUp)
			{
				m_nDayQstGrade = m_character.DailyQuest.CurrentRound.StarGrade;
			}
			else
			{
				m_nDayQstGrade = 5;
			}
		}

		// Suppression fields are filled only while a round is active. Once every round is done,
		// CurrentRound is null and they stay zero.
		if(Config.instance.SelectedPlayCharacter.SuppressionQuest != null && Config.instance.SelectedPlayCharacter.SuppressionQuest.CurrentRound != null)
		{
			m_nSuppressionMaxRound = Config.instance.GameConfig.SuppressionQuestRoundCount;
			m_nSuppressionClearRound = Config.instance.SelectedPlayCharacter.SuppressionQuest.CurrentRound.No;
			m_nSuppressionRewardTotalDia = Config.instance.GameConfig.SuppressionQuestRewardOwnDia;

			// One lookup supplies both the per-round exp and the diamond reward of the current
			// suppression round.
			var sqrr = Config.instance.SuppressionQuestRoundRewardList.Find(a => a.RewardId == m_character.SuppressionQuest.CurrentRound.RewardId);
			m_nSuppressionRewardExp = sqrr.Exp;
			m_nSuppressionRewardDia = sqrr.OwnDia;
		}
	}

	/// <summary>
	/// Sets the window title and the three tab labels from Config.instance.Dic by key. Display
	/// contents are not touched, because each display is instantiated later.
	/// </summary>
	public void InitString () {
		m_trnfBg.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A08_NAME_001"];

		m_trnfBg.Find("Toggles/Toggle0/Label").GetComponent<Text>().text = Config.instance.Dic["A08_BTN_001"];
		m_trnfBg.Find("Toggles/Toggle1/Label").GetComponent<Text>().text = Config.instance.Dic["A08_BTN_002"];
		m_trnfBg.Find("Toggles/Toggle2/Label").GetComponent<Text>().text = Config.instance.Dic["A08_BTN_003"];
	}

	/// <summary>
	/// Static labels of the main display. OnCreateDisplay calls this right after instantiating
	/// Display0, since these paths only resolve while that display exists.
	/// </summary>
	private void InitStringDisplay0()
	{
		//ImageCenterBg
		m_trnfBg.Find("Displays/Display0/ImageCenterBg/ButtonChapterComplete/Text").GetComponent<Text>().text = Config.instance.Dic["A08_BTN_004"];
		//ImageRightBottomBg
		m_trnfBg.Find("Displays/Display0/ImageRightBottomBg/ButtonMoveImmediately/Text").GetComponent<Text>().text = Config.instance.Dic["A08_BTN_005"];
		//ImageRightUpperBg
		m_trnfBg.Find("Displays/Display0/ImageRightUpperBg/ImageQuestMission/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A08_TXT_002"];
		m_trnfBg.Find("Displays/Display0/ImageRightCenterBg/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A08_TXT_004"];
	}
	/// <summary>
	/// Static labels of the daily display. Only the diamond reward button is formatted, with the
	/// per-round diamond price from GameConfig inserted into its dictionary pattern.
	/// </summary>
	private void InitStringDisplay1()
	{
		//ImageCenterBg
		m_trnfBg.Find("Displays/Display1/ImageCenterBg/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A08_TXT_007"];
		m_trnfBg.Find("Displays/Display1/ImageCenterBg/ImageAllCompleteBg/TextExplain").GetComponent<Text>().text = Config.instance.Dic["A08_TXT_008"];
		m_trnfBg.Find("Displays/Display1/ImageCenterBg/ImageAllCompleteBg/ImageSpendDia/TextSpend").GetComponent<Text>().text = Config.instance.Dic["A08_TXT_009"];
		m_trnfBg.Find("Displays/Display1/ImageCenterBg/ImageAllCompleteBg/ImageRound/Text").GetComponent<Text>().text = Config.instance.Dic["A08_TXT_010"];

		//ImageRightCenterBg
		m_trnfBg.Find("Displays/Display1/ImageRightUpperBg/ImageQuestMission/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A08_TXT_013"];
		m_trnfBg.Find("Displays/Display1/ImageRightCenterBg/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A08_TXT_015"];
		//ImageRightBottomBg
		m_trnfBg.Find("Displays/Display1/ImageRightBottomBg/TextGrade").GetComponent<Text>().text = Config.instance.Dic["A08_TXT_036"];
		m_trnfBg.Find("Displays/Display1/ImageRightBottomBg/TextGradeUp").GetComponent<Text>().text = Config.instance.Dic["A08_TXT_037"];

		m_trnfBg.Find("Displays/Display1/ImageCenterBg/ImageRewardBg/ImageComplete/Text").GetComponent<Text>().text = Config.instance.Dic["A08_TXT_017"];
		m_trnfBg.Find("Displays/Display1/ImageRightUpperBg/ImageQuestMission/TextComplete").GetComponent<Text>().text = Config.instance.Dic["A08_TXT_019"];
		
		m_trnfBg.Find("Displays/Display1/ImageRightBottomBg/ButtonMoveImmediately/Text").GetComponent<Text>().text = Config.instance.Dic["A08_BTN_007"];
		m_trnfBg.Find("Displays/Display1/ImageRightBottomBg/ButtonGradeUp/Text").GetComponent<Text>().text = Config.instance.Dic["A08_BTN_008"];
		//ImageCenterBg
		m_trnfBg.Find("Displays/Display1/ImageCenterBg/ImageAllCompleteBg/ButtonAllComplete/Text").GetComponent<Text>().text = Config.instance.Dic["A08_BTN_006"];
		//ImageRightBottomBg
		m_trnfBg.Find("Displays/Display1/ImageRightBottomBg/ImageCompensations/ButtonNormal/Text").GetComponent<Text>().text = Config.instance.Dic["A08_BTN_016"];
		m_trnfBg.Find("Displays/Display1/ImageRightBottomBg/ImageCompensations/ButtonDia/Text").GetComponent<Text>().text =
			string.Format(Config.instance.Dic["A08_BTN_011"],  Config.instance.GameConfig.DailyQuestRoundClearUnOwnDia);
	}
	/// <summary>
	/// Static labels of the suppression display, called by OnCreateDisplay right after Display2 is
	/// instantiated.
	/// </summary>
	private void InistStringDisplay2()
	{
		//ImageCenterBg
		m_trnfBg.Find("Displays/Display2/ImageCenterBg/ImageCompleteDisplay/ImageRound/Text").GetComponent<Text>().text = Config.instance.Dic["A08_TXT_020"];
		m_trnfBg.Find("Displays/Display2/ImageCenterBg/ImageCompleteDisplay/ImageReward/TextReward").GetComponent<Text>().text = Config.instance.Dic["A08_TXT_022"];
		
		//ImageRightCenterBg
		m_trnfBg.Find("Displays/Display2/ImageRightUpperBg/ImageQuestMission/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A08_TXT_024"];
		m_trnfBg.Find("Displays/Display2/ImageRightCenterBg/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A08_TXT_026"];
		m_trnfBg.Find("Displays/Display2/ImageRightBottomBg/ButtonMoveImmediately/Text").GetComponent<Text>().text = Config.instance.Dic["A08_BTN_012"];
		m_trnfBg.Find("Displays/Display2/ImageRightBottomBg/ButtonCompleteImmediately/Text").GetComponent<Text>().text = Config.instance.Dic["A08_BTN_013"];
		m_trnfBg.Find("Displays/Display2/ImageRightUpperBg/ImageQuestMission/TextComplete").GetComponent<Text>().text = Config.instance.Dic["A08_TXT_028"];
	}

	/// <summary>
	/// Sets up the main display's chapter gauge and page buttons, then shows the current chapter.
	/// OnCreateDisplay calls it after the quest texts are written.
	/// </summary>
	public void InitDisplayView()
	{
		// The float cast keeps the fraction: 3 of 8 quests gives 0.375, where integer division
		// would give 0.
		m_trnfBg.Find("Displays/Display0/ImageCenterBg/ImageGaugeBg").GetComponent<Slider>().value = ((float)m_nChapterClearQstRound / m_nChapterQstMaxRound);
		// The back button passes 1 and the forward button 2. OnChangeChapterPages turns these into
		// a step of -1 or +1.
		m_trnfBg.Find("Displays/Display0/ImageCenterBg/ButtonBeforePage").GetComponent<Button>().onClick.AddListener(() => OnChangeChapterPages(1));
		m_trnfBg.Find("Displays/Display0/ImageCenterBg/ButtonAfterPage").GetComponent<Button>().onClick.AddListener(() => OnChangeChapterPages(2));

		// Without an active main quest, the move button and the exp and gold reward rows are
		// hidden. With one, they are explicitly shown again.
		if(Config.instance.SelectedPlayCharacter.MainQuest == null)
		{
			m_trnfBg.Find("Displays/Display0/ImageRightBottomBg/ButtonMoveImmediately").gameObject.SetActive(false);
			m_trnfBg.Find("Displays/Display0/ImageRightCenterBg/ImageExp").gameObject.SetActive(false);
			m_trnfBg.Find("Displays/Display0/ImageRightCenterBg/ImageGold").gameObject.SetActive(false);
		}
		else
		{
			m_trnfBg.Find("Displays/Display0/ImageRightBottomBg/ButtonMoveImmediately").gameObject.SetActive(true);
			m_trnfBg.Find("Displays/Display0/ImageRightCenterBg/ImageExp").gameObject.SetActive(true);
			m_trnfBg.Find("Displays/Display0/ImageRightCenterBg/ImageGold").gameObject.SetActive(true);
		}

		// Type 0 resets the page to the current chapter and refreshes buttons, gauge and chapter
		// text to match.
		OnChangeChapterPages(0);
	}

	/// <summary>
	/// Writes the main quest's mission line. Types not listed in the switch leave the line as it
	/// was.
	/// </summary>
	public void SetMainQuestText()
	{
		if(Config.instance.SelectedPlayCharacter.MainQuest != null)
		{
			var mainQuest = Config.instance.SelectedPlayCharacter.MainQuest;

			// Conversation quests always show CompleteGuide. The other types show a target text
			// until their goal is met.
			switch(mainQuest.Type)
			{
				case (int)MainQuestType.Conversation:
                    m_trnfBg.Find("Displays/Display0/ImageRightUpperBg/ImageQuestMission/TextMission/Text0").GetComponent<Text>().text = mainQuest.CompleteGuide;
                    break;
				// TargetGuide is formatted with (killed, required). For example 3 and 10 fill its
				// two placeholders; once killed reaches required, CompleteGuide replaces it.
				case (int)MainQuestType.Hunting:
					if(mainQuest.MonsterKilledCount < mainQuest.MonsterCount)
						m_trnfBg.Find("Displays/Display0/ImageRightUpperBg/ImageQuestMission/TextMission/Text0").GetComponent<Text>().text = string.Format(mainQuest.TargetGuide, mainQuest.MonsterKilledCount, mainQuest.MonsterCount);
					else
						m_trnfBg.Find("Displays/Display0/ImageRightUpperBg/ImageQuestMission/TextMission/Text0").GetComponent<Text>().text = mainQuest.CompleteGuide;
					break;
				// Same pattern as hunting, comparing held items with the required count.
				case (int)MainQuestType.Collect:
					if(mainQuest.HoldItemCount < mainQuest.ItemCount)
						m_trnfBg.Find("Displays/Display0/ImageRightUpperBg/ImageQuestMission/TextMission/Text0").GetComponent<Text>().text = string.Format(mainQuest.TargetGuide, mainQuest.HoldItemCount, mainQuest.ItemCount);
					else
						m_trnfBg.Find("Displays/Display0/ImageRightUpperBg/ImageQuestMission/TextMission/Text0").GetComponent<Text>().text = mainQuest.CompleteGuide;
					break;
				// Transmission and Sacrifice share one branch that depends only on the
				// ObjectiveCompleted flag.
				case (int)MainQuestType.Transmission:
				case (int)MainQuestType.Sacrifice:
					if(mainQuest.ObjectiveCompleted)
						m_trnfBg.Find("Displays/Display0/ImageRightUpperBg/ImageQuestMission/TextMission/Text0").GetComponent<Text>().text = mainQuest.CompleteGuide;
					else
						m_trnfBg.Find("Displays/Display0/ImageRightUpperBg/ImageQuestMission/TextMission/Text0").GetComponent<Text>().text = mainQuest.TargetGuide;
					break;
			}
		}
		else
		{
			// With no active main quest, a dictionary text takes the mission line's place.
			m_trnfBg.Find("Displays/Display0/ImageRightUpperBg/ImageQuestMission/TextMission/Text0").GetComponent<Text>().text = Config.instance.Dic["A08_TXT_006"];
		}
	}

	public void InitChapterView()
	{
	}

	//Create Display
	public void OnCreateDisplay(int nDisplayNum)
	{
		// Loads the DisplayN prefab from the "gui_quests" bundle, places it under Displays and
		// fills it for its tab. OnValueChangedLeftMenu destroys any older copy around this call.
		Transform trnfDisplays = m_trnfBg.Find("Displays");
		Transform trnfDisplay = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_quests", "Display" + nDisplayNum).transform) as Transform;
		trnfDisplay.SetParent(trnfDisplays);
		// Instantiate appends "(Clone)" to the name. Renaming is what lets every
		// "Displays/DisplayN" path in this class find the new object.
		trnfDisplay.name = "Display" + nDisplayNum;
		RectTransform rtrnfDisplay = trnfDisplay.GetComponent<RectTransform>();
		// SetParent keeps world placement by default, so the anchored position and scale are reset
		// to sit at the parent's origin at unit scale.
		rtrnfDisplay.anchoredPosition3D = Vector3.zero;
		rtrnfDisplay.localScale = Vector3.one;

		switch(nDisplayNum)
		{
			case 0:	//Main Quests
				InitStringDisplay0();
				// Removing before adding leaves exactly one listener on each button, even if this
				// runs again on the same object.
				m_trnfBg.Find("Displays/Display0/ImageCenterBg/ButtonChapterComplete").GetComponent<Button>().onClick.RemoveAllListeners();
				m_trnfBg.Find("Displays/Display0/ImageCenterBg/ButtonChapterComplete").GetComponent<Button>().onClick.AddListener(() => DisplayChapterReward());

				m_trnfBg.Find("Displays/Display0/ImageRightBottomBg/ButtonMoveImmediately").GetComponent<Button>().onClick.RemoveAllListeners();
				m_trnfBg.Find("Displays/Display0/ImageRightBottomBg/ButtonMoveImmediately").GetComponent<Button>().onClick.AddListener(() => MoveImmediately());

				// A MainQuestId of int.MaxValue gets a dictionary title instead of "id.name".
				// Otherwise, for example, id 12 with title "X" gives "12.X".
				if (Config.instance.SelectedPlayCharacter.MainQuestId == int.MaxValue)
				{
                    m_trnfBg.Find("Displays/Display0/ImageRightUpperBg/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A08_TXT_052"];
				}
				else
				{
					m_trnfBg.Find("Displays/Display0/ImageRightUpperBg/ImageTitle/Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.MainQuestId + "." + m_sChapterProgressTitle;
				}
				// Same chapter gauge text that OnChangeChapterPages and ClearQuestReward rewrite,
				// here with finished and total quests of the current chapter.
				m_trnfBg.Find("Displays/Display0/ImageCenterBg/ImageGaugeBg/Text").GetComponent<Text>().text = 
					string.Format(Config.instance.Dic["A08_TXT_001"],
							 	  m_nChapterClearQstRound,
							 	  m_nChapterQstMaxRound);
				// "#,###" groups thousands, so 12345 becomes "12,345". A zero renders as an empty
				// string under this .NET custom format.
				m_trnfBg.Find("Displays/Display0/ImageRightCenterBg/ImageExp/Text").GetComponent<Text>().text = m_lnChpterRewardExp.ToString("#,###");
				m_trnfBg.Find("Displays/Display0/ImageRightCenterBg/ImageGold/Text").GetComponent<Text>().text = m_nChpterRewardGold.ToString("#,###");
				// Order: mission text, then the gauge and page view, then the reward slots.
				SetMainQuestText();
				InitDisplayView();
				DisplayMainQuestRewardItems();
				break;
			case 1:	//Day Quests
				InitStringDisplay1();
				// Runs before listeners are attached. Depending on quest state it fills the
				// panels, hides them for a not-yet-started quest, or switches to the all-complete
				// layout.
				UpdateDailyQuestRound();
				m_trnfBg.Find("Displays/Display1/ImageCenterBg/ImageAllCompleteBg/ButtonAllComplete").GetComponent<Button>().onClick.RemoveAllListeners();
				m_trnfBg.Find("Displays/Display1/ImageCenterBg/ImageAllCompleteBg/ButtonAllComplete").GetComponent<Button>().onClick.AddListener(OnDayQuestAllCompleteButtonListener);
				m_trnfBg.Find("Displays/Display1/ImageRightBottomBg/ButtonGradeUp").GetComponent<Button>().onClick.RemoveAllListeners();
				m_trnfBg.Find("Displays/Display1/ImageRightBottomBg/ButtonGradeUp").GetComponent<Button>().onClick.AddListener(() => OnQuestGradeUp());

				m_trnfBg.Find("Displays/Display1/ImageRightBottomBg/ButtonMoveImmediately").GetComponent<Button>().onClick.RemoveAllListeners();
				m_trnfBg.Find("Displays/Display1/ImageRightBottomBg/ButtonMoveImmediately").GetComponent<Button>().onClick.AddListener(() => MoveImmediately());
				// Star row and total reward items need a daily quest. The stars use m_nDayQstGrade
				// as last set by InitializeData or UpdateDailyQuestRound.
				if(Config.instance.SelectedPlayCharacter.DailyQuest != null)
				{
					OnCreateQuestGrade(m_nDayQstGrade);
					DisplayDayQuestTotalItems();
				}
				break;
			case 2:	//Subjugation Quests
				InistStringDisplay2();
				// Fills the suppression panels, or the waiting or finished layout, and loads the
				// monster preview when a round is active.
				UpdateSuppressionQuestRound();
				m_trnfBg.Find("Displays/Display2/ImageRightBottomBg/ButtonMoveImmediately").GetComponent<Button>().onClick.RemoveAllListeners();
				m_trnfBg.Find("Displays/Display2/ImageRightBottomBg/ButtonMoveImmediately").GetComponent<Button>().onClick.AddListener(() => MoveImmediately());
				break;
		}	
	}

	/// <summary>
	/// Opens a tab from code by switching its toggle on and calling the handler directly. Daily or
	/// suppression requested without that quest falls back to the main tab. If the toggle's own
	/// change event also reaches OnValueChangedLeftMenu, the m_nMenu check turns the second call
	/// into a no-op.
	/// </summary>
	public void DisplaySetPage(int type)
	{
		switch(type)
		{
			case 0:
				Toggle t0  = m_trnfBg.Find("Toggles/Toggle0").GetComponent<Toggle>();
				t0.isOn = true;
				OnValueChangedLeftMenu(t0);
				break;
			case 1:
				Toggle t1  = m_trnfBg.Find("Toggles/Toggle1").GetComponent<Toggle>();
				if (Config.instance.SelectedPlayCharacter.DailyQuest != null)
				{
					t1.isOn = true;
					OnValueChangedLeftMenu(t1);
				}
				else
				{
					m_trnfBg.Find("Toggles/Toggle0").GetComponent<Toggle>().isOn = true;
					OnValueChangedLeftMenu(m_trnfBg.Find("Toggles/Toggle0").GetComponent<Toggle>());
				}
				break;
			case 2:
				Toggle t2  = m_trnfBg.Find("Toggles/Toggle2").GetComponent<Toggle>();
				if (Config.instance.SelectedPlayCharacter.SuppressionQuest != null)
				{
					t2.isOn = true;
					OnValueChangedLeftMenu(t2);
				}
				else
				{
					m_trnfBg.Find("Toggles/Toggle0").GetComponent<Toggle>().isOn = true;
					OnValueChangedLeftMenu(m_trnfBg.Find("Toggles/Toggle0").GetComponent<Toggle>());
				}
				break;
		}
	}

	/// <summary>
	/// Tab switch handler. It rebuilds the chosen display from scratch, removes the others,
	/// restyles the tab labels and adjusts the monster preview.
	/// </summary>
	public void OnValueChangedLeftMenu(Toggle toggle)
	{
		int nNum = 0;
		Text textLabel = toggle.transform.Find("Label").GetComponent<Text>();
		// The tab index is the last character of the toggle's name: "Toggle2" gives 2. Toggle
		// names must therefore end in a single digit.
		nNum = int.Parse(toggle.name.Substring(toggle.name.Length-1));
		
		// Switching a toggle off, or reselecting the tab already open, does nothing, so the
		// display is not rebuilt.
		if(toggle.isOn != false && nNum != m_nMenu)
		{
			switch(nNum)
			{
				case 0:
					m_nMenu = nNum;
					m_nNowDisplayNum = m_nMenu;
					// Display0 is created fresh on every visit, with any earlier copy destroyed,
					// so its contents reflect the state at that moment.
					if(m_trnfBg.Find("Displays/Display0") != null)
					{
						Destroy(m_trnfBg.Find("Displays/Display0").gameObject);
						OnCreateDisplay(0); 
					}
					else
					{
						OnCreateDisplay(0); 
					}
					
					// Only the chosen display is kept. The other two are destroyed if present.
					if(m_trnfBg.Find("Displays/Display1") != null)
					{
						Destroy(m_trnfBg.Find("Displays/Display1").gameObject);
					}

					if(m_trnfBg.Find("Displays/Display2") != null)
					{
						Destroy(m_trnfBg.Find("Displays/Display2").gameObject);
					}

					//Menu
					m_trnfBg.Find("Toggles/Toggle0/Label").GetComponent<Text>().fontSize = 32;
					// The selected tab label gets size 32, a dark colour and its Outline. The
					// other two labels get size 30, a lighter colour and no outline. The same
					// pattern repeats in the other two cases.
					m_trnfBg.Find("Toggles/Toggle0/Label").GetComponent<Text>().resizeTextMaxSize = 32;
					m_trnfBg.Find("Toggles/Toggle0/Label").GetComponent<Text>().color = new Color32(109, 60, 30, 255);
					m_trnfBg.Find("Toggles/Toggle0/Label").GetComponent<Text>().GetComponent<Outline>().enabled = true;
					
					m_trnfBg.Find("Toggles/Toggle1/Label").GetComponent<Text>().fontSize = 30;
					m_trnfBg.Find("Toggles/Toggle1/Label").GetComponent<Text>().resizeTextMaxSize = 30;
					m_trnfBg.Find("Toggles/Toggle1/Label").GetComponent<Text>().color = new Color32(219, 167, 113, 255);
					m_trnfBg.Find("Toggles/Toggle1/Label").GetComponent<Text>().GetComponent<Outline>().enabled = false;

					m_trnfBg.Find("Toggles/Toggle2/Label").GetComponent<Text>().fontSize = 30;
					m_trnfBg.Find("Toggles/Toggle2/Label").GetComponent<Text>().resizeTextMaxSize = 30;
					m_trnfBg.Find("Toggles/Toggle2/Label").GetComponent<Text>().color = new Color32(219, 167, 113, 255);
					m_trnfBg.Find("Toggles/Toggle2/Label").GetComponent<Text>().GetComponent<Outline>().enabled = false;

					// The monster preview belongs to the suppression tab, so it is hidden here.
					if(m_trnfMdl != null)
					{
						m_trnfMdl.gameObject.SetActive(false);
					}
					// Each tab raises the page event with its own value: tab 0 here, with 801 and
					// 802 used below for the daily and suppression tabs.
					SetPopupPageEvent(800);
					break;
				case 1:
					// While the daily menu is locked, a toast appears and the previous tab's
					// toggle is switched back on. m_nMenu is unchanged, so no display is rebuilt.
					if(!_gameUI.IsMenuActivated(SettingMenu.QuestDay))
					{	
						_gameUI.DisplayToastMessage(Config.instance.Dic["A03_TXT_280"], 0, ToastPosition.Center);
						m_trnfBg.Find("Toggles/Toggle" + m_nMenu).GetComponent<Toggle>().isOn = true;
					}
					else
					{
						m_nMenu = nNum;
						m_nNowDisplayNum = m_nMenu;
						if(m_trnfBg.Find("Displays/Display1") != null)
						{
							Destroy(m_trnfBg.Find("Displays/Display1").gameObject);
							OnCreateDisplay(1);
						}
						else
						{
							OnCreateDisplay(1);
						}

						if(m_trnfBg.Find("Displays/Display0") != null)
						{
							Destroy(m_trnfBg.Find("Displays/Display0").gameObject);
						}
						if(m_trnfBg.Find("Displays/Display2") != null)
						{
							Destroy(m_trnfBg.Find("Displays/Display2").gameObject);
						}

						//Menu
						m_trnfBg.Find("Toggles/Toggle0/Label").GetComponent<Text>().fontSize = 30;
						m_trnfBg.Find("Toggles/Toggle0/Label").GetComponent<Text>().resizeTextMaxSize = 30;
						m_trnfBg.Find("Toggles/Toggle0/Label").GetComponent<Text>().color = new Color32(219, 167, 113, 255);
						m_trnfBg.Find("Toggles/Toggle0/Label").GetComponent<Text>().GetComponent<Outline>().enabled = false;
						
						m_trnfBg.Find("Toggles/Toggle1/Label").GetComponent<Text>().fontSize = 32;
						m_trnfBg.Find("Toggles/Toggle1/Label").GetComponent<Text>().resizeTextMaxSize = 32;
						m_trnfBg.Find("Toggles/Toggle1/Label").GetComponent<Text>().color = new Color32(109, 60, 30, 255);
						m_trnfBg.Find("Toggles/Toggle1/Label").GetComponent<Text>().GetComponent<Outline>().enabled = true;

						m_trnfBg.Find("Toggles/Toggle2/Label").GetComponent<Text>().fontSize = 30;
						m_trnfBg.Find("Toggles/Toggle2/Label").GetComponent<Text>().resizeTextMaxSize = 30;
						m_trnfBg.Find("Toggles/Toggle2/Label").GetComponent<Text>().color = new Color32(219, 167, 113, 255);
						m_trnfBg.Find("Toggles/Toggle2/Label").GetComponent<Text>().GetComponent<Outline>().enabled = false;
						
						if(m_trnfMdl != null)
						{
							m_trnfMdl.gameObject.SetActive(false);
						}
						SetPopupPageEvent(801);
						// After the daily display is open, GameUI is told to remove quest popup 1.
						_gameUI.RemoveQuestPopup(1);
					}	
					break;
				case 2:
					// Same gate as the daily tab, checked against the suppression menu setting.
					if(!_gameUI.IsMenuActivated(SettingMenu.QuestSubjugation))
					{
						_gameUI.DisplayToastMessage(Config.instance.Dic["A03_TXT_280"], 0, ToastPosition.Center);
						m_trnfBg.Find("Toggles/Toggle" + m_nMenu).GetComponent<Toggle>().isOn = true;
					}
					else
					{
						m_nMenu = nNum;
						m_nNowDisplayNum = m_nMenu;
						if(m_trnfBg.Find("Displays/Display2") != null)
						{
							Destroy(m_trnfBg.Find("Displays/Display2").gameObject);
							OnCreateDisplay(2);
						}
						else
						{
							OnCreateDisplay(2);
						}

						if(m_trnfBg.Find("Displays/Display0") != null)
						{
							Destroy(m_trnfBg.Find("Displays/Display0").gameObject);
						}
						if(m_trnfBg.Find("Displays/Display1") != null)
						{
							Destroy(m_trnfBg.Find("Displays/Display1").gameObject);
						}

						//Menu
						m_trnfBg.Find("Toggles/Toggle0/Label").GetComponent<Text>().fontSize = 30;
						m_trnfBg.Find("Toggles/Toggle0/Label").GetComponent<Text>().resizeTextMaxSize = 30;
						m_trnfBg.Find("Toggles/Toggle0/Label").GetComponent<Text>().color = new Color32(219, 167, 113, 255);
						m_trnfBg.Find("Toggles/Toggle0/Label").GetComponent<Text>().GetComponent<Outline>().enabled = false;
						
						m_trnfBg.Find("Toggles/Toggle1/Label").GetComponent<Text>().fontSize = 30;
						m_trnfBg.Find("Toggles/Toggle1/Label").GetComponent<Text>().resizeTextMaxSize = 30;
						m_trnfBg.Find("Toggles/Toggle1/Label").GetComponent<Text>().color = new Color32(219, 167, 113, 255);
						m_trnfBg.Find("Toggles/Toggle1/Label").GetComponent<Text>().GetComponent<Outline>().enabled = false;

						m_trnfBg.Find("Toggles/Toggle2/Label").GetComponent<Text>().fontSize = 32;
						m_trnfBg.Find("Toggles/Toggle2/Label").GetComponent<Text>().resizeTextMaxSize = 32;
						m_trnfBg.Find("Toggles/Toggle2/Label").GetComponent<Text>().color = new Color32(109, 60, 30, 255);
						m_trnfBg.Find("Toggles/Toggle2/Label").GetComponent<Text>().GetComponent<Outline>().enabled = true;

						// The preview, once created, is shown again, unless the suppression quest
						// exists but has no active round.
						if(m_trnfMdl != null)
						{
							m_trnfMdl.gameObject.SetActive(true);
							if(Config.instance.SelectedPlayCharacter.SuppressionQuest != null && Config.instance.SelectedPlayCharacter.SuppressionQuest.CurrentRound == null)
							{
								m_trnfMdl.gameObject.SetActive(false);
							}
						}
						SetPopupPageEvent(802);
						// After the suppression display is open, GameUI is told to remove quest
						// popup 2.
						_gameUI.RemoveQuestPopup(2);
					}
					break;
			}
		}
	}
	/// <summary>
	/// Moves the chapter page by type (0 reset to current, 1 back, 2 forward), clamps it, toggles
	/// the page buttons and redraws the gauge and chapter text for that page.
	/// </summary>
	public void OnChangeChapterPages(int type)
	{
		switch(type)
		{
			case 0:	
				m_nChapterPageNum = m_nClearChapterNum;
				break;
			case 1:
				m_nChapterPageNum -= 1;			
				break;
			case 2:
				m_nChapterPageNum += 1;
				break;
		}
		
		// Lower clamp: page 0 hides the back button.
		if(m_nChapterPageNum <= 0)
		{
			m_nChapterPageNum = 0;
			m_trnfBg.Find("Displays/Display0/ImageCenterBg/ButtonBeforePage").gameObject.SetActive(false);
		}
		else
		{
			m_trnfBg.Find("Displays/Display0/ImageCenterBg/ButtonBeforePage").gameObject.SetActive(true);
		}
		
		// Upper clamp at the current chapter. With index 2, pages run 0..2, and forward from 2
		// stays at 2 with the forward button hidden. The current page shows live progress.
		if(m_nChapterPageNum >= m_nClearChapterNum)
		{
			m_nChapterPageNum = m_nClearChapterNum;
			m_trnfBg.Find("Displays/Display0/ImageCenterBg/ButtonAfterPage").gameObject.SetActive(false);
			m_trnfBg.Find("Displays/Display0/ImageCenterBg/ImageGaugeBg").GetComponent<Slider>().value = ((float)m_nChapterClearQstRound / m_nChapterQstMaxRound);
			m_trnfBg.Find("Displays/Display0/ImageCenterBg/ImageGaugeBg/Text").GetComponent<Text>().text = 
				string.Format(Config.instance.Dic["A08_TXT_001"],
							  m_nChapterClearQstRound,
							  m_nChapterQstMaxRound);
		}
		else
		{
			// Earlier chapters are drawn as finished: numerator and denominator are the same
			// chapter size, so the gauge is full and the text reads, for example, 6/6.
			m_trnfBg.Find("Displays/Display0/ImageCenterBg/ImageGaugeBg").GetComponent<Slider>().value = ((float)m_QstPerChapter[m_nChapterPageNum] / m_QstPerChapter[m_nChapterPageNum]);
			m_trnfBg.Find("Displays/Display0/ImageCenterBg/ImageGaugeBg/Text").GetComponent<Text>().text = 
				string.Format(Config.instance.Dic["A08_TXT_001"],
							  m_QstPerChapter[m_nChapterPageNum],
							  m_QstPerChapter[m_nChapterPageNum]);
			m_trnfBg.Find("Displays/Display0/ImageCenterBg/ButtonAfterPage").gameObject.SetActive(true);
		}
		
		// Title and body come from the ChapterList entry at the page index, formatted with its
		// ChapterId and Name.
		m_trnfBg.Find("Displays/Display0/ImageCenterBg/ImageChapterPage/TextTitle").GetComponent<Text>().text = 
			string.Format(Config.instance.Dic["A08_TXT_049"], Config.instance.ChapterList[m_nChapterPageNum].ChapterId, Config.instance.ChapterList[m_nChapterPageNum].Name);
		m_trnfBg.Find("Displays/Display0/ImageCenterBg/ImageChapterPage/TextBody").GetComponent<Text>().text = Config.instance.ChapterList[m_nChapterPageNum].Description;
	}

	/// <summary>
	/// Shows the buff popup and fills the seven stat names for the chapter on the current page.
	/// DisplayChapterReward then fills the values.
	/// </summary>
	public void DisplayPopupChapterReward()
	{
		if(m_trnfChapterBg == null)
		{
			m_trnfChapterBg = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_quests", "PopupChapterBuff").transform) as Transform;
			m_trnfChapterBg.SetParent(transform);
			m_trnfChapterBg.name = "PopupChapterBuff";
			RectTransform rtrnfChapterBg = m_trnfChapterBg.GetComponent<RectTransform>();
			rtrnfChapterBg.anchoredPosition3D = Vector3.zero;
			rtrnfChapterBg.localScale = Vector3.one;
			// Zero offsets make the popup's rect match its anchors exactly.
			rtrnfChapterBg.offsetMax = Vector3.zero;
			rtrnfChapterBg.offsetMin = Vector3.zero;
			m_trnfChapterBg.gameObject.SetActive(true);
		}
		else
		{
			m_trnfChapterBg.gameObject.SetActive(true);
		}
		// ChapterBuffList is read at positions 0 to 6, each mapped to a fixed stat row. Every
		// chapter therefore needs at least seven buff entries in that order.
		m_trnfChapterBg.Find("PopupBackground/TextDetail/List/TextPhyDef").GetComponent<Text>().text = Config.instance.ChapterList[m_nChapterPageNum].ChapterBuffList[0].Name;
		m_trnfChapterBg.Find("PopupBackground/TextDetail/List/TextMgcDef").GetComponent<Text>().text = Config.instance.ChapterList[m_nChapterPageNum].ChapterBuffList[1].Name;
		m_trnfChapterBg.Find("PopupBackground/TextDetail/List/TextPhyAtk").GetComponent<Text>().text = Config.instance.ChapterList[m_nChapterPageNum].ChapterBuffList[2].Name;
		m_trnfChapterBg.Find("PopupBackground/TextDetail/List/TextMgcAtk").GetComponent<Text>().text = Config.instance.ChapterList[m_nChapterPageNum].ChapterBuffList[3].Name;
		m_trnfChapterBg.Find("PopupBackground/TextDetail/List/TextMaxHP").GetComponent<Text>().text = Config.instance.ChapterList[m_nChapterPageNum].ChapterBuffList[4].Name;
		m_trnfChapterBg.Find("PopupBackground/TextDetail/List/TextHit").GetComponent<Text>().text = Config.instance.ChapterList[m_nChapterPageNum].ChapterBuffList[5].Name;
		m_trnfChapterBg.Find("PopupBackground/TextDetail/List/TextEvasion").GetComponent<Text>().text = Config.instance.ChapterList[m_nChapterPageNum].ChapterBuffList[6].Name;
	}

	/// <summary>
	/// Chapter-complete button handler. It fills title and buff values for the page on screen, then
	/// shows the popup.
	/// </summary>
	public void DisplayChapterReward()
	{
		DisplayPopupChapterReward();
		m_trnfChapterBg.Find("PopupBackground/ImageTitle/Text").GetComponent<Text>().text = Config.instance.ChapterList[m_nChapterPageNum].BuffName;
		m_trnfChapterBg.Find("PopupBackground/TextDetail/List/TextPhyDef/Text").GetComponent<Text>().text = Config.instance.ChapterList[m_nChapterPageNum].ChapterBuffList[0].Value.ToString();
		m_trnfChapterBg.Find("PopupBackground/TextDetail/List/TextMgcDef/Text").GetComponent<Text>().text = Config.instance.ChapterList[m_nChapterPageNum].ChapterBuffList[1].Value.ToString();
		m_trnfChapterBg.Find("PopupBackground/TextDetail/List/TextPhyAtk/Text").GetComponent<Text>().text = Config.instance.ChapterList[m_nChapterPageNum].ChapterBuffList[2].Value.ToString();
		m_trnfChapterBg.Find("PopupBackground/TextDetail/List/TextMgcAtk/Text").GetComponent<Text>().text = Config.instance.ChapterList[m_nChapterPageNum].ChapterBuffList[3].Value.ToString();
		m_trnfChapterBg.Find("PopupBackground/TextDetail/List/TextMaxHP/Text").GetComponent<Text>().text = Config.instance.ChapterList[m_nChapterPageNum].ChapterBuffList[4].Value.ToString();
		m_trnfChapterBg.Find("PopupBackground/TextDetail/List/TextHit/Text").GetComponent<Text>().text = Config.instance.ChapterList[m_nChapterPageNum].ChapterBuffList[5].Value.ToString();
		m_trnfChapterBg.Find("PopupBackground/TextDetail/List/TextEvasion/Text").GetComponent<Text>().text = Config.instance.ChapterList[m_nChapterPageNum].ChapterBuffList[6].Value.ToString();

		m_trnfChapterBg.gameObject.SetActive(true);
		// One close listener is added per opening. CloseChapterReward removes all of them, so each
		// open-close cycle holds exactly one.
		m_trnfChapterBg.Find("PopupBackground/ButtonClose").GetComponent<Button>().onClick.AddListener(() => CloseChapterReward());	
	}

    /// <summary>
    /// Fills main quest reward slots QuestItem0, QuestItem1 and so on, in reward-list order, and
    /// wires each slot's button to the info popup.
    /// </summary>
    public void DisplayMainQuestRewardItems()
    {
        // Next free slot, counted separately from i, because some gear rewards take no slot.
        int count = 0;
        if (Config.instance.SelectedPlayCharacter.MainQuest != null)
        {
            for (int i = 0; i < Config.instance.SelectedPlayCharacter.MainQuest.MainQuestRewardList.Count; i++)
            {                
                if (Config.instance.SelectedPlayCharacter.MainQuest.MainQuestRewardList[i].ItemType == ItemType.Gear)
                {
                    // Gear is shown only when its CharacterId equals this character's or is 0.
                    // Rewards [gear for another character, item] place the item in QuestItem0.
                    if (Config.instance.GearList.Find(a => a.GearId == Config.instance.SelectedPlayCharacter.MainQuest.MainQuestRewardList[i].GearId).CharacterId == Config.instance.SelectedPlayCharacter.CharacterId
                        || Config.instance.GearList.Find(a => a.GearId == Config.instance.SelectedPlayCharacter.MainQuest.MainQuestRewardList[i].GearId).CharacterId == 0)
                    {
						m_trnfBg.Find("Displays/Display0/ImageRightCenterBg/ImageItemList/List/QuestItem" + count + "/ImageItem").gameObject.SetActive(true);
						m_trnfBg.Find("Displays/Display0/ImageRightCenterBg/ImageItemList/List/QuestItem" + count + "/ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + Config.instance.SelectedPlayCharacter.MainQuest.MainQuestRewardList[i].GearId);
						// Grade formatted "00": grade 3 becomes "03", giving the frame sprite
						// "grd_03".
						m_trnfBg.Find("Displays/Display0/ImageRightCenterBg/ImageItemList/List/QuestItem" + count + "/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + m_character.MainQuest.MainQuestRewardList[i].GearInstance.Grade.ToString("00"));
                        if (Config.instance.SelectedPlayCharacter.MainQuest.MainQuestRewardList[i].GearInstance.Owned)
                        {
							m_trnfBg.Find("Displays/Display0/ImageRightCenterBg/ImageItemList/List/QuestItem" + count + "/ImageBelong").gameObject.SetActive(true);
                        }
                        else if (Config.instance.SelectedPlayCharacter.MainQuest.MainQuestRewardList[i].GearInstance.Owned)
                        {
							m_trnfBg.Find("Displays/Display0/ImageRightCenterBg/ImageItemList/List/QuestItem" + count + "/ImageBelong").gameObject.SetActive(false);
                        }

                        // A for loop's i is one variable shared by all iterations, so the delegate
                        // captures this per-iteration copy. Capturing i would make every button
                        // use its final value.
                        int tmpNum = i;
						m_trnfBg.Find("Displays/Display0/ImageRightCenterBg/ImageItemList/List/QuestItem" + count).GetComponent<Button>().onClick.RemoveAllListeners();
						m_trnfBg.Find("Displays/Display0/ImageRightCenterBg/ImageItemList/List/QuestItem" + count).GetComponent<Button>().onClick.AddListener(
                            delegate
                            {
								_gameUI.OpenQuestEqmtInfoPopup(m_character.MainQuest.MainQuestRewardList[tmpNum].GearId, m_character.MainQuest.MainQuestRewardList[tmpNum].Count, m_character.MainQuest.MainQuestRewardList[tmpNum].GearInstance, null);
                            }
                        );
                        count++;
                    }
                }
                else if (Config.instance.SelectedPlayCharacter.MainQuest.MainQuestRewardList[i].ItemType == ItemType.Item)
                {
					m_trnfBg.Find("Displays/Display0/ImageRightCenterBg/ImageItemList/List/QuestItem" + count + "/ImageItem").gameObject.SetActive(true);
					m_trnfBg.Find("Displays/Display0/ImageRightCenterBg/ImageItemList/List/QuestItem" + count + "/ImageBelong").gameObject.SetActive(true);
					m_trnfBg.Find("Displays/Display0/ImageRightCenterBg/ImageItemList/List/QuestItem" + count + "/ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + Config.instance.SelectedPlayCharacter.MainQuest.MainQuestRewardList[i].ItemId);
					m_trnfBg.Find("Displays/Display0/ImageRightCenterBg/ImageItemList/List/QuestItem" + count + "/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + Config.instance.ItemList.Find(a => a.ItemId == Config.instance.SelectedPlayCharacter.MainQuest.MainQuestRewardList[i].ItemId).Grade.ToString("00"));


                    // The count label is turned on only when Count is above 0; otherwise the slot
                    // keeps the label's existing state.
                    if (Config.instance.SelectedPlayCharacter.MainQuest.MainQuestRewardList[i].Count > 0)
                    {
						m_trnfBg.Find("Displays/Display0/ImageRightCenterBg/ImageItemList/List/QuestItem" + count + "/TextCount").gameObject.SetActive(true);
						m_trnfBg.Find("Displays/Display0/ImageRightCenterBg/ImageItemList/List/QuestItem" + count + "/TextCount").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.MainQuest.MainQuestRewardList[i].Count.ToString();
                    }
					int tmpNum = i;
					m_trnfBg.Find("Displays/Display0/ImageRightCenterBg/ImageItemList/List/QuestItem" + count).GetComponent<Button>().onClick.RemoveAllListeners();
					m_trnfBg.Find("Displays/Display0/ImageRightCenterBg/ImageItemList/List/QuestItem" + count).GetComponent<Button>().onClick.AddListener(
                        delegate
                        {
							_gameUI.OpenQuestEqmtInfoPopup(m_character.MainQuest.MainQuestRewardList[tmpNum].ItemId, m_character.MainQuest.MainQuestRewardList[tmpNum].Count, null, null);
                        }
                    );
                    count++;
                }
                else if (Config.instance.SelectedPlayCharacter.MainQuest.MainQuestRewardList[i].ItemType == ItemType.Mount)
                {
					// Mounts use one fixed sprite and get no click handler.
					m_trnfBg.Find("Displays/Display0/ImageRightCenterBg/ImageItemList/List/QuestItem" + count + "/ImageItem").gameObject.SetActive(true);
					m_trnfBg.Find("Displays/Display0/ImageRightCenterBg/ImageItemList/List/QuestItem" + count + "/ImageBelong").gameObject.SetActive(true);
					m_trnfBg.Find("Displays/Display0/ImageRightCenterBg/ImageItemList/List/QuestItem" + count + "/ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "mount_01");
                    if (Config.instance.SelectedPlayCharacter.MainQuest.MainQuestRewardList[i].Count > 0)
                    {
						m_trnfBg.Find("Displays/Display0/ImageRightCenterBg/ImageItemList/List/QuestItem" + count + "/TextCount").gameObject.SetActive(true);
						m_trnfBg.Find("Displays/Display0/ImageRightCenterBg/ImageItemList/List/QuestItem" + count + "/TextCount").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.MainQuest.MainQuestRewardList[i].Count.ToString();
                    }

                    count++;
                }
                else if (Config.instance.SelectedPlayCharacter.MainQuest.MainQuestRewardList[i].ItemType == ItemType.Pet)
                {
					m_trnfBg.Find("Displays/Display0/ImageRightCenterBg/ImageItemList/List/QuestItem" + count + "/ImageItem").gameObject.SetActive(true);
					m_trnfBg.Find("Displays/Display0/ImageRightCenterBg/ImageItemList/List/QuestItem" + count + "/ImageBelong").gameObject.SetActive(true);
					// Pet slots pass the PetInstance to the info popup; gear slots above pass the
					// GearInstance instead.
					m_trnfBg.Find("Displays/Display0/ImageRightCenterBg/ImageItemList/List/QuestItem" + count + "/ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_pet", "img_pet_" + m_character.MainQuest.MainQuestRewardList[i].PetId);
                    if (Config.instance.SelectedPlayCharacter.MainQuest.MainQuestRewardList[i].Count > 0)
                    {
						m_trnfBg.Find("Displays/Display0/ImageRightCenterBg/ImageItemList/List/QuestItem" + count + "/TextCount").gameObject.SetActive(true);
						m_trnfBg.Find("Displays/Display0/ImageRightCenterBg/ImageItemList/List/QuestItem" + count + "/TextCount").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.MainQuest.MainQuestRewardList[i].Count.ToString();
                    }
                    int tmpNum = i;
					m_trnfBg.Find("Displays/Display0/ImageRightCenterBg/ImageItemList/List/QuestItem" + count).GetComponent<Button>().onClick.RemoveAllListeners();
					m_trnfBg.Find("Displays/Display0/ImageRightCenterBg/ImageItemList/List/QuestItem" + count).GetComponent<Button>().onClick.AddListener(
                        delegate
                        {
							_gameUI.OpenQuestEqmtInfoPopup(m_character.MainQuest.MainQuestRewardList[tmpNum].PetId, m_character.MainQuest.MainQuestRewardList[tmpNum].Count, null, m_character.MainQuest.MainQuestRewardList[tmpNum].PetInstance);
                        }
                    );
                    count++; 
                }
            }
        }
        else
        {
            // With no active main quest, the whole reward list is hidden.
            m_trnfBg.Find("Displays/Display0/ImageRightCenterBg/ImageItemList/List").gameObject.SetActive(false);
        }
    }
	
	/// <summary>
	/// Fills the daily quest's total reward slots from the items in its RewardItemGroupId, then
	/// hides leftover slots.
	/// </summary>
	private void DisplayDayQuestTotalItems()
	{
        Transform trnfListRoot = m_trnfBg.Find("Displays/Display1/ImageCenterBg/ImageRewardBg/ImageRewardList/ImageItemList/List");

        List<DailyQuestRewardItem> dayqsttotalItemList = Config.instance.DailyQuestRewardItemList.FindAll(a => a.RewardItemGroupId == m_character.DailyQuest.RewardItemGroupId);
        for (int i = 0; i < dayqsttotalItemList.Count; i++)
        {
            // Here ImageBelong appears only for items with a positive count. The round list below
            // shows it for every filled slot.
            trnfListRoot.Find("QuestItem" + i + "/ImageItem").gameObject.SetActive(true);
            trnfListRoot.Find("QuestItem" + i + "/ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + dayqsttotalItemList[i].ItemId);
            trnfListRoot.Find("QuestItem" + i + "/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + Config.instance.ItemList.Find(a => a.ItemId == dayqsttotalItemList[i].ItemId).Grade.ToString("D2"));

            if (dayqsttotalItemList[i].Count > 0)
            {
                trnfListRoot.Find("QuestItem" + i + "/ImageBelong").gameObject.SetActive(true);
                trnfListRoot.Find("QuestItem" + i + "/TextCount").gameObject.SetActive(true);
                trnfListRoot.Find("QuestItem" + i + "/TextCount").GetComponent<Text>().text = dayqsttotalItemList[i].Count.ToString();
            }
			// Copied per iteration for the closure, for the same reason as tmpNum in the main
			// reward list.
			int itemSlot = i;
			trnfListRoot.Find("QuestItem" + i).GetComponent<Button>().onClick.AddListener(
				delegate
				{
					_gameUI.OpenQuestEqmtInfoPopup(dayqsttotalItemList[itemSlot].ItemId, dayqsttotalItemList[itemSlot].Count, null, null);
				}
			);
        }

        // Slots past the list up to index 4 are hidden, so the group may hold at most five items
        // to match QuestItem0 to QuestItem4.
        for (int i = dayqsttotalItemList.Count; i < 5; i++) //갯수 다르지 않게
        {
            trnfListRoot.Find("QuestItem" + i + "/ImageItem").gameObject.SetActive(false);
            trnfListRoot.Find("QuestItem" + i + "/ImageBelong").gameObject.SetActive(false);
            trnfListRoot.Find("QuestItem" + i + "/TextCount").gameObject.SetActive(false);
        }

	}
	/// <summary>
	/// Same layout as the total rewards, for the current round's RewardItemGroupId in the
	/// right-centre panel.
	/// </summary>
	private void DisplayDayQuestRoundItems()
	{
        Transform trnfListRoot = m_trnfBg.Find("Displays/Display1/ImageRightCenterBg/ImageItemList/List");

        List<DailyQuestRoundRewardItem> dayqstroundItemList = Config.instance.DailyQuestRoundRewardItemList.FindAll(a => a.RewardItemGroupId == m_character.DailyQuest.CurrentRound.RewardItemGroupId);
        for (int i = 0; i < dayqstroundItemList.Count; i++)
        {
            trnfListRoot.Find("QuestItem" + i + "/ImageItem").gameObject.SetActive(true);
            trnfListRoot.Find("QuestItem" + i + "/ImageBelong").gameObject.SetActive(true);
            trnfListRoot.Find("QuestItem" + i + "/ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + dayqstroundItemList[i].ItemId);
            trnfListRoot.Find("QuestItem" + i + "/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + Config.instance.ItemList.Find(a => a.ItemId == dayqstroundItemList[i].ItemId).Grade.ToString("D2"));

            if (dayqstroundItemList[i].Count > 0)
            {
                trnfListRoot.Find("QuestItem" + i + "/TextCount").gameObject.SetActive(true);
                trnfListRoot.Find("QuestItem" + i + "/TextCount").GetComponent<Text>().text = dayqstroundItemList[i].Count.ToString();
            }
			int itemSlot = i;
			// Listeners are cleared first, because this runs again each time UpdateDailyQuestRound
			// refreshes the round.
			trnfListRoot.Find("QuestItem" + i).GetComponent<Button>().onClick.RemoveAllListeners();
			trnfListRoot.Find("QuestItem" + i).GetComponent<Button>().onClick.AddListener(
				delegate
				{
					_gameUI.OpenQuestEqmtInfoPopup(dayqstroundItemList[itemSlot].ItemId, dayqstroundItemList[itemSlot].Count, null, null);
				}
			);
        }

        for (int i = dayqstroundItemList.Count; i < 5; i++) //갯수 다르지 않게
        {
            trnfListRoot.Find("QuestItem" + i + "/ImageItem").gameObject.SetActive(false);
            trnfListRoot.Find("QuestItem" + i + "/TextCount").gameObject.SetActive(false);
            trnfListRoot.Find("QuestItem" + i + "/ImageBelong").gameObject.SetActive(false);
        }
	}

	/// <summary>
	/// Sends the player toward the open tab's quest and closes the popup. It is refused with a
	/// toast outside Town and Region locations.
	/// </summary>
	public void MoveImmediately()
	{
        if (InGameController.Inst.Location != PlayerLocation.Town && InGameController.Inst.Location != PlayerLocation.Region)
        {
            _gameUI.DisplayToastMessage(Config.instance.Dic["A28_TXT_142"], 0, ToastPosition.Bottom);
            return;
        }

		// Running is stopped before the quest move starts.
		InGameController.Inst.FindPlayer().Running = false;
		switch(m_nNowDisplayNum)
		{
		    case 0:
		    	_gameUI.DoQuest1(); //maintask 이동
				_gameUI.OnCloseQuestPopup();
		    	break;
		    case 1:
				// Daily and suppression moves take IsTeleport from the character's VIP level, and
				// false when there is none. The main quest move leaves IsTeleport untouched.
				if(Config.instance.SelectedPlayCharacter.GetMyVIPLevel() != null)
				{
					_gameUI.IsTeleport = Config.instance.SelectedPlayCharacter.GetMyVIPLevel().TeleportEnabled;
				}
				else
				{
					_gameUI.IsTeleport = false;
				}
				_gameUI.DoQuest2();
		    	_gameUI.OnCloseQuestPopup();
		    	Debug.Log("teleport to day mob");
		    	break;
		    case 2:
				if(Config.instance.SelectedPlayCharacter.GetMyVIPLevel() != null)
				{
					_gameUI.IsTeleport = Config.instance.SelectedPlayCharacter.GetMyVIPLevel().TeleportEnabled;
				}
				else
				{
					_gameUI.IsTeleport = false;
				}
				_gameUI.DoQuest3();
		    	_gameUI.OnCloseQuestPopup();
		    	Debug.Log("teleport to subjugation mob");
		    	break;
		}
	}

	//quest clear, contact gameUI
	public void ClearQuestReward(int questType)
	{
		// Applies a cleared quest of the given type to this popup. Type 0 advances the cached
		// chapter counters; types 1 and 2 simply redraw from the character's data.
		switch(questType)
		{
		case 0:
			// Counts one more main quest only while the chapter still has unfinished quests.
			if(m_nChapterClearQstRound < m_nChapterQstMaxRound && m_nClearChapterNum <= m_nMaxChapterNum) 
			{
				m_nChapterClearQstRound ++;
				// Outside the last chapter, finishing it rolls over. For example: index 1, 6
				// quests, 5 done → 6 done → counter 0, index 2, size taken from
				// m_QstPerChapter[2], page reset to it.
				if(m_nClearChapterNum < m_nMaxChapterNum - 1)
				{
					if(m_nChapterClearQstRound == m_nChapterQstMaxRound)
					{
						m_nChapterClearQstRound = 0;
						m_nClearChapterNum ++;
						m_nChapterQstMaxRound = m_QstPerChapter[m_nClearChapterNum];
						OnChangeChapterPages(0);
					}
				}
				// Reachable only in the last chapter, where no rollover happens. For example,
				// index 4 of 5, with 8 of 8 done, switches the panels to the all-complete layout.
				if(m_nChapterClearQstRound == m_nChapterQstMaxRound)
				{
					m_trnfBg.Find("Displays/Display0/ImageRightUpperBg/ImageQuestMission/TextMission").gameObject.SetActive(false);
					m_trnfBg.Find("Displays/Display0/ImageRightBottomBg/ButtonMoveImmediately").gameObject.SetActive(false);
					m_trnfBg.Find("Displays/Display0/ImageRightCenterBg/ImageExp").gameObject.SetActive(false);
					m_trnfBg.Find("Displays/Display0/ImageRightCenterBg/ImageGold").gameObject.SetActive(false);
					m_trnfBg.Find("Displays/Display0/ImageRightCenterBg/ImageItemList").gameObject.SetActive(false);
					m_trnfBg.Find("Displays/Display0/ImageRightUpperBg/ImageQuestMission/TextAllComplete").gameObject.SetActive(true);
					m_trnfBg.Find("Displays/Display0/ImageRightUpperBg/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A08_TXT_047"];
				}
			}
			// The gauge is redrawn only when the page on screen is the current chapter. Earlier
			// pages keep their full gauge.
			if(m_nClearChapterNum == m_nChapterPageNum)
			{
				m_trnfBg.Find("Displays/Display0/ImageCenterBg/ImageGaugeBg").GetComponent<Slider>().value = ((float)m_nChapterClearQstRound / m_nChapterQstMaxRound);
				m_trnfBg.Find("Displays/Display0/ImageCenterBg/ImageGaugeBg/Text").GetComponent<Text>().text = 
					string.Format(Config.instance.Dic["A08_TXT_001"],
					              m_nChapterClearQstRound,
					              m_nChapterQstMaxRound);
			}
			DisplayMainQuestRewardItems();
			break;
		case 1:
			UpdateDailyQuestRound();
			break;
		case 2:
			UpdateSuppressionQuestRound();
			break;
		}
	}

    //Quests Data
	void UpdateDailyQuest()
	{
		// Centre panel of the daily display: final exp, diamonds to finish all rounds, and
		// finished/total rounds. Runs last in UpdateDailyQuestRound, after the fields are
		// recomputed.
		m_trnfBg.Find("Displays/Display1/ImageCenterBg/ImageRewardBg/ImageRewardList/ImageExp/Text").GetComponent<Text>().text = m_nDayFinalRewardExp.ToString("#,###");
		m_trnfBg.Find("Displays/Display1/ImageCenterBg/ImageAllCompleteBg/ImageSpendDia/TextDia").GetComponent<Text>().text = m_nNessesaryDia.ToString();
		m_trnfBg.Find("Displays/Display1/ImageCenterBg/ImageAllCompleteBg/ImageRound/TextCount").GetComponent<Text>().text = 
																	string.Format(Config.instance.Dic["A08_TXT_011"],
				                              										(m_nDayQstClearRound - 1),
																					m_nDayQstMaxRound);
	}
	/////DayQuest/////

	private void UpdateDailyQuestRound()
	{
		// Three states: no daily quest shows the waiting panel, no active round shows the
		// all-complete layout, and otherwise the round's panels are recomputed and drawn.
		if(m_character.DailyQuest == null)
		{
			//Empty DayQuest
			DisplayReadyDayQuest();	
		}
		else if(m_character.DailyQuest.CurrentRound == null)
		{
			DisplayDayQuestAllComplete();
		}
		else
		{
			// Exp multiplier for display: 1 normally, 2 once the round's star grade has been
			// upgraded, which also shows five stars.
			int increasedEXP = 1;
			if(!m_character.DailyQuest.CurrentRound.IsStarGradeUp)
			{
				m_nDayQstGrade = m_character.DailyQuest.CurrentRound.StarGrade;
			}
			else  //별 1개 업그레이드하다
			{
				m_nDayQstGrade = 5;
				increasedEXP = 2;
			}
			OnCreateQuestGrade(m_nDayQstGrade);

			// Same formulas as InitializeData, rerun so the fields follow the current round.
			m_nDayQstMaxRound = Config.instance.GameConfig.DailyQuestRoundCount;
			m_nDayQstClearRound = m_character.DailyQuest.CurrentRound.No;
			m_nNessesaryDia = Config.instance.GameConfig.DailyQuestClearUnOwnDiaPerRound * (Config.instance.GameConfig.DailyQuestRoundCount - (m_nDayQstClearRound - 1));
			m_nDoubleExpDia = Config.instance.GameConfig.DailyQuestRoundClearUnOwnDia;
			m_nDayRewardExp = Config.instance.DailyQuestRoundRewardList.Find(a => a.RewardId == m_character.DailyQuest.CurrentRound.RewardId).Exp;
			m_nDayRewardStarEssense = Config.instance.DailyQuestRoundRewardList.Find(a => a.RewardId == m_character.DailyQuest.CurrentRound.RewardId).StarEssense;
			m_nDayFinalRewardExp = Config.instance.DailyQuestRewardList.Find(a => a.RewardId == m_character.DailyQuest.RewardId).Exp;
			
			// Reaching the kill target swaps the move button for the two reward buttons.
			if(Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound.MonsterCount <= Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound.MonsterKillCount)
			{
				DisplayDayQuestComplete();
			}

			string defColorNum = "<color={0}>{1}</color>";
			string rgbColorNumCaution = "#FF0000";

			// Upgrade price scales with missing stars: StarGrade 3 with 1000 gold per star costs
			// (5 − 3) × 1000 = 2000. OnQuestGradeUp checks the same amount.
			int grdUpPrice = (5 - m_character.DailyQuest.CurrentRound.StarGrade) * Config.instance.GameConfig.DailyQuestStarGradeUpGold;
			// If the player cannot afford it, the price is wrapped in red rich text, for example
			// "<color=#FF0000>2,000</color>". "#,##0" still prints "0" for zero.
			if (Config.instance.SelectedPlayCharacter.OwnGold >= grdUpPrice)
			{
				m_trnfBg.Find("Displays/Display1/ImageRightBottomBg/TextGradeUp/Text").GetComponent<Text>().text = grdUpPrice.ToString("#,##0");
			}
			else 
			{
				m_trnfBg.Find("Displays/Display1/ImageRightBottomBg/TextGradeUp/Text").GetComponent<Text>().text = 
					string.Format(defColorNum, rgbColorNumCaution,grdUpPrice.ToString("#,##0"));
			}		

			//quest count
			m_trnfBg.Find("Displays/Display1/ImageRightUpperBg/ImageTitle/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A08_TXT_012"], m_nDayQstClearRound);

			// Monster name for the mission text, matched by the round's MonsterId.
			string monName = Config.instance.MonsterList.Find (a => a.MonsterId == Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound.MonsterId).Name;
			m_trnfBg.Find("Displays/Display1/ImageRightUpperBg/ImageTitle/Text").GetComponent<Text>().text = 
				string.Format(Config.instance.Dic["A08_TXT_012"], m_nDayQstClearRound);
			// Progress text gets (name, required, killed, required) until kills equal the target,
			// then the completed text gets (name, required).
			if(Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound.MonsterKillCount != Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound.MonsterCount)
			{
				
				m_trnfBg.Find("Displays/Display1/ImageRightUpperBg/ImageQuestMission/TextMission/Text0").GetComponent<Text>().text =
					string.Format(Config.instance.Dic["A02_TXT_004"],
					              	monName, 
					              	Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound.MonsterCount, 
					              	Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound.MonsterKillCount, 
					              	Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound.MonsterCount);
			}
			else
			{
				m_trnfBg.Find("Displays/Display1/ImageRightUpperBg/ImageQuestMission/TextMission/Text0").GetComponent<Text>().text =
					string.Format(Config.instance.Dic["A02_TXT_068"], monName, Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound.MonsterCount);
			}
			// Finished rounds are the current round number minus one: round 4 of 10 shows "3/10".
			m_trnfBg.Find("Displays/Display1/ImageCenterBg/ImageAllCompleteBg/ImageRound/TextCount").GetComponent<Text>().text = (m_nDayQstClearRound - 1) + "/" + m_nDayQstMaxRound;
			// With the upgrade, a 500-exp round shows 1,000.
			m_trnfBg.Find("Displays/Display1/ImageRightCenterBg/ImageExp/Text").GetComponent<Text>().text = (m_nDayRewardExp * increasedEXP).ToString("#,##0");
			m_trnfBg.Find("Displays/Display1/ImageRightCenterBg/ImageGold/Text").GetComponent<Text>().text = m_nDayRewardStarEssense.ToString("#,##0");			
			DisplayDayQuestRoundItems();
			UpdateDailyQuest();
		}					
	}
	/////SubjugationQuest/////
	private void UpdateSuppressionQuestRound()
	{
		// Same three states as the daily round: waiting panel, live round, or all-complete layout
		// when CurrentRound is null.
		if(Config.instance.SelectedPlayCharacter.SuppressionQuest == null)
		{
			DisplayReadySuppressionDayQuest();	
		}
		else if(Config.instance.SelectedPlayCharacter.SuppressionQuest.CurrentRound != null)
		{
			m_nSuppressionMaxRound = Config.instance.GameConfig.SuppressionQuestRoundCount;
			m_nSuppressionClearRound = Config.instance.SelectedPlayCharacter.SuppressionQuest.CurrentRound.No;
			m_nSuppressionRewardTotalDia = Config.instance.GameConfig.SuppressionQuestRewardOwnDia;

			var sqrr = Config.instance.SuppressionQuestRoundRewardList.Find(a => a.RewardId == m_character.SuppressionQuest.CurrentRound.RewardId);
			m_nSuppressionRewardExp = sqrr.Exp;
			m_nSuppressionRewardDia = sqrr.OwnDia;

			// Reaching the kill target reveals the immediate-complete button.
			if(m_character.SuppressionQuest.CurrentRound.MonsterCount <= m_character.SuppressionQuest.CurrentRound.MonsterKillCount)
			{
				DisplaySuppressionComplete();
			}

			// Round 4 of 10 active shows 3 finished of 10 through the dictionary pattern.
			m_trnfBg.Find("Displays/Display2/ImageCenterBg/ImageCompleteDisplay/ImageRound/TextCount").GetComponent<Text>().text = string.Format(Config.instance.Dic["A08_TXT_021"], m_nSuppressionClearRound - 1, m_nSuppressionMaxRound);
			m_trnfBg.Find("Displays/Display2/ImageRightUpperBg/ImageTitle/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A08_TXT_023"], m_nSuppressionClearRound);

			string monName = Config.instance.MonsterList.Find (a => a.MonsterId == m_character.SuppressionQuest.CurrentRound.MonsterId).Name;
			
			if(m_character.SuppressionQuest.CurrentRound.MonsterKillCount != m_character.SuppressionQuest.CurrentRound.MonsterCount)
			{
				m_trnfBg.Find("Displays/Display2/ImageRightUpperBg/ImageQuestMission/TextMission/Text0").GetComponent<Text>().text = 
					string.Format(Config.instance.Dic["A02_TXT_005"],
					              	monName,
					              	m_character.SuppressionQuest.CurrentRound.MonsterCount,
					              	m_character.SuppressionQuest.CurrentRound.MonsterKillCount,
					              	m_character.SuppressionQuest.CurrentRound.MonsterCount);
			}
			else
			{
				m_trnfBg.Find("Displays/Display2/ImageRightUpperBg/ImageQuestMission/TextMission/Text0").GetComponent<Text>().text = 
					string.Format(Config.instance.Dic["A02_TXT_069"], monName, m_character.SuppressionQuest.CurrentRound.MonsterCount);
			}
			m_trnfBg.Find("Displays/Display2/ImageCenterBg/ImageCompleteDisplay/ImageReward/Image/Text").GetComponent<Text>().text = m_nSuppressionRewardTotalDia.ToString("#,###");
			m_trnfBg.Find("Displays/Display2/ImageRightCenterBg/ImageExp/Text").GetComponent<Text>().text = m_nSuppressionRewardExp.ToString("#,###");
			m_trnfBg.Find("Displays/Display2/ImageRightCenterBg/ImageDia/Text").GetComponent<Text>().text = m_nSuppressionRewardDia.ToString("#,###");

			// The monster's MonsterCharacterId formatted "0000", so 12 becomes "0012", picks the
			// preview asset "mon_0012".
			DisplaySuppressionMob(Config.instance.MonsterList.Find (a => a.MonsterId == m_character.SuppressionQuest.CurrentRound.MonsterId).MonsterCharacterId.ToString("0000"));
		}
		else
		{
			DisplaySuppressionAllComplete();
		}
	}

	/// <summary>
	/// Main-quest completion entry point; it only forwards to ClearQuestReward with type 0.
	/// </summary>
	public void DisplayChapterQuestComplete()
	{
		ClearQuestReward(0);
	}

	/// <summary>
	/// Swaps the move button for the reward choice. The normal button requests type 0 and the
	/// diamond button type 1. Listeners are cleared first, so repeated calls do not stack.
	/// </summary>
	public void DisplayDayQuestComplete()
	{
		m_trnfBg.Find("Displays/Display1/ImageRightBottomBg/ButtonMoveImmediately").gameObject.SetActive(false);
		m_trnfBg.Find("Displays/Display1/ImageRightBottomBg/ImageCompensations").gameObject.SetActive(true);
		m_trnfBg.Find("Displays/Display1/ImageRightBottomBg/ImageCompensations/ButtonNormal").GetComponent<Button>().onClick.RemoveAllListeners();
		m_trnfBg.Find("Displays/Display1/ImageRightBottomBg/ImageCompensations/ButtonDia").GetComponent<Button>().onClick.RemoveAllListeners();
		m_trnfBg.Find("Displays/Display1/ImageRightBottomBg/ImageCompensations/ButtonNormal").GetComponent<Button>().onClick.AddListener(() => OnDayQuestCompleteReward(0));	
		m_trnfBg.Find("Displays/Display1/ImageRightBottomBg/ImageCompensations/ButtonDia").GetComponent<Button>().onClick.AddListener(() => OnDayQuestCompleteReward(1));
	}

	/// <summary>
	/// Swaps the move button for the immediate-complete button, with exactly one listener.
	/// </summary>
	public void DisplaySuppressionComplete()
	{
		m_trnfBg.Find("Displays/Display2/ImageRightBottomBg/ButtonMoveImmediately").gameObject.SetActive(false);
		m_trnfBg.Find("Displays/Display2/ImageRightBottomBg/ButtonCompleteImmediately").gameObject.SetActive(true);
		m_trnfBg.Find("Displays/Display2/ImageRightBottomBg/ButtonCompleteImmediately").GetComponent<Button>().onClick.RemoveAllListeners();
		m_trnfBg.Find("Displays/Display2/ImageRightBottomBg/ButtonCompleteImmediately").GetComponent<Button>().onClick.AddListener(() => OnSuppressionCompleteReward());

	}
	/// <summary>
	/// Daily quest not started: the four panels are hidden and the waiting image is shown.
	/// </summary>
	private void DisplayReadyDayQuest()
	{
		m_trnfBg.Find("Displays/Display1/ImageCenterBg").gameObject.SetActive(false);
		m_trnfBg.Find("Displays/Display1/ImageRightUpperBg").gameObject.SetActive(false);
		m_trnfBg.Find("Displays/Display1/ImageRightCenterBg").gameObject.SetActive(false);
		m_trnfBg.Find("Displays/Display1/ImageRightBottomBg").gameObject.SetActive(false);
		m_trnfBg.Find("Displays/Display1/ImageReadyForQuest").gameObject.SetActive(true);

	}
	/// <summary>
	/// Suppression equivalent of the waiting layout.
	/// </summary>
	private void DisplayReadySuppressionDayQuest()
	{
		m_trnfBg.Find("Displays/Display2/ImageCenterBg").gameObject.SetActive(false);
		m_trnfBg.Find("Displays/Display2/ImageRightUpperBg").gameObject.SetActive(false);
		m_trnfBg.Find("Displays/Display2/ImageRightCenterBg").gameObject.SetActive(false);
		m_trnfBg.Find("Displays/Display2/ImageRightBottomBg").gameObject.SetActive(false);
		m_trnfBg.Find("Displays/Display2/ImageReadyForQuest").gameObject.SetActive(true);
	}

	/// <summary>
	/// Type 0 requests the normal round reward. Type 1 first checks diamonds against
	/// m_nDoubleExpDia and, if short, opens the shortage popup with the quest popup's close method
	/// as callback.
	/// </summary>
	public void OnDayQuestCompleteReward(int type)
	{
		if(type == 0)
		{
			_gameUI.SendDailyQuestRoundComplete();
		}
		else if (type == 1)
		{
			if (Config.instance.SelectedPlayCharacter.Dia < m_nDoubleExpDia)
			{
				_gameUI.OpenGetWayPopup(ShortageItem.Dia, _gameUI.OnCloseQuestPopup);
			}
			else
			{
				_gameUI.SendDailyQuestRoundPayComplete();
			}
		}
	}

	/// <summary>
	/// Refreshes only the daily mission line as kills change. It returns early when the daily
	/// display is not built. At the target count it also reveals the reward buttons; it requires an
	/// active daily round.
	/// </summary>
	public void UpdateDailyQuestDisplay()
	{
		if(m_trnfBg.Find("Displays/Display1") == null)
		{
			return;
		}
		string monName = Config.instance.MonsterList.Find (a => a.MonsterId == Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound.MonsterId).Name;
		if(Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound.MonsterKillCount != Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound.MonsterCount)
		{
			m_trnfBg.Find("Displays/Display1/ImageRightUpperBg/ImageQuestMission/TextMission/Text0").GetComponent<Text>().text =
				string.Format(Config.instance.Dic["A02_TXT_004"],
				              	monName,
				              	Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound.MonsterCount,
				              	Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound.MonsterKillCount,
				              	Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound.MonsterCount);
			// While kills are below the target, the reward buttons stay as they are.
			return;
		}
		else
		{
			m_trnfBg.Find("Displays/Display1/ImageRightUpperBg/ImageQuestMission/TextMission/Text0").GetComponent<Text>().text =
				string.Format(Config.instance.Dic["A02_TXT_068"], monName, Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound.MonsterCount);
		}
		DisplayDayQuestComplete();
	}

	/// <summary>
	/// Suppression version of UpdateDailyQuestDisplay. It requires an active suppression round.
	/// </summary>
	public void UpdateSupressionQuestDisplay()
	{
		if(m_trnfBg.Find("Displays/Display2") == null)
		{
			return;
		}
		string monName = Config.instance.MonsterList.Find (a => a.MonsterId == m_character.SuppressionQuest.CurrentRound.MonsterId).Name;

		if(m_character.SuppressionQuest.CurrentRound.MonsterKillCount != m_character.SuppressionQuest.CurrentRound.MonsterCount)
		{
			m_trnfBg.Find("Displays/Display2/ImageRightUpperBg/ImageQuestMission/TextMission/Text0").GetComponent<Text>().text = 
				string.Format(Config.instance.Dic["A02_TXT_005"],
				              	monName,
				              	m_character.SuppressionQuest.CurrentRound.MonsterCount,
				              	m_character.SuppressionQuest.CurrentRound.MonsterKillCount,
				              	m_character.SuppressionQuest.CurrentRound.MonsterCount);
			return;
		}
		else
		{
			m_trnfBg.Find("Displays/Display2/ImageRightUpperBg/ImageQuestMission/TextMission/Text0").GetComponent<Text>().text = 
				string.Format(Config.instance.Dic["A02_TXT_069"], monName, m_character.SuppressionQuest.CurrentRound.MonsterCount);
		}
		DisplaySuppressionComplete();
	}

	/// <summary>
	/// After a daily round is rewarded: restores the move button, redraws the round through
	/// ClearQuestReward(1), then toasts progress. The redraw must come first so m_nDayQstClearRound
	/// holds the new round number. For example, after round 4 the new round is 5 and the toast
	/// shows 4/10.
	/// </summary>
	public void UpdateDayQuestCompleteReward()
	{
		m_trnfBg.Find("Displays/Display1/ImageRightBottomBg/ImageCompensations").gameObject.SetActive(false);
		m_trnfBg.Find("Displays/Display1/ImageRightBottomBg/ButtonMoveImmediately").gameObject.SetActive(true);
		ClearQuestReward(1);
		// With no round left, both numbers are the configured round count, so the toast reads, for
		// example, 10/10.
		if(m_character.DailyQuest.CurrentRound == null)
		{
			_gameUI.DisplayToastMessage
						(string.Format(Config.instance.Dic["A08_TXT_030"],
                                Config.instance.GameConfig.DailyQuestRoundCount, Config.instance.GameConfig.DailyQuestRoundCount), 0, ToastPosition.Center);
		}
		else
		{
			_gameUI.DisplayToastMessage
						(string.Format(Config.instance.Dic["A08_TXT_030"], 
                                m_nDayQstClearRound - 1, m_nDayQstMaxRound), 0, ToastPosition.Center);
		}
	}

	/// <summary>
	/// Forwards the immediate-complete click to GameUI, which sends the suppression round
	/// completion.
	/// </summary>
	public void OnSuppressionCompleteReward()
	{
		_gameUI.SendSuppressionQuestRoundComplete();
	}

	/// <summary>
	/// Suppression version of UpdateDayQuestCompleteReward, with the same order of redraw before
	/// toast.
	/// </summary>
	public void UpdateSuppressionCompleteReward()
	{
		m_trnfBg.Find("Displays/Display2/ImageRightBottomBg/ButtonCompleteImmediately").gameObject.SetActive(false);
		m_trnfBg.Find("Displays/Display2/ImageRightBottomBg/ButtonMoveImmediately").gameObject.SetActive(true);
		ClearQuestReward(2);
		if(m_character.SuppressionQuest.CurrentRound == null)
		{
			_gameUI.DisplayToastMessage
						(string.Format(Config.instance.Dic["A08_TXT_031"], 
                                Config.instance.GameConfig.SuppressionQuestRoundCount, Config.instance.GameConfig.SuppressionQuestRoundCount), 0, ToastPosition.Center);
		}
		else
		{
			_gameUI.DisplayToastMessage
						(string.Format(Config.instance.Dic["A08_TXT_031"],
                            		m_nSuppressionClearRound - 1, m_nSuppressionMaxRound), 0, ToastPosition.Center);
		}
	}

	/// <summary>
	/// Layout for all daily rounds finished: reward lists, mission and right-bottom panel are
	/// hidden, the complete markers are shown, and the all-complete button is disabled.
	/// </summary>
	public void DisplayDayQuestAllComplete()
	{
		m_trnfBg.Find("Displays/Display1/ImageCenterBg/ImageRewardBg/ImageRewardList").gameObject.SetActive(false);
		m_trnfBg.Find("Displays/Display1/ImageCenterBg/ImageRewardBg/ImageComplete").gameObject.SetActive(true);
		m_trnfBg.Find("Displays/Display1/ImageCenterBg/ImageAllCompleteBg/ButtonAllComplete/Image").gameObject.SetActive(true);
		m_trnfBg.Find("Displays/Display1/ImageCenterBg/ImageAllCompleteBg/ButtonAllComplete").GetComponent<Button>().interactable = false;
		m_trnfBg.Find("Displays/Display1/ImageRightUpperBg/ImageQuestMission/TextMission").gameObject.SetActive(false);
		m_trnfBg.Find("Displays/Display1/ImageRightUpperBg/ImageQuestMission/TextComplete").gameObject.SetActive(true);
		m_trnfBg.Find("Displays/Display1/ImageRightCenterBg/ImageExp").gameObject.SetActive(false);
		m_trnfBg.Find("Displays/Display1/ImageRightCenterBg/ImageGold").gameObject.SetActive(false);
		m_trnfBg.Find("Displays/Display1/ImageRightCenterBg/ImageItemList").gameObject.SetActive(false);
		m_trnfBg.Find("Displays/Display1/ImageRightBottomBg").gameObject.SetActive(false);

		m_trnfBg.Find("Displays/Display1/ImageRightUpperBg/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A08_TXT_018"];
		m_trnfBg.Find("Displays/Display1/ImageCenterBg/ImageAllCompleteBg/ImageRound/TextCount").GetComponent<Text>().text =  string.Format(Config.instance.Dic["A08_TXT_011"], Config.instance.GameConfig.DailyQuestRoundCount, Config.instance.GameConfig.DailyQuestRoundCount);
		
		string defColorNum = "<color={0}>{1}</color>";
		string rgbColorNumCaution = "#FF0000";
		// The diamond cost shows in red when the player has fewer diamonds than m_nNessesaryDia.
		// The value is the one from the last recomputation, since no round is active here.
		if (Config.instance.SelectedPlayCharacter.Dia >= m_nNessesaryDia)
		{
			m_trnfBg.Find("Displays/Display1/ImageCenterBg/ImageAllCompleteBg/ImageSpendDia/TextDia").GetComponent<Text>().text = m_nNessesaryDia.ToString();
		}
		else  
		{
			m_trnfBg.Find("Displays/Display1/ImageCenterBg/ImageAllCompleteBg/ImageSpendDia/TextDia").GetComponent<Text>().text = 
				string.Format(defColorNum, rgbColorNumCaution, m_nNessesaryDia.ToString());
		}
	}
	/// <summary>
	/// Layout for all suppression rounds finished. It also hides the monster preview if one was
	/// created.
	/// </summary>
	public void DisplaySuppressionAllComplete()
	{
		m_trnfBg.Find("Displays/Display2/ImageRightUpperBg/ImageQuestMission/TextMission").gameObject.SetActive(false);
		m_trnfBg.Find("Displays/Display2/ImageRightUpperBg/ImageQuestMission/TextComplete").gameObject.SetActive(true);
		m_trnfBg.Find("Displays/Display2/ImageRightCenterBg/ImageExp").gameObject.SetActive(false);
		m_trnfBg.Find("Displays/Display2/ImageRightCenterBg/ImageDia").gameObject.SetActive(false);
		m_trnfBg.Find("Displays/Display2/ImageRightBottomBg/ButtonMoveImmediately").gameObject.SetActive(false);
		m_trnfBg.Find("Displays/Display2/ImageCenterBg/ImageCompleteDisplay/ImageRound/TextCount").GetComponent<Text>().text = string.Format(Config.instance.Dic["A08_TXT_021"], Config.instance.GameConfig.SuppressionQuestRoundCount, Config.instance.GameConfig.SuppressionQuestRoundCount);

		if(m_trnfMdl != null)
		{
			m_trnfMdl.gameObject.SetActive(false);
		}

		m_trnfBg.Find("Displays/Display2/ImageRightUpperBg/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A08_TXT_027"];
		m_trnfBg.Find("Displays/Display2/ImageCenterBg/ImageCompleteDisplay/ImageReward/Image/Text").GetComponent<Text>().text = Config.instance.GameConfig.SuppressionQuestRewardOwnDia.ToString("#,###");

	}

	//quest
	///Grade
	public void OnQuestGradeUp()
	{
		// Sends the upgrade request only when the player's gold covers (5 − StarGrade) × price per
		// star, the same amount shown in the panel. Otherwise a toast appears.
		if((5 - m_character.DailyQuest.CurrentRound.StarGrade) * Config.instance.GameConfig.DailyQuestStarGradeUpGold <= m_character.OwnGold)
		{
			_gameUI.SendDailyQuestRoundStarGradeUpgrade();
		}
		else
		{	
			_gameUI.DisplayToastMessage(Config.instance.Dic["A06_TXT_009"], 0, ToastPosition.Center);
		}
	}

	//마지막 별 한개 n퍼센트 업그레이드에 성공
	public void UpdateDailyQuestRoundStarGradeUpgrade()
	{
		// Acts only when the round reports the upgrade. It then shows five stars, toasts, and
		// redraws the round, which doubles the displayed exp.
		if(m_character.DailyQuest.CurrentRound.IsStarGradeUp)
		{
			OnCreateQuestGrade(5);
			DisplayToast(Config.instance.Dic["A08_TXT_029"]);
			UpdateDailyQuestRound();
		}
	}

	/// <summary>
	/// Turns on star images Image0..Image(gradeLevel − 1) under ImageStars. Grade 3 with five
	/// children lights Image0 to Image2.
	/// </summary>
	public void OnCreateQuestGrade(int gradeLevel)
	{
        Transform trnfGradeCount = m_trnfBg.Find("Displays/Display1/ImageRightBottomBg/TextGrade/ImageStars");
        for(int i=0; i<trnfGradeCount.childCount; i++)
        {
            if(i < gradeLevel)
            {
                trnfGradeCount.Find("Image" + i).gameObject.SetActive(true);
            }
            else
            {
                trnfGradeCount.Find("Image" + i).gameObject.SetActive(false);
            }
        }
		// At or above the number of star images, the upgrade button is disabled and its overlay
		// shown.
		if(gradeLevel >= trnfGradeCount.childCount)
		{
			m_trnfBg.Find("Displays/Display1/ImageRightBottomBg/ButtonGradeUp").GetComponent<Button>().interactable = false;
			m_trnfBg.Find("Displays/Display1/ImageRightBottomBg/ButtonGradeUp/Image").gameObject.SetActive(true);
		}
		else
		{
            m_trnfBg.Find("Displays/Display1/ImageRightBottomBg/ButtonGradeUp").GetComponent<Button>().interactable = true;
			m_trnfBg.Find("Displays/Display1/ImageRightBottomBg/ButtonGradeUp/Image").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Shows the confirmation for finishing all daily rounds at once, with the diamond cost in its
	/// message.
	/// </summary>
	public void DisplayAllComplete()
	{
		if(m_trnfCompleteMsg == null)
		{
			// The popup is built once. Later opens reactivate it and rewrite its message, which
			// holds the cost.
			m_trnfCompleteMsg = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_quests", "PopupAllComplete").transform) as Transform;
			m_trnfCompleteMsg.SetParent(transform);
			m_trnfCompleteMsg.name = "PopupAllComplete";
			RectTransform rtrnfCompleteMsgBg = m_trnfCompleteMsg.GetComponent<RectTransform>();
			rtrnfCompleteMsgBg.anchoredPosition3D = Vector3.zero;
			rtrnfCompleteMsgBg.localScale = Vector3.one;
			rtrnfCompleteMsgBg.offsetMax = Vector3.zero;
			rtrnfCompleteMsgBg.offsetMin = Vector3.zero;
			m_trnfCompleteMsg.gameObject.SetActive(true);
			m_trnfCompleteMsg.Find("PopupBackground/ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
			m_trnfCompleteMsg.Find("PopupBackground/ButtonClose").GetComponent<Button>().onClick.AddListener(() => CloseAllComplete());	
			m_trnfCompleteMsg.Find("PopupBackground/ButtonOk").GetComponent<Button>().onClick.RemoveAllListeners();
			m_trnfCompleteMsg.Find("PopupBackground/ButtonOk").GetComponent<Button>().onClick.AddListener(() => OnDayQuestAllComplete());
			m_trnfCompleteMsg.Find("PopupBackground/ButtonCancel").GetComponent<Button>().onClick.RemoveAllListeners();
			m_trnfCompleteMsg.Find("PopupBackground/ButtonCancel").GetComponent<Button>().onClick.AddListener(() => CloseAllComplete());	

			m_trnfCompleteMsg.Find("PopupBackground/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A08_NAME_002"];
			m_trnfCompleteMsg.Find("PopupBackground/ImageMessageBox/Text").GetComponent<Text>().text = 
				string.Format(Config.instance.Dic["A08_TXT_016"], m_nNessesaryDia);
			m_trnfCompleteMsg.Find("PopupBackground/ButtonOk/Text").GetComponent<Text>().text = Config.instance.Dic["A08_BTN_009"];
			m_trnfCompleteMsg.Find("PopupBackground/ButtonCancel/Text").GetComponent<Text>().text = Config.instance.Dic["A08_BTN_010"];
		}
		else
		{
			// Reopened: only the message is rewritten, because m_nNessesaryDia may have changed
			// since the last opening.
			m_trnfCompleteMsg.gameObject.SetActive(true);
			m_trnfCompleteMsg.Find("PopupBackground/ImageMessageBox/Text").GetComponent<Text>().text = 
				string.Format(Config.instance.Dic["A08_TXT_016"], m_nNessesaryDia);
		}
	}

	/// <summary>
	/// Scans VIP levels 1 through Count − 1 by their VipLevel value and returns the first that
	/// enables daily completion, or −1 if none in that range does.
	/// </summary>
	int GetDailyQuestCompleteEnabledVIPLevel()
	{
		for(int i=1; i < Config.instance.VIPLevelList.Count; i++)
		{
			if(Config.instance.VIPLevelList.Find(vip => vip.VipLevel == i).DailyQuestCompleteEnabled)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// All-complete button handler. Without a VIP level, or with one that does not allow it, the
	/// toast names the lowest level that does. Otherwise the confirmation opens.
	/// </summary>
	private void OnDayQuestAllCompleteButtonListener()
	{
		if(Config.instance.SelectedPlayCharacter.MyVIPLevel == null ||
		   !Config.instance.SelectedPlayCharacter.MyVIPLevel.DailyQuestCompleteEnabled)
		{
			_gameUI.DisplayToastMessage(string.Format(Config.instance.Dic["A23_TXT_068"], GetDailyQuestCompleteEnabledVIPLevel()), 0, ToastPosition.Center);
		}
		else
		{
			DisplayAllComplete();
		}
	}

	/// <summary>
	/// Shows the suppression monster in a separate camera view inside the popup. The rig is built
	/// once; the monster is replaced on every call.
	/// </summary>
	public void DisplaySuppressionMob(string mobNum)
	{
		if(m_trnfMdl == null)
		{
			// The rig is instantiated from "gui_quests" once, placed at a fixed world position and
			// scale, and parented to this popup.
			m_trnfMdl = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_quests", "MonsterModel").transform) as Transform;
			m_trnfMdl.SetParent(transform);
			m_trnfMdl.name = "MonsterModel";
			m_trnfMdl.position = new Vector3(-52103, -13189, -21486);
			m_trnfMdl.localScale = new Vector3(107, 107, 107);
		}

		// Camera placement, viewport, field of view and depth are reapplied on every call.
		Camera mainCam = m_trnfMdl.Find("Main Camera").GetComponent<Camera>();
		mainCam.transform.localPosition = new Vector3(0f, 2.9f, -10f);
		mainCam.transform.localEulerAngles = new Vector3(10f, 0f, 0f);
		mainCam.rect = new Rect(-0.22f, 0.18f, 1f, 1f);
		mainCam.fieldOfView = 23f;
		mainCam.cullingMask = LayerMask.NameToLayer("Everything");
		mainCam.depth = 2.0f;

		// The rig's second child is the previous monster, so it is destroyed before the new one is
		// added.
		if (m_trnfMdl.childCount > 1)
		{
			Destroy(m_trnfMdl.GetChild(1).gameObject);
		}

		GameObject prefab = Config.instance.LoadBundleAsset<GameObject>("monster", "mon_" + mobNum);
		// The shader fixer runs on the loaded prefab before it is instantiated.
		EditorShaderFixer.FixEditorShader(prefab);
		prefab = GameObject.Instantiate(prefab) as GameObject;
		Transform monster = prefab.transform;
		monster.position = Vector3.zero;
		// The monster's behaviour component and NavMeshAgent are disabled, so the preview does not
		// act or move on its own.
		monster.GetComponent<CMonsterObject>().enabled = false;
		monster.GetComponent<NavMeshAgent>().enabled = false;
		monster.name = "mon_" + mobNum;
		monster.SetParent (m_trnfMdl);
		monster.localEulerAngles = new Vector3(0f, 180f, 0f);
		monster.localPosition = new Vector3 (0f, 0f, 0f);
		monster.localScale = new Vector3 (1f, 1f, 1f);		
	}
	
	/// <summary>
	/// Toast centred on screen, used after a star grade upgrade.
	/// </summary>
	public void DisplayToast(string txt)
	{
		_gameUI.DisplayToastMessage(txt, 0, ToastPosition.Center);
	}
	
	/// <summary>
	/// Confirm button of the all-complete popup. If m_nNessesaryDia exceeds the player's diamonds,
	/// the shortage popup opens; otherwise completion of every daily round is requested.
	/// </summary>
	public void OnDayQuestAllComplete()
	{
		if (m_nNessesaryDia > Config.instance.SelectedPlayCharacter.Dia)
		{	
			_gameUI.OpenGetWayPopup(ShortageItem.Dia, _gameUI.OnCloseQuestPopup);
		}
		else
		{
			_gameUI.SendDailyQuestTotalComplete();
		}
	} 

	/// <summary>
	/// Runs after the all-complete request. Once no daily round remains, it closes the
	/// confirmation, redraws the daily display and stops the player's auto play.
	/// </summary>
	public void UpdateDayQuestAllComplete()
	{
		if(Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound == null)
		{
			m_trnfCompleteMsg.gameObject.SetActive(false);
			ClearQuestReward(1);

			InGameController.Inst.FindPlayer().playerControl.StopAuto(false);
		}
	}

	/// <summary>
	/// Only hides the confirmation; its listeners stay for the next opening.
	/// </summary>
	public void CloseAllComplete()
	{
		m_trnfCompleteMsg.gameObject.SetActive(false);
	}
	/// <summary>
	/// Hides the buff popup and clears its close listeners, so the next DisplayChapterReward adds a
	/// single fresh one.
	/// </summary>
	public void CloseChapterReward()
	{
		m_trnfChapterBg.gameObject.SetActive(false);
		m_trnfChapterBg.Find("PopupBackground/ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
	}
}
