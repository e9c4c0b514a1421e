/*
 * Drives the sky dungeon's in-dungeon HUD through a DungeonUI component on the same GameObject.
 * LoadControllerEvent must run first, because every later call reads the transforms and helper it
 * caches. AdaptDisplay then looks up the current dungeon's settings, builds the info rows and
 * starts the pre-start countdown. After that, event calls drive the screen: DungeonStart switches
 * to the combat timer, UpdateDungeonState and UpdateDungeonMonsterCount refresh the info rows, and
 * DisplayDungeonClear or DisplayDungeonFail stop this component's coroutines and build a result
 * popup. Once a result is shown, the leave button is rewired from abandoning the dungeon to
 * exiting it directly.
 */
using System;
using System.Collections.Generic;
using ClientCommon;
using UnityEngine;
using UnityEngine.UI;

public class SkyDungeonUIControl : MonoBehaviour, IDungeonUI, IDungeonStateChange, IDungeonMonsterCount, IDungeonStart, IDungeonAbandon, iDungeonExit
{
	/// <summary>
	/// Shared helper that builds popups, runs the timer coroutines and tracks card-pick state; set
	/// in LoadControllerEvent.
	/// </summary>
	DungeonUI m_dungeonUI;

	Transform m_trnfResult;
	Transform m_trnfTime;
	Transform m_trnfBuff;
	Transform m_trnfInfo;
	Transform m_trnfDungeonInfo;
	Transform m_trnfRemainMonsterInfo;

	/// <summary>
	/// Assigned in AdaptDisplay; its StartDelayTime, LimitTime and RewardDuration feed the waiting,
	/// combat and fail-exit timers.
	/// </summary>
	SkyDungeon m_SkyDungeon;
	/// <summary>
	/// Overwritten at the start of each timer phase (waiting, combat, post-clear), so each holds
	/// only the current phase's window.
	/// </summary>
	DateTime m_startTime;
	DateTime m_endTime;

	/// <summary>
	/// Handle of the pick-reward countdown, kept so a paid pick can stop it and start a fresh one.
	/// </summary>
	Coroutine _rewardCoroutine;

	/// <summary>
	/// The order of the Init calls matters, because InitString and InitButton read m_trnfTime and
	/// m_trnfBuff, which InitTransform assigns.
	/// </summary>
	public void LoadControllerEvent()
	{
		m_dungeonUI = GetComponent<DungeonUI>();

		InitTransform();
		InitString();
		InitButton();
	}

	private void InitTransform()
	{
		m_trnfResult = transform.Find("PanelResult");

		Transform trnfBackground = transform.Find("PanelBackground");
		m_trnfTime = trnfBackground.Find("ImageTimeBg");
		m_trnfBuff = trnfBackground.Find("ButtonBuff");
		m_trnfInfo = trnfBackground.Find("ImageInfoBg");
	}

	private void InitString()
	{
		m_trnfTime.Find("ButtonOut/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_001"];
		m_trnfBuff.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_002"];
	}

	private void InitButton()
	{
		// Clearing first keeps a repeated LoadControllerEvent from stacking handlers that would
		// open the buff popup more than once per click.
		m_trnfBuff.GetComponent<Button>().onClick.RemoveAllListeners();
		m_trnfBuff.GetComponent<Button>().onClick.AddListener(() => { m_dungeonUI.OpenBuffPopup(); });
	}

	public void AdaptDisplay()
	{
		// Selects the dungeon whose DungeonId equals the selected character's SkyDungeonId;
		// CalculateSkyDungeonWaitingDuration below reads its StartDelayTime.
		m_SkyDungeon = Config.instance.SkyDungeonList.Find(a => a.DungeonId == Config.instance.SelectedPlayCharacter.SkyDungeonId);

		m_trnfInfo.Find("TitleTextList/TextTitle").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_049"];
		// Both rows come from the same TextInfo0 template under ImageBg: the first shows the
		// dungeon state and the second the remaining monsters, which stays hidden until
		// DungeonStart or state 1.
		m_trnfDungeonInfo = m_dungeonUI.CreateTextInfo(m_dungeonUI.GetInDungeonObject("TextInfo0"), m_trnfInfo.Find("ImageBg"));
		m_trnfRemainMonsterInfo = m_dungeonUI.CreateTextInfo(m_dungeonUI.GetInDungeonObject("TextInfo0"), m_trnfInfo.Find("ImageBg"));

		m_trnfDungeonInfo.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_018"];
		m_trnfDungeonInfo.Find("Value").gameObject.SetActive(false);
		m_trnfRemainMonsterInfo.gameObject.SetActive(false);

		// Before a result, leaving asks for confirmation and then sends an abandon; both result
		// handlers replace this with a direct exit.
		m_trnfTime.Find("ButtonOut").GetComponent<Button>().onClick.RemoveAllListeners();
		m_trnfTime.Find("ButtonOut").GetComponent<Button>().onClick.AddListener(() =>
		{
			m_dungeonUI.OpenAlertPopup(Config.instance.Dic["A28_TXT_086"], SkyDungeonController.Inst.SendSkyDungeonAbandon);
		});

		m_trnfBuff.gameObject.SetActive(true);

		CalculateSkyDungeonWaitingDuration();
	}

