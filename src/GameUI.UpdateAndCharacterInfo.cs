/*
 * Each frame, Update reads input, advances timers and expiry checks, and redraws the HUD. The Set*
 * methods copy fields of Config.instance.SelectedPlayCharacter into named children of
 * m_trnfPanelCharacterInfo. A left click takes one of two paths, chosen by the touch panel's
 * count. With a count of zero it is tested against UI objects so the target-player panel can
 * close. Otherwise it is cast into the world on the Npc, User, Mob and MapObject layers. Later
 * per-frame steps tick potion cooldowns, catch the server day changing, expire buffs, refresh the
 * buff timer labels and FPS, and open queued sub-quest popups once m_nPopup is zero.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using DG.Tweening;

public partial class GameUI : MonoBehaviour
{
    /// <summary>
    /// Moves the skill at list index m_nSrcSkillIdx into slot m_nDesSkillIdx, so both fields must
    /// be set first. A skill that already holds the target slot is set to -1 first, so only one
    /// skill ends up in that slot. If the source skill was already in that slot, it is cleared and
    /// then given the same slot again. The hero skill bar and the skill popup are then redrawn.
    /// </summary>
    public void UpdateEquipSkill()
    {
        // Returns null when the slot is empty, and in that case nothing needs to be unslotted.
        var preSkill = Config.instance.SelectedPlayCharacter.GetAccountHeroSkillBySlotId(m_nDesSkillIdx);
        if (preSkill != null)
        {
            preSkill.SlotId = -1;
        }

        Config.instance.SelectedPlayCharacter.AccountHeroSkillList[m_nSrcSkillIdx].SlotId = m_nDesSkillIdx;

        Debug.Log("SRC INDEX : " + m_nSrcSkillIdx + " DES SLOT ID : " + m_nDesSkillIdx);

        UpdateHeroSkills();
        UpdateSkillPopup();
    }

    /// <summary>
    /// Update uses this count to choose between UI click handling (zero) and world raycasts (one or
    /// more).
    /// </summary>
    public int GetTouchPanelCount()
    {
        return m_panelTouch.TouchCount;
    }

    /// <summary>
    /// Steps run in a fixed order each frame: input, potion timers, day rollover, skill cooldowns,
    /// buff expiry, buff labels, warnings, FPS, FP timer, then the sub-quest queue. The queue step
    /// comes last so it sees any m_nPopup reset made by Escape in the same frame.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // While a tutorial controller exists, Escape does nothing at all.
            if (m_tutorialCtrl != null)
            {
                return;
            }

            // An open popup is closed first. m_nPopup is reset to zero so the sub-quest queue at
            // the end of Update can open its next popup.
            if (PopupClear != null)
            {
                m_nPopup = 0;
                PopupClear();
            }
            else if (Config.instance.CurrentMode == 100)
            {
                // In mode 100, Escape closes the coupon panel, then the luxury shop, and only
                // exits the game when neither is open.
                if (m_trnfCanvas2.Find("PanelCoupon").gameObject.activeSelf)
                {
                    CloseCouponPopup();
                }
                else if (m_popLuxuryShopCtrl != null)
                {
                    OnCloseLuxuryMarketPopup();
                }
                else
                {
                    ExitGame();
                }
            }
            else
            {
                // In any other mode, Escape opens the config popup.
                OpenConfigPopup();
            }
        }

        if (Input.GetMouseButtonDown(0))
        {
            if (m_panelTouch.TouchCount == 0)
            {
                if (m_trnfPanelGame.Find("TargetPlayer").gameObject.activeSelf)
                {
                    // Every UI object under the pointer is collected, not only the topmost, so a
                    // hit on the panel's child menu image also counts.
                    List<RaycastResult> results = new List<RaycastResult>();
                    PointerEventData pointerData = new PointerEventData(EventSystem.current);

                    pointerData.position = Input.mousePosition;
                    EventSystem.current.RaycastAll(pointerData, results);

                    bool bInPlayerInfo = false;
                    for (int ii = 0; ii < results.Count; ++ii)
                    {
                        // A result counts as inside the panel when it is named TargetPlayer, or
                        // when it is an ImageMenu whose parent is TargetPlayer. Every other result
                        // is skipped.
                        if (!results[ii].gameObject.name.Equals("TargetPlayer"))
                        {
                            if (!(results[ii].gameObject.name.Equals("ImageMenu") &&
                                results[ii].gameObject.transform.parent.name.Equals("TargetPlayer")))
                            {
                                continue;
                            }

                        }
                        
                        print("InTargetPlayerPanel");
                        bInPlayerInfo = true;
                    }

                    // A click that hit no part of the target-player panel closes it.
                    if (!bInPlayerInfo)
                    {
                        CloseTargetPlayerInfo();
                    }
                }

            }
            else if (m_panelTouch.TouchCount >= 1)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

                // NPCs are only picked up within 30 units. The mask sets the single bit for the
                // Npc layer.
                RaycastHit[] hits = Physics.RaycastAll(ray, 30f, 1 << LayerMask.NameToLayer("Npc"));

                // NPC popups are suppressed while the quest reward popup is open. Otherwise every
                // NPC-tagged hit along the ray opens its own popup, so overlapping NPCs can each
                // open one.
                if (m_popQuestRewardCtrl == null)
                {
                    for (int ii = 0; ii < hits.Length; ++ii)
                    {
                        if (hits[ii].transform.CompareTag("Npc"))
                        {
                            var npc = hits[ii].transform.GetComponent<NPCControl>();
                            if (npc != null)
                            {
                                npc.OpenNpcPopup();
                            }
                        }
                    }
                }

                RaycastHit hit;
                // A hit on another user replaces any monster target with that player's info panel.
                // A miss closes the player panel.
                if (Physics.Raycast(ray, out hit, float.PositiveInfinity, 1 << LayerMask.NameToLayer("User")))
                {
                    CloseTargetInfo();

                    CPlayerObject controller = hit.collider.GetComponent<CPlayerObject>();
                    OpenTargetPlayerInfo(controller.AccountHeroData);
                }
                else
                {
                    CloseTargetPlayerInfo();
                }

                RaycastHit hit2;
                // This test runs after the User test, so a ray that hits both a user and a mob
                // closes the player panel opened just above and ends with the mob target shown.
                if (Physics.Raycast(ray, out hit2, float.PositiveInfinity, 1 << LayerMask.NameToLayer("Mob")))
                {
                    CloseTargetPlayerInfo();

                    Debug.Log("Click Monster");
                    CMonsterObject mob = hit2.collider.GetComponent<CMonsterObject>();
                    if (mob != null)
                    {
                        // For a monster, the first argument is 0 and its instance id is passed.
                        // The CPlayerObject branch below does the reverse, passing the hero id and
                        // 0.
                        OpenTargetInfo(0, mob.MobData.InstanceId, mob.MobData.Name, mob.MobData.Level, mob.MobData.MaxHP, mob.MobData.HpBar);
                    }
                    else
                    {
                        CPlayerObject controller = hit2.collider.GetComponent<CPlayerObject>();
                        OpenTargetInfo(controller.AccountHeroData.AccountHeroId, 0, controller.AccountHeroData.Name, controller.AccountHeroData.TotalLevel, controller.AccountHeroData.MaxHp, controller.AccountHeroData.HpBar);
                    }
                }
                else
                {
                    CloseTargetInfo();
                }
                
                RaycastHit hit3;
                if (Physics.Raycast(ray, out hit3, float.PositiveInfinity, 1 << LayerMask.NameToLayer("MapObject")))
                {
                    // Statue popups are disabled inside GouthanMine. Elsewhere the popup type is
                    // picked by the exact collider name.
                    if (Config.instance.SelectedPlayCharacter.InDungeonInfo.Location != PlayerLocation.GouthanMine)
                    {
                        Debug.Log("Name : " + hit3.collider.name);
                        if (hit3.collider.name == "GuildBattlefieldStatue")
                        {
                            OpenStatuePopup(StatueType.GUILD);
                        }
                        else if (hit3.collider.name == "ArenaStatue")
                        {
                            OpenStatuePopup(StatueType.ARENA);
                        }
                    }
                    
                }
            }
        }
        
        // The manual potion timer counts down by frame time and is pinned at -1 once it passes
        // zero, so it stops drifting further negative. While it is zero or above, the overlay
        // shows remaining over cooldown. For example, 7.5 seconds left of a 30-second cooldown
        // gives a fill of 0.25 and the text "7".
        _controller.HpPotionTimer -= Time.deltaTime;
        if (_controller.HpPotionTimer < 0)
        {
            _controller.HpPotionTimer = -1;
            // SetActive is called only when the state flips, not every frame.
            if (m_goManualPotionCoolTime.activeSelf)
            {
                m_goManualPotionCoolTime.SetActive(false);
            }
        }
        else
        {
            if (!m_goManualPotionCoolTime.activeSelf)
            {
                m_goManualPotionCoolTime.SetActive(true);
            }

            m_imageManualPotionCoolTime.fillAmount = _controller.HpPotionTimer / Config.instance.GameConfig.ManualHpPotionCoolTime;
            m_textManualPotionCoolTime.text = ((int)_controller.HpPotionTimer).ToString();
        }
        
        if (m_popCharcCtrl != null)
        {
            // The character popup gets the same remaining time every frame while it exists.
            m_popCharcCtrl.GetComponent<PopupCharacterControl>().HpCoolTime = _controller.HpPotionTimer;
        }
        
        // The automatic potion timer follows the same countdown, clamp and overlay rules as the
        // manual one, with its own cooldown from GameConfig.
        _controller.AutomaticHpPotionTimer -= Time.deltaTime;
        if (_controller.AutomaticHpPotionTimer < 0)
        {
            _controller.AutomaticHpPotionTimer = -1;
            if (m_goAutoPotionCoolTime.activeSelf)
            {
                m_goAutoPotionCoolTime.SetActive(false);
            }
        }
        else
        {
            if (!m_goAutoPotionCoolTime.activeSelf)
            {
                m_goAutoPotionCoolTime.SetActive(true);
            }

            m_imageAutoPotionCoolTime.fillAmount = _controller.AutomaticHpPotionTimer / Config.instance.GameConfig.AutomaticHpPotionCoolTime;
            m_textAutoPotionCoolTime.text = ((int)_controller.AutomaticHpPotionTimer).ToString();
        }

        // m_bFlag arms once the server hour reaches 12. While armed, UpdateLastData runs once,
        // either at exactly 00:00:00 or as soon as the server date passes the stored previous
        // date. It then disarms until the next noon. The date comparison catches a midnight second
        // that no frame landed on. Disarming stops the reset from repeating within the same day.
        var dt = Config.instance.GameConfig.GetCurrentServerTime();
        if (m_bFlag)
        {
            if (dt.Hour == 0 && dt.Minute == 0 && dt.Second == 0)
            {
                Config.instance.GameConfig.UpdatePreviousServerTime();
                UpdateLastData(dt);
                m_bFlag = false;
            }
            else
            {
                var date = Config.instance.GameConfig.GetPreviousServerTime();
                if (dt.Date.CompareTo(date.Date) > 0)
                {
                    Config.instance.GameConfig.UpdatePreviousServerTime();
                    UpdateLastData(dt);
                    m_bFlag = false;
                }
            }
        }
        else
        {
            if (dt.Hour == 12)
            {
                m_bFlag = true;
            }
        }

        // 스킬 쿨타임, 버프 시간 날리기.
        for (int ii = 0; ii < 5; ++ii)
        {
            // Both calls index the first five entries of AccountHeroSkillList, so the list must
            // hold at least five skills.
            Config.instance.SelectedPlayCharacter.AccountHeroSkillList[ii].UpdateRemainCoolTime(Time.deltaTime);
            Config.instance.SelectedPlayCharacter.AccountHeroSkillList[ii].UpdateAbnormalStateDurationTime(Time.deltaTime);
        }

        // Cooldown covers are drawn only for slots 0 to 3, only while the second bottom-right
        // panel is visible, the bottom menu is closed and m_bCool is set.
        if (m_trnfPanelMenuRightBottom2.gameObject.activeSelf && !m_bBottomMenuOpen)
        {
            for (int ii = 0; ii < 4; ++ii)
            {
                var skill = Config.instance.SelectedPlayCharacter.GetAccountHeroSkillBySlotId(ii);
                if (skill != null)
                {
                    // _builder is cleared and reused to build the button names ButtonSkill0 to
                    // ButtonSkill3.
                    _builder.Remove(0, _builder.Length).Append("ButtonSkill").Append(ii.ToString());
                    var tr = m_trnfPanelMenuRightBottom2.Find(_builder.ToString());
                    if (tr.gameObject.activeSelf && m_bCool)
                    {
                        // fCast is the fraction of cooldown left. For example, 3.2 seconds left of
                        // 8 gives a fill of 0.4, and the label rounds up to "4". Zero or less
                        // hides the cover.
                        var fCast = (skill.RemainCoolTime / skill.HeroSkill.CoolTime);
                        if (fCast > 0)
                        {
                            tr.Find("ImageCover").GetComponent<Image>().fillAmount = fCast;
                            tr.Find("ImageCover/Text").GetComponent<Text>().text = Mathf.Ceil(skill.RemainCoolTime).ToString();
                            tr.Find("ImageCover").gameObject.SetActive(true);
                        }
                        else
                        {
                            tr.Find("ImageCover").GetComponent<Image>().fillAmount = 0;
                            tr.Find("ImageCover").gameObject.SetActive(false);
                        }
                    }
                }
            }
        }
        
        if (Config.instance.SelectedPlayCharacter.PatternId > 0)
        {
            // PatternEndTime is compared with realtimeSinceStartup, so it uses the same clock as
            // the buff end times below.
            if (Config.instance.SelectedPlayCharacter.PatternEndTime <= Time.realtimeSinceStartup)
            {
                Config.instance.SelectedPlayCharacter.PatternId = 0;
            }
        }

        // Each expired buff below saves the current battle power before it is removed. UpdateBuffs
        // then runs once at the end, however many buffs expired this frame.
        bool bOnUpdateBuff = false;

        // When the entry with AttrId 17 expires, the entries with AttrId 17 and 18 are removed
        // together. The local stays set after removal, but its EndTime is then past, so the label
        // refresh below skips it.
        var buff = Config.instance.SelectedPlayCharacter.BuffList.Find(a => a.AttrId == 17);
        if (buff != null)
        {
            if (buff.EndTime <= Time.realtimeSinceStartup)
            {
                SaveCurrentBattlePower();
                Config.instance.SelectedPlayCharacter.BuffList.RemoveAll(a => a.AttrId == 17 || a.AttrId == 18);
                bOnUpdateBuff = true;
            }
        }

        // AttrIds 29 and 30 expire together, keyed on the entry with AttrId 29.
        var madnessBuff = Config.instance.SelectedPlayCharacter.BuffList.Find(a => a.AttrId == 29);
        if (madnessBuff != null)
        {
            if (madnessBuff.EndTime <= Time.realtimeSinceStartup)
            {
                SaveCurrentBattlePower();
                Config.instance.SelectedPlayCharacter.BuffList.RemoveAll(a => a.AttrId == 29 || a.AttrId == 30);
                bOnUpdateBuff = true;
            }
        }

        var battleLifeBuff = Config.instance.SelectedPlayCharacter.BuffList.Find(a => a.AttrId == 13);
        if (battleLifeBuff != null)
        {
            if (battleLifeBuff.EndTime <= Time.realtimeSinceStartup)
            {
                SaveCurrentBattlePower();
                Config.instance.SelectedPlayCharacter.BuffList.RemoveAll(a => a.AttrId == 13);
                bOnUpdateBuff = true;
            }
        }

        // WorldBuff is treated as finished when its value is zero but an end time is still set.
        // Both are then reset to zero.
        if (Config.instance.SelectedPlayCharacter.WorldBuff.Value == 0 && Config.instance.SelectedPlayCharacter.WorldBuff.EndTime > 0)
        {
            SaveCurrentBattlePower();
            Config.instance.SelectedPlayCharacter.WorldBuff.SetValue(0, 0);
            bOnUpdateBuff = true;
        }

        // The gold list is cleared completely once its AttrId 17 entry expires. The dia list below
        // works the same way.
        var goldBuff = Config.instance.SelectedPlayCharacter.GoldBuffList.Find(a => a.AttrId == 17);

        if (goldBuff != null)
        {
            if (goldBuff.EndTime <= Time.realtimeSinceStartup)
            {
                SaveCurrentBattlePower();
                Config.instance.SelectedPlayCharacter.GoldBuffList.Clear();
                bOnUpdateBuff = true;
            }
        }

        var diaBuff = Config.instance.SelectedPlayCharacter.DiaBuffList.Find(a => a.AttrId == 17);

        if (diaBuff != null)
        {
            if (diaBuff.EndTime <= Time.realtimeSinceStartup)
            {
                SaveCurrentBattlePower();
                Config.instance.SelectedPlayCharacter.DiaBuffList.Clear();
                bOnUpdateBuff = true;
            }
        }

        // Expiring the full-moon buff also redraws the player HUD, besides the shared UpdateBuffs
        // call.
        if (Config.instance.SelectedPlayCharacter.FullMoonBuff != null)
        {
            if (Config.instance.SelectedPlayCharacter.FullMoonBuff.EndTime <= Time.realtimeSinceStartup)
            {
                SaveCurrentBattlePower();
                Config.instance.SelectedPlayCharacter.SetFullMonBuff(0, 0);
                bOnUpdateBuff = true;

                UpdatePlayerHUD();
            }
        }

        // Elixir slots 0 to 4 use an EndTime of 0 to mean unused. A slot expires only when its end
        // time is strictly before now, and expiry also redraws hero skills.
        for (int ii = 0; ii < 5; ++ii)
        {
            if (Config.instance.SelectedPlayCharacter.ElixirList[ii].EndTime > 0 &&
                Config.instance.SelectedPlayCharacter.ElixirList[ii].EndTime < Time.realtimeSinceStartup)
            {
                SaveCurrentBattlePower();
                Config.instance.SelectedPlayCharacter.ElixirList[ii].SetEndTime(0);
                UpdateHeroSkills();
                bOnUpdateBuff = true;
            }
        }

        // Only the first entry of the arena winner list is checked. Its end time must be set and
        // past before the arena buff times are cleared.
        var arenaWinner = Config.instance.Arena.ArenaWinnerBuffList[0];
        if (arenaWinner != null)
        {
            if (arenaWinner.EndTime > 0
                && arenaWinner.EndTime <= Time.realtimeSinceStartup)
            {
                SaveCurrentBattlePower();
                Config.instance.Arena.ClearBuffEndTime();
                bOnUpdateBuff = true;
            }
        }
        
        // Guild buff slots 0 to 3 use the same rule as elixirs. An expired slot has its value and
        // end time reset to zero.
        for (int ii = 0; ii < 4; ++ii)
        {
            if (Config.instance.SelectedPlayCharacter.GuildBuffList[ii].EndTime > 0 &&
                Config.instance.SelectedPlayCharacter.GuildBuffList[ii].EndTime < Time.realtimeSinceStartup)
            {
                SaveCurrentBattlePower();
                Config.instance.SelectedPlayCharacter.GuildBuffList[ii].SetValue(0, 0);
                bOnUpdateBuff = true;
            }
        }

        // Only the first guild battlefield winner entry is checked, with the same rule as the
        // arena buff.
        var guildBattleField = Config.instance.GuildBattlefield.GuildBattlefieldWinnerBuffList[0];
        if (guildBattleField != null)
        {
            if (guildBattleField.EndTime > 0
                && guildBattleField.EndTime <= Time.realtimeSinceStartup)
            {
                SaveCurrentBattlePower();
                Config.instance.GuildBattlefield.ClearBuff();
                bOnUpdateBuff = true;
            }   
        }
        
        if (bOnUpdateBuff)
        {
            UpdateBuffs();
        }

        // While the buff panel is open, each buff still running gets its remaining time as
        // hh:mm:ss in a fixed BuffItem child. Expired buffs keep their last label until
        // UpdateBuffs rebuilds the list.
        if (m_bOpenBuff)
        {
            if (buff != null)
            {
                if (buff.EndTime > Time.realtimeSinceStartup)
                {
                    var trnfBuff = m_trnfPanelBuff.Find("ImageBuffList/Grid/BuffItem:4");
                    trnfBuff.Find("Label").GetComponent<Text>().text = FormatTime(buff.EndTime - Time.realtimeSinceStartup);
                }
            }

            if (madnessBuff != null)
            {
                if (madnessBuff.EndTime > Time.realtimeSinceStartup)
                {
                    var trnfBuff = m_trnfPanelBuff.Find("ImageBuffList/Grid/BuffItem:5");
                    trnfBuff.Find("Label").GetComponent<Text>().text = FormatTime(madnessBuff.EndTime - Time.realtimeSinceStartup);
                }
            }

            if (battleLifeBuff != null)
            {
                if (battleLifeBuff.EndTime > Time.realtimeSinceStartup)
                {
                    var trnfBuff = m_trnfPanelBuff.Find("ImageBuffList/Grid/BuffItem:20");
                    trnfBuff.Find("Label").GetComponent<Text>().text = FormatTime(battleLifeBuff.EndTime - Time.realtimeSinceStartup);
                }
            }

            // Elixir slots 0 to 4 map to BuffItem:7 to BuffItem:11.
            if (Config.instance.SelectedPlayCharacter.ElixirList[0].EndTime > 0
                && Config.instance.SelectedPlayCharacter.ElixirList[0].EndTime > Time.realtimeSinceStartup)
            {
                var trnfBuff = m_trnfPanelBuff.Find("ImageBuffList/Grid/BuffItem:7");
                trnfBuff.Find("Label").GetComponent<Text>().text = FormatTime(Config.instance.SelectedPlayCharacter.ElixirList[0].EndTime - Time.realtimeSinceStartup);
            }

            if (Config.instance.SelectedPlayCharacter.ElixirList[1].EndTime > 0
                && Config.instance.SelectedPlayCharacter.ElixirList[1].EndTime > Time.realtimeSinceStartup)
            {
                var trnfBuff = m_trnfPanelBuff.Find("ImageBuffList/Grid/BuffItem:8");
                trnfBuff.Find("Label").GetComponent<Text>().text = FormatTime(Config.instance.SelectedPlayCharacter.ElixirList[1].EndTime - Time.realtimeSinceStartup);
            }

            if (Config.instance.SelectedPlayCharacter.ElixirList[2].EndTime > 0
                && Config.instance.SelectedPlayCharacter.ElixirList[2].EndTime > Time.realtimeSinceStartup)
            {
                var trnfBuff = m_trnfPanelBuff.Find("ImageBuffList/Grid/BuffItem:9");
                trnfBuff.Find("Label").GetComponent<Text>().text = FormatTime(Config.instance.SelectedPlayCharacter.ElixirList[2].EndTime - Time.realtimeSinceStartup);
            }

            if (Config.instance.SelectedPlayCharacter.ElixirList[3].EndTime > 0
                && Config.instance.SelectedPlayCharacter.ElixirList[3].EndTime > Time.realtimeSinceStartup)
            {
                var trnfBuff = m_trnfPanelBuff.Find("ImageBuffList/Grid/BuffItem:10");
                trnfBuff.Find("Label").GetComponent<Text>().text = FormatTime(Config.instance.SelectedPlayCharacter.ElixirList[3].EndTime - Time.realtimeSinceStartup);
            }

            if (Config.instance.SelectedPlayCharacter.ElixirList[4].EndTime > 0
                && Config.instance.SelectedPlayCharacter.ElixirList[4].EndTime > Time.realtimeSinceStartup)
            {
                var trnfBuff = m_trnfPanelBuff.Find("ImageBuffList/Grid/BuffItem:11");
                trnfBuff.Find("Label").GetComponent<Text>().text = FormatTime(Config.instance.SelectedPlayCharacter.ElixirList[4].EndTime - Time.realtimeSinceStartup);
            }

            for (int ii = 0; ii < 4; ++ii)
            {
                if (Config.instance.SelectedPlayCharacter.GuildBuffList[ii].EndTime > 0
                    && Config.instance.SelectedPlayCharacter.GuildBuffList[ii].EndTime > Time.realtimeSinceStartup)
                {
                    // Guild slot ii maps to BuffItem:16 to BuffItem:19.
                    _builder.Remove(0, _builder.Length).Append("ImageBuffList/Grid/BuffItem:").Append((ii + 16).ToString());
                    var obj = m_trnfPanelBuff.Find(_builder.ToString());
                    obj.Find("Label").GetComponent<Text>().text = FormatTime(Config.instance.SelectedPlayCharacter.GuildBuffList[ii].EndTime - Time.realtimeSinceStartup);
                }
            }

            if (goldBuff != null && goldBuff.EndTime > Time.realtimeSinceStartup)
            {
                var trnfBuff = m_trnfPanelBuff.Find("ImageBuffList/Grid/BuffItem:12");
                trnfBuff.Find("Label").GetComponent<Text>().text = FormatTime(goldBuff.EndTime - Time.realtimeSinceStartup);
            }

            if (diaBuff != null && diaBuff.EndTime > Time.realtimeSinceStartup)
            {
                var trnfBuff = m_trnfPanelBuff.Find("ImageBuffList/Grid/BuffItem:13");
                trnfBuff.Find("Label").GetComponent<Text>().text = FormatTime(diaBuff.EndTime - Time.realtimeSinceStartup);
            }

            if (arenaWinner != null && arenaWinner.EndTime > Time.realtimeSinceStartup)
            {
                var trnfBuff = m_trnfPanelBuff.Find("ImageBuffList/Grid/BuffItem:15");
                trnfBuff.Find("Label").GetComponent<Text>().text = FormatTime(arenaWinner.EndTime - Time.realtimeSinceStartup);
            }

            if (Config.instance.SelectedPlayCharacter.FullMoonBuff != null
                && Config.instance.SelectedPlayCharacter.FullMoonBuff.EndTime > Time.realtimeSinceStartup)
            {
                // The full-moon time is written to BuffItem:21 to BuffItem:25. Each lookup is
                // null-checked, so children missing from the grid are skipped.
                for (int ii = 1; ii <= 5; ++ii)
                {
                    _builder.Remove(0, _builder.Length).Append("ImageBuffList/Grid/BuffItem:").Append((ii + 20).ToString());
                    var trnfBuff = m_trnfPanelBuff.Find(_builder.ToString());
                    if (trnfBuff != null)
                    {
                        trnfBuff.Find("Label").GetComponent<Text>().text = FormatTime(Config.instance.SelectedPlayCharacter.FullMoonBuff.EndTime - Time.realtimeSinceStartup);
                    }
                }
            }

            if (guildBattleField != null && guildBattleField.EndTime > Time.realtimeSinceStartup)
            {
                var trnfBuff = m_trnfPanelBuff.Find("ImageBuffList/Grid/BuffItem:27");
                trnfBuff.Find("Label").GetComponent<Text>().text = FormatTime(guildBattleField.EndTime - Time.realtimeSinceStartup);
            }
        }

        // Both run every frame, whatever state the panels are in.
        ShowInventoryFullWarning();
        UpdateAssignSet(false);

        // FPS is averaged over updateInterval seconds by summing timeScale divided by deltaTime
        // each frame. For example, 30 frames at a deltaTime of 1/60 and a timeScale of 1 sum to
        // 1800, which divided by 30 gives "60 FPS".
        timeleft -= Time.deltaTime;
        accum += Time.timeScale / Time.deltaTime;
        ++frames;
        if (timeleft <= 0.0)
        {
            float fps = accum / frames;
            m_sFps = string.Format("{0} FPS", (int)fps);
            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0;
        }

        string sMinute;
        // The FP recovery countdown is clamped at zero, so an overdue recovery reads "00:00"
        // instead of a negative time.
        if ((Config.instance.SelectedPlayCharacter.FpAutoRecoveryRemainintTime - Time.realtimeSinceStartup) >= 0)
        {
            sMinute = FormatFPTime(Config.instance.SelectedPlayCharacter.FpAutoRecoveryRemainintTime - Time.realtimeSinceStartup);
        }
        else
        {
            sMinute = FormatFPTime(0);
        }

        m_trnfPanelCharacterInfo.Find("ImageFPTimer/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A02_TXT_166"], sMinute);
        
        // subquest timer
        if (m_nPopup == 0)
        {
            if (m_listSubQuestQueue.Count > 0)
            {
                var questType = (EnSubQuestType)DeQueueQuestPopup();
                switch (questType)
                {
                    case EnSubQuestType.Daily:
                        if (m_nPopup != 801)
                        {
                            OpenQuestPopup(1);
                        }
                        break;
                    case EnSubQuestType.Supression:
                        if (m_nPopup != 802)
                        {
                            OpenQuestPopup(2);
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Formats seconds as mm:ss with the hours dropped, so minutes wrap at 60. For example, 3725
    /// seconds becomes "02:05".
    /// </summary>
    string FormatFPTime(float fSec)
    {
        int iTimeMinute = Mathf.FloorToInt(fSec);
        int iHour = iTimeMinute / 3600;
        int iRemainTime = iTimeMinute % 3600;
        int iMinute = iRemainTime / 60;
        int iSeconds = iRemainTime % 60;

        return string.Format("{0}:{1}", iMinute.ToString("00"), iSeconds.ToString("00"));
    }

    /// <summary>
    /// Formats seconds as hh:mm:ss. For example, 3725 becomes "01:02:05". "00" sets only a minimum
    /// width, so 100 hours shows as "100:00:00".
    /// </summary>
    string FormatTime(float fSec)
    {
        int iTimeMinute = Mathf.FloorToInt(fSec);
        int iHour = iTimeMinute / 3600;
        int iRemainTime = iTimeMinute % 3600;
        int iMinute = iRemainTime / 60;
        int iSeconds = iRemainTime % 60;

        return string.Format("{0}:{1}:{2}", iHour.ToString("00"), iMinute.ToString("00"), iSeconds.ToString("00"));
    }

    /// <summary>
    /// Only the first button quits. The second button has no action.
    /// </summary>
    public void OpenQuitGamePopup()
    {
        Confirm(Config.instance.Dic["A99_TXT_001"], Config.instance.Dic["A99_BTN_001"], Config.instance.Dic["A99_BTN_002"], QuitGame, null);
    }

    void QuitGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// Builds a two-button modal with the given texts and callbacks and hands it to the shared
    /// ModalPanel instance. A null action leaves that button with no callback.
    /// </summary>
    public void Confirm(string message, string buttonText1, string buttonText2, UnityAction unityAction1, UnityAction unityAction2 = null)
    {
        ModalPanelDetails details = new ModalPanelDetails
        {
            question = message,

        };
        details.button1Details = new EventButtonDetails { buttonTitle = buttonText1, action = unityAction1 };
        details.button2Details = new EventButtonDetails { buttonTitle = buttonText2, action = unityAction2 };

        ModalPanel.Instance().NewChoice(details);
    }

    /// <summary>
    /// Same as Confirm, but only the first button is set up.
    /// </summary>
    public void Alert(string message, string buttonText, UnityAction unityAction = null)
    {
        ModalPanelDetails details = new ModalPanelDetails
        {
            question = message,
        };
        details.button1Details = new EventButtonDetails { buttonTitle = buttonText, action = unityAction };

        ModalPanel.Instance().NewChoice(details);
    }

    /// <summary>
    /// Takes the NPC id from the last four characters of npcName, so the name must be at least four
    /// characters long. That id is compared with the main quest's CompleteNpcId padded to four
    /// digits. For example, "Npc_0042" gives "0042", which matches CompleteNpcId 42.
    /// </summary>
    public void OnNpcDialogue(string npcName)
    {
        string sNpcId = string.Empty;
        bool bOpenRewardPopup = false;
        for (int ii = npcName.Length - 4; ii < npcName.Length; ++ii)
        {
            sNpcId += npcName[ii];
        }

        int iNpcId = Config.instance.SelectedPlayCharacter.MainQuest.CompleteNpcId;
        switch (Config.instance.SelectedPlayCharacter.MainQuest.Type)
        {
            // Type 1 requires ObjectiveCompleted to be false. Types 2 and 3 compare counts. Types
            // 4 to 6 require it to be true. Any other type never opens the reward popup.
            case 1:
                if (!Config.instance.SelectedPlayCharacter.MainQuest.ObjectiveCompleted && sNpcId == iNpcId.ToString("0000"))
                {
                    bOpenRewardPopup = true;
                }
                break;
            case 2:
                if (Config.instance.SelectedPlayCharacter.MainQuest.MonsterKilledCount >= Config.instance.SelectedPlayCharacter.MainQuest.MonsterCount
                    && sNpcId == iNpcId.ToString("0000"))
                {
                    bOpenRewardPopup = true;
                }
                break;
            case 3:
                if (Config.instance.SelectedPlayCharacter.MainQuest.HoldItemCount >= Config.instance.SelectedPlayCharacter.MainQuest.ItemCount
                    && sNpcId == iNpcId.ToString("0000"))
                {
                    bOpenRewardPopup = true;
                }
                break;
            case 4:
            case 5:
            case 6:
                if (Config.instance.SelectedPlayCharacter.MainQuest.ObjectiveCompleted && sNpcId == iNpcId.ToString("0000"))
                {
                    bOpenRewardPopup = true;
                }
                break;
        }

        if (bOpenRewardPopup)
        {
            OpenQuestRewardPopup(npcName);
        }
    }

    public void InitializeCharacterInfo()
    {
        _controller.InitializeCharacterInfo();
    }

    public void SetVIPLevel()
    {
        m_trnfPanelCharacterInfo.Find("TextVIP").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.VIPLevel.ToString();
    }

    /// <summary>
    /// Besides the label, a level change also updates the tradition warning and the level reward
    /// notice.
    /// </summary>
    public void SetLevel()
    {
        m_trnfPanelCharacterInfo.Find("TextLevel").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.TotalLevel.ToString();
        ShowTraditionWarning();
        NoticeLevelReward();
    }

    public void SetCharacterName()
    {
        m_trnfPanelCharacterInfo.Find("TextName").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Name;
    }

    /// <summary>
    /// "0#" pads the ids to at least two digits. For example, character 3 with face 12 loads
    /// "img_face_03_12" from the gui_game bundle.
    /// </summary>
    public void SetCharacterImage()
    {
        m_trnfPanelCharacterInfo.Find("ImageCharacter").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_game",
            "img_face_" + Config.instance.SelectedPlayCharacter.CharacterId.ToString("0#") + "_" + Config.instance.SelectedPlayCharacter.FaceId.ToString("0#"));
    }

    /// <summary>
    /// A negative HpBar is first seeded from Hp. If HpBar exceeds the total maximum, the real Hp is
    /// shown instead. For example, with a total of 1000, HpBar at 1200 and Hp at 900, the slider
    /// shows 0.9 and "900". With HpBar at 450, it shows 0.45 and "450".
    /// </summary>
    public void SetHP()
    {
        float fTotalHP = Config.instance.SelectedPlayCharacter.TotalMaxHp;
        if (Config.instance.SelectedPlayCharacter.HpBar < 0)
        {
            Config.instance.SelectedPlayCharacter.HpBar = Config.instance.SelectedPlayCharacter.Hp;
        }

        Slider sliderHP = m_trnfPanelCharacterInfo.Find("SliderHp").GetComponent<Slider>();
        if (Config.instance.SelectedPlayCharacter.HpBar > fTotalHP)
        {
            sliderHP.value = Config.instance.SelectedPlayCharacter.Hp * 1.0f / fTotalHP;

            sliderHP.transform.Find("Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Hp.ToString();
        }
        else
        {
            sliderHP.value = Config.instance.SelectedPlayCharacter.HpBar * 1.0f / fTotalHP;

            sliderHP.transform.Find("Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.HpBar.ToString();
        }

        ShowHpWarning();
    }

    public void SetFP()
    {
        Slider sliderFP = m_trnfPanelCharacterInfo.Find("SliderMp").GetComponent<Slider>();
        // The slider takes the Fp to MaxFp ratio, and the label shows "Fp / MaxFp".
        sliderFP.value = Config.instance.SelectedPlayCharacter.Fp * 1.0f / Config.instance.SelectedPlayCharacter.MaxFp;

        sliderFP.transform.Find("Text").GetComponent<Text>().text = string.Format("{0} / {1}", Config.instance.SelectedPlayCharacter.Fp, Config.instance.SelectedPlayCharacter.MaxFp);
    }

    public void SetExperience()
    {
        Slider sliderEXP = m_trnfPanelCharacterInfo.Find("SliderExp").GetComponent<Slider>();
        // ExperiencePercentage runs from 0 to 100 and is scaled to the slider's 0 to 1 range. The
        // label truncates, so 45.8 shows as "45%".
        sliderEXP.value = Config.instance.SelectedPlayCharacter.ExperiencePercentage / 100.0f;

        m_trnfPanelCharacterInfo.Find("TextExp").GetComponent<Text>().text = 
            string.Format("{0}%", ((int)Config.instance.SelectedPlayCharacter.ExperiencePercentage).ToString());
    }

    public void SetBattlePower()
    {
        // The battle power is inserted into the localized format string for key A02_TXT_001.
        m_trnfPanelCharacterInfo.Find("TextBattlePower").GetComponent<Text>().text = string.Format(Config.instance.Dic["A02_TXT_001"], Config.instance.SelectedPlayCharacter.BattlePower);
    }
}
