/*
 * Runs the HUD and result popups for this dungeon mode, and hands popups, timers and object
 * creation to the DungeonUI on the same GameObject. Awake caches transforms, sets labels and wires
 * the buff button. AdaptDisplay must run before any score or wave update, because it creates the
 * rows those updates write into. Before combat, a countdown to the scheduled start runs;
 * DungeonStart swaps it for the combat clock, and a clear or fail event stops every coroutine and
 * builds a timed reward popup. Outgoing requests go through the Action fields, which stay null
 * until LoadControllerEvent subscribes the exit and abandon handlers, and invoking a null Action
 * throws.
 */
using System;
using ClientCommon;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class AnkouTombUIControl : MonoBehaviour, IDungeonUI, IDungeonWaveCount, IDungeonScore, IDungeonStart, IDungeonAbandon, ICheckTrainingReward, iDungeonExit
{
	private const int k_nEntranceTime1 = 0;
	private const int k_nEntranceTime2 = 30;
	/// <summary>
	/// True only when the character's main quest id is exactly one past the required quest id; for
	/// example, required 40 and current 41 gives true. In that case AdaptDisplay shows a zeroed
	/// clock instead of counting down to the schedule.
	/// </summary>
	private bool m_bQuestTraining
	{
		get
		{
			if (Config.instance.SelectedPlayCharacter.MainQuestId == Config.instance.AnkouTomb.RequiredMainQuestId + 1)
				return true;

			return false;
		}
	}
	private DungeonUI m_dungeonUI;
	private Transform m_trnfResult;
	private Transform m_trnfTime;
	private Transform m_trnfBuff;
	private Transform m_trnfInfo;
	private Transform m_trnfWaveCount;
	private Transform m_trnfScore;

	/// <summary>
	/// Running total of score deltas, reset to 0 in AdaptDisplay.
	/// </summary>
	private int m_nScore;
	/// <summary>
	/// Set by the clear and fail handlers; the combat exit button reads it to choose between a
	/// direct exit and an abandon confirmation.
	/// </summary>
	private bool m_bIsFinish;
	private DateTime m_startTime;
	/// <summary>
	/// Shared deadline, overwritten by whichever timer starts next: schedule countdown, combat
	/// limit or reward window.
	/// </summary>
	private DateTime m_endTime;

	public Action AnkouTombExitEvent;
	public Action AnkouTombAbandonEvent;
	public Action<int> AnkouTombRewardEvent;

	/// <summary>
	/// InitTransform must run first, because InitString and InitButton read the transforms it
	/// caches.
	/// </summary>
	void Awake()
	{
		m_dungeonUI = GetComponent<DungeonUI>();
		InitTransform();
		InitString();
		InitButton();
	}

	void InitTransform()
	{
		m_trnfResult = transform.Find("PanelResult");

		Transform trnfPanelBackground = transform.Find("PanelBackground");
		// These sit under PanelBackground, so hiding that panel in CheckTrainingReward hides them
		// all.
		m_trnfTime = trnfPanelBackground.Find("ImageTimeBg");
		m_trnfBuff = trnfPanelBackground.Find("ButtonBuff");
		m_trnfInfo = trnfPanelBackground.Find("ImageInfoBg");
	}

	void InitString()
	{
		m_trnfTime.Find("ButtonOut/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_001"];
		m_trnfBuff.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_002"];
	}

	void InitButton()
	{
		// Clearing first keeps repeated wiring from stacking duplicate popup handlers.
		m_trnfBuff.GetComponent<Button>().onClick.RemoveAllListeners();
		m_trnfBuff.GetComponent<Button>().onClick.AddListener(() =>
		{
			m_dungeonUI.OpenBuffPopup();
		});
	}

	public void AdaptDisplay()
	{
		// The info panel stays hidden until AdaptToCombatTime shows it.
		m_trnfInfo.gameObject.SetActive(false);
		m_trnfInfo.Find("TitleTextList/TextTitle").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_049"];
		// Both rows are built from the same template under ImageBg; only their labels tell them
		// apart.
		m_trnfWaveCount = m_dungeonUI.CreateTextInfo(m_dungeonUI.GetInDungeonObject("TextInfo0"), m_trnfInfo.Find("ImageBg"));
		m_trnfScore = m_dungeonUI.CreateTextInfo(m_dungeonUI.GetInDungeonObject("TextInfo0"), m_trnfInfo.Find("ImageBg"));
		m_trnfWaveCount.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_031"];
		m_trnfScore.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_054"];
		m_nScore = 0;

		m_trnfTime.Find("ButtonOut").GetComponent<Button>().onClick.RemoveAllListeners();
		// Before combat, the exit button abandons at once with no confirmation; AdaptToCombatTime
		// later replaces this listener.
		m_trnfTime.Find("ButtonOut").GetComponent<Button>().onClick.AddListener(() =>
		{
			AnkouTombAbandonEvent();
		});

		m_trnfBuff.gameObject.SetActive(false);

		// The training path starts no countdown coroutine and only shows 00:00.
		if (m_bQuestTraining)
		{
			transform.Find("PanelBackground/ImageTimeBg/ImageClock/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_039"], "00", "00");
		}
		else
		{
			CalculateAnkouTombWaitingDuration();
		}

		StartCoroutine(m_dungeonUI.DisplayWaitingMessage(Config.instance.Dic["A10_TXT_189"], 5f));
	}

	/// <summary>
	/// If the body is of another type, it logs and returns without changing any state.
	/// </summary>
	public void DisplayDungeonClear(object eventBody)
	{
		ServerEventBody.SEBAnkouTombClearEventBody ankouTombClearEventBody;
		if (eventBody is ServerEventBody.SEBAnkouTombClearEventBody)
			ankouTombClearEventBody = (ServerEventBody.SEBAnkouTombClearEventBody)eventBody;
		else
		{
			print("EventBody is not AnkouTomb Clear EventBody");
			return;
		}

		((InGameController.Inst.ControlledView) as InGame).PlayBGM("BGM_A_DungeonClear");

		m_dungeonUI.InitResultDisplay();
		// Stops the combat clock and any waiting message started on this component, so they cannot
		// run under the result popup.
		StopAllCoroutines();
		m_bIsFinish = true;

		m_dungeonUI.CreateObject(m_trnfResult, "DisplayTrainingWin");
		Transform trnfTrainingWin = m_trnfResult.Find("DisplayTrainingWin/PopupBackground");
		trnfTrainingWin.Find("ImageBackground/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_045"];
		trnfTrainingWin.Find("ImageBackground/Texts/TextList0/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_064"];
		trnfTrainingWin.Find("ImageBackground/Texts/TextList0/Value").GetComponent<Text>().text = ankouTombClearEventBody.point.ToString("n0");
		trnfTrainingWin.Find("ImageBackground/Texts/TextList1/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_065"];
		trnfTrainingWin.Find("ImageBackground/Texts/TextList1/Value").GetComponent<Text>().text = ankouTombClearEventBody.rewardOwnGold.ToString("n0");
		trnfTrainingWin.Find("ImageBackground/Texts/TextList2/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_066"];
		trnfTrainingWin.Find("ImageBackground/Texts/TextList2/Value").GetComponent<Text>().text = ankouTombClearEventBody.rewardExp.ToString("n0");
		trnfTrainingWin.Find("ImageBackground/RewardBackground/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_070"];
		m_dungeonUI.CreateTrainingItemReward(Config.instance.ItemList.Find(a => a.ItemId == ankouTombClearEventBody.randomRewardItemId), ankouTombClearEventBody.randomRewardItemCount);
		trnfTrainingWin.Find("ImageBackground/Toggles/Toggle0/Label").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_067"];
		trnfTrainingWin.Find("ImageBackground/Toggles/Toggle1/Label").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_068"];
		trnfTrainingWin.Find("ImageBackground/Toggles/Toggle2/Label").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_069"];
		trnfTrainingWin.Find("ImageBackground/ImageTextBg/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_071"];
		trnfTrainingWin.Find("ImageBackground/Button/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_009"];

		// Captured by the toggle and button closures below. It starts at 0 to match the default
		// text set for Toggle0 above.
		int m_nExpRewardIndex = 0;
		trnfTrainingWin.Find("ImageBackground/Toggles/Toggle0").GetComponent<Toggle>().onValueChanged.AddListener((value) =>
		{
			if (value)
			{
				trnfTrainingWin.Find("ImageBackground/ImageTextBg/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_071"];
				m_nExpRewardIndex = 0;
			}
		});
		trnfTrainingWin.Find("ImageBackground/Toggles/Toggle1").GetComponent<Toggle>().onValueChanged.AddListener((value) =>
		{
			if (value)
			{
				trnfTrainingWin.Find("ImageBackground/ImageTextBg/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_072"], Config.instance.AnkouTomb.Exp2xUnOwnDia);
				m_nExpRewardIndex = 1;
			}
		});
		trnfTrainingWin.Find("ImageBackground/Toggles/Toggle2").GetComponent<Toggle>().onValueChanged.AddListener((value) =>
		{
			if (value)
			{
				trnfTrainingWin.Find("ImageBackground/ImageTextBg/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_073"], Config.instance.AnkouTomb.Exp3xUnOwnDia);
				m_nExpRewardIndex = 2;
			}
		});
		trnfTrainingWin.Find("ImageBackground/Button").GetComponent<Button>().onClick.AddListener(() =>
		{
			// The paid multipliers check diamonds first. If the cost is above the balance, a toast
			// is shown and no request is sent; an equal balance is enough, so a cost of 100 with
			// 100 diamonds sends index 1.
			if (m_nExpRewardIndex == 1)
			{
				if (Config.instance.AnkouTomb.Exp2xUnOwnDia > Config.instance.SelectedPlayCharacter.Dia)
					m_dungeonUI.ToastingEventTrigger(Config.instance.Dic["A10_TXT_158"], position: (ToastPosition.Center));
				else
					AnkouTombRewardEvent(m_nExpRewardIndex);
			}
			else if (m_nExpRewardIndex == 2)
			{
				if (Config.instance.AnkouTomb.Exp3xUnOwnDia > Config.instance.SelectedPlayCharacter.Dia)
					m_dungeonUI.ToastingEventTrigger(Config.instance.Dic["A10_TXT_158"], position: (ToastPosition.Center));
				else
					AnkouTombRewardEvent(m_nExpRewardIndex);
			}
			else
				AnkouTombRewardEvent(m_nExpRewardIndex);
		});

		m_dungeonUI.OffAutoPlayToggleArrow();
		m_startTime = Config.instance.GameConfig.GetCurrentServerTime();
		m_endTime = m_startTime.AddSeconds(Config.instance.AnkouTomb.RewardDuration);
		// Starts the reward window of RewardDuration seconds; the exit action is passed in
		// alongside the deadline.
		StartCoroutine(m_dungeonUI.ITrainingResultTimeLimit(m_endTime, AnkouTombExitEvent, -3));
	}

	public void DisplayDungeonFail(object eventBody)
	{
		ServerEventBody.SEBAnkouTombFailEventBody ankouTombFailEventBody;
		if (eventBody is ServerEventBody.SEBAnkouTombFailEventBody)
			ankouTombFailEventBody = (ServerEventBody.SEBAnkouTombFailEventBody)eventBody;
		else
		{
			print("EventBody is not AnkouTomb Fail EventBody");
			return;
		}

		((InGameController.Inst.ControlledView) as InGame).PlayBGM("BGM_A_DungeonFail");

		m_dungeonUI.InitResultDisplay();
		StopAllCoroutines();
		m_bIsFinish = true;

		m_dungeonUI.CreateObject(m_trnfResult, "DisplayTrainingLose");
		Transform trnfTrainingLose = m_trnfResult.Find("DisplayTrainingLose/PopupBackground");
		trnfTrainingLose.Find("ImageBackground/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_047"];
		trnfTrainingLose.Find("ImageBackground/Texts/TextList0/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_064"];
		trnfTrainingLose.Find("ImageBackground/Texts/TextList0/Value").GetComponent<Text>().text = ankouTombFailEventBody.point.ToString("n0");
		trnfTrainingLose.Find("ImageBackground/Texts/TextList1/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_065"];
		trnfTrainingLose.Find("ImageBackground/Texts/TextList1/Value").GetComponent<Text>().text = ankouTombFailEventBody.rewardOwnGold.ToString("n0");
		trnfTrainingLose.Find("ImageBackground/Texts/TextList2/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_066"];
		trnfTrainingLose.Find("ImageBackground/Texts/TextList2/Value").GetComponent<Text>().text = ankouTombFailEventBody.rewardExp.ToString("n0");
		trnfTrainingLose.Find("ImageBackground/Button/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_009"];
		// Listeners run in the order added, so the reward request with index 0 fires before the
		// popup is destroyed.
		trnfTrainingLose.Find("ImageBackground/Button").GetComponent<Button>().onClick.AddListener(() =>
		{
			AnkouTombRewardEvent(0);
		});
		trnfTrainingLose.Find("ImageBackground/Button").GetComponent<Button>().onClick.AddListener(m_dungeonUI.DestroyResultPopup);

		m_dungeonUI.OffAutoPlayToggleArrow();
		m_startTime = Config.instance.GameConfig.GetCurrentServerTime();
		// The fail window is a sixth of RewardDuration; for example, 60 gives 10 seconds.
		m_endTime = m_startTime.AddSeconds(Config.instance.AnkouTomb.RewardDuration / 6);
		StartCoroutine(m_dungeonUI.ITrainingResultTimeLimit(m_endTime, AnkouTombExitEvent, 0));
	}

	public void UpdateDungeonAbandon(object responseBody)
	{

	}

	/// <summary>
	/// Each call adds another subscription, so calling twice would send every exit and abandon
	/// twice.
	/// </summary>
	public void LoadControllerEvent()
	{
		AnkouTombExitEvent += AnkouTombController.Inst.SendAnkouTombExit;
		AnkouTombAbandonEvent += AnkouTombController.Inst.SendAnkouTombAbandon;
	}

	public void UpdateDungeonScore(int nScore)
	{
		// The argument is a delta, not a total, so passing 0 just redraws the current value, as
		// AdaptToCombatTime does.
		m_nScore += nScore;
		m_trnfScore.transform.Find("Value").GetComponent<Text>().text = m_nScore.ToString("n0");
	}

	public void UpdateDungeonWaveCount(int nWaveCount)
	{
		// Formats the current wave against the configured total WaveCount.
		m_trnfWaveCount.transform.Find("Value").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_057"], nWaveCount, Config.instance.AnkouTomb.WaveCount);
	}

	public void DungeonStart()
	{
		// Ends the pre-start countdown and waiting message before the combat clock begins.
		StopAllCoroutines();
		AdaptToCombatTime();
	}

	public void AbandonDungeon()
	{
		AnkouTombAbandonEvent();
	}

	public void CheckTrainingReward()
	{
		// Hides the whole HUD. It then subscribes popup cleanup and closing to the controller's
		// event and halts the result timer.
		transform.Find("PanelBackground").gameObject.SetActive(false);
		AnkouTombController.Inst.DestroyResultPopupEvent += m_dungeonUI.DestroyResultPopup;
		AnkouTombController.Inst.DestroyResultPopupEvent += m_dungeonUI.CloseSelf;
		StopAllCoroutines();
	}

	/// <summary>
	/// Picks the schedule whose OpenTime, in seconds after midnight, passed most recently within
	/// the last 12 hours; if none qualifies, it falls back to entry 0. For example, at 13:00
	/// (46800) with entries at 43200 and 64800, the diffs are 3600 and -18000, so the 12:00 entry
	/// wins.
	/// </summary>
	void CalculateAnkouTombWaitingDuration()
	{
		DateTime currentDateTime = Config.instance.GameConfig.GetCurrentServerTime();

		// An empty schedule list makes this index throw before the loop runs.
		OpenSchedule startOpenSchedule = Config.instance.AnkouTomb.OpenScheduleList[0];
		// 43200 seconds is 12 hours. Only diffs strictly below the current best replace it, so on
		// a tie the earlier entry wins.
		double diffDoubleStart = 60 * 60 * 24 / 2;
		for (int i = 0; i < Config.instance.AnkouTomb.OpenScheduleList.Count; i++)
		{
			double diff = (currentDateTime.TimeOfDay - TimeSpan.FromSeconds(Config.instance.AnkouTomb.OpenScheduleList[i].OpenTime)).TotalSeconds;
			if (diff >= 0 && diff < diffDoubleStart)
			{
				diffDoubleStart = diff;
				startOpenSchedule = Config.instance.AnkouTomb.OpenScheduleList[i];
			}
		}

		DateTime todayDateTime = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day);
		// The deadline is the chosen OpenTime plus StartDelayTime, counted from midnight of the
		// current server date.
		m_endTime = todayDateTime.Add(TimeSpan.FromSeconds(startOpenSchedule.OpenTime + Config.instance.AnkouTomb.StartDelayTime));
		Debug.Log("AnkouTomb StartDelayTime : " + m_endTime);
		StartCoroutine(m_dungeonUI.ITimeLimit(m_endTime, 0, false));
	}

	void AdaptToCombatTime()
	{
		m_trnfInfo.gameObject.SetActive(true);
		m_trnfTime.Find("ButtonOut").GetComponent<Button>().onClick.RemoveAllListeners();
		// In combat, exiting after the finish flag is set leaves directly; otherwise an alert asks
		// for confirmation before abandoning.
		m_trnfTime.Find("ButtonOut").GetComponent<Button>().onClick.AddListener(() =>
		{
			if (m_bIsFinish)
				AnkouTombExitEvent();
			else
				m_dungeonUI.OpenAlertPopup(Config.instance.Dic["A28_TXT_086"], AnkouTombAbandonEvent);
		});
	
		m_trnfBuff.gameObject.SetActive(true);

		// Both calls with 0 draw the initial values into the rows AdaptDisplay created.
		UpdateDungeonScore(0);
		UpdateDungeonWaveCount(0);

		m_startTime = Config.instance.GameConfig.GetCurrentServerTime();
		m_endTime = m_startTime.AddSeconds(Config.instance.AnkouTomb.LimitTime);
		// This is measured against a fresh server time, so it is just under LimitTime.
		double totalSeconds = (m_endTime - Config.instance.GameConfig.GetCurrentServerTime()).TotalSeconds;
		// Only the Minutes and Seconds parts are shown; for example, 300 seconds renders as 05 and
		// 00, and any whole hours are dropped from the display.
		m_trnfTime.Find("ImageClock/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_039"], TimeSpan.FromSeconds(totalSeconds).Minutes.ToString("00"), TimeSpan.FromSeconds(totalSeconds).Seconds.ToString("00"));
		StartCoroutine(m_dungeonUI.ITimeLimit(m_endTime, -1, true));
	}

    /// <summary>
    /// This interface exit goes through the abandon action, not the exit action.
    /// </summary>
    public void DungeonExit()
    {
        AnkouTombAbandonEvent();
    }
}