	/// <summary>
	/// Takes only SEBSkyDungeonClearEventBody; any other body is logged and ignored.
	/// </summary>
	public void DisplayDungeonClear(object eventBody)
	{
		ServerEventBody.SEBSkyDungeonClearEventBody actualEventBody;
		if (eventBody is ServerEventBody.SEBSkyDungeonClearEventBody)
		{
			actualEventBody = (ServerEventBody.SEBSkyDungeonClearEventBody)eventBody;
		}
		else
		{
			print("EventBody is not DungeonClear EventBody");
			return;
		}

		Debug.Log("Gold : " + actualEventBody.rewardOwnGold);

		List<object> listResult = new List<object>();

		// Players get a 30-second pick window counted from the current server time; each paid pick
		// restarts it.
		int nRewardLimitTime = 30;
		DateTime currentTime = Config.instance.GameConfig.GetCurrentServerTime();
		DateTime RewardEndTime = currentTime.AddSeconds(nRewardLimitTime);

		// listResult keeps a null for a reward that does not resolve, so its indexes match
		// pickEntries; the card loop below indexes both with the same i.
		for (int i = 0; i < actualEventBody.pickEntries.Length; i++)
		{
			object reward;
			// Type 1 builds a HeroGear from rewardGear; any other type is looked up by itemId in
			// ItemList.
			if (actualEventBody.pickEntries[i].type == 1)
			{
				reward = new HeroGear(actualEventBody.pickEntries[i].rewardGear);
			}
			else
			{
				var item = Config.instance.ItemList.Find(match => match.ItemId == actualEventBody.pickEntries[i].itemId);
				reward = item;
			}

			listResult.Add(reward);
		}

		((InGame)InGameController.Inst.ControlledView).PlayBGM("BGM_A_DungeonClear");
        
		m_dungeonUI.InitResultDisplay();

		// Ends the waiting and combat timers running on this component; it must come before the
		// result coroutines are started below, or it would stop them too.
		StopAllCoroutines();

		m_trnfTime.Find("ButtonOut").GetComponent<Button>().onClick.RemoveAllListeners();
		m_trnfTime.Find("ButtonOut").GetComponent<Button>().onClick.AddListener(() =>
		{
			SkyDungeonController.Inst.SendDungeonExit();
		});

		m_dungeonUI.CreateObject(m_trnfResult, "NewDisplayDungeonWin");
		Transform trnfDungeonWin = m_trnfResult.Find("NewDisplayDungeonWin/PopupBackground");

		trnfDungeonWin.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_021"];

		trnfDungeonWin.Find("ClearInfo/ClearTime/Text0").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_022"];
		// TimeSpan splits playTime into minute and second components, e.g. 135 becomes "02" and
		// "15"; hours are dropped, so 3700 shows "01" and "40".
		trnfDungeonWin.Find("ClearInfo/ClearTime/Text1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_101"], System.TimeSpan.FromSeconds(actualEventBody.playTime).Minutes.ToString("00"), System.TimeSpan.FromSeconds(actualEventBody.playTime).Seconds.ToString("00"));
  
        trnfDungeonWin.Find("ClearInfo/ImageResBg/Toggles/Toggle2").gameObject.SetActive(true);
        trnfDungeonWin.Find("ClearInfo/ImageResBg/Toggles/Toggle2/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", ("item_" + actualEventBody.rewardRunePiece.itemId));

