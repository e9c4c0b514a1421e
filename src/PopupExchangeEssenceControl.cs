/*
 * Drives an essence exchange popup that switches between a paged list of continents and a detail
 * view of one continent's current exchange round. Awake builds the list. Clicking a continent
 * stores it in m_nContinentId, m_Continent and m_CurrentRound, then InstantiateMenu and
 * OpenDetailed build or reuse the detail view. The close button is rewired to CloseDetailed, which
 * clears that state and redraws the list through UpdateContinent. Receive, next-round, reset and
 * submit requests go out through GameUI, and the public Update methods redraw from Config data
 * when called. Views and popups are created from bundle prefabs on first use, then only shown or
 * hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using System;

public class PopupExchangeEssenceControl : MonoBehaviour
{
    /// <summary>
    /// Found by name in Awake and used for every server request, toast and sibling popup in this
    /// class.
    /// </summary>
    private GameUI m_GameUI;
    /// <summary>
    /// The "PopupBackground" child: title, close button and parent of both display prefabs.
    /// </summary>
    private Transform m_trnfBg;
    private Transform m_trnfPopup;
    /// <summary>
    /// Continent list view and continent detail view. Both are created lazily by
    /// InstantiateDisplay, and only one of them is active at a time.
    /// </summary>
    private Transform m_trnfDisplayExchangeEssence;
    private Transform m_trnfDisplayExchangeEssenceDetail;
    /// <summary>
    /// Scroll content that holds one "GridN" page per three continents. Grid pages are located by
    /// that name again in UpdateContinent.
    /// </summary>
    private Transform m_trnfContinentList;
    private Transform m_trnfMonsterList;
    /// <summary>
    /// Fixed "ItemN" reward slots that come with the detail prefab. InstantiateRoundRewards fills
    /// them and does not create new ones.
    /// </summary>
    private Transform m_trnfRewardList;
    /// <summary>
    /// Holds the "PopupBackground" child of the item detail popup, not its root. Callers show or
    /// hide it through .parent.
    /// </summary>
    private Transform m_trnfPopupDetail;
    private Transform m_trnfPopupConfirm;
    /// <summary>
    /// Set whenever InstantiateMenu takes the continent path, and unsubscribed in OnDestroy.
    /// </summary>
    private ScrollSnap m_scrollSnapCont;
    private enum CONFIRMPOPUP
    {
        /// <summary>
        /// NONE opens no dialog. OpenPopupConfirm sends the reward-receive request directly
        /// instead.
        /// </summary>
        NONE,
        CONTINENT_RESET,
        NEXT_ROUND,
    }

    private enum DISPLAYTYPE
    {
        CONTINENT,
        MONSTER,
    }

    /// <summary>
    /// A value of 0 means the continent list is showing. Any other value is the continent whose
    /// detail view is open. InstantiateMenu branches on it.
    /// </summary>
    private int m_nContinentId;
    private Continent m_Continent;
    /// <summary>
    /// Page index whose toggle is currently on. It starts at 0 to match Toggle0, which
    /// InstantiateToggle turns on.
    /// </summary>
    private int m_nConPage;
    /// <summary>
    /// False while the monster coroutine is still adding items. SendEssenceExchangeSubmit ignores
    /// clicks until it becomes true.
    /// </summary>
    private bool m_bInstantiatedMonster;

    private EssenceExchangeRound m_CurrentRound;

    /// <summary>
    /// Seconds left in the current turn, recomputed every frame in Update and clamped at 0.
    /// </summary>
    private int m_nRemainTime;


    private void InitString()
    {
        m_trnfBg.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A19_NAME_002"]; // 에센스 교환
    }

    private void InstantiateMenu()
    {
        // Awake always reaches this with 0, so the list is built first. The continent click
        // handler sets a non-zero id before calling, so it gets the detail branch.
        if (m_nContinentId == 0) 
        {
            if (m_trnfDisplayExchangeEssence == null)
            {
                InstantiateDisplay(DISPLAYTYPE.CONTINENT);
                InitContinentIllust();

                // The grid must be located before InstantiateConGrid runs, because that method
                // parents pages to this field.
                m_trnfContinentList = m_trnfDisplayExchangeEssence.Find("Scroll View/List");
                InstantiateConGrid();             
            }
            else
            {
                if(m_trnfDisplayExchangeEssenceDetail != null)
                {
                    m_trnfDisplayExchangeEssenceDetail.gameObject.SetActive(false);
                }
                m_trnfDisplayExchangeEssence.gameObject.SetActive(true);
            }
            m_scrollSnapCont = m_trnfContinentList.parent.GetComponent<ScrollSnap>();
            // The += runs every time this branch is taken, and OnDestroy removes a single
            // subscription.
            m_scrollSnapCont.onPageChange += ContinentPageChange;
        }
        else 
        {
            // Detail labels and listeners are set only on first creation. The send-button mode and
            // round label are set on every visit, and OpenDetailed refreshes the rest.
            if (m_trnfDisplayExchangeEssenceDetail == null)
            {
                // Only the first visit builds the view and wires the submit and reset buttons.
                // Later visits reuse those listeners, because they read m_CurrentRound at click
                // time.
                InstantiateDisplay(DISPLAYTYPE.MONSTER);
                InitDetailDisplay();

                m_trnfRewardList = m_trnfDisplayExchangeEssenceDetail.Find("Display0/List");
                m_trnfMonsterList = m_trnfDisplayExchangeEssenceDetail.Find("Display1/Scroll View/List");
                Transform trnEssenceExchange = m_trnfDisplayExchangeEssenceDetail.Find("Display0/Exp");
            }
            else
            {
                if (m_trnfDisplayExchangeEssence != null)
                {
                    m_trnfDisplayExchangeEssence.gameObject.SetActive(false);
                }
                m_trnfDisplayExchangeEssenceDetail.gameObject.SetActive(true);
                m_trnfDisplayExchangeEssenceDetail.Find("Display0/Image/Text").GetComponent<Text>().text = String.Format(Config.instance.Dic["A19_TXT_049"], m_CurrentRound.Round);
            }
            // Once the round's reward is received, the send button becomes the next-round button
            // behind a confirm dialog. Before that, it asks for the reward directly. UpdateDetail
            // repeats the same logic after a refresh.
            if (m_CurrentRound.Received)
            {
                m_trnfDisplayExchangeEssenceDetail.Find("Display0/ButtonSend/Text").GetComponent<Text>().text = String.Format(Config.instance.Dic["A19_BTN_016"]);
                m_trnfDisplayExchangeEssenceDetail.Find("Display0/ButtonSend").GetComponent<Button>().onClick.RemoveAllListeners();
                m_trnfDisplayExchangeEssenceDetail.Find("Display0/ButtonSend").GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    OpenPopupConfirm(CONFIRMPOPUP.NEXT_ROUND);
                });

                // At round 5 the next-round button is hidden rather than offered. Any other
                // received round keeps it visible.
                if(m_CurrentRound.Round == 5)
                {
                    m_trnfDisplayExchangeEssenceDetail.Find("Display0/ButtonSend").gameObject.SetActive(false);
                }
                else
                {
                    m_trnfDisplayExchangeEssenceDetail.Find("Display0/ButtonSend").gameObject.SetActive(true);
                }
            }
            else
            {
                m_trnfDisplayExchangeEssenceDetail.Find("Display0/ButtonSend").gameObject.SetActive(true);
                m_trnfDisplayExchangeEssenceDetail.Find("Display0/ButtonSend/Text").GetComponent<Text>().text = String.Format(Config.instance.Dic["A19_BTN_015"]);
                // Listeners are cleared before adding so repeated visits don't stack handlers on
                // the same button.
                m_trnfDisplayExchangeEssenceDetail.Find("Display0/ButtonSend").GetComponent<Button>().onClick.RemoveAllListeners();
                m_trnfDisplayExchangeEssenceDetail.Find("Display0/ButtonSend").GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    OpenPopupConfirm(CONFIRMPOPUP.NONE);
                });
            }
        }
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so childCount and GetChild(i) stay stable
    /// during this loop. Every old monster is queued for removal even though it is still listed.
    /// </summary>
    private void DestroyMonster()
    {
        for (int i = 0; i < m_trnfMonsterList.childCount; i++)
        {
            Destroy(m_trnfMonsterList.GetChild(i).gameObject);
        }
    }

    #region Popup
    private void OpenPopupConfirm(CONFIRMPOPUP type)
    {
        // Receiving a round reward needs no confirmation. The request goes to GameUI and no popup
        // is created.
        if (type == CONFIRMPOPUP.NONE)
        {
            m_GameUI.SendEssenceExchangeRoundRewardReceive(m_nContinentId, m_CurrentRound.Round);
            return;
        }

        if(m_trnfPopupConfirm == null)
        {
            // Created once, then reused. Later calls only rebind text and listeners.
            CreateConfirmPopup();
        }

        Transform trnfConfirmPopup = m_trnfPopupConfirm.Find("PopupBackground");

        // Text and the apply action depend on type. Cancel and ESC are rebound here because
        // CloseConfirmPopup strips the cancel listener each time the dialog closes.
        InitConfirmPopup(type);
        Button btnCancel = trnfConfirmPopup.Find("ButtonCancel").GetComponent<Button>();
        btnCancel.onClick.RemoveAllListeners();
        btnCancel.onClick.AddListener(delegate ()
        {
            CloseConfirmPopup();
        });
        trnfConfirmPopup.Find("ButtonESC").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfConfirmPopup.Find("ButtonESC").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            CloseConfirmPopup();
        });

        m_trnfPopupConfirm.gameObject.SetActive(true);
    }

    private void CreateConfirmPopup()
    {
        // Stretched to fill this popup's transform: zero offsets make it cover the whole parent
        // rect.
        m_trnfPopupConfirm = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_illustrated", "PopupConfirm")).transform;
        RectTransform rtrnfParent = m_trnfPopupConfirm.GetComponent<RectTransform>();
        rtrnfParent.name = "PopupConfirm";
        rtrnfParent.SetParent(this.transform);
        rtrnfParent.anchoredPosition3D = Vector3.zero;
        rtrnfParent.localScale = Vector3.one;
        rtrnfParent.offsetMin = Vector2.zero;
        rtrnfParent.offsetMax = Vector2.zero;
    }

    private void InitConfirmPopup(CONFIRMPOPUP type)
    {
        switch (type)
        {
            case CONFIRMPOPUP.CONTINENT_RESET:
                Transform trnfConfirmPopup = m_trnfPopupConfirm.Find("PopupBackground");
                // The reset cost shown comes from the continent picked in the list, so m_Continent
                // must be set before this dialog opens.
                trnfConfirmPopup.Find("Display/Text").GetComponent<Text>().text = String.Format(Config.instance.Dic["A19_TXT_048"], m_Continent.EssenceExchangeResetUnOwnDia);
                trnfConfirmPopup.Find("ButtonApply/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A19_BTN_013"]);
                trnfConfirmPopup.Find("ButtonCancel/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A19_BTN_014"]);
                trnfConfirmPopup.Find("ButtonApply").GetComponent<Button>().onClick.RemoveAllListeners();
                trnfConfirmPopup.Find("ButtonApply").GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    // The request goes to GameUI first and the dialog closes right after. The view
                    // is not redrawn here.
                    m_GameUI.SendEssenceExchangeContinentInit(m_Continent);
                    CloseConfirmPopup();
                });
                break;
            case CONFIRMPOPUP.NEXT_ROUND:
                Transform trnfConfirmPopup2 = m_trnfPopupConfirm.Find("PopupBackground");
                // Shows the gold the current round lists for advancing, read from m_CurrentRound
                // when the dialog opens.
                trnfConfirmPopup2.Find("Display/Text").GetComponent<Text>().text = String.Format(Config.instance.Dic["A19_TXT_053"], m_CurrentRound.RequiredGold);
                trnfConfirmPopup2.Find("ButtonApply/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A19_BTN_013"]);
                trnfConfirmPopup2.Find("ButtonCancel/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A19_BTN_014"]);
                trnfConfirmPopup2.Find("ButtonApply").GetComponent<Button>().onClick.RemoveAllListeners();
                trnfConfirmPopup2.Find("ButtonApply").GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    NextRound();
                    CloseConfirmPopup();
                });
                break;
            default:
                break;
        }
        m_trnfPopupConfirm.gameObject.SetActive(true);
    }

    /// <summary>
    /// Removes the apply and cancel listeners so the next open binds only the action it needs, then
    /// hides the popup root, the parent of "PopupBackground".
    /// </summary>
    private void CloseConfirmPopup()
    {
        Transform trnfPopupConfirm = m_trnfPopupConfirm.Find("PopupBackground");
        trnfPopupConfirm.Find("ButtonApply").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfPopupConfirm.Find("ButtonCancel").GetComponent<Button>().onClick.RemoveAllListeners();

        trnfPopupConfirm.parent.gameObject.SetActive(false);
    }

    private void InitDetailDisplay()
    {
        // Round label for the first visit. InstantiateMenu and UpdateDetail rewrite it later.
        m_trnfDisplayExchangeEssenceDetail.Find("Display0/Image/Text").GetComponent<Text>().text = String.Format(Config.instance.Dic["A19_TXT_049"], m_CurrentRound.Round);
        m_trnfDisplayExchangeEssenceDetail.Find("Button/Text").GetComponent<Text>().text = Config.instance.Dic["A19_BTN_009"];
        m_trnfDisplayExchangeEssenceDetail.Find("Button").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfDisplayExchangeEssenceDetail.Find("Button").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            // The lambda reads m_CurrentRound when the button is clicked, so it follows round
            // changes without being rebound.
            SendEssenceExchangeSubmit(m_CurrentRound);
        });
        m_trnfDisplayExchangeEssenceDetail.Find("ButtonAllReset/Text").GetComponent<Text>().text = Config.instance.Dic["A19_BTN_011"];
        m_trnfDisplayExchangeEssenceDetail.Find("ButtonAllReset").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfDisplayExchangeEssenceDetail.Find("ButtonAllReset").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            OpenPopupConfirm(CONFIRMPOPUP.CONTINENT_RESET);
        });   
    }

    #endregion
    /// <summary>
    /// Submits only after InstantiateRewardAndMonster has added every monster. Clicks during the
    /// fill are dropped silently.
    /// </summary>
    private void SendEssenceExchangeSubmit(EssenceExchangeRound essenceExchangeRound)
    {
        if (m_bInstantiatedMonster == false)
        {
            return;
        }

        m_GameUI.SendEssenceExchangeSubmit(essenceExchangeRound);
    }

    /// <summary>
    /// Both prefabs are parented to the background 40 units above its anchor, with unit scale and
    /// no rotation. The type decides which field receives the new instance.
    /// </summary>
    private void InstantiateDisplay(DISPLAYTYPE type)
    {
        RectTransform rtrnfParent = null;

        switch (type)
        {
            case DISPLAYTYPE.CONTINENT:
                m_trnfDisplayExchangeEssence = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_illustrated", "DisplayExchangeEssence")).transform;
                rtrnfParent = m_trnfDisplayExchangeEssence.GetComponent<RectTransform>();
                rtrnfParent.name = "DisplayExchangeEssence";
                break;
            case DISPLAYTYPE.MONSTER:
                m_trnfDisplayExchangeEssenceDetail = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_illustrated", "DisplayExchangeEssenceDetail")).transform;
                rtrnfParent = m_trnfDisplayExchangeEssenceDetail.GetComponent<RectTransform>();
                rtrnfParent.name = "DisplayExchangeEssenceDetail";
                break;
            default:

                break;
        }
        rtrnfParent.SetParent(m_trnfBg);
        rtrnfParent.anchoredPosition3D = new Vector3(0, 40, 0);
        rtrnfParent.localScale = new Vector3(1, 1, 1);
        rtrnfParent.localEulerAngles = new Vector3(0, 0, 0);
    }

    private void InitContinentIllust()
    {
        m_trnfDisplayExchangeEssence.Find("ButtonContinent/Text").GetComponent<Text>().text = Config.instance.Dic["A19_BTN_012"];
        // Added without removing first. This is safe only because InitContinentIllust runs once,
        // when the list view is created.
        m_trnfDisplayExchangeEssence.Find("ButtonContinent").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            m_GameUI.OpenIllustedPopup();
        });
    }

    private void NextRound()
    {
        m_GameUI.SendEssenceExchangeNextRound(m_nContinentId);
    }

    /// <summary>
    /// Groups the continents three per page. For example, 7 continents with indices 0–6 give Grid0
    /// (0,1,2), Grid1 (3,4,5) and Grid2 (6), plus one page toggle per grid: Toggle0, Toggle1,
    /// Toggle2.
    /// </summary>
    private void InstantiateConGrid()
    {
        // Entries with ContinentId 0 are left out, so page layout counts only real continents.
        List<Continent> conList = Config.instance.ContinentList.FindAll(a => a.ContinentId != 0);
        Transform trnfGrid = null;
        for (int i = 0; i < conList.Count; i++)
        {
            if (i % 3 == 0)
            {
                GameObject grid0 = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_illustrated", "Grid0"));
                RectTransform rtrnfParent = grid0.GetComponent<RectTransform>();
                trnfGrid = grid0.transform;

                rtrnfParent.name = "Grid" + i / 3;
                rtrnfParent.SetParent(m_trnfContinentList);
                rtrnfParent.anchoredPosition3D = new Vector3(0, 0, 0);
                rtrnfParent.localScale = new Vector3(1, 1, 1);
                rtrnfParent.localEulerAngles = new Vector3(0, 0, 0);

                InstantiateToggle(i / 3, m_trnfDisplayExchangeEssence.Find("Pages"));
            }

            // trnfGrid always holds the page made on the latest multiple of three. Continents fill
            // it until the next page starts.
            InstantiateContinent(conList[i].ContinentId, trnfGrid);
        }
    }

    private void InstantiateToggle(int idx, Transform parentObj)
    {
        GameObject tggl = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_illustrated", "Toggle0"));
        RectTransform rtrnfObj = tggl.GetComponent<RectTransform>();
        rtrnfObj.SetParent(parentObj);
        rtrnfObj.name = "Toggle" + idx;
        rtrnfObj.anchoredPosition3D = new Vector3(0, 0, 0);
        rtrnfObj.localScale = new Vector3(1f, 1f, 1f);
        rtrnfObj.localEulerAngles = new Vector3(0f, 0f, 0);

        // Only the first page starts on, matching m_nConPage's initial 0. The group is set after
        // isOn so the first toggle is already on when it joins.
        if (idx == 0)
        {
            rtrnfObj.GetComponent<Toggle>().isOn = true;
        }
        rtrnfObj.GetComponent<Toggle>().group = parentObj.GetComponent<ToggleGroup>();
    }

    /// <summary>
    /// Builds one continent card. Id 0 is skipped here as well. The card shows the name, icon,
    /// progress text, a red mark and a closed mark, and its click opens the detail view.
    /// </summary>
    private void InstantiateContinent(int Id, Transform ParentObj)
    {
        if (Id == 0)
        {
            return;
        }

        GameObject cont = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_illustrated", "IllustContinent1"));
        RectTransform rtrnfParent = cont.GetComponent<RectTransform>();
        rtrnfParent.name = "Continent" + Id;
        rtrnfParent.SetParent(ParentObj);
        rtrnfParent.anchoredPosition3D = new Vector3(0, 0, 0);
        rtrnfParent.localScale = new Vector3(1, 1, 1);
        rtrnfParent.localEulerAngles = new Vector3(0, 0, 0);

        Continent continent = Config.instance.ContinentList.Find(id => id.ContinentId == Id);
        EssenceExchangeRound currentExchangeRound = continent.GetCurrentEssenceExchangeRound();

        rtrnfParent.Find("Image/ImageTitle/Text").GetComponent<Text>().text = continent.Name;
        // The icon is chosen by a two-digit id, so continent 3 loads "img_illustrated_03".
        // OpenDetailed uses the same name.
        rtrnfParent.Find("Image/ImageContIco").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_illustrated", "img_illustrated_" + Id.ToString("00"));

        rtrnfParent.Find("Image").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            m_nContinentId = Id;
            // State is set from the list at click time, not from the card's build time. This picks
            // up the continent's current round.
            m_Continent = Config.instance.ContinentList.Find(id => id.ContinentId == Id);
            m_CurrentRound = m_Continent.GetCurrentEssenceExchangeRound();
            m_trnfDisplayExchangeEssence.gameObject.SetActive(false);

            // While the detail view is open, the close button goes back to the list instead of
            // closing the popup. CloseDetailed restores the original action.
            m_trnfBg.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
            m_trnfBg.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(delegate ()
            {
                CloseDetailed();
                m_Continent = null;
                m_CurrentRound = null;
                m_nContinentId = 0;
            });

            // m_nContinentId is now non-zero, so InstantiateMenu builds or shows the detail view.
            // OpenDetailed then fills it, and both need the fields set above.
            InstantiateMenu();
            OpenDetailed();
        });
        
        // With no current round, the card shows round 0 and 0 received. The entry total comes from
        // the first round in the list, so EssenceExchangeRoundList must not be empty.
        if (currentExchangeRound == null)
        {
            rtrnfParent.Find("Image/TextCount").GetComponent<Text>().text = String.Format(Config.instance.Dic["A19_TXT_044"], 0, continent.EssenceExchangeRoundList.Count)
                + " (" + String.Format(Config.instance.Dic["A19_TXT_045"] + ")", 0, continent.EssenceExchangeRoundList[0].EssenceExchangeRoundEntryList.Count);
        }
        else
        {
            rtrnfParent.Find("Image/TextCount").GetComponent<Text>().text = String.Format(Config.instance.Dic["A19_TXT_044"], currentExchangeRound.Round, continent.EssenceExchangeRoundList.Count)
               + " (" + String.Format(Config.instance.Dic["A19_TXT_045"] + ")", GetActiveMonsterEssence(Id, currentExchangeRound), currentExchangeRound.EssenceExchangeRoundEntryList.Count);
        }
        if (currentExchangeRound != null && currentExchangeRound.IsNoticeMark())
        {
            rtrnfParent.Find("ImageRedIcon").GetComponent<Image>().enabled = true;
        }
        else
        {
            rtrnfParent.Find("ImageRedIcon").GetComponent<Image>().enabled = false;
        }        

        // A continent beyond the character's opened continent id gets the closed overlay. This
        // code only ever turns the overlay on.
        if(continent.ContinentId > Config.instance.SelectedPlayCharacter.OpenedContinentId)
        {
            rtrnfParent.Find("ImageClosed").GetComponent<Image>().enabled = true;
        }
    }

    /// <summary>
    /// Counts the entries of the given round marked Received. For example, 8 entries with 3
    /// received returns 3. An empty entry list returns 0.
    /// </summary>
    private int GetActiveMonsterEssence(int id, EssenceExchangeRound essenceExchangeRound)
    {
        int nTotalEssenceCount = 0;
        Continent continent = Config.instance.ContinentList.Find(a => a.ContinentId == id);

        for (int j = 0; j < essenceExchangeRound.EssenceExchangeRoundEntryList.Count; j++)
        {
            if(essenceExchangeRound.EssenceExchangeRoundEntryList[j].Received == true)
            {
                nTotalEssenceCount++;
            }
        }        
        
        return nTotalEssenceCount;
    }

    private void OpenDetailed()
    {
        // Fills the detail view from m_Continent and m_CurrentRound, so both must already be set
        // by the continent click.
        m_trnfDisplayExchangeEssenceDetail.Find("Display0/Illustrated/ImageTitle/Text").GetComponent<Text>().text = m_Continent.Name;
        m_trnfDisplayExchangeEssenceDetail.Find("Display0/Illustrated/ImageContIco").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_illustrated", "img_illustrated_" + m_nContinentId.ToString("00"));

        m_trnfDisplayExchangeEssenceDetail.Find("Display0/Illustrated/TextCount").GetComponent<Text>().text = string.Format(Config.instance.Dic["A19_TXT_045"], GetActiveMonsterEssence(m_nContinentId, m_CurrentRound), m_CurrentRound.EssenceExchangeRoundEntryList.Count);
        
        // Resets the monster list's scrollbar to 1 on every open, so a new continent does not keep
        // the previous scroll position.
        m_trnfDisplayExchangeEssenceDetail.Find("Display1/Scroll View/Scrollbar").GetComponent<Scrollbar>().value = 1;

        // Custom digit placeholders group thousands, so 1234567 shows as "1,234,567". Because
        // every placeholder is optional, 0 shows as an empty string.
        m_trnfDisplayExchangeEssenceDetail.Find("Display0/Exp/Text").GetComponent<Text>().text = m_CurrentRound.Exp.ToString("###,###,###");

        // Old monsters are queued for removal before the coroutine adds the new ones. Destroy
        // removes them at the end of this frame.
        DestroyMonster();

        // Every reward slot is blanked first, so slots with no reward entry this round stay empty.
        ClearRoundRewards();
        for (int i = 0; i < m_CurrentRound.EssenceExchangeRoundRewardEntryList.Count; i++)
        {
            InstantiateRoundRewards(m_CurrentRound.EssenceExchangeRoundRewardEntryList[i].EntryNo, m_CurrentRound.EssenceExchangeRoundRewardEntryList[i].ItemId, m_CurrentRound.EssenceExchangeRoundRewardEntryList[i].Count, m_CurrentRound.EssenceExchangeRoundRewardEntryList[i].Owned);
        }        

        // The first monster is added right away, the rest one per following frame. Submit stays
        // blocked until the loop finishes.
        StartCoroutine(InstantiateRewardAndMonster());

        if (m_CurrentRound.IsNoticeMark())
        {
            m_trnfDisplayExchangeEssenceDetail.Find("Button/Image").gameObject.SetActive(true);
        }
        else
        {
            m_trnfDisplayExchangeEssenceDetail.Find("Button/Image").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Spreads monster creation over frames with one yield per item, and sets the submit gate at
    /// start and end. It does nothing when no continent is selected.
    /// </summary>
    private IEnumerator InstantiateRewardAndMonster()
    {
        if (m_nContinentId != 0)
        {
            m_bInstantiatedMonster = false;
            // InstantiateMonster reads the entry from m_CurrentRound at index i, so this round and
            // m_CurrentRound must refer to the same round.
            EssenceExchangeRound currentRound = m_Continent.GetCurrentEssenceExchangeRound();
            for (int i = 0; i < currentRound.EssenceExchangeRoundEntryList.Count; i++)
            {               
                InstantiateMonster(currentRound.EssenceExchangeRoundEntryList[i].EssenceItemId, i);
                yield return null;
            }
            m_bInstantiatedMonster = true;
        }
    }

    private void InstantiateMonster(int nEssenceItemId, int nNum)
    {
        GameObject monst = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_illustrated", "IllustMonster_EssenceExchange"));

        RectTransform rtrnfParent = monst.GetComponent<RectTransform>();
        // The entry is captured by the button lambdas below, so clicks act on this entry even
        // after m_CurrentRound changes.
        EssenceExchangeRoundEntry entry = m_CurrentRound.EssenceExchangeRoundEntryList[nNum];

        rtrnfParent.SetParent(m_trnfMonsterList);
        rtrnfParent.name = "Monster" + nEssenceItemId;
        rtrnfParent.anchoredPosition3D = new Vector3(0, 0, 0);
        rtrnfParent.localScale = new Vector3(1, 1, 1);
        rtrnfParent.localEulerAngles = new Vector3(0, 0, 0);

        rtrnfParent.Find("BackgroundIcon/ImageIcon").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + nEssenceItemId);
        rtrnfParent.Find("BackgroundIcon/ImageIcon/Text").GetComponent<Text>().text = entry.Name;

        // A received entry hides its essence count and go button and shows the completion text.
        // Otherwise it shows used essence over required, for example 2/5.
        if (entry.Received)
        {
            rtrnfParent.Find("ImageBg/Text").gameObject.SetActive(false);
        }
        else
        {
            rtrnfParent.Find("ImageBg/Text").gameObject.SetActive(true);
            rtrnfParent.Find("ImageBg/Text").GetComponent<Text>().text = String.Format(Config.instance.Dic["A19_TXT_030"],entry.UseEssenceCount,entry.EssenceCount);
        }

        rtrnfParent.Find("TextResult").GetComponent<Text>().text = Config.instance.Dic["A19_TXT_052"]; // 완료
        rtrnfParent.Find("Button/Text").GetComponent<Text>().text = Config.instance.Dic["A19_BTN_008"];

        Item item = Config.instance.ItemList.Find(b => b.ItemId == entry.ItemId);
        // Adds this entry's item reward card to the monster item, offset inside it at (160, 55).
        InstantiateProps_Monster(item, entry.Count, rtrnfParent, entry.Owned);

        if (entry.Received)
        {
            rtrnfParent.Find("Button").gameObject.SetActive(false);
            rtrnfParent.Find("TextResult").gameObject.SetActive(true);
        }

        rtrnfParent.Find("BackgroundIcon/ImageIcon").GetComponent<Button>().onClick.RemoveAllListeners();
        rtrnfParent.Find("BackgroundIcon/ImageIcon").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            OpenItemDetailPopup(entry.Item);
        });

        rtrnfParent.Find("Button").GetComponent<Button>().onClick.RemoveAllListeners();
        rtrnfParent.Find("Button").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            // Starts auto-moving to this monster's hunting spot, or opens the dungeon popup; see
            // GetThisIllust.
            GetThisIllust(entry);
        });
    }

    /// <summary>
    /// The popup is created on first use, and its fixed labels and close button are set only then.
    /// Each call rewrites the title, icon, grade frame, required level, description and owned
    /// marker for the given item.
    /// </summary>
    private void OpenItemDetailPopup(Item item, bool isOwn = false)
    {
        if(m_trnfPopupDetail == null)
        {
            InstantiatePopup();
            m_trnfPopupDetail.Find("List/Props0/Name").GetComponent<Text>().text = Config.instance.Dic["A19_TXT_033"];
            m_trnfPopupDetail.Find("List/Props0/Value").GetComponent<Text>().text = Config.instance.Dic["A19_TXT_035"];
            m_trnfPopupDetail.Find("List/Props1/Name").GetComponent<Text>().text = Config.instance.Dic["A19_TXT_034"];

            m_trnfPopupDetail.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(delegate ()
            {
                CloseMonsterDetailPopup();
            });
        }

        m_trnfPopupDetail.Find("TitleText").GetComponent<Text>().text = item.Name;     
        m_trnfPopupDetail.Find("ImageIcon/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + item.ItemId);
        // The grade is padded to two digits, so grade 3 loads "grd_03".
        m_trnfPopupDetail.Find("ImageIcon/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + item.Grade.ToString("D2"));
        m_trnfPopupDetail.Find("List/Props1/Value").GetComponent<Text>().text = String.Format(Config.instance.Dic["A19_TXT_036"], item.CsRequiredHeroLevel);
        m_trnfPopupDetail.Find("Text").GetComponent<Text>().text = item.Description;

        // The root is shown, not "PopupBackground", which stays active inside it.
        m_trnfPopupDetail.parent.gameObject.SetActive(true);

        if(isOwn)
        {
            m_trnfPopupDetail.Find("ImageIcon/ImageBelong").gameObject.SetActive(true);
        }
        else
        {
            m_trnfPopupDetail.Find("ImageIcon/ImageBelong").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Works as a chain of guards: the player must be in Town or Region, then must have completed
    /// the continent's required main chapter. For example, last chapter 4 against required 6 shows
    /// the toast with 6 and stops.
    /// </summary>
    private void GetThisIllust(EssenceExchangeRoundEntry entry)
    {
        if (InGameController.Inst.Location != PlayerLocation.Town && InGameController.Inst.Location != PlayerLocation.Region)
        {
            m_GameUI.DisplayToastMessage(Config.instance.Dic["A28_TXT_142"], 0, ToastPosition.Center);
            return;
        }

        Continent continent = Config.instance.ContinentList.Find(c => c.ContinentId == entry.ContinentId);
        if(Config.instance.SelectedPlayCharacter.LastCompletedMainChapterId < continent.EnterRequiredMainChapterId)
        {
            m_GameUI.DisplayToastMessage(String.Format(Config.instance.Dic["A02_TXT_050"], continent.EnterRequiredMainChapterId), 0, ToastPosition.Center);
            return;
        }

        // Only a continent monster of Type 1 with the same character id gives a map position. If
        // none is found, the dungeon popup opens instead.
        ContinentMonster monster = continent.ContinentMonsterList.Find(b => b.MonsterCharacterId == entry.MonsterCharacterId && b.Type == 1);
        if (monster != null)
        {
            Vector3 vecGo = new Vector3(monster.XPosition, monster.YPosition, monster.ZPosition);
            CPlayerObject pPlayerObj = InGameController.Inst.FindPlayer();
            // Any running auto behaviour is stopped before the new auto-move target is set. The
            // flag marks that this move came from here.
            pPlayerObj.playerControl.StopAuto(false);
            pPlayerObj.playerControl.AutoMoveTarget(entry.ContinentId, vecGo, 3.0f, false);
            Config.instance.SelectedPlayCharacter.IsAutoMovingByIllust = true;
        }
        else
        {
            m_GameUI.OpenDungeonPopup();
        }
        
        // The exchange popup is closed whether the player moves or the dungeon popup opens. It is
        // not closed when a guard returns early.
        m_GameUI.OnCloseExchangeEssencePopup();
    }

    private void InstantiateProps_Monster(Item item, int nNum, Transform ParentObj, bool isOwn)
    {
        GameObject props = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_illustrated", "Props_Monster_EssenceExchange"));

        RectTransform rtrnfParent = props.GetComponent<RectTransform>();
        rtrnfParent.SetParent(ParentObj);
        rtrnfParent.name = "Props";
        rtrnfParent.anchoredPosition3D = new Vector3(160f, 55f, 0);
        rtrnfParent.localScale = new Vector3(1f, 1f, 1f);
        rtrnfParent.localEulerAngles = new Vector3(0f, 0f, 0);

        rtrnfParent.Find("Image/Item").gameObject.SetActive(true);
        rtrnfParent.Find("Image/Item").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + item.ItemId);
        rtrnfParent.Find("Image/frame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + item.Grade.ToString("D2"));
        rtrnfParent.Find("Image/Text").gameObject.SetActive(true);
        rtrnfParent.Find("Image/Text").GetComponent<Text>().text = nNum.ToString();
        rtrnfParent.Find("Image/Name").GetComponent<Text>().text = string.Format(Config.instance.Dic["A19_TXT_055"], item.Name);
        // Added without clearing. Each props card is a new instance, so it gets exactly one
        // listener.
        rtrnfParent.Find("Image").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            OpenItemDetailPopup(item, isOwn);
        });

        if (isOwn)
        {
            rtrnfParent.Find("Image/ImageBelong").gameObject.SetActive(true);
        }
        else
        {
            rtrnfParent.Find("Image/ImageBelong").gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Blanks every slot (count, image and owned mark) and drops its click listener. A slot left
    /// unfilled by this round shows nothing and does nothing when clicked.
    /// </summary>
    private void ClearRoundRewards()
    {
        for (int i = 0; i < m_trnfRewardList.childCount; i++)
        {
            m_trnfRewardList.GetChild(i).Find("TextCount").gameObject.SetActive(false);
            m_trnfRewardList.GetChild(i).Find("ImageItem").gameObject.SetActive(false);
            m_trnfRewardList.GetChild(i).Find("ImageBelong").gameObject.SetActive(false);
            m_trnfRewardList.GetChild(i).GetComponent<Button>().onClick.RemoveAllListeners();
        }
    }
                
    private void InstantiateRoundRewards(int nEntryNo, int nItemId, int nItemCount, bool bIsOwn)
    {
        // EntryNo counts from 1 and slot names from 0, so entry 1 fills "Item0". An EntryNo with
        // no matching slot makes Find return null.
        int nIndexEntry = nEntryNo - 1;

        m_trnfRewardList.Find("Item" + (nIndexEntry) + "/ImageItem").gameObject.SetActive(true);
        // The id is padded to at least two digits, so item 7 loads "item_07".
        m_trnfRewardList.Find("Item" + (nIndexEntry) + "/ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + nItemId.ToString("00"));
        m_trnfRewardList.Find("Item" + (nIndexEntry) + "/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" 
            + Config.instance.ItemList.Find(a => a.ItemId == nItemId).Grade.ToString("D2"));
        m_trnfRewardList.Find("Item" + (nIndexEntry) + "/TextCount").gameObject.SetActive(true);
        m_trnfRewardList.Find("Item" + (nIndexEntry) + "/TextCount").GetComponent<Text>().text = nItemCount.ToString();

        if (bIsOwn)
        {
            m_trnfRewardList.Find("Item" + (nIndexEntry) + "/ImageBelong").gameObject.SetActive(true);
        }
        else
        {
            m_trnfRewardList.Find("Item" + (nIndexEntry) + "/ImageBelong").gameObject.SetActive(false);
        }

        Button btnReward = m_trnfRewardList.Find("Item" + (nIndexEntry)).GetComponent<Button>();
        btnReward.onClick.RemoveAllListeners();
        // nItemId and bIsOwn are captured per slot, so each slot opens details for its own reward.
        btnReward.onClick.AddListener(delegate ()
        {
            OpenItemDetailPopup(Config.instance.ItemList.Find(a => a.ItemId == nItemId), bIsOwn);
        });
    }
        
    /// <summary>
    /// Swaps back to the list view and restores the close button to closing the whole popup.
    /// UpdateContinent then clears the selection and refreshes every card's progress.
    /// </summary>
    private void CloseDetailed()
    {
        m_trnfDisplayExchangeEssenceDetail.gameObject.SetActive(false);
        m_trnfDisplayExchangeEssence.gameObject.SetActive(true);

        m_trnfBg.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfBg.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            m_GameUI.OnCloseExchangeEssencePopup();
        });
        UpdateContinent();
    }

    /// <summary>
    /// Called by ScrollSnap on page change. It turns off the old page's toggle and turns on the new
    /// one, keyed by the "ToggleN" names that InstantiateToggle uses. The same page is ignored.
    /// </summary>
    private void ContinentPageChange(int nPageNum)
    {
        if (m_nConPage != nPageNum)
        {
            m_trnfDisplayExchangeEssence.Find("Pages/Toggle" + m_nConPage).GetComponent<Toggle>().isOn = false;

            m_nConPage = nPageNum;
            m_trnfDisplayExchangeEssence.Find("Pages/Toggle" + m_nConPage).GetComponent<Toggle>().isOn = true;
        }
    }

    private void InstantiatePopup()
    {
        RectTransform rtrnfParent = null;

        // The prefab root is parented under m_trnfPopup and stretched to fill it. Only its
        // "PopupBackground" child is kept in the field.
        m_trnfPopupDetail = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_illustrated", "DetailPopup")).transform.Find("PopupBackground");
        rtrnfParent = m_trnfPopupDetail.parent.GetComponent<RectTransform>();
        rtrnfParent.name = "DetailPopup";
        rtrnfParent.SetParent(m_trnfPopup);
        rtrnfParent.anchoredPosition3D = new Vector3(0, 40, 0);
        rtrnfParent.offsetMin = new Vector2(0, 0);
        rtrnfParent.offsetMax = new Vector2(0, 0);
        rtrnfParent.localScale = new Vector3(1f, 1f, 1f);
        rtrnfParent.localEulerAngles = new Vector3(0f, 0f, 0);

        // Clicking the root's own Button, outside the panel, closes the detail popup like its
        // close button.
        rtrnfParent.GetComponent<Button>().onClick.AddListener(delegate ()
        {
            if (m_trnfPopupDetail != null)
            {
                CloseMonsterDetailPopup();
            }
        });
    }

    private void CloseMonsterDetailPopup()
    {
        m_trnfPopupDetail.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// Clears the selection, then refreshes progress text and red marks on the cards already built.
    /// It returns early if the list view was never created.
    /// </summary>
    public void UpdateContinent()
    {
        m_nContinentId = 0;
        m_Continent = null;

        List<Continent> conList = Config.instance.ContinentList.FindAll(a => a.ContinentId != 0);
        if (m_trnfDisplayExchangeEssence == null)
        {
            return;
        }
        Transform trnfContinentList = m_trnfDisplayExchangeEssence.Find("Scroll View/List");

        for (int i = 0; i < conList.Count; i++)
        {
            Continent continent = conList[i];

            if (continent.ContinentId != 0)
            {
                // Finds the page from the id, so continent 4 is in Grid1. This matches
                // InstantiateConGrid's i / 3 only when ids run 1, 2, 3… in list order.
                Transform trnfGrid = trnfContinentList.Find("Grid" + (continent.ContinentId - 1) / 3);
                Transform trnfContinent = trnfGrid.Find("Continent" + continent.ContinentId);
                EssenceExchangeRound lastExchangeRound = continent.GetCurrentEssenceExchangeRound();

                // Unlike InstantiateContinent, this reads the current round without a null check,
                // so each continent needs a current round here.
                trnfContinent.Find("Image/TextCount").GetComponent<Text>().text = String.Format(Config.instance.Dic["A19_TXT_044"], lastExchangeRound.Round, continent.EssenceExchangeRoundList.Count)
                + " (" + String.Format(Config.instance.Dic["A19_TXT_045"] + ")", GetActiveMonsterEssence(continent.ContinentId, lastExchangeRound), lastExchangeRound.EssenceExchangeRoundEntryList.Count);

                if (lastExchangeRound.IsNoticeMark())
                {
                    trnfContinent.Find("ImageRedIcon").GetComponent<Image>().enabled = true;
                }
                else
                {
                    trnfContinent.Find("ImageRedIcon").GetComponent<Image>().enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Re-reads the current round from m_Continent and redraws the whole detail view: button mode,
    /// counts, experience, monsters, round label, rewards and red mark. m_Continent must be set.
    /// </summary>
    public void UpdateDetail()
    {
        // The round is fetched again because the continent's current round may have advanced since
        // the view was opened.
        m_CurrentRound = m_Continent.GetCurrentEssenceExchangeRound();
        if (m_CurrentRound.Received)
        {
            m_trnfDisplayExchangeEssenceDetail.Find("Display0/ButtonSend/Text").GetComponent<Text>().text = String.Format(Config.instance.Dic["A19_BTN_016"]);
            m_trnfDisplayExchangeEssenceDetail.Find("Display0/ButtonSend").GetComponent<Button>().onClick.RemoveAllListeners();
            m_trnfDisplayExchangeEssenceDetail.Find("Display0/ButtonSend").GetComponent<Button>().onClick.AddListener(delegate ()
            {
                OpenPopupConfirm(CONFIRMPOPUP.NEXT_ROUND);
            });

            if (m_CurrentRound.Round == 5)
            {
                m_trnfDisplayExchangeEssenceDetail.Find("Display0/ButtonSend").gameObject.SetActive(false);
            }
            else
            {
                m_trnfDisplayExchangeEssenceDetail.Find("Display0/ButtonSend").gameObject.SetActive(true);
            }

        }
        else
        {
            m_trnfDisplayExchangeEssenceDetail.Find("Display0/ButtonSend").gameObject.SetActive(true);
            m_trnfDisplayExchangeEssenceDetail.Find("Display0/ButtonSend/Text").GetComponent<Text>().text = String.Format(Config.instance.Dic["A19_BTN_015"]);
            m_trnfDisplayExchangeEssenceDetail.Find("Display0/ButtonSend").GetComponent<Button>().onClick.RemoveAllListeners();
            m_trnfDisplayExchangeEssenceDetail.Find("Display0/ButtonSend").GetComponent<Button>().onClick.AddListener(delegate ()
            {
                OpenPopupConfirm(CONFIRMPOPUP.NONE);
            });
        }

        m_trnfDisplayExchangeEssenceDetail.Find("Display0/Illustrated/TextCount").GetComponent<Text>().text = string.Format(Config.instance.Dic["A19_TXT_045"], GetActiveMonsterEssence(m_nContinentId, m_CurrentRound), m_CurrentRound.EssenceExchangeRoundEntryList.Count);
        
        m_trnfDisplayExchangeEssenceDetail.Find("Display1/Scroll View/Scrollbar").GetComponent<Scrollbar>().value = 1;

        m_trnfDisplayExchangeEssenceDetail.Find("Display0/Exp/Text").GetComponent<Text>().text = m_CurrentRound.Exp.ToString("###,###,###");

        // Same rebuild as OpenDetailed: old items are queued for destruction, and the coroutine
        // adds the new round's monsters one per frame.
        DestroyMonster();
        StartCoroutine(InstantiateRewardAndMonster());

        m_trnfDisplayExchangeEssenceDetail.Find("Display0/Image/Text").GetComponent<Text>().text = String.Format(Config.instance.Dic["A19_TXT_049"], m_CurrentRound.Round);

        ClearRoundRewards();
        for (int i = 0; i < m_CurrentRound.EssenceExchangeRoundRewardEntryList.Count; i++)
        {
            InstantiateRoundRewards(m_CurrentRound.EssenceExchangeRoundRewardEntryList[i].EntryNo, m_CurrentRound.EssenceExchangeRoundRewardEntryList[i].ItemId, m_CurrentRound.EssenceExchangeRoundRewardEntryList[i].Count, m_CurrentRound.EssenceExchangeRoundRewardEntryList[i].Owned);
        }

        if (m_CurrentRound.IsNoticeMark())
        {
            m_trnfDisplayExchangeEssenceDetail.Find("Button/Image").gameObject.SetActive(true);
        }
        else
        {
            m_trnfDisplayExchangeEssenceDetail.Find("Button/Image").gameObject.SetActive(false);
        }
        
    }

    /// <summary>
    /// Shows the completion toast only when every entry of the current round is received. It
    /// returns at the first unreceived entry, and an empty list shows the toast.
    /// </summary>
    public void ToastStageFinish()
    {
        for (int i = 0; i < m_CurrentRound.EssenceExchangeRoundEntryList.Count; i++)
        {
            if(m_CurrentRound.EssenceExchangeRoundEntryList[i].Received == false)
            {
                return;
            }
        }

        m_GameUI.DisplayToastMessage(Config.instance.Dic["A19_TXT_039"],1,ToastPosition.Center);
    }

    private void Awake()
    {
        // GameUI is looked up by object name, so an object named "GameUI" must exist when this
        // popup wakes.
        m_GameUI = GameObject.Find("GameUI").GetComponent<GameUI>();
        m_trnfBg = transform.Find("PopupBackground");
        m_trnfPopup = transform.Find("Popup");

        // Labels are set before InstantiateMenu, which with m_nContinentId still 0 builds the
        // continent list.
        InitString();
        InstantiateMenu();
    }

    /// <summary>
    /// Runs only while a continent is selected, and rewrites the remaining-turn label every frame.
    /// </summary>
    private void Update()
    {
        if (m_Continent != null)
        {
            // EssenceExchangeTurnRemainingTime is compared with realtimeSinceStartup, so it works
            // as an end time on that clock. A past end time is clamped to 0.
            m_nRemainTime = (int)(m_Continent.EssenceExchangeTurnRemainingTime - Time.realtimeSinceStartup);

            if (m_nRemainTime < 0)
            {
                m_nRemainTime = 0;
            }

            // For example, 3725 seconds gives 1 h, 2 min, 5 s. Hours are not wrapped, so 90000
            // seconds gives 25 h.
            int hour = m_nRemainTime / 3600;
            int min = (m_nRemainTime % 3600) / 60;
            int sec = (m_nRemainTime % 3600) % 60;

            if (m_trnfDisplayExchangeEssenceDetail != null)
            {
                m_trnfDisplayExchangeEssenceDetail.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A19_TXT_046"] + String.Format(Config.instance.Dic["A19_TXT_047"], hour, min, sec);
            }
        }
    }

    private void OnDestroy()
    {
        // Removes the handler added in InstantiateMenu so ScrollSnap holds no reference to this
        // destroyed component.
        m_scrollSnapCont.onPageChange -= ContinentPageChange;
    }
}
