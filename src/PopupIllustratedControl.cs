/*
 * Builds and runs an illustrated-book popup that lists continents and, for a chosen continent, the
 * monster entries whose essences can be submitted. Awake builds the continent view from prefabs
 * loaded from the gui_illustrated bundle. Clicking a continent card stores its id in
 * m_nContinentId, builds or reshows the monster view and fills it. Data is read from
 * Config.instance (ContinentList, SelectedPlayCharacter, Dic), and submissions go out through
 * SendSubmitMonsterEssenseEvent. The response comes back through UpdateSubmitMonsterEssence, which
 * updates the counts and refreshes both views. Two overlay popups, one for buff totals and one for
 * monster detail, are created on first use and then only hidden and shown.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.UI.Extensions;


/// <summary>
/// MonoBehaviour that drives both views; it must sit on an object with children named
/// PopupBackground and Popup, and a GameUI object must exist in the scene when Awake runs.
/// </summary>
public class PopupIllustratedControl : MonoBehaviour
{
    private Transform m_trnfBg;
    private Transform m_trnfContinentIllust;
    private Transform m_trnfMonsterIllust;

    private Transform m_trnfPopup;

    /// <summary>
    /// Parent of the GridN pages; each page holds up to three ContinentN cards.
    /// </summary>
    private Transform m_trnfContinentList;
    private Transform m_trnfBuffList;
    private Transform m_trnfMonsterList;

    private Transform m_trnfPopupInfo;
    private Transform m_trnfPopupDetail;

    private GameUI m_GameUI;
    /// <summary>
    /// Zero selects the continent view in InstantiateMenu; any other value is the continent shown
    /// in the monster view. CloseDetailed does not reset it, so UpdateContinent can still refresh
    /// the card that was last opened.
    /// </summary>
    private int m_nContinentId = 0;
    /// <summary>
    /// Index of the page toggle that is currently on, kept in step with the ScrollSnap page.
    /// </summary>
    private int m_nConPage = 0;

    private ScrollSnap m_scrollSnapCont;

    /// <summary>
    /// False while the InstantiateBuffAndMonster coroutine is still adding monster rows;
    /// SubmitImmediately ignores clicks until it becomes true.
    /// </summary>
    bool m_bInstantiatedMonster = false;

    private enum DISPLAYTYPE { CONTINENT, MONSTER };
    private enum POPUPTYPE { BUFFINFO, MONSTER_DETAIL };

    public delegate void SendSubmitMonsterEssenseDelegate(int Id);
    public event SendSubmitMonsterEssenseDelegate SendSubmitMonsterEssenseEvent;

    /// <summary>
    /// The background and popup roots are looked up before InstantiateMenu, because the displays
    /// and popups are parented under them.
    /// </summary>
    void Awake()
    {
        m_GameUI = GameObject.Find("GameUI").GetComponent<GameUI>();

        m_trnfBg = transform.Find("PopupBackground");
        m_trnfPopup = transform.Find("Popup");

        InitString();
        // m_nContinentId is still 0 here, so this builds the continent view.
        InstantiateMenu();
    }

    private void InitString()
    {
        m_trnfBg.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A19_NAME_001"];
    }

    private void InitContinentIllust()
    {
        m_trnfContinentIllust.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A19_TXT_001"];
        m_trnfContinentIllust.Find("Button/Text").GetComponent<Text>().text = Config.instance.Dic["A19_BTN_007"];
        m_trnfContinentIllust.Find("Button").GetComponent<Button>().onClick.AddListener(() => { OpenBuffPropPopup(); });
        m_trnfContinentIllust.Find("ButtonExchangeEssence/Text").GetComponent<Text>().text = Config.instance.Dic["A19_BTN_010"];
        m_trnfContinentIllust.Find("ButtonExchangeEssence").GetComponent<Button>().onClick.AddListener(() => { m_GameUI.OpenExchangeEssencePopup(); });
        // The exchange button is shown only when GameUI reports menu 51 as activated.
        m_trnfContinentIllust.Find("ButtonExchangeEssence").gameObject.SetActive(m_GameUI.IsMenuActivated(51));
    }

    private void InitMonsterIllust()
    {
        m_trnfMonsterIllust.Find("Button/Text").GetComponent<Text>().text = Config.instance.Dic["A19_BTN_009"];
        m_trnfMonsterIllust.Find("Display0/Image/Text").GetComponent<Text>().text = Config.instance.Dic["A19_TXT_012"];
        m_trnfMonsterIllust.Find("Button").GetComponent<Button>().onClick.AddListener(() => { SubmitImmediately(); });
    }

    /// <summary>
    /// Counts the entries of the given continent whose Count has reached EssenceCount; for example,
    /// counts 3/3, 1/3 and 5/5 give 2. The id must exist in ContinentList, since the result of Find
    /// is used directly.
    /// </summary>
    private int GetActiveMonsterIllust(int id)
    {
        int ResCnt = 0;
       Config.instance.ContinentList.Find(a => a.ContinentId == id).MonsterBookList.ForEach(a =>
        {
            if (a.Count >= a.EssenceCount)
            {
                ResCnt++;
            }
        });
        return ResCnt;
    }

    /// <summary>
    /// Adds up the completed entries and the total entries over every continent except id 0, then
    /// writes both to the gauge text and sets the fill to their ratio (for example, 6 of 24 gives
    /// 0.25).
    /// </summary>
    private void GetEntireProcess()
    {
        int nGetAbleCnt = 0;
        int nGetMaxCnt = 0;

        foreach (Continent i in Config.instance.ContinentList.FindAll(a => a.ContinentId != 0))
        {
            nGetAbleCnt += GetActiveMonsterIllust(i.ContinentId);
            nGetMaxCnt += Config.instance.ContinentList.Find(a => a.ContinentId == i.ContinentId).MonsterBookList.Count;
        }

        m_trnfContinentIllust.Find("ImageGauge/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A19_TXT_002"], nGetAbleCnt, nGetMaxCnt);
        m_trnfContinentIllust.Find("ImageGauge/Image").GetComponent<Image>().fillAmount = (float)nGetAbleCnt / (float)nGetMaxCnt;

    }

    /// <summary>
    /// Sums the inventory counts of the essences for entries of this continent that are not
    /// complete yet, and turns on the card's red icon when any are held. It also sets the GameUI
    /// illustrated button, so after a loop over several continents the button shows the state of
    /// the last one checked.
    /// </summary>
    public bool SetItemExistIcon(int ContinentId)
    {
        int itemCnt = 0;
        Config.instance.ContinentList.Find(a => a.ContinentId == ContinentId).MonsterBookList.ForEach(a => 
        {
            int item = Config.instance.SelectedPlayCharacter.GetInventoryItemCount(a.EssenceItemId);
            if (item > 0 && a.Count < a.EssenceCount)
            {
                itemCnt += item;
            }
        });

        if (itemCnt > 0)
        {
            // The card is found by path: continents are laid out three per grid, so id 5 maps to
            // Grid1/Continent5. This only matches InstantiateConGrid when the nonzero ids run 1,
            // 2, 3 and so on, in list order.
            m_trnfContinentList.Find("Grid" + (ContinentId - 1) / 3 + "/Continent" + ContinentId + "/ImageRedIcon").GetComponent<Image>().enabled = true;
            m_GameUI.TurnIllustButton(true);
            return true;
        }

        m_trnfContinentList.Find("Grid" + (ContinentId - 1) / 3 + "/Continent" + ContinentId + "/ImageRedIcon").GetComponent<Image>().enabled = false;
        m_GameUI.TurnIllustButton(false);
        return false;
    }

    /// <summary>
    /// Copies the continent card's red-icon state to the submit button's icon and to the GameUI
    /// button when the monster view opens.
    /// </summary>
    private void SetSubmitButton(Transform trnf)
    {
        bool IconActive = trnf.Find("ImageRedIcon").GetComponent<Image>().enabled;
        m_trnfMonsterIllust.Find("Button/Image").GetComponent<Image>().enabled = IconActive;
        m_GameUI.TurnIllustButton(IconActive);
    }

    /// <summary>
    /// Makes a new grid page and a matching page toggle at every third continent (list indexes 0,
    /// 3, 6 and so on), then puts each continent card into the latest grid. Seven continents give
    /// Grid0, Grid1 and Grid2 holding 3, 3 and 1 cards.
    /// </summary>
    private void InstantiateConGrid()
    {
        List<Continent> validCont = Config.instance.ContinentList.FindAll(a => a.ContinentId != 0);
        Transform m_trnfGrid = null;

        for (int i = 0; i < validCont.Count; i++)
        {
            if (i % 3 == 0)
            {
                GameObject goItemGrid = GameObject.Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_illustrated", "Grid0"));
                RectTransform trnfGrid = goItemGrid.GetComponent<RectTransform>();
                m_trnfGrid = goItemGrid.transform;
                
                trnfGrid.name = "Grid" + i / 3;
                // SetParent keeps the world transform by default, so the anchored position, scale
                // and rotation are reset afterwards. The same pattern follows every Instantiate in
                // this class.
                trnfGrid.SetParent(m_trnfContinentList);
                trnfGrid.anchoredPosition3D = new Vector3(0, 0, 0);
                trnfGrid.localScale = new Vector3(1, 1, 1);
                trnfGrid.localEulerAngles = new Vector3(0, 0, 0);

                InstantiateToggle(i / 3, m_trnfContinentIllust.Find("Pages"));
            }

            InstantiateContinent(validCont[i].ContinentId, m_trnfGrid);
        }
    }

    /// <summary>
    /// Creates the page-indicator toggle for page idx under parentObj. Only page 0 starts on, and
    /// putting every toggle in the parent's ToggleGroup keeps just one on at a time.
    /// </summary>
    private void InstantiateToggle(int idx, Transform parentObj)
    {
        GameObject goToggle = GameObject.Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_illustrated", "Toggle0"));
        RectTransform trnfToggle = goToggle.GetComponent<RectTransform>();

        trnfToggle.SetParent(parentObj);
        trnfToggle.name = "Toggle" + (idx);
        trnfToggle.anchoredPosition3D = new Vector3(0, 0, 0);
        trnfToggle.localScale = new Vector3(1, 1, 1);
        trnfToggle.localEulerAngles = new Vector3(0, 0, 0);

        if (idx == 0) {
            trnfToggle.GetComponent<Toggle>().isOn = true;
        }
        trnfToggle.GetComponent<Toggle>().group = parentObj.GetComponent<ToggleGroup>();
    }

    /// <summary>
    /// Builds one continent card, wires its click to switch to the monster view, and sets its
    /// progress text, red icon and locked overlay.
    /// </summary>
    private void InstantiateContinent(int Id, Transform ParentObj)
    {
        GameObject goDisplay2 = GameObject.Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_illustrated", "IllustContinent0"));
        RectTransform trnfContIllust = goDisplay2.GetComponent<RectTransform>();

        trnfContIllust.name = "Continent" + Id;
        trnfContIllust.SetParent(ParentObj);
        trnfContIllust.anchoredPosition3D = new Vector3(0, 0, 0);
        trnfContIllust.localScale = new Vector3(1, 1, 1);
        trnfContIllust.localEulerAngles = new Vector3(0, 0, 0);

        Continent contId = Config.instance.ContinentList.Find(a => a.ContinentId == Id);

        trnfContIllust.Find("Image/ImageTitle/Text").GetComponent<Text>().text = contId.Name;
        // The sprite name pads the id to two digits, so id 3 loads img_illustrated_03.
        trnfContIllust.Find("Image/ImageContIco").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_illustrated", "img_illustrated_" + Id.ToString("00"));

        // On click the continent view is hidden, and the close button is rewired so that it
        // returns to the continent list and refreshes the gauge and this card, instead of closing
        // the whole popup. m_nContinentId must be set before InstantiateMenu and OpenDetailed,
        // because both read it.
        trnfContIllust.Find("Image").GetComponent<Button>().onClick.AddListener(() =>
        {
            m_trnfContinentIllust.gameObject.SetActive(false);

            m_trnfBg.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
            m_trnfBg.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(() => {
                CloseDetailed();
                GetEntireProcess();
                UpdateContinent();
            });
            m_nContinentId = Id;

            InstantiateMenu();
            OpenDetailed();

            SetSubmitButton(trnfContIllust);
        });

        // The complete label needs at least one completed entry, so a continent with an empty book
        // list shows the count text (0 of 0) instead.
        if (GetActiveMonsterIllust(Id) >= contId.MonsterBookList.Count && GetActiveMonsterIllust(Id) > 0)
        {
            trnfContIllust.Find("Image/TextCount").GetComponent<Text>().text = "<color=#74E521FF>" + Config.instance.Dic["A19_TXT_003"] + "</color>";
        }
        else
        {
            trnfContIllust.Find("Image/TextCount").GetComponent<Text>().text = string.Format(Config.instance.Dic["A19_TXT_004"], GetActiveMonsterIllust(Id), contId.MonsterBookList.Count);
        }

        SetItemExistIcon(Id);

        // Continents past the character's OpenedContinentId get the closed overlay; the card stays
        // clickable.
        if (contId.ContinentId > Config.instance.SelectedPlayCharacter.OpenedContinentId)
        {
            trnfContIllust.Find("ImageClosed").GetComponent<Image>().enabled = true;
        }
    }

    /// <summary>
    /// Adds one row to the monster list for the entry with this essence item id in the current
    /// continent. It fills the row's icon, name, count, result text and per-entry buff lines, and
    /// wires the icon to the detail popup and the button to GetThisIllust.
    /// </summary>
    private void InstantiateMonster(int ItemId)
    {
        GameObject goItem = GameObject.Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_illustrated", "IllustMonster0"));
        RectTransform trnfItem = goItem.GetComponent<RectTransform>();

        trnfItem.SetParent(m_trnfMonsterList);
        trnfItem.name = "Monster" + ItemId;
        trnfItem.anchoredPosition3D = new Vector3(0, 0, 0);
        trnfItem.localScale = new Vector3(1, 1, 1);
        trnfItem.localEulerAngles = new Vector3(0, 0, 0);

        // Entries are matched by EssenceItemId, so each entry in a continent needs its own essence
        // item id.
        MonsterBook monsterBook = Config.instance.ContinentList.Find(a => a.ContinentId == m_nContinentId).MonsterBookList.Find(b => b.EssenceItemId == ItemId);

        trnfItem.Find("BackgroundIcon/ImageIcon").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + monsterBook.EssenceItemId);
        trnfItem.Find("BackgroundIcon/ImageIcon/Text").GetComponent<Text>().text = monsterBook.Name;
        trnfItem.Find("ImageBg/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A19_TXT_030"], monsterBook.Count, monsterBook.EssenceCount);
        trnfItem.Find("TextResult").GetComponent<Text>().text = Config.instance.Dic["A19_TXT_031"];

        trnfItem.Find("Button/Text").GetComponent<Text>().text = Config.instance.Dic["A19_BTN_008"];

        for (int i = 0; i < monsterBook.MonsterBookBuffList.Count; i++)
        {
            InstantiateProps_Monster(monsterBook.MonsterBookBuffList[i].Name, monsterBook.MonsterBookBuffList[i].Value, monsterBook.MonsterBookBuffList[i].AttrId, trnfItem.Find("TextList"));
        }

        // A completed entry hides its button and shows the result text in its place.
        if (monsterBook.Count >= monsterBook.EssenceCount)
        {
            trnfItem.Find("Button").gameObject.SetActive(false);
            trnfItem.Find("TextResult").gameObject.SetActive(true);
        }

        // The monsterBook captured by each listener is the same object that UpdateDetailed and
        // UpdateSubmitMonsterEssence change later, so the detail popup reads current data.
        trnfItem.Find("BackgroundIcon/ImageIcon").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfItem.Find("BackgroundIcon/ImageIcon").GetComponent<Button>().onClick.AddListener(() =>
        {
            OpenMonsterDetailPopup(monsterBook);
        });

        trnfItem.Find("Button").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfItem.Find("Button").GetComponent<Button>().onClick.AddListener(() =>
        {
            GetThisIllust(monsterBook);
        });

    }

    /// <summary>
    /// Adds one name and value line for an entry buff under ParentObj, formatting the value
    /// according to the attribute id.
    /// </summary>
    private void InstantiateProps_Monster(string name, float value, int attrid, Transform ParentObj)
    {
        GameObject go = GameObject.Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_illustrated", "Props_Monster"));
        RectTransform goRt = go.GetComponent<RectTransform>();

        goRt.SetParent(ParentObj);
        goRt.name = "Props";
        goRt.anchoredPosition3D = new Vector3(0, 0, 0);
        goRt.localScale = new Vector3(1, 1, 1);
        goRt.localEulerAngles = new Vector3(0, 0, 0);

        goRt.Find("Name").GetComponent<Text>().text = name;
        goRt.Find("Value").GetComponent<Text>().text = Config.instance.FormatAttributeValue(attrid, value);
    }

    /// <summary>
    /// Adds one continent-buff line to the buff list of the monster view, with the value formatted
    /// by attribute id.
    /// </summary>
    private void InstantiateProps_Continent(string name, float value, int attrid)
    {
        GameObject go = GameObject.Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_illustrated", "Props"));
        RectTransform goRt = go.GetComponent<RectTransform>();

        goRt.SetParent(m_trnfBuffList);
        goRt.name = "Props";
        goRt.anchoredPosition3D = new Vector3(0, 0, 0);
        goRt.localScale = new Vector3(1, 1, 1);
        goRt.localEulerAngles = new Vector3(0, 0, 0);

        goRt.Find("Name").GetComponent<Text>().text = name;
        goRt.Find("Value").GetComponent<Text>().text = value.ToString("n0");
        goRt.Find("Value").GetComponent<Text>().text = Config.instance.FormatAttributeValue(attrid, value);
    }

    /// <summary>
    /// Builds the view picked by m_nContinentId on first use and only reactivates it later. The
    /// continent branch also subscribes to the ScrollSnap page change and refreshes the overall
    /// gauge on every call.
    /// </summary>
    private void InstantiateMenu()
    {
        if (m_nContinentId == 0)
        {
            if (m_trnfContinentIllust == null)
            {
                InstantiateDisplay(DISPLAYTYPE.CONTINENT);

                InitContinentIllust();

                // m_trnfContinentList must be found before InstantiateConGrid, which adds the
                // grids under it.
                m_trnfContinentList = m_trnfContinentIllust.Find("Scroll View/List");

                InstantiateConGrid();
            }
            else
                m_trnfContinentIllust.gameObject.SetActive(true);

            m_scrollSnapCont = m_trnfContinentList.parent.GetComponent<ScrollSnap>();
            m_scrollSnapCont.onPageChange += ContinentPageChange;

            GetEntireProcess();
        }
        else
        {
            if (m_trnfMonsterIllust == null)
            {
                InstantiateDisplay(DISPLAYTYPE.MONSTER);

                InitMonsterIllust();

                // The buff list and monster list are cached here for OpenDetailed, DestroyProps
                // and DestroyMonster.
                m_trnfBuffList = m_trnfMonsterIllust.Find("Display0/List");
                m_trnfMonsterList = m_trnfMonsterIllust.Find("Display1/Scroll View/List");
            }
            else
                m_trnfMonsterIllust.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Instantiates the prefab for the requested display, stores it in the matching field, and puts
    /// it under the background raised 40 units.
    /// </summary>
    private void InstantiateDisplay(DISPLAYTYPE type)
    {
        RectTransform trnfDisplay = null;
        switch (type)
        {
            case DISPLAYTYPE.CONTINENT:
                m_trnfContinentIllust = GameObject.Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_illustrated", "Display0")).transform;
                trnfDisplay = m_trnfContinentIllust.GetComponent<RectTransform>();
                trnfDisplay.name = "Display0";
                break;
            case DISPLAYTYPE.MONSTER:
                m_trnfMonsterIllust = GameObject.Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_illustrated", "Display1")).transform;
                trnfDisplay = m_trnfMonsterIllust.GetComponent<RectTransform>();
                trnfDisplay.name = "Display1";
                break;
        }

        trnfDisplay.SetParent(m_trnfBg);
        trnfDisplay.anchoredPosition3D = new Vector3(0, 40, 0);
        trnfDisplay.localScale = new Vector3(1, 1, 1);
        trnfDisplay.localEulerAngles = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// Instantiates an overlay popup, stores its inner PopupBackground child in the matching field,
    /// and stretches the popup root over the Popup container.
    /// </summary>
    private void InstantiatePopup(POPUPTYPE type)
    {
        RectTransform trnfPopup = null;
        switch (type)
        {
            case POPUPTYPE.BUFFINFO:
                m_trnfPopupInfo = GameObject.Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_illustrated", "InfoPopup")).transform.Find("PopupBackground");
                trnfPopup = m_trnfPopupInfo.parent.GetComponent<RectTransform>();
                trnfPopup.name = "InfoPopup";
                break;
            case POPUPTYPE.MONSTER_DETAIL:
                m_trnfPopupDetail = GameObject.Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_illustrated", "DetailPopup")).transform.Find("PopupBackground");
                trnfPopup = m_trnfPopupDetail.parent.GetComponent<RectTransform>();
                trnfPopup.name = "DetailPopup";
                break;
        }

        trnfPopup.SetParent(m_trnfPopup);
        trnfPopup.anchoredPosition3D = new Vector3(0, 40, 0);
        trnfPopup.offsetMin = new Vector2(0, 0);
        trnfPopup.offsetMax = new Vector2(0, 0);
        trnfPopup.localScale = new Vector3(1, 1, 1);
        trnfPopup.localEulerAngles = new Vector3(0, 0, 0);

        // The popup root acts as a button, so a click outside the content hides whichever of the
        // two popups has been created.
        trnfPopup.GetComponent<Button>().onClick.AddListener(() =>
        {
            if (m_trnfPopupInfo != null)
                CloseBuffPropPopup();


            if (m_trnfPopupDetail != null)
                CloseMonsterDetailPopup();
        });
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so childCount stays the same during the loop
    /// and every old row is visited.
    /// </summary>
    private void DestroyMonster()
    {
        for (int i = 0; i < m_trnfMonsterList.childCount; i++)
            GameObject.Destroy(m_trnfMonsterList.GetChild(i).gameObject);
    }

    private void DestroyProps()
    {
        for (int i = 0; i < m_trnfBuffList.childCount; i++)
            GameObject.Destroy(m_trnfBuffList.GetChild(i).gameObject);
    }

    /// <summary>
    /// Fills the monster view for m_nContinentId: the header name, icon and progress, then the
    /// continent buffs, with the monster rows added over the following frames. The old rows and
    /// buff lines are queued for destruction first, and the scrollbar is set to 1 to show the top
    /// of the list.
    /// </summary>
    private void OpenDetailed()
    {
        Continent contId = Config.instance.ContinentList.Find(a => a.ContinentId == m_nContinentId);

        m_trnfMonsterIllust.Find("Display0/Illustrated/ImageTitle/Text").GetComponent<Text>().text = contId.Name;
        m_trnfMonsterIllust.Find("Display0/Illustrated/ImageContIco").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_illustrated", "img_illustrated_" + m_nContinentId.ToString("00"));
        if (GetActiveMonsterIllust(m_nContinentId) >= contId.MonsterBookList.Count && GetActiveMonsterIllust(m_nContinentId) > 0)
        {
            m_trnfMonsterIllust.Find("Display0/Illustrated/TextCount").GetComponent<Text>().text = "<color=#74E521FF>" + Config.instance.Dic["A19_TXT_003"] + "</color>";
        }
        else
        {
            m_trnfMonsterIllust.Find("Display0/Illustrated/TextCount").GetComponent<Text>().text = string.Format(Config.instance.Dic["A19_TXT_026"], GetActiveMonsterIllust(m_nContinentId), contId.MonsterBookList.Count);
        }

        DestroyMonster();
        DestroyProps();

        m_trnfMonsterIllust.Find("Display1/Scroll View/Scrollbar").GetComponent<Scrollbar>().value = 1f;

        for (int i = 0; i < contId.MonsterBookContinentBuffList.Count; i++)
        {
            InstantiateProps_Continent(contId.MonsterBookContinentBuffList[i].Name, contId.MonsterBookContinentBuffList[i].Value, contId.MonsterBookContinentBuffList[i].AttrId);
        }

        // Rows are added by a coroutine; the continent buff lines above are added at once.
        StartCoroutine(InstantiateBuffAndMonster(contId));

    }

    /// <summary>
    /// Adds one monster row per frame, so a continent with 4 entries takes 4 frames, and sets
    /// m_bInstantiatedMonster true once the last row exists.
    /// </summary>
    private IEnumerator InstantiateBuffAndMonster(Continent continent)
    {
        m_bInstantiatedMonster = false;
        for (int i = 0; i < continent.MonsterBookList.Count; i++)
        {
            InstantiateMonster(continent.MonsterBookList[i].EssenceItemId);
            yield return null;
        }
        m_bInstantiatedMonster = true;
    }

    /// <summary>
    /// Adds up, over seven buff slots, the bonuses earned so far. A fully completed continent adds
    /// all seven of its continent buff values, and each completed entry adds each of its buff
    /// values to the slot whose AttrId matches. The seven slot names and attribute ids come from
    /// continent 1's buff list.
    /// </summary>
    private void OpenBuffPropPopup()
    {
        float[] Value = new float[7];
        Continent continent = null;
        // Looks up ids 1 to Count-1 by id, which relies on the list holding id 0 plus one entry
        // for each of the ids 1 to Count-1. Every continent needs at least seven continent buffs
        // in the same attribute order.
        for (int i = 1; i < Config.instance.ContinentList.Count; i++)
        {
            continent = Config.instance.ContinentList.Find(a => a.ContinentId == i);
            if (GetActiveMonsterIllust(i) >= continent.MonsterBookList.Count && GetActiveMonsterIllust(i) > 0)
            {
                for (int j = 0; j < 7; j++)
                {
                    Value[j] += continent.MonsterBookContinentBuffList[j].Value;
                }
            }
            continent.MonsterBookList.ForEach(a =>
            {
                if (a.Count >= a.EssenceCount)
                {
                    a.MonsterBookBuffList.ForEach(b =>
                    {
                        for (int j = 0; j < 7; j++)
                        {
                            if (b.AttrId == continent.MonsterBookContinentBuffList[j].AttrId)
                            {
                                Value[j] += b.Value;
                            }
                        }
                    });
                }
            });
        }

        continent = Config.instance.ContinentList.Find(a => a.ContinentId == 1);

        // The popup and its title and close listener are set up once; the values are rewritten on
        // every open.
        if (m_trnfPopupInfo == null)
        { 
            InstantiatePopup(POPUPTYPE.BUFFINFO);

            m_trnfPopupInfo.Find("TextTitle").GetComponent<Text>().text = Config.instance.Dic["A19_TXT_005"];
            m_trnfPopupInfo.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(() => { CloseBuffPropPopup(); });
        }

        for (int i= 0; i < 7; i++)
        {
            m_trnfPopupInfo.Find("Grid/Props" + i + "/Name").GetComponent<Text>().text = Config.instance.AttrList.Find(a => a.AttrId == continent.MonsterBookContinentBuffList[i].AttrId).Name;
            m_trnfPopupInfo.Find("Grid/Props" + i + "/Value").GetComponent<Text>().text = Config.instance.FormatAttributeValue(continent.MonsterBookContinentBuffList[i].AttrId, Value[i]);
        }
        
        m_trnfPopupInfo.parent.gameObject.SetActive(true);
    }

    /// <summary>
    /// Creates the detail popup and its fixed labels once, then fills the title, icon, required
    /// level and description from the entry's item on every open.
    /// </summary>
    private void OpenMonsterDetailPopup(MonsterBook monster)
    {
        if (m_trnfPopupDetail == null)
        {
            InstantiatePopup(POPUPTYPE.MONSTER_DETAIL);

            m_trnfPopupDetail.Find("List/Props0/Name").GetComponent<Text>().text = Config.instance.Dic["A19_TXT_033"];
            m_trnfPopupDetail.Find("List/Props0/Value").GetComponent<Text>().text = Config.instance.Dic["A19_TXT_035"];

            m_trnfPopupDetail.Find("List/Props1/Name").GetComponent<Text>().text = Config.instance.Dic["A19_TXT_034"];

            m_trnfPopupDetail.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(() => { CloseMonsterDetailPopup(); });
        }

        m_trnfPopupDetail.Find("TitleText").GetComponent<Text>().text = monster.Item.Name;
        m_trnfPopupDetail.Find("ImageIcon/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + monster.EssenceItemId);
        m_trnfPopupDetail.Find("List/Props1/Value").GetComponent<Text>().text = string.Format(Config.instance.Dic["A19_TXT_036"], monster.Item.CsRequiredHeroLevel);
        m_trnfPopupDetail.Find("Text").GetComponent<Text>().text = monster.Item.Description;

        m_trnfPopupDetail.parent.gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides the monster view, shows the continent view again and sets the close button back to
    /// closing the whole illustrated popup, undoing the rewiring done in the card's click handler.
    /// </summary>
    private void CloseDetailed()
    {
        m_trnfMonsterIllust.gameObject.SetActive(false);
        m_trnfContinentIllust.gameObject.SetActive(true);
        m_trnfBg.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfBg.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(() => { m_GameUI.OnCloseIllustratedPopup(); });
    }

    private void CloseBuffPropPopup()
    {
        m_trnfPopupInfo.parent.gameObject.SetActive(false);
    }

    private void CloseMonsterDetailPopup()
    {
        m_trnfPopupDetail.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// Sends a submit request for the current continent through the event once every row is built.
    /// If every entry is already complete, it shows a toast and sends nothing.
    /// </summary>
    private void SubmitImmediately()
    {
        if (!m_bInstantiatedMonster)
            return;

        if (GetActiveMonsterIllust(m_nContinentId) >= Config.instance.ContinentList.Find(a => a.ContinentId == m_nContinentId).MonsterBookList.Count)
        {
            m_GameUI.DisplayToastMessage(Config.instance.Dic["A19_TXT_039"], 1, ToastPosition.Center);
            return;
        }
        SendSubmitMonsterEssenseEvent(m_nContinentId);
    }

    /// <summary>
    /// Moves the player toward an entry's monster or opens the dungeon popup, but only in town or a
    /// region and only once the main chapter required by the entry's continent is completed.
    /// </summary>
    private void GetThisIllust(MonsterBook monster)
    {
        if (InGameController.Inst.Location != PlayerLocation.Town && InGameController.Inst.Location != PlayerLocation.Region)
        {
            m_GameUI.DisplayToastMessage(Config.instance.Dic["A28_TXT_142"], 0, ToastPosition.Center);
            return;
        }

        Continent continent = Config.instance.ContinentList.Find(c => c.ContinentId == monster.ContinentId);

        if (Config.instance.SelectedPlayCharacter.LastCompletedMainChapterId < continent.EnterRequiredMainChapterId)
        {
            m_GameUI.DisplayToastMessage(string.Format(Config.instance.Dic["A02_TXT_050"], continent.EnterRequiredMainChapterId), 0, ToastPosition.Center);
            return;
        }


        // Looks for a spawn of this monster with type 1 in the continent; if one is found, any
        // current auto action is stopped and the player auto-moves to its position, with the flag
        // marking that the move came from this popup.
        ContinentMonster mon = continent.ContinentMonsterList.Find(b => (b.MonsterCharacterId == monster.MonsterCharacterId && b.Type == 1));
        if (mon != null)
        {
            Vector3 pivot = new Vector3(mon.XPosition, mon.YPosition, mon.ZPosition);
            CPlayerObject player = InGameController.Inst.FindPlayer();
            player.playerControl.StopAuto(false);
            player.playerControl.AutoMoveTarget(monster.ContinentId, pivot, 3, false);
            Config.instance.SelectedPlayCharacter.IsAutoMovingByIllust = true;
        }
        else
        {
            m_GameUI.OpenDungeonPopup();
        }
        // The illustrated popup closes after either the auto-move or the dungeon popup, but not
        // when an earlier check returned.
        m_GameUI.CloseIllustratedPopup();
    }

    /// <summary>
    /// Refreshes the progress text and red icon of the card for m_nContinentId after returning from
    /// the monster view.
    /// </summary>
    private void UpdateContinent()
    {
        Continent contId = Config.instance.ContinentList.Find(a => a.ContinentId == m_nContinentId);
        Transform MonsterItem = m_trnfContinentList.Find("Grid" + (m_nContinentId - 1) / 3 + "/Continent" + m_nContinentId);

        if (GetActiveMonsterIllust(m_nContinentId) >= contId.MonsterBookList.Count && GetActiveMonsterIllust(m_nContinentId) > 0)
        {
            MonsterItem.Find("Image/TextCount").GetComponent<Text>().text = "<color=#74E521FF>" + Config.instance.Dic["A19_TXT_003"] + "</color>";
        }
        else
        {
            MonsterItem.Find("Image/TextCount").GetComponent<Text>().text = string.Format(Config.instance.Dic["A19_TXT_004"], GetActiveMonsterIllust(m_nContinentId), contId.MonsterBookList.Count);
        }

        SetItemExistIcon(contId.ContinentId);
    }

    /// <summary>
    /// Updates one monster row after its count changes. When the entry becomes complete, the row
    /// switches to the result text, the header progress is recomputed, and GameUI battle power and
    /// HP are refreshed.
    /// </summary>
    private void UpdateDetailed(MonsterBook monsterbook)
    {
        int ContCnt = Config.instance.ContinentList.Find(a => a.ContinentId == m_nContinentId).MonsterBookList.Count;
        Transform trnfMonster = m_trnfMonsterIllust.Find("Display1/Scroll View/List/Monster" + monsterbook.EssenceItemId);

        trnfMonster.Find("ImageBg/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A19_TXT_030"], monsterbook.Count, monsterbook.EssenceCount);

        if (monsterbook.Count >= monsterbook.EssenceCount)
        {
            trnfMonster.Find("Button").gameObject.SetActive(false);
            trnfMonster.Find("TextResult").gameObject.SetActive(true);

            if (GetActiveMonsterIllust(m_nContinentId) > 0 && GetActiveMonsterIllust(m_nContinentId) >= ContCnt)
                m_trnfMonsterIllust.Find("Display0/Illustrated/TextCount").GetComponent<Text>().text = "<color=#74E521FF>" + Config.instance.Dic["A19_TXT_003"] + "</color>";
            else
                m_trnfMonsterIllust.Find("Display0/Illustrated/TextCount").GetComponent<Text>().text = string.Format(Config.instance.Dic["A19_TXT_026"], GetActiveMonsterIllust(m_nContinentId), ContCnt);

            m_GameUI.SetBattlePower();
            m_GameUI.DisplayBattlePower();
            m_GameUI.SetHP();
        }

        // The submit button's icon is cleared on every row update.
        m_trnfMonsterIllust.Find("Button/Image").GetComponent<Image>().enabled = false;
    }

    /// <summary>
    /// Handles the submit response for the current continent: an empty array only shows a toast.
    /// Each returned entry is matched by MonsterCharacterId, and a toast shows the gain before the
    /// new count is stored, so an old count of 2 and a new count of 5 shows 3.
    /// </summary>
    public void UpdateSubmitMonsterEssence(MonsterBook[] monsterbook)
    {
        Continent contId = Config.instance.ContinentList.Find(a => a.ContinentId == m_nContinentId);

        if (monsterbook.Length == 0)
        {
            m_GameUI.DisplayToastMessage(Config.instance.Dic["A19_TXT_038"], 1, ToastPosition.Center);
            return;
        }

        for (int i = 0; i < monsterbook.Length; i++)
        {
            MonsterBook monster = Config.instance.ContinentList.Find(a => a.ContinentId == m_nContinentId).MonsterBookList.Find(b => b.MonsterCharacterId == monsterbook[i].MonsterCharacterId);
            m_GameUI.DisplayToastMessage(string.Format(Config.instance.Dic["A19_TXT_037"], monster.Name, monsterbook[i].Count - monster.Count), 0, ToastPosition.Center);

            // This finds the same MonsterBook object as monster above, so UpdateDetailed reads the
            // count that was just set.
            contId.MonsterBookList.Find(a => a.MonsterCharacterId == monsterbook[i].MonsterCharacterId).SetCount(monsterbook[i].Count);

            UpdateDetailed(monster);
        }

        // After all updates, one more toast is shown if this submission left the whole continent
        // complete.
        if (GetActiveMonsterIllust(m_nContinentId) >= contId.MonsterBookList.Count && GetActiveMonsterIllust(m_nContinentId) > 0)
        {
            m_GameUI.DisplayToastMessage(string.Format(Config.instance.Dic["A19_TXT_040"], Config.instance.ContinentList.Find(a => a.ContinentId == m_nContinentId).Name), 1, ToastPosition.Center);
        }
    }

    /// <summary>
    /// Keeps the page toggles in step with ScrollSnap: the old page's toggle is turned off and the
    /// new one on, and nothing is done when the page has not changed.
    /// </summary>
    private void ContinentPageChange(int nPageNum)
    {
        if (m_nConPage != nPageNum)
        {
            m_trnfContinentIllust.Find("Pages/Toggle" + m_nConPage).GetComponent<Toggle>().isOn = false;

            m_nConPage = nPageNum;

            m_trnfContinentIllust.Find("Pages/Toggle" + m_nConPage).GetComponent<Toggle>().isOn = true;
        }
    }

    /// <summary>
    /// Removes the page handler from the ScrollSnap found in InstantiateMenu.
    /// </summary>
    private void OnDestroy()
    {
        m_scrollSnapCont.onPageChange -= ContinentPageChange;
    }
}
