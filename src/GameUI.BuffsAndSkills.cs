/*
 * Builds and refreshes the in-game HUD's buff list, buff detail panel, skill buttons, skill-swap
 * popup and potion popup from the player data held in Config.instance. UpdateBuffs rebuilds one
 * toggle per active buff, and each toggle's listener calls OnSelectBuffItem with the same numeric
 * id to fill the detail panel, so the id scheme in both methods must stay in step. Pointer-down
 * and pointer-up handlers set the m_bDown and m_bPotionDown flags, and OpenSkillPopup and
 * OpenPotionPopup act only while those flags are set. Requests that change state, such as buying a
 * money buff or equipping a skill, are checked locally and then forwarded to _controller.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public partial class GameUI : MonoBehaviour
{
	/// <summary>
	/// Coroutine that closes the expanded bottom grid menu and restores the default HUD once the
	/// grid's closing animation has finished.
	/// </summary>
	IEnumerator CloseBottomGridMenu(Toggle toggle)
    {
        // Ends at once when the grid is already hidden, so neither the animation nor the HUD
        // restore runs twice.
        if (m_trnfPanelMenuBottom.Find("Grid").gameObject.activeSelf == false)
        {
            yield break;
        }
        // Waits for the 0.2-second closing animation, so the grid stays visible until the
        // animation is done.
        yield return m_trnfPanelMenuBottom.Find("Grid").GetComponent<BottomMenuAnimController>().EndCenterAnim(0.2f);
		m_trnfPanelMenuBottom.Find("Background").gameObject.SetActive(false);
        m_trnfPanelMenuBottom.Find("Image").gameObject.SetActive(false);
		m_trnfPanelMenuBottom.Find("Grid").gameObject.SetActive(false);
        m_trnfPanelMenuBottom.Find("Default").gameObject.SetActive(true);
        m_trnfJoystickImg.gameObject.SetActive(true);

        m_trnfPanelChat.gameObject.SetActive(true);
        // The Town scene gets the first right-bottom menu; any other scene gets the second
        // (battle) menu.
        if (SceneManager.GetActiveScene().name.Equals("Town") == true)
        {
            m_trnfPanelMenuRightBottom1.gameObject.SetActive(true);
        }
        else
        {
            m_trnfPanelMenuRightBottom2.gameObject.SetActive(true);

            // Battle skill buttons depend on the equipped weapon and level, so they are rebuilt
            // whenever the battle menu comes back.
            UpdateHeroSkills();
        }

        // Shows the toggle again after the grid has closed.
        toggle.gameObject.SetActive(true);
    }

    /// <summary>
    /// Passes the view controller through to _controller, which keeps the handlers.
    /// </summary>
    public void RegisterHandlers(ViewController controller)
    {
        _controller.RegisterHandlers(controller);
    }

    /// <summary>
    /// Hides both right-bottom menus together with the auto-play button.
    /// </summary>
    public void CloseRightBottomMenu()
    {
        m_trnfPanelMenuRightBottom1.gameObject.SetActive(false);
        m_trnfPanelMenuRightBottom2.gameObject.SetActive(false);

        ShowAutoPlayerButton(false);
    }

    /// <summary>
    /// The town and battle menus are set to opposite states. The auto-play button follows the
    /// battle menu, so showing the town menu hides it.
    /// </summary>
    public void ShowRightBottomTownMenu(bool bVisible = true)
    {
        m_trnfPanelMenuRightBottom1.gameObject.SetActive(bVisible);
        m_trnfPanelMenuRightBottom2.gameObject.SetActive(!bVisible);

        ShowAutoPlayerButton(!bVisible);
    }

    /// <summary>
    /// Mirror of ShowRightBottomTownMenu: the battle menu and the auto-play button share one state,
    /// and the town menu takes the opposite.
    /// </summary>
    public void ShowRightBottomBattleMenu(bool bVisible = true)
    {
        m_trnfPanelMenuRightBottom2.gameObject.SetActive(bVisible);
        ShowAutoPlayerButton(bVisible);
        m_trnfPanelMenuRightBottom1.gameObject.SetActive(!bVisible);
    }

    /// <summary>
    /// Removes the character's goods buffs and rebuilds the buff list.
    /// </summary>
    public void ClearGoodsBuffs()
    {
        // Records the battle power before the buffs are removed, ahead of the UpdateBuffs call
        // that refreshes the battle power display.
        SaveCurrentBattlePower();
        Config.instance.SelectedPlayCharacter.ClearGoodsBuffs();

        UpdateBuffs();
    }

    /// <summary>
    /// Clears the buff grid, then adds one toggle per active buff, each with a fixed icon id that
    /// OnSelectBuffItem also switches on. It then selects the first toggle, or hides the info panel
    /// when there are none, and refreshes set buffs, battle power, HP and the character popup.
    /// </summary>
    public void UpdateBuffs()
    {
        Transform trnfContent = m_trnfPanelBuff.Find("ImageBuffList/Grid");

        Toggle firstBuffToggle = null;
        // The child count is read once before destroying. Destroy takes effect only at the end of
        // the frame, so GetChild(i) still reaches every old item in this loop.
        int count = trnfContent.childCount;
        int nBuffCount = 0;

        //기존의 내용을 삭제 
        for (int i = 0; i < count; i++)
        {
            Destroy(trnfContent.GetChild(i).gameObject);
        }

        //버프 쌓기

        //칭호
        if (Config.instance.SelectedPlayCharacter.CurrentFame != null)
        {
            Toggle toggle = MakeBuffItem(trnfContent, 1);
            // Keeps only the first toggle created in this pass. Later buffs leave it unchanged, so
            // the toggle that opens selected follows the order of the checks below.
            firstBuffToggle = firstBuffToggle ?? toggle;
            nBuffCount++;
        }

        //업적
        if (Config.instance.SelectedPlayCharacter.CurrentAchieve != null)
        {
            Toggle toggle = MakeBuffItem(trnfContent, 2);
            firstBuffToggle = firstBuffToggle ?? toggle;
            nBuffCount++;
        }

        //VIP
        VIPLevel vipLevel = Config.instance.SelectedPlayCharacter.GetMyVIPLevel();
        if (vipLevel != null)
        {
            Toggle toggle = MakeBuffItem(trnfContent, 3);
            firstBuffToggle = firstBuffToggle ?? toggle;
            nBuffCount++;
        }

        //황금 보스전 버프 시간 체크
        BaseBuff bossBuff = Config.instance.SelectedPlayCharacter.BuffList.Find(a => a.AttrId == (int)ATTRIBUTES.GOLD_BATTLE_MONSTER_GOLD);
        // Timed buffs count as active only while EndTime is ahead of Time.realtimeSinceStartup.
        // For example, an EndTime of 500 at a realtime of 480 still shows the icon.
        if (bossBuff != null && bossBuff.EndTime > Time.realtimeSinceStartup)
        {
            Toggle toggle = MakeBuffItem(trnfContent, 4, true);
            firstBuffToggle = firstBuffToggle ?? toggle;
            nBuffCount++;
        }

        //재물 던전 버프 시간 체크
        BaseBuff gooldbf = Config.instance.SelectedPlayCharacter.BuffList.Find(a => a.AttrId == (int)ATTRIBUTES.GOLD_DUNGEON_PARTY_DROP);
        if (gooldbf != null && gooldbf.EndTime > Time.realtimeSinceStartup)
        {
            Toggle toggle = MakeBuffItem(trnfContent, 5, true);
            firstBuffToggle = firstBuffToggle ?? toggle;
            nBuffCount++;
        }

        //차원 던전 창시왕 버프
        BaseBuff dbfreward = Config.instance.SelectedPlayCharacter.BuffList.Find(a => a.AttrId == (int)ATTRIBUTES.DIMENSION_DUNGEON_CONTINUOUS_DAMAGE);
        if (dbfreward != null && dbfreward.EndTime > Time.realtimeSinceStartup)
        {
            // Uses icon id 20 even though the checks run in a different order. The icon order in
            // the grid comes from the order of the checks, not from the ids.
            Toggle toggle = MakeBuffItem(trnfContent, 20, true);
            firstBuffToggle = firstBuffToggle ?? toggle;
            nBuffCount++;
        }

        //월드채팅
        if (Config.instance.SelectedPlayCharacter.WorldBuff.Value > 0)
        {
            Toggle toggle = MakeBuffItem(trnfContent, 6);
            firstBuffToggle = firstBuffToggle ?? toggle;
            nBuffCount++;
        }

        //엘릭시르 갯수 체크
        if (Config.instance.SelectedPlayCharacter.ElixirList[0].EndTime > Time.realtimeSinceStartup)
        {
            // The five elixir slots are read by position: ElixirList[0] to ElixirList[4] map to
            // icons 7 to 11. The list needs at least five entries.
            Toggle toggle = MakeBuffItem(trnfContent, 7, true);
            firstBuffToggle = firstBuffToggle ?? toggle;
            nBuffCount++;
        }
        if (Config.instance.SelectedPlayCharacter.ElixirList[1].EndTime > Time.realtimeSinceStartup)
        {
            Toggle toggle = MakeBuffItem(trnfContent, 8, true);
            firstBuffToggle = firstBuffToggle ?? toggle;
            nBuffCount++;
        }
        if (Config.instance.SelectedPlayCharacter.ElixirList[2].EndTime > Time.realtimeSinceStartup)
        {
            Toggle toggle = MakeBuffItem(trnfContent, 9, true);
            firstBuffToggle = firstBuffToggle ?? toggle;
            nBuffCount++;
        }
        if (Config.instance.SelectedPlayCharacter.ElixirList[3].EndTime > Time.realtimeSinceStartup)
        {
            Toggle toggle = MakeBuffItem(trnfContent, 10, true);
            firstBuffToggle = firstBuffToggle ?? toggle;
            nBuffCount++;
        }
        if (Config.instance.SelectedPlayCharacter.ElixirList[4].EndTime > Time.realtimeSinceStartup)
        {
            Toggle toggle = MakeBuffItem(trnfContent, 11, true);
            firstBuffToggle = firstBuffToggle ?? toggle;
            nBuffCount++;
        }

        //황금던전 버프 시간 체크
        BaseBuff gBuff = Config.instance.SelectedPlayCharacter.GoldBuffList.Find(a => a.AttrId == (int)ATTRIBUTES.GOLD_BATTLE_MONSTER_GOLD);
        if (gBuff != null && gBuff.EndTime > Time.realtimeSinceStartup)
        {
            Toggle toggle = MakeBuffItem(trnfContent, 12, true);
            firstBuffToggle = firstBuffToggle ?? toggle;
            nBuffCount++;
        }

        //다이아몬드 던전 버프 시간 체크
        BaseBuff dBuff = Config.instance.SelectedPlayCharacter.DiaBuffList.Find(a => a.AttrId == (int)ATTRIBUTES.GOLD_BATTLE_MONSTER_GOLD);
        if (dBuff != null && dBuff.EndTime > Time.realtimeSinceStartup)
        {
            Toggle toggle = MakeBuffItem(trnfContent, 13, true);
            firstBuffToggle = firstBuffToggle ?? toggle;
            nBuffCount++;
        }

        //PVP 버프 시간 체크
        BaseBuff pvpBuff = Config.instance.Arena.ArenaWinnerBuffList[0];
        // Only the first arena winner buff decides whether the PVP icon 15 appears.
        // OnSelectBuffItem then lists the whole arena list.
        if (pvpBuff != null && pvpBuff.EndTime > Time.realtimeSinceStartup)
        {
            Toggle toggle = MakeBuffItem(trnfContent, 15, true);
            firstBuffToggle = firstBuffToggle ?? toggle;
            nBuffCount++;
        }

        //길드 버프 시간체크
        for (int i = 16; i < 20; i++)
        {
            // The loop index is both the icon id and the list offset. For example, i = 17 checks
            // GuildBuffList[1] and creates icon 17, so GuildBuffList needs at least four entries.
            if (Config.instance.SelectedPlayCharacter.GuildBuffList[i - 16].EndTime > Time.realtimeSinceStartup)
            {
                Toggle toggle = MakeBuffItem(trnfContent, i, true);
                firstBuffToggle = firstBuffToggle ?? toggle;
                nBuffCount++;
            }
        }

        //보름달 버프 시간체크
        if (Config.instance.SelectedPlayCharacter.FullMoonBuff != null && Config.instance.SelectedPlayCharacter.FullMoonBuff.EndTime > Time.realtimeSinceStartup)
        {
            // The icon id is the full-moon buff id plus 20. For example, id 3 becomes icon 23;
            // details are handled for icons 21-26.
            Toggle toggle = MakeBuffItem(trnfContent, Config.instance.SelectedPlayCharacter.FullMoonBuffId + 20, true);
            firstBuffToggle = firstBuffToggle ?? toggle;
            nBuffCount++;

            // The player HUD is refreshed only when a full-moon buff is active.
            UpdatePlayerHUD();
        }

        //길드 영지전 버프시간체크
        if (Config.instance.GuildBattlefield.GuildBattlefieldWinnerBuffList[0].EndTime > Time.realtimeSinceStartup)
        {
            // The guild battlefield icon is id 27. OnSelectBuffItem handles it through
            // UI_ID.BUFF_GUILD_BATTLEFIELD, so the two values have to match.
            Toggle toggle = MakeBuffItem(trnfContent, 27, true);
            firstBuffToggle = firstBuffToggle ?? toggle;
            nBuffCount++;
        }


        // Passes the total number of icons created in this pass, which is zero when no buff is
        // active.
        SetBuff(nBuffCount);
        if (firstBuffToggle == null)
        {
            m_trnfPanelBuff.Find("ImageBuffInfo").gameObject.SetActive(false);
        }
        else
        {
            // Turning the first toggle on fires its onValueChanged listener from MakeBuffItem, so
            // the detail panel is filled for that buff without any click.
            firstBuffToggle.isOn = true;
        }
        // Set buffs are refreshed after the list is built. The false argument is passed straight
        // to UpdateSetBuff together with the toast callback.
        Config.instance.SelectedPlayCharacter.UpdateSetBuff(DisplayToastMessage, false);

        // Battle power is recalculated and shown only while the chapter is not complete. HP is
        // refreshed in both cases.
        if (_controller.ChapterComplete == false)
        {
            DisplayBattlePower();
            SetBattlePower();
        }
        SetHP();

        // The character popup is refreshed only when one has been created.
        if (m_popCharcCtrl != null)
        {
            m_popCharcCtrl.UpdateCurrentDiaplay();
        }
    }

    /// <summary>
    /// Creates one buff icon toggle under the grid. The id picks the sprite, and the selection
    /// listener passes the same id to OnSelectBuffItem.
    /// </summary>
    Toggle MakeBuffItem(Transform trnfParnt, int nId, bool bTimer = false)
    {
        Transform trnfBuffItem = Instantiate(m_trnfBuffItemPref, new Vector3(0, 0, 0), Quaternion.identity) as Transform;
        trnfBuffItem.name = "BuffItem:" + nId;
        trnfBuffItem.SetParent(trnfParnt);

        trnfBuffItem.localEulerAngles = new Vector3(0, 0, 0);
        trnfBuffItem.localPosition = new Vector3(0, 0, 0);
        trnfBuffItem.localScale = new Vector3(1, 1, 1);
        // The id is padded to two digits, so id 7 loads "ico_buff_07" and id 27 loads
        // "ico_buff_27".
        trnfBuffItem.Find("Background").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_game", "ico_buff_" + nId.ToString("00"));

        // The Label child is shown only for timed buffs.
        trnfBuffItem.Find("Label").gameObject.SetActive(bTimer);

        Toggle toggle = trnfBuffItem.GetComponent<Toggle>();
        // Joining the grid's ToggleGroup keeps only one buff selected at a time.
        toggle.group = trnfParnt.GetComponent<ToggleGroup>();
        // Reacts only when the toggle turns on, so the toggle that the group turns off does not
        // reload the panel.
        toggle.onValueChanged.AddListener((bool a) => 
        {
            if (a)
            {
                OnSelectBuffItem(nId);
            }
        });

        return toggle;
    }

    /// <summary>
    /// Fills the buff info panel for one icon id. It reads the name and description from the
    /// dictionary, gathers that id's buff list, and adds one text row per entry. Guild buffs (16 to
    /// 19) and the world buff (6) instead get a single row built from their own data.
    /// </summary>
    void OnSelectBuffItem(int nId)
    {
        m_trnfPanelBuff.Find("ImageBuffInfo").gameObject.SetActive(true);
        Transform trnfInfo = m_trnfPanelBuff.Find("ImageBuffInfo");
        Transform trnfContent = trnfInfo.Find("Buffs");

        //기존의 내용을 삭제 
        int count = trnfContent.childCount;
        // The count is read once for the same reason as in UpdateBuffs: destroyed rows remain
        // until the end of the frame.
        for (int i = 0; i < count; i++)
        {
            Destroy(trnfContent.GetChild(i).gameObject);
        }

        // Text keys come from the two-digit id. For id 5 the name key is "BUFF_TXT_05_01" and the
        // description key is "BUFF_TXT_05_02".
        string strBuffName = Config.instance.Dic["BUFF_TXT_" + nId.ToString("00") + "_01"];
        string strBuffDes = Config.instance.Dic["BUFF_TXT_" + nId.ToString("00") + "_02"];

        List<BaseBuff> listBuffs = null;
        switch (nId)
        {
            case 1:
                {
                    // For ids 1, 2, 3, 4, 5 and 20, the description text is a format string that
                    // gets one value: a title, the VIP level, or a dictionary name.
                    strBuffDes = string.Format(strBuffDes, Config.instance.SelectedPlayCharacter.CurrentFame.Title);

                    listBuffs = Config.instance.SelectedPlayCharacter.CurrentFame.FameBuffList;
                    break;
                }
            case 2:
                {
                    strBuffDes = string.Format(strBuffDes, Config.instance.SelectedPlayCharacter.CurrentAchieve.Title);

                    listBuffs = Config.instance.SelectedPlayCharacter.CurrentAchieve.AchieveBuffList;
                    break;
                }
            case 3:
                {
                    VIPLevel vipLevel = Config.instance.SelectedPlayCharacter.GetMyVIPLevel();
                    // When the character has no VIP level, listBuffs stays null here.
                    if (vipLevel != null)
                    {
                        strBuffDes = string.Format(strBuffDes, vipLevel.VipLevel);

                        listBuffs = vipLevel.VipLevelBuffList;
                    }

                    break;
                }
            case 4:
                {
                    strBuffDes = string.Format(strBuffDes, Config.instance.Dic["S-BUFF_NAME_002"]);

                    // Shows both the gold and the experience attributes of this buff, while
                    // UpdateBuffs tests only the gold attribute to decide if the icon appears.
                    listBuffs = Config.instance.SelectedPlayCharacter.BuffList.FindAll(a => a.AttrId == (int)ATTRIBUTES.GOLD_BATTLE_MONSTER_GOLD || a.AttrId == (int)ATTRIBUTES.GOLD_BATTLE_MONSTER_EXP);
                    break;
                }
            case 5:
                {
                    strBuffDes = string.Format(strBuffDes, Config.instance.Dic["S-BUFF_NAME_001"]);

                    listBuffs = Config.instance.SelectedPlayCharacter.BuffList.FindAll(a => a.AttrId == (int)ATTRIBUTES.GOLD_DUNGEON_PARTY_DROP || a.AttrId == (int)ATTRIBUTES.GOLD_DUNGEON_PARTY_DROP_RATE);
                    break;
                }
            case 20:
                {
                    strBuffDes = string.Format(strBuffDes, Config.instance.Dic["S-BUFF_NAME_003"]);

                    listBuffs = Config.instance.SelectedPlayCharacter.BuffList.FindAll(a => a.AttrId == (int)ATTRIBUTES.DIMENSION_DUNGEON_CONTINUOUS_DAMAGE);
                    break;
                }
            case 6:
                {
                    // The world buff is a single object, so it is wrapped in a one-item list to
                    // fit listBuffs.
                    List<BaseBuff> wrapBuff = new List<BaseBuff>();
                    wrapBuff.Add(Config.instance.SelectedPlayCharacter.WorldBuff);
                    listBuffs = wrapBuff;
                    break;
                }
            case 7:
                {
                    // Each elixir icon lists only the elixir entries with its own attribute, one
                    // attribute per icon id from 7 to 11.
                    listBuffs = Config.instance.SelectedPlayCharacter.ElixirList.FindAll(a => a.AttrId == (int)ATTRIBUTES.GROW_UP_HERO_ATTACK);
                    break;
                }
            case 8:
                {
                    listBuffs = Config.instance.SelectedPlayCharacter.ElixirList.FindAll(a => a.AttrId == (int)ATTRIBUTES.GROW_UP_HERO_HP);
                    break;
                }
            case 9:
                {
                    listBuffs = Config.instance.SelectedPlayCharacter.ElixirList.FindAll(a => a.AttrId == (int)ATTRIBUTES.GROW_UP_HERO_ARMOR);
                    break;
                }
            case 10:
                {
                    listBuffs = Config.instance.SelectedPlayCharacter.ElixirList.FindAll(a => a.AttrId == (int)ATTRIBUTES.GROW_UP_HERO_EXP);
                    break;
                }
            case 11:
                {
                    listBuffs = Config.instance.SelectedPlayCharacter.ElixirList.FindAll(a => a.AttrId == (int)ATTRIBUTES.FORCE_SESSION_DROP);
                    break;
                }
            case 12:
                {
                    // The gold and diamond dungeon icons list their whole buff lists, while
                    // UpdateBuffs checks only one attribute in each to show the icon.
                    listBuffs = Config.instance.SelectedPlayCharacter.GoldBuffList;
                    break;
                }
            case 13:
                {
                    listBuffs = Config.instance.SelectedPlayCharacter.DiaBuffList;
                    break;
                }
            case 15:
                {
                    // Lists every arena winner buff, not only the first entry checked in
                    // UpdateBuffs.
                    listBuffs = Config.instance.Arena.ArenaWinnerBuffList;
                    break;
                }
            // All full-moon variants show the same single current full-moon buff.
            case 21:
            case 22:
            case 23:
            case 24:
            case 25:
                {
                    //보름달 이벤트
                    listBuffs = new List<BaseBuff>();
                    listBuffs.Add(Config.instance.SelectedPlayCharacter.FullMoonBuff);

                    break;
                }
            case 26:
                {
                    listBuffs = new List<BaseBuff>();
                    listBuffs.Add(Config.instance.SelectedPlayCharacter.FullMoonBuff);
                    break;
                }
            // Matches the icon id 27 created in UpdateBuffs through the UI_ID constant.
            case (int)UI_ID.BUFF_GUILD_BATTLEFIELD:
                {
                    listBuffs = Config.instance.GuildBattlefield.GuildBattlefieldWinnerBuffList;
                    break;
                }
        }
        
        trnfInfo.Find("TextBuffName").GetComponent<Text>().text = strBuffName;
        trnfInfo.Find("TextBuffDes").GetComponent<Text>().text = strBuffDes;

        // Guild icon ids have no case in the switch. Their single row is built from the guild buff
        // definitions and the character's guild buff values.
        if (nId >= 16 && nId < 20)
        {
            // Guild buff definitions are numbered from 1, so icon 16 finds BuffId 1 and icon 19
            // finds BuffId 4.
            GuildBuff buff = Config.instance.GuildBuffList.Find(a => a.BuffId == nId - 16 + 1);

            Transform trnfBuffItem = Instantiate(m_trnfBuffTxtPref, new Vector3(0, 0, 0), Quaternion.identity) as Transform;
            trnfBuffItem.name = "BuffText:" + nId;
            trnfBuffItem.SetParent(trnfContent);

            trnfBuffItem.localEulerAngles = new Vector3(0, 0, 0);
            trnfBuffItem.localPosition = new Vector3(0, 0, 0);
            trnfBuffItem.localScale = new Vector3(1, 1, 1);
            trnfBuffItem.GetComponent<Text>().text = buff.Name;
            // The value is stored as a multiplier. For example, 1.15 becomes (1.15 - 1) * 100 and
            // shows as "15.00%".
            trnfBuffItem.Find("Text").GetComponent<Text>().text = ((Config.instance.SelectedPlayCharacter.GuildBuffList[nId - 16].Value - 1) * 100).ToString("0.00") + "%";
        }
        else if (nId == 6)
        {
            Transform trnfBuffItem = Instantiate(m_trnfBuffTxtPref, new Vector3(0, 0, 0), Quaternion.identity) as Transform;
            trnfBuffItem.name = "BuffText:" + nId;
            trnfBuffItem.SetParent(trnfContent);

            trnfBuffItem.localEulerAngles = new Vector3(0, 0, 0);
            trnfBuffItem.localPosition = new Vector3(0, 0, 0);
            trnfBuffItem.localScale = new Vector3(1, 1, 1);
            trnfBuffItem.GetComponent<Text>().text = Config.instance.Dic["W-BUFF_TXT_01"];
            // The world buff value is shown as a percentage directly, with no conversion. A value
            // of 5 shows as "5.00%".
            trnfBuffItem.Find("Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.WorldBuff.Value.ToString("0.00") + "%";
        }
        else
        {
            // Adds one row per buff in listBuffs, so an empty list leaves the panel with only the
            // name and description.
            for (int i = 0; i < listBuffs.Count; i++)
            {
                Transform trnfBuffItem = Instantiate(m_trnfBuffTxtPref, new Vector3(0, 0, 0), Quaternion.identity) as Transform;
                trnfBuffItem.name = "BuffText:" + nId;
                trnfBuffItem.SetParent(trnfContent);

                trnfBuffItem.localEulerAngles = new Vector3(0, 0, 0);
                trnfBuffItem.localPosition = new Vector3(0, 0, 0);
                trnfBuffItem.localScale = new Vector3(1, 1, 1);
                // Id 11 rows use a fixed dictionary label instead of each buff's own name.
                if (nId == 11)
                {
                    trnfBuffItem.GetComponent<Text>().text = Config.instance.Dic["A02_TXT_168"];
                }
                else
                {
                    trnfBuffItem.GetComponent<Text>().text = listBuffs[i].Name;
                }                
                // The attribute id decides how Config formats the value.
                trnfBuffItem.Find("Text").GetComponent<Text>().text = Config.instance.FormatAttributeValue(listBuffs[i].AttrId, listBuffs[i].Value);
            }
        }
    }

	/// <summary>
	/// Checks that the player can pay for the money buff, shows a toast and stops if not, and
	/// otherwise saves battle power and sends the purchase through _controller.
	/// </summary>
	public void SendMoneyBuffUse (int nBuffId)
    {
        MoneyBuff buff = Config.instance.MoneyBuffList.Find(a => a.BuffId == nBuffId);
        // Buff id 1 is paid in gold, and every other id is paid in diamonds (Dia).
        if (nBuffId == 1)
        {
            if (buff.Price > Config.instance.SelectedPlayCharacter.TotalGold)
            {
                DisplayToastMessage(Config.instance.Dic["A06_TXT_009"], (int)WEB_MESSAGE.NONE, ToastPosition.Center);
                
                return;
            }
        }
        else
        {
            if (buff.Price > Config.instance.SelectedPlayCharacter.Dia)
            {
                DisplayToastMessage(Config.instance.Dic["A02_TXT_062"], (int)WEB_MESSAGE.NONE, ToastPosition.Center);
                return;
            }
        }
        // Records the battle power before the request is sent. It runs only after the balance
        // check has passed.
        SaveCurrentBattlePower();

        // The purchase is sent through _controller.
        _controller.SendMoneyBuffUse(nBuffId);
    }

	/// <summary>
	/// Rebuilds the buff list after a money buff has been used.
	/// </summary>
	public void UpdateMoneyBuffUse ()
    {
        UpdateBuffs();
    }

    /// <summary>
    /// Rebuilds the battle skill buttons and the attack button icon. The buttons depend on the
    /// unlocked slot count, each skill's level and slot, and whether the equipped weapon can be
    /// worn.
    /// </summary>
    public void UpdateHeroSkills()
    {
        EquippedHeroGear weapon = Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find(a => a.HeroGear.EquippedSlotId == (int)EQUIP_SLOT.HERO_WEAPON);
        AccountHeroSkill skill = null;

        bool bCanSkill = true;
        // Without a weapon, bCanSkill stays true, but the skill buttons are still disabled below
        // because weapon is null.
        if (weapon != null)
        {
            bCanSkill = Config.instance.SelectedPlayCharacter.IsWearable(weapon.HeroGear);
        }

        // The attack icon name is built from the character id minus one, and a digit is added
        // after the slot loop.
        string equippedWeapon = "b_sk_" + (Config.instance.SelectedPlayCharacter.CharacterId - 1);

        //획득한 스킬의 갯수에 따라 스킬 슬롯의 사용 유무 설정
        int skillSlotCount = Config.instance.SelectedPlayCharacter.GetSkillSlotCount();

        // The first skillSlotCount of the four buttons are shown with an empty image, and the rest
        // are hidden. For example, a count of 2 shows ButtonSkill0 and ButtonSkill1.
        for (int i = 0; i < 4; i++)
        {
            if (i < skillSlotCount)
            {
                Transform trnfActionIcon = m_trnfPanelMenuRightBottom2.Find("ButtonSkill" + i);
                trnfActionIcon.gameObject.SetActive(true);
                m_trnfPanelMenuRightBottom2.Find("ButtonSkill" + i + "/Image").gameObject.SetActive(false);
            }
            else
            {
                Transform trnfActionIcon = m_trnfPanelMenuRightBottom2.Find("ButtonSkill" + i);
                trnfActionIcon.gameObject.SetActive(false);
            }
        }

        //공격버튼
        if (weapon != null && weapon.HeroGear.GearType % 2 == 0)
        {
            // An even gear type adds "1" and any other case adds "0". For example, CharacterId 2
            // with GearType 4 gives "b_sk_11", and with no weapon it gives "b_sk_10".
            equippedWeapon += "1";
        }
        else
        {
            equippedWeapon += "0";
        }

        // Reads the first five entries of AccountHeroSkillList, so the list needs at least five
        // entries.
        for (int i = 0; i < 5; i++)
        {
            skill = Config.instance.SelectedPlayCharacter.AccountHeroSkillList[i];
            // A skill is shown only when its required level has been reached and it has a slot
            // (SlotId of 0 or more). Its icon goes on the button that matches its SlotId.
            if (skill.HeroSkill.RequiredHeroLevel <= Config.instance.SelectedPlayCharacter.TotalLevel && skill.SlotId > -1)
            {
                Transform trnfActionIcon = m_trnfPanelMenuRightBottom2.Find("ButtonSkill" + skill.SlotId);

                trnfActionIcon.gameObject.SetActive(true);
                trnfActionIcon.Find("Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_skills", "sk_" + skill.HeroSkillId.ToString("00"));

                // With no weapon, or a weapon that cannot be worn, the button cannot be pressed
                // and its icon is drawn at 30 percent opacity.
                if (weapon == null || bCanSkill == false)
                {
                    trnfActionIcon.GetComponent<Button>().interactable = false;
                    trnfActionIcon.Find("Image").GetComponent<Image>().color = new Color(1, 1, 1, 0.3f);
                }
                else
                {
                    trnfActionIcon.GetComponent<Button>().interactable = true;
                    trnfActionIcon.Find("Image").GetComponent<Image>().color = new Color(1, 1, 1, 1);
                }

                trnfActionIcon.Find("Image").gameObject.SetActive(true);
            }
        }

        //Action Slot 의 번호에 따라 스킬아이템 이미지 배정
        m_trnfPanelMenuRightBottom2.Find("ButtonAction/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_skills", equippedWeapon);
    }

    //스킬 변경 팝업
    public void UpdateSkillPopup()
    {
        AccountHeroSkill skill = null;

        // Hides all five popup buttons and their check marks before the unlocked skills are shown
        // again.
        for (int i = 0; i < 5; i++)
        {
            m_trnfPanelSkill.Find("Background/ButtonSkill" + i).gameObject.SetActive(false);
            m_trnfPanelSkill.Find("Background/ButtonSkill" + i + "/ImageCheck").gameObject.SetActive(false);
        }

        for (int i = 0; i < 5; i++)
        {
            skill = Config.instance.SelectedPlayCharacter.AccountHeroSkillList[i];
            // In this popup, a skill's button index is its position in AccountHeroSkillList, not
            // its slot. ChangeSkill receives that same position.
            if (skill.HeroSkill.RequiredHeroLevel <= Config.instance.SelectedPlayCharacter.TotalLevel)
            {
                Transform trnfActionIcon = m_trnfPanelSkill.Find("Background/ButtonSkill" + i);
                trnfActionIcon.gameObject.SetActive(true);
                trnfActionIcon.Find("Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_skills", "sk_" + skill.HeroSkillId.ToString("00"));
                trnfActionIcon.Find("TextLevel").GetComponent<Text>().text = string.Format(Config.instance.Dic["A02_TXT_028"], skill.Level);
                trnfActionIcon.Find("TextName").GetComponent<Text>().text = skill.HeroSkill.Name;
            }
        }
    }

    /// <summary>
    /// Fills and shows the potion list, but only while m_bPotionDown is set from the pointer-down
    /// handler. It clears the flag, so one press opens the list once.
    /// </summary>
    public void OpenPotionPopup(int nIndex)
    {
		Transform trnfContent = m_trPanelPotion.Find("Background/ScrollView/Viewport/Content");
		GameObject goPref = Config.instance.LoadBundleAsset<GameObject>("gui_game", "Potion");

		// The flag is cleared right away, so another call before the next pointer-down does
		// nothing.
		if (m_bPotionDown)
        {
            m_trPanelPotion.gameObject.SetActive(true);
            m_bPotionDown = false;

            //아이템 리스트 전체 중에서 포션 타입(포션)을 걸러냄
            List<Item> itemListPotion = Config.instance.ItemList.FindAll(item => item.ItemType == 1);

            if (itemListPotion.Count == 0)
            {
				m_trPanelPotion.Find("Background/ScrollView/TextNoPotion").gameObject.SetActive(true);
                return;
            }
            m_trPanelPotion.Find("Background/ScrollView/TextNoPotion").gameObject.SetActive(false);

            // Sorts potions by ascending ItemId, so entries always appear in the same order.
            itemListPotion.Sort(delegate (Item a, Item b)
            {
                if (a.ItemId > b.ItemId)
                {
                    return 1;
                }
                else if (a.ItemId < b.ItemId)
                {
                    return -1;
                }

                return 0;
            });

            //포션을 갯수만큼 세트
            for (int i = 0; i < itemListPotion.Count; i++)
            {
                // Potions the player does not own, or that cannot be used manually, are skipped.
                // Names come from the sorted index, so they can have gaps such as Potion1 and
                // Potion3.
                int nItemId = itemListPotion[i].ItemId;
                int nCount = Config.instance.SelectedPlayCharacter.GetInventoryItemCount(nItemId);
                //0이면 갯수가 없으므로 넘어감., 혹은 수동으로 사용할 수 없는 포션타입이면 넘어감
                if (nCount <= 0 || Config.instance.ItemList.Find(item => item.ItemId == nItemId).ManualUseEnabled == false)
                {
                    continue;
                }

				Transform trnf = Instantiate(goPref).transform;
				RectTransform rectTrnf = trnf.GetComponent<RectTransform>();
                // Old entries are removed only by ClosePotionPopup, so the popup must be closed
                // between openings, or new entries are added after the old ones.
                rectTrnf.name = "Potion" + (i + 1);
				rectTrnf.SetParent(trnfContent);
				rectTrnf.localEulerAngles = new Vector3(0, 0, 0);
				rectTrnf.anchoredPosition3D = new Vector3(0, 0, 0);
				rectTrnf.localScale = new Vector3(1, 1, 1);

                trnf.GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + itemListPotion[i].ItemId.ToString("0000"));

				trnf.Find("TextCount").GetComponent<Text>().text = nCount.ToString();

				// Removes any listeners already on the button before adding the click handler.
				trnf.GetComponent<Button>().onClick.RemoveAllListeners();
				trnf.GetComponent<Button>().onClick.AddListener(() => 
				{
                    // A click sends the potion setting only when nIndex is not zero. The popup
                    // closes in every case.
                    if (nIndex != 0)
                    {
                        SendPotionSetting(nItemId);
                    }					
					ClosePotionPopup();
				});
            }
        }
    }

	/// <summary>
	/// Arms OpenPotionPopup. The pointer-up handler disarms it.
	/// </summary>
	public void OnPotionPointerDown ()
    {
		m_bPotionDown = true;
	}

	public void OnPotionPointerUp ()
    {
		m_bPotionDown = false;
	}

	/// <summary>
	/// Destroys every potion entry and hides the panel, so the next opening starts from an empty
	/// list.
	/// </summary>
	public void ClosePotionPopup ()
    {
		Transform trnfContent = m_trPanelPotion.Find("Background/ScrollView/Viewport/Content");
		int count = trnfContent.childCount;

		for (int i = 0; i < count; i++)
        {
			Destroy(trnfContent.GetChild(i).gameObject);
		}

		m_trPanelPotion.gameObject.SetActive (false);
	}

    //For Skill Popup
    public void OpenSkillPopup(int nIdx)
    {
        // Works only while the skill button is held (m_bDown) and the popup is closed. This also
        // stops the popup from opening again while it is visible.
        if (m_bDown == true && m_trnfPanelSkill.gameObject.activeSelf == false)
        {
            //스킬 버튼을 누름
            AccountHeroSkill skill = Config.instance.SelectedPlayCharacter.GetAccountHeroSkillBySlotId(nIdx);
            if (skill != null)
            {
                // Any cooldown left blocks the popup. For example, 3 seconds left on a 10-second
                // skill gives 0.3, so the method returns. An empty slot skips the check.
                float remainCool = skill.RemainCoolTime / skill.HeroSkill.CoolTime;
                if (remainCool > 0)
                {
                    Debug.Log("Skill is cool time.");
                    return;
                }
            }

            // The pressed slot becomes the destination that ChangeSkill uses later and that DesIdx
            // returns.
            m_nDesSkillIdx = nIdx;
            m_trnfPanelSkill.gameObject.SetActive(true);

            // Only checks 0 to 3 are cleared here. When the slot has a skill, the loop below
            // clears all five.
            for (int i = 0; i < 4; i++)
            {
                m_trnfPanelSkill.Find("Background/ButtonSkill" + i + "/ImageCheck").gameObject.SetActive(false);
            }

            //선택된 스킬을 체크 표시
            AccountHeroSkill selSkill = Config.instance.SelectedPlayCharacter.GetAccountHeroSkillBySlotId(nIdx);
            if (selSkill != null)
            {
                int nSlotIdx = Config.instance.SelectedPlayCharacter.GetSkillIndex(selSkill);
                Debug.Log("SLOT ID:" + selSkill.SlotId + ":" + nSlotIdx);

                for (int i = 0; i < 5; i++)
                {
                    m_trnfPanelSkill.Find("Background/ButtonSkill" + i + "/ImageCheck").gameObject.SetActive(false);
                    // The check mark goes on button nSlotIdx % 5. For example, an index of 7 marks
                    // ButtonSkill2.
                    if (nSlotIdx % 5 == i)
                    {
                        m_trnfPanelSkill.Find("Background/ButtonSkill" + i + "/ImageCheck").gameObject.SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Gives read access to the skill-swap popup panel.
    /// </summary>
    public Transform SkillPopup
    {
        get { return m_trnfPanelSkill; }
    }

    /// <summary>
    /// The destination slot chosen by the last successful OpenSkillPopup.
    /// </summary>
    public int DesIdx
    {
        get { return m_nDesSkillIdx; }
    }

    public void OnSkillPointerDown()
    {
        // Without a weapon, a toast is shown, but m_bDown is still set, so the popup can still
        // open.
        if (Config.instance.SelectedPlayCharacter.GetEquippedHeroGear((int)EQUIP_SLOT.HERO_WEAPON) == null)
        {
            DisplayToastMessage(Config.instance.Dic["A02_TXT_083"], (int)WEB_MESSAGE.NONE, ToastPosition.Center);
        }

        m_bDown = true;
    }

    /// <summary>
    /// Disarms OpenSkillPopup until the next pointer-down.
    /// </summary>
    public void OnSkillPointerUp()
    {
        m_bDown = false;
    }

    public void CloseSkillPopup()
    {
        m_trnfPanelSkill.gameObject.SetActive(false);
    }

    /// <summary>
    /// Puts the chosen skill into the slot stored by OpenSkillPopup. The request is sent only when
    /// the skill is not already in that slot.
    /// </summary>
    public void ChangeSkill(int nIdx)
    {
        Debug.Log("ChangeSkill : " + nIdx + ":::::::::::::: m_nDesSkillIdx : " + m_nDesSkillIdx);

        //src swap dest
        AccountHeroSkill skill = null;
        // nIdx is a position in AccountHeroSkillList, which matches the button index used in
        // UpdateSkillPopup.
        skill = Config.instance.SelectedPlayCharacter.AccountHeroSkillList[nIdx];
        Debug.Log("SLOT ID " + skill.SlotId);

        if (skill != null)
        {
            // Uses the same cooldown test as OpenSkillPopup. A skill that is still cooling down is
            // not swapped, and the popup stays open.
            float remainCool = skill.RemainCoolTime / skill.HeroSkill.CoolTime;
            if (remainCool > 0)
            {
                return;
            }
        }

        // Records the chosen source index before the popup closes.
        m_nSrcSkillIdx = nIdx;

        CloseSkillPopup();
        Debug.Log(skill.SlotId + ":" + m_nDesSkillIdx);
        // For example, with destination slot 2 and a skill whose SlotId is 0, SendEquipSkill(2,
        // HeroSkillId) is sent. If SlotId is already 2, nothing is sent.
        if (skill.SlotId != m_nDesSkillIdx)
        {
            _controller.SendEquipSkill(m_nDesSkillIdx, skill.HeroSkillId);
        }
    }
}
