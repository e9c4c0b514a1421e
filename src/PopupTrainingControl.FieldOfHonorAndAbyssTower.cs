/*
 * Drives the Field of Honor and Abyss Tower pages of the training popup. Each Send method only
 * raises an event, and the matching public Update method is called later with packet data. Rankers
 * from those packets become structs, 3D models under m_trnfCharacterBox and entries in
 * m_nRankerAccountHeroIdDic, keyed 1 and up for top rankers and 4 and up for matching rankers;
 * SendFieldOfHonorChallenge then reads that dictionary by the selected index. The camera and the
 * UI content slide together between the two ranker groups. The tower part fills a scroll list of
 * 20 floor entries named "FloorN", which SetChallengeFloor and SelectFloor find by that name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using ClientCommon.PacketData;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public partial class PopupTrainingControl : MonoBehaviour {
    #region Ranking
    /// <summary>
    /// Plain copy of one battle record packet, built per element in
    /// UpdateFieldOfHonorBattleRecordList and handed to CreateBattleRecord.
    /// </summary>
    private struct FieldOfHonorBattleRecord {
        public int             ChallengerId;
        public string          ChallengerName;
        public int             ChallengerRanking;
        public bool            IsChallengerVictory;
        public int             TargetId;
        public string          TargetName;
        public int             TargetRanking;

        public FieldOfHonorBattleRecord(PDFieldOfHonorBattleRecord pdFieldOfHonorBattleRecord) {
            ChallengerId        = pdFieldOfHonorBattleRecord.challengerId;
            ChallengerName      = pdFieldOfHonorBattleRecord.challengerName;
            ChallengerRanking   = pdFieldOfHonorBattleRecord.challengerRanking;
            IsChallengerVictory = pdFieldOfHonorBattleRecord.isChallengerVictory;
            TargetId            = pdFieldOfHonorBattleRecord.targetId;
            TargetName          = pdFieldOfHonorBattleRecord.targetName;
            TargetRanking       = pdFieldOfHonorBattleRecord.targetRanking;
        }
    }

    /// <summary>
    /// One gear piece given by slot, gear id and enchant level; ChangeWeapon filters on the slot,
    /// and CreateModel passes all three to SwitchEquipment.ChangeEquipment.
    /// </summary>
    public struct EquippedGear {
        public int EquippedGearSlotId;
        public int GearId;
        public int EnchantLevel;

        public EquippedGear(int equippedGearSlotId, int gearId, int nEnchantLevel) {
            EquippedGearSlotId = equippedGearSlotId;
            GearId             = gearId;
            EnchantLevel       = nEnchantLevel;
        }

        public EquippedGear(PDAccountHeroGear pdAccountHeroGear) {
            EquippedGearSlotId = pdAccountHeroGear.equippedGearSlotId;
            GearId             = pdAccountHeroGear.gearId;
            EnchantLevel       = pdAccountHeroGear.enchantLevel;
        }
    }

    /// <summary>
    /// Ranker data kept per display slot in m_nRankerAccountHeroIdDic; AccountHeroId and Ranking
    /// are what a challenge sends, and the rest feeds CreateModel and AssembleRankerInfo.
    /// </summary>
    private struct FieldOfHonorRanker {
        public int          AccountHeroId;
        public int          BattlePower;
        public int          FaceId;
        public int          HeroId;
        public int          Level;
        public int          Ranking;
        public int          Tradition;
        public string       Name;
        public List<EquippedGear> EquippedGears;

        /// <summary>
        /// Takes its gear from the currently selected play character's EquippedHeroGearList rather
        /// than from a parameter, copying the slot id, gear id and enchant level of each entry in
        /// list order.
        /// </summary>
        public FieldOfHonorRanker(int accountHeroId, int battlePower, int faceId, int heroId, int level, int ranking, int tradition, string name) {
            AccountHeroId = accountHeroId;
            BattlePower   = battlePower;
            FaceId        = faceId;
            HeroId        = heroId;
            Level         = level;
            Ranking       = ranking;
            Tradition     = tradition;
            Name          = name;
            
            EquippedGears = new List<EquippedGear>();
            for (int i = 0; i < Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Count; i++) {
                EquippedGears.Add(
                    new EquippedGear(
                        Config.instance.SelectedPlayCharacter.EquippedHeroGearList[i].SlotId,
                        Config.instance.SelectedPlayCharacter.EquippedHeroGearList[i].HeroGear.GearId,
                        Config.instance.SelectedPlayCharacter.EquippedHeroGearList[i].HeroGear.EnchantLevel)
                );
            }
        }

        public FieldOfHonorRanker(PDFieldOfHonorRanker pdFieldOfHonorRanker) {
            AccountHeroId = pdFieldOfHonorRanker.accountHeroId;
            BattlePower   = pdFieldOfHonorRanker.battlePower;
            FaceId        = pdFieldOfHonorRanker.faceId;
            HeroId        = pdFieldOfHonorRanker.heroId;
            Level         = pdFieldOfHonorRanker.level;
            Ranking       = pdFieldOfHonorRanker.ranking;
            Tradition     = pdFieldOfHonorRanker.tradition;
            Name          = pdFieldOfHonorRanker.name;

            // The packet gear array is copied into a new list with one entry per element, so an
            // empty array gives an empty list.
            EquippedGears = new List<EquippedGear>();
            for (int i = 0; i < pdFieldOfHonorRanker.equippedGears.Length; i++) {
                EquippedGears.Add(new EquippedGear(pdFieldOfHonorRanker.equippedGears[i]));
            }
        }
    }
    #endregion

    /// <summary>
    /// Loads the prefab by zero-padded id, so 3 gives "Characters/Player03". With a costume id
    /// above 0 that is also visible, only the gear ChangeWeapon picks is applied before the
    /// costume. Otherwise the model is reset with Init, its costume is removed and every gear piece
    /// is applied.
    /// </summary>
    private void CreateModel(int nCharacterId, Vector3 position, EquippedGear[] gears, int nCostumeId, bool bCostumeVisible, int nMountTier) {
        Transform trnfHero    = Resources.Load<GameObject>("Characters/Player" + nCharacterId.ToString("D2")).transform;
        Transform trnfNewHero = Instantiate(trnfHero, Vector3.zero, Quaternion.identity) as Transform;
        // SetParent keeps the world transform by default, so local rotation, position and scale
        // are set afterwards to place the model in the box's own space.
        trnfNewHero.transform.SetParent(m_trnfCharacterBox);

        trnfNewHero.localEulerAngles = new Vector3(0f, 180f, 0f);
        trnfNewHero.localPosition    = position;
        trnfNewHero.localScale       = new Vector3(1f, 1f, 1f);
        SwitchEquipment switchEquipment = trnfNewHero.GetComponent<SwitchEquipment>();
        switchEquipment.SetBroom(false, nMountTier);

        if (nCostumeId > 0 && bCostumeVisible) {
            switchEquipment.SetCharacterIdx(nCharacterId);
            ChangeWeapon(switchEquipment, gears);
            switchEquipment.SetCostume(nCostumeId, null);
        } else {
            switchEquipment.Init(nCharacterId);
            switchEquipment.RemoveCostume();

            for (int i = 0; i < gears.Length; i++) {
                trnfNewHero.GetComponent<SwitchEquipment>().ChangeEquipment(gears[i].EquippedGearSlotId, gears[i].GearId, gears[i].EnchantLevel);
            }
        }
    }

    /// <summary>
    /// Clears all ranker models and the slot dictionary, and resets m_bCreateTopRankerModel so the
    /// top ranker list can be requested again. It returns early when the page is absent or the box
    /// has only one child, and then leaves the flag and the dictionary as they are.
    /// </summary>
    private void DestroyModel() {
        if (m_trnfFieldOfHonor == null) {
            return;
        }

        if (m_trnfCharacterBox.childCount == 1) {
            return;
        }

        m_bCreateTopRankerModel = false;
        m_nRankerAccountHeroIdDic.Clear();

        // Unity's Destroy is deferred to the end of the frame, so childCount and the child indices
        // stay fixed while this loop runs; the camera child is skipped so it survives.
        for (int i = 0; i < m_trnfCharacterBox.childCount; i++) {
            if (m_trnfCharacterBox.GetChild(i) == m_trnfCamera) {
                continue;
            }

            Destroy(m_trnfCharacterBox.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Both arrows are hidden for the length of the slide so it can't be started twice; the
    /// coroutine shows only the opposite arrow once it ends.
    /// </summary>
    private void ActivateLeftButton() {
        m_trnfFieldOfHonor.Find("ButtonLeft").gameObject.SetActive(false);
        m_trnfFieldOfHonor.Find("ButtonRight").gameObject.SetActive(false);
        StartCoroutine(IMoveDisplayToLeft());
    }

    private void ActivateRightButton() {
        m_trnfFieldOfHonor.Find("ButtonLeft").gameObject.SetActive(false);
        m_trnfFieldOfHonor.Find("ButtonRight").gameObject.SetActive(false);
        StartCoroutine(IMoveDisplayToRight());
    }
    /// <summary>
    /// Hides and shows the Field of Honor camera object; both methods do nothing while m_trnfCamera
    /// is unset.
    /// </summary>
    public void SleepFieldOfHonor() {
        if (m_trnfCamera == null) {
            return;
        }
        m_trnfCamera.gameObject.SetActive(false);
    }

    public void RevivalFieldOfHonor() {
        if (m_trnfCamera == null) {
            return;
        }
        m_trnfCamera.gameObject.SetActive(true);
    }
    /// <summary>
    /// Over about one second of frame time, the camera moves 8.1 units left while the content moves
    /// 1510 UI units right, so the models and the panels shift together. Each frame lerps from the
    /// current position toward the target with a growing t, which eases out. The final lines snap
    /// to the exact target because the loop can stop short of it. Start positions are read when the
    /// coroutine begins, so each slide moves a fixed offset from wherever the view was.
    /// </summary>
    private IEnumerator IMoveDisplayToLeft() {
        RectTransform trnfContent    = m_trnfFieldOfHonor.Find("Viewport/Content").GetComponent<RectTransform>();
        Vector3       cameraOriginPos = m_trnfCamera.localPosition;
        Vector3       contentOriginPos = trnfContent.anchoredPosition3D;

        for (float t = 0f; t < 1f; t += Time.deltaTime) {
            m_trnfCamera.localPosition             = Vector3.Lerp(m_trnfCamera.localPosition, cameraOriginPos + Vector3.left * 8.1f, t);
            trnfContent.anchoredPosition3D         = Vector3.Lerp(trnfContent.anchoredPosition3D, contentOriginPos + Vector3.right * 1510f, t);

            yield return null;
        }

        m_trnfCamera.localPosition             = cameraOriginPos + Vector3.left * 8.1f;
        trnfContent.anchoredPosition3D         = contentOriginPos + Vector3.right * 1510f;
        m_trnfFieldOfHonor.Find("ButtonRight").gameObject.SetActive(true);
    }

    /// <summary>
    /// Mirror of IMoveDisplayToLeft with both directions reversed; it ends by showing the left
    /// arrow.
    /// </summary>
    private IEnumerator IMoveDisplayToRight() {
        RectTransform trnfContent    = m_trnfFieldOfHonor.Find("Viewport/Content").GetComponent<RectTransform>();
        Vector3       cameraOriginPos = m_trnfCamera.localPosition;
        Vector3       contentOriginPos = trnfContent.anchoredPosition3D;

        for (float t = 0f; t < 1f; t += Time.deltaTime) {
            m_trnfCamera.localPosition             = Vector3.Lerp(m_trnfCamera.localPosition, cameraOriginPos + Vector3.right * 8.1f, t);
            trnfContent.anchoredPosition3D         = Vector3.Lerp(trnfContent.anchoredPosition3D, contentOriginPos + Vector3.left * 1510f, t);

            yield return null;
        }

        m_trnfCamera.localPosition             = cameraOriginPos + Vector3.right * 8.1f;
        trnfContent.anchoredPosition3D         = contentOriginPos + Vector3.left * 1510f;
        m_trnfFieldOfHonor.Find("ButtonLeft").gameObject.SetActive(true);
    }

    /// <summary>
    /// Only raises the event; the reply arrives through UpdateFieldOfHonorMatchingRankerList.
    /// </summary>
    private void SendFieldOfHonorMatchingRankerList() {
        FieldOfHonorMatchingRankerListEvent.Invoke();
    }

    /// <summary>
    /// Entry i goes to k_RankerModelPosition[i] and to slot key 4 + i, so rankers[0] becomes slot
    /// 4. A null entry only resets its info slot. If every entry is null, the flag stays true and
    /// the top ranker list is fetched instead.
    /// </summary>
    public void UpdateFieldOfHonorMatchingRankerList(PDFieldOfHonorRanker[] rankers) {
        bool bSendFieldOfHonorTopRanker = true;
        UpdateFieldOfHonorInfo();
        m_nRankerAccountHeroIdDic.Clear();

        // DestroyModel also removes the top ranker models and resets m_bCreateTopRankerModel, so
        // the top list must be fetched again after a rebuild before it shows.
        DestroyModel();

        for (int i = 0; i < rankers.Length; i++) {
            if (rankers[i] != null) {
                FieldOfHonorRanker ranker = new FieldOfHonorRanker(rankers[i]);
                CreateModel(ranker.HeroId, k_RankerModelPosition[i], ranker.EquippedGears.ToArray(), rankers[i].costumeId, rankers[i].costumeVisible, rankers[i].mountTier);
                AssembleRankerInfo(ranker, 4 + i);

                // Dictionary.Add throws on a duplicate key; the Clear above makes every key 4 + i
                // new here.
                m_nRankerAccountHeroIdDic.Add(4 + i, ranker);
                bSendFieldOfHonorTopRanker = false;
            } else {
                AssembleRankerInfo(4 + i);
            }
        }

        // When every matching slot is empty, the top ranker list is requested only once per model
        // set, and the view slides to show it unless it is already there: the right button shows
        // only while the view is on the matching rankers.
        if (bSendFieldOfHonorTopRanker && !m_bCreateTopRankerModel) {
            SendFieldOfHonorTopRankerList();
            m_bCreateTopRankerModel = true;
            if (m_trnfFieldOfHonor.Find("ButtonRight").gameObject.activeSelf) {
                ActivateRightButton();
            }
        }
    }

    /// <summary>
    /// Shows the toast only when the flag is true; false does nothing.
    /// </summary>
    public void UpdateAbnormalPlayLogRewarded(bool AbnormalPlayLogRewarded) {
        if (AbnormalPlayLogRewarded) {
            ToastingEvent.Invoke(Config.instance.Dic["A09_TXT_076"], 0, ToastPosition.Center);
        }
    }

    private void SendFieldOfHonorTopRankerList() {
        FieldOfHonorTopRankerListEvent.Invoke();
    }

    /// <summary>
    /// Fills top ranker slots with key i + 1, so rankers[0] becomes slot 1, placed at
    /// k_HighRankerModelPosition[i]. Slots already in the dictionary are left as they are, so a
    /// repeated request doesn't create their models a second time.
    /// </summary>
    public void UpdateFieldOfHonorTopRankerList(PDFieldOfHonorRanker[] rankers) {
        UpdateFieldOfHonorInfo();

        for (int i = 0; i < rankers.Length; i++) {
            if (m_nRankerAccountHeroIdDic.ContainsKey(i + 1)) {
                continue;
            }

            if (rankers[i] != null) {
                FieldOfHonorRanker ranker = new FieldOfHonorRanker(rankers[i]);
                CreateModel(ranker.HeroId, k_HighRankerModelPosition[i], ranker.EquippedGears.ToArray(), rankers[i].costumeId, rankers[i].costumeVisible, rankers[i].mountTier);
                AssembleRankerInfo(ranker, i + 1);

                // Dictionary.Add throws on a duplicate key. Keys already present are skipped
                // above, so only new keys reach this point.
                m_nRankerAccountHeroIdDic.Add(i + 1, ranker);
            } else {
                AssembleRankerInfo(i + 1);
            }
        }
    }

    /// <summary>
    /// Checks run in this order. Challenging oneself shows a toast. A pending wait time opens an
    /// alert whose confirm calls ApplyRemoveWaitingTime. Only after that are free challenges
    /// counted. VIP and non-VIP characters both challenge for free while FreePlayCount is below
    /// FreeChallengeCount. They differ only once free plays are used up: VIP gets an alert
    /// formatted with AdditionalChallengeUnOwnDia, and the rest get a toast.
    /// </summary>
    private void SendFieldOfHonorChallenge() {
        // The indexer throws KeyNotFoundException if m_nSelectedChallengeIndex is not a slot key
        // added by the two ranker Update methods.
        FieldOfHonorRanker ranker = m_nRankerAccountHeroIdDic[m_nSelectedChallengeIndex];

        if (ranker.AccountHeroId == Config.instance.SelectedPlayCharacter.CharacterAccountId) {
            ToastingEvent.Invoke(Config.instance.Dic["A09_TXT_075"], 0, ToastPosition.Center);
            return;
        }

        if (m_nCurrentWaitTime > 0f) {
            OpenAlertPopup(Config.instance.Dic["A09_TXT_013"], ApplyRemoveWaitingTime);
            return;
        }

        if (Config.instance.SelectedPlayCharacter.GetMyVIPLevel() != null) { // Check VIP
            if (Config.instance.FOH.FreePlayCount < Config.instance.FOH.FreeChallengeCount) {
                FieldOfHonorChallengeEvent.Invoke(ranker.AccountHeroId, ranker.Ranking, true);
            } else {
                OpenAlertPopup(
                    string.Format(Config.instance.Dic["A09_TXT_013"], Config.instance.FOH.AdditionalChallengeUnOwnDia), ApplyAdditionalChallengePopup);
            }
        } else {
            if (Config.instance.FOH.FreePlayCount < Config.instance.FOH.FreeChallengeCount) {
                FieldOfHonorChallengeEvent.Invoke(ranker.AccountHeroId, ranker.Ranking, true);
            } else {
                ToastingEvent.Invoke(Config.instance.Dic["A09_TXT_072"], 0, ToastPosition.Center);
            }
        }
    }

    /// <summary>
    /// Shows an alert, then requests the matching rankers again. It requests the top rankers again
    /// only if they had been built, so both displayed lists are refreshed.
    /// </summary>
    public void ExceptionFieldOfHonorChallenge() {
        OpenAlertPopup(Config.instance.Dic["A09_TXT_092"], null);
        SendFieldOfHonorMatchingRankerList();

        if (m_bCreateTopRankerModel) {
            SendFieldOfHonorTopRankerList();
        }
    }

    private void SendFieldOfHonorBattleRecordList() {
        FieldOfHonorBattleRecordListEvent.Invoke();
    }

    /// <summary>
    /// Each packet record is wrapped and passed to CreateBattleRecord in array order; an empty
    /// array creates nothing.
    /// </summary>
    public void UpdateFieldOfHonorBattleRecordList(PDFieldOfHonorBattleRecord[] battleRecords) {
        for (int i = 0; i < battleRecords.Length; i++) {
            FieldOfHonorBattleRecord battleRecord = new FieldOfHonorBattleRecord(battleRecords[i]);
            CreateBattleRecord(battleRecord);
        }
    }

    private void SendFieldOfHonorWaitingTimeRemove() {
        FieldOfHonorWaitingTimeRemoveEvent.Invoke();
    }

    /// <summary>
    /// Zeroing the wait time lets the next SendFieldOfHonorChallenge pass its wait check without
    /// the alert.
    /// </summary>
    public void UpdateFieldOfHonorWaitingTimeRemove() {
        m_nCurrentWaitTime = 0f;
    }

    private void SendFieldOfHonorRankingRewardReceive() {
        FieldOfhonorRankingRewardReceiveEvent.Invoke();
    }

    /// <summary>
    /// After the ranking reward is claimed, the notice marks on the menu button and on the reward
    /// popup's apply button are hidden.
    /// </summary>
    public void UpdateFieldOfHonorRankingRewardReceive() {
        m_trnfFieldOfHonor.Find("MenuBox/ButtonMenu3/ContentsNoticeMark").gameObject.SetActive(false);
        m_trnfPopup.Find("PopupRankingReward/PopupBackground/ButtonApply/ContentsNoticeMark").gameObject.SetActive(false);
    }
    #region AbyssTower
    /// <summary>
    /// True only when the character's floor equals k_AbyssTowerMaxFloor; CreateTowerFloorList and
    /// SetFloorToCenter switch to the top page on it.
    /// </summary>
    private bool m_bSummit {
        get {
            if (Config.instance.SelectedPlayCharacter.AbyssTowerFloor == k_AbyssTowerMaxFloor) {
                return true;
            } else {
                return false;
            }
        }
    }
    private bool m_bInRanking {
        get {
            if (Config.instance.SelectedPlayCharacter.FieldOfHonorRanking == 1001 /*Unranked*/) {
                return false;
            } else {
                return true;
            }
        }
    }
    
    /// <summary>
    /// Builds 20 entries from the highest down, each numbered as the page start plus index + 1. The
    /// page start is the floor divided by k_FloorLimitCount, times that count. Take L for
    /// k_FloorLimitCount and a floor below the summit of 2L + 3: indexes 0 to 3 become clickable
    /// floors 2L + 1 to 2L + 4, the last being the next floor to try, and the rest are locked
    /// placeholders. At the summit the page before the quotient is shown fully clear, so a max
    /// floor of 3L lists floors 2L + 1 to 3L.
    /// </summary>
    private void CreateTowerFloorList() {
        int currentFloor = Config.instance.SelectedPlayCharacter.AbyssTowerFloor;

        if (m_bSummit) {
            for (int iterFloorCount = 19; iterFloorCount >= 0; iterFloorCount--) {
                CreateTowerFloor(true, (currentFloor / k_FloorLimitCount - 1) * k_FloorLimitCount + (iterFloorCount + 1));
            }
        } else {
            for (int iterFloorCount = 19; iterFloorCount >= 0; iterFloorCount--) {
                if (iterFloorCount <= currentFloor % k_FloorLimitCount) {
                    CreateTowerFloor(true, (currentFloor / k_FloorLimitCount) * k_FloorLimitCount + (iterFloorCount + 1));
                } else {
                    CreateTowerFloor(false);
                }
            }
        }
    }

    /// <summary>
    /// Cleared entries are named "Floor" + nFloor so other methods can find them, and their click
    /// selects the captured nFloor. Locked entries get no name, text or listener, and nFloor is not
    /// used for them.
    /// </summary>
    private void CreateTowerFloor(bool isClear, int nFloor = 0) {
        RectTransform towerFloor;
        if (isClear) {
            towerFloor = Instantiate(m_objTowerFloor).GetComponent<RectTransform>();
            towerFloor.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A09_TXT_049"], nFloor);
            towerFloor.name = ("Floor" + nFloor);
            towerFloor.GetComponent<Button>().onClick.RemoveAllListeners();
            towerFloor.GetComponent<Button>().onClick.AddListener(() => {
                SelectFloor(nFloor);
            });
        } else {
            towerFloor = Instantiate(m_objLockFloor).GetComponent<RectTransform>();
        }

        // SetParent keeps world values by default, so position, offsets, scale and rotation are
        // reset to make the entry's rect match its anchors in m_trnfTowerContent.
        towerFloor.SetParent(m_trnfTowerContent);
        towerFloor.anchoredPosition3D = new Vector3(0, 0, 0);
        towerFloor.offsetMin = new Vector2(0, 0);
        towerFloor.offsetMax = new Vector2(0, 0);
        towerFloor.localScale = new Vector3(1, 1, 1);
        towerFloor.localEulerAngles = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// Highlights the next floor to attempt, one above AbyssTowerFloor, by adding a two-colour
    /// Gradient to its text. This needs an entry named for that floor, which CreateTowerFloorList
    /// makes clickable below the summit.
    /// </summary>
    private void SetChallengeFloor() {
        int floor = Config.instance.SelectedPlayCharacter.AbyssTowerFloor + 1;
        m_trnfTowerContent.Find("Floor" + floor + "/Text").gameObject.AddComponent<Gradient>();
        m_trnfTowerContent.Find("Floor" + floor + "/Text").gameObject.GetComponent<Gradient>().StartColor = new Color32(255, 252, 5, 255);
        m_trnfTowerContent.Find("Floor" + floor + "/Text").gameObject.GetComponent<Gradient>().EndColor = new Color32(116, 229, 33, 255);
    }

    /// <summary>
    /// Floor 0 is redirected to floor 1 by a single recursive call. The arrow is moved under the
    /// floor's entry, and the panels are filled from the AbyssTowerFloorList item whose Floor
    /// matches. List.Find returns null when nothing matches, so nFloor must exist in that list.
    /// </summary>
    private void SelectFloor(int nFloor) {
        Debug.Log(Config.instance.AbyssTower.AbyssTowerFloorList.Count);
        if (nFloor == 0) {
            SelectFloor(1);

            return;
        }

        Transform trnfSelectFloor  = m_trnfTowerContent.Find("Floor" + nFloor);
        AbyssTowerFloor objSelectFloor = Config.instance.AbyssTower.AbyssTowerFloorList.Find((AbyssTowerFloor at) => {
            return at.Floor == nFloor;
        });

        m_trnfSelectArrow.SetParent(trnfSelectFloor);
        m_trnfSelectArrow.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(20, 0, 0);
        m_trnfSelectArrow.GetComponent<RectTransform>().localScale = Vector3.one;
        m_trnfAbyssTower.Find("Section1/ImageFloorNumberBg/TextFloorNumber/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A09_TXT_049"], nFloor);
        // "#,###,##0" groups thousands and keeps a lone zero, so 1234567 shows as "1,234,567" and
        // 0 as "0".
        m_trnfAbyssTower.Find("Section1/TextRecommand/Text").GetComponent<Text>().text = objSelectFloor.RecommendPower.ToString("#,###,##0");

        // A sweep item id of 0 hides the icon and count. Otherwise the icon is loaded from the
        // "items" bundle as "item_" + id and both are shown again, since an earlier selection may
        // have hidden them.
        if (objSelectFloor.SweepItemId == 0) {
            m_trnfAbyssTower.Find("Section2/Reward/ImageItemBg0/ImageItem").gameObject.SetActive(false);
            m_trnfAbyssTower.Find("Section2/Reward/ImageItemBg0/TextCount").gameObject.SetActive(false);
        } else {
            m_trnfAbyssTower.Find("Section2/Reward/ImageItemBg0/ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("items", "item_" + objSelectFloor.SweepItemId);
            m_trnfAbyssTower.Find("Section2/Reward/ImageItemBg0/TextCount").GetComponent<Text>().text = objSelectFloor.SweepItemCount.ToString();
            m_trnfAbyssTower.Find("Section2/Reward/ImageItemBg0/ImageItem").gameObject.SetActive(true);
            m_trnfAbyssTower.Find("Section2/Reward/ImageItemBg0/TextCount").gameObject.SetActive(true);
        }

        m_trnfAbyssTower.Find("Section2/Reward/ImageGoldBg/TextValue").GetComponent<Text>().text = objSelectFloor.SweepOwnGold.ToString("#,###,##0");
        m_trnfAbyssTower.Find("Section2/Reward/ImageStarBg/TextValue").GetComponent<Text>().text = objSelectFloor.SweepStarEssense.ToString("#,###,##0");

        // Same rule for the first-clear row, read from the Clear fields instead of the Sweep
        // fields.
        if (objSelectFloor.ClearItemId == 0) {
            m_trnfAbyssTower.Find("Section2/FirstReward/ImageItemBg0/ImageItem").gameObject.SetActive(false);
            m_trnfAbyssTower.Find("Section2/FirstReward/ImageItemBg0/TextCount").gameObject.SetActive(false);
        } else {
            m_trnfAbyssTower.Find("Section2/FirstReward/ImageItemBg0/ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("items", "item_" + objSelectFloor.ClearItemId);
            m_trnfAbyssTower.Find("Section2/FirstReward/ImageItemBg0/TextCount").GetComponent<Text>().text = objSelectFloor.ClearItemCount.ToString();
            m_trnfAbyssTower.Find("Section2/FirstReward/ImageItemBg0/ImageItem").gameObject.SetActive(true);
            m_trnfAbyssTower.Find("Section2/FirstReward/ImageItemBg0/TextCount").gameObject.SetActive(true);
        }

        m_trnfAbyssTower.Find("Section2/FirstReward/ImageGoldBg/TextValue").GetComponent<Text>().text = objSelectFloor.ClearOwnGold.ToString("#,###,##0");
        m_trnfAbyssTower.Find("Section2/FirstReward/ImageStarBg/TextValue").GetComponent<Text>().text = objSelectFloor.ClearStarEssense.ToString("#,###,##0");
    }

    /// <summary>
    /// Scrolls to (floor % k_FloorLimitCount) / 20, where a ScrollRect's 0 is the bottom and 1 the
    /// top, so a remainder of 5 gives 0.25. The summit then forces the top, and floor 0 forces the
    /// bottom; floor 0 is checked last, so it wins.
    /// </summary>
    private void SetFloorToCenter() {
        m_trnfAbyssTower.Find("Section0/ScrollView").GetComponent<ScrollRect>().verticalNormalizedPosition = (Config.instance.SelectedPlayCharacter.AbyssTowerFloor % k_FloorLimitCount) / 20f;
        if (m_bSummit) {
            m_trnfAbyssTower.Find("Section0/ScrollView").GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;
        }
        if (Config.instance.SelectedPlayCharacter.AbyssTowerFloor == 0) {
            m_trnfAbyssTower.Find("Section0/ScrollView").GetComponent<ScrollRect>().verticalNormalizedPosition = 0f;
        }
        Debug.Log("NormalizedPosition : " + (Config.instance.SelectedPlayCharacter.AbyssTowerFloor % k_FloorLimitCount) / 20f);
    }

    /// <summary>
    /// Shows the sweep count against 1 and turns the text red once the count is 1 or more; a lower
    /// count leaves the colour as it was.
    /// </summary>
    private void SetSweepCount() {
        m_trnfAbyssTower.Find("Section3/TextCount").GetComponent<Text>().text = string.Format(Config.instance.Dic["A09_TXT_053"], Config.instance.SelectedPlayCharacter.AbyssTowerSweepCount, 1);
        if (Config.instance.SelectedPlayCharacter.AbyssTowerSweepCount >= 1) {
            m_trnfAbyssTower.Find("Section3/TextCount").GetComponent<Text>().color = new Color32(255, 0, 0, 255); 
        }
    }

    public void UpdateAbyssTowerInfo(int nTopRankingFloor) {
        m_trnfAbyssTower.Find("Section0/ImageBanner/TextTopRecord/TextFloor").GetComponent<Text>().text = nTopRankingFloor.ToString();
    }

    public void SendAbyssTowerSweep() {
        AbyssTowerSweepEvent.Invoke();
    }

    /// <summary>
    /// Refreshes the count first, then opens the result popup.
    /// </summary>
    public void UpdateAbyssTowerSweep() {
        SetSweepCount();
        OpenSweepResultPopup();
    }
    #endregion AbyssTower

    /// <summary>
    /// Hides the notice mark of every toggle child; each child is expected to hold a
    /// ContentsNoticeMark object.
    /// </summary>
    public void SetMarkInactive() {
        if (m_trnfToggle != null) {
            for (int i = 0; i < m_trnfToggle.childCount; i++) {
                m_trnfToggle.GetChild(i).Find("ContentsNoticeMark").gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Toggles the mark under "Toggle" + index, so index 2 uses "Toggle2/ContentsNoticeMark";
    /// nothing happens while m_trnfToggle is unset.
    /// </summary>
    public void SetMark(bool isActive, int toggleIndex) {
        if (m_trnfToggle != null) {
            m_trnfToggle.Find("Toggle" + toggleIndex.ToString() + "/ContentsNoticeMark").gameObject.SetActive(isActive);
        }
    }

    /// <summary>
    /// Only toggle indexes 4 and 5 have marks here: 4 uses the menu button numbered buttonIndex,
    /// and 5 uses the clear button and ignores buttonIndex. Other indexes do nothing. toggleIndex
    /// must still be a valid index into m_trnfDisplay, because it is read before the switch.
    /// </summary>
    public void SetMarkButtonMenu(bool isActive, int toggleIndex, int buttonIndex = -1) {
        if (m_trnfDisplay != null && m_trnfDisplay[toggleIndex] != null) {
            switch (toggleIndex) {
                case 4: m_trnfDisplay[toggleIndex].Find("ImageBg/MenuBox/ButtonMenu" + buttonIndex + "/ContentsNoticeMark").gameObject.SetActive(isActive); break;
                case 5: m_trnfDisplay[toggleIndex].Find("ButtonClear/ContentsNoticeMark").gameObject.SetActive(isActive); break;
            }
        }
    }

    /// <summary>
    /// Applies only gear in slots 6 and 7 and skips every other slot. Slot 6 alone sets bHasWeapon,
    /// and when no slot 6 gear is present, slot 6 is set with gear id 0 and enchant 0. CreateModel
    /// uses this on the costume path so these slots still apply under a costume.
    /// </summary>
    public void ChangeWeapon(SwitchEquipment switchEquipment, EquippedGear[] heroGear) {
        var gear = new EquippedGear();

        bool bHasWeapon = false;

        for (int i = 0; i < heroGear.Length; i++) {
            gear = heroGear[i];

            if (gear.EquippedGearSlotId == 6) {
                switchEquipment.ChangeEquipment(gear.EquippedGearSlotId, gear.GearId, gear.EnchantLevel);
                bHasWeapon = true;
            }

            if (gear.EquippedGearSlotId == 7) {
                switchEquipment.ChangeEquipment(gear.EquippedGearSlotId, gear.GearId, gear.EnchantLevel);
            }
        }

        if (!bHasWeapon) {
            switchEquipment.ChangeEquipment(6, 0, 0);
        }
    }
    #region Delegates
    /// <summary>
    /// Signatures for the events this class raises; for example, FieldOfHonorChallengeDelegate
    /// carries the account hero id, the ranking and the free flag that SendFieldOfHonorChallenge
    /// sets.
    /// </summary>
    public delegate void AbyssTowerEnterDelegate();
    public delegate void AbyssTowerInfoDelegate();
    public delegate void AbyssTowerSweepDelegate();
    public delegate void ActualTrainingEnterDelegate();
    public delegate void AnkouTombEnterDelegate();
    public delegate void AnkouTombInfoDelegate();
    public delegate void ArenaEnterDelegate();
    public delegate void ArenaInfoDelegate(bool bDirect = false);
    public delegate void BossAnnihilationEnterDelegate();
    public delegate void BossAnnihilationInfoDelegate(bool bDirect = false);
    public delegate void EndTrainingDelegate();
    public delegate void FieldOfHonorBattleRecordListDelegate();
    public delegate void FieldOfHonorChallengeDelegate(int nAccountHeroId, int nRanking, bool isFree);
    public delegate void FieldOfHonorMatchingRankerListDelegate();
    public delegate void FieldOfHonorRankingRewardReceiveDelegate();
    public delegate void FieldOfHonorTopRankerListDelegate();
    public delegate void FieldOfHonorWaitingTimeRemoveDelegate();
    public delegate void GoHonorDelegate();
    public delegate void GoRankingDelegate();
    public delegate void GuildBattleFieldEnterDelegate();
    public delegate void GuildBattleFieldInfoDelegate(bool bDirect = false);
    public delegate void JobBattleFieldEnterDelegate();
    public delegate void JobBattleFieldInfoDelegate();
    public delegate void PlaySoundDelegate(string sSnd);
    public delegate void ReceiveTraining2xDelegate();
    public delegate void ReceiveTraining4xDelegate();
    public delegate void ReceiveTrainingDelegate();
    public delegate void StartTrainingDelegate();
    public delegate void TeamBattleFieldEnterDelegate();
    public delegate void TeamBattleFieldInfoDelegate(bool bDirect = false);
    public delegate void ToastingDelegate(string Msg, int type, ToastPosition position);
    public delegate void TradeShipEnterDelegate();
    public delegate void TradeShipInfoDelegate();
    #endregion
}
