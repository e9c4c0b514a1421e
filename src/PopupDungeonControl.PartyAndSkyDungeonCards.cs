/*
 * Builds and drives the dungeon popup's cards, party rows and member panels for the three fixed
 * party dungeons and the per-continent sky dungeons. Each card builder instantiates the shared
 * "PartyDungeon0" prefab, fills its texts and sprites from Config.instance, parents it under a
 * ToggleGroup and routes its toggle to OnValueChanged or OnValueChangedSkyDungeon. Those handlers
 * check the main quest requirement and then record either _selectDungeon or m_SkyDungeon before
 * requesting a party list. Party rows call OnClickPartyList, which checks entry count or FP, party
 * size, battle power and mount tier before requesting entry. Whether m_SkyDungeon is null decides
 * between the party dungeon path and the sky dungeon path in the click, create and leave handlers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class PopupDungeonControl : MonoBehaviour
{
    //--------------------------
    //  창을 생성하는 부분
    //--------------------------
    /// <summary>
    /// 던전 이용권 생성
    /// </summary>
    /// <param name="dungeonType">던전 타입</param>
    private void CreatePartyDungeonCard(DungeonType dungeonType)
    {
        // 던전 이용권 생성
        var prefab = Config.instance.LoadBundleAsset<GameObject>("gui_popupdungeon", "PartyDungeon0");
        // Instantiate gives an unparented clone; it is parented and its local transform is reset
        // further down.
        var obj = Object.Instantiate(prefab).GetComponent<RectTransform>();

        // 리워드 리스트
        List<int> rewardList = new List<int>();

        // 던전 타입에 따른 설정을 변경한다.
        int nSpriteIndex = 0;
        // These defaults survive for any enum value the switch does not handle, so such a card
        // still gets built, with sprite "img_partydg_00", a null title and zero counts.
        int nMaxEnterCount = 0;
        int nCurPlayCount = 0;
        int nMainQuestCount = 0;
        int nRequiredMountTier = 0;
        string sTitle = null;

        // The three cases read config objects of the same shape. The sprite indexes 1 to 3 become
        // "img_partydg_01" to "img_partydg_03" through the "00" format.
        switch (dungeonType)
        {
            case DungeonType.CursedDock:
                var cursedDock = Config.instance.CursedDock;
                nSpriteIndex = 1;
                sTitle = Config.instance.Dic["A07_NAME_035"];
                nMaxEnterCount = cursedDock.EnterCount;
                nCurPlayCount = cursedDock.PlayCount;
                nMainQuestCount = cursedDock.RequiredMainQuestId;
                nRequiredMountTier = cursedDock.RequiredMountTier;

				// The reward list keeps its source order, and that order decides which slot Item0,
				// Item1 and so on shows each reward.
				cursedDock.CursedDockAvailableRewardList.ForEach(reward =>
				{
					rewardList.Add(reward.ItemId);
				});
				
                break;
            case DungeonType.FallenCity:
                var fallenCity = Config.instance.FallenCity;
                nSpriteIndex = 2;
                sTitle = Config.instance.Dic["A07_NAME_038"];
                nMaxEnterCount = fallenCity.EnterCount;
                nCurPlayCount = fallenCity.PlayCount;
                nMainQuestCount = fallenCity.RequiredMainQuestId;
                nRequiredMountTier = fallenCity.RequiredMountTier;

				fallenCity.FallenCityAvailableRewardList.ForEach(reward =>
				{
			 	   	rewardList.Add(reward.ItemId);
				});

                break;
            case DungeonType.SecretChamber:
                var secretChamber = Config.instance.SecretChamber;
                nSpriteIndex = 3;
                sTitle = Config.instance.Dic["A07_NAME_039"];
                nMaxEnterCount = secretChamber.EnterCount;
                nCurPlayCount = secretChamber.PlayCount;
                nMainQuestCount = secretChamber.RequiredMainQuestId;
                nRequiredMountTier = secretChamber.RequiredMountTier;

				secretChamber.SecretChamberAvailableRewardList.ForEach(reward =>
				{
					rewardList.Add(reward.ItemId);
				});

                break;
            default:
                break;
        }

        // 던전 이용권을 부모 transform의 자식으로 변경한다.
        obj.SetParent(m_ParentPartyDungeon);
        // 던전 이용권의 썸네일
        obj.Find("ImageBg/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_popupdungeon", "img_partydg_" + nSpriteIndex.ToString("00"));
        // 던전 이용권의 타이틀
        obj.Find("ImageBg/ImageTitle/Text").GetComponent<Text>().text = sTitle;
        // 입장해야 하는 메인 퀘스트
        obj.Find("ImageBg/Image/TextList/Text0/Text0").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_123"];
        obj.Find("ImageBg/Image/TextList/Text0/Text1").GetComponent<Text>().text = nMainQuestCount.ToString();
        // 입장 가능한 회수
        obj.Find("ImageBg/Image/TextList/Text1/Text0").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_078"];
        // The count turns red once the current play count reaches the maximum. For example, 3 of 3
        // shows red and 2 of 3 shows white. A07_TXT_080 receives the current count as {0} and the
        // maximum as {1}.
        obj.Find("ImageBg/Image/TextList/Text1/Text1").GetComponent<Text>().text = (nCurPlayCount >= nMaxEnterCount ? "<color=#FF0000FF>" : "<color=#FFFFFFFF>") + string.Format(Config.instance.Dic["A07_TXT_080"], nCurPlayCount, nMaxEnterCount) + "</color>";
        // 드레곤 등급
        obj.Find("ImageBg/Image/TextList/Text2/Text0").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_131"];
        // Red marks a character whose mount tier is strictly below the requirement. Tier 2 against
        // a requirement of 3 is red; tier 3 against 3 is white.
        obj.Find("ImageBg/Image/TextList/Text2/Text1").GetComponent<Text>().text = (Config.instance.SelectedPlayCharacter.MountTierId < nRequiredMountTier ? "<color=#FF0000FF>" : "<color=#FFFFFFFF>") + nRequiredMountTier.ToString() + "</color>";
        // 비활성화 텍스트
        obj.Find("ImageDim/Text").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_081"];
        // toggle grouup을 설정한다
        obj.GetComponent<Toggle>().group = obj.GetComponentInParent<ToggleGroup>();
        // 좌표, 각도, 크기 초기화
        obj.anchoredPosition3D = Vector3.zero;
        // The resets come after SetParent because the one-argument SetParent keeps the world
        // position, which leaves adjusted local position, rotation and scale under the new parent.
        obj.localRotation = Quaternion.identity;
        obj.localScale = Vector3.one;
        // 이름을 해당 던전 타입으로 변경한다.
        obj.name = dungeonType.ToString();

        // Reward slots are looked up by index, so the prefab needs an Item slot for every reward.
        // Transform.Find returns null for a missing slot, and the chained GetComponent would then
        // throw.
        for (int i = 0; i < rewardList.Count; i++)
        {
            obj.Find("ImageBg/List/Item" + i + "/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + rewardList[i]);
            obj.Find("ImageBg/List/Item" + i + "/Image").gameObject.SetActive(true);
        }

        // 메인 퀘스트 카운트가 낮으면
        obj.Find("ImageDim").gameObject.SetActive(Config.instance.SelectedPlayCharacter.MainQuestId < nMainQuestCount);
        // OnValueChanged Event 추가
        obj.GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool isOn)
        {
            // The lambda captures this call's dungeonType, so each card reports its own type when
            // toggled.
            OnValueChanged(dungeonType, isOn);
        });
    }

    /// <summary>
    /// 던전 이용권 생성
    /// </summary>
    private void CreatePartyDungeonCard()
    {
        // Enum.GetValues returns values in order of their underlying value. That order becomes the
        // sibling order of the cards, which the fallback loop in OnValueChanged scans.
        foreach(DungeonType type in System.Enum.GetValues(typeof(DungeonType)))
        {
            CreatePartyDungeonCard(type);
        }
    }

    /// <summary>
    /// 차원의 틈 던전 생성
    /// </summary>
    private void CreateSkyDungeonCard(SkyDungeon dungeon)
    {
        // 던전 이용권 생성
        var prefab = Config.instance.LoadBundleAsset<GameObject>("gui_popupdungeon", "PartyDungeon0");
        // This uses the same prefab as the party cards, so the child paths match, but the rows are
        // reused differently: Text1 shows the mount tier and Text2 the FP cost instead of the
        // entry count.
        var obj = Object.Instantiate(prefab).GetComponent<RectTransform>();

        // 리워드 리스트
        List<int> rewardList = new List<int>();

		// The item ids are copied in list order into slots Item0 onward.
		dungeon.SkyDungeonAvailableRewardList.ForEach(reward =>
		{
			rewardList.Add(reward.ItemId);
		});

        // 던전 이용권을 부모 transform의 자식으로 변경한다.
        obj.SetParent(m_ParentSkyDungeon);
        // 던전 이용권의 썸네일
        obj.Find("ImageBg/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_popupdungeon", "skydungeon_" + dungeon.DungeonId.ToString("000"));
        // 던전 이용권의 타이틀
        obj.Find("ImageBg/ImageTitle/Text").GetComponent<Text>().text = dungeon.Name;
        // 입장해야 하는 메인 퀘스트
        obj.Find("ImageBg/Image/TextList/Text0/Text0").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_123"];
        // The raw required main quest id is shown as the requirement value.
        obj.Find("ImageBg/Image/TextList/Text0/Text1").GetComponent<Text>().text = dungeon.RequiredMainQuestId.ToString();
        // 드레곤 등급
        obj.Find("ImageBg/Image/TextList/Text1/Text0").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_131"];
        // The mount tier turns red only when the character's tier is strictly below
        // RequiredMountTier.
        obj.Find("ImageBg/Image/TextList/Text1/Text1").GetComponent<Text>().text = (Config.instance.SelectedPlayCharacter.MountTierId < dungeon.RequiredMountTier ? "<color=#FF0000FF>" : "<color=#FFFFFFFF>") + dungeon.RequiredMountTier.ToString() + "</color>";

        // 소모 FP
        obj.Find("ImageBg/Image/TextList/Text2/Text0").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_148"];
        // The FP cost turns red when the character's current FP is below RequiredConsumeFp. Equal
        // FP shows white, matching the >= check in OnClickPartyList.
        obj.Find("ImageBg/Image/TextList/Text2/Text1").GetComponent<Text>().text = (Config.instance.SelectedPlayCharacter.Fp < dungeon.RequiredConsumeFp ? "<color=#FF0000FF>" : "<color=#FFFFFFFF>") + dungeon.RequiredConsumeFp.ToString() + "</color>";

        // 비활성화 텍스트
        obj.Find("ImageDim/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A10_TXT_115"], dungeon.RequiredMainQuestId);
        // toggle grouup을 설정한다
        obj.GetComponent<Toggle>().group = obj.GetComponentInParent<ToggleGroup>();
        // 좌표, 각도, 크기 초기화
        obj.anchoredPosition3D = Vector3.zero;
        obj.localRotation = Quaternion.identity;
        obj.localScale = Vector3.one;
        // 이름을 해당 던전 이름으로 변경한다.
        obj.name = dungeon.Name.ToString();

        for (int i = 0; i < rewardList.Count; i++)
        {
            obj.Find("ImageBg/List/Item" + i + "/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + rewardList[i]);
            obj.Find("ImageBg/List/Item" + i + "/Image").gameObject.SetActive(true);
        }

        // 던전이 열려있지 않으면
        obj.Find("ImageDim").gameObject.SetActive(!dungeon.isOpen);
        // The check mark and the dim overlay are set from the same isOn flag with opposite values,
        // so exactly one of them is visible.
        obj.Find("CheckMark").gameObject.SetActive(dungeon.isOpen);
        // OnValueChanged Event 추가
        obj.GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool isOn)
        {
            // Each card's listener passes the SkyDungeon instance it was built from.
            OnValueChangedSkyDungeon(dungeon, isOn);
        });
    }

    /// <summary>
    /// 차원의 틈 던전 생성
    /// </summary>
    private void CreateSkyDungeonCard()
    {
        // At most one card is built per continent, in ContinentList order. Continents with no
        // matching sky dungeon are skipped, which shifts the child indexes of the later cards.
        for (int i = 0; i < Config.instance.ContinentList.Count; ++i)
        {
            // List.Find returns the first sky dungeon whose ContinentId matches, or null. The
            // lambda reads i while Find is running, so it sees the current continent.
            var skyDungeon = Config.instance.SkyDungeonList.Find(a => { return a.ContinentId == Config.instance.ContinentList[i].ContinentId; });
            if (skyDungeon == null)
                continue;

            CreateSkyDungeonCard(skyDungeon);
        }
    }

    /// <summary>
    /// 파티 생성
    /// </summary>
    /// <param name="party">파티 정보</param>
    private void CreatePartyList(DungeonParty party)
    {
        // 던전 이용권 생성
        var prefab = Config.instance.LoadBundleAsset<GameObject>("gui_popupdungeon", "Party0");
        // The row shows the master name, the battle power requirement and the member count. A
        // requirement of 0 leaves the power line blank; any other value is formatted with "n0", so
        // 12000 appears as 12,000 in cultures that group digits with commas.
        var obj = Object.Instantiate(prefab).GetComponent<RectTransform>();

        // 파티 입장 버튼에 OnClick Event 추가
        obj.Find("Button").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            // Clicking the row's button hands this row's party object to OnClickPartyList.
            OnClickPartyList(party);
        });

        // 부모 트랜스폼을 변경한다.
        obj.SetParent(m_ParentPartyList);
        // 버튼
        obj.Find("Button/Text").GetComponent<Text>().text = Config.instance.Dic["A07_BTN_077"];
        // 파티장
        obj.Find("TextList/Text0").GetComponent<Text>().text = string.Format(Config.instance.Dic["A07_TXT_104"], party.MasterName); // 파티장: {0}
        // 파티 전투력
        obj.Find("TextList/Text1").GetComponent<Text>().text = party.RequiredBattlePower == 0 ? string.Empty : string.Format(Config.instance.Dic["A07_TXT_087"], party.RequiredBattlePower.ToString("n0")); // 파티 전투력 {0} 이상
        // 현재 인원
        obj.Find("TextList/Text2").GetComponent<Text>().text = string.Format(Config.instance.Dic["A07_TXT_105"], party.MemberCount, party.MemberMaxCount); // 인원: {0} / {1}
        // 좌표, 각도, 크기 초기화
        obj.anchoredPosition3D = new Vector3(0, 0, 0);
        // As with the cards, scale and rotation are reset after SetParent so the row keeps its
        // prefab size and alignment under the list parent.
        obj.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        obj.localEulerAngles = new Vector3(0, 0, 0);
        // 오브젝트 이름을 변경한다.
        obj.name = "Party" + party.InstanceId;
    }

    /// <summary>
    /// Rebuilds the member panel for the party the character is in, within the dungeon chosen in
    /// _selectDungeon. The party is located by InDungeonInfo.PartyInstanceId, so that id must
    /// already be set, as OnClickPartyList does before entry.
    /// </summary>
    private void CreatePartyMemberList()
    {
        DungeonParty party = null;

        // Destroy is deferred to the end of the frame, so childCount does not shrink inside this
        // loop and every index stays valid. The old cards remain beside the new ones until the
        // frame ends.
        for (int i = 0; i < m_ParentMemberList.childCount; i++)
        {
            Destroy(m_ParentMemberList.GetChild(i).gameObject);
        }

        // An unhandled dungeon type returns before any UI has changed, but the member cards
        // destroyed above are already gone.
        switch (_selectDungeon)
        {
            case DungeonType.CursedDock:
                // Find yields null if no party carries the id. The code below dereferences party
                // without a check, so the id has to be present in this list.
                party = Config.instance.CursedDock.CursedDockDungeonParty.Find(match => { return match.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId; });
                break;
            case DungeonType.FallenCity:
                party = Config.instance.FallenCity.DungeonPartyList.Find(match => { return match.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId; });
                break;
            case DungeonType.SecretChamber:
                party = Config.instance.SecretChamber.DungeonPartyList.Find(match => { return match.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId; });
                break;
            default:
                return;
        }

        // The first scroll view and scrollbar are hidden and the second pair is shown, so the
        // member view takes over the panel.
        m_trnfPartyDungeon.Find("Party/ImageBg/Scroll View0").gameObject.SetActive(false);
        m_trnfPartyDungeon.Find("Party/ImageBg/Scroll View1").gameObject.SetActive(true);

        m_trnfPartyDungeon.Find("Party/ImageBg/Scrollbar0").gameObject.SetActive(false);
        m_trnfPartyDungeon.Find("Party/ImageBg/Scrollbar1").gameObject.SetActive(true);

        // Only the first member is built with the flag set to true, and the owner check below also
        // treats that member as the one who controls the party.
        for (int i = 0; i < party.MemberList.Count; i++)
        {
            instantiateUserCard(party.MemberList[i], i == 0);
        }

        // The popup's old buttons are cleared before new ones are added, so buttons do not pile up
        // across rebuilds.
        for (int i = 0; i < m_trnfPartyDungeon.Find("Party/Popup/Buttons").childCount; i++)
        {
            Destroy(m_trnfPartyDungeon.Find("Party/Popup/Buttons").GetChild(i).gameObject);
        }

        // The owner branch runs when the first member's accountHeroId equals the selected
        // character's account id.
        if (party.MemberList[0].accountHeroId == Config.instance.SelectedPlayCharacter.CharacterAccountId)
        {
            InstantiateButton(BUTTONTYPE.INQUIRY);
            InstantiateButton(BUTTONTYPE.BANISH);
            InstantiateButton(BUTTONTYPE.APPOINT_MASTER);

            // Button0
            m_trnfPartyDungeon.Find("Party/Buttons/Button0/Text").GetComponent<Text>().text = Config.instance.Dic["A07_BTN_081"];
            // The listeners are cleared before adding a new one so repeated rebuilds do not stack
            // handlers on Button0. RemoveAllListeners removes only the listeners added from code.
            m_trnfPartyDungeon.Find("Party/Buttons/Button0").GetComponent<Button>().onClick.RemoveAllListeners();
            m_trnfPartyDungeon.Find("Party/Buttons/Button0").GetComponent<Button>().onClick.AddListener(delegate ()
            {
                StartPartyDungeon();
            });

            // The advertise button is switched on only while m_GameUI.ButtonTimer is null;
            // otherwise its state is left as it was.
            if (m_GameUI.ButtonTimer == null)
            {
                SetPartyDungeonAdvertiseButtonActivation(true);
            }
        }
        else
        {
            // Other members get only the inquiry button.
            InstantiateButton(BUTTONTYPE.INQUIRY);

            // Button0
            m_trnfPartyDungeon.Find("Party/Buttons/Button0/Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.partyDungeonReady ? Config.instance.Dic["A07_BTN_079"] : Config.instance.Dic["A07_BTN_078"];
            // The label is set from partyDungeonReady, showing A07_BTN_079 when ready and
            // A07_BTN_078 otherwise, and Button0 is rebound to toggle readiness.
            m_trnfPartyDungeon.Find("Party/Buttons/Button0").GetComponent<Button>().onClick.RemoveAllListeners();
            m_trnfPartyDungeon.Find("Party/Buttons/Button0").GetComponent<Button>().onClick.AddListener(delegate ()
            {
                PartyDungeonMemberChangeReadyEvent();
            });

            // For a member other than the first, the advertise button is always switched off.
            SetPartyDungeonAdvertiseButtonActivation(false);
        }
    }

    /// <summary>
    /// Works like CreatePartyMemberList but on the sky panel. It looks the party up in
    /// m_SkyDungeon.DungeonPartyList, so m_SkyDungeon must be set. It shares m_ParentMemberList and
    /// the StartPartyDungeon and ready handlers with the party dungeon path.
    /// </summary>
    private void CreateSkyPartyMemberList()
    {
        DungeonParty party = null;

        for (int i = 0; i < m_ParentMemberList.childCount; i++)
        {
            Destroy(m_ParentMemberList.GetChild(i).gameObject);
        }

        // As above, Find returns null for an unknown PartyInstanceId, and party is used below
        // without a check.
        party = m_SkyDungeon.DungeonPartyList.Find(match => { return match.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId; });

        m_trnfSkyDungeon.Find("Party/ImageBg/Scroll View0").gameObject.SetActive(false);
        m_trnfSkyDungeon.Find("Party/ImageBg/Scroll View1").gameObject.SetActive(true);

        m_trnfSkyDungeon.Find("Party/ImageBg/Scrollbar0").gameObject.SetActive(false);
        m_trnfSkyDungeon.Find("Party/ImageBg/Scrollbar1").gameObject.SetActive(true);

        for (int i = 0; i < party.MemberList.Count; i++)
        {
            instantiateUserCard(party.MemberList[i], i == 0);
        }

        for (int i = 0; i < m_trnfSkyDungeon.Find("Party/Popup/Buttons").childCount; i++)
        {
            Destroy(m_trnfSkyDungeon.Find("Party/Popup/Buttons").GetChild(i).gameObject);
        }

        if (party.MemberList[0].accountHeroId == Config.instance.SelectedPlayCharacter.CharacterAccountId)
        {
            InstantiateButton(BUTTONTYPE.INQUIRY);
            InstantiateButton(BUTTONTYPE.BANISH);
            InstantiateButton(BUTTONTYPE.APPOINT_MASTER);

            // Button0
            m_trnfSkyDungeon.Find("Party/Buttons/Button0/Text").GetComponent<Text>().text = Config.instance.Dic["A07_BTN_081"];
            m_trnfSkyDungeon.Find("Party/Buttons/Button0").GetComponent<Button>().onClick.RemoveAllListeners();
            m_trnfSkyDungeon.Find("Party/Buttons/Button0").GetComponent<Button>().onClick.AddListener(delegate ()
            {
                StartPartyDungeon();
            });

            if (m_GameUI.ButtonTimer == null)
            {
                SetPartyDungeonAdvertiseButtonActivation(true);
            }
        }
        else
        {
            InstantiateButton(BUTTONTYPE.INQUIRY);

            // Button0
            m_trnfSkyDungeon.Find("Party/Buttons/Button0/Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.partyDungeonReady ? Config.instance.Dic["A07_BTN_079"] : Config.instance.Dic["A07_BTN_078"];
            m_trnfSkyDungeon.Find("Party/Buttons/Button0").GetComponent<Button>().onClick.RemoveAllListeners();
            m_trnfSkyDungeon.Find("Party/Buttons/Button0").GetComponent<Button>().onClick.AddListener(delegate ()
            {
                PartyDungeonMemberChangeReadyEvent();
            });

            SetPartyDungeonAdvertiseButtonActivation(false);
        }
    }

    /// <summary>
    /// 파티 리스트 클릭 이벤트
    /// </summary>
    private void OnClickPartyList(DungeonParty party)
    {
        // A null m_SkyDungeon means a party dungeon card is the active selection.
        // OnValueChangedSkyDungeon sets the field when a sky dungeon is chosen.
        if (m_SkyDungeon == null)
        {
            // The enter call is picked per dungeon type. An unhandled type returns silently, with
            // no toast.
            EnterDelegate enterEvent = null;
            int nMaxEnterCount = 0;
            int nCurPlayCount = 0;
            int nCheckRequiredMountTier = 0;

            switch (_selectDungeon)
            {
                case DungeonType.CursedDock:
                    enterEvent = CursedDockEnterEvent;
                    nMaxEnterCount = Config.instance.CursedDock.EnterCount;
                    nCurPlayCount = Config.instance.CursedDock.PlayCount;
                    nCheckRequiredMountTier = Config.instance.CursedDock.RequiredMountTier;
                    break;
                case DungeonType.FallenCity:
                    enterEvent = FallenCityEnterEvent;
                    nMaxEnterCount = Config.instance.FallenCity.EnterCount;
                    nCurPlayCount = Config.instance.FallenCity.PlayCount;
                    nCheckRequiredMountTier = Config.instance.FallenCity.RequiredMountTier;
                    break;
                case DungeonType.SecretChamber:
                    enterEvent = SecretChamberEnterEvent;
                    nMaxEnterCount = Config.instance.SecretChamber.EnterCount;
                    nCurPlayCount = Config.instance.SecretChamber.PlayCount;
                    nCheckRequiredMountTier = Config.instance.SecretChamber.RequiredMountTier;
                    break;
                default:
                    return;
            }

            // The checks run in a fixed order: entry count, party size, battle power, then mount
            // tier. With PlayCount 3 and EnterCount 3, only the entry count toast appears,
            // whatever the party looks like.
            if (nCurPlayCount < nMaxEnterCount)
            {
                // A party with 5 or more members is treated as full. This check uses the literal 5
                // rather than the MemberMaxCount shown on the row.
                if (party.MemberCount < 5)
                {
                    // Entry is refused only when the required power is strictly greater; a
                    // character with exactly the required power passes.
                    if (party.RequiredBattlePower > Config.instance.SelectedPlayCharacter.BattlePower)
                    {
                        m_GameUI.DisplayToastMessage(Config.instance.Dic["A07_TXT_109"], 0, ToastPosition.Center); // 전투력이 낮아 입장이 불가능 합니다.
                    }
                    else if (Config.instance.SelectedPlayCharacter.MountTierId < nCheckRequiredMountTier)
                    {
                        m_GameUI.DisplayToastMessage(Config.instance.Dic["A07_TXT_161"], 0, ToastPosition.Center); // 진화 레벨이 낮아 입장이 불가능 합니다.
                    }
                    else
                    {
                        // The party list refresh coroutine is stopped before entry, and the field
                        // is cleared so later code sees no refresh running.
                        if (m_RefreshPartyList != null)
                        {
                            StopCoroutine(m_RefreshPartyList);
                            m_RefreshPartyList = null;
                        }

                        // The party id is stored before the enter request because
                        // CreatePartyMemberList later finds the party by this id.
                        Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId = party.InstanceId;
                        enterEvent(party.InstanceId);
                    }
                }
                else
                {
                    m_GameUI.DisplayToastMessage(Config.instance.Dic["A07_TXT_086"], 0, ToastPosition.Center); // 만원인 파티 입니다.
                }
            }
            else
            {
                m_GameUI.DisplayToastMessage(Config.instance.Dic["A07_TXT_127"], 0, ToastPosition.Center); // 입장 가능한 회수가 남아있지 않습니다.
            }
        }
        else
        {
            // The sky path checks FP in place of the entry count. FP equal to RequiredConsumeFp
            // passes, so 30 FP against a cost of 30 may enter.
            if (Config.instance.SelectedPlayCharacter.Fp >= m_SkyDungeon.RequiredConsumeFp)
            {
                if (party.MemberCount < 5)
                {
                    if (party.RequiredBattlePower > Config.instance.SelectedPlayCharacter.BattlePower)
                    {
                        // The sky path uses its own message keys for low power and a full party,
                        // but shares A07_TXT_161 for low mount tier.
                        m_GameUI.DisplayToastMessage(Config.instance.Dic["A07_TXT_143"], 0, ToastPosition.Center); // 전투력이 낮아 입장이 불가능 합니다.
                    }
                    else if (Config.instance.SelectedPlayCharacter.MountTierId < m_SkyDungeon.RequiredMountTier)
                    {
                        m_GameUI.DisplayToastMessage(Config.instance.Dic["A07_TXT_161"], 0, ToastPosition.Center); // 진화 레벨이 낮아 입장이 불가능 합니다.
                    }
                    else
                    {
                        if (m_RefreshPartyList != null)
                        {
                            StopCoroutine(m_RefreshPartyList);
                            m_RefreshPartyList = null;
                        }

                        Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId = party.InstanceId;
                        // Sky entry also sends the selected dungeon's id along with the party id.
                        SkyDungeonEnterEvent(party.InstanceId, m_SkyDungeon.DungeonId);
                    }
                }
                else
                {
                    m_GameUI.DisplayToastMessage(Config.instance.Dic["A07_TXT_145"], 0, ToastPosition.Center); // 만원인 파티 입니다.
                }
            }
            else
            {
                m_GameUI.DisplayToastMessage(Config.instance.Dic["A07_TXT_144"], 0, ToastPosition.Center); // FP가 부족하여 입장이 불가능 합니다.
            }
        }
    }

    /// <summary>
    /// 파티 생성 요청
    /// </summary>
    private void OnClickCreateParty()
    {
        // _isCreate is cleared before the create request is sent.
        _isCreate = false;

        if (m_SkyDungeon == null)
        {
            switch (_selectDungeon)
            {
                case DungeonType.CursedDock:
                    // When the battle power option is on, the typed text is parsed with
                    // Int32.Parse, which throws on non-numeric or out-of-range text; "1500"
                    // becomes 1500. When the option is off, 0 is sent, which the party rows show
                    // as no requirement.
                    CursedDockCreateEvent(m_bGetAutoStart, m_bGetBattlePower ? System.Int32.Parse(m_sInputBattlePower) : 0);
                    break;
                case DungeonType.FallenCity:
                    FallenCityCreateEvent(m_bGetAutoStart, m_bGetBattlePower ? System.Int32.Parse(m_sInputBattlePower) : 0);
                    break;
                case DungeonType.SecretChamber:
                    SecretChamberCreateEvent(m_bGetAutoStart, m_bGetBattlePower ? System.Int32.Parse(m_sInputBattlePower) : 0);
                    break;

                default:
                    return;
            }
        }
        else
        {
            // The sky create request carries the same auto start flag and power value, plus the
            // dungeon id.
            SkyDungeonCreateEvent(m_bGetAutoStart, m_bGetBattlePower ? System.Int32.Parse(m_sInputBattlePower) : 0, m_SkyDungeon.DungeonId);
        }
    }

    /// <summary>
    /// 파티 나가기 요청
    /// </summary>
    private void OnClickLeaveParty()
    {
        // This picks the exit request the same way OnClickCreateParty picks its create request.
        if (m_SkyDungeon == null)
        {
            switch (_selectDungeon)
            {
                case DungeonType.CursedDock:
                    CursedDockExitEvent();
                    break;
                case DungeonType.FallenCity:
                    FallenCityExitEvent();
                    break;
                case DungeonType.SecretChamber:
                    SecretChamberExitEvent();
                    break;

                default:
                    return;
            }
        }
        else
        {
            SkyDungeonExitEvent();
        }
    }

    /// <summary>
    /// 던전 타입을 선택한다.
    /// </summary>
    public void SelectPartDungeon(int nDungeonType)
    {
        // Values 1 to 3 select the three party dungeons by card name, and any other value is
        // ignored. Setting isOn raises the toggle's onValueChanged, so OnValueChanged runs just as
        // it would on a tap.
        switch (nDungeonType)
        {
            case 1:    // CursedDock
                m_ParentPartyDungeon.Find("CursedDock").GetComponent<Toggle>().isOn = true;
                break;
            case 2:     // FallenCity
                m_ParentPartyDungeon.Find("FallenCity").GetComponent<Toggle>().isOn = true;
                break;
            case 3:     // SecretChamber
                m_ParentPartyDungeon.Find("SecretChamber").GetComponent<Toggle>().isOn = true;
                break;
            default:
                break;
        }
    }

    //--------------------------
    //  이벤트 처리하는 부분
    //--------------------------
    /// <summary>
    /// 토글 변경
    /// </summary>
    private void OnValueChanged(DungeonType dungeonType, bool isOn)
    {
        // An unhandled type keeps a requirement of 0, so the quest check below passes for it.
        int nCheckMainQuestCount = 0;

        // 메인 퀘스트 조건을 가져온다.
        switch (dungeonType)
        {
            case DungeonType.CursedDock:
                nCheckMainQuestCount = Config.instance.CursedDock.RequiredMainQuestId;
                break;
            case DungeonType.FallenCity:
                nCheckMainQuestCount = Config.instance.FallenCity.RequiredMainQuestId;
                break;
            case DungeonType.SecretChamber:
                nCheckMainQuestCount = Config.instance.SecretChamber.RequiredMainQuestId;
                break;
        }

        // The requirement is read before this check, but a toggle turning off does nothing
        // further.
        if (!isOn)
        {
            return;
        }
        
        // When a locked card is turned on, the loop switches on the first card in sibling order
        // whose requirement is strictly below the character's MainQuestId. That re-enters this
        // handler for that card. With MainQuestId 50, a card requiring 40 qualifies and a card
        // requiring 50 does not. If no card qualifies, no toggle is changed.
        if (Config.instance.SelectedPlayCharacter.MainQuestId < nCheckMainQuestCount)
        {
            for(int i = 0; i < m_ParentPartyDungeon.childCount; i++)
            {
                if(m_ParentPartyDungeon.GetChild(i).name == "CursedDock" && Config.instance.SelectedPlayCharacter.MainQuestId > Config.instance.CursedDock.RequiredMainQuestId)
                {
                    m_ParentPartyDungeon.GetChild(i).GetComponent<Toggle>().isOn = true;
                    break;
                }
                else if (m_ParentPartyDungeon.GetChild(i).name == "FallenCity" && Config.instance.SelectedPlayCharacter.MainQuestId > Config.instance.FallenCity.RequiredMainQuestId)
                {
                    m_ParentPartyDungeon.GetChild(i).GetComponent<Toggle>().isOn = true;
                    break;
                }
                else if(m_ParentPartyDungeon.GetChild(i).name == "SecretChamber" && Config.instance.SelectedPlayCharacter.MainQuestId > Config.instance.SecretChamber.RequiredMainQuestId)
                {
                    m_ParentPartyDungeon.GetChild(i).GetComponent<Toggle>().isOn = true;
                    break;
                }
            }
        }
        else
        {
            // A character already in a party gets the exit popup instead, and _selectDungeon is
            // left unchanged.
            if (Config.instance.SelectedPlayCharacter.IsDungeonParty)
            {
                OpenExitPopup(ExitType.DUNGEON);
                return;
            }

            _selectDungeon = dungeonType;

            switch (_selectDungeon)
            {
                case DungeonType.CursedDock:
                    CursedDockListEvent();
                    break;
                case DungeonType.FallenCity:
                    FallenCityListEvent();
                    break;
                case DungeonType.SecretChamber:
                    // SecretChamberFloor is reset to -1 before the list request for that dungeon.
                    Config.instance.SelectedPlayCharacter.SecretChamberFloor = -1;
                    SecretChamberListEvent();
                    break;

                default:
                    return;
            }
        }
    }

    /// <summary>
    /// 토글 변경
    /// </summary>
    private void OnValueChangedSkyDungeon(SkyDungeon dungeon, bool isOn)
    {
        // Turning a card off is ignored; only the card being turned on is handled.
        if (!isOn)
        {
            return;
        }

        // A locked sky card sends the selection to child DungeonId - 1 of the current sky dungeon,
        // or to child 1 when none is set. For example, a current DungeonId of 3 selects child 2.
        // This depends on the child order lining up with the dungeon ids, and switching that
        // toggle on re-enters this handler.
        if (Config.instance.SelectedPlayCharacter.MainQuestId < dungeon.RequiredMainQuestId)
        {
            m_ParentSkyDungeon.GetChild(m_SkyDungeon == null ? 1 : m_SkyDungeon.DungeonId - 1).GetComponent<Toggle>().isOn = true;
        }
        else
        {
            // As with party dungeons, a character already in a party gets the exit popup, and
            // m_SkyDungeon keeps its previous value.
            if (Config.instance.SelectedPlayCharacter.IsDungeonParty)
            {
                OpenExitPopup(ExitType.SKYDUNGEON);
                return;
            }

            // m_SkyDungeon is set only after the checks pass. From then on, the click, create and
            // leave handlers take the sky dungeon path.
            m_SkyDungeon = dungeon;
            SkyDungeonListEvent(m_SkyDungeon.DungeonId);
        }
    }
}
