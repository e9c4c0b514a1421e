/*
 * Runs the quest panel of the game screen. It builds the swipeable sub-quest pages under
 * ImageQuestScroll/List, fills in their text, and responds to clicks, page changes and main-quest
 * completion. GetCountAssign computes how many entries remain for each name in selectedEntryList,
 * in the order AssignListadd adds them. DoQuest4 routes to the first name with entries left, and
 * UpdateAssignSet shows a fallback text when none are left. Pages come in pairs (ImageQuest0/3
 * filled from DailyQuest, ImageQuest2/5 filled from the entry list), created on demand from one
 * bundled prefab, and SortQuestPanel and SetQuestPanel reorder them before reinitialising
 * m_subQuestSwipeCtrl. The rest handles the play-time popup, chapter-open music and
 * menu-activation lookups, all reading shared state from Config.instance.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine.EventSystems;

public partial class GameUI : MonoBehaviour
{
  /// <summary>
  /// Click handler for the ImageQuest2/5 pages. It does nothing unless menu 9 is activated and the
  /// player is not in a flying-lift sequence. Otherwise it sends the player to the content of the
  /// first selectedEntryList entry that still has entries left.
  /// </summary>
  public void DoQuest4()
  {
    if (!IsMenuActivated(9) )
    {
      return;
    }
  
    // Stays -1 when no entry has anything left, which falls through to the switch's default and
    // does nothing.
    int _SelectedIndex = -1;
    if (InGameController.Inst.FindPlayer().IsInFlyingLiftSequence == true)
    {    
      DisplayToastMessage(Config.instance.Dic["A02_TXT_120"], 0, ToastPosition.Center);
      return;
    }

    // Each GetCountAssign call also rewrites the ImageQuest2/5 texts. Because the loop stops at
    // the first hit, the pages end up showing that entry's text, or the last entry's text when
    // none has anything left.
    for (int i = 0; i < selectedEntryList.Count; i++)
    {
      if (GetCountAssign(selectedEntryList[i]) > 0)
      {
        _SelectedIndex = i;
        break;
      }
    }


    // The case numbers are positions in selectedEntryList as filled by AssignListadd, so
    // reordering that list changes the routing. For example, if "coral" (index 3) is the first
    // entry with a positive count, GoToActualTraining runs.
    switch (_SelectedIndex)
    {
      case 0:
      case 11:
        GoToDailyDungeon();
        break;
      case 1:
      case 2:
      case 4:
      case 8:
        GoToSpecificTraining();
        break;
      case 5:
      case 6:
        GoToBattleField();
        break;
      case 3:
        GoToActualTraining();
        break;
      case 7:
        GoToFieldOfHonor();
        break;
      case 9:
        GoToGouthanMine();
        break;
      case 10:
      case 13:
      case 14:
        GotoPartyDungeon();
        break;
      case 12:
        GotoInfiniteTop();
        break;
      default:
        break;
    }

  }

  /// <summary>
  /// Appends the fifteen entry names; their positions 0 to 14 are the indices DoQuest4 switches on.
  /// A second call would append another copy at 15 to 29. DoQuest4 never selects those, because the
  /// identical first copy is always checked first.
  /// </summary>
  private void AssignListadd()
  {
    selectedEntryList.Add("moco");
    selectedEntryList.Add("anku");
    selectedEntryList.Add("sanche");
    selectedEntryList.Add("coral");
    selectedEntryList.Add("arena");
    selectedEntryList.Add("teamfight");
    selectedEntryList.Add("guildfight");
    selectedEntryList.Add("fight");
    selectedEntryList.Add("colo");
    selectedEntryList.Add("cloud");
    selectedEntryList.Add("eren");
    selectedEntryList.Add("seint");
    selectedEntryList.Add("infinite");
    selectedEntryList.Add("atown");
    selectedEntryList.Add("secret");
  }
  /// <summary>
  /// Returns the number of entries left for one entry name, never below zero. As a side effect it
  /// writes that entry's progress text into both ImageQuest2 and ImageQuest5. The count is 0 and
  /// the text empty whenever the entry's menu is not activated.
  /// </summary>
  public int GetCountAssign(string assignment)
  {
    int iPurchaseValue = 0;
    int iRemainCount = 0;
    string Content = string.Empty;

    // A null VIP level leaves this at 0. The value only feeds the "anku" display text, not any
    // remaining count.
    VIPLevel myVipLevel = Config.instance.SelectedPlayCharacter.GetMyVIPLevel();
    if (myVipLevel != null)
    {
      iPurchaseValue = myVipLevel.AdditionalTombEnterCount;
    }

    // A name that matches no case leaves the count at 0 and Content empty, so the pages are
    // blanked.
    switch (assignment)
    {
      case "moco":
        if ( !IsMenuActivated(24) )
        {
          iRemainCount = 0;
        }
        else
        {
          iRemainCount = Config.instance.ExpDungeonList[0].EnterCount - Config.instance.ExpDungeonList[0].PlayCount;
          Content = string.Format(Config.instance.Dic["Q-LOG_DESC_0002"], Config.instance.ExpDungeonList[0].PlayCount, Config.instance.ExpDungeonList[0].EnterCount);
        }
        break;
      case "anku":
        if ( !IsMenuActivated(13) )
        {
          iRemainCount = 0;
        }
        else
        {
          // The VIP bonus is added only when the character's VIPLevel is above 0. For example,
          // EnterCount 3 plus a bonus of 2 minus PlayCount 4 gives 1 entry left.
          int iVipPurchaseValue = 0;
          if (Config.instance.SelectedPlayCharacter.VIPLevel > 0)
            iVipPurchaseValue = Config.instance.SelectedPlayCharacter.GetMyVIPLevel().AdditionalTombEnterCount;
          iRemainCount = Config.instance.AnkouTomb.EnterCount + iVipPurchaseValue - Config.instance.AnkouTomb.PlayCount;
          Content = string.Format(Config.instance.Dic["Q-LOG_DESC_0003"], Config.instance.AnkouTomb.PlayCount, Config.instance.AnkouTomb.EnterCount + iPurchaseValue);
        }
        break;
      case "sanche":
        if ( !IsMenuActivated(14) )
        {
          iRemainCount = 0;
        }
        else
        {
          int iVipPurchaseValue = 0;
          if (Config.instance.SelectedPlayCharacter.VIPLevel > 0)
            iVipPurchaseValue = Config.instance.SelectedPlayCharacter.GetMyVIPLevel().AdditionalTradeShipEnterCount;
          iRemainCount = Config.instance.TradeShip.EnterCount + iVipPurchaseValue - Config.instance.TradeShip.PlayCount;
          Content = string.Format(Config.instance.Dic["Q-LOG_DESC_0004"], Config.instance.TradeShip.PlayCount, Config.instance.TradeShip.EnterCount + iVipPurchaseValue);
        }
        break;
      case "seint":
        if ( !IsMenuActivated(25) )
        {
          iRemainCount = 0;
        }
        else
        {
          iRemainCount = Config.instance.GoldDungeonList[0].EnterCount - Config.instance.GoldDungeonList[0].PlayCount;
          Content = string.Format(Config.instance.Dic["Q-LOG_DESC_0013"], Config.instance.GoldDungeonList[0].PlayCount, Config.instance.GoldDungeonList[0].EnterCount);
        }
        break;
      case "eren":
        if ( !IsMenuActivated(26) )
        {
          iRemainCount = 0;
        }
        else
        {
          iRemainCount = Config.instance.CursedDock.EnterCount - Config.instance.CursedDock.PlayCount;
          Content = string.Format(Config.instance.Dic["Q-LOG_DESC_0012"], Config.instance.CursedDock.PlayCount, Config.instance.CursedDock.EnterCount);
        }
        break;
      case "colo":
        if ( !IsMenuActivated(20) )
        {
          iRemainCount = 0;
        }
        else
        {
          iRemainCount = Config.instance.BossAnnihilation.MaxPlayCount - Config.instance.BossAnnihilation.PlayCount;
          Content = string.Format(Config.instance.Dic["Q-LOG_DESC_0002"], Config.instance.BossAnnihilation.PlayCount, Config.instance.BossAnnihilation.MaxPlayCount);
        }
        break;
      case "coral":
        if ( !IsMenuActivated(23) )
        {
          iRemainCount = 0;
        }
        else
        {
          // RemainTime is split into whole minutes and seconds, and only the minutes count as
          // "remaining". For example, 125.5 gives 2 minutes and 5 seconds and a count of 2, while
          // anything under 60 gives 0, so DoQuest4 will not pick this entry.
          int remainMinute = (int)(Config.instance.ActualTraining.RemainTime / 60.0f);
          int remainSecond = (int)(Config.instance.ActualTraining.RemainTime % 60.0f);
          iRemainCount = remainMinute;
          Content = string.Format(Config.instance.Dic["Q-LOG_DESC_0005"], remainMinute, remainSecond);
        }
        break;
      case "arena":
        if ( !IsMenuActivated(21) )
        {
          iRemainCount = 0;
        }
        else
        {
          iRemainCount = Config.instance.Arena.MaxPlayCount - Config.instance.Arena.PlayCount;
          Content = string.Format(Config.instance.Dic["Q-LOG_DESC_0006"], Config.instance.Arena.PlayCount, Config.instance.Arena.MaxPlayCount);
        }
        break;
      case "secret":
        if ( !IsMenuActivated(45) )
        {
          iRemainCount = 0;
        }
        else
        {
          iRemainCount = Config.instance.SecretChamber.EnterCount - Config.instance.SecretChamber.PlayCount;
          Content = string.Format(Config.instance.Dic["Q-LOG_DESC_0016"], Config.instance.SecretChamber.PlayCount, Config.instance.SecretChamber.EnterCount);
        }
        break;
      case "atown":
        if ( !IsMenuActivated(44) )
        {
          iRemainCount = 0;
        }
        else
        {
          iRemainCount = Config.instance.FallenCity.EnterCount - Config.instance.FallenCity.PlayCount;
          Content = string.Format(Config.instance.Dic["Q-LOG_DESC_0015"], Config.instance.FallenCity.PlayCount, Config.instance.FallenCity.EnterCount);
        }
        break;
      case "fight":
        if ( !IsMenuActivated(8) )
        {
          iRemainCount = 0;
        }
        else
        {
          iRemainCount = Config.instance.FOH.FreeChallengeCount - Config.instance.FOH.FreePlayCount;
          
          Content = string.Format(Config.instance.Dic["Q-LOG_DESC_0009"], Config.instance.FOH.FreePlayCount, Config.instance.FOH.FreeChallengeCount);
          
        }
        break;
      case "cloud":
        if ( !IsMenuActivated(22) )
        {
          iRemainCount = 0;
        }
        else
        {
          // The remaining count is the mining count itself, not a difference. It is formatted
          // against the fixed value 30 in the text.
          iRemainCount = Config.instance.GameConfig.GouthanMineMiningCount;
          Content = string.Format(Config.instance.Dic["Q-LOG_DESC_0015"], iRemainCount, 30);
        }
        break;
      
      case "teamfight":
        TeamBattlefield tbf = Config.instance.TeamBattlefield;
        if ( !IsMenuActivated(21) )
        {
          iRemainCount = 0;
        }
        else
        {
          // At most one entry is counted: 1 when entry is admitted and 0 otherwise. The text shows
          // PlayCount out of 1.
          iRemainCount = tbf.IsEnterAdmitted ? 1 : 0;
          Content = string.Format(Config.instance.Dic["Q-LOG_DESC_0007"], tbf.PlayCount, 1);
        }
        break;
      case "guildfight":
        GuildBattlefield gbf = Config.instance.GuildBattlefield;
        if ( !IsMenuActivated(21))
        {
          iRemainCount = 0;
        }
        else
        {
          iRemainCount = gbf.IsEnterAdmitted ? 1 : 0;
          Content = string.Format(Config.instance.Dic["Q-LOG_DESC_0007"], gbf.PlayCount, 1);
        }
        break;
      case "infinite":
        if ( !IsMenuActivated(29))
        {
          iRemainCount = 0;
        }
        else
        {
          iRemainCount = Config.instance.SelectedPlayCharacter.AbyssTowerSweepCount;
          Content = string.Format(Config.instance.Dic["Q-LOG_DESC_0015"], iRemainCount, 1);
        }
        break;
    }

    // Both ImageQuest2 and ImageQuest5 must already exist (see InstantiateEtc), because Find
    // returns null for a missing child.
    m_trnfPanelQuest.Find("ImageQuestScroll/List/ImageQuest2/Text").GetComponent<Text>().text = Content;
    m_trnfPanelQuest.Find("ImageQuestScroll/List/ImageQuest5/Text").GetComponent<Text>().text = Content;

    // Clamps cases where play count has passed the allowed count. For example, MaxPlayCount 5 with
    // PlayCount 7 gives -2, which is returned as 0.
    if(iRemainCount < 0)
    {
      iRemainCount = 0;
    }
    return iRemainCount;
  }

  /// <summary>
  /// Makes the scroll visible and, once only, creates the ImageQuest2/ImageQuest5 pair. The guard
  /// checks for ImageQuest2 alone, so later calls reuse the existing pair. Both pages are clones of
  /// one prefab, wired to DoQuest4.
  /// </summary>
  public void InstantiateEtc()
  {
    if ( m_trnfPanelQuest.Find("ImageQuestScroll").gameObject.activeSelf == false )
    {
      m_trnfPanelQuest.Find("ImageQuestScroll").gameObject.SetActive(true);
    }
    if ( m_trnfPanelQuest.Find("ImageQuestScroll/List/ImageQuest2") == null )
    {
      Transform trnfParent = m_trnfPanelQuest.Find("ImageQuestScroll/List");
		// Both copies come from the same bundled prefab and differ only in name. Code elsewhere
		// finds them by these exact names, so the names must not change.
		GameObject goSubQuest2 = Config.instance.LoadBundleAsset<GameObject>("gui_game", "ImageQuest2");
      
      RectTransform rectQuest2 = Instantiate(goSubQuest2).GetComponent<RectTransform>();
      rectQuest2.name = "ImageQuest2";
      rectQuest2.SetParent(trnfParent);
      rectQuest2.anchoredPosition3D = new Vector3(0, 0, 0);
      rectQuest2.localScale = new Vector3(1f, 1f, 1f);
      rectQuest2.localEulerAngles = new Vector3(0, 0, 0);

      rectQuest2.GetComponent<Button>().onClick.RemoveAllListeners();
      rectQuest2.GetComponent<Button>().onClick.AddListener(DoQuest4);

      RectTransform rectQuest5 = Instantiate(goSubQuest2).GetComponent<RectTransform>();
      rectQuest5.name = "ImageQuest5";
      rectQuest5.SetParent(trnfParent);
      rectQuest5.anchoredPosition3D = new Vector3(0, 0, 0);
      rectQuest5.localScale = new Vector3(1f, 1f, 1f);
      rectQuest5.localEulerAngles = new Vector3(0, 0, 0);

      rectQuest5.GetComponent<Button>().onClick.AddListener(DoQuest4);
    }

    // 기간 퀘스트가 1개 이상일 때 토글 보여주기
    if ( m_trnfPanelQuest.Find("ImageQuestScroll/List").childCount > 2 && m_trnfPanelQuest.Find("Toggle").gameObject.activeSelf == false )
    {
      m_trnfPanelQuest.Find("Toggle").gameObject.SetActive(true);
      m_subQuestSwipeCtrl.enabled = true;
    }
  }

  /// <summary>
  /// Moves ImageQuest0 to ImageQuest5, in numeric order, to the end of the list, skipping any that
  /// do not exist. The pages therefore end up in ascending order after any other children. The
  /// swipe control is then reinitialised so it picks up the new order.
  /// </summary>
  public void SortQuestPanel()
  {
    Transform trnfParent = m_trnfPanelQuest.Find("ImageQuestScroll/List");

    for ( int num = 0; num < 6; ++num )
    {
      Transform trnfQuest = trnfParent.Find("ImageQuest" + num);

      if ( trnfQuest == null )
      {
        continue;
      }

      // Because each page is sent to the end in turn, ImageQuest0 finishes first among them and
      // ImageQuest5 last.
      trnfQuest.SetAsLastSibling();
    }

    m_subQuestSwipeCtrl.Init();
  }

  /// <summary>
  /// After sorting, rotates the first child to the end until a page that should lead is at the
  /// front, then moves the last child to the front. Trace with six pages and the daily quest having
  /// a current round: ImageQuest0 stops the loop at once, and ImageQuest5 moves to the front,
  /// giving 5,0,1,2,3,4. With neither daily nor suppression round, 0 and 1 are rotated, ImageQuest2
  /// stops the loop at i=2, and ImageQuest1 moves to the front, giving 1,2,3,4,5,0.
  /// </summary>
  public void SetQuestPanel()
  {
    SortQuestPanel();

    Transform trnfParent = m_trnfPanelQuest.Find("ImageQuestScroll/List");

    for ( int i = 0; i < trnfParent.childCount / 2 + 1; ++i )          // 기간 퀘스트를 수행한 회차를 구하기 위해서 1을 더한다
    {
      // Always reads child 0, because each pass that does not break moves that child to the end.
      Transform trnfQuest = trnfParent.GetChild(0);

      if ( trnfQuest.name.Contains("ImageQuest0") || trnfQuest.name.Contains("ImageQuest3") )
      {
        if ( Config.instance.SelectedPlayCharacter.DailyQuest != null && Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound != null )
          break;
      }
      else if ( trnfQuest.name.Contains("ImageQuest1") || trnfQuest.name.Contains("ImageQuest4") )
      {
        if ( Config.instance.SelectedPlayCharacter.SuppressionQuest != null && Config.instance.SelectedPlayCharacter.SuppressionQuest.CurrentRound != null  )
          break;
      }
      else if ( ( trnfQuest.name.Contains("ImageQuest2") || trnfQuest.name.Contains("ImageQuest5") ) && i > 1 )
      {
        break;
      }

      trnfQuest.SetAsLastSibling();
    }

    // Runs whether or not the loop broke early, so the page ahead of the stopping page is always
    // placed first.
    trnfParent.GetChild(trnfParent.childCount - 1).SetAsFirstSibling();

    m_subQuestSwipeCtrl.Init();
  }

  /// <summary>
  /// Refreshes the entry-list pages; it only acts when menu 13 is activated. If any entry still has
  /// something left, it returns early and the pages keep that entry's text from GetCountAssign.
  /// Otherwise it shows the fallback text and, unless bPassQuestPanel is true, reorders the panel.
  /// </summary>
  public void UpdateAssignSet(bool bPassQuestPanel = false)
  {
    if (IsMenuActivated(13) == false)
    {
      return;
    }
    
    
    if ( m_trnfPanelQuest.Find("ImageQuestScroll/List/ImageQuest2") == null )
    {
      InstantiateEtc();
    }

    for ( int iIndex = 0; iIndex < selectedEntryList.Count; iIndex++)
    {
      // Stops at the first positive count. If every count is 0, every entry has been evaluated and
      // the pages hold the last entry's text until the lines below overwrite it.
      if ( GetCountAssign(selectedEntryList[iIndex]) > 0 ) 
      {
        return;
      }
    }
    

    // Reached only when no entry has anything left.
    m_trnfPanelQuest.Find("ImageQuestScroll/List/ImageQuest2/Text").GetComponent<Text>().text = Config.instance.Dic["Q-LOG_DESC_0001"];
    m_trnfPanelQuest.Find("ImageQuestScroll/List/ImageQuest5/Text").GetComponent<Text>().text = Config.instance.Dic["Q-LOG_DESC_0001"];

    if ( bPassQuestPanel == false )
    {
      SetQuestPanel();
    }
	}

  /// <summary>
  /// Either toggle state advances the circular scroll by one page with the same argument, so the
  /// toggle acts as a "next page" button.
  /// </summary>
  public void OnValueChangedQuest()
  {
    if ( m_trnfPanelQuest.Find("Toggle").GetComponent<Toggle>().isOn == true )
    {
      m_trnfPanelQuest.Find("ImageQuestScroll").GetComponent<SlowSwipeCircularScroll>().ToNextPage(true);
    }
    else
    {
      m_trnfPanelQuest.Find("ImageQuestScroll").GetComponent<SlowSwipeCircularScroll>().ToNextPage(true);
    }
  }

  /// <summary>
  /// Shows the shared selection border on the daily pages when AutoDailyQuest is true and on the
  /// suppression pages when AutoSuppressionQuest is true. It always hides the border on the
  /// entry-list pages. Pages with other names leave the border as it was.
  /// </summary>
  public void OnPageChangedQuest(Transform currentPage)
  {
    bool withRes = true;

    if ( currentPage.name.Contains("ImageQuest0") || currentPage.name.Contains("ImageQuest3") )
    {
      SetVisibleSubQuestBorder(Config.instance.SelectedPlayCharacter.AutoDailyQuest == withRes);
    }
    else if ( currentPage.name.Contains("ImageQuest1") || currentPage.name.Contains("ImageQuest4") )
    {
      SetVisibleSubQuestBorder(Config.instance.SelectedPlayCharacter.AutoSuppressionQuest == withRes);
    }
    else if ( currentPage.name.Contains("ImageQuest2") || currentPage.name.Contains("ImageQuest5") )
    {
      SetVisibleSubQuestBorder(false);
    }
  }

  public void OnQuestComplete()
  {
    SendCompleteMainQuest();
  }

  // 퀘스트를 완료한다
  public void SendCompleteMainQuest()
  {
    // Updates the completing NPC before the request is sent.
    UpdateQuestNpc(Config.instance.SelectedPlayCharacter.MainQuest.CompleteNpcId, false);

    // Marks a completion as in progress. UpdateCompleteMainQuest clears this only in its no-reward
    // branch, so it stays set while a gear or marble popup is open.
    m_bQuest = true;

    _controller.SendCompleteMainQuest();
  }

  /// <summary>
  /// Handles the result of a main-quest completion. Pending gear rewards open the gear popup first,
  /// then pending marbles open the marble popup, and only when neither is pending does the new
  /// quest get shown. In every case the free-gacha notice coroutine is restarted and the entry
  /// pages are refreshed.
  /// </summary>
  public void UpdateCompleteMainQuest()
  {
    UnityEngine.Debug.Log("UpdateCompleteMainQuest : " + _controller.GearInventorySlotList.Count);

    m_trnfPanelQuest.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A02_TXT_002"];

    // When auto-quest base setting is on, movement is also blocked while a reward popup is open.
    if ( _controller.GearInventorySlotList.Count > 0 )
    {        
      if(Config.instance.GameConfig.AutoQuestBaseSetting)
      {
        IsMovable = false;
      }
    
      OpenGearPopup();
    }
    else if ( MarbleInventorySlotList.Count > 0 )
    {
      if(Config.instance.GameConfig.AutoQuestBaseSetting)
      {
        IsMovable = false;
      }

      OpenMarblePopup();
    }
    else
    {      
      if ( Config.instance.SelectedPlayCharacter.MainQuest != null )
      {
        Config.instance.SelectedPlayCharacter.MainQuest.UpdateMainQuest += OnUpdateMainQuest;
      }
      // 보상 메뉴 표시를 위해 속도조절
      Invoke("UpdateMenuActivationByQuest", 1);      
      // The menu refresh above is delayed by one second through Invoke by name, which needs the
      // parameterless UpdateMenuActivationByQuest overload. These lines run immediately.
      ShowNewQuestMessage();
      SetQuest1();
      // Cleared here only, so a completion that opened a reward popup leaves the flag set.
      m_bQuest = false;
    }

    // 가챠 하자없이 사용할수 있을때 알림
    StopCoroutine("NoticeFreeGacha");
    // StopCoroutine with a string stops only coroutines started with the same string, which is why
    // both calls use the name form; the notice then restarts from its beginning.
    StartCoroutine("NoticeFreeGacha");

    // 각종 알림
    UpdateAssignmentButton();
    UpdateAssignSet();
  }

  /// <summary>
  /// Marks the current main quest's objective done only when its Type is 6 and its
  /// TargetContinentId equals nDv. Any other quest or value is ignored.
  /// </summary>
  public void SetMainQuestComplete(int nDv)
  {
    if ( Config.instance.SelectedPlayCharacter.MainQuest == null )
      return;

    if ( Config.instance.SelectedPlayCharacter.MainQuest.Type == 6 )
    {
      if ( Config.instance.SelectedPlayCharacter.MainQuest.TargetContinentId == nDv )
      {
        Config.instance.SelectedPlayCharacter.MainQuest.ObjectiveCompleted = true;
        SetQuest1();
      }
    }
  }
  /// <summary>
  /// Parameterless entry point used by the delayed Invoke. It refreshes menus with the activation
  /// effect and also reveals ButtonMenuExchange once menu 7 is activated.
  /// </summary>
  public void UpdateMenuActivationByQuest()
  {
    UpdateMenuActivationByQuest(true);
    if ( IsMenuActivated(7) && m_trnfPanelMenuRightTop.Find("Grid/ButtonMenuExchange").gameObject.activeSelf == false )
    {
      m_trnfPanelMenuRightTop.Find("Grid/ButtonMenuExchange").gameObject.SetActive(true);
    }

  }
  public void UpdateMenuActivationByQuest( bool playActivationEffect )
  {
    m_menuActivationCtrl.UpdateMenuActivationByQuest(playActivationEffect);
  }
  public void UpdateChapterOpen()
  {
    m_chapterOpenCtrl.UpdateChapterOpen();
  }

  /// <summary>
  /// Builds the time popup from the bundle, showing server name, login time and a live play-time
  /// line. m_trTimePopup is assigned before the try block, so the instance exists even if filling
  /// it throws.
  /// </summary>
  private void OpenPopupTime()
  {
    m_trTimePopup = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_game", "PanelPopupTime")).transform;

    // A missing child under the popup ends setup with a logged message. The popup stays in the
    // scene and is still closable through m_trTimePopup, but only if the close button was wired
    // before the failure.
    try
    {
      RectTransform rectPopup = m_trTimePopup.GetComponent<RectTransform>();
      rectPopup.SetParent(m_trnfCanvas);
      rectPopup.name = "PanelPopupTime";
      rectPopup.anchoredPosition3D = new Vector3(0, 0, 0);
      rectPopup.localScale = new Vector3(1f, 1f, 1f);
      rectPopup.localEulerAngles = new Vector3(0, 0, 0);

      Transform trBackground = m_trTimePopup.Find("Background");

      // Title Text
      Transform trTitleText = trBackground.Find("ImageTitle/Text");
      trTitleText.GetComponent<Text>().text = Config.instance.Dic["A39_NAME_001"];

      // 닫기 버튼
      Transform trCloseButton = trBackground.Find("ButtonClose");
      Button btClose = trCloseButton.GetComponent<Button>();
      btClose.onClick.RemoveAllListeners();
      btClose.onClick.AddListener(ClosePopupTime);

      Transform trContents = trBackground.Find("ImageBg/List");

      // 서버
      trContents.Find("ImageServer/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A39_TXT_001"];
      trContents.Find("ImageServer/TextContent").GetComponent<Text>().text = Config.instance.SelectedServerName;

      // 로그인 시간
      trContents.Find("ImageTime/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A39_TXT_002"];
      // Each login-time part except the year is zero-padded to two digits, so month 3 and minute 7
      // appear as "03" and "07".
      trContents.Find("ImageTime/TextContent").GetComponent<Text>().text = string.Format(Config.instance.Dic["A39_TXT_003"], Config.instance.LoginTime.Year, Config.instance.LoginTime.Month.ToString("D2"), Config.instance.LoginTime.Day.ToString("D2"), Config.instance.LoginTime.Hour.ToString("D2"), Config.instance.LoginTime.Minute.ToString("D2"), Config.instance.LoginTime.Second.ToString("D2"));

      // 플레이 시간
      trContents.Find("ImagePlayTime/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A39_TXT_004"];
      // Started last so the coroutine can find the TextContent it updates.
      StartCoroutine(UpdateTimePopup());
    }
    catch (System.NullReferenceException e)
    {
      Debug.Log(e.Message);
    }
  }

  /// <summary>
  /// Nulling the field ends UpdateTimePopup's loop at its next check, even though Destroy itself
  /// completes later in the frame.
  /// </summary>
  private void ClosePopupTime()
  {
    Destroy(m_trTimePopup.gameObject);
    m_trTimePopup = null;
  }

  private IEnumerator UpdateTimePopup()
  {
    Transform trBackground = m_trTimePopup.Find("Background/ImageBg/List/ImagePlayTime/TextContent");
    Text textPlayTime = trBackground.GetComponent<Text>();

    while ( m_trTimePopup != null )
    {
      // Play time counts from Config.instance.StartTime using unscaled real time, and is redrawn
      // every frame. For example, 3725 seconds gives 1 hour, then 125 % 60 leaves 5, shown as
      // "01", "02", "05".
      int nPlayTime = (int)(Time.realtimeSinceStartup - Config.instance.StartTime);
      int nHour = nPlayTime / 3600;
      nPlayTime %= 3600;
      int nMin = nPlayTime / 60;
      int nSec = nPlayTime % 60;

      textPlayTime.text = string.Format(Config.instance.Dic["A39_TXT_005"], nHour.ToString("D2"), nMin.ToString("D2"), nSec.ToString("D2"));
      yield return null;
    }
  }

  /// <summary>
  /// Saves the current BGM key before switching to the chapter jingle, so PlayPrevBGM can return to
  /// it.
  /// </summary>
  public void OpenChapterOpenPopup(Chapter chapter)
  {
    _prevBGM = SoundController.Instance.PlayingBGMKey;
    (InGameController.Inst.ControlledView as InGame).PlayBGM("BGM_A_CompChapter", false);
    // The previous BGM is only scheduled to resume, after the jingle's clip length, when the
    // "BackgroundSoundId" preference is 1 (its default). Otherwise it is not restored here.
    if (PlayerPrefs.GetInt("BackgroundSoundId", 1) == 1)
    {
      Invoke("PlayPrevBGM", SoundController.Instance.GetAudioClipLength("BGM_A_CompChapter"));
    }
    
    m_chapterOpenCtrl.OpenChapterOpenPopup(chapter);
  }

  void PlayPrevBGM()
  {
    (InGameController.Inst.ControlledView as InGame).PlayBGM(_prevBGM, true);
  }


  public void UpdateMenuActivationByLevel()
  {
    m_menuActivationCtrl.UpdateMenuActivationByLevel();
  }

  /// <summary>
  /// Looks up the first MenuActivation with this number. A number with no entry counts as not
  /// activated instead of throwing.
  /// </summary>
  public bool IsMenuActivated(int nMenuActivationNo)
  {
    MenuActivation ac = Config.instance.MenuActivationList.Find(a => a.ActivationNo == nMenuActivationNo);

    return ac != null && ac.IsMenuActivated;
  }

  public void SetVisibleMainQuestBorder(bool flag)
  {
    m_trnfPanelQuest.Find("ImageQuest1/SelectEffect").gameObject.SetActive(flag);
  }

  /// <summary>
  /// One SelectEffect sits on the scroll itself, so it is shared by every sub-quest page and must
  /// be reset on each page change.
  /// </summary>
  public void SetVisibleSubQuestBorder(bool flag)
  {
    m_trnfPanelQuest.Find("ImageQuestScroll/SelectEffect").gameObject.SetActive(flag);
  }

  public void ShowQuestCompeleteMessage()
  {
    Transform trText = m_trnfPanelQuest.Find("ImageQuest1/QuestCompleteText");
    // Turning the object off and on again makes components that react to being enabled start over,
    // so the message replays even if it is already showing.
    trText.gameObject.SetActive(false);
    trText.gameObject.SetActive(true);
  }

  public void ShowNewQuestMessage()
  {
    Transform trText = m_trnfPanelQuest.Find("ImageQuest1/NewQuestText");

    trText.gameObject.SetActive(false);
    trText.gameObject.SetActive(true);
  }

  /// <summary>
  /// Same pattern as InstantiateEtc, but creates the ImageQuest0/ImageQuest3 pair from the same
  /// prefab and wires both to DoQuest2. The guard checks only ImageQuest0.
  /// </summary>
  public void InstantiateDailyQuestPanel()
  {
    if ( m_trnfPanelQuest.Find("ImageQuestScroll").gameObject.activeSelf == false )
    {
      m_trnfPanelQuest.Find("ImageQuestScroll").gameObject.SetActive(true);
    }

    if ( m_trnfPanelQuest.Find("ImageQuestScroll/List/ImageQuest0") == null )
    {
      Transform trnfParent = m_trnfPanelQuest.Find("ImageQuestScroll/List");
      GameObject goSubQuest0 = Config.instance.LoadBundleAsset<GameObject>("gui_game", "ImageQuest2");

      RectTransform rectQuest0 = Instantiate(goSubQuest0).GetComponent<RectTransform>();
      rectQuest0.name = "ImageQuest0";
      rectQuest0.SetParent(trnfParent);
      rectQuest0.anchoredPosition3D = new Vector3(0, 0, 0);
      rectQuest0.localScale = new Vector3(1f, 1f, 1f);
      rectQuest0.localEulerAngles = new Vector3(0, 0, 0);

      rectQuest0.GetComponent<Button>().onClick.RemoveAllListeners();
      rectQuest0.GetComponent<Button>().onClick.AddListener(DoQuest2);

      RectTransform rectQuest3 = Instantiate(goSubQuest0).GetComponent<RectTransform>();
      rectQuest3.name = "ImageQuest3";
      rectQuest3.SetParent(trnfParent);
      rectQuest3.anchoredPosition3D = new Vector3(0, 0, 0);
      rectQuest3.localScale = new Vector3(1f, 1f, 1f);
      rectQuest3.localEulerAngles = new Vector3(0, 0, 0);

      rectQuest3.GetComponent<Button>().onClick.RemoveAllListeners();
      rectQuest3.GetComponent<Button>().onClick.AddListener(DoQuest2);
    }

    // 기간 퀘스트가 1개 이상일 때 토글 보여주기
    if ( m_trnfPanelQuest.Find("ImageQuestScroll/List").childCount > 2 && m_trnfPanelQuest.Find("Toggle").gameObject.activeSelf == false )
    {
      m_trnfPanelQuest.Find("Toggle").gameObject.SetActive(true);
      m_subQuestSwipeCtrl.enabled = true;
    }
  }



  /// <summary>
  /// Fills the ImageQuest0/3 pages from the character's daily quest. It may also queue or refresh
  /// the daily quest popup when the round's kills are complete.
  /// </summary>
  public void UpdateDailyQuest()
  {
    bool bDaily = false;

    // 매인 퀘스트 아직 수햇안했을때
    if ( Config.instance.SelectedPlayCharacter.MainQuest != null && m_nDailyRequireQuestId >= Config.instance.SelectedPlayCharacter.MainQuestId )
    {
      // Skips everything while the current main quest id has not passed m_nDailyRequireQuestId. A
      // null MainQuest does not skip.
      return;
    }

    if ( m_trnfPanelQuest.Find("ImageQuestScroll/List/ImageQuest0") == null )
    {
      InstantiateDailyQuestPanel();
    }

    string Content = string.Empty;


    if ( Config.instance.SelectedPlayCharacter.DailyQuest != null )
    {
      if ( Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound == null )
      {
        Content = Config.instance.Dic["A02_TXT_023"];
        SetVisibleSubQuestBorder(false);
      }
      else
      {
        System.DateTime todayDategetTime = Config.instance.GameConfig.GetCurrentServerTime();
        bool bAcceptMessage = false;

          
        // A fresh first round with no kills shows the accept message unless PlayerPrefs already
        // records today's date for this character. The date string comes from ToShortDateString,
        // so it follows the current culture's format.
        if(Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound.No == 1
                && Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound.MonsterKillCount == 0)
        {
          //1회차에서 몬스터킬수가 0이라도 해당 일자에 일일임무가 해제된적이 없으면 띄운다
          if(PlayerPrefs.HasKey("DQDT:"+Config.instance.SelectedPlayCharacter.CharacterAccountId) == false
            || PlayerPrefs.GetString("DQDT:"+Config.instance.SelectedPlayCharacter.CharacterAccountId) != todayDategetTime.ToShortDateString())
          {
            Content = Config.instance.Dic["A02_TXT_118"];
            bAcceptMessage = true;
          }
        }

        if ( !bAcceptMessage )
        {
          bDaily = true;
          // Find returns null when the monster id is missing from MonsterList, so the round's
          // monster must be listed before this runs.
          string Name = Config.instance.MonsterList.Find(a => a.MonsterId == Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound.MonsterId).Name;

          // The round counts as complete once kills reach or exceed the required count. For
          // example, 10 of 10, or 11 of 10, both count.
          if ( Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound.MonsterCount <= Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound.MonsterKillCount )
          {
            Content = Config.instance.Dic["A02_TXT_068"];
            SetVisibleSubQuestBorder(false);
            // 던전이나 사냥터등 팝업을 열지 못하는 상황에서는 보여주지 않는다
            if ( InGameController.Inst.Location == PlayerLocation.Region || InGameController.Inst.Location == PlayerLocation.Town )
            {
              // The page text still holds the previous call's value here, since it is rewritten
              // only below. The popup logic therefore fires only on the call that first switches
              // the text to the completion message.
              if ( m_trnfPanelQuest.Find("ImageQuestScroll/List/ImageQuest0/Text").GetComponent<Text>().text.CompareTo(Config.instance.Dic["A02_TXT_068"]) != 0 &&
                          Config.instance.SelectedPlayCharacter.OpenDailyQuestPopupAuto == true )
              {
                // If the quest popup is not open, the daily popup is queued and the auto-open flag
                // is cleared so it queues only once. If it is already open, it is refreshed in
                // place and the flag is left set.
                if ( m_nPopup != (int)UiPath.GameTopLeftPopUp.EnPopupid.Quest )
                {
                  Config.instance.SelectedPlayCharacter.OpenDailyQuestPopupAuto = false;
                  m_listSubQuestQueue.Add(EnSubQuestType.Daily);
                }
                else
                {
                  m_popQuestCtrl.UpdateDailyQuestDisplay();
                }
              }
            }
          }
          else
          {
            // Progress text receives the required count twice: once beside the name and once as
            // the total after the kill count.
            Content = string.Format(Config.instance.Dic["A02_TXT_004"], Name, Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound.MonsterCount, Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound.MonsterKillCount, Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound.MonsterCount);

            if ( m_nPopup == (int)UiPath.GameTopLeftPopUp.EnPopupid.Quest )
            {
              m_popQuestCtrl.UpdateDailyQuestDisplay();
            }
          }
        }
      }
    }

    // Both daily pages always get the same text. An empty string is written when DailyQuest is
    // null.
    m_trnfPanelQuest.Find("ImageQuestScroll/List/ImageQuest0/Text").GetComponent<Text>().text = Content;
    m_trnfPanelQuest.Find("ImageQuestScroll/List/ImageQuest3/Text").GetComponent<Text>().text = Content;

    // 메인퀘스트가 아직 남아있는 경우이고 일일퀘스트가 완료되지 않았다면 정렬 방식이 달라지므로 여기에서 수행하면 안된다
    if ( !bDaily )
    {
      // Only non-progress states (no quest, no round, or the accept message) reorder the panel
      // here, because bDaily is set for both in-progress and completed rounds.
      SetQuestPanel();
    }
  }
}
