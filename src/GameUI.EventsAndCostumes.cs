/*
 * Connects the game UI to the network controller for special events, daily rewards, purchases,
 * battlefields, essence exchange, gear enchanting and costumes, and also runs the help-message
 * marquee, the loading overlay and the party-advertise cooldown. Most flows come in pairs: a Send
 * method checks local Config state, then calls _controller, and a matching Update or Receive
 * method refreshes the popup controller when that popup field is not null. Shared state ties calls
 * together: coroutine handles (_loading, _buttonTimer, m_enumDur) keep one instance of each
 * running, m_bDirect is set by the battlefield info requests and read by their responses, and
 * m_nCostumeId carries the chosen costume from the disassemble confirm to its callback. Several
 * responses also recompute the special-event notice mark from Config.instance.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public partial class GameUI : MonoBehaviour
{
    /// <summary>
    /// Handle of the party-dungeon advertise cooldown coroutine; it is null when no cooldown is
    /// running, because the coroutine clears it when it finishes and UpdatePartyDungeonAdvertise
    /// stops and replaces it.
    /// </summary>
    public Coroutine ButtonTimer { get { return _buttonTimer; } }

    /// <summary>
    /// Finds the help entry for m_nCurHelpEntryId, shows its title in the HelpMessage panel and
    /// randomly picks one of two pointer animations; with no matching entry it stops the help
    /// coroutines instead of showing anything.
    /// </summary>
    private void DisplayHelpMessage()
    {
        HelpEntry helpEntry = Config.instance.HelpEntryList.Find(a => a.EntryId == m_nCurHelpEntryId);
        if (helpEntry != null)
        {
            Transform trnfHelpMessage = m_trnfPanelGame.Find("HelpMessage");

            // The int overload of Random.Range excludes the upper bound, so the result is 0 or 1,
            // one index per animation parameter below.
            int nRandomIndex = UnityEngine.Random.Range(0, 2);
            string[] aryPointerAnimationParam = new string[] { "Idle", "Hand" };

            // Kept in a field because StartMarquee scrolls this same transform, so the help text
            // has to be displayed before the marquee runs.
            m_trnfHelpText = trnfHelpMessage.Find("ImageMask/Text");
            m_trnfHelpText.GetComponent<Text>().text = helpEntry.Title;
            trnfHelpMessage.gameObject.SetActive(true);
			
            // Exactly one Animator bool ends up true; for example nRandomIndex 1 sets Idle false
            // and Hand true.
            for (int i = 0; i < aryPointerAnimationParam.Length; i++)
            {
                trnfHelpMessage.Find("InfoPeng").GetComponent<Animator>().SetBool(aryPointerAnimationParam[i], nRandomIndex == i);
            }
        }
        else
        {
            StopHelpAllCoroutine();
        }
    }

    /// <summary>
    /// Endless scroll loop: each frame moves the text 1.5 units left until its x passes minus its
    /// own width, then jumps it back to the mask width. It never finishes by itself, so it has to
    /// be stopped with StopCoroutine, and because the step is per frame the speed follows the frame
    /// rate.
    /// </summary>
    private IEnumerator StartMarquee()
    {
        // The restart position is the width of the text's parent mask, read once when the
        // coroutine starts, so later resizes of the mask are not picked up.
        float fInitPosX = m_trnfHelpText.parent.GetComponent<RectTransform>().rect.width;
        RectTransform rTrnf = m_trnfHelpText.GetComponent<RectTransform>();

        float fSpeed = 1.5f;
        while (true)
        {
            // Example: mask width 200 and text width 300 give x values 200, 198.5, … until x
            // reaches -300, then x resets to 200; y and z are forced to 0 on every frame.
            if (rTrnf.localPosition.x > m_trnfHelpText.GetComponent<RectTransform>().rect.width * (-1))
            {
                rTrnf.localPosition = new Vector3(m_trnfHelpText.GetComponent<RectTransform>().localPosition.x - fSpeed, 0, 0);
            }
            else
            {
                rTrnf.localPosition = new Vector3(fInitPosX, 0, 0);
            }
            yield return null;
        }
    }


    /// <summary>
    /// Stops the coroutine held in m_enumDur and nulls the handle so a later call does not stop it
    /// twice, then hides the panel.
    /// </summary>
    private void CloseHelpMessage()
    {
        if(m_enumDur != null)
        {
            StopCoroutine(m_enumDur);
            m_enumDur = null;
        }
        m_trnfPanelGame.Find("HelpMessage").gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows or hides the Loading overlay on m_trnfCanvas2. The _loading handle stops repeated
    /// SetLoading(true) calls from starting a second spinner, so showIcon only takes effect on the
    /// call that starts the coroutine; the overlay's active state is set on every call.
    /// </summary>
    public void SetLoading(bool isActive, bool showIcon = true)
    {
        if (isActive)
        {
            if (_loading == null)
            {
                _loading = StartCoroutine(RotateLoadingIcon(m_trnfCanvas2.Find("Loading/Icon"), showIcon));
            }
        }
        else
        {
            if (_loading != null)
            {
                StopCoroutine(_loading);
                _loading = null;
            }
        }
        m_trnfCanvas2.Find("Loading").gameObject.SetActive(isActive);
    }

    /// <summary>
    /// Sets the icon's visibility once, then turns it by 360 degrees per second about the z axis,
    /// scaled by Time.deltaTime; it runs until SetLoading(false) stops it.
    /// </summary>
    private IEnumerator RotateLoadingIcon(Transform icon, bool showIcon)
    {
        icon.gameObject.SetActive(showIcon);
        while (true)
        {
            icon.Rotate(360.0f * Vector3.back * Time.deltaTime);
            yield return null;
        }
    }


    /// <summary>
    /// Refreshes the charge display and player properties of the luxury shop popup; it does nothing
    /// when that popup field is null.
    /// </summary>
    public void InitChargeDisplay()
    {
        if (m_popLuxuryShopCtrl != null)
        {
            m_popLuxuryShopCtrl.InitChargeDisplay();
            m_popLuxuryShopCtrl.InitPlayerProperty();
        }
    }

    public void UpdateSpecialEventPurchase()
    {
        if (m_popSpecialEvent != null)
        {
            m_popSpecialEvent.UpdateDisplay();
        }
    }

    /// <summary>
    /// Shows the loading overlay before the request; ReceiveFirstChargeEventRewardReceive hides it
    /// again when the result arrives.
    /// </summary>
    public void SendFirstChargeEventRewardReceive(int entryID)
    {
        SetLoading(true);
        _controller.SendFirstChargeEventRewardReceive();
    }

    /// <summary>
    /// The notice mark is refreshed before the popup check, so it updates even when the special
    /// event popup is not open.
    /// </summary>
    public void ReceiveFirstChargeEventRewardReceive(bool isSucceeded)
    {
        SetLoading(false);
        UpdateTogglesMark();
        if (m_popSpecialEvent == null)
        {
            return;
        }
        m_popSpecialEvent.ReceiveFirstChargeEventRewardReceive(isSucceeded);
    }

    public void SendLuckyBagEventRewardReceive(int entryID)
    {
        SetLoading(true);
        _controller.SendLuckyBagEventRewardReceive(entryID);
    }

    /// <summary>
    /// Because of the early return, UpdateBuffs runs only when the special event popup is open and
    /// the claim succeeded.
    /// </summary>
    public void ReceiveLuckyBagEventRewardReceive(bool isSucceeded)
    {
        UpdateTogglesMark();
        if (m_popSpecialEvent == null)
        {
            return;
        }
        if (isSucceeded)
        {
            UpdateBuffs();
        }
        m_popSpecialEvent.ReceiveLuckyBagEventRewardReceive(isSucceeded);
    }

    public void SendDungeonKingEventRewardReceive(int entryID)
    {
        SetLoading(true);
        _controller.SendDungeonKingEventRewardReceive(entryID);
    }

    public void ReceiveDungeonKingEventRewardReceive(bool isSucceeded)
    {
        UpdateTogglesMark();
        if (m_popSpecialEvent == null)
        {
            return;
        }
        m_popSpecialEvent.ReceiveDungeonKingEventRewardReceive(isSucceeded);
    }

    /// <summary>
    /// The three level-up package variants differ only in which controller request they make; each
    /// one shows the loading overlay first.
    /// </summary>
    public void SendLevelUpPackageEventRewardReceive(int entryID)
    {
        SetLoading(true);
        _controller.SendLevelUpPackageEventRewardReceive(entryID);
    }
    public void SendLevelUpPackageEvent2RewardReceive(int entryID)
    {
        SetLoading(true);
        _controller.SendLevelUpPackageEvent2RewardReceive(entryID);
    }
    public void SendLevelUpPackageEvent3RewardReceive(int entryID)
    {
        SetLoading(true);
        _controller.SendLevelUpPackageEvent3RewardReceive(entryID);
    }
    public void ReceiveLevelUpPackageEventRewardReceive(bool isSucceeded)
    {
        UpdateTogglesMark();
        if (m_popSpecialEvent == null)
        {
            return;
        }
        m_popSpecialEvent.ReceiveLevelUpPackageEventRewardReceive(isSucceeded);
    }

    /// <summary>
    /// Refreshes the notice mark first, then forwards the change to the special event popup if it
    /// is open.
    /// </summary>
    public void ReceiveLuckyBagAcquired()
    {
        UpdateTogglesMark();
        if (m_popSpecialEvent == null)
        {
            return;
        }
        m_popSpecialEvent.ReceiveLuckyBagAcquired();
    }

    public void ReceiveDungeonKingEventClearCountChanged()
    {
        UpdateTogglesMark();
        if (m_popSpecialEvent == null)
        {
            return;
        }
        m_popSpecialEvent.ReceiveDungeonKingEventClearCountChanged();
    }

    /// <summary>
    /// Sent without the loading overlay; the response refreshes the event notice through
    /// CheckEventNotice before it updates the reward popup.
    /// </summary>
    public void SendDay30RewardReceive(int receiveDays)
    {
        _controller.SendDay30RewardReceive(receiveDays);
    }

    /// <summary>
    /// CheckEventNotice runs even when the reward popup is closed, so the notice state stays
    /// current.
    /// </summary>
    public void ReceiveDay30RewardReceive(bool isSucceeded)
    {
        CheckEventNotice();
        if (m_popRewardCtrl == null)
        {
            return;
        }
        m_popRewardCtrl.ReceiveDay30RewardReceive(isSucceeded);
    }

    public void SendDay30DiaRewardReceive(int receiveDays)
    {
        _controller.SendDay30DiaRewardReceive(receiveDays);
    }

    public void ReceiveDay30DiaRewardReceive()
    {
        CheckEventNotice();
        if (m_popRewardCtrl == null)
        {
            return;
        }
        m_popRewardCtrl.ReceiveDay30DiaRewardReceive();
    }

    /// <summary>
    /// The special-event menu button shows its notice mark if any of three cases holds: the
    /// first-charge reward is earned but not claimed; the level-up package event is still running
    /// and some entry's required hero level is met but not rewarded; or some dungeon-king entry's
    /// required clear count is met but not rewarded.
    /// </summary>
    private void UpdateTogglesMark()
    {
        bool isMarked = false;
        if (!Config.instance.FirstChargeEvent.FirstChargeEventRewardReceived && Config.instance.FirstChargeEvent.FirstChargeEventAccomplished)
        {
            isMarked = true;
        }

        // The remaining-time value is compared against Time.realtimeSinceStartup, so it acts as an
        // end point on that clock; for example 5000 against 4000 leaves 1000 > 0, so the event
        // still counts as running.
        if (Config.instance.LevelUpPackageEvent.LevelUpPackageRemainingTime - Time.realtimeSinceStartup > 0)
        {
            // Entries are looked up by EntryId i + 1, so a list of Count 3 checks ids 1, 2 and 3
            // whatever order the list is in.
            for (int i = 0; i < Config.instance.LevelUpPackageEvent.LevelUpPackageEventEntryList.Count; i++)
            {
                LevelUpPackageEventEntry entry = Config.instance.LevelUpPackageEvent.LevelUpPackageEventEntryList.Find(match => match.EntryId == i + 1);
                if (Config.instance.SelectedPlayCharacter.TotalLevel >= entry.RequiredHeroLevel && !entry.IsRewarded)
                {
                    isMarked = true;
                }
            }
        }

        for (int i = 0; i < Config.instance.DungeonKingEvent.DungeonKingEventEntryList.Count; i++)
        {
            DungeonKingEventEntry entry = Config.instance.DungeonKingEvent.DungeonKingEventEntryList.Find(match => match.EntryId == i + 1);
            if (Config.instance.DungeonKingEvent.DungeonKingEventClearCount >= entry.RequiredClearCount && !entry.IsRewarded)
            {
                isMarked = true;
            }
        }

        m_trnfPanelMenuRightTop.Find("Grid/ButtonMenuSpecialEvent/ContentsNoticeMark").gameObject.SetActive(isMarked);
    }

    /// <summary>
    /// Re-initializes both displays of the reward popup when it is open.
    /// </summary>
    public void InitRewardDisplay()
    {
        if (m_popRewardCtrl == null)
        {
            return;
        }
        m_popRewardCtrl.InitDisplay0();
        m_popRewardCtrl.InitDisplay1();
    }

    /// <summary>
    /// Sends one boss-info request for each continent id from 1 to 5.
    /// </summary>
    private void GetContinentBossInfo()
    {
        for (int i = 1; i <= 5; ++i)
        {
            SendContinentBossInfo(i);
        }
    }

    /// <summary>
    /// Handles the stored purchase result: hides the overlay, re-enables the modal's first button,
    /// shows an alert chosen by LastestReturnValue, and reopens the popup that sells the product so
    /// it shows current state. Resetting _productID and LastestReturnValue at the end means a
    /// second call does nothing until a new result is stored.
    /// </summary>
    public void RetryPurchase()
    {
        SetLoading(false);

        ModalPanel.Instance().SetButton1(true);

        if (Config.instance.LastestReturnValue != ReturnValue.None)
        {
            switch (Config.instance.LastestReturnValue)
            {
                case ReturnValue.Purchase_Cancel:
                    {
                        Alert(Config.instance.Dic["A21_TXT_075"]
                            , Config.instance.Dic["A04_BTN_016"]);
                    }
                    break;
                case ReturnValue.Purchase_Complete:
                    {
                        Alert(Config.instance.Dic["A21_TXT_073"]
                             , Config.instance.Dic["A04_BTN_016"]);
                    }
                    break;
                case ReturnValue.Purchase_Fail:
                {
                    Alert(Config.instance.Dic["A21_TXT_074"]
                         , Config.instance.Dic["A04_BTN_016"]);
                    }
                    break;
                // Any other result gets no alert, but the popups below are still reopened.
                default:
                    break;
            }

            // The product is matched by the controller's m_nInAppProductId, the in-app id of the
            // purchase being handled.
            PurchaseProduct product = Config.instance.PurchaseProductList.Find(id => id.InAppProductId == _controller.m_nInAppProductId);

            if (product != null)
            {
                // For produce type 1, product types 3, 4 and 5 reopen the special event popup with
                // arguments 1, 5 and 6; every other type reopens the luxury market. Produce type 2
                // reopens the special event popup with its default argument.
                if (_controller._produceType == 1)
                {
                    if (product.Type == 3)  
                    {
                        CloseSpecialEventPopup();
                        OpenSpecialEventPopup(1);
                    }
                    else if(product.Type == 4)
                    {
                        CloseSpecialEventPopup();
                        OpenSpecialEventPopup(5);
                    }
                    else if (product.Type == 5)
                    {
                        CloseSpecialEventPopup();
                        OpenSpecialEventPopup(6);
                    }
                    else
                    {
                        OnCloseLuxuryMarketPopup();
                        OpenLuxuryMarketPopup();
                    }
                }
                else if (_controller._produceType == 2)
                {
                    CloseSpecialEventPopup();
                    OpenSpecialEventPopup();
                }
            }
            else
            {
                // With no matching product, the special event popup is closed for produce types 1
                // and 2 and nothing is reopened.
                if (_controller._produceType == 1)
                {
                    CloseSpecialEventPopup();
                }
                else if (_controller._produceType == 2)
                {
                    CloseSpecialEventPopup();
                }
            }

            _controller._productID = -1;

            Config.instance.LastestReturnValue = ReturnValue.None;
        }
    }
    /// <summary>
    /// m_bDirect tells UpdateTeamBattlefieldInfo to check entry and enter at once rather than
    /// update the training popup; team and guild share the flag, so the last info request sent
    /// before a response decides how it is handled.
    /// </summary>
    public void SendTeamBattlefieldInfo(bool bDirect = false)
    {
        m_bDirect = bDirect;

        _controller.SendTeamBattlefieldInfo();
    }

    public void SendTeamBattlefieldEnter()
    {
        _controller.SendTeamBattlefieldEnter();
    }

    public void SendGuildBattlefieldInfo(bool bDirect = false)
    {
        m_bDirect = bDirect;

        _controller.SendGuildBattlefieldInfo();
    }


    public void SendGuildBattlefieldEnter()
    {
        _controller.SendGuildBattlefieldEnter();
    }

    /// <summary>
    /// In direct mode the checks run in order (room full, entry admitted, play count below the
    /// maximum), and battlefield 1 is entered only if all pass; the last two failures show the same
    /// message. The flag is cleared afterwards so the next response goes to the training popup.
    /// </summary>
    public void UpdateTeamBattlefieldInfo(ClientCommon.CommandBody.TeamBattlefieldInfoResponseBody body)
    {
        if (m_bDirect)
        {
            if (body.memberCount >= Config.instance.TeamBattlefield.MaxMemberCount)
            {
                DisplayToastMessage(Config.instance.Dic["A10_TXT_034"], 0, ToastPosition.Center);
            }
            else
            {
                if (Config.instance.TeamBattlefield.IsEnterAdmitted)
                {
                    if (Config.instance.TeamBattlefield.PlayCount < Config.instance.TeamBattlefield.MaxPlayCount)
                    {
                        EnterBattleField(1);
                    }
                    else
                    {
                        DisplayToastMessage(Config.instance.Dic["A10_TXT_033"], 0, ToastPosition.Center);
                    }
                }
                else
                {
                    DisplayToastMessage(Config.instance.Dic["A10_TXT_033"], 0, ToastPosition.Center);
                }
            }
            m_bDirect = false;
        }
        else
        {
            m_popTrainingCtrl.UpdateTeamBattlefieldInfo(body);
        }
    }
    /// <summary>
    /// Guild version of the direct check: it first requires a guild, then tests the total member
    /// cap and the per-guild camp cap before entry and play count, and enters battlefield 2. For
    /// example, a total under the cap with campMemberCount equal to MaxMemberCountPerGuild shows
    /// the camp-full toast.
    /// </summary>
    public void UpdateGuildBattlefieldInfo(ClientCommon.CommandBody.GuildBattlefieldInfoResponseBody body)
    {
        if (m_bDirect)
        {
            if (Config.instance.SelectedPlayCharacter.Guild == null)
            {
                DisplayToastMessage(Config.instance.Dic["A10_TXT_197"], 0, ToastPosition.Center);
            }
            else
            {
                if (body.memberCount >= Config.instance.GuildBattlefield.MaxMemberCount)
                {
                    DisplayToastMessage(Config.instance.Dic["A10_TXT_116"], 0, ToastPosition.Center);
                }
                else if (body.campMemberCount >= Config.instance.GuildBattlefield.MaxMemberCountPerGuild)
                {
                    DisplayToastMessage(Config.instance.Dic["A10_TXT_198"], 0, ToastPosition.Center);
                }
                else
                {
                    if (Config.instance.GuildBattlefield.IsEnterAdmitted)
                    {
                        if (Config.instance.GuildBattlefield.PlayCount < Config.instance.GuildBattlefield.MaxPlayCount)
                        {
                            EnterBattleField(2);
                        }
                        else
                        {
                            DisplayToastMessage(Config.instance.Dic["A10_TXT_033"], 0, ToastPosition.Center);
                        }
                    }
                    else
                    {
                        DisplayToastMessage(Config.instance.Dic["A10_TXT_033"], 0, ToastPosition.Center);
                    }
                }
            }
            m_bDirect = false;
        }
        else
        {
            m_popTrainingCtrl.UpdateGuildBattlefieldInfo(body);
        }
    }

    /// <summary>
    /// Forwards the member list only while a dungeon UI exists.
    /// </summary>
    public void UpdateBattleFieldMember(List<BattleFieldMember> battleFieldMemberList)
    {
        if (m_DungeonUI != null)
        {
            m_DungeonUI.UpdateBattleFieldMember(battleFieldMemberList);
        }
    }

    public void SendLuckybagEventInfo()
    {
        _controller.SendLuckybagEventInfo();
    }

    /// <summary>
    /// Rebuilds the lucky bag event in Config from the response. It creates the object if needed,
    /// copies the times and fields, replaces the reward list, applies claimed counts and sorts the
    /// list. A null response removes the event instead. In both cases the purchase product list is
    /// requested afterwards.
    /// </summary>
    public void UpdateLuckybagEventInfo(ClientCommon.CommandBody.LuckyBagEventInfoResponseBody response)
    {
        if (response != null)
        {
            if (Config.instance.LuckyBagEvent == null)
            {
                Config.instance.LuckyBagEvent = new LuckyBagEvent();
            }
            Config.instance.LuckyBagEvent.StartTime = response.startTime.DateTime;
            Config.instance.LuckyBagEvent.EndTime = response.endTime.DateTime;
            Config.instance.LuckyBagEvent.RewardEndTime = response.rewardEndTime.DateTime;
            Config.instance.LuckyBagEvent.BuffDuration = response.buffDuration;
            Config.instance.LuckyBagEvent.LuckyBagItemId = response.luckyBagItemId;
            Config.instance.LuckyBagEvent.EventId = response.eventId;
            Config.instance.LuckyBagEvent.ImageFileName = response.imageFileName;

            // The list is cleared first, so entries from an earlier response do not survive.
            Config.instance.LuckyBagEvent.LuckyBagEventRewardEntryList.Clear();
            for (int i = 0; i < response.lukcyBagEventRewardEntries.Length; i++)
            {
                ClientCommon.PacketData.PDLuckyBagEventRewardEntry entry = response.lukcyBagEventRewardEntries[i];
                Config.instance.LuckyBagEvent.LuckyBagEventRewardEntryList.Add(
                new LuckyBagEventRewardEntry(entry.entryId,
                    entry.requiredLuckyBagCount,
                    entry.type,
                    entry.itemId,
                    entry.itemCount,
                    entry.exchangeableCount,
                    entry.sortNo));
            }

            // receiveRewardEntries and receiveRewardCounts are parallel arrays, with index i of
            // one paired with index i of the other; ids that match no reward entry are skipped.
            for (int i = 0; i < response.receiveRewardEntries.Length; i++)
            {
                LuckyBagEventRewardEntry entry = Config.instance.LuckyBagEvent.LuckyBagEventRewardEntryList.Find(a => a.EntryId == response.receiveRewardEntries[i]);
                if(entry != null)
                {
                    entry.RewardCount = response.receiveRewardCounts[i];
                }
            }

            // Sorts descending by SortNo, then descending by EntryId; for example (SortNo 2, id
            // 5), (2, 7), (1, 9) becomes (2, 7), (2, 5), (1, 9).
            Config.instance.LuckyBagEvent.LuckyBagEventRewardEntryList.Sort(
                delegate(LuckyBagEventRewardEntry a, LuckyBagEventRewardEntry b)
                {
                    if (a.SortNo < b.SortNo)
                    {
                        return 1;
                    }
                    else if (a.SortNo > b.SortNo)
                    {
                        return -1;
                    }
                    else
                    {
                        if (a.EntryId < b.EntryId)
                        {
                            return 1;
                        }
                        else if (a.EntryId > b.EntryId)
                        {
                            return -1;
                        }
                    }
                    return 0;
                });
        }
        else
        {
            Config.instance.LuckyBagEvent = null;
        }

        // Requested even when the event was cleared.
        _controller.SendPurchaseProductList();
    }

    /// <summary>
    /// nDv selects which package list to request; the parameterless overload below asks for list 1.
    /// </summary>
    public void SendPackageProductList(int nDv)
    {
        _controller.SendPackageProductList(nDv);
    }

    public void SendPackageProductList()
    {
        _controller.SendPackageProductList(1);
    }
    
    /// <summary>
    /// For list 1 the special event popup gets the list if it is open, and an open package popup is
    /// either closed or redrawn. Any other nDv skips the special event popup and makes only the
    /// close-or-display decision.
    /// </summary>
    public void UpdatePackageProductList(List<PackageProduct> list, int nDv)
    {
        if (nDv == 1) // 이벤트
        {
            if (m_popSpecialEvent != null)
            {
                m_popSpecialEvent.UpdatePackageProductList(list);
            }

            if (m_popPackageCtrl != null)
            {
                // Find returns the first product still under its buy limit; null means everything
                // is sold out. For example, limits 1 and 3 with counts 1 and 3 give null, so the
                // popup closes.
                PackageProduct nonPurchased = list.Find(a => a.BuyCount < a.BuyLimitCount);

                if (nonPurchased == null)
                {
                    OnClosePackagePopup();
                }
                else
                {
                    m_popPackageCtrl.DisplayPackage(list);
                }
            }
        }
        else
        {
            PackageProduct nonPurchased = list.Find(a => a.BuyCount < a.BuyLimitCount);

            if (nonPurchased == null)
            {
                OnClosePackagePopup();
            }
            else
            {
                m_popPackageCtrl.DisplayPackage(list);
            }
        }
    }

    /// <summary>
    /// Returns -1 when the special event popup is not open; GetPackageProductPrice likewise returns
    /// null in that case.
    /// </summary>
    public int UpdatePackageProductBuyCount(int productId)
    {
        if (m_popSpecialEvent != null)
        {
            return m_popSpecialEvent.UpdatePackageProductBuyCount(productId);
        }
        return -1;
    }

    public string GetPackageProductPrice(int productId)
    {
        if (m_popSpecialEvent != null)
        {
            return m_popSpecialEvent.GetPackageProductPrice(productId);
        }
        return null;
    }
  
    /// <summary>
    /// Advertising is allowed once the last advertise time plus PartyDungeonAdInterval seconds is
    /// at or before server time. For example, with an interval of 60 and 45 seconds elapsed, 15
    /// seconds remain, so nothing is sent; after a send the button is disabled at once.
    /// </summary>
    public void SendPartyDungeonAdvertise()
    {
		if (Config.instance.SelectedPlayCharacter.PartyDungeonAdvertiseTime.AddSeconds(Config.instance.GameConfig.PartyDungeonAdInterval).Subtract(Config.instance.GameConfig.GetCurrentServerTime()).TotalSeconds <= 0)
        {
            _controller.SendPartyDungeonAdvertise();
            m_popDungeonCtrl.SetPartyDungeonAdvertiseButtonActivation(false);
        }
    }

    /// <summary>
    /// Called when the advertise is confirmed: any running cooldown is stopped first so two timers
    /// cannot both re-enable the button, then a new one starts and a toast is shown.
    /// </summary>
    public void UpdatePartyDungeonAdvertise()
    {
		if (_buttonTimer != null)
        {
            StopCoroutine(_buttonTimer);
            _buttonTimer = null;
        }

		_buttonTimer = StartCoroutine(PartyDungoenAdvertiseButtonTimer());

        DisplayToastMessage(Config.instance.Dic["A07_TXT_140"], 0, ToastPosition.Center);
    }

    private IEnumerator PartyDungoenAdvertiseButtonTimer()
    {
		// Same remaining-time formula as SendPartyDungeonAdvertise, read once at start;
		// WaitForSeconds uses scaled time, so Time.timeScale stretches or shortens the wait.
		float interval = Convert.ToSingle(Config.instance.SelectedPlayCharacter.PartyDungeonAdvertiseTime.AddSeconds(Config.instance.GameConfig.PartyDungeonAdInterval).Subtract(Config.instance.GameConfig.GetCurrentServerTime()).TotalSeconds);

        yield return new WaitForSeconds(interval);
		// The handle is cleared before the button is re-enabled, so ButtonTimer reports null once
		// the cooldown is over.
		_buttonTimer = null;

        m_popDungeonCtrl.SetPartyDungeonAdvertiseButtonActivation(true);
    }

    /// <summary>
    /// Logging runs only when the loggingYn system setting is exactly "Y"; the coroutine is started
    /// and not tracked.
    /// </summary>
    public void SendLog(string sScnNm, int nStep)
    {
        if (Config.instance.SystemSettingList["loggingYn"] == "Y")
        {
            StartCoroutine(StartSendLog(sScnNm, nStep));
        }
    }

    private IEnumerator StartSendLog(string sScnNm, int nStep)
    {
        int nSvrId = Config.instance.SelectedServerId;
        int nAcntId = Config.instance.SelectedPlayCharacter.CharacterAccountId;

        // Builds the query from server id, account id, scene name and step, and appends it to
        // loggingUrl after "?".
        string sParam = "SVR_ID=" + nSvrId + "&ACNT_ID=" + nAcntId + "&SCN_NM=" + sScnNm + "&STEP=" + nStep;
        string sUrl = Config.instance.SystemSettingList["loggingUrl"] + "?" + sParam;

        WWW www = new WWW(sUrl);
        // Yielding the WWW object waits for the request to finish; the response text is logged and
        // the object disposed.
        yield return www;

        Debug.Log("StartSendLog : " + www.text);
        www.Dispose();
        www = null;
    }

    /// <summary>
    /// A null continent is logged and ignored. If the reset cost is larger than the hero's Dia, the
    /// get-way popup opens instead; an exactly equal amount is enough to send.
    /// </summary>
    public void SendEssenceExchangeContinentInit(Continent continent)
    {
        if (continent == null)
        {
            Debug.Log("Continent is null");
            return;
        }

        if (continent.EssenceExchangeResetUnOwnDia > Config.instance.SelectedPlayCharacter.Dia)
        {
            OpenGetWayPopup(ShortageItem.Dia, OnCloseExchangeEssencePopup);
        }
        else
        {
            _controller.SendEssenceExchangeContinentInit(continent.ContinentId);
        }
    }

    public void UpdateEssenceExchangeContinentInit()
    {
        if (m_popExchangeEssenceCtrl != null)
        {
            m_popExchangeEssenceCtrl.UpdateDetail();
        }
    }

    /// <summary>
    /// Requests the next round only when TotalGold covers the current round's RequiredGold; for
    /// example, 1000 required and 1000 owned sends it, while 999 owned opens the gold get-way
    /// popup.
    /// </summary>
    public void SendEssenceExchangeNextRound(int nContinentId)
    {
        // ContinentList is looked up by ContinentId, the same way as in
        // SendEssenceExchangeRoundRewardReceive.
        if (Config.instance.ContinentList.Find(a => a.ContinentId == nContinentId).GetCurrentEssenceExchangeRound().RequiredGold
            <= Config.instance.SelectedPlayCharacter.TotalGold)
        {
            _controller.SendEssenceExchangeNextRound(nContinentId);
        }
        else
        {
            OpenGetWayPopup(ShortageItem.OwnGold, OnCloseExchangeEssencePopup);
        }
    }

    /// <summary>
    /// After the next round starts, redraws the exchange detail and shows a confirmation toast.
    /// </summary>
    public void UpdateEssenceExchangeNextRound()
    {
        m_popExchangeEssenceCtrl.UpdateDetail();
        DisplayToastMessage(Config.instance.Dic["A19_TXT_056"], 0, ToastPosition.Center);
    }

    /// <summary>
    /// Submits if at least one entry has its essence item in stock (count above 0) and is not yet
    /// received; the first such entry sends the whole round once and returns. If none qualifies, a
    /// toast is shown instead.
    /// </summary>
    public void SendEssenceExchangeSubmit(EssenceExchangeRound essenceExchangeRound)
    {
        for (int i = 0;i < essenceExchangeRound.EssenceExchangeRoundEntryList.Count;i++)
        {
            if (0 < Config.instance.SelectedPlayCharacter.GetItemCount(essenceExchangeRound.EssenceExchangeRoundEntryList[i].EssenceItemId)
                && !essenceExchangeRound.EssenceExchangeRoundEntryList[i].Received)
            {
                _controller.SendEssenceExchangeSubmit(essenceExchangeRound);
                return;
            }
        }
        DisplayToastMessage(Config.instance.Dic["A19_TXT_058"], 0, ToastPosition.Center);
    }

    /// <summary>
    /// Opens the marble popup when marble slots are present, then shows the stage-finish toast and
    /// redraws the detail.
    /// </summary>
    public void UpdateEssenceExchangeSubmit()
    {
        if (MarbleInventorySlotList.Count > 0)
        {
            OpenMarblePopup();
        }

        m_popExchangeEssenceCtrl.ToastStageFinish();
        m_popExchangeEssenceCtrl.UpdateDetail();
    }

    /// <summary>
    /// The round reward can be claimed only when every entry of the continent's current round is
    /// received; the first unreceived entry shows a toast and stops. nRound goes to the controller
    /// as passed.
    /// </summary>
    public void SendEssenceExchangeRoundRewardReceive(int nContinentId, int nRound)
    {
        EssenceExchangeRound essenceExchangeRound = Config.instance.ContinentList.Find(a => a.ContinentId == nContinentId).GetCurrentEssenceExchangeRound();
        
        for (int i = 0;i < essenceExchangeRound.EssenceExchangeRoundEntryList.Count;i++)
        {
            if (!essenceExchangeRound.EssenceExchangeRoundEntryList[i].Received)
            {
                DisplayToastMessage(Config.instance.Dic["A19_TXT_057"], 0, ToastPosition.Center);
                return;
            }
        }
        _controller.SendEssenceExchangeRoundRewardReceive(nContinentId, nRound);

    }

    public void UpdateEssenceExchangeRoundRewardReceive()
    {
        m_popExchangeEssenceCtrl.UpdateDetail();
    }

    public void SendLastTaskInfo()
    {
        _controller.SendLastTaskInfo();
    }

    /// <summary>
    /// Refreshes the assignment button and set, then the assignment popup if it is open.
    /// </summary>
    public void UpdateLastTaskInfo()
    {
        UpdateAssignmentButton();
        UpdateAssignSet(false);

        if (m_popAssignmentCtrl != null)
        {
            m_popAssignmentCtrl.UpdateDisplay1();
        }
    }

    /// <summary>
    /// Passes the gear id and the bOwnFirstUse flag through unchanged; the result comes back
    /// through UpdateGearAttributeEnchant to the refinery popup.
    /// </summary>
    public void SendGearAttributeEnchant(string sAccountHeroGearId, bool bOwnFirstUse)
    {
        _controller.SendGearAttributeEnchant(sAccountHeroGearId, bOwnFirstUse);
    }

    public void UpdateGearAttributeEnchant()
    {
        m_popRefineryCtrl.UpdateGearAttributeEnchant();
    }

    public void SendGearRuneEnchant(string sAccountHeroGearId, int nRuneId, bool bOwnFirstUse)
    {
        _controller.SendGearRuneEnchant(sAccountHeroGearId, nRuneId, bOwnFirstUse);
    }

    public void UpdateGearRuneEnchant(bool bSuccess)
    {
        m_popRefineryCtrl.UpdateGearRuneEnchant(bSuccess);
    }

    /// <summary>
    /// Opens the character popup with argument 2.
    /// </summary>
    public void OpenCostumePopup()
    {
        OpenCharacterPopup(2);
    }

    //코스튬 강화
    private void OnCostumeEnchant(int nCostumeId)
    {
        // Checks in order: a costume is equipped, it is below its maximum level, and the total
        // material count covers the next level's cost. If the count with the true flag falls
        // short, a confirm dialog runs before the send; otherwise the request goes out at once.
        if (Config.instance.SelectedPlayCharacter.HeroCostume == null)
        {
            DisplayToastMessage(Config.instance.Dic["A37_TXT_018"], 0, ToastPosition.Center);
            return;
        }

        if (Config.instance.SelectedPlayCharacter.HeroCostume.Level == Config.instance.SelectedPlayCharacter.HeroCostume.Costume.GetMaxLevel())
        {
            DisplayToastMessage(Config.instance.Dic["A37_TXT_016"], 0, ToastPosition.Center);
            return;
        }

        // Cost is read from the next level; for example, a level 3 costume uses
        // GetCostumeLevel(4).MaterialItemCount.
        CostumeLevel costumeLevel = Config.instance.SelectedPlayCharacter.HeroCostume.GetCostumeLevel(Config.instance.SelectedPlayCharacter.HeroCostume.Level + 1);
        int nMaterialCount = Config.instance.SelectedPlayCharacter.GetItemCount(Config.instance.SelectedPlayCharacter.HeroCostume.Costume.CostumeType.MaterialItemId);
        int nCostMaterialCount = costumeLevel.MaterialItemCount;

        if(nMaterialCount < nCostMaterialCount)
        {
            DisplayToastMessage(Config.instance.Dic["A37_TXT_017"], 0, ToastPosition.Center);
            return;
        }

        // Example: total count 10, flagged count 6 and cost 8 ask for confirmation first; a
        // flagged count of 8 or more sends straight away.
        int nInventory = Config.instance.SelectedPlayCharacter.GetItemCount(Config.instance.SelectedPlayCharacter.HeroCostume.Costume.CostumeType.MaterialItemId, true);

        if (nInventory < nCostMaterialCount)
        {
            Confirm(Config.instance.Dic["A37_TXT_021"]
                , Config.instance.Dic["A37_BTN_006"]
                , Config.instance.Dic["A37_BTN_007"]
                , SendCostumeEnchant);
        }
        else
        {
            SendCostumeEnchant();
        }
    }

    /// <summary>
    /// Used as the confirm callback, it reads the equipped HeroCostume's CostumeId when it runs and
    /// sends that id.
    /// </summary>
    private void SendCostumeEnchant()
    {
        _controller.SendCostumeEnchant(Config.instance.SelectedPlayCharacter.HeroCostume.CostumeId);
    }

    public void UpdateCostumeEnchant()
    {
        if (m_popCharcCtrl != null)
        {
            m_popCharcCtrl.DisplayCostume();
        }
    }

    private void OnCostumeEquip(int nCostumeId)
    {
        SendCostumeEquip(nCostumeId);
    }

    private void SendCostumeEquip(int nCostumeId)
    {
        _controller.SendCostumeEquip(nCostumeId);
    }

    /// <summary>
    /// Equip, unequip and visibility responses each redraw the costume view (when the character
    /// popup is open) and then refresh the hero's gear display.
    /// </summary>
    public void UpdateCostumeEquip()
    {
        if (m_popCharcCtrl != null)
        {
            m_popCharcCtrl.DisplayCostume();
        }

        UpdatePlayerAllGear();
    }



    /// <summary>
    /// Gear is refreshed right after the request is sent, before the response; UpdateCostumeUnequip
    /// refreshes it again when the reply arrives.
    /// </summary>
    private void OnCostumeUnequip()
    {
        SendCostumeUnequip();

        UpdatePlayerAllGear();
    }

    private void SendCostumeUnequip()
    {
        _controller.CostumeUnequip();
    }

    public void UpdateCostumeUnequip()
    {
        if (m_popCharcCtrl != null)
        {
            m_popCharcCtrl.DisplayCostume();
        }

        UpdatePlayerAllGear();
    }

    private void OnCostumeVisibilityChange(bool bVisible)
    {
        SendCostumeVisibilityChange(bVisible);
    }

    private void SendCostumeVisibilityChange(bool bVisible)
    {
        _controller.SendCostumeVisibilityChange(bVisible);
    }

    public void UpdateCostumeVisibilityChange()
    {
        if (m_popCharcCtrl != null)
        {
            m_popCharcCtrl.DisplayCostume();
        }

        UpdatePlayerAllGear();
    }


    /// <summary>
    /// Slot number and count are forwarded unchanged; the response redraws every inventory slot in
    /// the character popup.
    /// </summary>
    public void OnDisassembleCostumeTicket(int nSlotNo, int nCnt)
    {
        SendCostumeTicketDisassemble(nSlotNo, nCnt);
    }


    public void SendCostumeTicketDisassemble(int nSlotNo, int nCnt)
    {
        _controller.SendCostumeTicketDisassemble(nSlotNo, nCnt);
    }

    public void UpdateCostumeTicketDisassemble()
    {
        if (m_popCharcCtrl != null)
        {
            m_popCharcCtrl.UpdateInventorySlotAll();
        }
    }


    /// <summary>
    /// The equipped costume cannot be disassembled. An id the hero does not own does nothing.
    /// Otherwise the confirm dialog shows the current level's DisassembleItemCount.
    /// </summary>
    private void OnDisassembleCostume(int nCostumeId)
    {
        if (Config.instance.SelectedPlayCharacter.CostumeId == nCostumeId)
        {
            DisplayToastMessage(Config.instance.Dic["A37_TXT_019"], 0, ToastPosition.Center);
            return;
        }

        HeroCostume heroCostume = Config.instance.SelectedPlayCharacter.HeroCostumeList.Find(a => a.CostumeId == nCostumeId);

        if(heroCostume != null)
        {
            // Confirm's callback takes no arguments, so the chosen id is kept in m_nCostumeId for
            // SendCostumeDisassemble to read.
            m_nCostumeId = nCostumeId;                 // Id값을 변수에 대입해 OnDisassembleCostume 함수와 SendCostumeDisassemble 함수가 작동 
            CostumeLevel costumeLevel = heroCostume.GetCostumeLevel(heroCostume.Level);
            Confirm(string.Format(Config.instance.Dic["A37_TXT_020"], costumeLevel.DisassembleItemCount)
                , Config.instance.Dic["A37_BTN_006"]
                , Config.instance.Dic["A37_BTN_007"]
                , SendCostumeDisassemble);
        }
    }


    /// <summary>
    /// Sends whatever id OnDisassembleCostume stored last.
    /// </summary>
    public void SendCostumeDisassemble()
    {
        _controller.SendCostumeDisassemble(m_nCostumeId);
    }

    public void UpdateCostumeDisassemble()
    {
        if(m_popCharcCtrl != null)
        {
            m_popCharcCtrl.DisplayCostume();
        }
    }



    /// <summary>
    /// Clears both tip entries, then shows the low-level tip below HeroHighLevelMinLevel and the
    /// high-level tip otherwise; with a minimum of 50, level 49 gets the low tip and level 50 the
    /// high tip.
    /// </summary>
    private void DisplayDeadTip()
    {
        m_DeadTipLowLevelEntry = null;
        m_DeadTipHighLevelEntry = null;

        if (Config.instance.SelectedPlayCharacter.TotalLevel < Config.instance.GameConfig.HeroHighLevelMinLevel)
        {
            DisplayDeadTipLowLevelEntry();
        }
        else
        {
            DisplayDeadTipHightLevelEntry();
        }
    }
}