		trnfDungeonWin.Find("ClearInfo/ImageResBg/Toggles/Toggle0/TextTitle").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_025"];
		trnfDungeonWin.Find("ClearInfo/ImageResBg/Toggles/Toggle1/TextTitle").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_026"];
		trnfDungeonWin.Find("ClearInfo/ImageResBg/Toggles/Toggle2/TextTitleValue").GetComponent<Text>().text
			= string.Format(Config.instance.Dic["A28_TXT_168"], Config.instance.ItemList.Find(a => a.ItemId == actualEventBody.rewardRunePiece.itemId).Name, actualEventBody.rewardRunePiece.count);

		// The "n0" format adds group separators with no decimals, e.g. 12345 becomes "12,345"
		// under an English culture.
		trnfDungeonWin.Find("ClearInfo/ImageResBg/Toggles/Toggle0/TextValue").GetComponent<Text>().text = actualEventBody.rewardExp.ToString("n0");
		trnfDungeonWin.Find("ClearInfo/ImageResBg/Toggles/Toggle1/TextValue").GetComponent<Text>().text = actualEventBody.rewardOwnGold.ToString("n0");

		trnfDungeonWin.Find("Random/Text1").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_035"];
		trnfDungeonWin.Find("TimeLeft/Text0").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_034"];

		trnfDungeonWin.Find("ButtonPick/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_012"];
		// Shows the diamond cost of the next pick, indexed by the current PickCount.
		trnfDungeonWin.Find("ButtonPick/TextBox/Text").GetComponent<Text>().text = m_dungeonUI.needPickDia[m_dungeonUI.PickCount].ToString();

		trnfDungeonWin.Find("ButtonPick").GetComponent<Button>().interactable = false;
		trnfDungeonWin.Find("ButtonPick").GetComponent<Button>().onClick.RemoveAllListeners();
		trnfDungeonWin.Find("ButtonPick").GetComponent<Button>().onClick.AddListener(() =>
		{
			// With PickCount at 0 or below, a paid first pick reveals every card at once.
			// PickCount of 4 or more is refused. Values 1 to 3 pay for a shuffle and restart the
			// reward window.
			if (m_dungeonUI.PickCount <= 0)
			{
				if (Config.instance.SelectedPlayCharacter.Dia < m_dungeonUI.needPickDia[m_dungeonUI.PickCount])
				{
					m_dungeonUI.ToastingEventTrigger(Config.instance.Dic["A28_TXT_139"]);
					return;
				}

				Transform pick = trnfDungeonWin.Find("ButtonPick");
				if (pick != null)
				{
					Button _pickButton = pick.GetComponent<Button>();
					if (_pickButton != null)
					{
						_pickButton.interactable = false;

						m_dungeonUI.OpenRewardCardAll(listResult, DungeonType.SkyDungeon);
					}
				}

				return;
			}
			else if (m_dungeonUI.PickCount >= 4)
			{
				m_dungeonUI.ToastingEventTrigger(Config.instance.Dic["A28_TXT_140"]);
				return;
			}

			if (Config.instance.SelectedPlayCharacter.Dia < m_dungeonUI.needPickDia[m_dungeonUI.PickCount])
			{
				m_dungeonUI.ToastingEventTrigger(Config.instance.Dic["A28_TXT_139"]);
				return;
			}

			trnfDungeonWin.Find("ButtonPick").GetComponent<Button>().interactable = false;
			StartCoroutine(m_dungeonUI.ShuffleCards());

            // Only one reward countdown may run, so the old one is stopped before a new window of
            // 30 seconds from this click starts.
            if( _rewardCoroutine != null)
                StopCoroutine(_rewardCoroutine);

            RewardEndTime = Config.instance.GameConfig.GetCurrentServerTime().AddSeconds(nRewardLimitTime);
            _rewardCoroutine = StartCoroutine(m_dungeonUI.ITimeDungeonReward(RewardEndTime));
        });

        trnfDungeonWin.Find("Button/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_007"];
		// Closes the result popup, starts the post-clear limit of StoryDungeonRewardDuration
		// seconds in mode -3, then opens the marble popup.
		trnfDungeonWin.Find("Button").GetComponent<Button>().onClick.AddListener(() =>
		{
			m_dungeonUI.DestroyResultPopup();

			m_startTime = Config.instance.GameConfig.GetCurrentServerTime();
			m_endTime = m_startTime.AddSeconds(Config.instance.GameConfig.StoryDungeonRewardDuration);
			StartCoroutine(m_dungeonUI.ITimeLimit(m_endTime, -3));

			((InGame)InGameController.Inst.ControlledView).gameUI.OpenMarblePopup();
		});

