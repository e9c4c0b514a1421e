/*
 * Keeps the dungeon popup's party lobby in step with party events: creating or entering a
 * cursed-dock party, refreshing the waiting-room list, member ready changes, leader changes,
 * banishment, leaving and joining. Each party handler first finds the local party in a cached list
 * in Config.instance, picked by m_SkyDungeon when it is set and otherwise by _selectDungeon, and
 * matched on InDungeonInfo.PartyInstanceId. It then edits that model and updates or rebuilds the
 * member rows under m_ParentMemberList, whose children are named by member id and whose first
 * child is read as the leader. _isCreate, set once the lobby is built, holds back member additions
 * until then. The rest handles story-dungeon page toggles, the continent strip position, a
 * three-second list-polling coroutine and cleanup on destroy.
 */
using ClientCommon;
using ClientCommon.PacketData;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public partial class PopupDungeonControl : MonoBehaviour
{
    //  저주받은 부두 생성완료 (파티던전 입장)
    public void UpdateCursedDockCreate(long instanceid)
    {
        // Records the new party in the character's dungeon info before the lobby is built, so
        // later handlers that look up the party by PartyInstanceId find this instance; the dungeon
        // id is set to the fixed value 1.
        Config.instance.SelectedPlayCharacter.InDungeonInfo.Location = PlayerLocation.PartyDungeon;
        Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonId = 1;
        Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId = instanceid;

        // Closes the party popup and then runs the normal entry path, so creating a party ends in
        // the same lobby state as entering one.
        ClosePartyPopup();
        UpdateCursedDockEnter();
    }


    
	//  파티던전 입장
    public void UpdateCursedDockEnter()
    {
        // Marks the character as in a dungeon party; the rest of this method turns the popup into
        // the lobby view.
        Config.instance.SelectedPlayCharacter.IsDungeonParty = true;

        //  bg 수정
        m_trnfBg.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        // Listeners are cleared just before this so that entering more than once does not stack
        // duplicate handlers; after that the close button opens the exit popup and plays the
        // button sound.
        m_trnfBg.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(delegate { OpenExitPopup(ExitType.CLOSE); });
        m_trnfBg.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(delegate { m_GameUI.PlayButtonSound(); });

        // Hides the two texts that UpdateCursedDockList shows when no parties exist.
        m_trnfPartyDungeon.Find("Party/Text0").gameObject.SetActive(false);
        m_trnfPartyDungeon.Find("Party/Text1").gameObject.SetActive(false);

        // Button texts and listeners are updated and the member list is built before _isCreate is
        // set, so coroutines waiting in UpdatePartyDungeonMember only add members to a lobby that
        // already exists.
        UpdatePartyButtonTextAndListener();
        SetPartyButtonActivation(true, true);
        CreatePartyMemberList();
        
        // Releases any UpdatePartyDungeonMember coroutine waiting on this flag.
        _isCreate = true;
    }

	//  파티 던전 대기방 목록 리스트 갱신
    public void UpdateCursedDockList()
    {
        // Rebuilds the waiting-room list from Config.instance.CursedDock: scroll view and bar 0
        // are shown and set 1 hidden, buttons are set from the entry, party and play counts and
        // the required main quest, old rows are removed, then either the empty-list texts or fresh
        // rows appear.
        CursedDock cursedDock = Config.instance.CursedDock;

        m_trnfPartyDungeon.Find("Party/ImageBg/Scroll View0").gameObject.SetActive(true);
        m_trnfPartyDungeon.Find("Party/ImageBg/Scrollbar0").gameObject.SetActive(true);
        m_trnfPartyDungeon.Find("Party/ImageBg/Scroll View1").gameObject.SetActive(false);
        m_trnfPartyDungeon.Find("Party/ImageBg/Scrollbar1").gameObject.SetActive(false);

        SetPartyButtonActivation(cursedDock.EnterCount, cursedDock.CursedDockDungeonParty.Count, cursedDock.PlayCount, cursedDock.RequiredMainQuestId);
        // Destroy is deferred to the end of the frame, so childCount and the child indices stay
        // stable while this loop runs and every old row is removed.
        for (int i = 0; i < m_ParentPartyList.childCount; i++)
        {
            Destroy(m_ParentPartyList.GetChild(i).gameObject);
        }

        // With zero parties the two placeholder texts stand in for the list; otherwise they are
        // hidden and InstantiateParty fills the rows.
        if (Config.instance.CursedDock.CursedDockDungeonParty.Count == 0)
        {
            m_trnfPartyDungeon.Find("Party/Text0").gameObject.SetActive(true);
            m_trnfPartyDungeon.Find("Party/Text1").gameObject.SetActive(true);
        }
        else
        {
            m_trnfPartyDungeon.Find("Party/Text0").gameObject.SetActive(false);
            m_trnfPartyDungeon.Find("Party/Text1").gameObject.SetActive(false);

            InstantiateParty();
        }
    }


	//파티 멤버들 준비상태 업데이트
    public void UpdatePartyDungeonMemberChangeReady()
    {
        // Applies the local character's own ready flag: the row named by CharacterAccountId gets
        // its Ready marker shown or hidden, then the matching member entry in the party model is
        // updated and the ready button text is swapped.
        m_ParentMemberList.Find(Config.instance.SelectedPlayCharacter.CharacterAccountId + "/Ready").gameObject.SetActive(Config.instance.SelectedPlayCharacter.partyDungeonReady);

        // Without a sky dungeon the party list comes from whichever regular dungeon _selectDungeon
        // names; any other value returns here, leaving the model and button text unchanged though
        // the row marker has already been set.
        if(m_SkyDungeon == null)
        {
            switch(_selectDungeon)
            {
                case DungeonType.CursedDock:

                    // Finds the local party by its instance id and sets the ready flag on the
                    // member whose accountHeroId matches the local hero.
                    DungeonParty dpcd = Config.instance.CursedDock.CursedDockDungeonParty.Find(match =>
                     match.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId);


                    dpcd.MemberList.Find(match =>
                    match.accountHeroId == Config.instance.SelectedPlayCharacter.MyAccountHero.AccountHeroId).
                    partyDungeonReady = Config.instance.SelectedPlayCharacter.partyDungeonReady;
                    break;

                case DungeonType.FallenCity:

                    DungeonParty dpfc = Config.instance.FallenCity.DungeonPartyList.Find(match =>
                     match.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId);


                    dpfc.MemberList.Find(match =>
                    match.accountHeroId == Config.instance.SelectedPlayCharacter.MyAccountHero.AccountHeroId).
                    partyDungeonReady = Config.instance.SelectedPlayCharacter.partyDungeonReady;
                    break;

                // Secret chamber parties follow the same lookup as the two cases above, using its
                // own DungeonPartyList.
                case DungeonType.SecretChamber:

                    DungeonParty dpsc = Config.instance.SecretChamber.DungeonPartyList.Find(match =>
                     match.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId);

                    dpsc.MemberList.Find(match =>
                    match.accountHeroId == Config.instance.SelectedPlayCharacter.MyAccountHero.AccountHeroId).
                    partyDungeonReady = Config.instance.SelectedPlayCharacter.partyDungeonReady;
                    break;

                default:
                    return;

            }

            //준비버튼 텍스트 변경
            if (Config.instance.SelectedPlayCharacter.partyDungeonReady)
                m_trnfPartyDungeon.Find("Party/Buttons/Button0/Text").GetComponent<Text>().text = Config.instance.Dic["A07_BTN_079"];
            else
                m_trnfPartyDungeon.Find("Party/Buttons/Button0/Text").GetComponent<Text>().text = Config.instance.Dic["A07_BTN_078"];

        }
        else
        {
            // The sky dungeon keeps its own DungeonPartyList and its own panel, so here the ready
            // text is changed under m_trnfSkyDungeon instead of m_trnfPartyDungeon; the same two
            // dictionary keys are chosen by the ready flag.
            DungeonParty dp = m_SkyDungeon.DungeonPartyList.Find(a => a.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId);

            dp.MemberList.Find(match =>
            match.accountHeroId == Config.instance.SelectedPlayCharacter.MyAccountHero.AccountHeroId)
             .partyDungeonReady = Config.instance.SelectedPlayCharacter.partyDungeonReady;


            //준비버튼 텍스트 변경
            if (Config.instance.SelectedPlayCharacter.partyDungeonReady)
                m_trnfSkyDungeon.Find("Party/Buttons/Button0/Text").GetComponent<Text>().text = Config.instance.Dic["A07_BTN_079"];
            else
                m_trnfSkyDungeon.Find("Party/Buttons/Button0/Text").GetComponent<Text>().text = Config.instance.Dic["A07_BTN_078"];
        }
        
   }

    //파티 멤버들 준비상태 업데이트
    public void UpdatePartyDungeonMemberChangeReady(int id, bool isready)
    {
        // Handles another member's ready change: the row named by id shows or hides its Ready
        // marker, the member's flag is set in the party model, and the scene to load is picked for
        // the dungeon type so the auto-start below can use it.
        string sceneName = string.Empty;

        m_ParentMemberList.Find(id + "/Ready").gameObject.SetActive(isready);

        if (m_SkyDungeon == null)
        {
            switch (_selectDungeon)
            {
                case DungeonType.CursedDock:

                    DungeonParty dpcd = Config.instance.CursedDock.CursedDockDungeonParty.Find(match =>
                     match.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId);


                    dpcd.MemberList.Find(match =>
                    match.accountHeroId == id).
                    partyDungeonReady = isready;
                    // The cursed dock loads a fixed scene name, while the other types read it from
                    // their data; the secret chamber takes the first floor's scene.
                    sceneName = "CursedDock";
                    break;

                case DungeonType.FallenCity:

                    DungeonParty dpfc = Config.instance.FallenCity.DungeonPartyList.Find(match =>
                     match.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId);


                    dpfc.MemberList.Find(match =>
                    match.accountHeroId == id).
                    partyDungeonReady = isready;
                    sceneName = Config.instance.FallenCity.SceneName;
                    break;

                case DungeonType.SecretChamber:

                    DungeonParty dpsc = Config.instance.SecretChamber.DungeonPartyList.Find(match =>
                     match.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId);

                    dpsc.MemberList.Find(match =>
                    match.accountHeroId == id).
                    partyDungeonReady = isready;
                    sceneName = Config.instance.SecretChamber.SecretChamberFloorList[0].SceneName;
                    break;

                default:
                    // An unknown dungeon type returns before the auto-start check.
                    return;

            }

            // 자동출발
            if (m_bGetAutoStart)
            {
                // Auto-start needs exactly five rows: rows 1 to 4 must all show Ready, the leader
                // in row 0 is not counted, and only the client whose hero id matches row 0's name
                // starts the load. With five rows and four Ready markers nCheckRedy reaches 4;
                // with four rows nothing happens even if all are ready.
                if (m_ParentMemberList.childCount == 5)
                {
                    int nCheckRedy = 0;
                    for (int i = 1; i < 5; i++)
                    {
                        if (m_ParentMemberList.GetChild(i).Find("Ready").gameObject.activeSelf)
                            nCheckRedy++;
                    }

                    if (nCheckRedy == 4)   //  대장 제외
                    {
                        if (m_ParentMemberList.GetChild(0).name == Config.instance.SelectedPlayCharacter.MyAccountHero.AccountHeroId.ToString())
                        {
                            // The scene is loaded by starting the LoadScene coroutine by name on
                            // m_GameUI, passing the scene name chosen above.
                            m_GameUI.StartCoroutine("LoadScene", sceneName);
                        }
                    }
                }
            }

        }
        else
        {
            DungeonParty dp = m_SkyDungeon.DungeonPartyList.Find(match =>
            match.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId);


            dp.MemberList.Find(match =>
            match.accountHeroId == id).
            partyDungeonReady = isready;
            // Sky dungeon ready changes follow the same steps, taking the scene name from
            // m_SkyDungeon.
            sceneName = m_SkyDungeon.SceneName;

            // 자동출발
            if (m_bGetAutoStart)
            {
                if (m_ParentMemberList.childCount == 5)
                {
                    int nCheckRedy = 0;
                    for (int i = 1; i < 5; i++)
                    {
                        if (m_ParentMemberList.GetChild(i).Find("Ready").gameObject.activeSelf)
                            nCheckRedy++;
                    }

                    if (nCheckRedy == 4)   //  대장 제외
                    {
                        if (m_ParentMemberList.GetChild(0).name == Config.instance.SelectedPlayCharacter.MyAccountHero.AccountHeroId.ToString())
                        {
                            // The sky dungeon id is stored on the character before the load
                            // coroutine starts.
                            Config.instance.SelectedPlayCharacter.SkyDungeonId = m_SkyDungeon.DungeonId;
                            m_GameUI.StartCoroutine("LoadScene", sceneName);
                        }
                    }
                }

            }
        }
    }

    //파티장 변경
    public void UpdatePartyDungeonChangeMaster()
    {
        // Makes the member whose id is already held in m_nSelAccountHeroId the leader by moving it
        // to index 0 of the party's MemberList and rebuilding the rows; list order is what puts
        // the leader first, matching the auto-start check that reads row 0 as leader.
        DungeonParty partyDungeon = null;

        if (m_SkyDungeon == null)
        {
            switch (_selectDungeon)
            {
                case DungeonType.CursedDock:
                    partyDungeon = Config.instance.CursedDock.CursedDockDungeonParty.Find(match =>
                    match.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId);
                    break;

                case DungeonType.FallenCity:
                    partyDungeon = Config.instance.FallenCity.DungeonPartyList.Find(match =>
                     match.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId);
                    break;

                case DungeonType.SecretChamber:
                    partyDungeon = Config.instance.SecretChamber.DungeonPartyList.Find(match =>
                    match.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId);
                    break;

                default:
                    return;
            }


            PDAccountHero joiner = partyDungeon.MemberList.Find(match => match.accountHeroId == m_nSelAccountHeroId);
            // Remove then Insert(0) moves the entry to the front without duplicating it; for
            // example members [A, B, C] with B selected become [B, A, C].
            partyDungeon.MemberList.Remove(joiner);
            partyDungeon.MemberList.Insert(0, joiner);

            CreatePartyMemberList();
        }
        else
        {
            partyDungeon = m_SkyDungeon.DungeonPartyList.Find(a => a.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId);
            PDAccountHero joiner = partyDungeon.MemberList.Find(match => match.accountHeroId == m_nSelAccountHeroId);
            partyDungeon.MemberList.Remove(joiner);
            partyDungeon.MemberList.Insert(0, joiner);

            // Sky dungeon rows are rebuilt by their own builder.
            CreateSkyPartyMemberList();
        }

    }

    //파티장 변경
    public void UpdatePartyDungeonChangeMaster(int masterId)
    {
        // Same reordering driven by a given masterId: the id is also stored in
        // m_nSelAccountHeroId, and unlike the overload above SetMasterId records it on the party
        // model before the rows are rebuilt.
        DungeonParty partyDungeon = null;

        if (m_SkyDungeon == null)
        {
            switch (_selectDungeon)
            {
                case DungeonType.CursedDock:
                    partyDungeon = Config.instance.CursedDock.CursedDockDungeonParty.Find(match =>
                     match.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId);
                    break;

                case DungeonType.FallenCity:
                    partyDungeon = Config.instance.FallenCity.DungeonPartyList.Find(match =>
                     match.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId);
                    break;

                case DungeonType.SecretChamber:
                    partyDungeon = Config.instance.SecretChamber.DungeonPartyList.Find(match =>
                    match.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId);
                    break;

                default:
                    return;
            }

            m_nSelAccountHeroId = masterId;
            PDAccountHero joiner = partyDungeon.MemberList.Find(match => match.accountHeroId == m_nSelAccountHeroId);
            partyDungeon.MemberList.Remove(joiner);
            partyDungeon.MemberList.Insert(0, joiner);

            partyDungeon.SetMasterId(masterId);

            CreatePartyMemberList();
        }
        else
        {
            partyDungeon = m_SkyDungeon.DungeonPartyList.Find(match =>
            match.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId);

            m_nSelAccountHeroId = masterId;
            PDAccountHero joiner = partyDungeon.MemberList.Find(match => match.accountHeroId == m_nSelAccountHeroId);
            partyDungeon.MemberList.Remove(joiner);
            partyDungeon.MemberList.Insert(0, joiner);

            partyDungeon.SetMasterId(masterId);

            CreateSkyPartyMemberList();
        }
    }
    //파티 멤버 추방
    public void UpdatePartyDungeonBanishMember(int id)
    {
        // Removes a member from the lobby: an id of -1 keeps the id already held in
        // m_nSelAccountHeroId, and any other id replaces it. The row is destroyed first, then the
        // entry is removed from the party model.
        DungeonParty partyDungeon = null;

        if (id != -1)
        {
            m_nSelAccountHeroId = id;
        }

        Debug.Log("CharId." + m_nSelAccountHeroId + "를 추방합니다. (FromHeroExitEvent)");
        // Rows are named by the member's id, so the id is turned into a string to find the row.
        Destroy(m_ParentMemberList.Find(m_nSelAccountHeroId + "").gameObject);

        if (m_SkyDungeon == null)
        {
            switch (_selectDungeon)
            {
                case DungeonType.CursedDock:
                    partyDungeon = Config.instance.CursedDock.CursedDockDungeonParty.Find(match =>
                    match.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId);
                    break;

                case DungeonType.FallenCity:
                    partyDungeon = Config.instance.FallenCity.DungeonPartyList.Find(match =>
                     match.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId);
                    break;

                case DungeonType.SecretChamber:
                    partyDungeon = Config.instance.SecretChamber.DungeonPartyList.Find(match =>
                    match.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId);
                    break;

                default:
                    return;
            }
        }
        else
        {
            partyDungeon = m_SkyDungeon.DungeonPartyList.Find(match =>
            match.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId);
        }


        // Removes the member entry from whichever party list was chosen above.
        partyDungeon.MemberList.Remove(partyDungeon.MemberList.
            Find(match => match.accountHeroId == m_nSelAccountHeroId));

        // When the removed member is the local character, the lobby is left through
        // UpdateLeaveState.
        if(m_nSelAccountHeroId == Config.instance.SelectedPlayCharacter.CharacterAccountId)
        {
            UpdateLeaveState();
        }
    }

    /// <summary>
    /// Handles a member leaving on their own: only while the local character is in a party
    /// (PartyInstanceId is not 0) and the party has members is the entry removed and the row named
    /// by id destroyed.
    /// </summary>
    public void UpdatePartyDungeonCheckExistingMember(int id)
    {
        if (m_SkyDungeon == null)
        {
            if (Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId != 0)
            {
                DungeonParty partyDungeon = null;

                switch (_selectDungeon)
                {
                    case DungeonType.CursedDock:
                        partyDungeon = Config.instance.CursedDock.CursedDockDungeonParty.Find(match =>
                        match.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId);
                        break;

                    case DungeonType.FallenCity:
                        partyDungeon = Config.instance.FallenCity.DungeonPartyList.Find(match =>
                         match.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId);
                        break;

                    case DungeonType.SecretChamber:
                        partyDungeon = Config.instance.SecretChamber.DungeonPartyList.Find(match =>
                        match.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId);
                        break;

                    default:
                        return;
                }

                if(partyDungeon.MemberList.Count > 0)
                {
                    Debug.Log("CharId." + id + "가 탈퇴합니다. (PartyDungeonLeaveHandler)");
                    partyDungeon.MemberList.
                        Remove(partyDungeon.MemberList.
                        Find(match => match.accountHeroId == id));

                    //파티원창 삭제
                    Destroy(m_ParentMemberList.Find(id + "").gameObject);
                }
            }
        }else
        {
            if (Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId != 0)
            {
                DungeonParty partyDungeon = m_SkyDungeon.DungeonPartyList.Find(match =>
                match.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId);

                if (partyDungeon.MemberList.Count > 0)
                {
                    partyDungeon.MemberList.
                       Remove(partyDungeon.MemberList.
                       Find(match => match.accountHeroId == id));

                    //파티원창 삭제
                    Destroy(m_ParentMemberList.Find(id + "").gameObject);
                }
            }


        }
    }

	//파티 던전을 나감
    public void UpdatePartyDungeonExit()
    {
        // Leaving is handled entirely by UpdateLeaveState, with no model edit here.
        UpdateLeaveState();
    }

    //파티 던전 멤버 한명 들어옴
    public void UpdatePartyDungeonAddMember(PDAccountHero hero)
    {
        // Runs as a coroutine so a member arriving before the lobby is built waits for it instead
        // of being added to an unbuilt list.
        StartCoroutine(UpdatePartyDungeonMember(hero));
    }

    IEnumerator UpdatePartyDungeonMember(PDAccountHero hero)
    {
        // Checks _isCreate each frame and resumes once UpdateCursedDockEnter has set it true.
        yield return new WaitUntil(delegate() { bool check = true; return _isCreate == check; });
        // After the wait the character must still be in a party; otherwise the hero is not added.
        if (Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId != 0)
        {
            DungeonParty party = null;
            if (m_SkyDungeon == null)
            {
                switch (_selectDungeon)
                {
                    case DungeonType.CursedDock:
                        party = Config.instance.CursedDock.CursedDockDungeonParty.Find(match =>
                        match.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId);
                        break;

                    case DungeonType.FallenCity:
                        party = Config.instance.FallenCity.DungeonPartyList.Find(match =>
                         match.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId);
                        break;

                    case DungeonType.SecretChamber:
                        party = Config.instance.SecretChamber.DungeonPartyList.Find(match =>
                        match.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId);
                        break;
                }

                // The new hero is appended, so it goes after the leader at index 0, and the whole
                // member list is rebuilt.
                party.MemberList.Add(hero);
                CreatePartyMemberList();
            }
            else
            {
                party = m_SkyDungeon.DungeonPartyList.Find(match =>
                    match.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId);

                party.MemberList.Add(hero);
                CreateSkyPartyMemberList();
            }


        }
    }

    //프로필 별 폰트 Colortype 지정
    private string SettingFontColor(int nColorType, string sContents)
    {
        // Wraps the text in a rich-text color tag chosen by the profile color type; only 1, 4, 6
        // and 8 have a color, and any other type returns an empty string instead of the text.
        string rtString = string.Empty;
        switch (nColorType)
        {
            case 1:
                rtString = "<color=#FFFFFFFF>" + sContents + "</color>";
                break;
            case 4:
                rtString = "<color=#DBA771FF>" + sContents + "</color>";
                break;
            case 6:
                rtString = "<color=#74E521FF>" + sContents + "</color>";
                break;
            case 8:
                rtString = "<color=#FF0000FF>" + sContents + "</color>";
                break;
        }

        return rtString;
    }

    //열려있는 대륙 페이지 표시
    private void ContinentPageChange(int nPageNum)
    {
        // The old page's toggle is turned off before the stored page changes, then the new page's
        // toggle is turned on; a repeat of the current page does nothing.
        if (m_nConPage != nPageNum)
        {
            m_trnfStoryDungeon.Find("Continent/Pages/Toggle" + m_nConPage).GetComponent<Toggle>().isOn = false;
            m_nConPage = nPageNum;
            m_trnfStoryDungeon.Find("Continent/Pages/Toggle" + m_nConPage).GetComponent<Toggle>().isOn = true;
        }
    }

    //열려있는 스토리 던젼 표시
    private void DungeonPageChange(int nPageNum)
    {
        // Same page-toggle swap for the dungeon pages, tracked in m_nDunPage.
        if (m_nDunPage != nPageNum)
        {
            m_trnfStoryDungeon.Find("Dungeon/Pages/Toggle" + m_nDunPage).GetComponent<Toggle>().isOn = false;
            m_nDunPage = nPageNum;
            m_trnfStoryDungeon.Find("Dungeon/Pages/Toggle" + m_nDunPage).GetComponent<Toggle>().isOn = true;
        }
    }

    public void ContinentPageChange()
    {
        // Shows the continent holding the most recently succeeded story dungeon, and does nothing
        // when no success is pending (id 0).
        if (Config.instance.SelectedPlayCharacter.SucceededStoryDungeonId == 0)
        {
            return;
        }
        int succeededId = Config.instance.SelectedPlayCharacter.SucceededStoryDungeonId;
        int continentId = 0;

        bool check = false;
        // Searches every continent's StoryDungeonList for the succeeded id, skipping continents
        // with id 0; the check flag stops the outer loop and break stops the inner one at the
        // first match.
        for (int ii = 0; ii < Config.instance.ContinentList.Count && !check; ii++)
        {
            if (Config.instance.ContinentList[ii].ContinentId == 0)
            {
                continue;
            }
            for (int jj = 0; jj < Config.instance.ContinentList[ii].StoryDungeonList.Count; jj++)
            {
                if (Config.instance.ContinentList[ii].StoryDungeonList[jj].StoryDungeonId == succeededId)
                {
                    continentId = Config.instance.ContinentList[ii].ContinentId;
                    check = true;
                    break;
                }
            }
        }
        // Continents are grouped five per grid, so continent 7 selects Grid1/Cont7 and continent 5
        // selects Grid0/Cont5.
        m_ParentStoryContinent.Find("Grid" + ((continentId - 1) / 5).ToString() + "/Cont" + continentId).GetComponent<Toggle>().isOn = true;
        RectTransform rt = m_ParentStoryContinent.GetComponent<RectTransform>();
        // Shifts the continent strip 1440 units per five continents using integer division, so
        // continent 7 gives -1440 * (6 / 5) = -1440. The divide happens before the multiply, so the
        // offset is a whole multiple of 1440 per page.
        rt.anchoredPosition = new Vector2(-1440 * ((continentId - 1) / 5), 0f);
        // Clearing the id makes this run once per success; a later call returns early until a new
        // success is recorded.
        Config.instance.SelectedPlayCharacter.SucceededStoryDungeonId = 0;
    }

    private void OnDestroy()
    {
        // Stops the polling coroutine and unhooks both page handlers from the scroll snaps, so
        // neither runs after the popup is destroyed.
        if(m_RefreshPartyList != null)
        {
            StopCoroutine(m_RefreshPartyList);
            m_RefreshPartyList = null;
        }
        m_scrollSnapCont.onPageChange -= ContinentPageChange;
        m_scrollSnapDun.onPageChange -= DungeonPageChange;
    }

    /// <summary>
    /// Polls every three seconds: when the character is in no party, the party popup is missing or
    /// hidden, and the current list panel is visible, it raises the list event for the selected
    /// dungeon type, or the sky dungeon event with its id when that dungeon is open. The loop never
    /// ends by itself; only StopCoroutine, as in OnDestroy, ends it.
    /// </summary>
    private IEnumerator RefreshPartyList()
    {
        while(true)
        {
            if(Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId == 0)
            {
                if (m_trnfPopupParty == null || !m_trnfPopupParty.gameObject.activeSelf)
                {
                    if (m_SkyDungeon == null)
                    {
                        if (m_trnfPartyDungeon != null && m_trnfPartyDungeon.gameObject.activeSelf)
                        {
                            switch (_selectDungeon)
                            {
                                case DungeonType.CursedDock:
                                    if (CursedDockListEvent != null)
                                        CursedDockListEvent.Invoke();
                                    break;

                                case DungeonType.FallenCity:
                                    if (FallenCityListEvent != null)
                                        FallenCityListEvent.Invoke();
                                    break;

                                case DungeonType.SecretChamber:
                                    if (SecretChamberListEvent != null)
                                        SecretChamberListEvent.Invoke();
                                    break;
                            }
                        }

                    }
                    else if (m_trnfSkyDungeon != null && m_trnfSkyDungeon.gameObject.activeSelf)
                    {
                        if (SkyDungeonListEvent != null && m_SkyDungeon.isOpen == true)
                            SkyDungeonListEvent.Invoke(m_SkyDungeon.DungeonId);
                    }
                }
            }

            // The wait runs on every pass, whether or not an event was raised.
            yield return new WaitForSeconds(3f);
        }

    }

    

    
}
