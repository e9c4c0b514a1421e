/*
 * Runs a guild management popup with two tabs picked by toggles: a donation tab, where the player
 * chooses how many units of water of life or gold to give, and a buff tab, which lists guild buffs
 * to receive or upgrade. EntryAction must run first. It finds the parent PopupGuildControl, which
 * handles every server request, toast message and prefab lookup, and then selects the starting
 * tab. ChangeDisplay creates each tab's content from a prefab the first time it is shown, runs
 * that tab's Init method once, and after that only shows or hides it. Each click is checked
 * against local Config.instance data before anything is sent, and the public Update methods reset
 * counts or rebuild cards and then redraw.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Every widget is found by its hierarchy path, starting from this transform or from an
/// instantiated tab root. If a prefab child is renamed, the matching Find returns null and the
/// GetComponent call after it throws.
/// </summary>
public class PopupGuildHouseManagementControl : MonoBehaviour 
{
    #region SerializeField
    #endregion

    #region Constant & readonly	
    /// <summary>
    /// Tab count: index 0 is donation and index 1 is buffs. It sizes both display arrays and the
    /// toggle loops, so children Toggle0 and Toggle1 must exist under Toggles.
    /// </summary>
    private const int k_nDisplayCount = 2;
    #endregion

    #region Public & Hide Variable
    #endregion

    #region Private & Protected Variable	
    private PopupGuildControl m_guildControl;

    /// <summary>
    /// Tab prefabs, filled by LoadResource or on demand in ChangeDisplay. m_trnfDisplay holds the
    /// instantiated copies, and each entry stays null until its tab is first shown.
    /// </summary>
    private GameObject[] m_objDisplay = new GameObject[k_nDisplayCount];
    private Transform[] m_trnfDisplay = new Transform[k_nDisplayCount];

    /// <summary>
    /// Holds the two donation entries under the literal keys 1 and 2. Every lookup and the switch
    /// cases use these keys, so the code relies on WATER_OF_LIFE and UN_OWN_GOLD casting to 1 and
    /// 2.
    /// </summary>
    private Dictionary<int, GuildDonationEntry> m_donationEntryDic = new Dictionary<int, GuildDonationEntry>();
    private int m_nDisplayIndex;
    /// <summary>
    /// Selected quantities are counted in units of an entry's Amount, not in raw items or gold.
    /// They never go below 0 through the minus buttons, and the public Update methods reset them to
    /// 0.
    /// </summary>
    private int m_nWaterDonationCount;
    private int m_nGoldDonationCount;

    private Transform m_trnfBuffSelectImage;
    private Transform m_trnfBuffContent;
    private GameObject m_objGuildBuff;
    /// <summary>
    /// Card order under m_trnfBuffContent follows this list's order, and card 0 is the default
    /// selection.
    /// </summary>
    private List<GuildBuff> m_guildBuffList;
    /// <summary>
    /// Stays null until a card is clicked or UpdateGuildBuffDisplay picks the first card.
    /// </summary>
    private GuildBuff m_selectedGuildBuff;
    private Coroutine m_updatingBuff;

    /// <summary>
    /// Set to the cost of the buff most recently requested in ReceiveGuildBuff.
    /// </summary>
    private int m_nConsumGuildPoint;
    #endregion

    // Use this for initialization
    void Awake() 
    {
        // The coroutine yields before each prefab lookup, so GetDisplayObject first runs after a
        // fixed update rather than inside Awake. That matters because it uses m_guildControl,
        // which is only assigned in EntryAction.
        StartCoroutine(LoadResource());

        InitTransform();
        InitString();
        InitToggle();
    }

    #region Init
    void InitTransform()
    {
    }

    void InitString()
    {
        // All six buttons close this popup and ask the parent guild control to open another screen
        // in its place.
        Transform trnfToggles = transform.Find("Toggles");

        trnfToggles.Find("Button0/Label").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_010"];
        trnfToggles.Find("Button0").GetComponent<Button>().onClick.RemoveAllListeners();
        // Destroy only marks the popup for removal at the end of the frame, so the OpenGuild call
        // after it still runs in this handler.
        trnfToggles.Find("Button0").GetComponent<Button>().onClick.AddListener(() =>
            {
                Destroy(gameObject);

                // 지도자 > 길드 정보
                m_guildControl.OpenGuild((int)GuildType.GMASTER, 0);
            });

        trnfToggles.Find("Button1/Label").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_012"];
        trnfToggles.Find("Button1").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfToggles.Find("Button1").GetComponent<Button>().onClick.AddListener(() =>
            {
                Destroy(gameObject);

                // 지도자 > 길드원 관리
                m_guildControl.OpenGuild((int)GuildType.GMASTER, 1);
            });

        trnfToggles.Find("Button2/Label").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_011"];
        trnfToggles.Find("Button2").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfToggles.Find("Button2").GetComponent<Button>().onClick.AddListener(() =>
            {
                Destroy(gameObject);

                // 지도자 > 길드 장비
                m_guildControl.OpenGuild((int)GuildType.GMASTER, 2);
            });

        trnfToggles.Find("Button3/Label").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_013"];
        trnfToggles.Find("Button3").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfToggles.Find("Button3").GetComponent<Button>().onClick.AddListener(() =>
            {
                Destroy(gameObject);

                // 지도자 > 길드 마크
                m_guildControl.OpenGuild((int)GuildType.GMASTER, 3);
            });

        trnfToggles.Find("Toggle0/Label").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_050"];
        trnfToggles.Find("Toggle1/Label").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_051"];

        trnfToggles.Find("Button4/Label").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_057"];
        trnfToggles.Find("Button4").GetComponent<Button>().onClick.RemoveAllListeners();
        // Unlike the four buttons above, these pass numeric codes instead of a GuildType value,
        // always with sub-index 0.
        trnfToggles.Find("Button4").GetComponent<Button>().onClick.AddListener(() =>
            {
                Destroy(gameObject);

                m_guildControl.OpenGuild(30, 0);
            });

        trnfToggles.Find("Button5/Label").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_055"];
        trnfToggles.Find("Button5").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfToggles.Find("Button5").GetComponent<Button>().onClick.AddListener(() =>
            {
                Destroy(gameObject);

                m_guildControl.OpenGuild(40, 0);
            });
    }

    /// <summary>
    /// Wires the left tab toggles. Either direction restyles the label, but only turning a toggle
    /// on changes the shown tab or sends a request.
    /// </summary>
    void InitToggle()
    {
        Transform trnfToggles = transform.Find("Toggles");

        for (int i = 0; i < k_nDisplayCount; i++)
        {
            // A C# for-loop shares one variable across iterations, so the lambda needs this
            // per-iteration copy. Without it, every toggle would see the final value 2 and index
            // out of range.
            int _i = i;

            trnfToggles.Find("Toggle" + _i).GetComponent<Toggle>().onValueChanged.AddListener((value) =>
                {
                    if (value)
                    {
                        OnChangeLeftToggleValue(_i);
                    }
                    else
                    {
                        OffChangeLeftToggleValue(_i);
                    }
                });
        }
    }   
    #endregion

    #region Method
    /// <summary>
    /// Preloads both tab prefabs one fixed update apart so ChangeDisplay can instantiate without a
    /// lookup. If a slot is still empty when it is needed, ChangeDisplay fetches it itself.
    /// </summary>
    IEnumerator LoadResource()
    {
        for (int i = 0; i < k_nDisplayCount; i++)
        {
            yield return new WaitForFixedUpdate();

            m_objDisplay[i] = GetDisplayObject(i);
        }
    }

    /// <summary>
    /// Public entry point, and it must be called before any tab is used. For example,
    /// EntryAction(1) opens the buff tab and restyles Toggle0 as off.
    /// </summary>
    public void EntryAction(int nToggleIndex)
    {
        // The toggle handlers, the donation and buff requests and GetDisplayObject all dereference
        // this field.
        m_guildControl = transform.GetComponentInParent<PopupGuildControl>();

        // Setting isOn fires the InitToggle listener only if the value actually changes. The loop
        // below still applies the styling and display to both toggles, so the result is right even
        // if Toggle nToggleIndex was already on.
        transform.Find("Toggles/Toggle" + nToggleIndex).GetComponent<Toggle>().isOn = true;

        for (int i = 0; i < k_nDisplayCount; i++)
        {
            if(i == nToggleIndex)
            {
                OnChangeLeftToggleValue(i);
            }
            else
            {
                OffChangeLeftToggleValue(i);
            }
        }
    }

    /// <summary>
    /// Order matters here: m_nDisplayIndex must be updated before ChangeDisplay, which reads it to
    /// pick the tab.
    /// </summary>
    void OnChangeLeftToggleValue(int nDisplayIndex)
    {
        Toggle toggle = transform.Find("Toggles/Toggle" + nDisplayIndex).GetComponent<Toggle>();

        ChangeToggleLabel(toggle);

        m_nDisplayIndex = nDisplayIndex;

        ChangeDisplay();

        switch (nDisplayIndex)
        {
            case 0:
                // Donation info is requested every time this tab is turned on. The buff tab sends
                // its request only once, from InitGuildBuff, when its content is first created.
                m_guildControl.SendGuildDonationInfo();
                break;

            case 1:
                break;
        }
    }

    void OffChangeLeftToggleValue(int nDisplayIndex)
    {
        Toggle toggle = transform.Find("Toggles/Toggle" + nDisplayIndex).GetComponent<Toggle>();

        ChangeToggleLabel(toggle);
    }

    /// <summary>
    /// Restyles a label from the toggle's current isOn state, so it must run after isOn has been
    /// set.
    /// </summary>
    void ChangeToggleLabel(Toggle toggle)
    {
        Text txtLabel = toggle.transform.Find("Label").GetComponent<Text>();

        if (toggle.isOn)
        {
            txtLabel.fontSize = 33;
            // Matching resizeTextMaxSize to fontSize keeps best-fit text from growing past the
            // intended size.
            txtLabel.resizeTextMaxSize = 33;
            txtLabel.color = new Color32(109, 60, 30, 255);
            txtLabel.GetComponent<Outline>().enabled = true;
        }
        else
        {
            txtLabel.fontSize = 30;
            txtLabel.resizeTextMaxSize = 30;
            txtLabel.color = new Color32(219, 167, 113, 255);
            txtLabel.GetComponent<Outline>().enabled = false;
        }
    }

    /// <summary>
    /// Hides every instantiated tab, then shows the one at m_nDisplayIndex, creating it the first
    /// time.
    /// </summary>
    void ChangeDisplay()
    {
        for (int i = 0; i < m_trnfDisplay.Length; i++)
        {
            if (m_trnfDisplay[i] != null)
            {
                m_trnfDisplay[i].gameObject.SetActive(false);
            }
        }

        if (m_trnfDisplay[m_nDisplayIndex] == null)
        {
            if (m_objDisplay[m_nDisplayIndex] == null)
            {
                // Covers the case where LoadResource has not yet filled this slot.
                m_objDisplay[m_nDisplayIndex] = GetDisplayObject(m_nDisplayIndex);
            }

            m_trnfDisplay[m_nDisplayIndex] = Instantiate(m_objDisplay[m_nDisplayIndex]).transform;
            // SetParent keeps world position by default, so the anchored position and scale are
            // reset right after it.
            m_trnfDisplay[m_nDisplayIndex].SetParent(transform);

            m_trnfDisplay[m_nDisplayIndex].GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            m_trnfDisplay[m_nDisplayIndex].GetComponent<RectTransform>().localScale = Vector3.one;

            // The Init methods run only at first instantiation. That is why the listeners they add
            // without RemoveAllListeners do not pile up when the tab is switched back and forth.
            switch (m_nDisplayIndex)
            {
                case 0:
                    InitGuildDonation();
                    break;

                case 1:
                    InitGuildBuff();
                    break;
            }
        }
        else
        {
            m_trnfDisplay[m_nDisplayIndex].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Builds the static parts of the donation tab. Dynamic values such as holdings, counts and
    /// guild totals are filled later by UpdateGuildDonationDisplay.
    /// </summary>
    void InitGuildDonation()
    {
        Transform trnfBase = m_trnfDisplay[0];

        // Dictionary.Add throws on a key that already exists, so the map is cleared before it is
        // refilled.
        m_donationEntryDic.Clear();
        // List.Find returns null when no entry has this EntryId. The first Amount lookup below
        // would then throw.
        m_donationEntryDic.Add(1, Config.instance.GuildDonationEntryList.Find((gd) =>
            {
                return gd.EntryId == (int)GuildDonationType.WATER_OF_LIFE;
            }));
        m_donationEntryDic.Add(2, Config.instance.GuildDonationEntryList.Find((gd) =>
            {
                return gd.EntryId == (int)GuildDonationType.UN_OWN_GOLD;
            }));

        // Section 0
        trnfBase.Find("Section0/ImageGuildNameBg/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A27_TXT_109"],
            Config.instance.SelectedPlayCharacter.Guild.Level, Config.instance.SelectedPlayCharacter.Guild.Name);
        trnfBase.Find("Section0/ImageInfoBg/TextMaster").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_110"];
        trnfBase.Find("Section0/ImageInfoBg/TextMemberCount").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_111"];
        trnfBase.Find("Section0/ImageInfoBg/TextPoint").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_113"];

        // Section 1
        trnfBase.Find("Section1/ImageBanner/Text").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_114"];
        trnfBase.Find("Section1/ImageWaterDonationBg/TextDesc0").GetComponent<Text>().text = string.Format(
            Config.instance.Dic["A27_TXT_118"], m_donationEntryDic[(int)GuildDonationType.WATER_OF_LIFE].Amount);
        trnfBase.Find("Section1/ImageWaterDonationBg/TextDesc1").GetComponent<Text>().text = string.Format(
            Config.instance.Dic["A27_TXT_119"], m_donationEntryDic[(int)GuildDonationType.WATER_OF_LIFE].GuildPoint);
        trnfBase.Find("Section1/ImageGoldDonationBg/TextDesc0").GetComponent<Text>().text = string.Format(
            Config.instance.Dic["A27_TXT_118"], m_donationEntryDic[(int)GuildDonationType.UN_OWN_GOLD].Amount);
        trnfBase.Find("Section1/ImageGoldDonationBg/TextDesc1").GetComponent<Text>().text = string.Format(
            Config.instance.Dic["A27_TXT_119"], m_donationEntryDic[(int)GuildDonationType.UN_OWN_GOLD].GuildPoint);

        trnfBase.Find("Section1/ImageWaterDonationBg/ButtonDonation/Text").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_052"];
        trnfBase.Find("Section1/ImageGoldDonationBg/ButtonDonation/Text").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_052"];
        trnfBase.Find("Section1/ImageWaterDonationBg/ButtonDonation").GetComponent<Button>().onClick.AddListener(() =>
            {
                DonateWaterOfLife();
            });
        trnfBase.Find("Section1/ImageGoldDonationBg/ButtonDonation").GetComponent<Button>().onClick.AddListener(() =>
            {
                DonateUnOwnGold();
            });
        // Opens the parent's quantity calculator for this donation type. SetDonationCount is the
        // public method that takes an entry id and a value and applies the same limits.
        trnfBase.Find("Section1/ImageWaterDonationBg/ButtonQuantity").GetComponent<Button>().onClick.AddListener(() =>
            {
                m_guildControl.OpenCalculatorPopup((int)GuildDonationType.WATER_OF_LIFE);
            });
        trnfBase.Find("Section1/ImageGoldDonationBg/ButtonQuantity").GetComponent<Button>().onClick.AddListener(() =>
            {
                m_guildControl.OpenCalculatorPopup((int)GuildDonationType.UN_OWN_GOLD);
            });
        trnfBase.Find("Section1/ImageWaterDonationBg/ButtonQuantity/ButtonMinus").GetComponent<Button>().onClick.AddListener(() =>
            {
                SubtractDonationCount((int)GuildDonationType.WATER_OF_LIFE);
            });
        trnfBase.Find("Section1/ImageWaterDonationBg/ButtonQuantity/ButtonPlus").GetComponent<Button>().onClick.AddListener(() =>
            {
                AddDonationCount((int)GuildDonationType.WATER_OF_LIFE);
            });
        trnfBase.Find("Section1/ImageGoldDonationBg/ButtonQuantity/ButtonMinus").GetComponent<Button>().onClick.AddListener(() =>
            {
                SubtractDonationCount((int)GuildDonationType.UN_OWN_GOLD);
            });
        trnfBase.Find("Section1/ImageGoldDonationBg/ButtonQuantity/ButtonPlus").GetComponent<Button>().onClick.AddListener(() =>
            {
                AddDonationCount((int)GuildDonationType.UN_OWN_GOLD);
            });
    }

    /// <summary>
    /// Redraws everything that depends on live data. It needs display 0 and m_donationEntryDic, so
    /// it must not run before InitGuildDonation.
    /// </summary>
    void UpdateGuildDonationDisplay()
    {
        Transform trnfBase = m_trnfDisplay[0];

        // Section0
        trnfBase.Find("Section0/ImageInfoBg/TextMaster/TextValue").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Guild.MasterName;
        trnfBase.Find("Section0/ImageInfoBg/TextMemberCount/TextValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A27_TXT_112"],
            Config.instance.SelectedPlayCharacter.Guild.MemberCount, Config.instance.GameConfig.GuildMemberMaxCount);
        // With the custom format "#,###,##0", a value of 1234567 shows as "1,234,567" and 0 shows
        // as "0".
        trnfBase.Find("Section0/ImageInfoBg/TextPoint/TextValue").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Guild.GuildPoint.ToString("#,###,##0");

        // Section 1
        trnfBase.Find("Section1/ImageWaterDonationBg/TextPossession").GetComponent<Text>().text = string.Format(
            Config.instance.Dic["A27_TXT_115"], CatchItemCount((int)ItemID.VALUABLE_WATER_OF_LIFE));
        // Shows the day's donation count against DailyLimit. The quantity caps below use RealLimit
        // instead.
        trnfBase.Find("Section1/ImageWaterDonationBg/TextDonation").GetComponent<Text>().text = string.Format(
            Config.instance.Dic["A27_TXT_116"], m_donationEntryDic[(int)GuildDonationType.WATER_OF_LIFE].DonationCount, m_donationEntryDic[(int)GuildDonationType.WATER_OF_LIFE].DailyLimit);
        trnfBase.Find("Section1/ImageGoldDonationBg/TextPossession").GetComponent<Text>().text = string.Format(
            Config.instance.Dic["A27_TXT_115"], Config.instance.SelectedPlayCharacter.Gold.ToString("#,###,##0"));
        trnfBase.Find("Section1/ImageGoldDonationBg/TextDonation").GetComponent<Text>().text = string.Format(
            Config.instance.Dic["A27_TXT_116"], m_donationEntryDic[(int)GuildDonationType.UN_OWN_GOLD].DonationCount, m_donationEntryDic[(int)GuildDonationType.UN_OWN_GOLD].DailyLimit);

        UpdateDonationCountDisplay();

        trnfBase.Find("ImageGoldBg/TextValue").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Guild.Gold.ToString("#,###,##0");
        trnfBase.Find("ImageWaterBg/TextValue").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Guild.Water.ToString("#,###,##0");
    }

    /// <summary>
    /// Raises a count by one only while the total cost stays within holdings and the count stays
    /// below RealLimit. The label is refreshed either way.
    /// </summary>
    void AddDonationCount(int nDonationEntryId)
    {
        switch (nDonationEntryId)
        {
            case 1:
                // Example: with Amount 10, 35 items held and a count of 3, the next step would
                // cost (3+1)*10 = 40, which exceeds 35, so the count stays at 3.
                if (CatchItemCount((int)ItemID.VALUABLE_WATER_OF_LIFE) >= (m_nWaterDonationCount + 1) * m_donationEntryDic[(int)GuildDonationType.WATER_OF_LIFE].Amount &&
                    m_nWaterDonationCount < m_donationEntryDic[(int)GuildDonationType.WATER_OF_LIFE].RealLimit)
                {
                    m_nWaterDonationCount++;
                }
                break;
            case 2:
                if (Config.instance.SelectedPlayCharacter.Gold >= (m_nGoldDonationCount + 1) * m_donationEntryDic[(int)GuildDonationType.UN_OWN_GOLD].Amount &&
                    m_nGoldDonationCount < m_donationEntryDic[(int)GuildDonationType.UN_OWN_GOLD].RealLimit)
                {
                    m_nGoldDonationCount++;
                }
                break;
        }

        UpdateDonationCountDisplay();
    }

    /// <summary>
    /// Lowers a count by one but never below zero, then refreshes the quantity labels.
    /// </summary>
    void SubtractDonationCount(int nDonationEntryId)
    {
        switch (nDonationEntryId)
        {
            case 1:
                if (0 < m_nWaterDonationCount)
                {
                    m_nWaterDonationCount--;
                }
                break;
            case 2:
                if (0 < m_nGoldDonationCount)
                {
                    m_nGoldDonationCount--;
                }
                break;
        }

        UpdateDonationCountDisplay();
    }

    void UpdateDonationCountDisplay()
    {
        Transform trnfBase = m_trnfDisplay[0];

        trnfBase.Find("Section1/ImageWaterDonationBg/ButtonQuantity/TextValue").GetComponent<Text>().text = m_nWaterDonationCount.ToString("#,##0");
        trnfBase.Find("Section1/ImageGoldDonationBg/ButtonQuantity/TextValue").GetComponent<Text>().text = m_nGoldDonationCount.ToString("#,##0");
    }

    /// <summary>
    /// Sets a count directly and clamps it to min(holdings / Amount, RealLimit). Only the upper
    /// bound is enforced.
    /// </summary>
    public void SetDonationCount(int nSetValueIndex, int nValue) 
    {
        switch (nSetValueIndex)
        {
            case 1:
                // Worked example: 35 items held and Amount 10 give 35/10 = 3 by integer division.
                // With RealLimit 5 the cap is 3, so a request of 7 becomes 3. An Amount of 0 would
                // throw DivideByZeroException.
                long nRealLimitWater = CatchItemCount((int)ItemID.VALUABLE_WATER_OF_LIFE) / m_donationEntryDic[(int)GuildDonationType.WATER_OF_LIFE].Amount > m_donationEntryDic[(int)GuildDonationType.WATER_OF_LIFE].RealLimit ?
                    m_donationEntryDic[(int)GuildDonationType.WATER_OF_LIFE].RealLimit : CatchItemCount((int)ItemID.VALUABLE_WATER_OF_LIFE) / m_donationEntryDic[(int)GuildDonationType.WATER_OF_LIFE].Amount;

                if (nValue > nRealLimitWater)
                {
                    nValue = (int)nRealLimitWater;
                }

                m_nWaterDonationCount = nValue;
                break;

            case 2:
                long nRealLimitGold = Config.instance.SelectedPlayCharacter.Gold / m_donationEntryDic[(int)GuildDonationType.UN_OWN_GOLD].Amount > m_donationEntryDic[(int)GuildDonationType.UN_OWN_GOLD].RealLimit ?
                    m_donationEntryDic[(int)GuildDonationType.UN_OWN_GOLD].RealLimit : Config.instance.SelectedPlayCharacter.Gold / m_donationEntryDic[(int)GuildDonationType.UN_OWN_GOLD].Amount;

                if (nValue > nRealLimitGold)
                {
                    nValue = (int)nRealLimitGold;
                }

                m_nGoldDonationCount = nValue;
                break;
        }

        UpdateDonationCountDisplay();
    }

    /// <summary>
    /// Checks a positive count, then RealLimit, then holdings, showing the first failing message
    /// and returning. The checks run against current values at send time, because inventory may
    /// have changed since the count was picked.
    /// </summary>
    void DonateWaterOfLife()
    {
        if (m_nWaterDonationCount <= 0)
        {
            m_guildControl.DisplayToasting(Config.instance.Dic["A27_TXT_218"]);

            return;
        }

        if (m_donationEntryDic[(int)GuildDonationType.WATER_OF_LIFE].RealLimit < m_nWaterDonationCount)
        {
            m_guildControl.DisplayToasting(Config.instance.Dic["A27_TXT_124"]);

            return;
        }

        if (CatchItemCount((int)ItemID.VALUABLE_WATER_OF_LIFE) < m_nWaterDonationCount * m_donationEntryDic[(int)GuildDonationType.WATER_OF_LIFE].Amount)
        {
            m_guildControl.DisplayToasting(Config.instance.Dic["A27_TXT_122"]);

            return;
        }

        m_guildControl.SendGuildDonationWaterOfLife(m_nWaterDonationCount);
    }

    /// <summary>
    /// The same three checks as DonateWaterOfLife, but holdings come from the character's Gold.
    /// </summary>
    void DonateUnOwnGold()
    {
        if (m_nGoldDonationCount <= 0)
        {
            m_guildControl.DisplayToasting(Config.instance.Dic["A27_TXT_218"]);

            return;
        }

        if (m_donationEntryDic[(int)GuildDonationType.UN_OWN_GOLD].RealLimit < m_nGoldDonationCount)
        {
            m_guildControl.DisplayToasting(Config.instance.Dic["A27_TXT_124"]);

            return;
        }

        if (Config.instance.SelectedPlayCharacter.Gold < m_nGoldDonationCount * m_donationEntryDic[(int)GuildDonationType.UN_OWN_GOLD].Amount)
        {
            m_guildControl.DisplayToasting(Config.instance.Dic["A27_TXT_123"]);

            return;
        }

        m_guildControl.SendGuildDonationUnOwnGold(m_nGoldDonationCount);
    }

    /// <summary>
    /// Caches the buff tab's content roots and list, sets its static labels, and sends the one
    /// buff-info request for this tab. Cards are built later by UpdateGuildOwnBuffInfo.
    /// </summary>
    void InitGuildBuff()
    {
        Transform trnfBase = m_trnfDisplay[1];

        // The selection highlight is a single object that SelectGuildBuff moves under the chosen
        // card.
        m_trnfBuffSelectImage = trnfBase.Find("Section1/ImageSelect");
        m_trnfBuffContent = trnfBase.Find("Section1/Viewport/Content");
        m_guildBuffList = Config.instance.GuildBuffList;

        // Section0
        trnfBase.Find("Section0/Buff/TextEffect").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_130"];
        trnfBase.Find("Section0/Buff/TextTime").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_135"];

        trnfBase.Find("Section0/ImageInfoBg/ImageNextEffectBg/Text").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_137"];
        trnfBase.Find("Section0/ImageInfoBg/ImageUpgradeCostBg/Text").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_147"];
        trnfBase.Find("Section0/ImageInfoBg/TextEffect").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_194"];
        trnfBase.Find("Section0/ImageInfoBg/TextTime").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_142"];
        trnfBase.Find("Section0/ImageInfoBg/TextTerms").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_144"];        
        trnfBase.Find("Section0/TextNotice").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_148"];

        trnfBase.Find("Section0/ButtonUpgrade/Text").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_053"];
        // Clearing listeners first ensures one click triggers only one level-up attempt.
        trnfBase.Find("Section0/ButtonUpgrade").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfBase.Find("Section0/ButtonUpgrade").GetComponent<Button>().onClick.AddListener(() =>
            {
                LevelUpGuildBuff();
            });

        m_guildControl.SendGuildOwnBuffInfo();
    }    

    /// <summary>
    /// Fills the detail panel for m_selectedGuildBuff, including current effect, next-level effect,
    /// requirements and costs, and guild totals.
    /// </summary>
    void UpdateGuildBuffDisplay()
    {
        if (m_selectedGuildBuff == null)
        {
            // With nothing selected, clicking card 0 in code runs SelectGuildBuff. That sets
            // m_selectedGuildBuff and redraws once, and this call then draws again. At least one
            // card must exist under m_trnfBuffContent.
            m_trnfBuffContent.GetChild(0).GetComponent<Button>().onClick.Invoke();
        }

        // This is null when the buff is at its last level. It is only read in the branch below
        // where IsMaxLevel is false.
        GuildBuffLevel nextGuildBuffLevel = m_selectedGuildBuff.GuildBuffLevelList.Find((gb) =>
            {
                return gb.Level == (m_selectedGuildBuff.Level + 1);
            });

        m_trnfDisplay[1].Find("Section0/ImageBanner/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A27_TXT_125"],
            m_selectedGuildBuff.Level, m_selectedGuildBuff.Name);
        // The sprite name is built from a two-digit zero-padded id, so BuffId 7 loads
        // "ico_guildbuff_07".
        m_trnfDisplay[1].Find("Section0/Buff/ImageBuff").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_guild", "ico_guildbuff_" + m_selectedGuildBuff.BuffId.ToString("D2"));
        m_trnfDisplay[1].Find("Section0/Buff/TextEffect/TextValue").GetComponent<Text>().text = m_selectedGuildBuff.GuildBuffLevel.Description;
        // Duration is integer-divided by 60 before formatting, so 150 becomes 2.
        m_trnfDisplay[1].Find("Section0/Buff/TextTime/TextValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A27_TXT_136"], m_selectedGuildBuff.GuildBuffLevel.Duration / 60);

        if (m_selectedGuildBuff.IsMaxLevel == false)
        {
            m_trnfDisplay[1].Find("Section0/ImageInfoBg/TextEffect/TextValue").GetComponent<Text>().text = nextGuildBuffLevel.Description;
            m_trnfDisplay[1].Find("Section0/ImageInfoBg/TextTime/TextValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A27_TXT_143"], nextGuildBuffLevel.Duration / 60);

            // A guild-level buff shows its requirement with the current Level. Any other buff
            // shows it with Level + 1.
            if (m_selectedGuildBuff.IsGuildLevel)
            {
                m_trnfDisplay[1].Find("Section0/ImageInfoBg/TextTerms/TextValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A27_TXT_146"], m_selectedGuildBuff.Level);
            }
            else
            {
                m_trnfDisplay[1].Find("Section0/ImageInfoBg/TextTerms/TextValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A27_TXT_145"], m_selectedGuildBuff.Level + 1);
            }

            m_trnfDisplay[1].Find("Section0/ImageInfoBg/TextEffect").gameObject.SetActive(true);
            m_trnfDisplay[1].Find("Section0/ImageInfoBg/TextTime").gameObject.SetActive(true);
            m_trnfDisplay[1].Find("Section0/ImageInfoBg/TextTerms").gameObject.SetActive(true);
            m_trnfDisplay[1].Find("Section0/ImageInfoBg/TextMaxLevel").gameObject.SetActive(false);

            m_trnfDisplay[1].Find("Section0/ImageInfoBg/ImageGoldBg/TextValue").GetComponent<Text>().text = nextGuildBuffLevel.RequiredUnOwnGold.ToString("#,##0");
            m_trnfDisplay[1].Find("Section0/ImageInfoBg/ImageWaterBg/TextValue").GetComponent<Text>().text = nextGuildBuffLevel.RequiredWaterOfLife.ToString("#,##0");
        }
        else
        {
            // At max level, the next-level rows are hidden and the costs are blanked, so no stale
            // values from a previously selected buff remain.
            m_trnfDisplay[1].Find("Section0/ImageInfoBg/TextMaxLevel").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_219"];
            m_trnfDisplay[1].Find("Section0/ImageInfoBg/TextEffect").gameObject.SetActive(false);
            m_trnfDisplay[1].Find("Section0/ImageInfoBg/TextTime").gameObject.SetActive(false);
            m_trnfDisplay[1].Find("Section0/ImageInfoBg/TextTerms").gameObject.SetActive(false);
            m_trnfDisplay[1].Find("Section0/ImageInfoBg/TextMaxLevel").gameObject.SetActive(true);

            m_trnfDisplay[1].Find("Section0/ImageInfoBg/ImageGoldBg/TextValue").GetComponent<Text>().text = string.Empty;
            m_trnfDisplay[1].Find("Section0/ImageInfoBg/ImageWaterBg/TextValue").GetComponent<Text>().text = string.Empty;
        }

        m_trnfDisplay[1].Find("ImageGoldBg/TextValue").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Guild.Gold.ToString("#,##0");
        m_trnfDisplay[1].Find("ImageWaterBg/TextValue").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Guild.Water.ToString("#,##0");
        m_trnfDisplay[1].Find("ImagePointBg/TextValue").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Guild.GuildPoint.ToString("#,##0");
    }

    /// <summary>
    /// Rebuilds the buff cards, reusing existing children in order and creating only what is
    /// missing. It yields one frame per card to spread the work, then hides any extra children left
    /// from a longer list.
    /// </summary>
    IEnumerator CreateGuildBuffList()
    {
        for (int i = 0; i < m_guildBuffList.Count; i++)
        {
            RectTransform trnfCard;

            if (i >= m_trnfBuffContent.childCount)
            {
                // A new card gets its name from CreateGuildBuff. Reused cards are renamed below.
                trnfCard = CreateGuildBuff(m_guildBuffList[i].BuffId);

                AssembleGuildBuff(trnfCard, m_guildBuffList[i]);
            }
            else
            {
                trnfCard = m_trnfBuffContent.GetChild(i).GetComponent<RectTransform>();
                // Cards must be named after their BuffId because SelectGuildBuff finds the card by
                // that name.
                trnfCard.name = m_guildBuffList[i].BuffId.ToString();

                AssembleGuildBuff(trnfCard, m_guildBuffList[i]);

                trnfCard.gameObject.SetActive(true);
            }

            // The first pass runs synchronously when the coroutine starts, so card 0 exists before
            // UpdateGuildOwnBuffInfo calls UpdateGuildBuffDisplay.
            yield return new WaitForEndOfFrame();
        }

        if (m_guildBuffList.Count < m_trnfBuffContent.childCount)
        {
            for (int i = m_guildBuffList.Count; i < m_trnfBuffContent.childCount; i++)
            {
                m_trnfBuffContent.GetChild(i).gameObject.SetActive(false);

                yield return new WaitForEndOfFrame();
            }
        }

        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Loads the card prefab from the asset bundle on first use, then instantiates a card under the
    /// content root named after the buff id.
    /// </summary>
    RectTransform CreateGuildBuff(int nBuffId)
    {
        if (m_objGuildBuff == null)
        {
            m_objGuildBuff = Config.instance.LoadBundleAsset<GameObject>("gui_guild", "GuildBuff");
        }

        RectTransform trnfSlot = Instantiate(m_objGuildBuff).GetComponent<RectTransform>();

        trnfSlot.transform.SetParent(m_trnfBuffContent);
        trnfSlot.name = nBuffId.ToString();

        trnfSlot.anchoredPosition3D = Vector3.zero;
        // Parenting can leave a leftover transform, so rotation and scale are reset alongside
        // position.
        trnfSlot.rotation = Quaternion.Euler(Vector3.zero);
        trnfSlot.localScale = Vector3.one;

        return trnfSlot;
    }

    /// <summary>
    /// Fills one card and wires its two buttons. The listeners capture this guildBuff object, so a
    /// card always acts on the buff it was last assembled with.
    /// </summary>
    void AssembleGuildBuff(Transform trnfCard, GuildBuff guildBuff)
    {
        trnfCard.Find("ImageNameBg/TextName").GetComponent<Text>().text = guildBuff.Name;

        trnfCard.Find("TextCost").GetComponent<Text>().text = string.Format(Config.instance.Dic["A27_TXT_153"], guildBuff.ConsumeGuildPoint);

        trnfCard.Find("ButtonReceive/Text").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_054"];

        trnfCard.Find("ImageBuff").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_guild", "ico_guildbuff_" + guildBuff.BuffId.ToString("D2"));

        // Cards are reused across rebuilds, so old listeners are cleared to keep one click firing
        // one handler.
        trnfCard.GetComponent<Button>().onClick.RemoveAllListeners();
        trnfCard.GetComponent<Button>().onClick.AddListener(() =>
            {
                SelectGuildBuff(guildBuff.BuffId);
            });

        trnfCard.Find("ButtonReceive").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfCard.Find("ButtonReceive").GetComponent<Button>().onClick.AddListener(() =>
            {
                ReceiveGuildBuff(guildBuff);
            });
    }

    /// <summary>
    /// The lookup uses Config.instance.GuildBuffList, the same list InitGuildBuff stored in
    /// m_guildBuffList.
    /// </summary>
    void SelectGuildBuff(int nBuffId)
    {
        GuildBuff guildbuff = Config.instance.GuildBuffList.Find((gb) =>
            {
                return gb.BuffId == nBuffId;
            });

        // Clicking the already selected buff does nothing, which avoids moving the highlight and
        // redrawing for no reason.
        if (m_selectedGuildBuff != null)
        {
            if (m_selectedGuildBuff.BuffId == nBuffId)
            {
                return;
            }
        }

        // Transform.Find matches the card by its name, which is the BuffId string set in
        // CreateGuildBuff or CreateGuildBuffList.
        m_trnfBuffSelectImage.SetParent(m_trnfBuffContent.Find(nBuffId.ToString()));
        m_trnfBuffSelectImage.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        m_trnfBuffSelectImage.gameObject.SetActive(true);

        m_selectedGuildBuff = guildbuff;

        UpdateGuildBuffDisplay();
    }

    /// <summary>
    /// Checks only that the guild has enough points before sending the request, including the
    /// buff's current Level.
    /// </summary>
    void ReceiveGuildBuff(GuildBuff guildBuff)
    {
        if (guildBuff.ConsumeGuildPoint > Config.instance.SelectedPlayCharacter.Guild.GuildPoint)
        {
            m_guildControl.DisplayToasting(Config.instance.Dic["A27_TXT_154"]);

            return;
        }

        m_nConsumGuildPoint = guildBuff.ConsumeGuildPoint;
        m_guildControl.SendGuildOwnBuffReceive(guildBuff.BuffId, guildBuff.Level);
    }

    /// <summary>
    /// Checks run in order: guild-master grade, not already at max level, level ordering, then
    /// guild gold and water against the next level. The first failure shows its message and
    /// returns.
    /// </summary>
    void LevelUpGuildBuff()
    {
        if (Config.instance.SelectedPlayCharacter.Guild.GuildMemberGrade != ((int)GuildMemberGradeType.GMASTER))
        {
            m_guildControl.DisplayToasting(Config.instance.Dic["A27_TXT_155"]);

            return;
        }

        if (m_selectedGuildBuff.IsMaxLevel)
        {
            m_guildControl.DisplayToasting(Config.instance.Dic["A27_TXT_157"]);

            return;
        }

        if (m_selectedGuildBuff.IsGuildLevel)
        {
            // A guild-level buff can advance only when every buff in the list is at its level. For
            // example, if it is at 3 and any other buff is at 2, the count check fails.
            if (m_guildBuffList.FindAll((gb) =>
                {
                    return gb.Level == m_selectedGuildBuff.Level;
                }).Count != m_guildBuffList.Count)
            {
                m_guildControl.DisplayToasting(Config.instance.Dic["A27_TXT_158"]);

                return;
            }
        }
        else
        {
            // Any other buff must stay strictly below the first guild-level buff in the list. With
            // that buff at 3, a buff at 2 may go up to 3, but one at 3 is refused. If the list has
            // no guild-level buff, Find returns null and reading .Level throws.
            if (m_guildBuffList.Find((gb) =>
                {
                    bool _IsGuildLevel = true;

                    return gb.IsGuildLevel == _IsGuildLevel;
                }).Level <= m_selectedGuildBuff.Level)
            {
                m_guildControl.DisplayToasting(Config.instance.Dic["A27_TXT_158"]);

                return;
            }
        }

        GuildBuffLevel nextGuildBuffLevel = m_selectedGuildBuff.GuildBuffLevelList.Find((gb) =>
            {
                return gb.Level == m_selectedGuildBuff.Level + 1;
            });

        // Both costs come from the guild's own stock, not from the player's gold or items.
        if (Config.instance.SelectedPlayCharacter.Guild.Gold < nextGuildBuffLevel.RequiredUnOwnGold ||
            Config.instance.SelectedPlayCharacter.Guild.Water < nextGuildBuffLevel.RequiredWaterOfLife)
        {
            m_guildControl.DisplayToasting(Config.instance.Dic["A27_TXT_156"]);

            return;
        }

        m_guildControl.SendGuildOwnBuffLevelUp(m_selectedGuildBuff.BuffId);
    }

    /// <summary>
    /// Maps a tab index to its prefab name in the parent guild control. Any other index returns
    /// null.
    /// </summary>
    GameObject GetDisplayObject(int nDisplayIndex)
    {
        switch (nDisplayIndex)
        {
            case 0:
                return m_guildControl.GetGuildObject("DisplayGuildDonation");

            case 1:
                return m_guildControl.GetGuildObject("DisplayGuildBuff");

            default:
                return null;
        }
    }

    /// <summary>
    /// Adds up stack counts across every inventory slot holding this item, and returns 0 when none
    /// match. Slots of 20 and 15 give 35.
    /// </summary>
    int CatchItemCount(int nItemID)
    {
        List<InventorySlot> sameItemSlotList = Config.instance.SelectedPlayCharacter.InventoryList.FindAll((slot) =>
            {
                // The && checks the slot type first, so the cast to HeroItem only happens on
                // hero-item slots.
                return slot.SlotItemType == (byte)BagTabItemType.BTABT_HEROITEM && ((HeroItem)slot.SlotItem).ItemId == nItemID;
            });

        int nTotalCount = 0;

        for (int i = 0; i < sameItemSlotList.Count; i++)
        {
            nTotalCount += sameItemSlotList[i].Count;
        }
        return nTotalCount;
    }

    /// <summary>
    /// All three donation update methods clear both selected counts before redrawing, so after any
    /// donation or info refresh the quantities start again at 0.
    /// </summary>
    public void UpdateGuildDonationInfo()
    {
        m_nGoldDonationCount = 0;
        m_nWaterDonationCount = 0;

        UpdateGuildDonationDisplay();
    }

    public void UpdateGuildDonationWaterOfLife()
    {
        m_nGoldDonationCount = 0;
        m_nWaterDonationCount = 0;

        UpdateGuildDonationDisplay();
    }

    public void UpdateGuildDonationUnOwnGold()
    {
        m_nGoldDonationCount = 0;
        m_nWaterDonationCount = 0;

        UpdateGuildDonationDisplay();
    }

    /// <summary>
    /// Starts the card rebuild and keeps its handle. Its first synchronous pass provides the card
    /// that UpdateGuildBuffDisplay clicks when nothing is selected.
    /// </summary>
    public void UpdateGuildOwnBuffInfo()
    {
        m_updatingBuff = StartCoroutine(CreateGuildBuffList());

        UpdateGuildBuffDisplay();
    }

    public void UpdateGuildOwnBuffReceive()
    {
        UpdateGuildBuffDisplay();
    }

    public void UpdateGuildOwnBuffLevelUp(int nLevel)
    {
        // GuildBuff is a reference type taken from Config.instance.GuildBuffList, so this new
        // level is also visible through that list and through m_guildBuffList.
        m_selectedGuildBuff.Level = nLevel;

        UpdateGuildBuffDisplay();
    }
    #endregion

    #region Callback function
    #endregion
}
