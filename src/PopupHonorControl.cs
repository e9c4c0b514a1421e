/*
 * Drives an honor (fame) popup: it shows the selected character's rank, points, ranking and win
 * streak, lists every rank as an icon on pages of five, and shows the stat bonuses of the current
 * and next rank. Awake only finds two child transforms and loads the four section prefabs.
 * EntryAction must then run its steps in order: build the sections, find transforms and build
 * pages, fill texts, wire buttons, show the data, set locks, and open the owned rank's page.
 * Character data is read live from Config.instance on every access. Sound, acquire requests and
 * toast messages go out through the three events, and UpdateAcquireFame refreshes the view after a
 * rank is gained.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PopupHonorControl : MonoBehaviour
{
    /// <summary>
    /// Raised with "BTN" for button clicks or "CHK" for toggle clicks; the subscriber decides which
    /// sound that means.
    /// </summary>
    public delegate void PlaySoundDelegate(string sSnd);
    public event PlaySoundDelegate PlaySound;

    /// <summary>
    /// Raised only after SendAcquireFame confirms that a next rank exists and that the character's
    /// points reach its cost.
    /// </summary>
    public delegate void SendAcquireFameDelegate();
    public event SendAcquireFameDelegate SendAcquireFameEvent;

    /// <summary>
    /// Used here only with type 0 and the center position, to show a dictionary message.
    /// </summary>
    public delegate void ToastingDelegate(string Msg, int type, ToastPosition position);
    public event ToastingDelegate ToastingEvent;

    /// <summary>
    /// Slots 0 to 3 hold the four instantiated sections: 0 holds the info texts, 1 the rank pages,
    /// arrows and selection frame, 2 the current rank's stats, and 3 the next rank's banner, stats
    /// and acquire button.
    /// </summary>
    private Transform[] m_trnfSections = new Transform[4];

    private Transform m_trnfBg;

    /// <summary>
    /// Both properties read the selected character on each access, so values change as soon as
    /// Config's character data changes.
    /// </summary>
    private int m_nOwnFameId { get { return Config.instance.SelectedPlayCharacter.FameId; } }
    private int m_nOwnFamePoint { get { return Config.instance.SelectedPlayCharacter.FamePoint; } }

    /// <summary>
    /// m_nPageIndex is read by the arrow button lambdas when clicked; m_nLastPageIndex is the page
    /// MovePage hides next. Both start at 0, which matches page 0 being the only page left active
    /// by InitTransform.
    /// </summary>
    private int m_nPageIndex;
    private int m_nLastPageIndex;

    /// <summary>
    /// A single selection frame that SelectHonorClass reparents onto the clicked rank icon.
    /// </summary>
    private Transform m_trnfSelect;

    /// <summary>
    /// Filled by InitTransform with every child of HonorClass in order, so index n is the page
    /// holding rank ids 5n+1 to 5n+5.
    /// </summary>
    private List<Transform> m_trnfPageList = new List<Transform>();

    /// <summary>
    /// Prefabs loaded once in Awake; CreateSection instantiates a copy of each under the
    /// background.
    /// </summary>
    private GameObject m_objSection0;
    private GameObject m_objSection1;
    private GameObject m_objSection2;
    private GameObject m_objSection3;

    /// <summary>
    /// Its first child must carry the preview Camera; any other child is the character model added
    /// by DisplayCharacterModel.
    /// </summary>
    private Transform m_trnfMdl;

    /// <summary>
    /// Only lookups and asset loads happen here; nothing is built until EntryAction is called.
    /// </summary>
    void Awake()
    {
        m_trnfBg = this.transform.Find("PopupBackground");

        m_trnfMdl = this.transform.Find("CharacterModel");

        m_objSection0 = Config.instance.LoadBundleAsset<GameObject>("gui_honor", "Section0");
        m_objSection1 = Config.instance.LoadBundleAsset<GameObject>("gui_honor", "Section1");
        m_objSection2 = Config.instance.LoadBundleAsset<GameObject>("gui_honor", "Section2");
        m_objSection3 = Config.instance.LoadBundleAsset<GameObject>("gui_honor", "Section3");
    }

    /// <summary>
    /// Must run after CreateSection, because it finds the sections by the names CreateSection gives
    /// them.
    /// </summary>
    private void InitTransform()
    {
        m_trnfSections[0] = m_trnfBg.Find("Section0");
        m_trnfSections[1] = m_trnfBg.Find("Section1");
        m_trnfSections[2] = m_trnfBg.Find("Section2");
        m_trnfSections[3] = m_trnfBg.Find("Section3");

        GameObject objPageForm = Config.instance.LoadBundleAsset<GameObject>("gui_honor", "Page");

        GameObject objClassForm = Config.instance.LoadBundleAsset<GameObject>("gui_honor", "ImageHonor");

        Transform trnfHonor = m_trnfSections[1].Find("HonorClass");

        // Rank ids are taken as list index + 1, so FameList is assumed to be ordered by id
        // starting at 1.
        for (int nIndex = 0; nIndex < Config.instance.FameList.Count; nIndex++)
        {
            int nClassId = nIndex + 1;

            // A new page is created at indexes 0, 5, 10 and so on. With 12 ranks, Page0, Page1 and
            // Page2 are created, holding 5, 5 and 2 icons.
            if (nIndex % 5 == 0)
            {
                Transform trnfPage = Instantiate(objPageForm).transform;

                // The name must match the lookup below, which attaches each icon to its page by
                // name.
                trnfPage.name = "Page" + (nIndex / 5).ToString();
                RectTransform rectTrnfPage = trnfPage.GetComponent<RectTransform>();
                rectTrnfPage.SetParent(trnfHonor);
                rectTrnfPage.anchoredPosition3D = new Vector3(0, 0, 0);
                rectTrnfPage.localScale = new Vector3(1, 1, 1);
            }

            Transform trnfClass = Instantiate(objClassForm).transform;

            trnfClass.name = "ImageHonor" + nClassId;

            Image sClassIcon = trnfClass.Find("ImageRank").GetComponent<Image>();

            // D2 pads the id to two digits, so rank 7 loads sprite ico_honor_07.
            sClassIcon.sprite = Config.instance.LoadBundleAsset<Sprite>("gui_honor", "ico_honor_" + nClassId.ToString("D2"));

            RectTransform rectTrnfClass = trnfClass.GetComponent<RectTransform>();
            // Position and scale are reset after SetParent so the icon sits at the page's anchor
            // at unit scale whatever the prefab held.
            rectTrnfClass.SetParent(trnfHonor.Find("Page" + (nIndex / 5).ToString()));
            rectTrnfClass.anchoredPosition3D = new Vector3(0, 0, 0);
            rectTrnfClass.localScale = new Vector3(1, 1, 1);
        }

        m_trnfPageList.Clear();

        // Every child of HonorClass is taken as a page, so that node is expected to contain only
        // the generated pages.
        for (int nIndex = 0; nIndex < trnfHonor.childCount; nIndex++)
        {
            m_trnfPageList.Add(trnfHonor.GetChild(nIndex));

            trnfHonor.GetChild(nIndex).gameObject.SetActive(false);
        }
        
        // Only the first page stays visible; EntryAction then moves to the owned rank's page.
        m_trnfPageList[0].gameObject.SetActive(true);

        m_trnfSelect = m_trnfSections[1].Find("ImageSelect");
    }

    /// <summary>
    /// Static labels come from the Config dictionary by key; the per-rank title is taken straight
    /// from each Fame's Title.
    /// </summary>
    private void InitString()
    {
        m_trnfBg.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A14_NAME_001"];

        m_trnfSections[0].Find("TextInfo/TextRanking").GetComponent<Text>().text = Config.instance.Dic["A14_TXT_001"];

        m_trnfSections[0].Find("TextInfo/TextHonor").GetComponent<Text>().text = Config.instance.Dic["A14_TXT_003"];

        m_trnfSections[0].Find("TextInfo/TextHonorPoint").GetComponent<Text>().text = Config.instance.Dic["A14_TXT_005"];

        m_trnfSections[0].Find("TextInfo/TextWin").GetComponent<Text>().text = Config.instance.Dic["A14_TXT_006"];

        for (int nIndex = 0; nIndex < Config.instance.FameList.Count; nIndex++)
        {
            // Rank index 7 is found on page 7 / 5 = 1 as ImageHonor8.
            m_trnfPageList[nIndex / 5].Find("ImageHonor" + (nIndex + 1) + "/Text").GetComponent<Text>().text = Config.instance.FameList[nIndex].Title;
        }

        m_trnfSections[2].Find("ImageBanner/Text").GetComponent<Text>().text = Config.instance.Dic["A14_TXT_013"];

        m_trnfSections[3].Find("ImageBanner/Text").GetComponent<Text>().text = Config.instance.Dic["A14_TXT_014"];

        m_trnfSections[3].Find("ImageNextRank/TextNextRank").GetComponent<Text>().text = Config.instance.Dic["A14_TXT_015"];

        m_trnfSections[3].Find("ButtonHonor/Text").GetComponent<Text>().text = Config.instance.Dic["A14_BTN_001"];
    }

    /// <summary>
    /// Every listener list is cleared before a new listener is added, so calling EntryAction again
    /// does not stack duplicate handlers.
    /// </summary>
    private void InitButton()
    {
        for (int nIndex = 0; nIndex < Config.instance.FameList.Count; nIndex++)
        {
            int nClassId = nIndex + 1;

            m_trnfPageList[nIndex / 5].Find("ImageHonor" + nClassId).GetComponent<Button>().onClick.RemoveAllListeners();

            // nClassId is declared inside the loop, so each lambda captures its own id rather than
            // the last one.
            m_trnfPageList[nIndex / 5].Find("ImageHonor" + nClassId).GetComponent<Button>().onClick.AddListener(() => SelectHonorClass(nClassId));

            InsertSoundEvent(m_trnfPageList[nIndex / 5].Find("ImageHonor" + nClassId), 1);
        }

        m_trnfSections[1].Find("ButtonLeft").GetComponent<Button>().onClick.RemoveAllListeners();

        // The page index is read when the button is clicked, not when it is wired; MovePage
        // ignores a target outside the page range.
        m_trnfSections[1].Find("ButtonLeft").GetComponent<Button>().onClick.AddListener(() => MovePage(m_nPageIndex - 1));

        InsertSoundEvent(m_trnfSections[1].Find("ButtonLeft"), 1);

        m_trnfSections[1].Find("ButtonRight").GetComponent<Button>().onClick.RemoveAllListeners();

        m_trnfSections[1].Find("ButtonRight").GetComponent<Button>().onClick.AddListener(() => MovePage(m_nPageIndex + 1));

        InsertSoundEvent(m_trnfSections[1].Find("ButtonRight"), 1);

        m_trnfSections[3].Find("ButtonHonor").GetComponent<Button>().onClick.RemoveAllListeners();

        m_trnfSections[3].Find("ButtonHonor").GetComponent<Button>().onClick.AddListener(() => SendAcquireFame());

        InsertSoundEvent(m_trnfSections[3].Find("ButtonHonor"), 1);
    }

    /// <summary>
    /// Public entry point. The steps depend on each other: transforms need the sections, texts and
    /// buttons need the page list, and DisplayHonor, LockClass and MovePage need both.
    /// </summary>
    public void EntryAction()
    {
        CreateSection();

        InitTransform();

        InitString();

        InitButton();

        DisplayHonor();

        LockClass();

        // Integer division truncates toward zero, so rank 7 opens page (7 - 1) / 5 = 1, and rank 0
        // gives -1 / 5 = 0, the first page.
        MovePage((m_nOwnFameId - 1) / 5);
    }

    /// <summary>
    /// Each section is named so InitTransform can find it, then placed at a fixed anchored offset
    /// under the background.
    /// </summary>
    private void CreateSection()
    {
        RectTransform rectTrnfSection = Instantiate(m_objSection0).GetComponent<RectTransform>();
        rectTrnfSection.name = "Section0";
        rectTrnfSection.SetParent(m_trnfBg);
        rectTrnfSection.anchoredPosition3D = new Vector3(300, -14, 0);
        rectTrnfSection.localScale = Vector3.one;

        rectTrnfSection = Instantiate(m_objSection1).GetComponent<RectTransform>();
        rectTrnfSection.name = "Section1";
        rectTrnfSection.SetParent(m_trnfBg);
        rectTrnfSection.anchoredPosition3D = new Vector3(260, -202, 0);
        rectTrnfSection.localScale = Vector3.one;

        rectTrnfSection = Instantiate(m_objSection2).GetComponent<RectTransform>();
        rectTrnfSection.name = "Section2";
        rectTrnfSection.SetParent(m_trnfBg);
        rectTrnfSection.anchoredPosition3D = new Vector3(-69, 373, 0);
        rectTrnfSection.localScale = Vector3.one;

        rectTrnfSection = Instantiate(m_objSection3).GetComponent<RectTransform>();
        rectTrnfSection.name = "Section3";
        rectTrnfSection.SetParent(m_trnfBg);
        rectTrnfSection.anchoredPosition3D = new Vector3(589, 373, 0);
        rectTrnfSection.localScale = Vector3.one;
    }

    /// <summary>
    /// Picks one of three layouts by owned rank: no rank yet, a middle rank with a next rank, or
    /// the top rank. It then updates the notice marks and fills the points, ranking and win texts.
    /// </summary>
    private void DisplayHonor()
    {
        // Also called again from UpdateAcquireFame; DisplayCharacterModel adds the model only
        // once.
        DisplayCharacterModel(0.16f, 21.0f);

        // With no rank owned, the title is blank, current stats are hidden, and the next-rank area
        // shows rank 1's stats and cost.
        if (m_nOwnFameId <= 0)
        {
            Fame _Fame = Config.instance.FameList.Find((Fame item) => { return item.FameId == m_nOwnFameId + 1; });

            m_trnfSections[0].Find("TextInfo/TextHonor/Text").GetComponent<Text>().text = string.Empty;

            m_trnfSections[2].Find("StatGroup").gameObject.SetActive(false);

            m_trnfSections[3].Find("ButtonHonor").gameObject.SetActive(true);

            for (int nStat = 0; nStat < _Fame.FameBuffList.Count; nStat++)
            {
                SetBuffString(m_trnfSections[3].Find("StatGroup/ImageStatBg" + nStat), _Fame.FameBuffList[nStat] as FameBuff);
            }

            m_trnfSections[3].Find("ImageNextRank/TextNextRank/Text").GetComponent<Text>().text = _Fame.Point.ToString("#,###,##0");
        }
        else if (m_nOwnFameId > 0 && m_nOwnFameId < Config.instance.FameList.Count)
        {
            // A middle rank shows its own buffs in section 2 and the next rank's buffs and cost in
            // section 3.
            Fame _OwnFame = Config.instance.FameList.Find((Fame item) => { return item.FameId == m_nOwnFameId; });

            Fame _NextFame = Config.instance.FameList.Find((Fame item) => { return item.FameId == m_nOwnFameId + 1; });

            for (int nStat = 0; nStat < _OwnFame.FameBuffList.Count; nStat++)
            {
                SetBuffString(m_trnfSections[2].Find("StatGroup/ImageStatBg" + nStat), _OwnFame.FameBuffList[nStat] as FameBuff);
            }

            for (int nStat = 0; nStat < _NextFame.FameBuffList.Count; nStat++)
            {
                SetBuffString(m_trnfSections[3].Find("StatGroup/ImageStatBg" + nStat), _NextFame.FameBuffList[nStat] as FameBuff);
            }

            m_trnfSections[0].Find("TextInfo/TextHonor/Text").GetComponent<Text>().text = Config.instance.Dic[_OwnFame.TitleKey];

            m_trnfSections[2].Find("StatGroup").gameObject.SetActive(true);

            m_trnfSections[3].Find("ImageNextRank/TextNextRank/Text").GetComponent<Text>().text = _NextFame.Point.ToString("#,###,##0");
        }
        else
        {
            // An id equal to FameList.Count counts as the top rank: section 3's next-rank text,
            // stats and acquire button are all hidden.
            Fame _OwnFame = Config.instance.FameList.Find((Fame item) => { return item.FameId == m_nOwnFameId; });

            for (int nStat = 0; nStat < _OwnFame.FameBuffList.Count; nStat++)
            {
                SetBuffString(m_trnfSections[2].Find("StatGroup/ImageStatBg" + nStat), _OwnFame.FameBuffList[nStat] as FameBuff);
            }

            m_trnfSections[0].Find("TextInfo/TextHonor/Text").GetComponent<Text>().text = Config.instance.Dic[_OwnFame.TitleKey];

            m_trnfSections[2].Find("StatGroup").gameObject.SetActive(true);

            m_trnfSections[3].Find("ImageNextRank").gameObject.SetActive(false);

            m_trnfSections[3].Find("StatGroup").gameObject.SetActive(false);

            m_trnfSections[3].Find("ButtonHonor").gameObject.SetActive(false);
        }

        // The notice mark appears on the owned rank's icon and on the acquire button whenever
        // CheckAcquirableFame finds a reachable higher rank. With no rank owned, only the button's
        // mark is set.
        bool bAcquirable = CheckAcquirableFame();

        if (bAcquirable == true)
        {
            int nPageNum = (m_nOwnFameId - 1) / 5;

            if (m_nOwnFameId > 0)
                m_trnfPageList[nPageNum].Find("ImageHonor" + m_nOwnFameId + "/ContentsNoticeMark").gameObject.SetActive(true);

            m_trnfSections[3].Find("ButtonHonor/ContentsNoticeMark").gameObject.SetActive(true);
        }
        else
        {
            int nPageNum = (m_nOwnFameId - 1) / 5;

            if (m_nOwnFameId > 0)
                m_trnfPageList[nPageNum].Find("ImageHonor" + m_nOwnFameId + "/ContentsNoticeMark").gameObject.SetActive(false);

            m_trnfSections[3].Find("ButtonHonor/ContentsNoticeMark").gameObject.SetActive(false);
        }

        // After a rank-up, the mark left on the previous rank's icon is cleared. For rank 6 this
        // is ImageHonor5 on page (6 - 2) / 5 = 0.
        if (m_nOwnFameId > 1)
        {
            int nPageNum = (m_nOwnFameId-2) / 5;

            m_trnfPageList[nPageNum].Find("ImageHonor" + (m_nOwnFameId - 1) + "/ContentsNoticeMark").gameObject.SetActive(false);
        }


        // The format groups thousands and always shows at least one digit: 1234567 becomes
        // "1,234,567" and 0 becomes "0".
        m_trnfSections[0].Find("TextInfo/TextHonorPoint/Text").GetComponent<Text>().text = m_nOwnFamePoint.ToString("#,###,##0");

        // A ranking value of exactly 1001 shows a fixed dictionary text instead of a formatted
        // number.
        if (Config.instance.SelectedPlayCharacter.FieldOfHonorRanking == 1001)
        {
            m_trnfSections[0].Find("TextInfo/TextRanking/Text").GetComponent<Text>().text = Config.instance.Dic["A09_TXT_091"];
        }
        else
        {
            m_trnfSections[0].Find("TextInfo/TextRanking/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A14_TXT_002"],
                                                                                                                Config.instance.SelectedPlayCharacter.FieldOfHonorRanking.ToString("#,###,##0"));
        }

        m_trnfSections[0].Find("TextInfo/TextWin/Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.CurrentFieldOfHonorSuccessiveVictories.ToString("#,##0");
    }

    /// <summary>
    /// Fills one stat row; the value text comes from Config's formatter for the buff's attribute
    /// id.
    /// </summary>
    private void SetBuffString(Transform trnfStstBg, FameBuff fameBuff)
    {
        trnfStstBg.Find("TextStat").GetComponent<Text>().text = fameBuff.Name;

        trnfStstBg.Find("TextValue").GetComponent<Text>().text = Config.instance.FormatAttributeValue(fameBuff.AttrId, fameBuff.Value);
    }

    /// <summary>
    /// Goes through rank ids 1 to Count: ranks at or below the owned id are unlocked and higher
    /// ones show the lock image. Owned rank 3 of 12 leaves 4 to 12 locked.
    /// </summary>
    private void LockClass()
    {
        for (int nIndex = 1; nIndex <= Config.instance.FameList.Count; nIndex++)
        {
            int nPageNum = (nIndex-1) / 5;
            
            if (m_nOwnFameId >= nIndex)
            {
                m_trnfPageList[nPageNum].Find("ImageHonor" + nIndex + "/ImageLock").gameObject.SetActive(false);
            }
            else
            {
                m_trnfPageList[nPageNum].Find("ImageHonor" + nIndex + "/ImageLock").gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Unlocks only the owned rank's icon, which is enough after one rank-up, since LockClass
    /// already unlocked the lower ones.
    /// </summary>
    private void RelieveLockClass()
    {
        int nPageNum = (m_nOwnFameId - 1) / 5;
        
        m_trnfPageList[nPageNum].Find("ImageHonor" + m_nOwnFameId + "/ImageLock").gameObject.SetActive(false);
        
    }

    /// <summary>
    /// Out-of-range pages are ignored, which is how the left arrow stops at page 0 and the right
    /// arrow stops at the last page.
    /// </summary>
    private void MovePage(int nPage)
    {
        if (nPage < 0 || nPage > m_trnfPageList.Count - 1)
        {
            return;
        }

        m_nPageIndex = nPage;

        // Hiding the previous page before showing the new one keeps one page visible; when both
        // are the same page, it is simply reactivated.
        m_trnfPageList[m_nLastPageIndex].gameObject.SetActive(false);
        m_trnfPageList[nPage].gameObject.SetActive(true);
        m_nLastPageIndex = nPage;
    }

    /// <summary>
    /// Rank 7 maps to page (7 - 1) / 5 = 1 and child (7 - 1) % 5 = 1, the second icon on the second
    /// page. This relies on icons being the page's children in creation order.
    /// </summary>
    private void SelectHonorClass(int nFameId)
    {
        var nPageNum = (nFameId -1) / 5;
        var nClassIndex = (nFameId -1) % 5;

        // Reparenting then resetting position, rotation and scale centers the frame on the new
        // icon regardless of its previous parent.
        m_trnfSelect.SetParent(m_trnfPageList[nPageNum].GetChild(nClassIndex));
        m_trnfSelect.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        m_trnfSelect.GetComponent<RectTransform>().rotation = Quaternion.Euler(Vector3.zero);
        m_trnfSelect.GetComponent<RectTransform>().localScale = Vector3.one;
        m_trnfSelect.gameObject.SetActive(true);

        // Clicking the owned rank shows the next rank as the goal. The acquire button appears only
        // if that next rank exists, and the whole next-rank area is hidden when the owned rank is
        // the top one.
        if (nFameId == m_nOwnFameId)
        {
            if (m_nOwnFameId < Config.instance.FameList.Count)
            {
                Fame _Fame = Config.instance.FameList.Find((Fame item) => { return item.FameId == m_nOwnFameId + 1; });
                m_trnfSections[3].Find("ImageBanner/Text").GetComponent<Text>().text = Config.instance.Dic["A14_TXT_014"];

                if (_Fame != null)
                {
                    m_trnfSections[3].Find("ButtonHonor").gameObject.SetActive(true);
                }
                else
                {
                    m_trnfSections[3].Find("ButtonHonor").gameObject.SetActive(false);
                }


                m_trnfSections[3].Find("ImageNextRank/TextNextRank/Text").GetComponent<Text>().text = _Fame.Point.ToString("#,###,##0");

                for (int nStat = 0; nStat < _Fame.FameBuffList.Count; nStat++)
                {
                    SetBuffString(m_trnfSections[3].Find("StatGroup/ImageStatBg" + nStat), _Fame.FameBuffList[nStat] as FameBuff);
                }

                m_trnfSections[3].Find("ImageNextRank").gameObject.SetActive(true);
                m_trnfSections[3].Find("StatGroup").gameObject.SetActive(true);
            }
            else
            {
                m_trnfSections[3].Find("ImageNextRank").gameObject.SetActive(false);
                m_trnfSections[3].Find("StatGroup").gameObject.SetActive(false);
            }
        }    
        else
        {
            // Any other rank shows that rank's own cost and buffs under a different banner, with
            // the acquire button hidden.
            Fame _Fame = Config.instance.FameList.Find((Fame item) => { return item.FameId == nFameId; });

            m_trnfSections[3].Find("ImageBanner/Text").GetComponent<Text>().text = Config.instance.Dic["A14_TXT_026"];

            m_trnfSections[3].Find("ButtonHonor").gameObject.SetActive(false);

            m_trnfSections[3].Find("ImageNextRank/TextNextRank/Text").GetComponent<Text>().text = _Fame.Point.ToString("#,###,##0");

            for (int nStat = 0; nStat < _Fame.FameBuffList.Count; nStat++)
            {
                SetBuffString(m_trnfSections[3].Find("StatGroup/ImageStatBg" + nStat), _Fame.FameBuffList[nStat] as FameBuff);
            }

            // The one exception: with no rank owned, clicking rank 1 shows the acquire button,
            // since rank 1 is the next rank.
            if (m_nOwnFameId == 0 && nFameId == 1)
            {
                m_trnfSections[3].Find("ButtonHonor").gameObject.SetActive(true);
            }

            m_trnfSections[3].Find("ImageNextRank").gameObject.SetActive(true);
            m_trnfSections[3].Find("StatGroup").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Returns true when the character's points reach the cost of a rank above the current one.
    /// </summary>
    private bool CheckAcquirableFame()
    {
        Fame _fame = Config.instance.FameList.Find((Fame fame) => { return fame.FameId == Config.instance.SelectedPlayCharacter.FameId; });

        bool flag = false;

        // When the current id matches no Fame, as with id 0, every rank counts as higher, so any
        // affordable rank makes this true.
        if (_fame == null)
        {
            for (int index = 0; index < Config.instance.FameList.Count; index++)
            {
                if (Config.instance.FameList[index].Point <= Config.instance.SelectedPlayCharacter.FamePoint)
                {
                    flag = true;
                    break;
                }
            }
        }
        else
        {
            // Otherwise only ranks with a larger id count. With rank 3 and 5000 points, a rank 4
            // costing 4000 makes this true.
            for (int index = 0; index < Config.instance.FameList.Count; index++)
            {
                if (Config.instance.FameList[index].Point <= Config.instance.SelectedPlayCharacter.FamePoint && Config.instance.FameList[index].FameId > _fame.FameId)
                {
                    flag = true;
                    break;
                }
            }
        }

        return flag;
    }

    /// <summary>
    /// Replaces every trigger on the target with one PointerClick entry. The target must carry an
    /// EventTrigger component, and a type other than 1 or 2 leaves the entry without a callback.
    /// </summary>
    private void InsertSoundEvent(Transform trnf, int nType)
    {
        EventTrigger.Entry entry = new EventTrigger.Entry();
        
        entry.callback.RemoveAllListeners();

        entry.eventID = EventTriggerType.PointerClick;

        switch (nType)
        {
            case 1:
                entry.callback.AddListener(PlayButtonSound);
                break;
            case 2:
                entry.callback.AddListener(PlayToggleSound);
                break;
        }

        // Clearing first means repeated wiring keeps a single sound trigger per control.
        trnf.GetComponent<EventTrigger>().triggers.Clear();

        trnf.GetComponent<EventTrigger>().triggers.Add(entry);

    }

    private void PlayButtonSound(BaseEventData data)
    {
        PlaySound("BTN");
    }

    private void PlayToggleSound(BaseEventData data)
    {
        PlaySound("CHK");
    }

    /// <summary>
    /// Checks the next rank (owned id + 1) before asking the listener to acquire it. A missing next
    /// rank and too few points both show the same toast.
    /// </summary>
    private void SendAcquireFame()
    {
        if (Config.instance.FameList.Find((Fame item) => { return item.FameId == m_nOwnFameId + 1; }) == null)
        {
            ToastingEvent(Config.instance.Dic["A14_TXT_028"], 0, ToastPosition.Center);

            return;
        }

        if (Config.instance.SelectedPlayCharacter.FamePoint >= Config.instance.FameList.Find((Fame item) => { return item.FameId == m_nOwnFameId + 1; }).Point)
        {
            SendAcquireFameEvent();
        }
        else
        {
            ToastingEvent(Config.instance.Dic["A14_TXT_028"], 0, ToastPosition.Center);
        }
    }

    /// <summary>
    /// Called after an acquire succeeds: it redraws the info, unlocks the new rank, turns to its
    /// page and selects it so section 3 shows the following rank.
    /// </summary>
    public void UpdateAcquireFame()
    {
        DisplayHonor();

        RelieveLockClass();

        MovePage((m_nOwnFameId - 1) / 5);

        SelectHonorClass(m_nOwnFameId);
    }

    /// <summary>
    /// Configures the preview camera (its viewport rect, a fixed local pose and field of view) and
    /// builds the character model under m_trnfMdl the first time.
    /// </summary>
    void DisplayCharacterModel(float rectY, float fFOV)
    {
        Character charData = Config.instance.SelectedPlayCharacter;

        Camera camera = m_trnfMdl.GetChild(0).GetComponent<Camera>();
        camera.transform.localPosition = new Vector3(0, 2.9f, -10f);
        camera.transform.localEulerAngles = new Vector3(10.0f, 0, 0);
        camera.rect = new Rect(-0.68f, rectY, 1.0f, 1.0f);
        camera.fieldOfView = fFOV;

        int CharacterCount = m_trnfMdl.childCount;

        // A child count of 1 means only the camera exists, so the model is instantiated once and
        // later calls just reuse it.
        if (CharacterCount == 1)
        {

            // The "0#" format pads the character id to two digits, so id 3 loads
            // Characters/Player03.
            Transform objPlayerBody = Resources.Load("Characters/Player" + charData.CharacterId.ToString("0#"), typeof(Transform)) as Transform;

            Transform trPlayerBody = Instantiate(objPlayerBody, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as Transform;
            trPlayerBody.name = "Player" + charData.CharacterId.ToString("0#");
            trPlayerBody.SetParent(m_trnfMdl);
            trPlayerBody.localEulerAngles = new Vector3(0, 180, 0);
            trPlayerBody.localPosition = new Vector3(0, 0, 0);
            trPlayerBody.localScale = new Vector3(1, 1, 1);
            SwitchEquipment switchEquipment = trPlayerBody.GetComponent<SwitchEquipment>();

            switchEquipment.SetBroom(false, Config.instance.SelectedPlayCharacter.MountTierId);

            // A costume is applied only when one is set and visible; otherwise the base model is
            // reset, the costume removed, and each equipped gear item is applied with its slot and
            // enchant level.
            if (Config.instance.SelectedPlayCharacter.CostumeId > 0 && Config.instance.SelectedPlayCharacter.CostumeVisible == true)
            {
                switchEquipment.SetCharacterIdx(charData.CharacterId);
                switchEquipment.SetCostume(Config.instance.SelectedPlayCharacter.CostumeId, Config.instance.SelectedPlayCharacter.EquippedHeroGearList);
            }
            else
            {
                switchEquipment.Init(charData.CharacterId);
                switchEquipment.RemoveCostume();
                
                for (int nCount = 0; nCount < Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Count; nCount++)
                {
                    EquippedHeroGear _equippedGear = Config.instance.SelectedPlayCharacter.EquippedHeroGearList[nCount];

                    switchEquipment.ChangeEquipment(_equippedGear.SlotId, _equippedGear.HeroGear.GearId, _equippedGear.HeroGear.EnchantLevel);
                }

            }
        }
        // The camera is activated on every call, even when no new model was created.
        m_trnfMdl.GetChild(0).gameObject.SetActive(true);
    }
}
