/*
 * Holds the HUD's shared enums, helper types and delegates, and then handles several HUD tasks:
 * opening a web view, showing the VIP level-up effect, the HP potion buttons, a confirm popup with
 * a countdown, and the StoreKit product fetch. Potion state is read from and written to
 * Config.instance.SelectedPlayCharacter, and changes are reported through _controller. In StoreKit
 * mode the steps run in order: init with a public key name, then product requests in batches of 20
 * counted by m_nStoreKitGetProductCount, then UpdatePurchasePopup. Any failure along that chain
 * shows an alert whose button runs ClosePurchasePopup.
 */
using ClientCommon;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public partial class GameUI : MonoBehaviour
{
    #region Enums & Structs
    /// <summary>
    /// Values are grouped by hundreds per feature area, so nearby values belong to the same menu
    /// family. The refinery group subdivides by tens (1911-1913 reinforcement, 1921-1922 enchant,
    /// 1931-1933 inherit, 1941-1944 making).
    /// </summary>
    public enum Popup
    {
        Character = 100,
        Inventory = 101,
        Skill = 103,
        Tradition = 104,
        Flight = 105,
        Constellation = 106,
        
        AchievementTitle = 200,
        AchievementAll = 201,
        FameTitle = 300,
        Friend = 400,
        FriendBlock = 401,
        
        RankingBattlePower = 500,
        RankingLevel = 501,
        RankingGold = 502,
        RankingFieldOfHonor = 503,
        RankingAbyssTower = 504,

        Illustration = 600,
        ExchangeEssence = 610,
        
        LuxuryMarketLimit = 700,
        LuxuryMarketDaily = 701,
        LuxuryMarketConsumables = 702,
        LuxuryMarketEquipment = 703,
        LuxuryMarketDia = 704,

        QuestMain = 800,
        QuestDaily = 801,
        QuestSuppress = 802,
        
        PetGuard = 900,
        PetBead = 901,

        GameSetting = 1000,

        DungeonStory = 1100,
        DungeonDaily = 1101,
        DungeonParty = 1102,
        SkyDungeon = 1103,

        Training = 1200,
        TrainingChoral = 1201,
        TrainingSpecial = 1202,
        TrainingCloud = 1203,
        TrainingFOH = 1204,
        TrainingAbyss = 1205,

        ExchangeShop = 1300,
        ExchangeShopSell = 1301,
        ExchangeShopHistory = 1302, 
        
        GachaMarket = 1400,
        GachMarketWarehouse = 1401,
        GachMarketPetWarehouse = 1402,

        EventChargeBonus = 1500,
        EventPlusCard = 1501,
        EventDailyActivity = 1502,
        EventLevel = 1503,
        EventLogin = 1504,
        EventAccLoing = 1505,
        EventEverydayConn = 1506,
        EventExchangeCoupon = 1507,

        Growth = 1600,
        GrowthSet = 1601,

        Assignment = 1700,
        AssignmentPast = 1701,

        ExchangeDaily = 1800,
        ExchangeMagicPowder = 1801,
        
        Refinery = 1900,
        Reinforcement = 1911,
        ReinforcementElement = 1912,
        ReinforcementElementChange = 1913,
        Enchant = 1921,
        EnchantTranscend = 1922,
        Inherit = 1931,
        InheritElement = 1932,
        InheritRune = 1933,
        Making = 1941,
        MakingRuneMount = 1942,
        MakingRuneRemove = 1943,
        MakingMarble = 1944,

        Shop = 2000,
        ShopVariety = 2100,
        ShopVarietyGold = 2101,

        Guild = 2200,
        GuildTown = 2300,
        GuildManagement = 2310,
        GuildHouse = 2320,
        GuildDungeon = 2330,
        GuildShop = 2340,

        Chatting = 2500,

        SpecialEvent = 2600,
        NewServer = 2610,
        Package = 2620,
    }

    public enum EnSubQuestType
    {
        None,
        Daily,
        Supression,
    }

    /// <summary>
    /// Count is the last member and equals the number of real entries (7), so it can size arrays
    /// indexed by this enum. New entries must go before it.
    /// </summary>
    private enum ContentsNotice
    {
        Character,
        Achieve,
        Illust,
        Honor,
        Pet,
        Guild,
        Refinery,
        Count,
    }

    /// <summary>
    /// Damage entry for one hero, keyed by AccountHeroId. The name is resolved lazily by the
    /// HeroName getter rather than passed in.
    /// </summary>
    public class HeroDamageRanking
    {
        public int AccountHeroId;
        public int Damage;
        public DateTime LastDamageTime;
        /// <summary>
        /// Starts empty so the first HeroName read triggers a lookup.
        /// </summary>
        private string m_sHeroName = string.Empty;

        public HeroDamageRanking(int id, int damage, DateTime lastDamageTime)
        {
            AccountHeroId = id;
            Damage = damage;
            LastDamageTime = lastDamageTime;
        }

        /// <summary>
        /// Copy constructor that also copies the cached name, so the copy does not repeat the
        /// lookup.
        /// </summary>
        public HeroDamageRanking(HeroDamageRanking heroDamageRanking)
        {
            AccountHeroId = heroDamageRanking.AccountHeroId;
            m_sHeroName = heroDamageRanking.m_sHeroName;
            Damage = heroDamageRanking.Damage;
            LastDamageTime = heroDamageRanking.LastDamageTime;
        }

        public string HeroName
        {
            get
            {
                // A lookup runs when the cache is empty or still holds the localized fallback
                // text. A hero that was unknown earlier can therefore get its real name on a later
                // read.
                if (string.IsNullOrEmpty(m_sHeroName) || m_sHeroName.Equals(Config.instance.Dic["A10_TXT_153"]))
                {
                    // Lookup order: live hero object, then stored hero data, then the boss
                    // annihilation attacker table (only while at that location), then the fallback
                    // text.
                    if (null != InGameController.Inst.FindHero(AccountHeroId))
                    {
                        m_sHeroName = InGameController.Inst.FindHero(AccountHeroId).AccountHeroData.Name;
                    }
                    else if (null != InGameController.Inst.FindHeroData(AccountHeroId))
                    {
                        m_sHeroName = InGameController.Inst.FindHeroData(AccountHeroId).Name;
                    }
                    else if (PlayerLocation.BossAnnihilation == InGameController.Inst.Location && BossAnnihilationController.Inst.AttackerDic.ContainsKey(AccountHeroId))
                    {
                        m_sHeroName = BossAnnihilationController.Inst.AttackerDic[AccountHeroId];
                    }
                    else
                    {
                        m_sHeroName = Config.instance.Dic["A10_TXT_153"];
                    }
                }
                MonoBehaviour.print(m_sHeroName + " ::: " + InGameController.Inst.FindHeroData(AccountHeroId));
                return m_sHeroName;
            }
        }
    }
    /// <summary>
    /// Explicit values start at 1, so default(StatueType) is 0 and matches no member.
    /// </summary>
    public enum StatueType
    {
        ARENA = 1,
        GUILD = 2,
        NONE = 3,
    }

    public delegate void SceneChangeDelegate();
    public delegate void UpdateBattleFieldNoticeDelegate(bool bTeamBattleField);
    public delegate void UpdateMissionNoticeDelegate(bool bSpecialMission, bool bGouthanMine);
    public delegate void UpdateQuestNpcDelegate(int nNpcId, bool bVisible);
    public delegate void UpdateQuestPanelDelegate();

    /// <summary>
    /// Pairs a world position with a type tag and display text for one floating HUD label.
    /// </summary>
    private struct HUDText
    {
        public Vector3 position;
        public string Type;
        public string Text;
        public HUDText(Vector3 position, string sType, string sText)
        {
            this.position = position;
            this.Type = sType;
            this.Text = sText;
        }
    }
    #endregion

    /**
     * 웹뷰 객체를 불러온다.
     * @description 주소에 맞는 인앱웹을 불러온다.
     * @param {string} sUrl 주소
     */
    public void OpenWebView(string sUrl)
    {
        // The popup is parented under m_trnfCanvas and reset to zero position, rotation and
        // offsets with unit scale. This makes its rect match the anchor area set in the prefab.
        // Init then receives the URL.
        GameObject goWebView = Instantiate(Config.instance.LoadBundleAsset<GameObject>("popup", "PanelPopupWebview"));
        goWebView.transform.SetParent(m_trnfCanvas);
        RectTransform rtrnfWebView = goWebView.transform.GetComponent<RectTransform>();
        rtrnfWebView.name = "PanelPopupWebview";
        rtrnfWebView.SetParent(m_trnfCanvas);
        rtrnfWebView.anchoredPosition3D = new Vector3(0, 0f, 0f);
        rtrnfWebView.offsetMax = new Vector2(0, 0);
        rtrnfWebView.offsetMin = new Vector2(0, 0);
        rtrnfWebView.localScale = new Vector3(1, 1, 1);
        rtrnfWebView.localEulerAngles = new Vector3(0, 0, 0);
        rtrnfWebView.GetComponent<PopupWebviewControl>().Init(sUrl);
    }

    /// <summary>
    /// Spawns a self-destroying VIP level-up banner on the canvas. nVip is formatted into the
    /// localized VIP text template.
    /// </summary>
    public void ShowVipLevelUpEffect(int nVip)
    {
        Transform trnfEffect = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_vip", "LevelUpEffect")).transform;
        RectTransform rtrnfEffect = trnfEffect.GetComponent<RectTransform>();
        rtrnfEffect.name = "LevelUpEffect";
        rtrnfEffect.SetParent(canvas.transform);
        rtrnfEffect.anchoredPosition3D = new Vector3(0f, 0f, 0f);
        rtrnfEffect.localScale = new Vector3(1f, 1f, 1f);
        rtrnfEffect.localEulerAngles = new Vector3(0f, 0f, 0f);
        trnfEffect.Find("TextTitle").GetComponent<Text>().text = Config.instance.Dic["A23_TXT_071"];
        trnfEffect.Find("TextVip").GetComponent<Text>().text = string.Format(Config.instance.Dic["A23_TXT_001"], nVip.ToString());

        // The effect removes itself after 2 seconds, so callers never need to clean it up.
        Destroy(trnfEffect.gameObject, 2f);
    }

    /// <summary>
    /// Thin wrapper so the UI code sends the manual potion choice through _controller.
    /// </summary>
    private void SendPotionSetting(int nManualHpPotionId)
    {
        _controller.SendPotionSetting(nManualHpPotionId);
    }

    /// <summary>
    /// Runs when the auto potion toggle changes. The glow image follows the new state on every
    /// call.
    /// </summary>
    private void OnValueChangedAutoPotionToggle(bool bIsOn)
    {
        m_trnfPanelMenuRight.Find("ToggleAutoPotion/ImageEffect").gameObject.SetActive(bIsOn);

        if (bIsOn)
        {
            // Turning auto use on needs a configured potion (id not 0) with at least one in the
            // inventory. Otherwise a toast is shown, the toggle is forced back off, and the
            // request to turn it on is never sent.
            if (0 == Config.instance.SelectedPlayCharacter.AutomaticHpPotionId || 0 >= Config.instance.SelectedPlayCharacter.GetInventoryItemCount(Config.instance.SelectedPlayCharacter.AutomaticHpPotionId))
            {
                DisplayToastMessage(Config.instance.Dic["A02_TXT_178"], 0, ToastPosition.Center);

                SetHpPotionUseAutomatic(false);

                return;
            }
        }

        // Sent for a valid turn-on and for every turn-off.
        _controller.SendAutomaticUseHpPotion(bIsOn);
    }

    /// <summary>
    /// Uses one manual HP potion. It checks, in order: a potion is configured and in stock, then
    /// the player is alive, and only then uses the item.
    /// </summary>
    private void OnClickManualPotionButton()
    {
        // Ids of 0 or below mean no potion is assigned. This guard runs before the inventory
        // search below, which looks up the slot of that item.
        if (0 >= Config.instance.SelectedPlayCharacter.ManualHpPotionId || 0 >= Config.instance.SelectedPlayCharacter.GetInventoryItemCount(Config.instance.SelectedPlayCharacter.ManualHpPotionId))
        {
            DisplayToastMessage(Config.instance.Dic["A02_TXT_179"], 0, ToastPosition.Center);

            return;
        }

        PlayerControl playerControl = InGameController.Inst.FindPlayer().GetComponent<PlayerControl>();

        if (playerControl.Dead)
        {
            DisplayToastMessage(Config.instance.Dic["A02_TXT_183"], 0, ToastPosition.Center);

            return;
        }

        // Uses the slot of the first inventory entry whose SlotItemId matches the manual potion
        // id, with a quantity of 1.
        OnUseHeroItem(Config.instance.SelectedPlayCharacter.InventoryList.Find(item => { return item.SlotItemId == Config.instance.SelectedPlayCharacter.ManualHpPotionId; }).SlotNo, 1);
    }

    /// <summary>
    /// Stores the new potion ids on the character and redraws both potion buttons. For each button,
    /// the icon and count are shown only when an id is assigned (above 0). The dim overlay is shown
    /// when no id is assigned or the count is 0.
    /// </summary>
    public void SetHpPotionSlot(int nAutomaticHpPotionId, int nManualHpPotionId)
    {
        int nAutomaticHpPotionCount = Config.instance.SelectedPlayCharacter.GetInventoryItemCount(nAutomaticHpPotionId);
        int nManualHpPotionCount = Config.instance.SelectedPlayCharacter.GetInventoryItemCount(nManualHpPotionId);
        // The previous manual id must be read before it is overwritten below, because the resend
        // check at the end compares against it.
        int nPrevHpPotion = Config.instance.SelectedPlayCharacter.ManualHpPotionId;
        Config.instance.SelectedPlayCharacter.AutomaticHpPotionId = nAutomaticHpPotionId;
        Config.instance.SelectedPlayCharacter.ManualHpPotionId = nManualHpPotionId;
        m_trnfPanelMenuRight.Find("ToggleAutoPotion/ImagePotion").gameObject.SetActive(nAutomaticHpPotionId > 0);
        m_trnfPanelMenuRight.Find("ToggleAutoPotion/TextCount").gameObject.SetActive(nAutomaticHpPotionId > 0);
        m_trnfPanelMenuRight.Find("ToggleAutoPotion/ImageDim").gameObject.SetActive(nAutomaticHpPotionId <= 0 || 0 == nAutomaticHpPotionCount);
        m_trnfPanelMenuRight.Find("ButtonPotion/ImagePotion").gameObject.SetActive(nManualHpPotionId > 0);
        m_trnfPanelMenuRight.Find("ButtonPotion/TextCount").gameObject.SetActive(nManualHpPotionId > 0);
        m_trnfPanelMenuRight.Find("ButtonPotion/ImageDim").gameObject.SetActive(nManualHpPotionId <= 0 || 0 == nManualHpPotionCount);

        if (0 < nAutomaticHpPotionId)
        {
            // Icon asset names pad the id to four digits, for example id 12 gives "item_0012".
            m_trnfPanelMenuRight.Find("ToggleAutoPotion/ImagePotion").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + nAutomaticHpPotionId.ToString("0000"));
            m_trnfPanelMenuRight.Find("ToggleAutoPotion/TextCount").GetComponent<Text>().text = nAutomaticHpPotionCount.ToString();
        }

        if (0 < nManualHpPotionId)
        {
            m_trnfPanelMenuRight.Find("ButtonPotion/ImagePotion").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + nManualHpPotionId.ToString("0000"));
            m_trnfPanelMenuRight.Find("ButtonPotion/TextCount").GetComponent<Text>().text = nManualHpPotionCount.ToString();
        }

        // The setting is re-sent only when a previous manual potion existed, the id changed to
        // another positive id, and the new potion's count is 0 or below. Example: previous 5, new
        // 7 with count 0 sends 7, which was stored as ManualHpPotionId above.
        if (0 < nPrevHpPotion && nPrevHpPotion != nManualHpPotionId && 0 < nManualHpPotionId && 0 >= nManualHpPotionCount)
        {
            SendPotionSetting(Config.instance.SelectedPlayCharacter.ManualHpPotionId);
        }
    }

    /// <summary>
    /// Sets the auto potion toggle from code. It returns early when the toggle already matches, so
    /// no change event is raised without need.
    /// </summary>
    public void SetHpPotionUseAutomatic(bool bUseAutomatic)
    {
        Toggle trglAutoPotion = m_trnfCanvas.Find("PanelMenuRight/ToggleAutoPotion").GetComponent<Toggle>();

        if (trglAutoPotion.isOn == bUseAutomatic)
        {
            return;
        }
        // With no configured or in-stock auto potion the toggle ends up off, even when true was
        // requested.
        if (0 == Config.instance.SelectedPlayCharacter.AutomaticHpPotionId || 0 >= Config.instance.SelectedPlayCharacter.GetInventoryItemCount(Config.instance.SelectedPlayCharacter.AutomaticHpPotionId))
        {
            trglAutoPotion.isOn = false;
        }
        else
        {
            trglAutoPotion.isOn = bUseAutomatic;
        }
    }

    /// <summary>
    /// Opens a two-button alert under m_trnfCanvas. When flTime is above 0, sText is used as a
    /// format string whose {0} shows the seconds left, counted down by CountdownAlertPopup.
    /// </summary>
    private void AlertPopupWithCountdown(string sText, UnityEngine.Events.UnityAction applyEvent, UnityEngine.Events.UnityAction cancelEvent, float flTime)
    {
        RectTransform trnfAlert = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_party", "PopupAlert")).GetComponent<RectTransform>();
        trnfAlert.name = "PopupAlert";
        trnfAlert.SetParent(m_trnfCanvas);
        trnfAlert.anchoredPosition3D = Vector3.zero;
        trnfAlert.localScale = Vector3.one;
        trnfAlert.offsetMin = Vector2.zero;
        trnfAlert.offsetMax = Vector2.zero;
        trnfAlert.Find("PopupBackground/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A17_NAME_003"];
        trnfAlert.Find("PopupBackground/ButtonApply/Text").GetComponent<Text>().text = Config.instance.Dic["A17_BTN_036"];
        trnfAlert.Find("PopupBackground/ButtonCancel/Text").GetComponent<Text>().text = Config.instance.Dic["A17_BTN_037"];

        // A zero or negative time shows the text as is, with no countdown and no timeout.
        if (0 >= flTime)
        {
            trnfAlert.Find("PopupBackground/Display/Text").GetComponent<Text>().text = sText;
        }
        else
        {
            // The first text formats the float flTime, while the coroutine later formats whole
            // seconds.
            trnfAlert.Find("PopupBackground/Display/Text").GetComponent<Text>().text = string.Format(sText, flTime);
            StartCoroutine(CountdownAlertPopup(trnfAlert.gameObject, trnfAlert.Find("PopupBackground/Display/Text").GetComponent<Text>(), sText, flTime));
        }

        // Each button first clears old listeners, then adds in order: the caller's callback, the
        // click sound, and destruction of the popup. The close button gets the same handling as
        // cancel.
        trnfAlert.Find("PopupBackground/ButtonApply").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfAlert.Find("PopupBackground/ButtonApply").GetComponent<Button>().onClick.AddListener(applyEvent);
        trnfAlert.Find("PopupBackground/ButtonApply").GetComponent<Button>().onClick.AddListener(PlayButtonSound);
        trnfAlert.Find("PopupBackground/ButtonApply").GetComponent<Button>().onClick.AddListener(delegate
        {
            Destroy(trnfAlert.gameObject);
        });

        trnfAlert.Find("PopupBackground/ButtonCancel").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfAlert.Find("PopupBackground/ButtonCancel").GetComponent<Button>().onClick.AddListener(cancelEvent);
        trnfAlert.Find("PopupBackground/ButtonCancel").GetComponent<Button>().onClick.AddListener(PlayButtonSound);
        trnfAlert.Find("PopupBackground/ButtonCancel").GetComponent<Button>().onClick.AddListener(delegate
        {
            Destroy(trnfAlert.gameObject);
        });

        trnfAlert.Find("PopupBackground/ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfAlert.Find("PopupBackground/ButtonClose").GetComponent<Button>().onClick.AddListener(cancelEvent);
        trnfAlert.Find("PopupBackground/ButtonClose").GetComponent<Button>().onClick.AddListener(PlayButtonSound);
        trnfAlert.Find("PopupBackground/ButtonClose").GetComponent<Button>().onClick.AddListener(delegate
        {
            Destroy(trnfAlert.gameObject);
        });
    }

    /// <summary>
    /// Counts down once per frame by Time.deltaTime. The loop ends when the time reaches 0 or when
    /// the Text reference compares as null after the popup is destroyed by a button.
    /// </summary>
    private IEnumerator CountdownAlertPopup(GameObject goPopup, Text text, string format, float flTime)
    {
        float flRemainingTime = flTime;

        while(null != text && 0f < flRemainingTime)
        {
            yield return null;

            flRemainingTime -= Time.deltaTime;

            // Clamped at 0 so the last value shown is never negative.
            if (0f > flRemainingTime)
            {
                flRemainingTime = 0f;
            }

            if (null != text)
            {
                // Truncation to int shows whole seconds. For example, 4.98 seconds left shows 4.
                text.text = string.Format(format, (int)flRemainingTime);
            }
        }

        // On timeout the popup is removed here, and neither the apply nor the cancel callback
        // runs.
        Destroy(goPopup);

        yield break;
    }

    /// <summary>
    /// Mode 200 refreshes through the StoreKit chain first. Mode 100 and every other mode refresh
    /// the purchase popups directly.
    /// </summary>
    public void UpdatePurchaseProductList()
    {
        if (Config.instance.CurrentMode == 100)
        {
            UpdatePurchasePopup();
        }
        else if (Config.instance.CurrentMode == 200)
        {
            SendStoreKitInit();
        }
        else
        {
            UpdatePurchasePopup();
        }
    }

    /// <summary>
    /// Does nothing unless the current mode is 200. Once initialized, it skips init and goes
    /// straight to the product fetch.
    /// </summary>
    public void SendStoreKitInit()
    {
        if (Config.instance.CurrentMode == 200)
        {
            if (Config.instance.StorekitInitialized == false)
            {
                // The key name is picked by country, and for Japan and US also by exact bundle
                // identifier. A country or identifier that matches no branch sends no init
                // command, so the fetch does not start.
                if (Config.CountryType == EnCountryType.Taiwan)
                {
                    SendStoreKitInitNACommand("STORE_PUBLIC_KEY_TAIWAN");
                }
                else if (EnCountryType.Japan == Config.CountryType)
                {
                    // Public Key 별로 상용/테스트 분리
                    if (Application.bundleIdentifier.CompareTo("jp.telmelin.galmerel.JPstg") == 0)
                    {
                        SendStoreKitInitNACommand("STORE_PUBLIC_KEY_JAPAN_STAGING");
                    }
                    else if (Application.bundleIdentifier.CompareTo("jp.telmelin.flyfflegacy") == 0)
                    {
                        SendStoreKitInitNACommand("STORE_PUBLIC_KEY_JAPAN");
                    }
                }
                else if (EnCountryType.US == Config.CountryType)
                {
                    if (Application.bundleIdentifier == "com.telmelin.galmerel.USstg")
                    {
                        SendStoreKitInitNACommand("STORE_PUBLIC_KEY_US_STAGING");
                    }
                    else if (Application.bundleIdentifier == "com.telmelin.flyfflegacy")
                    {
                        SendStoreKitInitNACommand("STORE_PUBLIC_KEY_US");
                    }
                }
            }
            else
            {
                StoreKitGetProductBegin();
            }
        }        
    }

    /// <summary>
    /// A null key leaves the command's PublicKey untouched. Otherwise the given key name is
    /// assigned before Run.
    /// </summary>
    private void SendStoreKitInitNACommand(string sPublicKey = null)
    {
        StoreKitInitNACommand command = new StoreKitInitNACommand();
        command.Finished += new System.EventHandler(StoreKitInitNACommand_Finished);
        if(sPublicKey != null)
        {
            command.PublicKey = sPublicKey;
        }
        command.Run();
    }
    /// <summary>
    /// Errors are checked at two levels. A failed command uses command.error, and a failed response
    /// uses response.errorMessage. Both show an alert whose button closes the purchase popups.
    /// </summary>
    private void StoreKitInitNACommand_Finished(object sender, System.EventArgs e)
    {
        Debug.Log("StoreKitInitNACommand_Finished");

        StoreKitInitNACommand command = (StoreKitInitNACommand)sender;
        if (command.isOK == false)
        {
            Alert(command.error.Message, Config.instance.Dic["A03_BTN_011"], ClosePurchasePopup);
        }
        else
        {
            StoreKitInitNAResponse response = (StoreKitInitNAResponse)command.response;
            if (response.isOK == false)
            {
                Alert(response.errorMessage, Config.instance.Dic["A03_BTN_011"], ClosePurchasePopup);
            }
            else
            {
                // The flag is set only on full success, so later calls to SendStoreKitInit skip
                // init.
                Config.instance.StorekitInitialized = true;
                StoreKitGetProductBegin();
            }
        }
    }

    /// <summary>
    /// The batch counter must be reset before the first request, because SendStoreKitGetPurchase
    /// uses it to choose which 20 products to ask for.
    /// </summary>
    private void StoreKitGetProductBegin()
    {
        m_nStoreKitGetProductCount = 0;

        SendStoreKitGetPurchase();
    }

    /// <summary>
    /// Requests one batch of up to 20 product keys, starting at index m_nStoreKitGetProductCount *
    /// 20 of InAppProductList.
    /// </summary>
    private void SendStoreKitGetPurchase()
    {
        StoreKitGetProductsNACommand command = new StoreKitGetProductsNACommand();
        command.Finished += new System.EventHandler(StoreKitGetPurchaseNACommand_Finished);
        command.Products = new string[Config.instance.InAppProductList.Count];
        // The loop count is 20 while at least 20 products remain, and the remainder otherwise.
        // Example with 45 products: batch 0 takes 20, batch 1 takes 20, batch 2 takes 5.
        for (int i = 0, loopCount = (Config.instance.InAppProductList.Count - (m_nStoreKitGetProductCount * 20)) / 20 > 0 ? 20 : Config.instance.InAppProductList.Count - (m_nStoreKitGetProductCount * 20); i < loopCount; ++i)
        {
            command.Products[i] = Config.instance.InAppProductList[m_nStoreKitGetProductCount * 20 + i].InAppProductKey;
        }
        command.Run();
    }

    /// <summary>
    /// After each successful batch the counter is advanced and the next batch is requested until
    /// Count / 20 + 1 batches are done. For 45 products that is 3 batches. After the last batch the
    /// purchase popups are refreshed.
    /// </summary>
    public void StoreKitGetPurchaseNACommand_Finished(System.Object sender, System.EventArgs e)
    {
        StoreKitGetProductsNACommand command = (StoreKitGetProductsNACommand)sender;
        if (command.isOK == false)
        {
            Alert(command.error.Message, Config.instance.Dic["A03_BTN_011"], ClosePurchasePopup);
        }
        else
        {
            StoreKitGetProductsNAResponse response = (StoreKitGetProductsNAResponse)command.response;
            if (response.isOK == false)
            {
                Alert(response.errorMessage, Config.instance.Dic["A03_BTN_011"], ClosePurchasePopup);
            }
            else
            {
                m_nStoreKitGetProductCount++;
                if (m_nStoreKitGetProductCount < ((Config.instance.InAppProductList.Count / 20) + 1))
                {
                    SendStoreKitGetPurchase();
                }
                else
                {
                    UpdatePurchasePopup();
                }
            }
        }
    }

    /// <summary>
    /// Refreshes whichever purchase-related popups are open, and each one clears the loading state.
    /// </summary>
    private void UpdatePurchasePopup()
    {
        if (null != m_popLuxuryShopCtrl)
        {
            m_popLuxuryShopCtrl.Init();

            // A luxury market index of 0 means no page was requested. Any stored index is consumed
            // and reset to 0 after this refresh.
            if (0 < m_nLuxuryMarketPopupToggleIndex)
            {
                m_popLuxuryShopCtrl.DisplayMenuPage(m_nLuxuryMarketPopupToggleIndex);
            }

            m_nLuxuryMarketPopupToggleIndex = 0;
            SetLoading(false, true);
        }

        if (null != m_popRewardCtrl)
        {
            m_popRewardCtrl.Init();
            SetLoading(false, true);
        }

        if (null != m_popSpecialEvent)
        {
            m_popSpecialEvent.Init();

            // The special event index uses -1 for no request, and it is reset to -1 only after it
            // has been applied.
            if (-1 < m_nSpecialEventPopupToggleIndex)
            {
                m_popSpecialEvent.SetToggle("Toggle" + m_nSpecialEventPopupToggleIndex);
                m_nSpecialEventPopupToggleIndex = -1;
            }

            SetLoading(false, true);
        }
    }

    /// <summary>
    /// Closes every purchase popup that is open. This is the alert callback used by the StoreKit
    /// error paths.
    /// </summary>
    private void ClosePurchasePopup()
    {
        if (null != m_popLuxuryShopCtrl)
        {
            OnCloseLuxuryMarketPopup();
        }

        if (null != m_popRewardCtrl)
        {
            OnCloseRewardPopup();
        }

        if(null != m_popSpecialEvent)
        {
            CloseSpecialEventPopup();
        }
    }

    /// <summary>
    /// Forwards the small potion battle preference to _controller without any UI checks.
    /// </summary>
    public void SendSmallPotionPreferenceBattleSetting()
    {
        _controller.SendSmallPotionPreferenceBattleSetting();
    }
}