		// The icon name ends in the grade, e.g. clearGrade 2 loads "ico_evaluation_02".
		trnfDungeonWin.Find("ImageRank").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_indungeon", ("ico_evaluation_0" + actualEventBody.clearGrade));

		// Four card slots, Toggle0 to Toggle3, each read pickEntries[i] and listResult[i], so this
		// needs at least four entries.
		for (int i = 0; i < 4; i++)
		{
			Transform trnfItemInfo = trnfDungeonWin.Find("Toggles/Toggle" + i + "/Toggle/ImageItem");

			// Gear cards use "eqmt_" plus GearId for the icon and a two-digit grade frame, e.g.
			// Grade 3 gives "grd_03".
			if (actualEventBody.pickEntries[i].type == 1)
			{
				HeroGear hg = listResult[i] as HeroGear;

				trnfItemInfo.GetComponent<Image>().sprite = 
					Config.instance.LoadBundleAsset<Sprite>("gui_equipments", ("eqmt_" + hg.GearId));
				trnfItemInfo.Find("Text").GetComponent<Text>().text = hg.ItemName;
				trnfItemInfo.Find("ImageFrame").GetComponent<Image>().sprite = 
					Config.instance.LoadBundleAsset<Sprite>("gui_equipments", ("grd_" + hg.Grade.ToString("00")));

				m_dungeonUI.AssembleItem(trnfItemInfo, hg);
			}
			else
			{
				// The item icon loads even when the lookup fails; the name and frame are set only
				// when the item is found.
				var item = Config.instance.ItemList.Find(a => a.ItemId == actualEventBody.pickEntries[i].itemId);

				trnfItemInfo.GetComponent<Image>().sprite = 
					Config.instance.LoadBundleAsset<Sprite>("gui_items", ("item_" + actualEventBody.pickEntries[i].itemId));
				if (item != null)
				{
					trnfItemInfo.Find("Text").GetComponent<Text>().text = item.Name;
					trnfItemInfo.Find("ImageFrame").GetComponent<Image>().sprite = 
						Config.instance.LoadBundleAsset<Sprite>("gui_equipments", ("grd_" + item.Grade.ToString("00")));
				}

				m_dungeonUI.OffImageItemOption(trnfItemInfo);
			}

			// A copy is needed because the for-loop variable is shared across iterations, so every
			// toggle would otherwise see its final value of 4.
			int nIndex = i;
			trnfDungeonWin.Find("Toggles/Toggle" + i + "/Toggle").GetComponent<Toggle>().onValueChanged.AddListener(value =>
			{
				// Reacts only when a toggle turns on; while a card is already open it shows a
				// toast instead of opening another.
				if (value)
				{
					if (!m_dungeonUI.m_bIsCardOpen)
					{
						m_dungeonUI.OpenRewardCard(nIndex, listResult, DungeonType.SkyDungeon);
					}
					else
					{
						m_dungeonUI.ToastingEventTrigger(Config.instance.Dic["A28_TXT_099"]);
					}
				}
			});
		}

