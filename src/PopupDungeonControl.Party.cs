/*
 * Handles the party side of the dungeon popup. It enables and relabels the two party buttons,
 * joins the first open party or opens a recruit popup, edits a required battle power on a keypad,
 * starts the dungeon once every member is ready, and builds the exit-confirmation popup. Whether
 * m_SkyDungeon is null picks the panel (m_trnfPartyDungeon or m_trnfSkyDungeon) and the Config
 * data each method uses; the non-sky branches switch on _selectDungeon. OpenPartyPopup seeds
 * m_sInputBattlePower, OnClickDialNumber edits it, and OpenNumberPadPopup shows it.
 * UpdateLeaveState clears the party flag, rewires the close button and asks for the party list
 * again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class PopupDungeonControl : MonoBehaviour
{
    /// <summary>
    /// Works only on the sky panel. A partyCount of zero disables Button0 and shows its Image cover
    /// while Button1 stays usable; any other value, negative included, enables both buttons and
    /// hides both covers.
    /// </summary>
    private void SetSkyDungeonPartyButtonActivation(int partyCount, int remainFp, int requiredFp, int requiredMainQuestId)
    {
        if (partyCount == 0)
        {
            m_trnfSkyDungeon.Find("Party/Buttons/Button0/Image").gameObject.SetActive(true);
            m_trnfSkyDungeon.Find("Party/Buttons/Button0").GetComponent<Button>().enabled = false;
            m_trnfSkyDungeon.Find("Party/Buttons/Button1/Image").gameObject.SetActive(false);
            m_trnfSkyDungeon.Find("Party/Buttons/Button1").GetComponent<Button>().enabled = true;
        }
        else 
        {
            m_trnfSkyDungeon.Find("Party/Buttons/Button0/Image").gameObject.SetActive(false);
            m_trnfSkyDungeon.Find("Party/Buttons/Button0").GetComponent<Button>().enabled = true;
            m_trnfSkyDungeon.Find("Party/Buttons/Button1/Image").gameObject.SetActive(false);
            m_trnfSkyDungeon.Find("Party/Buttons/Button1").GetComponent<Button>().enabled = true;
        }
    }

    /// <summary>
    /// Each button's Image child is shown exactly when that button is disabled. For example, (true,
    /// false) enables Button0 and hides its Image, then disables Button1 and shows its Image.
    /// Turning off the Button component stops clicks but leaves the object on screen.
    /// </summary>
    private void SetPartyButtonActivation(bool Button0, bool Button1)
    {
        m_trnfPartyDungeon.Find("Party/Buttons/Button0/Image").gameObject.SetActive(!Button0);
        m_trnfPartyDungeon.Find("Party/Buttons/Button0").GetComponent<Button>().enabled = Button0;
        m_trnfPartyDungeon.Find("Party/Buttons/Button1/Image").gameObject.SetActive(!Button1);
        m_trnfPartyDungeon.Find("Party/Buttons/Button1").GetComponent<Button>().enabled = Button1;
    }
    /// <summary>
    /// Same inverse Image rule as the party-panel version, applied to the sky panel. The compiler
    /// picks between this overload and the int overload by the argument types.
    /// </summary>
    private void SetSkyDungeonPartyButtonActivation(bool Button0, bool Button1)
    {
        m_trnfSkyDungeon.Find("Party/Buttons/Button0/Image").gameObject.SetActive(!Button0);
        m_trnfSkyDungeon.Find("Party/Buttons/Button0").GetComponent<Button>().enabled = Button0;
        m_trnfSkyDungeon.Find("Party/Buttons/Button1/Image").gameObject.SetActive(!Button1);
        m_trnfSkyDungeon.Find("Party/Buttons/Button1").GetComponent<Button>().enabled = Button1;
    }

    /// <summary>
    /// A null m_SkyDungeon means the ordinary party panel is showing, so that panel's Button2 is
    /// changed; otherwise the sky panel's Button2 is. Both use the same inverse Image rule.
    /// </summary>
    public void SetPartyDungeonAdvertiseButtonActivation(bool isActive)
    {
        if (m_SkyDungeon == null)
        {
            m_trnfPartyDungeon.Find("Party/Buttons/ButtonGroup/Button2/Image").gameObject.SetActive(!isActive);
            m_trnfPartyDungeon.Find("Party/Buttons/ButtonGroup/Button2").GetComponent<Button>().enabled = isActive;
        }
        else
        {
            m_trnfSkyDungeon.Find("Party/Buttons/ButtonGroup/Button2/Image").gameObject.SetActive(!isActive);
            m_trnfSkyDungeon.Find("Party/Buttons/ButtonGroup/Button2").GetComponent<Button>().enabled = isActive;
        }
        
    }

    // Button Events - 파티 참여
    void OnClickJoinParty()
    {
        // Stays null until a switch case assigns it. The default case returns first, so the list
        // is set before .Count is read below.
        List<DungeonParty> DungeonPartyList = null;
        // A character with no mount tier object is turned away with a toast before any dungeon
        // check. The tier checks below compare MountTierId instead.
        if (Config.instance.SelectedPlayCharacter.MountTier == null)
        {
            m_GameUI.DisplayToastMessage(Config.instance.Dic["A02_TXT_106"], (int)PopupType.Single, ToastPosition.Center);
            return;
        }
        if (m_SkyDungeon == null)
        {
            // Holds the enter event for the chosen dungeon, so one shared search loop below can
            // call it with a party instance id.
            EnterDelegate enterDelegate = null; 
            switch (_selectDungeon)
            {
                case DungeonType.CursedDock:
                    // The comparison is strict less-than, so a tier equal to the requirement
                    // passes. For example, MountTierId 3 against RequiredMountTier 3 is allowed,
                    // while 2 shows a toast and returns.
                    if (Config.instance.SelectedPlayCharacter.MountTierId < Config.instance.CursedDock.RequiredMountTier)
                    {
                        m_GameUI.DisplayToastMessage(Config.instance.Dic["A02_TXT_137"], (int)PopupType.Single, ToastPosition.Center);
                        return;
                    }
                    enterDelegate = CursedDockEnterEvent;
                    DungeonPartyList = Config.instance.CursedDock.CursedDockDungeonParty;
                    break;
                case DungeonType.FallenCity:
                    if (Config.instance.SelectedPlayCharacter.MountTierId < Config.instance.FallenCity.RequiredMountTier)
                    {
                        m_GameUI.DisplayToastMessage(Config.instance.Dic["A02_TXT_137"], (int)PopupType.Single, ToastPosition.Center);
                        return;
                    }
                    enterDelegate = FallenCityEnterEvent;
                    DungeonPartyList = Config.instance.FallenCity.DungeonPartyList;
                    break;
                case DungeonType.SecretChamber:
                    if (Config.instance.SelectedPlayCharacter.MountTierId < Config.instance.SecretChamber.RequiredMountTier)
                    {
                        m_GameUI.DisplayToastMessage(Config.instance.Dic["A02_TXT_137"], (int)PopupType.Single, ToastPosition.Center);
                        return;
                    }
                    enterDelegate = SecretChamberEnterEvent;
                    DungeonPartyList = Config.instance.SecretChamber.DungeonPartyList;
                    break;
                // An unknown dungeon type returns silently, with no toast.
                default:
                    return;
            }

            // 파티가 1개 이상 생성되어있을 경우
            if (DungeonPartyList.Count > 0)
            {
                // First-fit scan in list order. A party qualifies when it has a free slot and asks
                // for no more than the character's BattlePower. With BattlePower 3000 and parties
                // (4/4, 1000), (2/4, 5000), (1/4, 800), the first is full, the second asks too
                // much, and the third is joined.
                for (int i = 0; i < DungeonPartyList.Count; ++i)
                {
                    if (DungeonPartyList[i].MemberCount < DungeonPartyList[i].MemberMaxCount && DungeonPartyList[i].RequiredBattlePower <= Config.instance.SelectedPlayCharacter.BattlePower)
                    {
                        if (m_RefreshPartyList != null)
                        {
                            // The refresh coroutine is stopped and the field cleared before
                            // entering, so the null check here reads as "no refresh running" from
                            // then on.
                            StopCoroutine(m_RefreshPartyList);
                            m_RefreshPartyList = null;
                        }

                        // The chosen instance id is stored on the character before the enter call
                        // runs, so it is already in place during that call.
                        Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId = DungeonPartyList[i].InstanceId;

                        // Returning right after the first match means a click makes at most one
                        // enter call.
                        enterDelegate(DungeonPartyList[i].InstanceId);
                        return;
                    }
                }
                // No party qualified. A character already in a party gets no toast; otherwise one
                // is shown.
                if (!Config.instance.SelectedPlayCharacter.IsDungeonParty)
                {
                    m_GameUI.DisplayToastMessage(Config.instance.Dic["A07_TXT_109"], (int)PopupType.Single, ToastPosition.Center);
                }
            }
            else
            {
                // An empty list gets a different toast from the case where parties exist but none
                // qualifies.
                m_GameUI.DisplayToastMessage(Config.instance.Dic["A07_TXT_085"], (int)PopupType.Single, ToastPosition.Center);
            }
        }
        else
        {
            // The sky branch uses the same strict tier rule, but against the sky dungeon's own
            // requirement.
            if (Config.instance.SelectedPlayCharacter.MountTierId < m_SkyDungeon.RequiredMountTier)
            {
                m_GameUI.DisplayToastMessage(Config.instance.Dic["A02_TXT_137"], (int)PopupType.Single, ToastPosition.Center);
                return;
            }
            // The sky dungeon keeps its own party list, scanned with the same first-fit rules as
            // above.
            DungeonPartyList = m_SkyDungeon.DungeonPartyList;
            
            // 파티가 1개 이상 생성되어있을 경우
            if (DungeonPartyList.Count > 0)
            {
                for (int i = 0; i < DungeonPartyList.Count; ++i)
                {
                    if (DungeonPartyList[i].MemberCount < DungeonPartyList[i].MemberMaxCount && DungeonPartyList[i].RequiredBattlePower <= Config.instance.SelectedPlayCharacter.BattlePower)
                    {
                        if (m_RefreshPartyList != null)
                        {
                            StopCoroutine(m_RefreshPartyList);
                            m_RefreshPartyList = null;
                        }

                        Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId = DungeonPartyList[i].InstanceId;

                        // Unlike the per-dungeon delegates, the sky enter call also passes the
                        // dungeon id.
                        SkyDungeonEnterEvent(DungeonPartyList[i].InstanceId, m_SkyDungeon.DungeonId);
                        return;
                    }
                }
                if (!Config.instance.SelectedPlayCharacter.IsDungeonParty)
                {
                    m_GameUI.DisplayToastMessage(Config.instance.Dic["A07_TXT_109"], (int)PopupType.Single, ToastPosition.Center);
                }
            }
            else
            {
                m_GameUI.DisplayToastMessage(Config.instance.Dic["A07_TXT_085"], (int)PopupType.Single, ToastPosition.Center);
            }
            
        }
    }

    // Button Events - 파티 모집
    void OnClickRecruitParty()
    {
        // Uses the same mount checks as joining. A non-sky dungeon type not listed in the switch
        // has no default return, so it still reaches OpenPartyPopup.
        if (Config.instance.SelectedPlayCharacter.MountTier == null)
        {
            m_GameUI.DisplayToastMessage(Config.instance.Dic["A02_TXT_106"], (int)PopupType.Single, ToastPosition.Center);
            return;
        }
        if (m_SkyDungeon == null)
        {
            switch (_selectDungeon)
            {
                case DungeonType.CursedDock:
                    if (Config.instance.SelectedPlayCharacter.MountTierId < Config.instance.CursedDock.RequiredMountTier)
                    {
                        m_GameUI.DisplayToastMessage(Config.instance.Dic["A02_TXT_137"], (int)PopupType.Single, ToastPosition.Center);
                        return;
                    }
                    break;
                case DungeonType.FallenCity:
                    if (Config.instance.SelectedPlayCharacter.MountTierId < Config.instance.FallenCity.RequiredMountTier)
                    {
                        m_GameUI.DisplayToastMessage(Config.instance.Dic["A02_TXT_137"], (int)PopupType.Single, ToastPosition.Center);
                        return;
                    }
                    break;
                case DungeonType.SecretChamber:
                    if (Config.instance.SelectedPlayCharacter.MountTierId < Config.instance.SecretChamber.RequiredMountTier)
                    {
                        m_GameUI.DisplayToastMessage(Config.instance.Dic["A02_TXT_137"], (int)PopupType.Single, ToastPosition.Center);
                        return;
                    }
                    break;
            }
        }
        else
        {
            // Recruiting for a sky dungeon uses a different toast key for the tier failure than
            // joining does. It also needs Fp of at least RequiredConsumeFp: Fp 4 against 5 is
            // refused, Fp 5 passes. No Fp is spent here.
            if (Config.instance.SelectedPlayCharacter.MountTierId < m_SkyDungeon.RequiredMountTier)
            {
                m_GameUI.DisplayToastMessage(Config.instance.Dic["A07_TXT_142"], (int)PopupType.Single, ToastPosition.Center);
                return;
            }
            if (Config.instance.SelectedPlayCharacter.Fp < m_SkyDungeon.RequiredConsumeFp)
            {
                m_GameUI.DisplayToastMessage(Config.instance.Dic["A07_TXT_141"], (int)PopupType.Single, ToastPosition.Center);
                return;
            }
        }

        // Reached only when every check above has passed.
        OpenPartyPopup();
    }

    // Button Event – 키패드
    public void OnClickDialNumber(Transform button)
    {
        // The key's value comes from the GameObject name with "Button" removed: "Button7" gives
        // "7", "ButtonDel" gives "Del", "ButtonOk" gives "Ok". Any other name must leave a string
        // int.Parse accepts, or the digit branch throws.
        string buttonValue = button.name.Replace("Button", string.Empty);

        if (buttonValue == "Del")
        {
            // Delete removes the last character unless the value is "0". Deleting the only digit
            // leaves an empty string, which the next check turns back into "0", so the value never
            // stays empty. For example, "120" becomes "12", then "1", then "0".
            if (m_sInputBattlePower.Length > 0 && m_sInputBattlePower != "0")
            {
                m_sInputBattlePower = m_sInputBattlePower.Remove(m_sInputBattlePower.Length - 1);
            }

            if (m_sInputBattlePower == string.Empty)
            {
                m_sInputBattlePower = "0";
            }
        }
        else if (buttonValue == "Ok")   // OK 버튼 입력 시
        {
            // Writes the keypad value into the party popup's input field before closing the pad.
            // "n0" adds culture group separators, so 12345 shows as "12,345" under en-US.
            m_trnfPopupParty.Find("PopupBackground/ImageBg/Text/Text0/Input Field/Text").GetComponent<Text>().text = int.Parse(m_sInputBattlePower).ToString("n0");
            CloseNumberPadPopup();
        }
        else
        {
            // Clearing a lone "0" first stops a leading zero, so pressing 7 gives "7" rather than
            // "07".
            if (m_sInputBattlePower == "0")
            {
                m_sInputBattlePower = string.Empty;
            }

            int number = int.Parse(buttonValue);
            m_sInputBattlePower += number.ToString();

            // The value is clamped to the character's BattlePower after every digit. With
            // BattlePower 5000, typing "600" then "0" gives "6000", which is replaced by "5000".
            if (int.Parse(m_sInputBattlePower) > Config.instance.SelectedPlayCharacter.BattlePower)
            {
                m_sInputBattlePower = Config.instance.SelectedPlayCharacter.BattlePower.ToString();
            }
        }

        // Runs after every key, Ok included, so the pad display always matches
        // m_sInputBattlePower.
        m_trnfPopupParty.Find("NumberInput/PopupBackground/ImageGoldQuantity/Text").GetComponent<Text>().text = int.Parse(m_sInputBattlePower).ToString("n0");
    }

    /// Start 버튼
    void StartPartyDungeon()
    {
        // Starts at 1 to count child 0, whose Ready marker is never checked; the loop counts
        // children from index 1 whose Ready object is active. With 4 children and children 1–3
        // ready, 4 >= 4 starts. With only two of them ready, 3 < 4 shows a toast. A single child
        // always passes.
        int memberCount = 1;
        string sceneName = null;

        for (int i = 1; i < m_ParentMemberList.childCount; ++i)
        {
            if (m_ParentMemberList.GetChild(i).Find("Ready").gameObject.activeSelf)
            {
                memberCount += 1;
            }
        }

        if (memberCount >= m_ParentMemberList.childCount)
        {
            if (m_SkyDungeon == null)
            {
                switch (_selectDungeon)
                {
                    case DungeonType.CursedDock:
                        // CursedDock uses a fixed scene name. FallenCity reads its scene from
                        // Config, and SecretChamber uses the scene of its first floor.
                        sceneName = "CursedDock";
                        break;
                    case DungeonType.FallenCity:
                        sceneName = Config.instance.FallenCity.SceneName;
                        break;
                    case DungeonType.SecretChamber:
                        sceneName = Config.instance.SecretChamber.SecretChamberFloorList[0].SceneName;
                        break;
                    default:
                        return;
                }

                // Only when child 0's name equals this character's AccountHeroId does the load
                // start; otherwise nothing happens and no toast appears. StartCoroutine with a
                // string looks the method up by name on m_GameUI, so LoadScene runs there.
                if (m_ParentMemberList.GetChild(0).name == Config.instance.SelectedPlayCharacter.MyAccountHero.AccountHeroId.ToString())
                {
                    // 씬 이동
                    m_GameUI.StartCoroutine("LoadScene", sceneName);
                }
            }
            else
            {
                // SkyDungeonId is stored whenever everyone is ready, before the child-0 check, so
                // it is set even when this character does not start the load.
                Config.instance.SelectedPlayCharacter.SkyDungeonId = m_SkyDungeon.DungeonId;
                sceneName = m_SkyDungeon.SceneName;

                if (m_ParentMemberList.GetChild(0).name == Config.instance.SelectedPlayCharacter.MyAccountHero.AccountHeroId.ToString())
                {
                    // 씬 이동
                    m_GameUI.StartCoroutine("LoadScene", sceneName);
                }

            }
        }
        else
        {
            m_GameUI.DisplayToastMessage(Config.instance.Dic["A07_TXT_091"], (int)PopupType.Single, ToastPosition.Center);
        }
    }

    /// Button Events - 파티 매칭, 참가 버튼
    void OnClickMemberCard(BUTTONTYPE type)
    {
        // Acts on m_nSelAccountHeroId as it stands. For every type, an unmatched one included, the
        // current panel's Party/Popup is then hidden.
        switch (type)
        {
            case BUTTONTYPE.INQUIRY:
                m_GameUI.InquiryCharacter(m_nSelAccountHeroId);
                break;
            case BUTTONTYPE.BANISH:
                PartyDungeonBanishMemberEvent(m_nSelAccountHeroId);
                break;
            case BUTTONTYPE.APPOINT_MASTER:
                PartyDungeonChangeMasterEvent(m_nSelAccountHeroId);
                break;
        }
        if (m_SkyDungeon == null)
        {
            m_trnfPartyDungeon.Find("Party/Popup").gameObject.SetActive(false);
        }
        else
        {
            m_trnfSkyDungeon.Find("Party/Popup").gameObject.SetActive(false);
        }
    }

    /// – Party Dungeon 버튼 텍스트, 리스너 갱신
    void UpdatePartyButtonTextAndListener()
    {
        // Both listener lists are cleared first, so repeated calls never stack handlers. While in
        // a party, Button0 is left with no listener and keeps its earlier text, and Button1
        // becomes leave. Otherwise Button0 joins and Button1 recruits.
        UnityEngine.UI.Button btn0 = m_trnfPartyDungeon.Find("Party/Buttons/Button0").GetComponent<UnityEngine.UI.Button>();
        UnityEngine.UI.Button btn1 = m_trnfPartyDungeon.Find("Party/Buttons/Button1").GetComponent<UnityEngine.UI.Button>();

        btn0.onClick.RemoveAllListeners();
        btn1.onClick.RemoveAllListeners();

        if (Config.instance.SelectedPlayCharacter.IsDungeonParty)
        {
            m_trnfPartyDungeon.Find("Party/Buttons/Button1/Text").GetComponent<UnityEngine.UI.Text>().text = Config.instance.Dic["A07_BTN_080"];
            btn1.onClick.RemoveAllListeners();
            btn1.onClick.AddListener(OnClickLeaveParty);
        }
        else
        {
            m_trnfPartyDungeon.Find("Party/Buttons/Button0/Text").GetComponent<UnityEngine.UI.Text>().text = Config.instance.Dic["A07_BTN_075"];
            m_trnfPartyDungeon.Find("Party/Buttons/Button1/Text").GetComponent<UnityEngine.UI.Text>().text = Config.instance.Dic["A07_BTN_076"];
            btn0.onClick.RemoveAllListeners();
            btn0.onClick.AddListener(OnClickJoinParty);
            btn1.onClick.RemoveAllListeners();
            btn1.onClick.AddListener(OnClickRecruitParty);
        }
    }

    /// – Sky Dungeon 버튼 텍스트, 리스너 갱신
    void UpdateSkyDungeonPartyButtonTextAndListener()
    {
        // Same rebinding scheme as the party panel, with the sky panel's own text keys.
        UnityEngine.UI.Button btn0 = m_trnfSkyDungeon.Find("Party/Buttons/Button0").GetComponent<UnityEngine.UI.Button>();
        UnityEngine.UI.Button btn1 = m_trnfSkyDungeon.Find("Party/Buttons/Button1").GetComponent<UnityEngine.UI.Button>();

        btn0.onClick.RemoveAllListeners();
        btn1.onClick.RemoveAllListeners();

        if (Config.instance.SelectedPlayCharacter.IsDungeonParty)
        {
            m_trnfSkyDungeon.Find("Party/Buttons/Button1/Text").GetComponent<UnityEngine.UI.Text>().text = Config.instance.Dic["A07_BTN_114"];
            btn1.onClick.AddListener(OnClickLeaveParty);
        }
        else
        {
            m_trnfSkyDungeon.Find("Party/Buttons/Button0/Text").GetComponent<UnityEngine.UI.Text>().text = Config.instance.Dic["A07_BTN_105"];
            m_trnfSkyDungeon.Find("Party/Buttons/Button1/Text").GetComponent<UnityEngine.UI.Text>().text = Config.instance.Dic["A07_BTN_106"];
            btn0.onClick.AddListener(OnClickJoinParty);
            btn1.onClick.AddListener(OnClickRecruitParty);
        }
    }

    // 던젼을 나갔을 때
    void UpdateLeaveState()
    {
        // The party flag is cleared first. Open exit popups close. If m_bClosePopup is false, the
        // close button is rewired and the current dungeon's list is requested again. If it is
        // true, which the CLOSE exit choice sets, the whole dungeon popup is closed instead.
        Config.instance.SelectedPlayCharacter.IsDungeonParty = false;
        if (m_trnfPopupExit != null)
        {
            CloseExitPopup();
        }

        if (m_bClosePopup == false)
        {
            m_trnfBg.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
            // Listeners run in the order they were added: the popup closes first, then the sound
            // plays.
            m_trnfBg.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(() => { m_GameUI.CloseDungeonPopup(); });
            m_trnfBg.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(() => { m_GameUI.PlayButtonSound(); });
            if (m_SkyDungeon == null)
            {
                // Only the non-sky branch refreshes the button labels. The sky branch asks for the
                // list again only while that dungeon's isOpen is set.
                UpdatePartyButtonTextAndListener();
                switch (_selectDungeon)
                {
                    case DungeonType.CursedDock:
                        CursedDockListEvent();
                        break;
                    case DungeonType.FallenCity:
                        FallenCityListEvent();
                        break;
                    case DungeonType.SecretChamber:
                        SecretChamberListEvent();
                        break;
                    default:
                        return;
                }
            }
            else
            {
                if (m_SkyDungeon.isOpen)
                {
                    SkyDungeonListEvent(m_SkyDungeon.DungeonId);
                }
            }
        }
        else
        {
            m_GameUI.CloseDungeonPopup();
        }
    }

    public void ReadyToMoveOut()
    {
        // Clears the party flag and removes every close-button listener without adding new ones,
        // so the close button does nothing until it is rewired.
        Config.instance.SelectedPlayCharacter.IsDungeonParty = false;
        m_trnfBg.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
    }

    // Update Dungeon contents notice on button and toggle buttons
    public void UpdateDungeonNotice()
    {
        // Each toggle's notice mark is shown when any dungeon in its group qualifies. Ordinary
        // dungeons need PlayCount below EnterCount (2 of 3 qualifies) and mainQuestId strictly
        // above the requirement: requirement 100 fails at 100 and passes at 101.
        int mainQuestId = Config.instance.SelectedPlayCharacter.MainQuestId;
        bool check = false;

        List<Continent> continent = Config.instance.ContinentList;
        for (int i = 0; i < continent.Count; ++i)
        {
            List<StoryDungeon> storyDungeon = continent[i].StoryDungeonList;
            for (int j = 0; j < storyDungeon.Count; ++j)
            {
                if (storyDungeon[j].PlayCount < storyDungeon[j].EnterCount && mainQuestId > storyDungeon[j].RequiredMainQuestId)
                {
                    check = true;
                }
            }
        }

        m_trnfToggle.Find("Toggle0/ContentsNoticeMark").gameObject.SetActive(check);
        // Reset between groups so one toggle's result does not carry into the next.
        check = false;

        List<GoldDungeon> goldDungeon = Config.instance.GoldDungeonList;
        for (int i = 0; i < goldDungeon.Count; ++i)
        {
            if (goldDungeon[i].PlayCount < goldDungeon[i].EnterCount && mainQuestId > goldDungeon[i].RequiredMainQuestId)
            {
                check = true;
            }
        }

        // Gold and exp dungeons share Toggle1, so check is not reset between their two loops.
        List<ExpDungeon> expDungeon = Config.instance.ExpDungeonList;
        for (int i = 0; i < expDungeon.Count; ++i)
        {
            if (expDungeon[i].PlayCount < expDungeon[i].EnterCount && mainQuestId > expDungeon[i].RequiredMainQuestId)
            {
                check = true;
            }
        }

        m_trnfToggle.Find("Toggle1/ContentsNoticeMark").gameObject.SetActive(check);
        check = false;

        // Toggle2 covers the three fixed party dungeons held directly on Config.
        if ((Config.instance.CursedDock.PlayCount < Config.instance.CursedDock.EnterCount && mainQuestId > Config.instance.CursedDock.RequiredMainQuestId) ||
            (Config.instance.FallenCity.PlayCount < Config.instance.FallenCity.EnterCount && mainQuestId > Config.instance.FallenCity.RequiredMainQuestId) ||
            (Config.instance.SecretChamber.PlayCount < Config.instance.SecretChamber.EnterCount && mainQuestId > Config.instance.SecretChamber.RequiredMainQuestId))
        {
            check = true;
        }

        m_trnfToggle.Find("Toggle2/ContentsNoticeMark").gameObject.SetActive(check);
        check = false;

        List<SkyDungeon> skyDungeon = Config.instance.SkyDungeonList;
        for (int i = 0; i < skyDungeon.Count; ++i)
        {
            // Sky dungeons have no play-count test. Instead, the character's mount tier and Fp
            // must meet each requirement, the same bounds the join and recruit checks use.
            if ((skyDungeon[i].RequiredMainQuestId < mainQuestId) && 
                (skyDungeon[i].RequiredMountTier <= Config.instance.SelectedPlayCharacter.MountTierId) &&
                (skyDungeon[i].RequiredConsumeFp <= Config.instance.SelectedPlayCharacter.Fp))
            {
                check = true;
            }
        }

        m_trnfToggle.Find("Toggle3/ContentsNoticeMark").gameObject.SetActive(check);
        check = false;
    }

    #region 팝업창 호출

    /// <summary>
    /// The popup is built and its strings set only on the first call. Every call turns both toggles
    /// back on and seeds m_sInputBattlePower with the full BattlePower, discarding earlier keypad
    /// input. The lines after instantiation read m_trnfPopupParty, so instantiation must assign it.
    /// </summary>
    void OpenPartyPopup()
    {

        if (m_trnfPopupParty == null)
        {
            InstantiatePopupDisplay(PopupType.PARTY);
            // 텍스트 값 초기화
            InitString_PopupParty();
        }

        m_trnfPopupParty.Find("PopupBackground/ImageBg/Text/Text0/Toggle").GetComponent<UnityEngine.UI.Toggle>().isOn = true;
        m_trnfPopupParty.Find("PopupBackground/ImageBg/Text/Text1/Toggle").GetComponent<UnityEngine.UI.Toggle>().isOn = true;

        m_sInputBattlePower = Config.instance.SelectedPlayCharacter.BattlePower.ToString();
        // Parsing and then formatting with "n0" shows the power with group separators, the same
        // format the keypad uses.
        m_trnfPopupParty.Find("PopupBackground/ImageBg/Text/Text0/Input Field/Text").GetComponent<UnityEngine.UI.Text>().text = int.Parse(m_sInputBattlePower).ToString("n0");
        m_trnfPopupParty.gameObject.SetActive(true);
    }

    /// <summary>
    /// The popup is created on first use and shown again on later calls. Both buttons are then
    /// rebound by type. Button0 leaves the party in every type, and Button1 cancels by selecting a
    /// toggle again and closing the popup.
    /// </summary>
    void OpenExitPopup(ExitType type)
    {
        if (m_trnfPopupExit == null)
        {
            InstantiatePopupDisplay(PopupType.EXIT);
            InitString_PopupExit();
        }
        else
        {
            m_trnfPopupExit.gameObject.SetActive(true);
        }

        // 팝업 버튼 리스너 갱신
        switch (type)
        {
            case ExitType.DUNGEON:
                m_trnfPopupExit.Find("PopupBackground/Buttons/Button0").GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
                m_trnfPopupExit.Find("PopupBackground/Buttons/Button0").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(OnClickLeaveParty);
                m_trnfPopupExit.Find("PopupBackground/Buttons/Button1").GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
                m_trnfPopupExit.Find("PopupBackground/Buttons/Button1").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
                {
                    // The _selectDungeon value is used as a child index of m_ParentPartyDungeon,
                    // so child order must follow the enum values. The lambda reads it at click
                    // time, not when it is bound.
                    m_ParentPartyDungeon.GetChild(System.Convert.ToInt32(_selectDungeon)).GetComponent<UnityEngine.UI.Toggle>().isOn = true;
                    CloseExitPopup();
                });
                break;
            case ExitType.MENU:
                m_trnfPopupExit.Find("PopupBackground/Buttons/Button0").GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
                m_trnfPopupExit.Find("PopupBackground/Buttons/Button0").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(OnClickLeaveParty);
                m_trnfPopupExit.Find("PopupBackground/Buttons/Button1").GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
                m_trnfPopupExit.Find("PopupBackground/Buttons/Button1").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
                {
                    m_trnfToggle.Find("Toggle2").GetComponent<UnityEngine.UI.Toggle>().isOn = true;
                    CloseExitPopup();
                });
                break;
            case ExitType.CLOSE:
                m_trnfPopupExit.Find("PopupBackground/Buttons/Button0").GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
                m_trnfPopupExit.Find("PopupBackground/Buttons/Button0").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
                {
                    // Set before OnClickLeaveParty, so the flag is already true by the time the
                    // leave handling runs.
                    m_bClosePopup = true;
                    OnClickLeaveParty();
                });
                m_trnfPopupExit.Find("PopupBackground/Buttons/Button1").GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
                m_trnfPopupExit.Find("PopupBackground/Buttons/Button1").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
                {
                    CloseExitPopup();
                });
                break;
            case ExitType.SKYDUNGEON:
                m_trnfPopupExit.Find("PopupBackground/Buttons/Button0").GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
                m_trnfPopupExit.Find("PopupBackground/Buttons/Button0").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(OnClickLeaveParty);
                m_trnfPopupExit.Find("PopupBackground/Buttons/Button1").GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
                m_trnfPopupExit.Find("PopupBackground/Buttons/Button1").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
                {
                    // DungeonId minus one maps the id to a child index, so DungeonId 3 selects
                    // child 2. m_SkyDungeon is read when the button is clicked.
                    m_ParentSkyDungeon.GetChild(m_SkyDungeon.DungeonId - 1).GetComponent<UnityEngine.UI.Toggle>().isOn = true;
                    CloseExitPopup();
                });
                break;
            case ExitType.SKYMENU:
                m_trnfPopupExit.Find("PopupBackground/Buttons/Button0").GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
                m_trnfPopupExit.Find("PopupBackground/Buttons/Button0").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(OnClickLeaveParty);
                m_trnfPopupExit.Find("PopupBackground/Buttons/Button1").GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
                m_trnfPopupExit.Find("PopupBackground/Buttons/Button1").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
                {
                    m_trnfToggle.Find("Toggle3").GetComponent<UnityEngine.UI.Toggle>().isOn = true;
                    CloseExitPopup();
                });
                break;
        }

    }

    /// <summary>
    /// Needs m_trnfPopupParty to exist and m_sInputBattlePower to hold digits, which OpenPartyPopup
    /// provides.
    /// </summary>
    void OpenNumberPadPopup()
    {
        m_trnfPopupParty.Find("NumberInput").gameObject.SetActive(true);
        m_trnfPopupParty.Find("NumberInput/PopupBackground/ImageGoldQuantity/Text").GetComponent<UnityEngine.UI.Text>().text = int.Parse(m_sInputBattlePower).ToString("n0");
    }
    #endregion
}
