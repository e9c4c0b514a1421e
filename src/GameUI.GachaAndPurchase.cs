/*
 * Handles the client side of gacha picks, pet picks, pick-warehouse withdrawals, the two-step
 * in-app purchase, the other-player detail popup and the queued marble and gear suggestion popups.
 * Each Send method checks what it can locally (diamond balance, free-pick timer, ticket count,
 * location, pet slot capacity), sets flags on the gacha shop popup, stops the player's auto play
 * for picks, and forwards the request to _controller. The matching Update methods take the server
 * result, pass it to whichever popup is open, and show a toast for known error codes. A purchase
 * runs as Begin, then Complete with the returned log id, then a refresh of the luxury shop and VIP
 * level. The marble and gear popups each work through a slot list from its first entry, one popup
 * at a time.
 */
using ClientCommon;
using ClientCommon.CommandBody;
using LitJson;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public partial class GameUI : MonoBehaviour
{
    /// <summary>
    /// Picks a request by category and method. Categories 1, 2, 6, 7 and 8 cost diamonds: below the
    /// price it opens the get-way popup in Town or Region, or toasts anywhere else, and returns
    /// without sending. Categories 9 and 10 use a free-pick timer or a ticket item instead. Any
    /// other category does nothing. A method of 1 takes the single branch and every other value
    /// takes the second branch. Example: Dia 50, Pick1xUnOwnDia 100, location a dungeon, so the
    /// toast shows and nothing is sent.
    /// </summary>
    public void SendPickGacha(int nCategoryId, int nPickMethod)
    {
        switch (nCategoryId)
        {
            case 1: //1. 뽑기(세트)
                if (nPickMethod == 1)  //1x 뽑기
                {
                    // The comparison is strict, so a balance exactly equal to the price passes and
                    // the request is sent.
                    if (Config.instance.SelectedPlayCharacter.Dia < Config.instance.GameConfig.Pick1xUnOwnDia)    //다이아 부족!
                    {
                        //이동 가능한 위치?
                        if (InGameController.Inst.Location == PlayerLocation.Town || InGameController.Inst.Location == PlayerLocation.Region)
                        {
                            ////<Presentation>
                            OpenGetWayPopup(ShortageItem.Dia);
                            ////</Presentation>
                        }
                        else
                        {
                            ////<Presentation>
                            DisplayToastMessage(Config.instance.Dic["A31_TXT_082"], 0);
                            //////</Presentation>
                        }
                        return;
                    }
                    // Both popup flags are set before the request goes out, so they are already in
                    // place when the response reaches the popup.
                    m_popGachaShopCtrl.IsPick1X = true;
                    m_popGachaShopCtrl.IsReceive = false;
                    // Single pick for category 1 goes out as pick method 1 through the generic
                    // product request.
                    SendPickProduct(1, 1);
                }
                else //10x 뽑기
                {
                    if (Config.instance.SelectedPlayCharacter.Dia < Config.instance.GameConfig.Pick10xUnOwnDia)    //다이아 부족!
                    {
                        //이동 가능한 위치?
                        if (InGameController.Inst.Location == PlayerLocation.Town || InGameController.Inst.Location == PlayerLocation.Region)
                        {
                            ////<Presentation>
                            OpenGetWayPopup(ShortageItem.Dia);
                            //////</Presentation>
                        }
                        else
                        {
                            ////<Presentation>
                            DisplayToastMessage(Config.instance.Dic["A31_TXT_082"], 0);
                            //////</Presentation>
                        }
                        return;
                    }
                    m_popGachaShopCtrl.IsPick1X = false;
                    m_popGachaShopCtrl.IsReceive = false;
                    // The ten-pick request carries only the category id and no pick method.
                    SendPickTenProduct(1);
                }
                break;
            case 2:   //펫 뽑기
                if (nPickMethod == 1)   //1x 뽑기
                {
                    // Pet picks are priced by their own PickPet config values, not the general
                    // pick prices.
                    if (Config.instance.SelectedPlayCharacter.Dia < Config.instance.GameConfig.PickPet1xUnOwnDia)    //다이아 부족!
                    {
                        //이동 가능한 위치?
                        if (InGameController.Inst.Location == PlayerLocation.Town || InGameController.Inst.Location == PlayerLocation.Region)
                        {
                            ////<Presentation>
                            OpenGetWayPopup(ShortageItem.Dia);
                            //////</Presentation>
                        }
                        else
                        {
                            ////<Presentation>
                            DisplayToastMessage(Config.instance.Dic["A31_TXT_082"], 0);
                            //////</Presentation>
                        }
                        return;
                    }
                    m_popGachaShopCtrl.IsPick1X = true;
                    m_popGachaShopCtrl.IsReceive = false;
                    // The pet request carries pick method 1 and category 2.
                    SendPickPet(1, 2);  //2. 펫 뽑기                   
                }
                else //10x 뽑기
                {
                    if (Config.instance.SelectedPlayCharacter.Dia < Config.instance.GameConfig.PickPet10xUnOwnDia)    //다이아 부족!
                    {
                        //이동 가능한 위치?
                        if (InGameController.Inst.Location == PlayerLocation.Town || InGameController.Inst.Location == PlayerLocation.Region)
                        {
                            ////<Presentation>
                            OpenGetWayPopup(ShortageItem.Dia);
                            //////</Presentation>
                        }
                        else
                        {
                            ////<Presentation>
                            DisplayToastMessage(Config.instance.Dic["A31_TXT_082"], 0);
                            //////</Presentation>
                        }
                        return;
                    }
                    m_popGachaShopCtrl.IsPick1X = false;
                    m_popGachaShopCtrl.IsReceive = false;
                    // The pet ten-pick request carries no arguments, so only one pet ten-pick kind
                    // exists on this path.
                    SendPickTenPet();
                }
                break;
            case 6:   //코스튬 뽑기
                if (nPickMethod == 1)   //1x 뽑기
                {
                    // Costume picks check the PickCostume prices.
                    if (Config.instance.SelectedPlayCharacter.Dia < Config.instance.GameConfig.PickCostume1xUnOwnDia)    //다이아 부족!
                    {
                        //이동 가능한 위치?
                        if (InGameController.Inst.Location == PlayerLocation.Town || InGameController.Inst.Location == PlayerLocation.Region)
                        {
                            ////<Presentation>
                            OpenGetWayPopup(ShortageItem.Dia);
                            //////</Presentation>
                        }
                        else
                        {
                            ////<Presentation>
                            DisplayToastMessage(Config.instance.Dic["A31_TXT_082"], 0);
                            //////</Presentation>
                        }
                        return;
                    }
                    m_popGachaShopCtrl.IsPick1X = true;
                    m_popGachaShopCtrl.IsReceive = false;
                    // Costume single and ten picks both send no arguments.
                    SendPickCostume();
                }
                else //10x 뽑기
                {
                    if (Config.instance.SelectedPlayCharacter.Dia < Config.instance.GameConfig.PickCostume10xUnOwnDia)    //다이아 부족!
                    {
                        //이동 가능한 위치?
                        if (InGameController.Inst.Location == PlayerLocation.Town || InGameController.Inst.Location == PlayerLocation.Region)
                        {
                            ////<Presentation>
                            OpenGetWayPopup(ShortageItem.Dia);
                            //////</Presentation>
                        }
                        else
                        {
                            ////<Presentation>
                            DisplayToastMessage(Config.instance.Dic["A31_TXT_082"], 0);
                            //////</Presentation>
                        }
                        return;
                    }
                    m_popGachaShopCtrl.IsPick1X = false;
                    m_popGachaShopCtrl.IsReceive = false;
                    SendPickTenCostume();
                }
                break;
            case 7:   //탈것 뽑기
                if (nPickMethod == 1)
                {
                    // Categories 7 and 8 reuse the category 1 prices (Pick1xUnOwnDia and
                    // Pick10xUnOwnDia) and the same generic requests, told apart only by their
                    // category id.
                    if (Config.instance.SelectedPlayCharacter.Dia < Config.instance.GameConfig.Pick1xUnOwnDia)    //다이아 부족!
                    {
                        //이동 가능한 위치?
                        if (InGameController.Inst.Location == PlayerLocation.Town || InGameController.Inst.Location == PlayerLocation.Region)
                        {
                            ////<Presentation>
                            OpenGetWayPopup(ShortageItem.Dia);
                            //////</Presentation>
                        }
                        else
                        {
                            ////<Presentation>
                            DisplayToastMessage(Config.instance.Dic["A31_TXT_082"], 0);
                            //////</Presentation>
                        }
                        return;
                    }
                    m_popGachaShopCtrl.IsPick1X = true;
                    m_popGachaShopCtrl.IsReceive = false;
                    // Category 7 goes through the same generic single request with pick method 1.
                    SendPickProduct(1, 7);
                }
                else
                {
                    if (Config.instance.SelectedPlayCharacter.Dia < Config.instance.GameConfig.Pick10xUnOwnDia)    //다이아 부족!
                    {
                        //이동 가능한 위치?
                        if (InGameController.Inst.Location == PlayerLocation.Town || InGameController.Inst.Location == PlayerLocation.Region)
                        {
                            ////<Presentation>
                            OpenGetWayPopup(ShortageItem.Dia);
                            //////</Presentation>
                        }
                        else
                        {
                            ////<Presentation>
                            DisplayToastMessage(Config.instance.Dic["A31_TXT_082"], 0);
                            //////</Presentation>
                        }
                        return;
                    }
                    m_popGachaShopCtrl.IsPick1X = false;
                    m_popGachaShopCtrl.IsReceive = false;
                    // Ten pick for category 7, parallel to category 1 but with its own id.
                    SendPickTenProduct(7);
                }
                break;
            case 8:   //칭호 뽑기
                if (nPickMethod == 1)
                {
                    if (Config.instance.SelectedPlayCharacter.Dia < Config.instance.GameConfig.Pick1xUnOwnDia)    //다이아 부족!
                    {
                        //이동 가능한 위치?
                        if (InGameController.Inst.Location == PlayerLocation.Town || InGameController.Inst.Location == PlayerLocation.Region)
                        {
                            ////<Presentation>
                            OpenGetWayPopup(ShortageItem.Dia);
                            //////</Presentation>
                        }
                        else
                        {
                            ////<Presentation>
                            DisplayToastMessage(Config.instance.Dic["A31_TXT_082"], 0);
                            //////</Presentation>
                        }
                        return;
                    }
                    m_popGachaShopCtrl.IsPick1X = true;
                    m_popGachaShopCtrl.IsReceive = false;
                    // Category 8 single pick, same shape as category 7.
                    SendPickProduct(1, 8);
                }
                else
                {
                    if (Config.instance.SelectedPlayCharacter.Dia < Config.instance.GameConfig.Pick10xUnOwnDia)    //다이아 부족!
                    {
                        //이동 가능한 위치?
                        if (InGameController.Inst.Location == PlayerLocation.Town || InGameController.Inst.Location == PlayerLocation.Region)
                        {
                            ////<Presentation>
                            OpenGetWayPopup(ShortageItem.Dia);
                            //////</Presentation>
                        }
                        else
                        {
                            ////<Presentation>
                            DisplayToastMessage(Config.instance.Dic["A31_TXT_082"], 0);
                            //////</Presentation>
                        }
                        return;
                    }
                    m_popGachaShopCtrl.IsPick1X = false;
                    m_popGachaShopCtrl.IsReceive = false;
                    SendPickTenProduct(8);
                }
                break;
            case 9:   //캐시템 뽑기
                if (nPickMethod == 1)   //무료 뽑기
                {
                    // The free pick is refused while the elapsed duration is below the configured
                    // interval. Example: interval 3600 and duration 1200 give the toast and
                    // return; a duration of 3600 or more passes and sends pick method 2.
                    if (Config.instance.GameConfig.PickFreeInterval > Config.instance.SelectedPlayCharacter.CurrentFreeItemPickDuration)    //캐시템 무료 가챠 시간 한참 많이 남은 경우 실행 안되도록 막아둠
                    {
                        //캐시템 무료 뽑기 시간이 아직 안되었음(A21_TXT_082)
						////<Presentation>
                        DisplayToastMessage(Config.instance.Dic["A21_TXT_082"],0);
						//////</Presentation>
                        return;
                    }
                    m_popGachaShopCtrl.IsPick1X = true;
                    m_popGachaShopCtrl.IsReceive = false;
                    // Pick method 2 marks the free pick for category 9.
                    SendPickProduct(2, 9);
                }
                else //10x 뽑기
                {
                    
                    // The second method of category 9 needs at least one of item 21001 in the
                    // character's inventory. Without it the A21_TXT_083 toast shows and nothing is
                    // sent.
                    if (Config.instance.SelectedPlayCharacter.GetItemCount(21001) <= 0)
                    {
						////<Presentation>
                        DisplayToastMessage(Config.instance.Dic["A21_TXT_083"],0);
						//////</Presentation>
                        return;
                    }


                    // This branch still sets IsPick1X to true and sends a single-product request
                    // with pick method 3, not a ten-pick request.
                    m_popGachaShopCtrl.IsPick1X = true;
                    m_popGachaShopCtrl.IsReceive = false;
                    SendPickProduct(3, 9);
                }
                break;
            case 10:   //캐시템 펫 뽑기
                if (nPickMethod == 1)   //무료 뽑기
                {
                    // Same free-timer rule as category 9, but measured against the pet free-pick
                    // duration.
                    if (Config.instance.GameConfig.PickFreeInterval > Config.instance.SelectedPlayCharacter.CurrentFreePetPickDuration)    //캐시템 무료 가챠 시간 한참 많이 남은 경우 실행 안되도록 막아둠
                    {
                        //캐시템 무료 뽑기 시간이 아직 안되었음(A21_TXT_082)
						////<Presentation>
                        DisplayToastMessage(Config.instance.Dic["A21_TXT_082"],0);
						//////</Presentation>
                        return;
                    }
                    m_popGachaShopCtrl.IsPick1X = true;
                    m_popGachaShopCtrl.IsReceive = false;
                    SendPickPet(2, 10);
                }
                else //10x 뽑기
                {

                    // The pet ticket branch checks item 33001 the same way category 9 checks
                    // 21001.
                    if (Config.instance.SelectedPlayCharacter.GetItemCount(33001) <= 0)
                    {
						////<Presentation>
                        DisplayToastMessage(Config.instance.Dic["A21_TXT_083"],0);
						//////</Presentation>
                        return;
                    }


                    m_popGachaShopCtrl.IsPick1X = true;
                    m_popGachaShopCtrl.IsReceive = false;
                    // Pick method 3 through the pet request, with IsPick1X true as in category 9.
                    SendPickPet(3, 10);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Every pick request first stops the player's auto play, then forwards the pick method and
    /// category unchanged to the controller.
    /// </summary>
    public void SendPickProduct(int pickMethod, int categoryId)
    {
        InGameController.Inst.FindPlayer().GetComponent<PlayerControl>().StopAuto(false);
        _controller.SendPickProduct(pickMethod, categoryId);
    }

    /// <summary>
    /// Handles a single-pick result. Code 0 passes the body to the shop popup. Codes 101 and 102
    /// show their toasts. Any other code, including the default -1, shows nothing. The steps after
    /// the code checks run for every code.
    /// </summary>
    public void UpdatePickProduct(PickProductResponseBody product, int responseCode = -1)
    {
        if (responseCode == 0)
        {
            m_popGachaShopCtrl.GetComponent<PopupGachaShopControl>().UpdatePickProduct(product);
        }
        else if (responseCode == 101)   //인벤토리 부족
        {
            ////<Presentation>
            DisplayToastMessage(Config.instance.Dic["A21_TXT_061"],0);
            //////</Presentation>
        }
        else if (responseCode == 102)   //가챠 예약 대기 으류 
        {
			////<Presentation>
			DisplayToastMessage(Config.instance.Dic["A22_TXT_039"],0);
			//////</Presentation>
		}

        // While the item free pick is not yet ready, NoticeFreeGacha is restarted. Stopping it by
        // name first keeps a single instance running instead of stacking a new one on each
        // response.
        if (Config.instance.SelectedPlayCharacter.CurrentFreeItemPickDuration < Config.instance.GameConfig.PickFreeInterval)
        {
            StopCoroutine("NoticeFreeGacha");
            StartCoroutine("NoticeFreeGacha");
        }

        // The tutorial is told whether this pick yielded a notable gear. That holds when the slot
        // item type is 1 and the gear grade is at least 4: grade 4 gives true, grade 3 gives
        // false.
        if (null != m_tutorialCtrl)
        {
            bool bpartyInclude = false;
            if (product.addedPickWarehouseSlot.pickWarehouseItemType == 1 && product.addedGear.grade >= 4)
            {
                bpartyInclude = true;
            }

            m_tutorialCtrl.UniqueProduct = bpartyInclude;
            m_tutorialCtrl.UpdatePickProduct();
        }


        // The reward notice is rechecked after every single-pick response, whatever the code.
        CheckRewardNotice();
    }


    public void SendPickTenProduct(int categoryId)
    {
        InGameController.Inst.FindPlayer().GetComponent<PlayerControl>().StopAuto(false);
        _controller.SendPickTenProduct(categoryId);
    }

    /// <summary>
    /// Ten-pick results handle only codes 0 and 101. Unlike the single pick, there is no free-gacha
    /// timer restart and no tutorial update here.
    /// </summary>
    public void UpdatePickTenProduct(PickTenProductResponseBody product, int responseCode = -1)
    {
        if (responseCode == 0)
        {
            m_popGachaShopCtrl.GetComponent<PopupGachaShopControl>().UpdatePickTenProduct(product);
        }
        else if (responseCode == 101)   //인벤토리 부족
        {
            ////<Presentation>
            DisplayToastMessage(Config.instance.Dic["A21_TXT_061"], 0);
            //////</Presentation>
        }

        CheckRewardNotice();
    }

    /// <summary>
    /// Asks the controller to arrange the pick warehouse. No local check is made first.
    /// </summary>
    public void SendArrangePickWarehouse()
    {
        _controller.SendArrangePickWarehouse();
    }

    /// <summary>
    /// Forwards the count and slot number unchanged. Results come back through
    /// UpdatePickWarehouseWithdrawItem.
    /// </summary>
    public void SendPickWarehouseWithdrawItem(int itemCount, int nSlotNo)
    {
        _controller.SendPickWarehouseWithdrawItem(itemCount, nSlotNo);
    }

    /// <summary>
    /// SetReceive runs for every response code and before any toast, as long as the shop popup
    /// exists. Code 101 uses A21_TXT_009, which is a different toast from the pick path's inventory
    /// message.
    /// </summary>
    public void UpdatePickWarehouseWithdrawItem(int responseCode = -1)
    {
        if (null != m_popGachaShopCtrl)
        {
            m_popGachaShopCtrl.SetReceive();
        }
        if (responseCode == 101)    //인벤토리 부족 
        {
            ////<Presentation>
            DisplayToastMessage(Config.instance.Dic["A21_TXT_009"], 0);
            //////</Presentation>
        }
        else if (responseCode == 102)   //가챠 예약 대기 으류 
        {
			////<Presentation>
			DisplayToastMessage(Config.instance.Dic["A22_TXT_039"],0);
			//////</Presentation>
		}

        
    }


    /// <summary>
    /// These three slot refreshes reach the popup with no null check, so they expect the gacha shop
    /// popup to be open.
    /// </summary>
    public void UpdatePickWarehouseSlot(int nSlotNo)
    {
        m_popGachaShopCtrl.GetComponent<PopupGachaShopControl>().UpdateWarehouseSlot(nSlotNo);
    }

    public void UpdatePickWarehouseInvenSlot(int nSlotNo)
    {
        m_popGachaShopCtrl.GetComponent<PopupGachaShopControl>().UpdateInventorySlot(nSlotNo);
    }

    public void UpdatePickWarehouseSlotAll()
    {
        m_popGachaShopCtrl.GetComponent<PopupGachaShopControl>().UpdateWarehouseSlotAll();
    }

    /// <summary>
    /// A purchase can only start in Town or Region. Here that is read from the character's
    /// InDungeonInfo, while picks read InGameController's location. Product types 2 and 6 close the
    /// reward popup before the request is sent. productType defaults to 1.
    /// </summary>
    public void SendPurchaseProductBegin(int productId, int nInAppProductId, int productType = 1)
    {
        if (Config.instance.SelectedPlayCharacter.InDungeonInfo.Location != PlayerLocation.Town && Config.instance.SelectedPlayCharacter.InDungeonInfo.Location != PlayerLocation.Region)
        {

            ////<Presentation>
            DisplayToastMessage(Config.instance.Dic["A28_TXT_145"], 0);
            //////</Presentation>
            
            return;

        }
        // A product id missing from PurchaseProductList leaves eventType at 0, so no popup is
        // closed and the request is still sent.
        int eventType = 0;
        if (null != Config.instance.PurchaseProductList.Find(id => id.ProductId == productId))
        {

            eventType = Config.instance.PurchaseProductList.Find(id => id.ProductId == productId).Type;
        }

        //일일 결제일 경우
        if (eventType == 2 || eventType == 6)
        {
            CloseRewardPopup();
        }

        _controller.SendPurchaseProductBegin(productId, nInAppProductId, productType);
    }

    /// <summary>
    /// This is the success overload. It immediately starts the second step by completing the
    /// purchase with the server's log id.
    /// </summary>
    public void UpdatePurchaseProductBegin(PurchaseProductBeginResponseBody product)
    {
        SendPurchaseProductComplete(product.logId);
    }

    /// <summary>
    /// Closing and then reopening rebuilds the special event popup, so it shows current product
    /// data.
    /// </summary>
    void UpdateSpecialEventPopup()
    {
        CloseSpecialEventPopup();
        OpenSpecialEventPopup();
    }

    /// <summary>
    /// This is the failure overload. Codes 1 and 101 show alerts with different texts. Their button
    /// callback closes the package popup when m_nPopup is 2620, and otherwise rebuilds the special
    /// event popup. Every other code shows nothing.
    /// </summary>
    public void UpdatePurchaseProductBegin(int nReturnCode)
    {
        switch (nReturnCode)
        {
            case 1: // 이미없음..
                if (m_nPopup == 2620)
                {
                    ////<Presentation>
                    Alert(Config.instance.Dic["A35_TXT_067"], Config.instance.Dic["A03_BTN_011"], OnClosePackagePopup);
                    //////</Presentation>
                }
                else
                {
                    ////<Presentation>
                    Alert(Config.instance.Dic["A35_TXT_067"], Config.instance.Dic["A03_BTN_011"], UpdateSpecialEventPopup);
                    //////</Presentation>
                }
                break;
            case 101: // 기간 만료...
                if (m_nPopup == 2620)
                {
                    ////<Presentation>
                    Alert(Config.instance.Dic["A35_TXT_068"], Config.instance.Dic["A03_BTN_011"], OnClosePackagePopup);
                    //////</Presentation>
                }
                else
                {
                    ////<Presentation>
                    Alert(Config.instance.Dic["A35_TXT_068"], Config.instance.Dic["A03_BTN_011"], UpdateSpecialEventPopup);
                    //////</Presentation>
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The log id is sent in its string form.
    /// </summary>
    public void SendPurchaseProductComplete(System.Guid purchasedId)
    {
        _controller.SendPurchaseProductComplete(purchasedId.ToString());
    }

    /// <summary>
    /// After a completed purchase, the luxury shop, the reward notice and the VIP level are all
    /// refreshed. This expects the luxury shop popup to be present.
    /// </summary>
    public void UpdatePurchaseProductComplete(int productId)
    {
        m_popLuxuryShopCtrl.UpdatePurchaseProductComplete(productId);
        CheckRewardNotice();

        SetVIPLevel();
    }

    public void SendArrangePetInventory()
    {
        _controller.SendArrangePetInventory();
    }

    /// <summary>
    /// Each open popup that shows the pet inventory is refreshed. The null checks let this run with
    /// any of them closed.
    /// </summary>
    public void UpdateArrangePetInventory()
    {
        if (null != m_popGachaShopCtrl)
        {
            m_popGachaShopCtrl.UpdateArrangePetInventory();
        }

        if (null != m_popPetCtrl)
        {
            m_popPetCtrl.UpdateArrangePetInventory();
        }

        if (null != m_popExchangeShopCtrl)
        {
            m_popExchangeShopCtrl.UpdateInventorySlotAll();
        }
    }

    public void SendArrangePickPetWarehouse()
    {
        _controller.SendArrangePickPetWarehouse();
    }

    /// <summary>
    /// This goes straight to the gacha shop popup with no null check.
    /// </summary>
    public void UpdateArrangePickPetWarehouse()
    {
        m_popGachaShopCtrl.UpdateArrangePickPetWarehouse();
    }

    /// <summary>
    /// Same pattern as SendPickProduct: auto play is stopped before the pet pick request.
    /// </summary>
    public void SendPickPet(int pickMethod, int categoryId)
    {
        InGameController.Inst.FindPlayer().GetComponent<PlayerControl>().StopAuto(false);
        _controller.SendPickPet(pickMethod, categoryId);
    }

    /// <summary>
    /// Pet pick results always restart NoticeFreeGacha, while product picks restart it only while
    /// the free pick is pending.
    /// </summary>
    public void UpdatePickPet(PickPetResponseBody responseBody)
    {
        m_popGachaShopCtrl.UpdatePickPet(responseBody);
        CheckRewardNotice();

        StopCoroutine("NoticeFreeGacha");
        StartCoroutine("NoticeFreeGacha");
    }

    /// <summary>
    /// A withdrawal is refused locally when one more pet would exceed the slot count. Example: a
    /// capacity of 30 with 30 pets gives 31 &gt; 30, so it is blocked; 29 pets are allowed.
    /// </summary>
    public void SendPickPetWarehouseWithdraw(int slotNum)
    {
        if (Config.instance.SelectedPlayCharacter.PetInventorySlotList.Count + 1 > Config.instance.GameConfig.PetInventorySlotCount)
        {
            DisplayToastMessage(Config.instance.Dic["A31_TXT_065"], 0);
            // SetReceive is called before returning, so the refused withdrawal still resets the
            // receive state.
            SetReceive();
            return;
        }


        _controller.SendPickPetWarehouseWithdraw(slotNum);
    }

    public void UpdatePickPetWarehouseWithdraw(bool isSucceeded)
    {
        m_popGachaShopCtrl.UpdatePickPetWarehouseWithdraw(isSucceeded);
    }

    /// <summary>
    /// Auto play is stopped before the pet ten-pick, as with the other pick requests.
    /// </summary>
    public void SendPickTenPet()
    {
        InGameController.Inst.FindPlayer().GetComponent<PlayerControl>().StopAuto(false);
        _controller.SendPickTenPet();
    }

    /// <summary>
    /// Forwards the pet ten-pick result to the shop popup, then rechecks the reward notice.
    /// </summary>
    public void UpdatePickTenPet(PickTenPetResponseBody responseBody)
    {
        m_popGachaShopCtrl.GetComponent<PopupGachaShopControl>().UpdatePickTenPet(responseBody);
        CheckRewardNotice();
    }

    /// <summary>
    /// Only one detail popup exists at a time. A statue popup is closed first. An already open
    /// detail popup makes this return at once. An open chat popup is closed and marked for
    /// reopening. The prefab is then loaded from a bundle, placed under the canvas, stretched,
    /// wired to events and filled with the given hero data.
    /// </summary>
    public void OpenDetailPopup(AccountHero accountHero, int nVIP, int nBattlePower, HeroGear[] heroGearArray, int nFriendType, int nFriendCount, int nBlockCount, int nEnemyCount)
    {
        if (null != m_popStatueCtrl)
        {
            CloseStatuePopup();
        }
        if (null != m_popDetailCtrl)
        {
            return;
        }
        if(null != m_popChatCtrl)
        {
            OnCloseChatPopup();
            // This flag makes CloseDetailPopup reopen the chat popup that was closed here.
            m_bRecoveryChatPopup = true;
        }

        Debug.Log("OpenDetailPopup");

        GameObject go = (GameObject)Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_detail", "PanelPopupDetail"));
        RectTransform rPopup = (RectTransform)go.transform.GetComponent<RectTransform>();
        rPopup.name = "PanelPopupDetail";
        rPopup.SetParent(m_trnfCanvas);

        // Zero offsets stretch the panel over its anchors. Scale and rotation are reset because
        // SetParent keeps world space by default, which can distort the panel under the canvas.
        rPopup.anchoredPosition3D = new Vector3(0, 0, 0);
        rPopup.offsetMax = new Vector2(0, 0);
        rPopup.offsetMin = new Vector2(0, 0);
        rPopup.localScale = new Vector3(1, 1, 1);
        rPopup.localEulerAngles = new Vector3(0, 0, 0);

        m_popDetailCtrl = rPopup.GetComponent<PopupDetailControl>();
        // Each subscription here has a matching removal in CloseDetailPopup. That removal works
        // with new delegate instances because delegates compare equal by target and method.
        m_popDetailCtrl.SendFriendAddEvent += new PopupDetailControl.SendFriendAddDelegate(SendFriendAdd);
        m_popDetailCtrl.SendPartyInviteEvent += new PopupDetailControl.SendPartyInviteDelegate(SendPartyInvite);
        m_popDetailCtrl.GoWhisperEvent += new PopupDetailControl.GoWhisperDelegate(GoWhisper);
        m_popDetailCtrl.OpenPlayerTradingEvent += new PopupDetailControl.OpenPlayerTradingDelegate(OpenPlayerTrading);
        m_popDetailCtrl.ToastingEvent += new PopupDetailControl.ToastingDelegate(DisplayToastMessage);
        m_popDetailCtrl.PlaySound += new PopupDetailControl.PlaySoundDelegate(PlaySound);

        // The shown hero is stored on GameUI so other handlers can read it while the popup is
        // open.
        m_selectedAccountHero = accountHero;

        m_popDetailCtrl.SettingInfo(accountHero, nVIP, nBattlePower, heroGearArray, nFriendType, nFriendCount, nBlockCount, nEnemyCount);

        Button btnClose = (Button)rPopup.Find("PopupBackground/ButtonClose").GetComponent<Button>();
        // Clearing the button first means only the sound and close handlers run, with nothing left
        // over from the prefab or earlier wiring.
        btnClose.onClick.RemoveAllListeners();
        btnClose.onClick.AddListener(PlayButtonSound);
        btnClose.onClick.AddListener(CloseDetailPopup);
        // Subscribing to PopupClear lets a popup clear also close the detail popup through the
        // same cleanup path.
        PopupClear += new SceneChangeDelegate(CloseDetailPopup);
    }

    /// <summary>
    /// This reads m_popDetailCtrl without a null check, so it expects the popup to be open. It
    /// removes the subscriptions, destroys the popup, frees assets, restores the ranking camera,
    /// and reopens chat if that was closed on open.
    /// </summary>
    public void CloseDetailPopup()
    {
        PopupClear -= new SceneChangeDelegate(CloseDetailPopup);
        m_popDetailCtrl.SendFriendAddEvent -= new PopupDetailControl.SendFriendAddDelegate(SendFriendAdd);
        m_popDetailCtrl.SendPartyInviteEvent -= new PopupDetailControl.SendPartyInviteDelegate(SendPartyInvite);
        m_popDetailCtrl.GoWhisperEvent -= new PopupDetailControl.GoWhisperDelegate(GoWhisper);
        m_popDetailCtrl.OpenPlayerTradingEvent -= new PopupDetailControl.OpenPlayerTradingDelegate(OpenPlayerTrading);
        m_popDetailCtrl.ToastingEvent -= new PopupDetailControl.ToastingDelegate(DisplayToastMessage);
        m_popDetailCtrl.PlaySound -= new PopupDetailControl.PlaySoundDelegate(PlaySound);

        // The popup is detached first because Destroy takes effect at the end of the frame.
        // Detaching removes it from the canvas straight away.
        m_popDetailCtrl.transform.SetParent(null);
        Destroy(m_popDetailCtrl.transform.gameObject);
        // Clearing the field lets OpenDetailPopup open a new popup again.
        m_popDetailCtrl = null;

        UnloadUnusedAssets(false);

        // The ranking popup's camera is brought back whenever the detail view closes.
        if (null != m_popRankingCtrl)
        {
            m_popRankingCtrl.RevivalRankingCamera();
        }

        // The flag is cleared before OpenChatPopup, so chat is restored once per detail popup.
        if(m_bRecoveryChatPopup)
        {
            m_bRecoveryChatPopup = false;
            OpenChatPopup();
        }
    }

    public void InquiryCharacter(int nAccountHeroId)
    {
        // Asking for your own character shows a toast and sends no request.
        if (nAccountHeroId == Config.instance.SelectedPlayCharacter.CharacterAccountId)
        {
            ////<Presentation>
			DisplayToastMessage(Config.instance.Dic["A22_TXT_038"],0);
            //////</Presentation>
            return;
        }

        _controller.SendAccountHeroInfo(nAccountHeroId);
    }

    /// <summary>
    /// Shows a not-found toast and, like a closed detail popup, restores the ranking camera.
    /// </summary>
    public void NotFoundCharacter()
    {
        ////<Presentation>
        DisplayToastMessage(Config.instance.Dic["A22_TXT_033"], 0);
        //////</Presentation>

        if (null != m_popRankingCtrl)
        {
            m_popRankingCtrl.RevivalRankingCamera();
        }
    }

    /// <summary>
    /// Shows the gear not-found toast only. No popup state is touched here.
    /// </summary>
    public void NotFoundGear()
    {
        ////<Presentation>
        DisplayToastMessage(Config.instance.Dic["A04_TXT_021"], 0);
        //////</Presentation>

    }

    /// <summary>
    /// Appends to the controller's gear slot list, which OpenGearPopup reads from its first entry.
    /// </summary>
    public void AddInventoryGear(InventorySlot slot)
    {
        _controller.GearInventorySlotList.Add(slot);
    }

    /// <summary>
    /// MarbleInventorySlotList 리스트에 아이템이 들어있는지 여부를 체크하여 팝업을 
    /// 출력한다.
    /// </summary>
    public void OpenMarblePopup()
    {
        //팝업이 활성화된 상태이면 호출되선 안되므로 막음
        if (m_trnfPanelGame2.Find("ImageMarble").gameObject.activeSelf)
        {
            // The guard only blocks calls made while the marble popup is visible. Chained calls
            // hide it first, so they pass.
            return;
        }

        InventorySlot slot = null;


        // The first queued marble is shown with its name, its icon, a two-digit grade frame (grade
        // 3 gives grd_03) and a soulbound mark when Owned. A five-second close countdown then
        // starts.
        if (MarbleInventorySlotList.Count > 0)
        {
            slot = _controller.MarbleInventorySlotList[0];
            HeroItem item = slot.SlotItem as HeroItem;

            Transform tmp = m_trnfPanelGame2.Find("ImageMarble");
            tmp.Find("TextTit").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_348"];
            tmp.Find("TextName").GetComponent<Text>().text = item.Item.Name;
            tmp.Find("ImageBg/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + item.Item.ItemId);
            tmp.Find("ImageBg/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + item.Item.Grade.ToString("00"));
            tmp.Find("ImageBg/Soulbound").gameObject.SetActive(item.Owned);

            tmp.gameObject.SetActive(true);
            m_trnfPanelGame2.gameObject.SetActive(true);
            // The countdown is kept in a field so OnUseOneMarbleHandler can stop it.
            m_coroutineMarble = StartCloseMarblePopup(slot);
            StartCoroutine(m_coroutineMarble);
        }
        else
        {
            // With no marble queued, main quest completion runs if m_bQuest is set.
            if (m_bQuest)
            {
                UpdateCompleteMainQuest();
            }
        }
    }

    /// <summary>
    /// The countdown shows 5, then 4, 3, 2 and 1 after each of the first four seconds, then 0 after
    /// the fifth. It then hides the popup, drops the first entry and shows the next one.
    /// </summary>
    IEnumerator StartCloseMarblePopup(InventorySlot slot)
    {
        Text txtSec = m_trnfPanelGame2.Find("ImageMarble/Sec").GetComponent<Text>();
        txtSec.text = "5";

        for (int i = 0; i < 4; i++)
        {
            yield return new WaitForSeconds(1);
            txtSec.text = (4 - i).ToString();
        }

        yield return new WaitForSeconds(1);
        txtSec.text = "0";

        m_trnfPanelGame2.Find("ImageMarble").gameObject.SetActive(false);
        m_trnfPanelGame2.gameObject.SetActive(false);

        // The entry is removed only after the popup is hidden, so the next OpenMarblePopup call
        // passes its visibility guard.
        MarbleInventorySlotList.RemoveAt(0);
        OpenMarblePopup();
    }

    /// <summary>
    /// Using the shown marble stops the countdown and uses the first queued item. A use-count type
    /// of 0 uses the whole stack, so a stack of 5 uses 5. A positive type uses that many. A
    /// negative type uses nothing, but the entry is still removed.
    /// </summary>
    public void OnUseOneMarbleHandler()
    {
        StopCoroutine(m_coroutineMarble);
        m_coroutineMarble = null;

        if (MarbleInventorySlotList.Count > 0)
        {
            InventorySlot slot = MarbleInventorySlotList[0];
            HeroItem item = slot.SlotItem as HeroItem;

            int nCount = GetItemUseCountType(item.Item.ItemType);
            if (nCount == 0)
            {
                OnUseHeroItem(slot.SlotNo, slot.Count);
            }
            else if (nCount > 0)
            {
                OnUseHeroItem(slot.SlotNo, nCount);
            }

            MarbleInventorySlotList.RemoveAt(0);
        }

        // The popup is hidden before reopening so the guard in OpenMarblePopup lets the next entry
        // through.
        m_trnfPanelGame2.Find("ImageMarble").gameObject.SetActive(false);
        m_trnfPanelGame2.gameObject.SetActive(false);

        OpenMarblePopup();
    }

    /// <summary>
    /// GearInventorySlotList 리스트에 아이템이 들어있는지 여부를 체크하여 팝업을 
    /// 출력한다.
    /// </summary>
    public void OpenGearPopup()
    {
        //팝업이 활성화된 상태이면 호출되선 안되므로 막음
        if (m_trnfPanelGame2.Find("ImageEqmpt").gameObject.activeSelf)
        {
            // Same visibility guard as the marble popup, applied to the equipment popup.
            return;
        }

        InventorySlot slot = null;


        // Entries that fail a check are removed and the method calls itself for the next one. One
        // call therefore either shows a single popup or empties the list, after which main quest
        // completion may run.
        if (_controller.GearInventorySlotList.Count > 0)
        {
            slot = _controller.GearInventorySlotList[0];
            HeroGear item = slot.SlotItem as HeroGear;

            //////20180406 장비 보조무기 착용 관련 버그로 인한 체크 코드 추가
            //슬롯번호 7 == 보조무기 인벤토리에 보유중이고
            if (item.EquippedSlotId == 7)
            {
                //현재 장착중인 무기가 2손 무기인가?
                if (Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find(a => a.SlotId == 6) != null)
                {
                    // A slot-7 item is dropped when the gear equipped in slot 6 is two-handed.
                    if (Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find(a => a.SlotId == 6).HeroGear.TwoHand)
                    {
                        _controller.GearInventorySlotList.RemoveAt(0);
                        OpenGearPopup();
                        return;
                    }
                }
            }

            // A two-handed slot-6 item is dropped whenever anything is equipped in slot 7.
            if (item.EquippedSlotId == 6 && item.TwoHand)
            {
                //보조무기를 장착중인가?
                if (Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find(a => a.SlotId == 7) != null)
                {
                    if (Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find(a => a.SlotId == 7) != null)
                    {
                        _controller.GearInventorySlotList.RemoveAt(0);
                        OpenGearPopup();
                        return;
                    }
                }
            }

            if (item.EquippedSlotId == 6)
            {
                // Slot-6 items are only proposed when their two-hand flag matches the equipped
                // weapon's. A two-handed item against a one-handed weapon, or the reverse, is
                // dropped.
                if (Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find(a => a.SlotId == 6) != null)
                {
                    //장비할 무기가 2손 무기이고 장비중인 무기가 2손 무기가 아닌경우 or 장비할 무기가 2손 무기가 아니고 장비중인 무기가 2손 무기인경우
                    //위 2가지 경우일때는 호출 스톱!

                    if ((item.TwoHand == true && Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find(a => a.SlotId == 6).HeroGear.TwoHand == false) ||
                        (item.TwoHand == false && Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find(a => a.SlotId == 6).HeroGear.TwoHand == true))
                    {
                        _controller.GearInventorySlotList.RemoveAt(0);
                        OpenGearPopup();
                        return;
                    }
                }
            }

            // The popup appears only when the expected power beats the current power and the item
            // is wearable. Example: current 1000 and expected 1150 give a Text3 of 150, while
            // Text1 shows the gear's own BattlePoint.
            int nBattlePower = Config.instance.SelectedPlayCharacter.GetExpectBattlePower(item);

            if (nBattlePower > Config.instance.SelectedPlayCharacter.BattlePower && Config.instance.SelectedPlayCharacter.IsWearable(item))
            {
                Transform tmp = m_trnfPanelGame2.Find("ImageEqmpt");
                tmp.Find("BattlePower/Text1").GetComponent<Text>().text = item.BattlePoint.ToString();
                tmp.Find("BattlePower/Text3").GetComponent<Text>().text = (nBattlePower - Config.instance.SelectedPlayCharacter.BattlePower).ToString();
                tmp.Find("TextName").GetComponent<Text>().text = item.ItemName;
                tmp.Find("ImageBg/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + item.GearId);
                tmp.Find("ImageBg/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + item.Grade.ToString("00"));
                tmp.Find("ImageBg/Soulbound").gameObject.SetActive(item.Owned);

                tmp.gameObject.SetActive(true);

                m_trnfPanelGame2.gameObject.SetActive(true);

                #region Blessed : 축복
                // Blessed gear gets an effect overlay sprite chosen by grade. Otherwise the
                // overlay is hidden, so it does not stay on from an earlier item.
                if (item != null && GetIsBlessed(item) == true)
                {
                    tmp.Find("ImageBg/ImageEffect").gameObject.SetActive(true);
                    tmp.Find("ImageBg/ImageEffect").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "opt_" + item.Grade.ToString("00"));

                }
                else
                {
                    tmp.Find("ImageBg/ImageEffect").gameObject.SetActive(false);
                }
                #endregion
                // The close coroutine is kept in m_coroutine, separate from the marble popup's
                // coroutine.
                m_coroutine = StartCloseGearPopup(slot);
                StartCoroutine(m_coroutine);
            }
            else
            {
                // A non-upgrade is dropped and the next queued gear is checked.
                _controller.GearInventorySlotList.RemoveAt(0);
                OpenGearPopup();
            }
        }
        else
        {
            // With an empty gear list, main quest completion runs if m_bQuest is set, as in the
            // marble path.
            if (m_bQuest)
            {
				UpdateCompleteMainQuest();
            }
        }
    }
    /// <summary>
    /// Gear counts as blessed when its five bless stats sum above zero. For example, 0, 0, 2, 0, 0
    /// gives true, and all zeros give false.
    /// </summary>
    bool GetIsBlessed(HeroGear heroGear)
    {
        if (heroGear.BlessAgility + heroGear.BlessIntelligence + heroGear.BlessStrength + heroGear.BlessStamina + heroGear.BlessCritical > 0)
            return true;
        return false;
    }
}