		// Starts the first 30-second pick window; its handle is saved so the pick button can
		// restart it.
		StartCoroutine(m_dungeonUI.DisplayDungeonWinAnim());
        _rewardCoroutine = StartCoroutine(m_dungeonUI.ITimeDungeonReward(RewardEndTime));
    }

    /// <summary>
    /// Same type check as the clear handler. It shows a lose popup with zero EXP and gold rows, and
    /// both buttons exit directly.
    /// </summary>
    public void DisplayDungeonFail(object eventBody)
	{
		ServerEventBody.SEBSkyDungeonFailEventBody actualEventBody;
		if (eventBody is ServerEventBody.SEBSkyDungeonFailEventBody)
		{
			actualEventBody = (ServerEventBody.SEBSkyDungeonFailEventBody)eventBody;
		}
		else
		{
			print("EventBody is not DungeonFail EventBody");
			return;
		}

		((InGame)InGameController.Inst.ControlledView).PlayBGM("BGM_A_DungeonFail");

		m_dungeonUI.InitResultDisplay();

		StopAllCoroutines();

		m_trnfTime.Find("ButtonOut").GetComponent<Button>().onClick.RemoveAllListeners();
		m_trnfTime.Find("ButtonOut").GetComponent<Button>().onClick.AddListener(() =>
		{
			SkyDungeonController.Inst.SendDungeonExit();
		});

		m_dungeonUI.CreateObject(m_trnfResult, "DisplayDungeonLose");
		Transform trnfDisplayDungeonLose = m_trnfResult.Find("DisplayDungeonLose/PopupBackground");

		trnfDisplayDungeonLose.Find("TextTitle").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_079"];

		string fail = Config.instance.Dic["A28_BTN_005"];

		trnfDisplayDungeonLose.Find("Button/Text").GetComponent<Text>().text = fail;
        trnfDisplayDungeonLose.Find("Button").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfDisplayDungeonLose.Find("Button").GetComponent<Button>().onClick.AddListener(() =>
		{
			SkyDungeonController.Inst.SendDungeonExit();
		});

        m_dungeonUI.CreateRewardText(DungeonUI.RewardType.EXP, 0, m_trnfResult.Find("DisplayDungeonLose/PopupBackground/RewardList"));
        m_dungeonUI.CreateRewardText(DungeonUI.RewardType.OWNGOLD, 0, m_trnfResult.Find("DisplayDungeonLose/PopupBackground/RewardList"));

        // Integer division sets the auto-exit delay to a sixth of RewardDuration seconds, e.g. 60
        // gives 10 and 65 also gives 10; when it runs out, SendDungeonExit is passed in as the
        // callback.
        int RewardDuration = m_SkyDungeon.RewardDuration / 6;
		DateTime currentTime = Config.instance.GameConfig.GetCurrentServerTime();
		DateTime RewardEndTime = currentTime.AddSeconds(RewardDuration);

		StartCoroutine(m_dungeonUI.ITimeDungeonLoseExitCount(RewardEndTime, SkyDungeonController.Inst.SendDungeonExit));
	}

	public void UpdateDungeonAbandon(object responseBody)
	{
	}

	/// <summary>
	/// States 2 and 3 hide the monster row and state 1 shows it; any other value leaves the rows
	/// unchanged.
	/// </summary>
	public void UpdateDungeonState(int nState)
	{
		switch (nState)
		{
			case 1:
				m_trnfDungeonInfo.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_018"];
				m_trnfRemainMonsterInfo.gameObject.SetActive(true);
				break;
			case 2:
				m_trnfDungeonInfo.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_019"];
				m_trnfRemainMonsterInfo.gameObject.SetActive(false);
				break;
			case 3:
                m_trnfDungeonInfo.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_020"];
				m_trnfRemainMonsterInfo.gameObject.SetActive(false);
				break;
		}
	}

	/// <summary>
	/// Sends an abandon at once, without the confirmation popup that the leave button uses.
	/// </summary>
	public void AbandonDungeon()
	{
		SkyDungeonController.Inst.SendSkyDungeonAbandon();
	}

	public void DungeonStart()
	{
		AdaptToCombatTime();
        m_trnfRemainMonsterInfo.gameObject.SetActive(true);
    }

	public void UpdateDungeonMonsterCount(int nMonsterCount)
	{
		m_trnfRemainMonsterInfo.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_166"], nMonsterCount);
	}

	/// <summary>
	/// Waiting phase: the countdown and a mode-0 time limit both run until StartDelayTime seconds
	/// from now.
	/// </summary>
	private void CalculateSkyDungeonWaitingDuration()
	{
		m_startTime = Config.instance.GameConfig.GetCurrentServerTime();
		m_endTime = m_startTime.AddSeconds(m_SkyDungeon.StartDelayTime);

		StartCoroutine(m_dungeonUI.ICountDown(m_endTime));
		StartCoroutine(m_dungeonUI.ITimeLimit(m_endTime, 0));
	}

	private void AdaptToCombatTime()
	{
		m_startTime = Config.instance.GameConfig.GetCurrentServerTime();
		m_endTime = m_startTime.AddSeconds(m_SkyDungeon.LimitTime);

		// val is LimitTime minus whatever time passes between the two server-time reads, so the
		// label starts at about the full limit, e.g. 300 shows near 05:00.
		var diff = m_endTime - Config.instance.GameConfig.GetCurrentServerTime();
		var val = diff.TotalSeconds;

		m_trnfTime.Find("ImageClock/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_039"], System.TimeSpan.FromSeconds(val).Minutes.ToString("00"), System.TimeSpan.FromSeconds(val).Seconds.ToString("00"));

		StartCoroutine(m_dungeonUI.ITimeLimit(m_endTime, -1, true));
	}

    /// <summary>
    /// Exiting before a result is sent as an abandon, the same request as AbandonDungeon.
    /// </summary>
    public void DungeonExit()
	{
		SkyDungeonController.Inst.SendSkyDungeonAbandon();
	}
}
