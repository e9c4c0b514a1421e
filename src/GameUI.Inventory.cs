/*
 * Handles the selected character's inventory actions on the client: using belt items, selling,
 * splitting, identifying gear, extending inventory and warehouse slots, arranging, and jumping to
 * resource menus. The On handlers read Config.instance.SelectedPlayCharacter, check counts, caps,
 * free space or menu activation, and then either show a toast or send a request through
 * _controller. The Update methods redraw whichever popups are open, mostly after a null test on
 * each popup controller, along with HUD parts such as HP, FP and battle power. Two fields carry
 * state from a request to its follow-up: m_nDv records which popup started an extend or arrange,
 * and m_nTempSlotNo holds a slot across a confirm dialog.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public partial class GameUI : MonoBehaviour
{

    // *********** 허리띠 아이템 처리 ***********//
    private void OnUseHeroItem(int nSlotNo, int nCnt)
    {
        Debug.Log("OnUseHeroItem:"+nSlotNo+":"+nCnt);

        // The slot is looked up by slot number in the live inventory list. An unknown slot, or a
        // request for more items than the stack holds, ends the call without any message.
        InventorySlot tItemData = Config.instance.SelectedPlayCharacter.InventoryList.Find(a => a.SlotNo == nSlotNo);
        if (tItemData == null)
        {
            return;
        }
        if (tItemData.Count < nCnt)
        {
            return;
        }

        // The slot item is read as a HeroItem, and its Item.ItemType picks the branch below. Type
        // numbers with no case do nothing.
        HeroItem tHeroItem = tItemData.SlotItem as HeroItem;

        int nAvailable = 0;
        // This is true only when the request uses the whole stack. The unique gear ticket branch
        // uses it to count this slot as freed.
        bool isLastOne = tItemData.Count == nCnt;

        switch (tHeroItem.Item.ItemType)
        {
            case 1: //Hp물약
                // The manual HP potion's cool time is the seconds left, counted down to -1 once it
                // has passed. The request count is ignored, and only the slot is sent.
                if (_controller.HpPotionTimer < 0)
                {
                    _controller.SendUseHPPotion(nSlotNo);
                }
                else
                {
                    DisplayToastMessage(Config.instance.Dic["A03_TXT_270"]); //최근에 사용한 HP물약 때문에 함께 사용을 할 수 없습니다. 잠시 후 마우스 우클릭이나 핫키(0)을 사용해주십시오.
                }
                break;
            case 18://마블
                // Marbles are capped by how many may still be used. With 3 available and 5
                // requested, 3 are sent. With 7 available, all 5 are sent. With 0 available, a
                // toast is shown and nothing is sent.
                nAvailable = GetAvailableUsedMarbleCount(tHeroItem.ItemId);
                if (nAvailable >= nCnt)
                {
                    _controller.SendUseMarble(nSlotNo, nCnt);
                }
                else if (nAvailable == 0)
                {
                    //The magic powerbundle is disabled.
                    DisplayToastMessage(Config.instance.Dic["A02_TXT_082"]);
                }
                else
                {
                    _controller.SendUseMarble(nSlotNo, nAvailable);
                }
                break;
            case 20: //골드바
                // This follows the same clamp as marbles, but the cap comes from Config's
                // remaining count for this item type. The request shrinks to what can still be
                // taken, and a toast is shown when nothing can be taken.
                nAvailable = Config.instance.GetItemTypeRemainCount(tHeroItem.Item.ItemType);
                if (nAvailable >= nCnt)
                {
                    _controller.SendUseGoldBar(nSlotNo, nCnt);
                }
                else if (nAvailable == 0)
                {
                    //The resources to acquire ar full.
                    DisplayToastMessage(Config.instance.Dic["A02_TXT_081"]);
                }
                else
                {
                    _controller.SendUseGoldBar(nSlotNo, nAvailable);
                }
                break;
            case 25: //본드가루주머니
                // This type has no cap or local check; the requested count goes straight to the
                // controller.
                _controller.SendUseGoldPocket(nSlotNo,  nCnt);
                break;
            case 26: //재능의인장
                // This is the same remaining-count clamp as the gold bar, keyed by this seal's
                // item type.
                nAvailable = Config.instance.GetItemTypeRemainCount(tHeroItem.Item.ItemType);
                if (nAvailable >= nCnt)
                {
                    _controller.SendUseAchieveSeal(nSlotNo, nCnt);
                }
                else if (nAvailable == 0)
                {
                    //The resources to acquire are full.
                    DisplayToastMessage(Config.instance.Dic["A02_TXT_081"]);
                }
                else
                {
                    _controller.SendUseAchieveSeal(nSlotNo, nAvailable);
                }
                break;
            case 27: //명성의인장
                // This is the same remaining-count clamp, keyed by the fame seal's item type.
                nAvailable = Config.instance.GetItemTypeRemainCount(tHeroItem.Item.ItemType);
                if (nAvailable >= nCnt)
                {
                    _controller.SendUseFameSeal(nSlotNo, nCnt);
                }
                else if (nAvailable == 0)
                {
                    //The resources to acquire are full.
                    DisplayToastMessage(Config.instance.Dic["A02_TXT_081"]);
                }
                else
                {
                    _controller.SendUseFameSeal(nSlotNo, nAvailable);
                }
                break;
            case 28: //마력가루주머니
                _controller.SendUseMagicPowderBundle(nSlotNo, nCnt);
                break;
            case 29: //경험치이용권
                _controller.SendUseExpTicket(nSlotNo, nCnt);
                break;
            case 30: //개인다이아주머니
                _controller.SendUseOwnDiaPocket(nSlotNo, nCnt);
                break;
            case 16: //엘릭서
                _controller.SendUseElixir(nSlotNo, nCnt);
                break;
            case 13://도감
                // The illustrated book opens only once its menu is activated. Otherwise the toast
                // is shown and the method returns, so the character popup stays open.
                if (!IsMenuActivated(MenuActivation.Illustrated))
                {
                    //해당 기능은 "서브퀘스트[일반전투](1470)" 완료 이후 이용 가능합니다.
                    DisplayToastMessage(Config.instance.Dic["A03_TXT_280"]);
                    return;
                }
                // The character popup closes first, so only the illustrated popup is left open.
                OnCloseCharacterPopup();
                OpenIllustedPopup();
                break;
            case 21://잡화상아이템
                // This branch sends nothing to the controller. The item only opens the gacha
                // market, after which the character popup is closed.
                OpenGachaMarketPopup();
                OnCloseCharacterPopup();
                break;
            case 33://fp물약
                _controller.SendUseFPPotion(nSlotNo, nCnt);
                break;
            case 34://Star Essense Bundle
                _controller.SendUseStarEssensePocket(nSlotNo, nCnt);
                break;
            case 35://High Rank Achieve Seal
                _controller.SendUseHighRankAchieveSeal(nSlotNo, nCnt);
                break;
            case 36://High Rank Fame Seal
                _controller.SendUseHighRankFameSeal(nSlotNo, nCnt);
                break;
            case 37://Emperor's Wand
                if (IsMenuActivated(MenuActivation.Defil))
                {
                    OpenGachaMarketPopup();
                    OnCloseCharacterPopup();
                }
                else
                {
                    // The locked message is filled with the main quest id required by the Defil
                    // activation entry from MenuActivationList.
                    DisplayToastMessage(string.Format(Config.instance.Dic["A03_TXT_391"], Config.instance.MenuActivationList.Find(ma => ma.ActivationNo == MenuActivation.Defil).RequiredMainQuestId));
                }
                break;
            case 38://Bead Bundle
                nAvailable = Config.instance.GetItemTypeRemainCount(tHeroItem.Item.ItemType);
                if (nAvailable >= nCnt)
                {
                    _controller.SendUseBeadPocket(nSlotNo, nCnt);
                }
                else if (nAvailable == 0)
                {
                    //The resources to acquire are full.
                    DisplayToastMessage(Config.instance.Dic["A02_TXT_081"]);
                }
                else
                {
                    _controller.SendUseBeadPocket(nSlotNo, nAvailable);
                }
                break;
            case 39://Atone Potion
                nAvailable = Config.instance.GetItemTypeRemainCount(tHeroItem.Item.ItemType);
                if (nAvailable >= nCnt)
                {
                    _controller.SendUseAtonePotion(nSlotNo, nCnt);
                }
                else if (nAvailable == 0)
                {
                    //The resources to acquire are full.
                    DisplayToastMessage(Config.instance.Dic["A02_TXT_081"]);
                }
                else
                {
                    _controller.SendUseAtonePotion(nSlotNo, nAvailable);
                }
                break;
            case 41://Bead Powder
                _controller.SendUseBeadPowder(nSlotNo, nCnt);
                break;
            case 43://Guild Point
                _controller.SendUseGuildPoint(nSlotNo, nCnt);
                break;
            case 40://Eden Heart
                _controller.SendUseHeart(nSlotNo, nCnt);
                break;
            case 46://Unique Gear Ticket
                // The free-space check adds the ticket's Value1 to the used slot count, minus one
                // when this stack is used up. Example: 48 used, Value1 3, last one: 48+3-1=50,
                // which is not over a capacity of 50, so the request is sent. If it is not the
                // last one, 51 is over 50 and a toast is shown. Value1 is counted once, whatever
                // nCnt is.
                if (Config.instance.SelectedPlayCharacter.InventoryList.Count + tHeroItem.Item.Value1 - (isLastOne ? 1 : 0) > Config.instance.SelectedPlayCharacter.InventorySlotCount)
                {
                    //The unique gear cannot be obtained due to insufficient inventory space. Please expand the inventory and try again.
                    DisplayToastMessage(Config.instance.Dic["A03_TXT_390"]);
                    return;
                }
                _controller.SendUseUniqueGearTicket(nSlotNo, nCnt);
                break;
            case 47://Exchange
                _controller.SendUseExchangeTicket(nSlotNo, nCnt);
                break;
            case 48://Bonus Dia Pocket
                _controller.SendUseBonusDiaPocket(nSlotNo, nCnt);
                break;
            case 49://Free Card Pattern Scroll
                // A confirm dialog is shown only when the character already has a pattern that
                // differs from the scroll's Value1. The dialog's callback takes no arguments, so
                // the slot is kept in m_nTempSlotNo. Either way exactly one scroll is used.
                if (Config.instance.SelectedPlayCharacter.PatternId > 0 && Config.instance.SelectedPlayCharacter.PatternId != tHeroItem.Item.Value1)
                {
                    m_nTempSlotNo = nSlotNo;
                    Confirm(Config.instance.Dic["A03_TXT_402"], Config.instance.Dic["A03_BTN_034"], Config.instance.Dic["A03_BTN_035"], SendUsePatternScroll, null);
                }
                else
                {
                    _controller.SendUsePatternScroll(nSlotNo, 1);
                }
                break;
            case 50://Mysterious Costume Ticket
                // The slot is looked up again, and its Value1 is compared with the costume type of
                // every owned costume. If any owned costume has that type, the ticket is refused.
                // Otherwise a single ticket is sent, whatever nCnt is.
                if (Config.instance.SelectedPlayCharacter.HeroCostumeList.Find(a => a.Costume.CostumeType.Type == (Config.instance.SelectedPlayCharacter.InventoryList.Find(b => b.SlotNo == nSlotNo).SlotItem as HeroItem).Item.Value1) != null)
                {
                    //The same type of costume already exists and cannot be collected.
                    DisplayToastMessage(Config.instance.Dic["A03_TXT_405"]);
                    return;
                }
                _controller.SendUseCostumeTicket(nSlotNo, 1);
                break;
            case 57:
                // 일반 FP약 추가(FP전용)
                _controller.SendUseNormalFPPotion(nSlotNo, nCnt);
                break;
            case 58:
                // 일반 별정수 추가(별정전용)
                _controller.SendUseNormalStarEssensePocket(nSlotNo, nCnt);
                break;
        }
    }

    /// <summary>
    /// This is the confirm callback from the pattern scroll branch. It depends on m_nTempSlotNo
    /// having been set there just before the dialog opened.
    /// </summary>
    public void SendUsePatternScroll()
    {
        _controller.SendUsePatternScroll(m_nTempSlotNo, 1);
    }

    /// <summary>
    /// The costume ticket only refreshes the slot in the character popup; the warehouse view is not
    /// touched.
    /// </summary>
    public void UpdateUseCostumeTicket(int nSlotNo)
    {
        if (m_popCharcCtrl != null)
        {
            m_popCharcCtrl.UpdateInventorySlot(nSlotNo);              
        }
    }

    /// <summary>
    /// After the slot, the pattern display is refreshed too, so the new pattern shows in the
    /// character popup.
    /// </summary>
    public void UpdateUsePatternScroll(int nSlotNo)
    {
        if (m_popCharcCtrl != null)
        {
            m_popCharcCtrl.UpdateInventorySlot(nSlotNo);
            m_popCharcCtrl.UpdatePatternScroll();
        }
    }

    /// <summary>
    /// Bonus dia changes currency, so the character popup also redraws resources. The warehouse
    /// popup, if open, refreshes the same slot number.
    /// </summary>
    public void UpdateUseBonusDiaPocket(int nSlotNo)
    {
        if (m_popCharcCtrl != null)
        {
            m_popCharcCtrl.UpdateInventorySlot(nSlotNo);
            m_popCharcCtrl.UpdateResources();
        }
        if (m_popWarehouseCtrl != null)
        {
            m_popWarehouseCtrl.UpdateInventorySlot(nSlotNo);
        }
    }

    /// <summary>
    /// This is the plain refresh used by several items: the used slot is redrawn in whichever of
    /// the character and warehouse popups is open.
    /// </summary>
    public void UpdateUseBeadPowder(int nSlotNo)
    {
        if (m_popCharcCtrl != null)
        {
            m_popCharcCtrl.UpdateInventorySlot(nSlotNo);
        }
        if (m_popWarehouseCtrl != null)
        {
            m_popWarehouseCtrl.UpdateInventorySlot(nSlotNo);
        }
    }

    public void UpdateUseGuildPoint(int nSlotNo)
    {
        if (m_popCharcCtrl != null)
        {
            m_popCharcCtrl.UpdateInventorySlot(nSlotNo);
        }
        if (m_popWarehouseCtrl != null)
        {
            m_popWarehouseCtrl.UpdateInventorySlot(nSlotNo);
        }

    }

    public void UpdateUseHeart(int nSlotNo)
    {
        if (m_popCharcCtrl != null)
        {
            m_popCharcCtrl.UpdateInventorySlot(nSlotNo);
        }
        if (m_popWarehouseCtrl != null)
        {
            m_popWarehouseCtrl.UpdateInventorySlot(nSlotNo);
        }
    }

    public void UpdateUseAtonePotion(int nSlotNo)
    {
        if (m_popCharcCtrl != null)
        {
            m_popCharcCtrl.UpdateInventorySlot(nSlotNo);
        }
        if (m_popWarehouseCtrl != null)
        {
            m_popWarehouseCtrl.UpdateInventorySlot(nSlotNo);
        }
        // The HUD is redrawn even when neither popup is open.
        UpdatePlayerHUD();//AtoneState Icon에서 참조하고있으므로-_-
    }

    public void UpdateUseBeadPocket(int nSlotNo)
    {
        if (m_popCharcCtrl != null)
        {
            m_popCharcCtrl.UpdateInventorySlot(nSlotNo);
        }
        if (m_popWarehouseCtrl != null)
        {
            m_popWarehouseCtrl.UpdateInventorySlot(nSlotNo);
        }
    }

    public void UpdateUseHighRankFameSeal(int nSlotNo)
    {
        if (m_popCharcCtrl != null)
        {
            m_popCharcCtrl.UpdateInventorySlot(nSlotNo);
        }
        if (m_popWarehouseCtrl != null)
        {
            m_popWarehouseCtrl.UpdateInventorySlot(nSlotNo);
        }
    }

    public void UpdateUseHighRankAchieveSeal(int nSlotNo)
    {
        if (m_popCharcCtrl != null)
        {
            m_popCharcCtrl.UpdateInventorySlot(nSlotNo);
        }
        if (m_popWarehouseCtrl != null)
        {
            m_popWarehouseCtrl.UpdateInventorySlot(nSlotNo);
        }
    }

    public void UpdateUseStarEssensePocket(int nSlotNo)
    {
        if (m_popCharcCtrl != null)
        {
            m_popCharcCtrl.UpdateInventorySlot(nSlotNo);
        }
        if (m_popWarehouseCtrl != null)
        {
            m_popWarehouseCtrl.UpdateInventorySlot(nSlotNo);
        }
    }

    public void UpdateUseFPPotion(int nSlotNo)
    {
        // The FP display is updated before, and apart from, any popup, so it changes even when no
        // inventory view is open.
        SetFP();
        if (m_popCharcCtrl != null)
        {
            m_popCharcCtrl.UpdateInventorySlot(nSlotNo);
        }
        if (m_popWarehouseCtrl != null)
        {
            m_popWarehouseCtrl.UpdateInventorySlot(nSlotNo);
        }
    }

    public void UpdateUseHPPotion(int nSlotNo)
    {
        // HP is redrawn first. Then the slot views, and last the quick-slot potion entry from the
        // automatic and manual potion ids.
        SetHP();

        if (m_popCharcCtrl != null)
        {
            m_popCharcCtrl.UpdateInventorySlot(nSlotNo);
        }
        if (m_popWarehouseCtrl != null)
        {
            m_popWarehouseCtrl.UpdateInventorySlot(nSlotNo);
        }


        //퀵슬롯바 업뎃 - 퀵슬롯에 HP물약이 등록되어있다면 수량만 업뎃한다, 없다면 장착中인 HP물약으로 업뎃한다
        SetHpPotionSlot(Config.instance.SelectedPlayCharacter.AutomaticHpPotionId, Config.instance.SelectedPlayCharacter.ManualHpPotionId);
    }

    public void UpdateUseMarble(int nSlotNo)
    {
        // Set buffs are recomputed first, with DisplayToastMessage passed as the message callback.
        // The battle power and HP calls that follow then read the state after this update.
        Config.instance.SelectedPlayCharacter.UpdateSetBuff(DisplayToastMessage, false);
        DisplayBattlePower();
        SetBattlePower();
        SetHP();
        if (m_popCharcCtrl != null)
        {
            m_popCharcCtrl.UpdateInventorySlot(nSlotNo);
            m_popCharcCtrl.Display1BattlePoint();
            m_popCharcCtrl.UpdateCurrentDiaplay();
        }
        if (m_popWarehouseCtrl != null)
        {
            m_popWarehouseCtrl.UpdateInventorySlot(nSlotNo);
        }
    }

    public void UpdateUseGoldBar(int nSlotNo)
    {
        if (m_popCharcCtrl != null)
        {
            m_popCharcCtrl.UpdateInventorySlot(nSlotNo);
            m_popCharcCtrl.UpdateResources();
        }
        if (m_popWarehouseCtrl != null)
        {
            m_popWarehouseCtrl.UpdateInventorySlot(nSlotNo);
        }
    }

    public void UpdateUseGoldPocket(int nSlotNo)
    {
        if (m_popCharcCtrl != null)
        {
            m_popCharcCtrl.UpdateInventorySlot(nSlotNo);
            m_popCharcCtrl.UpdateResources();
        }
        if (m_popWarehouseCtrl != null)
        {
            m_popWarehouseCtrl.UpdateInventorySlot(nSlotNo);
        }
    }

    /// <summary>
    /// Unlike the fame seal, only the character popup is refreshed here; an open warehouse popup
    /// keeps its old slot view.
    /// </summary>
    public void UpdateUseAchieveSeal(int nSlotNo)
    {
        if (m_popCharcCtrl != null)
        {
            m_popCharcCtrl.UpdateInventorySlot(nSlotNo);
        }
    }

    public void UpdateUseFameSeal(int nSlotNo)
    {
        if (m_popCharcCtrl != null)
        {
            m_popCharcCtrl.UpdateInventorySlot(nSlotNo);
        }
        if (m_popWarehouseCtrl != null)
        {
            m_popWarehouseCtrl.UpdateInventorySlot(nSlotNo);
        }
    }

    public void UpdateUseMagicPowderBundle(int nSlotNo)
    {
        if (m_popCharcCtrl != null)
        {
            m_popCharcCtrl.UpdateInventorySlot(nSlotNo);
        }
        if (m_popWarehouseCtrl != null)
        {
            m_popWarehouseCtrl.UpdateInventorySlot(nSlotNo);
        }
    }

    public void UpdateUseExpTicket(int nSlotNo)
    {
        if (m_popCharcCtrl != null)
        {
            m_popCharcCtrl.UpdateInventorySlot(nSlotNo);
        }
        if (m_popWarehouseCtrl != null)
        {
            m_popWarehouseCtrl.UpdateInventorySlot(nSlotNo);
        }
    }

    public void UpdateUseOwnDiaPocket(int nSlotNo)
    {
        if (m_popCharcCtrl != null)
        {
            m_popCharcCtrl.UpdateInventorySlot(nSlotNo);
            m_popCharcCtrl.UpdateResources();
        }
        if (m_popWarehouseCtrl != null)
        {
            m_popWarehouseCtrl.UpdateInventorySlot(nSlotNo);
        }
    }

    public void UpdateUseElixir(int nSlotNo)
    {
        // Buffs and hero skills are refreshed even with no popup open. HP and FP are redrawn only
        // inside the character popup branch, between the battle point and current-display
        // refreshes.
        UpdateBuffs();
        UpdateHeroSkills();

        if (m_popCharcCtrl != null)
        {
            m_popCharcCtrl.UpdateInventorySlot(nSlotNo);
            m_popCharcCtrl.Display1BattlePoint();

            SetHP();
            SetFP();

            m_popCharcCtrl.UpdateCurrentDiaplay();
        }

        if (m_popWarehouseCtrl != null)
        {
            m_popWarehouseCtrl.UpdateInventorySlot(nSlotNo);
        }

    }

    /// <summary>
    /// Only the character popup is refreshed; the warehouse popup is not.
    /// </summary>
    public void UpdateUseUniqueGearTicket(int nSlotNo)
    {
        if (m_popCharcCtrl != null)
        {
            m_popCharcCtrl.UpdateInventorySlot(nSlotNo);            
        }       
    }

    //사용후
    public void UpdateUseExchangeTicket(int nSlotNo)
    {
        if (m_popCharcCtrl != null)
        {
            m_popCharcCtrl.UpdateInventorySlot(nSlotNo);
        }
        // The two checks are independent, so the marble and gear popups can both open after one
        // exchange. MarbleInventorySlotList belongs to this class, while the gear list is read
        // from _controller.
        if (MarbleInventorySlotList.Count > 0)
        {
            //마블 인벤토리 슬롯 오픈
            OpenMarblePopup();
        }
        if (_controller.GearInventorySlotList.Count > 0)
        {
            //기어 인벤토리 슬롯 오픈
            OpenGearPopup();
        }
    }

    public void OnAcquireMarble()
    {
        Debug.Log("OnAcquireOrb");

        // The refinery shortcut requires the Marble menu activation. When it is locked, the toast
        // shows the required main quest id and nothing opens.
        MenuActivation tRefinery = Config.instance.MenuActivationList.Find(a => a.ActivationNo == MenuActivation.Marble);
        if (tRefinery == null || !tRefinery.IsMenuActivated)
        {
            //{0}차 승급 퀘스트 ‘특급 사냥꾼’까지 완료시 오픈됩니다.
            DisplayToastMessage(string.Format(Config.instance.Dic["A05_TXT_201"], tRefinery.RequiredMainQuestId));
            return;
        }

        OnCloseCharacterPopup();
        OpenRefineryPopup();
        // This runs after OpenRefineryPopup, on the refinery controller, to jump straight to its
        // marble view.
        m_popRefineryCtrl.ShortCutMarble();
    }

    public void OnIdentifyGear(int nSlotNo)
    {
        // This forwards without checks; UpdateIdentifyGear redraws the slot in the character
        // popup.
        _controller.SendIdentifyGear(nSlotNo);
    }

    public void UpdateIdentifyGear(int nSlotNo)
    {
        if (m_popCharcCtrl != null)
        {
            m_popCharcCtrl.UpdateInventorySlot(nSlotNo);
        }
    }

    // *********** 인벤 아이템 삭제 ***********
    private void OnSellHeroItem(int nSlotNo, int nCnt)
    {
        Debug.Log("OnSellHeroItem:"+nSlotNo+":"+nCnt);
        // No count or slot check is made here before the sell request is sent.
        _controller.SendSellInventoryItem(nSlotNo, nCnt);
    }

    public void UpdateSellInventoryItem(int nSlotNo)
    {
        // Unlike most refreshes here, the character popup is used without a null test, and its
        // resources are redrawn because selling changes currency.
        UpdateCharacterButton();

        m_popCharcCtrl.UpdateInventorySlot(nSlotNo);     
        m_popCharcCtrl.UpdateResources();
    }

    private void OnSplitHeroItem(int nSlotNo, int nCnt)
    {
        Debug.Log("OnSplitHeroItem:"+nSlotNo+":"+nCnt);

        InventorySlot tSlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(a => a.SlotNo == nSlotNo);

        // A split is sent only from a stack of two or more, and only when the split amount leaves
        // at least one behind. With a count of 5, a request for 5 does nothing and a request for 2
        // is sent.
        if (tSlot.Count > 1 && nCnt < tSlot.Count)
        {
            _controller.SendDivideInventoryItem(nSlotNo, nCnt);
        }
    }

    public void UpdateDivideInventoryItem(int nOldSlot, int nNewSlot)
    {
        // Both the source slot and the newly filled slot are redrawn.
        m_popCharcCtrl.UpdateInventorySlot(nOldSlot);
        m_popCharcCtrl.UpdateInventorySlot(nNewSlot);

        //마블 도착
        if (MarbleInventorySlotList.Count > 0)
        {
            //마블 인벤토리 슬롯 오픈
            OpenMarblePopup();       
        }

    }

    private void OnExtendSlots(int nDv, int nSlotNo)
    {
        Debug.Log("OnExtendSlots:" + nSlotNo);

        // The origin is kept for UpdateExtendInventorySlot: 0 is character, 1 is warehouse, 2 is
        // gacha shop and 3 is deal.
        m_nDv = nDv;

        // Elapsed time is the stored duration plus seconds since the RealtimeSinceStartup
        // snapshot, cut to whole seconds. UpdateExtendInventorySlot resets that snapshot, so the
        // session part restarts after every extension.
        int nTime = (int)(Config.instance.SelectedPlayCharacter.InventoryExtendLoginDuration + (Time.realtimeSinceStartup - Config.instance.SelectedPlayCharacter.RealtimeSinceStartup));//서버부팅후경과시간 + 현세션서버접속후경과시간
        int nRequiredTime = 0;
        int nDia = 0;
        int nUnOwnDia = 0;
        float nRequiredUnOwnDiaPer5Sec = 0;

        //기존슬롯의 요구사항
        InventorySlotExtendRecipe now = Config.instance.InventorySlotExtendRecipeList.Find(a => a.SlotNo == Config.instance.SelectedPlayCharacter.InventorySlotCount);

        // At 50 slots the recipe's own time and dia are the step cost. Above 50, the cost is the
        // difference from the recipe one slot lower. Example: now 7200 s and 120 dia, prev 3600 s
        // and 60 dia, giving a step of 3600 s and 60 dia.
        if (Config.instance.SelectedPlayCharacter.InventorySlotCount == 50)
        {
            nRequiredTime = now.RequiredTime;
            nUnOwnDia = now.UnOwnDia;
        }
        else
        {
            //이전단계 슬롯의 요구사항
            InventorySlotExtendRecipe prev = Config.instance.InventorySlotExtendRecipeList.Find(a => a.SlotNo == Config.instance.SelectedPlayCharacter.InventorySlotCount - 1);
            nRequiredTime = now.RequiredTime - prev.RequiredTime;
            nUnOwnDia = now.UnOwnDia - prev.UnOwnDia ;
        }

        //5초당다이아몬드갯수; 60초/100다이아 = 5초/X, X =5초/60초*100다이아
        nRequiredUnOwnDiaPer5Sec = nRequiredTime * 1.0f / nUnOwnDia * 5;
        // With 1000 s elapsed, 2600 s remain. 2600/300 is 8.67, which rounds up to 9 blocks, so 45
        // dia. If the time has fully passed, the cost is 0.
        int nRemainTime = nRequiredTime - nTime;
        if (nRemainTime > 0)
        {
            nDia = (int)Mathf.Ceil(nRemainTime * 1.0f / nRequiredUnOwnDiaPer5Sec) * 5;
        }
        else
        {
            nDia = 0;
        }

        // When the target slot is past the current count, the cumulative dia difference between
        // the target recipe and the current one is added. Example: 300 minus 120 adds 180. The
        // time discount only covers the first step.
        if (nSlotNo - Config.instance.SelectedPlayCharacter.InventorySlotCount >= 1)
        {
            InventorySlotExtendRecipe selected = Config.instance.InventorySlotExtendRecipeList.Find(a => a.SlotNo == nSlotNo);
            nDia += selected.UnOwnDia - now.UnOwnDia;
        }

        // When dia falls short, the get-way popup opens with a close callback for the first open
        // popup: character, then deal, then warehouse. It returns without sending either way.
        if (nDia > Config.instance.SelectedPlayCharacter.Dia)
        {
            if (m_popCharcCtrl != null)
            {
                OpenGetWayPopup(ShortageItem.Dia, CloseCharacterPopup);
            }
            else if (m_popDealCtrl != null)
            {
                OpenGetWayPopup(ShortageItem.Dia, ClosePlayerTrading);
            }
            else if (m_popWarehouseCtrl != null)
            {
                OpenGetWayPopup(ShortageItem.Dia, CloseWarehousePopup);
            }

            return;
        }       

        _controller.SendExtendInventorySlot(nSlotNo);
    }

    public void UpdateExtendInventorySlot()
    {
        // The session snapshot is reset so that the next cost calculation measures time from this
        // extension.
        Config.instance.SelectedPlayCharacter.RealtimeSinceStartup = Time.realtimeSinceStartup;

        // Routing uses the 0 to 3 codes set by OnExtendSlots. The chosen controller is used
        // without a null test.
        if (m_nDv == 0)
        {
            m_popCharcCtrl.UpdateExtendInventorySlot();
        }
        else if (m_nDv == 1)
        {
            m_popWarehouseCtrl.UpdateExtendWarehouseInvenSlot();
        }
        else if (m_nDv == 2)
        {
            m_popGachaShopCtrl.UpdateExtendInventorySlot();
        }
        else if (m_nDv == 3)
        {
            m_popDealCtrl.UpdateExtendInvenSlot();
        }
    }

    private void OnExtendWarehouseSlots(int nSlotNo)
    {
        // This mirrors OnExtendSlots for the warehouse, with its own duration and snapshot. The
        // base is 60 slots, no multi-slot surcharge is added, and a shortfall always closes the
        // warehouse popup.
        Debug.Log("OnExtendWarehouseSlot"+nSlotNo);

        int nLoginTime = (int)(Config.instance.SelectedPlayCharacter.WarehouseExtendLoginDuration + (Time.realtimeSinceStartup - Config.instance.SelectedPlayCharacter.WarehouseRealtimeSinceStartup));//서버부팅후경과시간 + 현세션서버접속후경과시간
        
        int nRequiredTime = 0;//이번슬롯열때필요시간
        int nDia = 0;//시간이모자란만큼 다이아
        float nRequiredUnWherDiaPer5Sec = 0;
        int nUnWherDia = 0;//개인환전가능다이아 
        int nRemainTime = 0;//남은시간

        //기존슬롯의 요구사항
        WarehouseSlotExtendRecipe now = Config.instance.WarehouseSlotExtendRecipeList.Find(a => a.SlotNo == Config.instance.SelectedPlayCharacter.WarehouseSlotCount);

        // At the 60-slot base, the recipe's own values are the step cost; otherwise it is the
        // difference from the previous slot's recipe, as for the inventory.
        if (Config.instance.SelectedPlayCharacter.WarehouseSlotCount == 60)
        {
            nRequiredTime = now.RequiredTime;
            nUnWherDia = now.UnOwnDia;
        }
        else
        {
            //이전단계 슬롯의 요구사항
            WarehouseSlotExtendRecipe prev = Config.instance.WarehouseSlotExtendRecipeList.Find(a => a.SlotNo == Config.instance.SelectedPlayCharacter.WarehouseSlotCount - 1);
            nRequiredTime = now.RequiredTime - prev.RequiredTime;
            nUnWherDia = now.UnOwnDia - prev.UnOwnDia;
        }

        //5초당다이아몬드갯수; 60초/100다이아 = 5초/X, X =5초/60초*100다이아
        nRequiredUnWherDiaPer5Sec = nRequiredTime * 1.0f / nUnWherDia * 5;
        nRemainTime = nRequiredTime - nLoginTime;

        if (nRemainTime > 0)
        {
            nDia = (int)Mathf.Ceil(nRemainTime * 1.0f / nRequiredUnWherDiaPer5Sec) * 5;
        }
        else
        {
            nDia = 0;
        }

        // 다이아 부족
        if (nDia > Config.instance.SelectedPlayCharacter.Dia)
        {
            OpenGetWayPopup(ShortageItem.Dia, CloseWarehousePopup);
            return;
        }

        _controller.SendExtendWarehouseSlot(nSlotNo);
    }


    public void UpdateExtendWarehouseSlot()
    {
        // This resets the warehouse snapshot so the next warehouse cost counts from now.
        Config.instance.SelectedPlayCharacter.WarehouseRealtimeSinceStartup = Time.realtimeSinceStartup;
        
        m_popWarehouseCtrl.UpdateExtendWarehouseSlot();
    }

    private void OnArrangeInventory(int nDv)
    {
        // m_nDv is shared with extend, but arrange uses other codes (1 character, 2 warehouse, 3
        // exchange shop, 4 deal, 5 gacha shop), read by UpdateInventorySlotAll. The last call to
        // set it wins.
        m_nDv = nDv;
        _controller.SendArrangeInventory();
    }

    public void RefreshInventory(List<int> changedSlotNoList)
    {
        if (m_popCharcCtrl != null)
        {
            // Only the character popup gets the changed-slot list; other popups are not refreshed
            // here.
            m_popCharcCtrl.RefreshInventory(changedSlotNoList);
        }
    }

    public void UpdateInventorySlotAll()
    {
        // Each code refreshes only its own popup if it is open. Values outside 1 to 5 refresh
        // nothing.
        switch (m_nDv)
        {
            case 1:
                if (m_popCharcCtrl != null)
                {
                    m_popCharcCtrl.UpdateInventorySlotAll();
                }
                break;
            case 2:
                if (m_popWarehouseCtrl != null)
                {
                    m_popWarehouseCtrl.UpdateInventorySlotAll();
                }
                break;
            case 3:
                if (m_popExchangeShopCtrl != null)
                {
                    m_popExchangeShopCtrl.UpdateInventorySlotAll();
                }
                break;
            case 4:
                if (m_popDealCtrl != null)
                {
                    m_popDealCtrl.UpdateInventorySlotAll();
                }
                break;
            case 5:
                if (m_popGachaShopCtrl != null)
                {
                    m_popGachaShopCtrl.UpdateInventorySlotAll();
                }
                break;
        }


    }

    /// <summary>
    /// This is a thin alias kept as a public entry point to the daily exchange market.
    /// </summary>
    public void OpenExchangePopup()
    {
        OpenDailyExchangeMarketPopup();
    }

    public void OpenSelectionPopup()
    {
        OpenGachaMarketPopup();
    }

    private int GetRemoteWarehouseEnabledVIPLevel()
    {
        // VIP levels 1 to Count-1 are scanned in ascending order, and the first with
        // RemoteWarehouseEnabled is returned, or -1 if none has it. Level 0 is never checked. With
        // a list of 10 entries, levels 1 to 9 are tried.
        for (int i = 1; i < Config.instance.VIPLevelList.Count; ++i)
        {
            if (Config.instance.VIPLevelList.Find(vip => vip.VipLevel == i).RemoteWarehouseEnabled)
            {
                return i;
            }
        }

        return -1;
    }

    private void OnGoResource(int nId)
    {
        MenuActivation tMenuActivation = null;

        // Each id closes the character popup and opens a target menu, but some ids first check a
        // VIP level or a menu activation and only show a toast when that check fails.
        switch (nId)
        {
            case 1://원거리 창고
                int remoteWarehouseEnabledVipLevel = GetRemoteWarehouseEnabledVIPLevel();
                // Example: remote warehouse enabled from level 3 with the character at VIP 2 gives
                // a toast naming 3. At VIP 3 or above, the variety market opens on tab 2. A result
                // of -1 never blocks.
                if (remoteWarehouseEnabledVipLevel > Config.instance.SelectedPlayCharacter.VIPLevel)
                {
                    DisplayToastMessage(string.Format(Config.instance.Dic["A23_TXT_068"], remoteWarehouseEnabledVipLevel));
                    break;
                }

                OnCloseCharacterPopup();
                OpenVarietyMarketPopup(2);
                break;
            case 2://선택상자
                OnCloseCharacterPopup();
                OpenGachaMarketPopup();
                break;
            case 3://보자기
                OnCloseCharacterPopup();
                OpenLuxuryMarketPopup(2);
                break;
            case 4://거래소
                // The exchange, costume, dragon and pet entries share one pattern: look up the
                // activation, show the required main quest id when it is locked, otherwise close
                // the character popup and open the target.
                tMenuActivation = Config.instance.MenuActivationList.Find(a => a.ActivationNo == MenuActivation.DailyExchange);
                if (tMenuActivation == null || !tMenuActivation.IsMenuActivated)
                {
                    //{0}차 승급 퀘스트 ‘명장’까지 완료시 오픈됩니다.
                    DisplayToastMessage(string.Format(Config.instance.Dic["A03_TXT_388"], tMenuActivation.RequiredMainQuestId));
                    break;
                }
                OnCloseCharacterPopup();
                OpenDailyExchangeShopPopup(1);
                break;
            case 5://업적
                OnCloseCharacterPopup();
                OpenAchievePopup(0);
                break;
            case 6://명예
                OnCloseCharacterPopup();
                OpenHonorPopup();
                break;
            case 7://코스튬
                tMenuActivation = Config.instance.MenuActivationList.Find(a => a.ActivationNo == MenuActivation.Costume);
                if (tMenuActivation == null || !tMenuActivation.IsMenuActivated)
                {
                    //{0}차 승급 퀘스트 ‘명장’까지 완료시 오픈됩니다.
                    DisplayToastMessage(string.Format(Config.instance.Dic["A03_TXT_388"], tMenuActivation.RequiredMainQuestId));
                    break;
                }
                OnCloseCharacterPopup();
                OpenCharacterPopup(6);
                break;
            case 8://신룡
                // The Dragon activation opens the pet popup with no argument, while case 9 checks
                // Pet and opens it with 1.
                tMenuActivation = Config.instance.MenuActivationList.Find(a => a.ActivationNo == MenuActivation.Dragon);
                if (tMenuActivation == null || !tMenuActivation.IsMenuActivated)
                {
                    //{0}차 승급 퀘스트 ‘{1}’까지 완료시 오픈됩니다.
                    DisplayToastMessage(string.Format(Config.instance.Dic["A03_TXT_388"], tMenuActivation.RequiredMainQuestId));
                    break;
                }
                OnCloseCharacterPopup();
                OpenPetPopup();
                break;
            case 9://시녀
                tMenuActivation = Config.instance.MenuActivationList.Find(a => a.ActivationNo == MenuActivation.Pet);
                if (tMenuActivation == null || !tMenuActivation.IsMenuActivated)
                {
                    //{0}차 승급 퀘스트 ‘{1}’까지 완료시 오픈됩니다
                    DisplayToastMessage(string.Format(Config.instance.Dic["A03_TXT_388"], tMenuActivation.RequiredMainQuestId));
                    break;
                }
                OnCloseCharacterPopup();
                OpenPetPopup(1);
                break;
        }
    }

    public void OpenSystemSubMemu()
    {
        // The sub menu is looked up by name on every call and its active state is flipped, so each
        // call opens or closes it.
        if (m_trnfPanelMenuRightTop.Find("ImageSubMenu").gameObject.activeSelf)
        {
            m_trnfPanelMenuRightTop.Find("ImageSubMenu").gameObject.SetActive(false);
        }
        else
        {
            m_trnfPanelMenuRightTop.Find("ImageSubMenu").gameObject.SetActive(true);
        }

    }

}
