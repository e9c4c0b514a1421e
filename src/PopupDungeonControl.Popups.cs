/*
 * Opens, fills and closes the dungeon screen's popups, and switches between its four dungeon menu
 * pages. Each popup is built on first use through InstantiatePopupDisplay and is only reactivated
 * after that; closing just deactivates it, and some close methods also clear a button's listeners.
 * OnValueChangedMenuToggle handles every page change: it reads the page index from the toggle's
 * name and may block the switch behind an exit popup or a main-quest requirement. Otherwise it
 * hides the other panels, restyles the four tab labels, and builds or shows the chosen panel.
 * m_nMenu holds the current page, and a blocked switch turns that page's toggle back on.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using System.Collections.Generic;
using LitJson;
using UnityEngine.Events;
using DG.Tweening;

public partial class PopupDungeonControl : MonoBehaviour
{
    // 아이템 정보 팝업 열기
    private void OpenItemPopup()
    {
        // The popup is built lazily, and the lines below use m_trnfPopupItemInfo straight away, so
        // they rely on InstantiatePopupDisplay assigning it. Later calls only bring the existing
        // object to the front and show it.
        if (m_trnfPopupItemInfo == null)
        {
            InstantiatePopupDisplay(PopupType.INFO);
            InitGearPopupString();

            m_trnfPopupItemInfo.Find("ImageItemInfo/Item/TextJob/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_213"];

            // Listeners are removed before one is added, so the close button ends up with exactly
            // one CloseItemPopup handler.
            m_trnfPopupItemInfo.Find("ImageItemInfo/ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
            m_trnfPopupItemInfo.Find("ImageItemInfo/ButtonClose").GetComponent<Button>().onClick.AddListener(() => { CloseItemPopup(); });
        }
        else
        {
            // In Unity UI the last sibling draws over the earlier ones, so a reopened popup
            // appears above its siblings.
            m_trnfPopupItemInfo.gameObject.transform.SetAsLastSibling();
            m_trnfPopupItemInfo.gameObject.SetActive(true);
        }
    }

    // 스토리 던전 창 열기
    private void OpenStoryDungeonPopup()
    {
        // Unlike the item popup, the reset steps below run on every opening, whether the popup was
        // just built or is being reused.
        if (m_trnfPopupStory == null)
        {
            InstantiatePopupDisplay(PopupType.STORY);
            InitString_PopupStory();

            m_ParentStoryPopup = m_trnfPopupStory.Find("Display1/Scroll View/List");
        }

        // Difficulty goes back to 0 first. Toggle3 is then forced off and back on, because a
        // Toggle raises onValueChanged only when its value actually changes; switching it on
        // directly would raise nothing if it was already on.
        m_bStoryDungeonPopupInit = true;
        m_nDifficulty = 0;
        m_trnfPopupStory.Find("Display0/Toggles/Toggle1").GetComponent<Toggle>().isOn = false;
        m_trnfPopupStory.Find("Display0/Toggles/Toggle2").GetComponent<Toggle>().isOn = false;        
        m_trnfPopupStory.Find("Display0/Toggles/Toggle3").GetComponent<Toggle>().isOn = false;
        m_trnfPopupStory.Find("Display0/Toggles/Toggle3").GetComponent<Toggle>().isOn = true;
    }

    // 일일 던전 창 열기
    private void OpenDailyDungeonPopup()
    {
        if (m_trnfPopupDaily == null)
        {
            InstantiatePopupDisplay(PopupType.DAILY);
            InitString_PopupDaily();

            m_ParentDailyPopup = m_trnfPopupDaily.Find("Display1/Scroll View/List");
        }
        else
        {
            m_trnfPopupDaily.gameObject.SetActive(true);
        }
    }

    private void UpdateItemPopup(Item item)
    {
        Transform trnfImageItemInfo = m_trnfPopupItemInfo.Find("ImageItemInfo");

        trnfImageItemInfo.Find("ItemName").GetComponent<Text>().text = item.Name;

        // Wind feathers take their icon from the item id rounded down to tens and their frame from
        // its last digit. For example, id 3417 gives "item_3410" and "grd_07". Other items use the
        // full id and their Grade, so grade 3 gives "grd_03".
        if (item.ItemType == (int)ItemType.WIND_FEATHER)
        {
            trnfImageItemInfo.Find("Item/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_"
                + ((item.ItemId / 10) * 10));

            trnfImageItemInfo.Find("Item/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_"
                + (item.ItemId % 10).ToString("00"));
        }
        else
        {
            trnfImageItemInfo.Find("Item/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_"
                + item.ItemId);

            trnfImageItemInfo.Find("Item/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_"
                + item.Grade.ToString("D2"));
        }

        trnfImageItemInfo.Find("Item/ImageEquipment").gameObject.SetActive(true);

        trnfImageItemInfo.Find("Item/TextJob/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_213"];
        trnfImageItemInfo.Find("Item/TextType").GetComponent<Text>().text = item.ItemTypeName;

        // The value is 8 when a required hero level exists and exceeds the selected character's
        // TotalLevel, and 1 otherwise, including when no level is set. For example, required 30
        // against a total of 25 gives 8. Both level labels below receive this value through
        // SettingFontColor.
        int lv = item.CsRequiredHeroLevel != null && (int)item.CsRequiredHeroLevel > Config.instance.SelectedPlayCharacter.TotalLevel ? 8 : 1;

        // The child text and the parent TextLvl text are filled from two different format keys,
        // each with the same required level.
        trnfImageItemInfo.Find("Item/TextLvl/Text").GetComponent<Text>().text = SettingFontColor(lv,
            string.Format(Config.instance.Dic["A03_TXT_187"], item.CsRequiredHeroLevel));

        trnfImageItemInfo.Find("Item/TextLvl").GetComponent<Text>().text = SettingFontColor(lv,
            string.Format(Config.instance.Dic["A03_TXT_058"], item.CsRequiredHeroLevel));

        trnfImageItemInfo.Find("TextDescription").GetComponent<Text>().text = item.Description;
    }

    private void CloseItemPopup()
    {
        m_trnfPopupItemInfo.gameObject.SetActive(false);
    }

    /// <summary>
    /// Only the NumberInput child inside the party popup is hidden; the party popup stays visible.
    /// </summary>
    private void CloseNumberPadPopup()
    {
        m_trnfPopupParty.Find("NumberInput").gameObject.SetActive(false);
    }

    /// <summary>
    /// Button0's handlers are cleared when the popup closes, so whatever opens this popup next has
    /// to attach its own handler.
    /// </summary>
    private void CloseExitPopup()
    {
        m_trnfPopupExit.Find("PopupBackground/Buttons/Button0").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfPopupExit.gameObject.SetActive(false);
    }

    private void ClosePartyPopup()
    {
        m_trnfPopupParty.gameObject.SetActive(false);
    }

    private void CloseStoryDungeonPopup()
    {
        m_trnfPopupStory.gameObject.SetActive(false);
    }

    private void CloseDailyDungeonPopup()
    {
        // The same pattern as the exit popup: Buttons/Button0 loses its handlers on close.
        m_trnfPopupDaily.Find("Buttons/Button0").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfPopupDaily.gameObject.SetActive(false);
    }

    // 던전 메뉴 Toggle 값 변경 이벤트
    public void OnValueChangedMenuToggle(Toggle toggle)
    {
        // The page index is the last character of the toggle's name, so "Toggle2" gives 2. Only
        // single-digit indexes can be read this way.
        int nToggleId = int.Parse(toggle.name.Substring(toggle.name.Length - 1));

        // The method acts only on the toggle being switched on, and only if it is a different
        // page. The previous toggle's switch-off event and re-selecting the current page both do
        // nothing.
        if (toggle.isOn && nToggleId != m_nMenu)
        {
            // While the character is in a dungeon party, leaving page 2 or 3 opens the matching
            // exit popup and returns before m_nMenu or any panel changes.
            if (Config.instance.SelectedPlayCharacter.IsDungeonParty)
            {
                if (m_nMenu == 2)
                {
                    OpenExitPopup(ExitType.MENU);

                    return;
                }
                else if (m_nMenu == 3)
                {
                    OpenExitPopup(ExitType.SKYMENU);

                    return;
                }
            }

            // Each case follows the same steps: set m_nMenu, hide the other three panels, give the
            // chosen tab's label an outline and the dark colour while the other labels get the
            // light colour, then build the panel with InstantiateMenu or reactivate it.
            switch (nToggleId)
            {
                case 0:
                    m_nMenu = nToggleId;

                    // 다른 항목들 전부 끄기
                    if (m_trnfDailyDungeon != null)
                        m_trnfDailyDungeon.gameObject.SetActive(false);
                    if (m_trnfPartyDungeon != null)
                        m_trnfPartyDungeon.gameObject.SetActive(false);
                    if (m_trnfSkyDungeon != null)
                        m_trnfSkyDungeon.gameObject.SetActive(false);

                    // 모두 Off
                    m_trnfToggle.Find("Toggle0/Label").GetComponent<Outline>().enabled = true;
                    m_trnfToggle.Find("Toggle0/Label").GetComponent<Text>().text = "<color=#6D3C1EFF>" + Config.instance.Dic["A07_BTN_001"] + "</color>";

                    m_trnfToggle.Find("Toggle1/Label").GetComponent<Outline>().enabled = false;
                    m_trnfToggle.Find("Toggle1/Label").GetComponent<Text>().text = "<color=#DBA771FF>" + Config.instance.Dic["A07_BTN_002"] + "</color>";

                    m_trnfToggle.Find("Toggle2/Label").GetComponent<Outline>().enabled = false;
                    m_trnfToggle.Find("Toggle2/Label").GetComponent<Text>().text = "<color=#DBA771FF>" + Config.instance.Dic["A07_BTN_071"] + "</color>";

                    m_trnfToggle.Find("Toggle3/Label").GetComponent<Outline>().enabled = false;
                    m_trnfToggle.Find("Toggle3/Label").GetComponent<Text>().text = "<color=#DBA771FF>" + Config.instance.Dic["A07_BTN_103"] + "</color>";

                    // When the story panel is reused, it returns to scroll page 0 and reselects
                    // continent 1. m_nSelContId is -1 while Cont1 is switched on and becomes 1
                    // afterwards, so any handler that runs on that switch sees -1.
                    if (m_trnfStoryDungeon == null)
                        InstantiateMenu();
                    else
                    {
                        m_trnfStoryDungeon.gameObject.SetActive(true);

                        m_scrollSnapCont.ChangePage(0);
                        
                        m_nSelContId = -1;
                        _selectedContinent = m_ParentStoryContinent.Find("Grid0/Cont1").GetComponent<Toggle>();
                        _selectedContinent.isOn = true;
                        m_nSelContId = 1;
                    }

                    // m_SkyDungeon is cleared on pages 0, 1 and 2 and is set only when page 3
                    // opens.
                    m_SkyDungeon = null;

                    break;
                case 1:
                    m_nMenu = nToggleId;

                    // 다른 항목들 전부 끄기
                    if (m_trnfStoryDungeon != null)
                        m_trnfStoryDungeon.gameObject.SetActive(false);
                    if (m_trnfPartyDungeon != null)
                        m_trnfPartyDungeon.gameObject.SetActive(false);
                    if (m_trnfSkyDungeon != null)
                        m_trnfSkyDungeon.gameObject.SetActive(false);

                    // 모두 Off
                    m_trnfToggle.Find("Toggle0/Label").GetComponent<Outline>().enabled = false;
                    m_trnfToggle.Find("Toggle0/Label").GetComponent<Text>().text = "<color=#DBA771FF>" + Config.instance.Dic["A07_BTN_001"] + "</color>";

                    m_trnfToggle.Find("Toggle1/Label").GetComponent<Outline>().enabled = true;
                    m_trnfToggle.Find("Toggle1/Label").GetComponent<Text>().text = "<color=#6D3C1EFF>" + Config.instance.Dic["A07_BTN_002"] + "</color>";

                    m_trnfToggle.Find("Toggle2/Label").GetComponent<Outline>().enabled = false;
                    m_trnfToggle.Find("Toggle2/Label").GetComponent<Text>().text = "<color=#DBA771FF>" + Config.instance.Dic["A07_BTN_071"] + "</color>";

                    m_trnfToggle.Find("Toggle3/Label").GetComponent<Outline>().enabled = false;
                    m_trnfToggle.Find("Toggle3/Label").GetComponent<Text>().text = "<color=#DBA771FF>" + Config.instance.Dic["A07_BTN_103"] + "</color>";

                    if (m_trnfDailyDungeon == null)
                        InstantiateMenu();
                    else
                        m_trnfDailyDungeon.gameObject.SetActive(true);   // 일일 던전으로 이동

                    m_SkyDungeon = null;

                    break;
                case 2:
                    // The party page requires MainQuestId to be at least
                    // FallenCity.RequiredMainQuestId. For example, with a requirement of 120,
                    // quest 100 is blocked and quest 120 passes.
                    if (Config.instance.SelectedPlayCharacter.MainQuestId < Config.instance.FallenCity.RequiredMainQuestId)
                    {
                        m_GameUI.DisplayToastMessage(string.Format(Config.instance.Dic["A07_TXT_128"], Config.instance.FallenCity.RequiredMainQuestId),
                            (int)ToastType.WARNING_MESSAGE, ToastPosition.Center);

                        // Turning the previous page's toggle back on undoes the user's click.
                        // Because m_nMenu was not changed, that toggle's own event does nothing
                        // when it arrives here.
                        m_trnfToggle.Find("Toggle" + m_nMenu).GetComponent<Toggle>().isOn = true;

                        return;
                    }
                    else
                    {
                        m_nMenu = nToggleId;

                        // 다른 항목들 전부 끄기
                        if (m_trnfStoryDungeon != null)
                            m_trnfStoryDungeon.gameObject.SetActive(false);
                        if (m_trnfDailyDungeon != null)
                            m_trnfDailyDungeon.gameObject.SetActive(false);
                        if (m_trnfSkyDungeon != null)
                            m_trnfSkyDungeon.gameObject.SetActive(false);

                        // 모두 Off
                        m_trnfToggle.Find("Toggle0/Label").GetComponent<Outline>().enabled = false;
                        m_trnfToggle.Find("Toggle0/Label").GetComponent<Text>().text = "<color=#DBA771FF>" + Config.instance.Dic["A07_BTN_001"] + "</color>";

                        m_trnfToggle.Find("Toggle1/Label").GetComponent<Outline>().enabled = false;
                        m_trnfToggle.Find("Toggle1/Label").GetComponent<Text>().text = "<color=#DBA771FF>" + Config.instance.Dic["A07_BTN_002"] + "</color>";

                        m_trnfToggle.Find("Toggle2/Label").GetComponent<Outline>().enabled = true;
                        m_trnfToggle.Find("Toggle2/Label").GetComponent<Text>().text = "<color=#6D3C1EFF>" + Config.instance.Dic["A07_BTN_071"] + "</color>";

                        m_trnfToggle.Find("Toggle3/Label").GetComponent<Outline>().enabled = false;
                        m_trnfToggle.Find("Toggle3/Label").GetComponent<Text>().text = "<color=#DBA771FF>" + Config.instance.Dic["A07_BTN_103"] + "</color>";

                        // Both the first-build path and the reactivation path continue to the
                        // scroll reset and first-dungeon selection below, so a first build relies
                        // on InstantiateMenu having set m_trnfPartyDungeon and
                        // m_ParentPartyDungeon.
                        if (m_trnfPartyDungeon == null)
                            InstantiateMenu();
                        else
                            m_trnfPartyDungeon.gameObject.SetActive(true);   // 파티 던전으로 이동
                        
                        // 스크롤 초기화
                        m_trnfPartyDungeon.Find("Dungeon/Scrollbar").GetComponent<Scrollbar>().value = 0.0f;

                        //첫번째 던전 선택
                        m_ParentPartyDungeon.GetChild(0).GetComponent<Toggle>().isOn = true;

                        m_SkyDungeon = null;
                    }

                    break;
                case 3:
                    // The loop finds the smallest RequiredMainQuestId, using 0 to mean "not set
                    // yet". For example, 40, 25 and 60 give 40 and then 25. An entry of 0 is
                    // replaced by the next entry, and an empty list leaves the minimum at 0.
                    var minMainQuest = 0;
                    //메인퀘스트 최솟값 찾기
                    for (int i = 0; i < Config.instance.SkyDungeonList.Count; i++)
                    {
                        if (minMainQuest == 0)
                            minMainQuest = Config.instance.SkyDungeonList[i].RequiredMainQuestId;
                        else if (minMainQuest > Config.instance.SkyDungeonList[i].RequiredMainQuestId)
                            minMainQuest = Config.instance.SkyDungeonList[i].RequiredMainQuestId;
                    }

                    // Unlike the party page, a quest id equal to the minimum is also blocked here.
                    // For example, with a minimum of 50, quest 50 is refused and quest 51 passes.
                    if (Config.instance.SelectedPlayCharacter.MainQuestId <= minMainQuest)
                    {
                        m_GameUI.DisplayToastMessage(string.Format(Config.instance.Dic["A07_TXT_128"], minMainQuest),
                            (int)ToastType.WARNING_MESSAGE, ToastPosition.Center);

                        m_trnfToggle.Find("Toggle" + m_nMenu).GetComponent<Toggle>().isOn = true;

                        return;
                    }
                    else
                    {
                        m_nMenu = nToggleId;

                        // 다른 항목들 전부 끄기
                        if (m_trnfStoryDungeon != null)
                            m_trnfStoryDungeon.gameObject.SetActive(false);
                        if (m_trnfDailyDungeon != null)
                            m_trnfDailyDungeon.gameObject.SetActive(false);
                        if (m_trnfPartyDungeon != null)
                            m_trnfPartyDungeon.gameObject.SetActive(false);

                        // 모두 Off
                        m_trnfToggle.Find("Toggle0/Label").GetComponent<Outline>().enabled = false;
                        m_trnfToggle.Find("Toggle0/Label").GetComponent<Text>().text = "<color=#DBA771FF>" + Config.instance.Dic["A07_BTN_001"] + "</color>";

                        m_trnfToggle.Find("Toggle1/Label").GetComponent<Outline>().enabled = false;
                        m_trnfToggle.Find("Toggle1/Label").GetComponent<Text>().text = "<color=#DBA771FF>" + Config.instance.Dic["A07_BTN_002"] + "</color>";

                        m_trnfToggle.Find("Toggle2/Label").GetComponent<Outline>().enabled = false;
                        m_trnfToggle.Find("Toggle2/Label").GetComponent<Text>().text = "<color=#DBA771FF>" + Config.instance.Dic["A07_BTN_071"] + "</color>";

                        m_trnfToggle.Find("Toggle3/Label").GetComponent<Outline>().enabled = true;
                        m_trnfToggle.Find("Toggle3/Label").GetComponent<Text>().text = "<color=#6D3C1EFF>" + Config.instance.Dic["A07_BTN_103"] + "</color>";

                        // As on the party page, a first build relies on InstantiateMenu setting
                        // m_trnfSkyDungeon and m_ParentSkyDungeon before they are used below.
                        if (m_trnfSkyDungeon == null)
                            InstantiateMenu();
                        else
                            m_trnfSkyDungeon.gameObject.SetActive(true);   // 공중 도시로 이동
                        // 스크롤 초기화
                        m_trnfSkyDungeon.Find("Dungeon/Scrollbar").GetComponent<Scrollbar>().value = 0.0f;

                        //첫번째 던전 선택
                        m_ParentSkyDungeon.GetChild(0).GetComponent<Toggle>().isOn = true;
                        // List.Find returns the first sky dungeon whose ContinentId is CONT1, or
                        // null if there is none.
                        m_SkyDungeon = Config.instance.SkyDungeonList.Find(a => a.ContinentId == (int)ContinentType.CONT1);
                    }
                    break;
            }
        }
    }


    // 던전 난이도 Toggle 값 변경 이벤트
    public void OnValueChangedHardnessToggle(int HardIdx)
    {
        // StoryDungeonInfoEvent is raised only when the difficulty actually changes, and it
        // receives the current m_nStoryDungeonId. Re-selecting the same difficulty does nothing.
        if (m_nDifficulty != HardIdx)
        {
            m_nDifficulty = HardIdx;

            StoryDungeonInfoEvent.Invoke(m_nStoryDungeonId);
        }
    }

    // 메뉴 페이지 표시
    public void DisplayMenuPage(int num)
    {
        // The page is chosen by switching on a toggle, so the change happens through that toggle's
        // onValueChanged handling. If Toggle{num} is already on, no event is raised.
        m_trnfToggle.Find("Toggle" + num).GetComponent<Toggle>().isOn = true;
    }

}
