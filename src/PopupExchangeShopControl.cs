/*
 * Runs a three-tab exchange shop popup whose tabs are buy, sell and report. Awake finds the
 * background, sets the localized title and tab labels, and hooks up each tab toggle. A toggle
 * turning on switches the visible display and asks for that tab's data, and a toggle turning off
 * only restyles its label. Each tab's display prefab is loaded and instantiated the first time it
 * is needed, and later visits only reactivate it. EntryAction opens the popup on tab 0 and raises
 * SendMarketProductsEvent.
 */
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public partial class PopupExchangeShopControl : MonoBehaviour
{
    #region Constant
    /// <summary>
    /// Sizes both display arrays and bounds the preload loop; indexes 0 to 2 match the names
    /// Toggle0 to Toggle2 and Display0 to Display2.
    /// </summary>
    private const int k_nDisplayCount = 3;
    private const int k_nRowsPerPage = 10;
    private const int k_nSellingProductMaxCount = 16;
    #endregion

    #region Member Variable
    private Transform m_trnfBg;
    /// <summary>
    /// Holds the loaded prefab for each tab; a null slot means that prefab has not been loaded yet.
    /// </summary>
    private GameObject[] m_objDisplay = new GameObject[k_nDisplayCount];
    /// <summary>
    /// Holds the instantiated display for each tab; a null slot means that tab has never been
    /// shown.
    /// </summary>
    private Transform[] m_trnfDisplay = new Transform[k_nDisplayCount];
    /// <summary>
    /// Starts at -1 so that the first tab turned on, whichever it is, passes the same-tab guard in
    /// OnChangeDisplayToggleValue.
    /// </summary>
    private int m_nDisplayIndex = -1;
    private int m_nMaxPage = 1;
    private bool m_bNameAsc = true;
    private bool m_bPriceAsc = true;
    private bool m_bTierAsc = true;
    private bool m_bPerPriceAsc = true;
    private int m_nPage = 1;

    private int m_nCategoryDepth;
    private int m_nSelectedCategoryId;
    private int m_nCategoryId1;
    private int m_nCategoryId2;
    private int m_nCategoryId3;
    private int m_nPaymentType;
    private int m_nSearchGrade;
    private string m_sSearchWord = string.Empty;
    private bool m_bBlockSend;

    private Transform m_trnfCategory1;
    private Transform m_trnfCategory2;
    private Transform m_trnfCategory3;
    private InputField m_searchInputField;

    private GameObject m_objPurchaseProduct;
    private int m_nProductCount;
    private string m_sPurchaseProductNumber = string.Empty;
    private InventorySlot m_invenSlot;
    private PetInventorySlot m_petInvenSlot;
    private Dictionary<string, MarketProduct> m_marketProductDic = new Dictionary<string, MarketProduct>();

    private GameObject m_objSellingProduct;
    private GameObject m_objInventorySlot;
    private Coroutine m_coroutineSelling;
    private int m_nSellingProductType;
    private int m_nSellingInventoryType;
    private bool m_bCreateSellBoard;
    private bool m_bCreateInventory;
    private string m_sSellingProductNumber = string.Empty;
    private int m_nQuantity = 1;

    private GameObject m_objProductLog;
    private Transform m_trnfTextOpt;

    private bool m_bCreateInfoPopup;
    private bool m_bCreateUndefinedPopup;
    private long m_nPrice;
    private ProductType m_productType;
    private bool m_bCreateProductPopup;
    private bool m_bCreateGoldSellPopup;
    private bool m_bCreateCalculatorPopup;
    private int m_nLimit;
    private bool m_bCreateAlertPopup;
    private bool m_bCreatePetInfo;

    private int m_nNowPage;
    private WealthType m_wealthType = WealthType.Dia;

    private ScrollSnap m_scrollSnap;
    #endregion

    #region Event
    /// <summary>
    /// These events are raised with Invoke() rather than a null-conditional call, so a handler must
    /// be subscribed before a method raises one; otherwise a NullReferenceException is thrown.
    /// </summary>
    public event SendSearchMarketProductsDelegate SendSearchMarketProductsEvent;
    public event SendAddMarketProductDelegate SendAddMarketProductEvent;
    public event SendGearDetailMarketProductDelegate SendGearDetailMarketProductEvent;
    public event SendPetDetailMarketProductDelegate SendPetDetailMarketProductEvent;
    public event SendBuyMarketProductDelegate SendBuyMarketProductEvent;
    public event SendMarketProductsDelegate SendMarketProductsEvent;
    public event SendMarketProductDelegate SendMarketProductEvent;
    public event SendCancelMarketProductDelegate SendCancelMarketProductEvent;
    public event SendReceivedMarketProductDelegate SendReceivedMarketProductEvent;
    public event SendMarketProductLogsDelegate SendMarketProductLogsEvent;
    public event SendArrangeInventoryDelegate SendArrangeInventoryEvent;
    public event SendArrangePetInventoryDelegate SendArrangePetInventoryEvent;
    public event PlaySoundDelegate PlaySound;
    public event ToastingDelegate ToastingEvent;
    public event OpenGetWayDelegate OpenGetWayEvent;
    #endregion

    #region MonoBehaviour
    /// <summary>
    /// InitTransform must run first because InitString and InitToggle look up children under
    /// m_trnfBg.
    /// </summary>
    private void Awake()
    {
        InitTransform();
        InitString();
        InitToggle();
    }
    #endregion

    #region Initialize
    private void InitTransform()
    {
        m_trnfBg = transform.Find("PopupBackground");
        // Loads the TextOpt asset from the gui_equipments bundle and keeps only its transform.
        m_trnfTextOpt = Config.instance.LoadBundleAsset<GameObject>("gui_equipments", "TextOpt").transform;
    }

    private void InitString()
    {
        m_trnfBg.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A24_NAME_001"];

        Transform trnfToggles = m_trnfBg.Find("Toggles");
        trnfToggles.Find("Toggle0/Label").GetComponent<Text>().text = Config.instance.Dic["A24_BTN_001"];
        trnfToggles.Find("Toggle1/Label").GetComponent<Text>().text = Config.instance.Dic["A24_BTN_002"];
        trnfToggles.Find("Toggle2/Label").GetComponent<Text>().text = Config.instance.Dic["A24_BTN_003"];
    }

    private void InitToggle()
    {
        Transform trnfToggles = m_trnfBg.Find("Toggles");

        // Clears listeners added at runtime before adding new ones, so calling InitToggle again
        // does not make each toggle fire its handler twice.
        trnfToggles.Find("Toggle0").GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
        // A value of true runs the full tab switch, and a value of false only restyles this
        // toggle's label.
        trnfToggles.Find("Toggle0").GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool value)
        {
            if (value)
            {
                OnChangeDisplayToggleValue(0);
            }
            else
            {
                OffChangeDisplayToggleValue(0);
            }
        });

        trnfToggles.Find("Toggle1").GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
        trnfToggles.Find("Toggle1").GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool value)
        {
            if (value)
            {
                OnChangeDisplayToggleValue(1);
            }
            else
            {
                OffChangeDisplayToggleValue(1);
            }
        });

        trnfToggles.Find("Toggle2").GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
        trnfToggles.Find("Toggle2").GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool value)
        {
            if (value)
            {
                OnChangeDisplayToggleValue(2);
            }
            else
            {
                OffChangeDisplayToggleValue(2);
            }
        });

        //클릭사운드
        InsertSoundEvent(trnfToggles.Find("Toggle0"), 1);
        InsertSoundEvent(trnfToggles.Find("Toggle1"), 1);
        InsertSoundEvent(trnfToggles.Find("Toggle2"), 1);
    }

    /// <summary>
    /// Loads all three display prefabs, yielding one frame before starting and one after each load
    /// to spread the work. ChangeDisplay still loads a prefab itself when its slot is empty, so it
    /// does not depend on this coroutine having finished.
    /// </summary>
    private IEnumerator LoadResource()
    {
        yield return null;

        for (int i = 0; i < k_nDisplayCount; ++i)
        {
            m_objDisplay[i] = Config.instance.LoadBundleAsset<GameObject>("gui_exchangeshop", "Display" + i);
            yield return null;
        }
    }
    #endregion

    #region Entry
    public void EntryAction()
    {
        // Setting isOn raises onValueChanged only when the value actually changes. If Toggle0 is
        // already on, no callback runs and the tab-0 reset does not happen here.
        m_trnfBg.Find("Toggles/Toggle0").GetComponent<Toggle>().isOn = true;
        SendMarketProductsEvent.Invoke();
    }
    #endregion
    
    #region Toggle Change
    private void OnChangeDisplayToggleValue(int nDisplayIndex)
    {
        // Turning the current tab on again does nothing, so displays are not rebuilt and requests
        // are not sent a second time.
        if (m_nDisplayIndex == nDisplayIndex)
        {
            return;
        }

        Toggle toggle = m_trnfBg.Find("Toggles/Toggle" + nDisplayIndex).GetComponent<Toggle>();
        ChangeToggleLabel(toggle);
        // Must be set before ChangeDisplay, which reads m_nDisplayIndex to choose the slot.
        m_nDisplayIndex = nDisplayIndex;
        ChangeDisplay();

        // After the display is shown, tab 0 returns the buy view to its default state and clears
        // the search field, tab 1 asks for the market products, and tab 2 asks for the product
        // logs.
        switch (nDisplayIndex)
        {
            case 0:
                SetDefaultPurchaseDisplay();
                CancelSearchField();
                break;

            case 1:
                SendMarketProducts();
                break;

            case 2:
                SendMarketProductLogs();
                break;
        }
    }

    private void OffChangeDisplayToggleValue(int nDisplayIndex)
    {
        Toggle toggle = m_trnfBg.Find("Toggles/Toggle" + nDisplayIndex).GetComponent<Toggle>();
        ChangeToggleLabel(toggle);
    }

    /// <summary>
    /// A toggle that is on gets size 33 and a dark brown label colour (109,60,30); a toggle that is
    /// off gets size 30 and a light tan colour (219,167,113).
    /// </summary>
    private void ChangeToggleLabel(Toggle toggle)
    {
        Text txt = toggle.transform.Find("Label").GetComponent<Text>();

        if (toggle.isOn == true)
        {
            txt.fontSize = 33;
            txt.color = new Color32(109, 60, 30, 255);
        }
        else
        {
            txt.fontSize = 30;
            txt.color = new Color32(219, 167, 113, 255);
        }
    }

    private void ChangeDisplay()
    {
        // Hides every display created so far; slots that were never instantiated are skipped.
        for (int i = 0; i < m_trnfDisplay.Length; ++i)
        {
            if (m_trnfDisplay[i] != null)
            {
                m_trnfDisplay[i].gameObject.SetActive(false);
            }
        }
        
        // First visit to this tab: the prefab is loaded if needed, instantiated, named Display
        // plus its index, and placed under the background.
        if (m_trnfDisplay[m_nDisplayIndex] == null)
        {
            if (m_objDisplay[m_nDisplayIndex] == null)
            {
                m_objDisplay[m_nDisplayIndex] = Config.instance.LoadBundleAsset<GameObject>("gui_exchangeshop", "Display" + m_nDisplayIndex);
            }
            m_trnfDisplay[m_nDisplayIndex] = Instantiate(m_objDisplay[m_nDisplayIndex]).transform;
            m_trnfDisplay[m_nDisplayIndex].name = "Display" + m_nDisplayIndex;
            m_trnfDisplay[m_nDisplayIndex].SetParent(m_trnfBg);
            // Places the display at the fixed anchored position (138, 436, 0).
            m_trnfDisplay[m_nDisplayIndex].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(138, 436, 0);
            // SetParent(Transform) keeps the world transform, which can leave a scale other than
            // one relative to the background, so the local scale is reset to one here.
            m_trnfDisplay[m_nDisplayIndex].GetComponent<RectTransform>().localScale = Vector3.one;

            // Each display's Init method runs once, right after it is instantiated; later visits
            // to the tab skip it.
            switch (m_nDisplayIndex)
            {
                case 0:
                    InitPurchase();
                    break;
                case 1:
                    InitSell();
                    break;
                case 2:
                    InitExchangeReport();
                    break;
            }
        }
        else
        {
            // The display already exists, so it is only shown again with its previous state
            // intact.
            m_trnfDisplay[m_nDisplayIndex].gameObject.SetActive(true);
        }
    }
    #endregion
}
