/*
 * Runs the in-game HUD side of GameUI: a timed prompt for new gear that auto-equips it or moves on
 * to the next one, the target info panels and their player menu, the trade popup between two
 * players, HUD texts anchored to world points, and a few popups shown when play starts. Trade
 * works as request and reply pairs: each Send method forwards to _controller, and the matching
 * Update method applies the reply to m_popDealCtrl, while the Event methods apply what the other
 * player did. m_selectedAccountHero, set by OpenTargetPlayerInfo, is the hero that the menu,
 * whisper, invite and trade actions use. HUD texts pass through m_queueHUD to one coroutine that
 * shows them one at a time.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System;
using System.Linq;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public partial class GameUI : MonoBehaviour
{
    /// <summary>
    /// Counts down on the gear prompt and then picks the equip slot with the same rule as
    /// EquipCurrentGear. If that slot is empty the gear is equipped automatically; otherwise the
    /// prompt is hidden, the head of GearInventorySlotList is dropped and the next prompt opens.
    /// </summary>
    private IEnumerator StartCloseGearPopup(InventorySlot slot)
    {
        // The text reads 5, then 4, 3, 2 and 1 at one-second steps in the loop, then 0 after one
        // more second, so the decision comes about five seconds after the start.
        Text txtSec = m_trnfPanelGame2.Find("ImageEqmpt/Sec").GetComponent<Text>();
        txtSec.text = "5";
        for(var i=0; i<4; i++)
        {
            yield return new WaitForSeconds(1.0f);
            txtSec.text = (4 - i).ToString();
        }
        yield return new WaitForSeconds(1.0f);
        txtSec.text = "0";

        var slotId = ((HeroGear)slot.SlotItem).EquippedSlotId;

        // Slots 2 and 4 each pair with the next slot (3 and 5). If the first slot of the pair is
        // filled, the gear goes to the second slot when it is empty or holds the weaker gear.
        // Example: slot 2 has BattlePoint 100 and slot 3 has 80, so the target is 3. If slot 2 is
        // empty, or not stronger, slot 2 is kept.
        if (slotId == 2 || slotId == 4)
        {
            var gear1 = Config.instance.SelectedPlayCharacter.GetEquippedHeroGear(slotId);
            var gear2 = Config.instance.SelectedPlayCharacter.GetEquippedHeroGear(slotId + 1);

            if(gear1 != null)
            {
                if(gear2 == null)
                    slotId += 1;
                else if(gear1.BattlePoint > gear2.BattlePoint)
                    slotId += 1;
            }
        }

        if(Config.instance.SelectedPlayCharacter.GetEquippedHeroGear(slotId) == null)
        {
			var gear = slot.SlotItem as HeroGear;
			DisplayToastMessage(string.Format(Config.instance.Dic["A02_TXT_084"], gear.ItemName), 0, ToastPosition.Center);

            EquipCurrentGear();
        }
        else
        {
            m_trnfPanelGame2.Find("ImageEqmpt").gameObject.SetActive(false);
            m_trnfPanelGame2.gameObject.SetActive(false);

            _controller.GearInventorySlotList.RemoveAt(0);
            OpenGearPopup();
        }
    }

    /// <summary>
    /// Equips the gear at the head of GearInventorySlotList, so that entry must be the gear the
    /// prompt is showing. It stops whatever coroutine m_coroutine holds and clears the field. It
    /// removes the head entry, resolves the slot pair, sends the equip request, hides the prompt
    /// and starts OnRefineryRefresh to wait for the switch to finish.
    /// </summary>
    public void EquipCurrentGear()
    {
        Debug.Log("EquipCurrentGear : " + _controller.GearInventorySlotList.Count);
        StopCoroutine(m_coroutine);
        m_coroutine = null;

        var gear = _controller.GearInventorySlotList[0].SlotItem as HeroGear;
        _controller.GearInventorySlotList.RemoveAt(0);
        int nSlotId =gear.EquippedSlotId;

        if (nSlotId == 2 || nSlotId == 4)
        {
            var gear1 = Config.instance.SelectedPlayCharacter.GetEquippedHeroGear(nSlotId);
            var gear2 = Config.instance.SelectedPlayCharacter.GetEquippedHeroGear(nSlotId + 1);

            if(gear1 != null)
            {
                if(gear2 == null)
                    nSlotId += 1;
                else if(gear1.BattlePoint > gear2.BattlePoint)
                    nSlotId += 1;
            }
        }

        // The battle power is stored before the equip request goes out.
        this.SaveCurrentBattlePower();

        m_bEqmtQst = true;
        // Cleared here so that OnRefineryRefresh waits for this request. Some other code must set
        // it back to true, or the coroutine keeps polling every frame.
        EquipSwichingEnd = false;

        _controller.SendEquipGear(nSlotId, gear.AccountHeroGearId);
		m_trnfPanelGame2.Find("ImageEqmpt").gameObject.SetActive(false);
		m_trnfPanelGame2.gameObject.SetActive(false);
        StartCoroutine(OnRefineryRefresh());
    }

	/// <summary>
	/// Polls once per frame until EquipSwichingEnd turns true. It then closes the refinery popup
	/// and reopens it through ShortCutRefinery with the code that matches m_nPopup: 1900 and 1911
	/// both reopen with 11. For any other m_nPopup value it only resets the flag.
	/// </summary>
	private IEnumerator OnRefineryRefresh()
	{
        while (!this.EquipSwichingEnd)
        {
            yield return null;
        }

        if (this.EquipSwichingEnd)
        {
            switch (m_nPopup)
            {
                case 1911:
                case 1900: //refinery
                    this.OnCloseRefineryPopup();
                    this.ShortCutRefinery(11);
                    break;

                case 1912: //refinery poring card
                    this.OnCloseRefineryPopup();
                    this.ShortCutRefinery(12);
                    break;

                case 1913: //refinery ghost card
                    this.OnCloseRefineryPopup();
                    this.ShortCutRefinery(13);
                    break;

                case 1931: //awakening
                    this.OnCloseRefineryPopup();
                    this.ShortCutRefinery(31);
                    break;

                case 1932: //awakening poring card
                    this.OnCloseRefineryPopup();
                    this.ShortCutRefinery(32);
                    break;

                case 1933: //awakening ghost card
                    this.OnCloseRefineryPopup();
                    this.ShortCutRefinery(33);
                    break;

                case 1921: //remove card
                    this.OnCloseRefineryPopup();
                    this.ShortCutRefinery(21);
                    break;
            }
            this.EquipSwichingEnd = false;
            yield return null;
        }
	}
    #region GameUICharacterInfo
    /// <summary>
    /// Updates the target panel only while it is visible and only when the reply matches the stored
    /// target. A player target is stored as its negated account id, so account 42 matches
    /// m_lnTargetMonsterInstanceId -42. Monsters are matched by instance id. A current HP of zero
    /// or less closes the panel.
    /// </summary>
    public void UpdateTargetHp(int nAccountId, long lnInstanceId, int nLvl, int nCurHp, int nMaxHp)
    {
        var bUpdate = false;
        if (m_trnfPanelGame.Find("Target").gameObject.activeSelf)
        {
            if (nAccountId > 0)
            {
                if (m_lnTargetMonsterInstanceId == -nAccountId)
                    bUpdate = true;
            }
            else
            {
                if (m_lnTargetMonsterInstanceId == lnInstanceId)
                    bUpdate = true;
            }

            if (bUpdate)
            {
                m_trnfPanelGame.Find("Target/TextLevel").GetComponent<Text>().text = nLvl.ToString();
                Slider sliderHp = m_trnfPanelGame.Find("Target/Slider").GetComponent<Slider>();
                // Multiplying by 1f makes this a float division, so 50 of 200 HP gives a slider
                // value of 0.25 rather than integer 0.
                sliderHp.value = nCurHp * 1f / nMaxHp;
                if (nCurHp <= 0)
                {
                    CloseTargetInfo();
                }
            }
        }
    }

    /// <summary>
    /// Has no id check: it updates whatever the TargetPlayer panel shows, and only while that panel
    /// is active.
    /// </summary>
    public void UpdateTargetPlayerHp(int nLvl, int nCurHp, int nMaxHp)
    {
        if (m_trnfPanelGame.Find("TargetPlayer").gameObject.activeSelf)
        {
            m_trnfPanelGame.Find("TargetPlayer/TextLevel").GetComponent<Text>().text = nLvl.ToString();
            Slider sliderHp = m_trnfPanelGame.Find("TargetPlayer/SliderHp").GetComponent<Slider>();
            sliderHp.value = nCurHp * 1f / nMaxHp;
        }
    }

    /// <summary>
    /// A positive nAccountId means the target is a player, stored negated so it cannot collide with
    /// a positive monster instance id. Otherwise the monster instance id is stored.
    /// </summary>
    public void OpenTargetInfo(int nAccountId, long nMonsterInstanceId, string sName, int nLvl, int nMaxHp, int nCurHp)
    {
        if(nAccountId > 0)
        {
            m_lnTargetMonsterInstanceId = nAccountId * -1;
        }
        else
        {
            m_lnTargetMonsterInstanceId = nMonsterInstanceId;
        }
        m_trnfPanelGame.Find("Target").gameObject.SetActive(true);
        m_trnfPanelGame.Find("Target/TextName").GetComponent<Text>().text = sName;
        m_trnfPanelGame.Find("Target/TextLevel").GetComponent<Text>().text = nLvl.ToString();
        Slider sliderHp = m_trnfPanelGame.Find("Target/Slider").GetComponent<Slider>();
        sliderHp.value = nCurHp * 1f / nMaxHp;
    }

    public void CloseTargetInfo()
    {
        // Zero marks that there is no target, so later UpdateTargetHp calls stop matching.
        m_lnTargetMonsterInstanceId = 0;
        m_trnfPanelGame.Find("Target").gameObject.SetActive(false);
    }

    /// <summary>
    /// Stores the hero for the later menu actions, fills the panel with the hero's name, face,
    /// level, HP and MP, and closes the right-top toggle and the buff panel.
    /// </summary>
    public void OpenTargetPlayerInfo(AccountHero accountHero)
    {
        m_selectedAccountHero = accountHero;

        Transform trnfTargetPlayer = m_trnfPanelGame.Find("TargetPlayer");

        trnfTargetPlayer.Find("ImageMenu").gameObject.SetActive(false);

        //name
        trnfTargetPlayer.Find("TextName").GetComponent<Text>().text = accountHero.Name;

        //slot image
        trnfTargetPlayer.Find("ImageFaceBg/ImageFace").GetComponent<Image>().sprite =
            Config.instance.LoadBundleAsset<Sprite>("gui_game", "img_job_" + accountHero.HeroId.ToString("00") + "_" + accountHero.FaceId.ToString("00"));
        // The face sprite name pads both ids to two digits: HeroId 3 with FaceId 12 gives
        // img_job_03_12.
        trnfTargetPlayer.Find("TextLevel").GetComponent<Text>().text = accountHero.TotalLevel.ToString();

        //HP
        Slider sliderHp = trnfTargetPlayer.Find("SliderHp").GetComponent<Slider>();
        sliderHp.value = accountHero.Hp * 1f / accountHero.MaxHp;

        //MP
        Slider sliderMp = trnfTargetPlayer.Find("SliderMp").GetComponent<Slider>();
        sliderMp.value = accountHero.Mp * 1f / accountHero.MaxMp;

        trnfTargetPlayer.gameObject.SetActive(true);

        m_trnfPanelMenuRightTop.Find("Toggle").GetComponent<Toggle>().isOn = false;
        m_trnfPanelBuff.gameObject.SetActive(false);
        m_bOpenBuff = false;
    }

    public void CloseTargetPlayerInfo()
    {
        m_trnfPanelGame.Find("TargetPlayer").gameObject.SetActive(false);
        CloseTargetPlayerMenu();
    }

    public void OpenTargetPlayerMenu()
    {
        m_trnfPanelGame.Find("TargetPlayer/ImageMenu").gameObject.SetActive(true);
    }

    public void CloseTargetPlayerMenu()
    {
        m_trnfPanelGame.Find("TargetPlayer/ImageMenu").gameObject.SetActive(false);
    }

    public void OpenPlayerCharacterInfo()
    {
        // Requests info for the hero chosen in OpenTargetPlayerInfo, so m_selectedAccountHero must
        // be set first.
        _controller.SendAccountHeroInfo(m_selectedAccountHero.AccountHeroId);
        CloseTargetPlayerMenu();
    }

    public void OpenPlayerWhisper()
    {
        Debug.Log("OpenPlayerWhisper");
        CloseTargetPlayerMenu();
        OpenChatPopup();
        m_popChatCtrl.GoDirectWhisper(m_selectedAccountHero.Name);
    }

    public void OpenPlayerInviteParty()
    {
        Debug.Log("OpenPlayerInviteParty");
        SendPartyInvite(m_selectedAccountHero.AccountHeroId);
        CloseTargetPlayerMenu();
    }

    /// <summary>
    /// A trade can begin only while the player is in town. Elsewhere a toast is shown, the menu
    /// closes, and the detail popup's camera is restored if that popup exists.
    /// </summary>
    public void OpenPlayerTrading()
    {
        if (Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.Town)
        {
            this.SendTradeBegin(m_selectedAccountHero.AccountHeroId);
        }
        else
        {
			DisplayToastMessage(Config.instance.Dic["A22_TXT_035"], 0, ToastPosition.Center);
            CloseTargetPlayerMenu();
            if (m_popDetailCtrl != null)
                m_popDetailCtrl.RevivalCamera();
        }
    }

    /// <summary>
    /// Opens at most one deal popup; a second call returns while m_popDealCtrl is set. The popup is
    /// stretched to fill m_trnfCanvas with zero offsets and wired to the inventory and sound
    /// handlers.
    /// </summary>
    public void OpenDealPopup()
    {
        if (m_popDealCtrl != null) return;

        Debug.Log("OpenPlayerTrading");

        GameObject goPopup = (GameObject)Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_deal", "PanelPopupDeal"));
        RectTransform rectPopup = goPopup.transform.GetComponent<RectTransform>();
        rectPopup.name = "PanelPopupDeal";
        rectPopup.SetParent(m_trnfCanvas);
        rectPopup.anchoredPosition3D = new Vector3(0f, 0f, 0f);
        rectPopup.offsetMax = new Vector2(0f, 0f);
        rectPopup.offsetMin = new Vector2(0f, 0f);
        rectPopup.localScale = new Vector3(1f, 1f, 1f);
        rectPopup.localEulerAngles = new Vector3(0f, 0f, 0f);

        m_popDealCtrl = rectPopup.GetComponent<PopupDealControl>();
        m_popDealCtrl.ArrangeInventory += OnArrangeInventory;
        m_popDealCtrl.ExtendInvenSlots += OnExtendSlots;
        m_popDealCtrl.PlaySound += PlaySound;

        // PopupClear runs before ClosePlayerTrading is added, so this call closes the other
        // registered popups but not the deal popup that was just opened.
        m_nPopup = 0;
        if (PopupClear != null)
            PopupClear();
        PopupClear += new SceneChangeDelegate(ClosePlayerTrading);

        CloseTargetPlayerMenu();
    }

    /// <summary>
    /// Chooses the request to send from which child panel the deal popup holds. With the inventory
    /// or request panel it cancels, with the requested panel it rejects, and otherwise it closes
    /// with no request. The first two close only when the reply arrives.
    /// </summary>
    public void ClosePlayerTrading()
    {
        if(m_popDealCtrl.transform.Find("PopupDealInventory") != null || m_popDealCtrl.transform.Find("PopupDealRequest") != null)
        {
            SendTradeCancel();
        }
        else if(m_popDealCtrl.transform.Find("PopupDealRequested") != null)
        {
            SendTradeReject();
        }
        else
        {
            // not match dealing state!! just force close
            CloseDealPopup();
        }
    }

    /// <summary>
    /// Undoes every subscription made in OpenDealPopup. Removing a new delegate works because
    /// delegates compare equal by target and method. Detaching before Destroy takes the popup out
    /// of the hierarchy at once, since Destroy completes only at the end of the frame.
    /// </summary>
    public void CloseDealPopup()
    {
        PopupClear -= new SceneChangeDelegate(ClosePlayerTrading);
        m_popDealCtrl.ArrangeInventory -= OnArrangeInventory;
        m_popDealCtrl.ExtendInvenSlots -= OnExtendSlots;
        m_popDealCtrl.PlaySound -= PlaySound;
        m_popDealCtrl.transform.SetParent(null);
        Destroy(m_popDealCtrl.transform.gameObject);
        m_popDealCtrl = null;

        UnloadUnusedAssets();
    }

    public void SendTradeBegin(int nHeroId)
    {
        _controller.SendTradeBegin(nHeroId);
    }

    /// <summary>
    /// Reply to our own trade request. It stops auto play, opens the popup and shows the request
    /// view for the selected hero.
    /// </summary>
    public void UpdateTradeBegin()
    {
        InGameController.Inst.FindPlayer().playerControl.StopAuto(false);

        this.OpenDealPopup();
        m_popDealCtrl.SelectedPlayerName(m_selectedAccountHero.Name);

        m_popDealCtrl.DisplayRequest();
    }

    public void SendTradeAccept()
    {
        _controller.SendTradeAccept();
    }

    public void UpdateTradeAccept()
    {
        InGameController.Inst.FindPlayer().playerControl.StopAuto(false);

        m_popDealCtrl.DisplayDealWindow();
    }

    public void SendTradeReject()
    {
        _controller.SendTradeReject();
    }

    public void UpdateTradeReject()
    {
        this.CloseDealPopup();
    }

    public void SendTradeRegisterInventory(int nCount, int nSlotNo)
    {
        // Kept so the reply handler knows which slot this request used; the reply does not carry
        // it.
        m_nSlotNo = nSlotNo;
        _controller.SendTradeRegisterInventory(nCount, nSlotNo);
    }

    public void UpdateTradeRegisterInventory(InventorySlot invenSlot, int nSlotNo, bool isRegisterd)
    {
        // The reply's slot number goes to the trade view, and the stored request slot marks the
        // inventory slot as registered or not.
        m_popDealCtrl.UpdateDealMyInventorySlot(invenSlot, nSlotNo);
        m_popDealCtrl.UpdateInventorySlot(m_nSlotNo, isRegisterd);
    }

    public void SendTradeRegisterGold(long gold)
    {
        // Kept for UpdateTradeRegisterGold, which shows the amount that was sent.
        m_lGold = gold;
        _controller.SendTradeRegisterGold(gold);
    }

    public void UpdateTradeRegisterGold()
    {
        m_popDealCtrl.UpdateInputGold(m_lGold);
    }

    public void SendTradeDeleteInventory(int nSlotNo)
    {
        m_nSlotNo = nSlotNo;
        _controller.SendTradeDeleteInventory(nSlotNo);
    }

    public void UpdateTradeDeleteInventory(int nSlotNo)
    {
        m_popDealCtrl.UpdateInventorySlot(nSlotNo, false);
        // m_nSlotNo is the trade slot from the request and nSlotNo is the inventory slot from the
        // reply. They index different views.
        m_popDealCtrl.UpdateDealMyInventorySlot(null, m_nSlotNo);
    }

    public void SendTradeCancel()
    {
        _controller.SendTradeCancel();
    }

    public void UpdateTradeCancel()
    {
        CloseDealPopup();
    }

    public void SendTradeLock()
    {
        _controller.SendTradeLock();
    }

    public void UpdateTradeLock()
    {
        m_popDealCtrl.UpdateLockDeal();
    }

    public void SendTradeConfirm()
    {
        _controller.SendTradeConfirm();
    }

    public void UpdateTradeConfirm()
    {
        m_popDealCtrl.UpdateOnDeal();
    }

    public void SendTradeConfirmCancel()
    {
        _controller.SendTradeConfirmCancel();
    }

    public void UpdateTradeConfirmCancel()
    {
        m_popDealCtrl.UpdateOnDealCancel();
    }

    /// <summary>
    /// The other player asked to trade. Unlike UpdateTradeBegin, the name comes from the event, so
    /// m_selectedAccountHero is not used, and the popup shows the requested view.
    /// </summary>
    public void EventTradeBegin(string name)
    {
        InGameController.Inst.FindPlayer().playerControl.StopAuto(false);

        this.OpenDealPopup();

        m_popDealCtrl.OtherPlayerName(name);
        m_popDealCtrl.SelectedPlayerName(name);

        // display request
        m_popDealCtrl.DisplayRequested();
    }

    public void UpdateEventTradeAccept()
    {
        InGameController.Inst.FindPlayer().playerControl.StopAuto(false);

        // show deal window
        m_popDealCtrl.DisplayDealWindow();
    }

    public void UpdateEventTradeReject()
    {
        this.CloseDealPopup();
		DisplayToastMessage(Config.instance.Dic["A22_TXT_037"], 0, ToastPosition.Center);
    }

    /// <summary>
    /// Changes from the other player go to the target side of the deal window; a null slot clears
    /// that trade slot.
    /// </summary>
    public void UpdateEventTradeRegisterInventory(InventorySlot invenSlot, int nTradeSlotNo)
    {
        // update slot inventory of event target
        m_popDealCtrl.UpdateDealTargetInventorySlot(invenSlot, nTradeSlotNo);
    }

    public void UpdateEventTradeRegisterGold(long gold)
    {
        m_popDealCtrl.UpdateOtherInputGold(gold);
    }

    public void UpdateEventDeleteInventory(int nTradeSlotNo)
    {
        m_popDealCtrl.UpdateDealTargetInventorySlot(null, nTradeSlotNo);
    }

    public void UpdateEventTradeCancel()
    {
        this.CloseDealPopup();
    }

    public void UpdateEventTradeLock()
    {
        m_popDealCtrl.OnTargetLockDeal();
    }

    /// <summary>
    /// After a completed trade the marble popup opens if any marble slots are pending.
    /// </summary>
    public void UpdateEventTradeComplete()
    {
		DisplayToastMessage(Config.instance.Dic["A22_TXT_017"], 0, ToastPosition.Center);
        this.CloseDealPopup();
        if(MarbleInventorySlotList.Count > 0)
        {
            this.OpenMarblePopup();
        }
    }
    #endregion

    #region Craete and destory HUD
    /// <summary>
    /// Each HUD is named with its account hero id, so UpdatePlayerHUD can find it with Find. Only
    /// the local player's HUD gets the click handler; the others hide the auto-battle button.
    /// </summary>
    public Transform CreateHUD(int nAccountHeroId)
    {
        var trnf = Instantiate(m_trnfHUDPref, new Vector3(0, 0, 0), Quaternion.identity) as Transform;

        trnf.name = nAccountHeroId.ToString();
        trnf.SetParent(m_trnfPanelHUD);

        trnf.localEulerAngles = new Vector3(0, 0, 0);
        trnf.localPosition = new Vector3(0, 0, 0);
        trnf.localScale = new Vector3(1, 1, 1);

        if (nAccountHeroId == InGameController.Inst.PlayerId)
        {
            trnf.GetComponent<HUDControl>().OnClickedHud += this.OpenGameSettingPopup;
        }
        else
        {
            trnf.Find("AutoBattle/HUDButton").gameObject.SetActive(false);
        }

        return trnf;
    }

    /// <summary>
    /// Destroy is deferred to the end of the frame, so childCount does not change while this loop
    /// runs.
    /// </summary>
    public void ClearHUDs()
    {
        for (int i = 0; i < m_trnfPanelHUD.childCount; ++i )
        {
            Destroy(m_trnfPanelHUD.GetChild(i).gameObject);
        }
    }
    #endregion

    //The HUD without mouse click or player attack doesn't change for hero or monster.
    //We have to update fame info and/or tradition info whenever we call OpenFameRankingEvent() and OpenFameTitleEvent () method
    public void UpdatePlayerHUD()
    {
        // Finds the local player's HUD by the name CreateHUD gave it; if no HUD has been created
        // there is nothing to update.
        Character playerComp = Config.instance.SelectedPlayCharacter;
        Transform hudTrnf = m_trnfPanelHUD.Find(playerComp.CharacterAccountId.ToString());

        if(hudTrnf != null)
        {
            HUDControl hudComp = hudTrnf.GetComponent<HUDControl>();
            hudComp.SetHUD(playerComp.ColoredName,
                    playerComp.FameId,
                    playerComp.FameTitle,
                    playerComp.Tradition,
                    playerComp.Guild == null ? string.Empty : playerComp.Guild.Name,
                    playerComp.AchieveId,
                    playerComp.AchieveTitle,
                    playerComp.IsGM,
                    playerComp.CharacterAccountId == playerComp.ArenaWinnerId,
                    playerComp.FullMoonBuffId);
        }
    }

    #region Display HUD Text
    public Transform CreateNPCHUD()
    {
        var trnf = Instantiate(m_trnfNPCHUDPref, new Vector3(0, 0, 0), Quaternion.identity) as Transform;

        trnf.SetParent(m_trnfPanelHUD);

        trnf.localEulerAngles = new Vector3(0, 0, 0);
        trnf.localPosition = new Vector3(0, 0, 0);
        trnf.localScale = new Vector3(1, 1, 1);

        return trnf;
    }

    // Summary:
    //     queues HUD texts and displays them one at a time from a single coroutine
	public void PlayerDisplayHUDText(Vector3 position, string sType, string sText = "")
	{
        // The first call clears the queue and starts the one consumer coroutine. Nothing here
        // resets m_coroutineDisplayHUD, so later calls only enqueue.
        if(m_coroutineDisplayHUD == null)
        {
            m_queueHUD.Clear();
            m_coroutineDisplayHUD = DisplayHUDCoroutine();
            StartCoroutine(m_coroutineDisplayHUD);
        }
        m_queueHUD.Enqueue(new HUDText(position, sType, sText));
    }

    /// <summary>
    /// Waits until the queue holds a text, shows it, then pauses 0.05 seconds. This allows at most
    /// about twenty texts a second, and a burst is spread out in queue order.
    /// </summary>
    private IEnumerator DisplayHUDCoroutine()
    {
        HUDText hudText;

        while (true)
        {
            yield return new WaitUntil(() => { return m_queueHUD.Count > 0; });
            hudText = m_queueHUD.Dequeue();
            DisplayHUDText(hudText.position, hudText.Type, hudText.Text);
            yield return new WaitForSeconds(0.05f);
        }
    }

	/// <summary>
	/// Raises the point 2.3 units, or 2.8 for BLOCK. It converts the point to screen space and then
	/// to a 0 to 1 fraction of the screen. Returns null when there is no main camera or no text
	/// object.
	/// </summary>
	public Transform DisplayHUDText(Vector3 position, string sType, string sText = "")
    {
        if (sType == "BLOCK")
            position.y += 0.5f;

        position.y += 2.3f;

        if (Camera.main == null)
            return null;

        var viewportX = Camera.main.WorldToScreenPoint(position).x / Screen.width;
        var viewportY = Camera.main.WorldToScreenPoint(position).y / Screen.height;

        Transform trnf = null;
        switch (sType)
        {
            case "EVASION":
                // EVASION and BLOCK replace the caller's text with dictionary text; the other
                // types show sText as given.
                sText = Config.instance.Dic["A02_TXT_017"];
                trnf = CreateHUDText(sText, new Color32(255, 252, 5, 255), new Color32(255, 174, 0, 255),
                    new Color32(88, 15, 13, 255), sType);
                break;
            case "BLOCK":
                sText = Config.instance.Dic["A02_TXT_018"];
                trnf = CreateHUDText(sText, new Color32(169, 241, 238, 255), new Color32(15, 213, 255, 255),
                    new Color32(44, 40, 37, 255), sType);
                break;
            case "CRITICAL":
                trnf = CreateHUDText(sText, new Color32(169, 241, 238, 255), new Color32(15, 213, 255, 255),
                    new Color32(44, 40, 37, 255), sType);
                break;
            case "ATTACKED":
                trnf = CreateHUDText(sText, new Color32(255, 176, 5, 255), new Color32(255, 0, 0, 255),
                    new Color32(44, 40, 37, 255), sType);
                break;
            default:
                trnf = CreateHUDText(sText, new Color32(255, 255, 255, 255), new Color32(255, 255, 255, 255),
                    new Color32(44, 40, 37, 255), sType);
                break;
        }

        if (trnf == null)
            return null;

        // The screen fraction is scaled to a 1920 by 1080 layout. Example: a point at (640, 360)
        // on a 1280 by 720 screen gives 0.5 and 0.5, so it lands at (960, 540).
        trnf.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(1920f * viewportX, 1080f * viewportY, 0f);

        return trnf;
	}


    /// <summary>
    /// Takes a text object from the pool: a critical one, an evasion one, or the attack one for
    /// every other type, BLOCK and ATTACKED included. It reparents the object under the HUD panel,
    /// resets its transform and applies the gradient, outline colour and text.
    /// </summary>
    private Transform CreateHUDText(string sText, Color32 startColor, Color32 endColor, Color32 effectColor, string sType = "")
	{
        Transform prefeb = null;

        if (m_gameUIObjectPool == null)
            return null;

        switch (sType)
        {
            case "CRITICAL":
                prefeb = m_gameUIObjectPool.PopObject("gui_game:CriticalText", 1f).transform;
                break;

            case "EVASION":
                prefeb = m_gameUIObjectPool.PopObject("gui_game:EvasionText", 1f).transform;
                break;

            default:
                prefeb = m_gameUIObjectPool.PopObject("gui_game:AttackText", 1f).transform;
                break;
        }

        if (prefeb == null)
            return null;

        prefeb.SetParent(m_trnfPanelHUD);
        prefeb.localEulerAngles = new Vector3(0, 0, 0);
        prefeb.localPosition = new Vector3(0, 0, 0);
        prefeb.localScale = new Vector3(1, 1, 1);

        // Some prefabs nest DamageText under TweenObject and others hold it directly, so both
        // paths are tried.
        var trnfDamageText = prefeb.Find("TweenObject/DamageText");
        if (trnfDamageText == null)
            trnfDamageText = prefeb.Find("DamageText");

        Gradient gradientComp = trnfDamageText.GetComponent<Gradient>();
        gradientComp.StartColor = startColor;
        gradientComp.EndColor = endColor;

        Outline outlineComp = trnfDamageText.GetComponent<Outline>();
        outlineComp.effectColor = effectColor;

        Text textComp = trnfDamageText.GetComponent<Text>();
        textComp.text = sText;

        return prefeb;
    }
    #endregion

    /// <summary>
    /// Shows only the child named Talk plus the id, such as Talk3 for id 3, and hides every other
    /// child. If no child matches, all are hidden.
    /// </summary>
    public void SetActionButton(int nId)
    {
        Transform trnfButtonContent = m_trnfPanelMenuRightBottom1.Find("ButtonAction");

        for (int i = 0; i < trnfButtonContent.childCount; ++i)
        {
            if (trnfButtonContent.GetChild(i).name == "Talk" + nId.ToString())
            {
                trnfButtonContent.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                trnfButtonContent.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Switching the toggle on shows the grid, hides the toggle's image and closes the target
    /// player panel; switching it off reverses the first two.
    /// </summary>
    public void OnValueChangedRightButtom1Menu()
    {
        Toggle toggleComp = m_trnfPanelMenuRightBottom1.Find("Toggle").GetComponent<Toggle>();

        if (toggleComp.isOn)
        {
            toggleComp.transform.Find("Background/Image").gameObject.SetActive(false);
            m_trnfPanelMenuRightBottom1.Find("Grid").gameObject.SetActive(true);
            CloseTargetPlayerInfo();
        }
        else
        {
            toggleComp.transform.Find("Background/Image").gameObject.SetActive(true);
            m_trnfPanelMenuRightBottom1.Find("Grid").gameObject.SetActive(false);
        }
    }

	public void OpenStartAdventurePopup()
	{
        // The flag is checked as well as the transform because CloseStartAdventurePopup clears the
        // transform but leaves m_opendStartAdventure set.
        if (m_trnfStartAdventure != null || m_opendStartAdventure)
            return;

        // UICamera1 stays off while this popup is open; CloseStartAdventurePopup turns it back on.
        UICamera1.enabled = false;

        m_opendStartAdventure = true;

	    m_trnfStartAdventure = Config.instance.LoadBundleAsset<GameObject>("gui_game", "PopupStartAdventure").transform;
		m_trnfStartAdventure = Instantiate<Transform>(m_trnfStartAdventure);
		m_trnfStartAdventure.SetParent(GameObject.Find("Canvas2").transform);
		// As the first sibling under Canvas2, the popup is drawn behind that canvas's other
		// children.
		m_trnfStartAdventure.SetAsFirstSibling();
		m_trnfStartAdventure.position = Vector3.zero;
		m_trnfStartAdventure.localScale = Vector3.one;
		m_trnfStartAdventure.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;

		// The background is loaded from the bundle for the current language.
		m_trnfStartAdventure.Find("Background").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("res_" + Config.instance.Language, "img_start_01");
        print("Start Adventure Transform : " + m_trnfStartAdventure);
        if(m_trnfStartAdventure != null)
        {
            print("Position : " + m_trnfStartAdventure.GetComponent<RectTransform>().anchoredPosition);
        }
		m_trnfStartAdventure.Find("Background/Text1").GetComponent<Text>().text = Config.instance.Dic["A02_TXT_085"];
		m_trnfStartAdventure.Find("Background/Text2").GetComponent<Text>().text = Config.instance.Dic["A02_TXT_086"];

		var button = m_trnfStartAdventure.Find("Background/Button").GetComponent<Button>();
		button.transform.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A02_BTN_054"];
		// Old listeners are removed first so that one click cannot close the popup twice.
		button.onClick.RemoveAllListeners();
		button.onClick.AddListener(CloseStartAdventurePopup);
	}

	/// <summary>
	/// Sends the tracking event, then deactivates, detaches and destroys the popup before unloading
	/// unused assets. The NPC talk popup opens afterwards only when AutoQuestBaseSetting is on.
	/// </summary>
	public void CloseStartAdventurePopup()
	{
		Config.instance.SendTrackEvent("Start_Adventure", null);

		m_trnfStartAdventure.gameObject.SetActive(false);

        m_trnfStartAdventure.SetParent(null);
        Destroy(m_trnfStartAdventure.gameObject);
        m_trnfStartAdventure = null;

        UnloadUnusedAssets();
        UICamera1.enabled = true;

        if (Config.instance.GameConfig.AutoQuestBaseSetting)
        {
            OpenNpcTalkPopup();
        }
	}

    /// <summary>
    /// Waits one frame, then turns UICamera1 back on and opens the continuation popup and then the
    /// package popup.
    /// </summary>
    private IEnumerator StartOpenContinuationPopup()
    {
        yield return null;

        UICamera1.enabled = true;

        OpenContinuationPopup();
        OpenPackagePopup();
    }
}
