/*
 * Routes guild actions between the guild popup and the network controller, and drives the world
 * map popup and the on-screen minimap for GameUI. Guild work runs in pairs: a Send method,
 * subscribed to an event on m_popGuildCtrl, forwards the request to _controller, and the matching
 * Update method pushes the result back into the popup. For several results that change membership,
 * it also refreshes the player HUD. Some Update methods skip the popup when m_popGuildCtrl is
 * null, while others expect it to be open. The map popup is built from a bundle asset, wired to
 * GameUI callbacks and torn down through CloseMapPopup. Minimap calls are forwarded to
 * m_minimapCtrl and do nothing until InitializeMinimap has set it.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using LitJson;
using System.Net.Sockets;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.PacketData;
using DG.Tweening;

public partial class GameUI : MonoBehaviour
{
    #region 길드

    /// <summary>
    /// Tears down the guild popup by undoing every event hookup from the popup to GameUI, then
    /// destroying its object and clearing the field. It dereferences m_popGuildCtrl directly, so it
    /// must only run while the popup exists.
    /// </summary>
    private void CloseGuildPopup()
    {
        // Unsubscribing first means a later PopupClear broadcast will not call this again on an
        // already destroyed popup. Removing a handler during an invocation does not stop the
        // invocation already in progress.
        PopupClear -= CloseGuildPopup;

        // Each Send method is detached here, so a destroyed popup leaves no handlers behind. Any
        // event added to the popup wiring needs a matching removal in this list.
        m_popGuildCtrl.GuildCreateEvent -= SendGuildCreate;
        m_popGuildCtrl.GuildMessageRegisterEvent -= SendGuildMessageRegister;
        m_popGuildCtrl.GuildDisbandCancellationEvent -= SendGuildDisbandCancellation;
        m_popGuildCtrl.GuildDisbandEvent -= SendGuildDisband;
        m_popGuildCtrl.GuildExitEvent -= SendGuildExit;
        m_popGuildCtrl.GuildBanishEvent -= SendGuildBanish;
        m_popGuildCtrl.GuildInfoEvent -= SendGuildInfo;
        m_popGuildCtrl.GuildInfoOtherEvent -= SendGuildInfoOther;
        m_popGuildCtrl.GuildSearchByNameEvent -= SendGuildSearchByName;
        m_popGuildCtrl.GuildRequestGuildListEvent -= SendGuildRequestGuildList;
        m_popGuildCtrl.GuildRequestGuildMemberListEvent -= SendGuildRequestGuildMemberList;
        m_popGuildCtrl.GuildRequestApplyUserListEvent -= SendGuildRequestApplyUserList;
        m_popGuildCtrl.GuildRequestGuildInviteListEvent -= SendGuildRequestGuildInviteList;
        m_popGuildCtrl.GuildApplyEvent -= SendGuildApply;
        m_popGuildCtrl.GuildApplyAcceptEvent -= SendGuildApplyAccept;
        m_popGuildCtrl.GuildApplyRefuseEvent -= SendGuildApplyRefuse;
        m_popGuildCtrl.GuildApplyRefuseAllEvent -= SendGuildApplyRefuseAll;
        m_popGuildCtrl.GuildInviteEvent -= SendGuildInvite;
        m_popGuildCtrl.GuildInviteByNameEvent -= SendGuildInviteByName;
        m_popGuildCtrl.GuildInviteAcceptEvent -= SendGuildInviteAccept;
        m_popGuildCtrl.GuildInviteRefuseEvent -= SendGuildInviteRefuse;
        m_popGuildCtrl.GuildInviteRefuseAllEvent -= SendGuildInviteRefuseAll;
        m_popGuildCtrl.GuildActiveJournalEvent -= SendGuildActiveJournal;
        m_popGuildCtrl.GuildChangeAutoJoinEvent -= SendGuildChangeAutoJoin;
        m_popGuildCtrl.GuildChangeAutoJoinRefusedEvent -= SendGuildChangeAutoJoinRefused;
        m_popGuildCtrl.GuildChangeMemberGradeEvent -= SendGuildChangeMemberGrade;
        m_popGuildCtrl.GuildMandateEvent -= SendGuildMandate;
        m_popGuildCtrl.GuildDonationInfoEvent -= SendGuildDonationInfo;
        m_popGuildCtrl.GuildDonationWaterOfLifeEvent -= SendGuildDonationWaterOfLife;
        m_popGuildCtrl.GuildDonationUnOwnGoldEvent -= SendGuildDonationUnOwnGold;
        m_popGuildCtrl.GuildOwnBuffInfoEvent -= SendGuildOwnBuffInfo;
        m_popGuildCtrl.GuildOwnBuffReceiveEvent -= SendGuildOwnBuffReceive;
        m_popGuildCtrl.GuildOwnBuffLevelUpEvent -= SendGuildOwnBuffLevelUp;
        m_popGuildCtrl.GuildDungeonListEvent -= SendGuildDungeonList;
        m_popGuildCtrl.GuildDungeonInfoEvent -= SendGuildDungeonInfo;
        m_popGuildCtrl.GuildDungeonEnterEvent -= SendGuildDungeonEnter;
        m_popGuildCtrl.GuildProductListEvent -= SendGuildProductList;
        m_popGuildCtrl.GuildProductBuyEvent -= SendGuildProductBuy;
        m_popGuildCtrl.ToastingEvent -= DisplayToastMessage;
        m_popGuildCtrl.PlaySoundEvent -= PlaySound;
        m_popGuildCtrl.InquiryCharacterEvent -= InquiryCharacter;
        m_popGuildCtrl.GoWhisperEvent -= GoWhisper;
        m_popGuildCtrl.SetPopupPageEvent -= SetPopupPage;

        // Destroy only takes effect at the end of the frame, so detaching first removes the popup
        // from the canvas hierarchy at once.
        m_popGuildCtrl.transform.SetParent(null);
        UnityEngine.Object.Destroy(m_popGuildCtrl.gameObject);
        m_popGuildCtrl = null;

        // The camera toggle and the asset unload run only after the popup object has been
        // released, so the unload call comes after Destroy.
        ToggleMainCamera(true);

        UnloadUnusedAssets(false);
    }

    /// <summary>
    /// Opens the guild popup and jumps straight to the tab given by nIndex. The second argument
    /// passed to OpenGuild is fixed at 0.
    /// </summary>
    private void ShortCutGuild(int nIndex)
    {
        // The next line dereferences m_popGuildCtrl, so this call has to leave the field assigned.
        OpenGuildPopup();

        m_popGuildCtrl.OpenGuild(nIndex, 0);        
    }

    /// <summary>
    /// Validates the guild name on the client before any request leaves.
    /// </summary>
    public void SendGuildCreate(string sGuildName, bool bAutoAcceptApplication)
    {
        // If the name contains any entry from the name ban-word list, a centred toast is shown and
        // no create request is sent.
        if (ContainsBanWord(Config.instance.NameBanWordList, sGuildName))
        {
            DisplayToastMessage(Config.instance.Dic["A27_TXT_222"], 0, ToastPosition.Center);
        }
        else
        {
            _controller.SendGuildCreate(sGuildName, bAutoAcceptApplication);
        }        
    }

    /// <summary>
    /// Expects the guild popup to be open. The popup is updated with the new guild id first, then
    /// the HUD is refreshed to reflect the player's new guild.
    /// </summary>
    public void UpdateGuildCreate(string sGuildId)
    {
        m_popGuildCtrl.UpdateGuildCreate(sGuildId);

        UpdatePlayerHUD();
    }

    public void SendGuildMessageRegister(string sMessage)
    {
        _controller.SendGuildMessageRegister(sMessage);
    }

    public void UpdateGuildMessageRegister()
    {
        m_popGuildCtrl.UpdateGuildMessageRegister();
    }

    public void SendGuildDisbandCancellation()
    {
        _controller.SendGuildDisbandCancellation();
    }

    /// <summary>
    /// Guarded so a disband-cancel result that arrives with no popup open is ignored instead of
    /// touching a null controller.
    /// </summary>
    public void UpdateGuildDisbandCancellation()
    {
        if (m_popGuildCtrl != null)
        {
            m_popGuildCtrl.UpdateGuildDisbandCancellation();
        }
    }

    public void SendGuildDisband()
    {
        _controller.SendGuildDisband();
    }

    public void UpdateGuildDisband()
    {
        if (m_popGuildCtrl != null)
        {
            m_popGuildCtrl.UpdateGuildDisband();
        }
    }

    public void SendGuildExit()
    {
        _controller.SendGuildExit();
    }

    /// <summary>
    /// Leaving a guild changes what the HUD shows, so the HUD is refreshed after the popup handles
    /// the result.
    /// </summary>
    public void UpdateGuildExit()
    {
        m_popGuildCtrl.UpdateGuildExit();
        UpdatePlayerHUD();
    }
        
    public void SendGuildBanish(int nAccountHeroId)
    {
        _controller.SendGuildBanish(nAccountHeroId);
    }

    public void UpdateGuildBanish()
    {
        m_popGuildCtrl.UpdateGuildBanish();
    }

    public void SendGuildInfo()
    {
        _controller.SendGuildInfo();
    }

    public void UpdateGuildInfo()
    {
        if (m_popGuildCtrl != null)
        {
            m_popGuildCtrl.UpdateGuildInfo();
        }
    }

    public void SendGuildInfoOther(string sGuildId)
    {
        _controller.SendGuildInfoOther(sGuildId);
    }

    /// <summary>
    /// Forwards another guild's details to the popup; unlike UpdateGuildInfo, there is no null
    /// check here, so the popup must be open.
    /// </summary>
    public void UpdateGuildInfoOther(Guild guild)
    {
        m_popGuildCtrl.UpdateGuildInfoOther(guild);
    }

    public void SendGuildSearchByName(string sGuildName)
    {
        _controller.SendGuildSearchByName(sGuildName);
    }

    public void UpdateGuildSearchByName(GuildCard guildCard)
    {
        m_popGuildCtrl.UpdateGuildSearchByName(guildCard);
    }

    public void SendGuildRequestGuildList(bool bOnlyAutoJoinGuild)
    {
        _controller.SendGuildRequestGuildList(bOnlyAutoJoinGuild);
    }

    public void UpdateGuildRequestGuildList(PDGuild[] guilds)
    {
        m_popGuildCtrl.UpdateGuildRequestGuildList(guilds);
    }

    public void SendGuildRequestGuildMemberList()
    {
        _controller.SendGuildRequestGuildMemberList();
    }

    public void UpdateGuildRequestGuildMemberList()
    {
        if (m_popGuildCtrl != null)
        {
            m_popGuildCtrl.UpdateGuildRequestGuildMemberList();
        }
    }

    public void SendGuildRequestApplyUserList()
    {
        _controller.SendGuildRequestApplyUserList();
    }

    public void UpdateGuildRequestApplyUserList(PDGuildApplyUser[] pdAppUsers)
    {
        m_popGuildCtrl.UpdateGuildRequestApplyUserList(pdAppUsers);
    }

    public void SendGuildRequestGuildInviteList()
    {
        _controller.SendGuildRequestGuildInviteList();
    }

    public void UpdateGuildRequestGuildInviteList(PDGuild[] guilds)
    {
        m_popGuildCtrl.UpdateGuildRequestGuildInviteList(guilds);
    }
    
    public void SendGuildApply(string sGuildId)
    {
        _controller.SendGuildApply(sGuildId);
    }

    /// <summary>
    /// The HUD is refreshed before the popup update here. bIsMember is passed on so the popup can
    /// tell an immediate join from a pending application.
    /// </summary>
    public void UpdateGuildApply(bool bIsMember)
    {
        UpdatePlayerHUD();
        m_popGuildCtrl.UpdateGuildApply(bIsMember);        
    }

    public void SendGuildApplyAccept(int nAccountHeroId)
    {
        _controller.SendGuildApplyAccept(nAccountHeroId);
    }

    public void UpdateGuildApplyAccept()
    {
        m_popGuildCtrl.UpdateGuildApplyAccept();
    }

    public void SendGuildApplyRefuse(int nAccountHeroId)
    {
        _controller.SendGuildApplyRefuse(nAccountHeroId);
    }

    public void UpdateGuildApplyRefuse()
    {
        m_popGuildCtrl.UpdateGuildApplyRefuse();
    }

    public void SendGuildApplyRefuseAll()
    {
        _controller.SendGuildApplyRefuseAll();
    }

    public void UpdateGuildApplyRefuseAll()
    {
        m_popGuildCtrl.UpdateGuildApplyRefuseAll();
    }
        
    public void SendGuildInvite(int nAccountHeroId)
    {
        _controller.SendGuildInvite(nAccountHeroId);
    }

    /// <summary>
    /// The confirmation toast is shown even when the popup is closed; only the popup refresh
    /// depends on m_popGuildCtrl.
    /// </summary>
    public void UpdateGuildInvite()
    {
        // "길드 초대했습니다."
        DisplayToastMessage(Config.instance.Dic["A27_TXT_199"], 0, ToastPosition.Center);

        if (m_popGuildCtrl != null)
        {
            m_popGuildCtrl.UpdateGuildInvite();
        }
    }

    public void SendGuildInviteByName(string sHeroName)
    {
        _controller.SendGuildInviteByName(sHeroName);
    }

    /// <summary>
    /// Same flow as UpdateGuildInvite, but for invites sent by hero name.
    /// </summary>
    public void UpdateGuildInviteByName()
    {
        // "길드 초대했습니다."
        DisplayToastMessage(Config.instance.Dic["A27_TXT_199"], 0, ToastPosition.Center);

        if (m_popGuildCtrl != null)
        {
            m_popGuildCtrl.UpdateGuildInviteByName();
        }
    }

    public void SendGuildInviteAccept(string sGuildId)
    {
        _controller.SendGuildInviteAccept(sGuildId);
    }

    /// <summary>
    /// Accepting an invite makes the player a member, so the HUD refresh follows the popup update.
    /// </summary>
    public void UpdateGuildInviteAccept()
    {
        m_popGuildCtrl.UpdateGuildInviteAccept();
        UpdatePlayerHUD();
    }

    public void SendGuildInviteRefuse(string sGuildId)
    {
        _controller.SendGuildInviteRefuse(sGuildId);
    }

    public void UpdateGuildInviteRefuse()
    {
        m_popGuildCtrl.UpdateGuildInviteRefuse();
    }

    public void SendGuildInviteRefuseAll()
    {
        _controller.SendGuildInviteRefuseAll();
    }

    public void UpdateGuildInviteRefuseAll()
    {
        m_popGuildCtrl.UpdateGuildInviteRefuseAll();
    }

    public void SendGuildActiveJournal()
    {
        _controller.SendGuildActiveJournal();
    }

    public void UpdateGuildActiveJournal(PDGuildActiveLog[] activeLogs)
    {
        m_popGuildCtrl.UpdateGuildActiveJournal(activeLogs);
    }

    public void SendGuildChangeAutoJoin()
    {
        _controller.SendGuildChangeAutoJoin();
    }

    public void UpdateGuildChangeAutoJoin()
    {
        m_popGuildCtrl.UpdateGuildChangeAutoJoin();
    }

    public void SendGuildChangeAutoJoinRefused()
    {
        _controller.SendGuildChangeAutoJoinRefused();
    }

    public void UpdateGuildChangeAutoJoinRefused()
    {
        m_popGuildCtrl.UpdateGuildChangeAutoJoinRefused();
    }

    /// <summary>
    /// The grade value is passed through unchanged; any range check happens outside these methods.
    /// </summary>
    public void SendGuildChangeMemberGrade(int nAccountHoerId, int nGrade)
    {
        _controller.SendGuildChangeMemberGrade(nAccountHoerId, nGrade);
    }

    public void UpdateGuildChangeMemberGrade()
    {
        m_popGuildCtrl.UpdateGuildChangeMemberGrade();
    }

    public void SendGuildMandate(int nAccountHeroId)
    {
        _controller.SendGuildMandate(nAccountHeroId);
    }

    public void UpdateGuildMandate()
    {
        m_popGuildCtrl.UpdateGuildMandate();
    }

    /// <summary>
    /// Forwards an error condition to the guild popup only if one is open; with no popup, the call
    /// has no effect.
    /// </summary>
    public void GuildException()
    {
        if (m_popGuildCtrl != null)
        {
            m_popGuildCtrl.GuildException();
        }
    }

    /// <summary>
    /// Runs when the player's own application is accepted. The HUD refresh happens whether or not
    /// the popup is open, so membership shows even with the guild window closed.
    /// </summary>
    public void UpdateGuildApplicationAcceptEvent()
    {
        if (m_popGuildCtrl != null)
        {
            m_popGuildCtrl.UpdateGuildApplicationAcceptEvent();
        }

        UpdatePlayerHUD();

        Debug.Log("길드 가입 신청 수락");
    }

    public void UpdateGuildApplicationReceivedEvent()
    {
        if (m_popGuildCtrl != null)
        {
            m_popGuildCtrl.UpdateGuildApplicationReceivedEvent();
        }
    }

    /// <summary>
    /// Banishment and disbanding both remove membership. The popup update is optional, but the HUD
    /// refresh always runs.
    /// </summary>
    public void UpdateGuildBanishedEvent()
    {
        if (m_popGuildCtrl != null)
        {
            m_popGuildCtrl.UpdateGuildBanishedEvent();
        }

        UpdatePlayerHUD();
    }

    public void UpdateGuildDisbandedEvent()
    {
        if (m_popGuildCtrl != null)
        {
            m_popGuildCtrl.UpdateGuildDisbandedEvent();
        }

        UpdatePlayerHUD();
    }

    /// <summary>
    /// Handles an incoming guild invite. The popup, if open, refreshes its invite data.
    /// </summary>
    public void UpdateGuildInvitedEvent(bool bIsMember)
    {
        if (m_popGuildCtrl != null)
        {
            m_popGuildCtrl.UpdateGuildInvitedEvent();
        }

        // A player already in a guild only gets a HUD refresh. A player without a guild instead
        // gets the guild notice turned on for the bottom grid button.
        if (bIsMember)
        {
            UpdatePlayerHUD();
        }
        else
        {
            TurnBottomGridButton(ContentsNotice.Guild, true);
        }

        // "길드 초대를 받았습니다. "
        DisplayToastMessage(Config.instance.Dic["A27_TXT_220"], 0, ToastPosition.Center);
    }
    
    public void UpdateGuildMemberGradeChanged(int nGrade)
    {
        if (m_popGuildCtrl != null)
        {
            m_popGuildCtrl.UpdateGuildMemberGradeChanged(nGrade);
        }
    }

    /// <summary>
    /// Refreshes the overhead HUD of another hero who joined a guild. FindHero returning null, for
    /// example for a hero not currently loaded in the scene, leaves nothing to update.
    /// </summary>
    public void UpdateHeroGuildJoinedEvent(int nAccountHeroId)
    {
        CPlayerObject player = InGameController.Inst.FindHero(nAccountHeroId);

        if (player != null)
        {
            player.UpdateHud();
        }
    }

    /// <summary>
    /// Mirror of UpdateHeroGuildJoinedEvent for a hero leaving a guild.
    /// </summary>
    public void UpdateHeroGuildExitedEvent(int nAccountHeroId)
    {
        CPlayerObject player = InGameController.Inst.FindHero(nAccountHeroId);

        if (player != null)
        {
            player.UpdateHud();
        }
    }

    public void SendGuildDonationInfo()
    {
        _controller.SendGuildDonationInfo();
    }

    public void UpdateGuildDonationInfo()
    {
        m_popGuildCtrl.UpdateGuildDonationInfo();
    }

    public void SendGuildDonationWaterOfLife(int nCount)
    {
        _controller.SendGuildDonationWaterOfLife(nCount);
    }

    public void UpdateGuildDonationWaterOfLife()
    {
        m_popGuildCtrl.UpdateGuildDonationWaterOfLife();
    }

    public void SendGuildDonationUnOwnGold(int nCount)
    {
        _controller.SendGuildDonationUnOwnGold(nCount);
    }

    public void UpdateGuildDonationUnOwnGold()
    {
        m_popGuildCtrl.UpdateGuildDonationUnOwnGold();
    }

    public void SendGuildOwnBuffInfo()
    {
        _controller.SendGuildOwnBuffInfo();
    }

    public void UpdateGuildOwnBuffInfo()
    {
        m_popGuildCtrl.UpdateGuildOwnBuffInfo();
    }

    /// <summary>
    /// Sends both the buff id and the level, so the request names the exact buff tier to receive.
    /// </summary>
    public void SendGuildOwnBuffReceive(int nBuffId, int nLevel)
    {
        _controller.SendGuildOwnBuffReceive(nBuffId, nLevel);
    }

    /// <summary>
    /// Receiving a guild buff changes the player's active buffs.
    /// </summary>
    public void UpdateGuildOwnBuffReceive()
    {
        // The buff display is updated before the popup, so the buff display stays current even
        // though the next line dereferences m_popGuildCtrl without a check.
        UpdateBuffs();

        m_popGuildCtrl.UpdateGuildOwnBuffReceive();
    }

    public void SendGuildOwnBuffLevelUp(int nBuffId)
    {
        _controller.SendGuildOwnBuffLevelUp(nBuffId);
    }

    /// <summary>
    /// Only the new level is passed back; the popup is expected to know which buff was levelled.
    /// </summary>
    public void UpdateGuildOwnBuffLevelUp(int nLevel)
    {
        m_popGuildCtrl.UpdateGuildOwnBuffLevelUp(nLevel);
    }

    public void SendGuildDungeonEnter(int dungeonId)
    {
        _controller.SendGuildDungeonEnter(dungeonId);
    }

    public void SendGuildDungeonInfo(int dungeonId)
    {
        _controller.SendGuildDungeonInfo(dungeonId);
    }

    /// <summary>
    /// The response body and return code are passed through untouched, so the popup decides how to
    /// react to a non-success code.
    /// </summary>
    public void UpdateGuildDungeonInfo(GuildDungeonInfoResponseBody body, int returnCode)
    {
        m_popGuildCtrl.UpdateGuildDungeonInfo(body, returnCode);
    }

    public void SendGuildDungeonList()
    {
        _controller.SendGuildDungeonList();
    }

    public void UpdateGuildDungeonList(GuildDungeonListResponseBody body, int returnCode)
    {
        m_popGuildCtrl.UpdateGuildDungeonList(body, returnCode);
    }

    public void SendGuildProductList()
    {
        _controller.SendGuildProductList();
    }

    public void UpdateGuildProductList(PDAccountHeroGuildProductCount[] guildProductCounts)
    {
        m_popGuildCtrl.UpdateGuildProductList(guildProductCounts);
    }
    
    public void SendGuildProductBuy(int nProductId)
    {
        _controller.SendGuildProductBuy(nProductId);
    }

    /// <summary>
    /// After a guild product purchase, the popup gets the updated daily buy count.
    /// </summary>
    public void UpdateGuildProductBuy(int dailyBuyProductCount)
    {
        m_popGuildCtrl.UpdateGuildProductBuy(dailyBuyProductCount);
        // If MarbleInventorySlotList holds at least one entry after the purchase, the marble popup
        // is opened as well; with an empty list nothing more happens.
        if (MarbleInventorySlotList.Count > 0) OpenMarblePopup();
    }

    #endregion

    #region 미니맵

    /// <summary>
    /// Builds the map popup from the "gui_map" bundle and wires it to GameUI. Only one instance can
    /// exist at a time.
    /// </summary>
    public void OpenMapPopup()
    {
        // A second open request while the popup is up is ignored, which keeps the event hookups
        // below from being added twice.
        if (m_popMapCtrl != null)
        {
            return;
        }

        Debug.Log("OpenMapPopup");
        
        // 맵 팝업

        GameObject go = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_map", "PanelPopupMap"));

        // The instance is parented to the main canvas and reset. The zero offsets place its edges
        // on the prefab's anchors, with unit scale and no rotation.
        RectTransform rt = go.transform.GetComponent<RectTransform>();
        rt.name = "PanelPopupMap";
        rt.SetParent(m_trnfCanvas);
        rt.anchoredPosition3D = new Vector3(0, 0, 0);
        rt.offsetMax = new Vector2(0, 0);
        rt.offsetMin = new Vector2(0, 0);
        rt.localScale = new Vector3(1, 1, 1);
        rt.localEulerAngles = new Vector3(0, 0, 0);

        // The PopupMapControl on the instance becomes the single handle that CloseMapPopup later
        // releases.
        m_popMapCtrl = rt.GetComponent<PopupMapControl>();

        // The first map toggle stays usable only in Town or Region. In every other location, such
        // as any dungeon or battlefield, it is made non-interactable.
        if (InGameController.Inst.Location != PlayerLocation.Town
            && InGameController.Inst.Location != PlayerLocation.Region)
        {
            rt.Find("PopupBackground/Toggles/Toggle0").GetComponent<Toggle>().interactable = false;
        }

        // Callbacks the popup raises are routed to GameUI methods. Each one added here is removed
        // again in CloseMapPopup.
        m_popMapCtrl.PlaySound += PlaySound;
        m_popMapCtrl.GetPlayerLocationName += GetPlayerLocationName;
        m_popMapCtrl.DisplayToastMessage += DisplayToastMessage;
        m_popMapCtrl.Teleport += Teleport;
        m_popMapCtrl.RequestClosePopup += CloseMapPopup;

        Button btn = rt.Find("PopupBackground/ButtonClose").GetComponent<Button>();
        // Listeners already on the close button are cleared, so the button ends up with exactly
        // two listeners: the click sound, then the close.
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(PlayButtonSound);
        btn.onClick.AddListener(CloseMapPopup);

        // A global PopupClear broadcast also closes this popup, alongside the close button and the
        // popup's own RequestClosePopup event.
        PopupClear += CloseMapPopup;
    }

    /// <summary>
    /// Reverses OpenMapPopup and destroys the popup. It dereferences m_popMapCtrl directly, so it
    /// must only be reached while the popup is open.
    /// </summary>
    public void CloseMapPopup()
    {
        // Removed first so a later PopupClear does not try to close an already destroyed popup.
        PopupClear -= CloseMapPopup;

        m_popMapCtrl.PlaySound -= PlaySound;
        m_popMapCtrl.GetPlayerLocationName -= GetPlayerLocationName;
        m_popMapCtrl.DisplayToastMessage -= DisplayToastMessage;
        m_popMapCtrl.Teleport -= Teleport;
        m_popMapCtrl.RequestClosePopup -= CloseMapPopup;

        // Detached before Destroy because destruction is deferred to the end of the frame.
        // Clearing the field afterwards lets OpenMapPopup create a fresh instance next time.
        m_popMapCtrl.transform.SetParent(null);
        Destroy(m_popMapCtrl.gameObject);
        m_popMapCtrl = null;

        UnloadUnusedAssets(false);
    }

    /// <summary>
    /// Writes the current location name, as resolved by GetPlayerLocationName, into the minimap's
    /// title text.
    /// </summary>
    public void SetContinent()
    {
        m_trnfPanelMinimap.Find("Image/Text").GetComponent<Text>().text = GetPlayerLocationName();
    }

    /// <summary>
    /// Resolves the display name of the player's current location.
    /// </summary>
    public string GetPlayerLocationName()
    {
        // The default name comes from the continent whose id matches the selected character's
        // continent. A match is expected, since its Name is read right away.
        Continent continent = Config.instance.ContinentList.Find(
            item => item.ContinentId == Config.instance.SelectedPlayCharacter.ContinentId);

        string name = continent.Name;
        // Instanced locations override the continent name. Town, Region and any location without a
        // case keep the continent name.
        switch (InGameController.Inst.Location)
        {
            // Dungeon and SkyDungeon read the name from the active controller, cast to the
            // matching controller type. The other cases use fixed dictionary entries.
            case PlayerLocation.Dungeon:
                name = (InGameController.Inst as DungeonController).DungeonName;
                break;

            case PlayerLocation.ExpDungeon:
                name = Config.instance.Dic["A07_NAME_036"];
                break;
                
            case PlayerLocation.GoldDungeon:
                name = Config.instance.Dic["A07_NAME_037"];
                break;
                
            case PlayerLocation.CursedDock:
                name = Config.instance.Dic["A07_NAME_035"];
                break;

            case PlayerLocation.AnkouTomb:
                name = Config.instance.Dic["A10_NAME_003"];
                break;

            case PlayerLocation.BossAnnihilation:
                name = Config.instance.Dic["A10_NAME_004"];
                break;
                
            case PlayerLocation.TradeShip:
                name = Config.instance.Dic["A10_NAME_002"];
                break;

            case PlayerLocation.GouthanMine:
                name = Config.instance.Dic["LOCATION_NAME_012"];
                break;

            case PlayerLocation.FieldOfHonor:
                name = Config.instance.Dic["A09_NAME_001"];
                break;

            case PlayerLocation.ActualTraining:
                name = Config.instance.Dic["A10_NAME_015"];
                break;

            case PlayerLocation.Arena:
                name = Config.instance.Dic["A10_NAME_005"];
                break;

            case PlayerLocation.FallenCity:
                name = Config.instance.Dic["A07_NAME_038"];
                break;

            case PlayerLocation.SecretChamber:
                name = Config.instance.Dic["A07_NAME_039"];
                break;

            // The stored floor plus one is passed to the format string, so a stored
            // AbyssTowerFloor of 0 is shown with 1 and a stored 4 with 5.
            case PlayerLocation.AbyssTower:
                name = string.Format(Config.instance.Dic["A28_TXT_003"], Config.instance.SelectedPlayCharacter.AbyssTowerFloor + 1);
                break;

            case PlayerLocation.TeamBattleField:
                name = Config.instance.Dic["A10_TXT_190"];
                break;

            case PlayerLocation.GuildBattleField:
                name = Config.instance.Dic["A10_TXT_192"];
                break;

            case PlayerLocation.SkyDungeon:
                name = (InGameController.Inst as SkyDungeonController).DungeonName;
                break;
        }

        return name;
    }
    

    /// <summary>
    /// Binds the minimap HUD found under the minimap panel and initializes it with the scene name
    /// of the controlled view's object. Until this runs, m_minimapCtrl stays null and every minimap
    /// method below returns without doing anything.
    /// </summary>
    public void InitializeMinimap()
    {
        m_minimapCtrl = m_trnfPanelMinimap.GetComponentInChildren<MapViewHUD>();
        m_minimapCtrl.Initialize(InGameController.Inst.ControlledView.gameObject.scene.name);
    }

    /// <summary>
    /// Minimap icon methods all follow one pattern: a null check on m_minimapCtrl, then a single
    /// forward to MapViewHUD keyed by the given id. Monsters use a long id, NPCs and party members
    /// an int.
    /// </summary>
    public void CreatePlayerOnMap(Vector3 position, float fRotationY)
    {
        if (m_minimapCtrl == null)
        {
            return;
        }

        m_minimapCtrl.AddPlayerIcon(position, fRotationY);
    }

    public void UpdatePlayerOnMap(Vector3 position, float fRotationY)
    {
        if (m_minimapCtrl == null)
        {
            return;
        }

        m_minimapCtrl.UpdatePlayerIcon(position, fRotationY);
    }
    
    public void CreateMonsterOnMap(long lnMonsterId, Vector3 position)
    {
        if (m_minimapCtrl == null)
        {
            return;
        }

        m_minimapCtrl.AddMonsterIcon(lnMonsterId, position);
    }

    public void UpdateMonsterOnMap(long nMonsterId, Vector3 position)
    {
        if (m_minimapCtrl == null)
        {
            return;
        }

        m_minimapCtrl.UpdateMonsterIcon(nMonsterId, position);
    }

    public void RemoveMonsterOnMap(long nMonsterId)
    {
        if (m_minimapCtrl == null)
        {
            return;
        }

        m_minimapCtrl.RemoveMonsterIcon(nMonsterId);
    }

    /// <summary>
    /// bVisibleQuestMark is forwarded so the NPC icon can show or hide its quest marker.
    /// </summary>
    public void CreateNpcOnMap(int nNpcId, Vector3 position, bool bVisibleQuestMark)
    {
        if (m_minimapCtrl == null)
        {
            return;
        }

        m_minimapCtrl.AddNpcIcon(nNpcId, position, bVisibleQuestMark);
    }

    public void UpdateNpcOnMap(int nNpcId, Vector3 position, bool bVisibleQuestMark)
    {
        if (m_minimapCtrl == null)
        {
            return;
        }

        m_minimapCtrl.UpdateNpcIcon(nNpcId, position, bVisibleQuestMark);
    }

    public void RemoveNpcOnMap(int nNpcId)
    {
        if (m_minimapCtrl == null)
        {
            return;
        }

        m_minimapCtrl.RemoveNpcIcon(nNpcId);
    }

    public void CreatePartyMemberOnMap(int nAccountHeroId, Vector3 position)
    {
        if (m_minimapCtrl == null)
        {
            return;
        }

        m_minimapCtrl.AddPartyMemberIcon(nAccountHeroId, position);
    }

    /// <summary>
    /// Party member moves update the minimap and, when open, the map popup too.
    /// </summary>
    public void UpdatePartyMemberOnMap(int nAccountHeroId, Vector3 position)
    {
        if (m_minimapCtrl == null)
        {
            return;
        }

        m_minimapCtrl.UpdatePartyMemberIcon(nAccountHeroId, position);

        // This forward sits after the minimap null check, so the popup is only updated once the
        // minimap has been initialized.
        if (m_popMapCtrl != null)
            m_popMapCtrl.UpdatePartyMemberPosition(nAccountHeroId, position);
    }

    public void RemovePartyMemberOnMap(int nAccountHeroId)
    {
        if (m_minimapCtrl == null)
        {
            return;
        }

        m_minimapCtrl.RemovePartyMemberIcon(nAccountHeroId);
    }

    /// <summary>
    /// Clears every party member icon at once, for example when the party is disbanded, without
    /// needing individual ids.
    /// </summary>
    public void AllRemovePartyMemberOnMap()
    {
        if (m_minimapCtrl == null)
        {
            return;
        }

        m_minimapCtrl.AllRemovePartyMemberIcon();
    }

    /// <summary>
    /// Syncs the minimap's loading-user toggle with the stored "NotLoadingUserId" preference.
    /// </summary>
    public void UpdateUserLoadingToggleButton()
    {
        // The toggle is on when the preference is 0 or has never been saved, since 0 is the
        // default. Any other stored value, for example 1, turns it off.
        m_trnfPanelMinimap.Find("Image/LoadingUserToggle").GetComponent<Toggle>().isOn = PlayerPrefs.GetInt("NotLoadingUserId", 0) == 0 ? true : false;
    }

    #endregion
    
}
