/*
 * Drives the guild dungeon page of the guild popup. EntryAction wires the navigation buttons and
 * the tab toggle. The tab's first activation builds the dungeon display, requests the dungeon list
 * and starts a countdown to the next Monday. The list reply fills paged boss cards through
 * UpdateGuildDungeonList. A card click records the chosen dungeon in _challengeDungeon and then
 * requests its details. UpdateGuildDungeonInfo relies on that field to show the boss model, HP bar
 * and damage ranking, and its entrance button sends the enter request. All requests go through the
 * parent PopupGuildControl, and all views live in display slot 0.
 */
using ClientCommon;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupGuildDungeonControl : MonoBehaviour
{
    /// <summary>
    /// Last scroll page mirrored into the indicator toggles; OnSettingScrollSnap compares against
    /// it so a repeated page number does nothing.
    /// </summary>
    int m_nNowPage = 0;    

    /// <summary>
    /// Number of child sections Section0 to Section3 on the dungeon display; the list and info
    /// views each loop over all of them to show or hide them.
    /// </summary>
    private readonly int _sectionCount = 4;
    /// <summary>
    /// Parallel arrays indexed like _assetNames: the prefabs, loaded lazily or by LoadResource, and
    /// the display instances ChangeDisplay makes from them. EntryAction sizes both, so it must run
    /// before anything indexes them.
    /// </summary>
    private UnityEngine.GameObject[] _displayPrefabs;
    private string[] _assetNames = new string[] { "DisplayGuildDungeon" };
    private UnityEngine.Transform[] _displays;
    private enum State
    {
        DungeonList,
        DungeonInfo,
    }
    /// <summary>
    /// Dungeon picked by the last challenge click. It is set before the info request so the reply
    /// handler can look up its spawn monster.
    /// </summary>
    private GuildDungeon _challengeDungeon;
    private PopupGuildControl m_guildControl;

    
    /// <summary>
    /// The one boss model in the info view; CreateModel destroys the previous one before making
    /// another.
    /// </summary>
    private Transform _model;

    /// <summary>
    /// Runs on each ScrollSnap page change, subscribed in UpdateGuildDungeonList, and turns on the
    /// toggle named Toggle plus the page number so the indicator follows the swipe. InstantiateGrid
    /// never creates Toggle0, so page 0 needs the display to already contain it.
    /// </summary>
    public void OnSettingScrollSnap(int nPage)
    {
        if (m_nNowPage != nPage)
        {
            var tg = _displays[0].Find("Section3/Scroll View/Toggles/Toggle" + nPage).GetComponent<Toggle>();
            tg.isOn = true;
            m_nNowPage = nPage;
        }
    }


    /// <summary>
    /// Loads each asset's prefab through the guild control, one per frame. ChangeDisplay also loads
    /// a missing prefab on demand, so building a display does not wait on this coroutine.
    /// </summary>
    private IEnumerator LoadResource()
    {
        for (int a = 0; a < _assetNames.Length; a++)
        {
            _displayPrefabs[a] = m_guildControl.GetGuildObject(_assetNames[a]);
            yield return null;
        }

        yield return null;
    }

    private IEnumerator UpdateGuildDungeonInfoTimer()
    {
        // Only the date part of this reading is used, and the countdown target is fixed once here
        // for the life of the coroutine.
        var curTime = Config.instance.GameConfig.GetCurrentServerTime();
        // Midnight of the next Monday: DayOfWeek counts Sunday as 0, so (7 - day) % 7 + 1 lands on Monday.
        // Example: on a Wednesday (3) it adds 5 days. On a Sunday it adds 1 day, which is the
        // coming Monday.
        var endTime = new DateTime(curTime.Year, curTime.Month, curTime.Day, 0, 0, 0).AddDays((7 - Convert.ToInt32(curTime.DayOfWeek)) % 7 + 1);

        // Loops until Unity stops the coroutine, which happens when this component's object is
        // destroyed or deactivated. Each pass estimates server time as the last synced server time
        // plus the real seconds elapsed since that sync, so the clock keeps ticking without new
        // server messages.
        for (var display = _displays[0]; ; )
        {
            curTime = Config.instance.GameConfig.ServerTime + TimeSpan.FromSeconds(Time.realtimeSinceStartup - Config.instance.GameConfig.RealtimeSinceStartup);
            var span = endTime.Subtract(curTime);
            // Days are folded into the hour field, so 2 days 3 hours 4 minutes 5 seconds fills the
            // format with 51, 04 and 05.
            display.Find("Section1/TextTime").GetComponent<Text>().text = string.Format(Config.instance.Dic["A27_TXT_171"], (span.Days * 24 + span.Hours).ToString("00"), span.Minutes.ToString("00"), span.Seconds.ToString("00"));
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Hides every created display, then shows the one at changeIndex, building it on first use.
    /// The hiding loop stops at the first empty slot, so it relies on slots being filled in order.
    /// </summary>
    private void ChangeDisplay(int changeIndex)
    {
        for (int a = 0; a < _displays.Length; ++a)
        {
            if (_displays[a] == null) break;

            _displays[a].transform.gameObject.SetActive(false);
        }

        if(_displays[changeIndex] == null)
        {
            if(_displayPrefabs[changeIndex] == null)
            {
                _displayPrefabs[changeIndex] = m_guildControl.GetGuildObject(_assetNames[changeIndex]);
            }
            // After reparenting, zeroing the offsets stretches the new display to fill this panel,
            // and the scale is reset to one.
            _displays[changeIndex] = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(_displayPrefabs[changeIndex]).transform;
            _displays[changeIndex].SetParent(transform);
            var rt = _displays[changeIndex].GetComponent<RectTransform>();
            rt.anchoredPosition3D = Vector3.zero;
            rt.offsetMin = Vector3.zero;
            rt.offsetMax = Vector3.zero;
            rt.localScale = Vector3.one;

            // Only the dungeon display has extra setup. Because this runs only when the display is
            // first created, the list request and the countdown start once, not on every tab
            // switch.
            switch (changeIndex)
            {
                case 0:
                    InitGuildDungeon();
                    this.StartCoroutine(UpdateGuildDungeonInfoTimer());
                    break;
            }
        }
        else
        {
            _displays[changeIndex].transform.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Toggle listener: styles the label purple at size 33 when on and gold at size 30 when off. It
    /// then switches to the display whose index is the seventh character of the toggle's name, so
    /// "Toggle0" gives 0 and only single-digit indexes fit this scheme.
    /// </summary>
    private void ChangeToggle(Toggle toggle, bool isOn)
    {
        Text label = toggle.GetComponentInChildren<Text>();

        toggle.isOn = true;

        label.GetComponent<UnityEngine.UI.Outline>().enabled = isOn;
        label.color = isOn ? new Color32(109, 60, 113, 255) : new Color32(219, 167, 30, 255);
        label.fontSize = isOn ? 33 : 30;
        label.resizeTextMaxSize = isOn ? 33 : 30;

        this.ChangeDisplay(toggle.name[6] - '0');
    }

    /// <summary>
    /// Replaces the info view's boss model, destroying any earlier one first. The bundle asset name
    /// pads the id to four digits, so 12 gives "mon_0012". The model is placed at the origin of
    /// Section0 and scaled up five times.
    /// </summary>
    private void CreateModel(Transform display, int monsterCharacterId)
    {
        if(_model != null)
        {
            Destroy(_model.gameObject);
        }

        _model = UnityEngine.Object.Instantiate<GameObject>(Config.instance.LoadBundleAsset<GameObject>("monster", "mon_" + monsterCharacterId.ToString("0000"))).transform;
        _model.SetParent(display.Find("Section0"));
        _model.localPosition = Vector3.zero;
        _model.localRotation = Quaternion.identity;
        _model.localScale = Vector3.one * 5;
    }

    private void InitGuildDungeon()
    {
        this.SendGuildDungeonList();
    }

    /// <summary>
    /// Adds the listener before setting isOn. Unity's Toggle raises onValueChanged only when the
    /// value actually changes, so this builds the first display only if the toggle starts off.
    /// </summary>
    private void InitToggle()
    {
        string[] keys = new string[1] { "A27_BTN_057" };// 시작

        var togglePage = transform.Find("Toggles");
        var toggle0 = togglePage.Find("Toggle0").GetComponent<Toggle>();
        toggle0.onValueChanged.AddListener((bool value) => { this.ChangeToggle(toggle0, value); });
        toggle0.GetComponentInChildren<Text>().text = Config.instance.Dic[keys[0]];
        toggle0.isOn = true;
    }

    #region Entry Action
    /// <summary>
    /// Sizes the display arrays and finds the parent PopupGuildControl before InitToggle, because
    /// InitToggle can already reach ChangeDisplay, which reads both.
    /// </summary>
    public void EntryAction()
    {
        _displayPrefabs = new GameObject[_assetNames.Length];
        _displays = new Transform[_assetNames.Length];

        m_guildControl = this.GetComponentInParent<PopupGuildControl>();

        InitToggle();
        this.StartCoroutine(LoadResource());
        InitButtons();
    }

    /// <summary>
    /// Each of the seven buttons under Toggles gets a localized label and a click that destroys
    /// this popup and asks the guild control to open a state and sub-index. RemoveAllListeners
    /// keeps a repeated EntryAction from stacking handlers. Unity defers Destroy to the end of the
    /// frame, so the OpenGuild call after it still runs.
    /// </summary>
    private void InitButtons()
    {
        Transform scrollView = this.transform.Find("Toggles");

        string[] keys = new string[1] { "A27_BTN_010" };// 길드 정보
        {
            var label = scrollView.Find("Button0/Label").GetComponent<UnityEngine.UI.Text>();
            label.text = Config.instance.Dic[keys[0]];

            var button = scrollView.Find("Button0").GetComponent<UnityEngine.UI.Button>();
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() =>
            {
                Destroy(this.gameObject);
                m_guildControl.OpenGuild(PopupGuildControl.State.Info, 0);
            });
        }

        keys = new string[1] { "A27_BTN_012" };// 길드 관리
        {
            var label = scrollView.Find("Button1/Label").GetComponent<UnityEngine.UI.Text>();
            label.text = Config.instance.Dic[keys[0]];

            var button = scrollView.Find("Button1").GetComponent<UnityEngine.UI.Button>();
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() =>
            {
                Destroy(this.gameObject);
                m_guildControl.OpenGuild(PopupGuildControl.State.Info, 1);
            });
        }

        keys = new string[1] { "A27_BTN_011" };// 길드 멤버
        {
            var label = scrollView.Find("Button2/Label").GetComponent<UnityEngine.UI.Text>();
            label.text = Config.instance.Dic[keys[0]];

            var button = scrollView.Find("Button2").GetComponent<UnityEngine.UI.Button>();
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() =>
            {
                Destroy(this.gameObject);
                m_guildControl.OpenGuild(PopupGuildControl.State.Info, 2);
            });
        }

        keys = new string[1] { "A27_BTN_013" };// 길드 배치
        {
            var label = scrollView.Find("Button3/Label").GetComponent<UnityEngine.UI.Text>();
            label.text = Config.instance.Dic[keys[0]];

            var button = scrollView.Find("Button3").GetComponent<UnityEngine.UI.Button>();
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() =>
            {
                Destroy(this.gameObject);
                m_guildControl.OpenGuild(PopupGuildControl.State.Info, 3);
            });
        }

        keys = new string[1] { "A27_BTN_050" };// 길드 레이드
        {
            var label = scrollView.Find("Button4/Label").GetComponent<UnityEngine.UI.Text>();
            label.text = Config.instance.Dic[keys[0]];

            var button = scrollView.Find("Button4").GetComponent<UnityEngine.UI.Button>();
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() =>
            {
                Destroy(this.gameObject);
                m_guildControl.OpenGuild(PopupGuildControl.State.Raid, 0);
            });
        }

        keys = new string[1] { "A27_BTN_051" };// 길드 레이드 랭킹
        {
            var label = scrollView.Find("Button5/Label").GetComponent<UnityEngine.UI.Text>();
            label.text = Config.instance.Dic[keys[0]];

            var button = scrollView.Find("Button5").GetComponent<UnityEngine.UI.Button>();
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() =>
            {
                Destroy(this.gameObject);
                m_guildControl.OpenGuild(PopupGuildControl.State.Raid, 1);
            });
        }

        keys = new string[1] { "A27_BTN_055" };
        {
            var label = scrollView.Find("Button6/Label").GetComponent<UnityEngine.UI.Text>();
            label.text = Config.instance.Dic[keys[0]];

            var button = scrollView.Find("Button6").GetComponent<UnityEngine.UI.Button>();
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() =>
            {
                Destroy(this.gameObject);
                m_guildControl.OpenGuild(PopupGuildControl.State.Buff, 0);
            });
        }
    }
    #endregion

    #region SendPacket
    /// <summary>
    /// Entry is allowed only from town or region; anywhere else shows a toast and sends nothing.
    /// The instance id is saved on the selected character before the enter request goes out.
    /// </summary>
    private void SendGuildDungeonEnter(int dungeonId, long instanceId)
    {
        if(InGameController.Inst.Location != PlayerLocation.Town && InGameController.Inst.Location != PlayerLocation.Region)
        {
            m_guildControl.DisplayToasting(Config.instance.Dic["A28_TXT_142"]);
        }
        else
        {
            Config.instance.SelectedPlayCharacter.GuildDungeonId = instanceId;
            m_guildControl.SendGuildDungeonEnter(dungeonId);
        }
    }

    private void SendGuildDungeonInfo(int currentDungeonId, int dungeonId)
    {
        // This must be set before the request is sent, because UpdateGuildDungeonInfo reads it
        // when the reply arrives. If no dungeon in the list has this id, it becomes null.
        _challengeDungeon = Config.instance.GuildDungeonList.Find(
                                match => {
                                    return match.DungeonId == dungeonId;
                                });

        m_guildControl.SendGuildDungeonInfo(currentDungeonId, dungeonId);
    }

    private void SendGuildDungeonList()
    {
        this.m_guildControl.SendGuildDungeonList();
    }
    #endregion

    #region Parsing
    /// <summary>
    /// Handles the dungeon list reply: builds the card pages and hooks page changes to the
    /// indicator toggles. It shows guild gold and water with thousands separators, so 12345 becomes
    /// "12,345". It leaves only Section3, the list, visible.
    /// </summary>
    public void UpdateGuildDungeonList(CommandBody.GuildDungeonListResponseBody body)
    {
        Transform display = this._displays[0];

        m_trnfGridParent = display.Find("Section3/Scroll View/Viewport/Content").GetComponent<RectTransform>();
        InstantiateGrid(body.currentDungeonId);
        m_scrollSnap = display.Find("Section3/Scroll View").GetComponent<UnityEngine.UI.Extensions.ScrollSnap>();
        m_scrollSnap.onPageChange += OnSettingScrollSnap;

        display.Find("ButtonEntrance").gameObject.SetActive(false);
        display.Find("ImageGoldBg").gameObject.SetActive(true);
        display.Find("ImageWaterBg").gameObject.SetActive(true);

        display.Find("ImageGoldBg/TextValue").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Guild.Gold.ToString("#,##0");
        display.Find("ImageWaterBg/TextValue").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Guild.Water.ToString("#,##0");
        display.Find("Section3/ImageNoticeBg/TextNotice").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_170"];

        for (int a = 0; a < _sectionCount; a++)
        {
            display.Find("Section" + a).gameObject.SetActive(a == 3);
        }
    }

    RectTransform m_trnfGridParent;

    /// <summary>
    /// Lays out one boss card per dungeon, five per page. Index 0 goes into the existing Grid0.
    /// Each later index divisible by 5 starts a new page from the bundle, named Grid plus i/5, with
    /// a matching indicator toggle in the Toggles group. For example, 12 dungeons fill Grid0 with 0
    /// to 4, Grid1 with 5 to 9 and Grid2 with 10 and 11, and add Toggle1 and Toggle2.
    /// </summary>
    public void InstantiateGrid (int nCurrentDungeonId) {

        GameObject gridObj = null;
        RectTransform grid = null;

        Transform display = this._displays[0];
        for (int i = 0 ; i < Config.instance.GuildDungeonList.Count ; i++) {


            if (i == 0) {
                grid = m_trnfGridParent.Find("Grid0").GetComponent<RectTransform>();
            }
            else if (i % 5 == 0) {
                gridObj = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_guild", "Grid0"));
                grid = gridObj.GetComponent<RectTransform>();


                if (grid == null) {
                    Debug.Log("GridParent is null");
                    continue;
                }

                grid.SetParent(m_trnfGridParent);
                grid.name = "Grid" + (i / 5);
                grid.anchoredPosition3D = new Vector3(0f, 0f, 0f);
                grid.localScale = new Vector3(1f, 1f, 1f);
                grid.localEulerAngles = new Vector3(0f, 0f, 0f);

                var toggle = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_guild", "Toggle0")).GetComponent<RectTransform>();
                toggle.name = "Toggle" + (i / 5);
                toggle.transform.SetParent(display.Find("Section3/Scroll View/Toggles").GetComponent<RectTransform>());
                toggle.GetComponent<Toggle>().group = display.Find("Section3/Scroll View/Toggles").GetComponent<ToggleGroup>();

                toggle.transform.localScale = Vector3.one;
                toggle.anchoredPosition3D = Vector3.zero;
                toggle.offsetMin = Vector3.zero;
                toggle.offsetMax = Vector3.zero;
            }

            var boss = Instantiate(m_guildControl.GetGuildObject("GuildBossCard")).transform;
            var monster = Config.instance.MonsterList.Find(match => { return match.MonsterId == Config.instance.GuildDungeonList[i].SpawnMonsterId; });
            RectTransform rt = boss.GetComponent<RectTransform>();

            // dungeonId is a fresh local on each pass, so each card's click lambda captures its
            // own dungeon rather than the loop's final value.
            var dungeonId = Config.instance.GuildDungeonList[i].DungeonId;
            // The dim overlay covers every card except the current dungeon's.
            boss.Find("ButtonChallenge/Dim").gameObject.SetActive(!(dungeonId == nCurrentDungeonId));
            boss.SetParent(grid);

            boss.Find("ButtonChallenge").GetComponent<Button>().onClick.RemoveAllListeners();
            boss.Find("ButtonChallenge").GetComponent<Button>().onClick.AddListener(() => { this.SendGuildDungeonInfo(nCurrentDungeonId, dungeonId); });
            boss.Find("ButtonChallenge/Text").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_058"];
            boss.Find("ImageBoss").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_monsters", "mon_" + monster.MonsterCharacterId);
            boss.Find("TextName").GetComponent<Text>().text = monster.Name;
            // With current dungeon 3, ids below 3 get A27_TXT_167 and id 3 gets A27_TXT_168. A
            // higher id at list index 4 gets A27_TXT_169 formatted with 4. When current is 0,
            // every card gets A27_TXT_167.
            boss.Find("TextState").GetComponent<Text>().text = (nCurrentDungeonId == 0 || dungeonId < nCurrentDungeonId) ? Config.instance.Dic["A27_TXT_167"] : (dungeonId > nCurrentDungeonId) ? String.Format(Config.instance.Dic["A27_TXT_169"], i) : Config.instance.Dic["A27_TXT_168"];
            boss.name = "GuildBossCard" + i;

            // Keeps x and y but zeroes z after reparenting into the grid.
            rt.anchoredPosition3D = (Vector3.right * rt.anchoredPosition3D.x) + (Vector3.up * rt.anchoredPosition3D.y);
            rt.localScale = Vector3.one;
        }
    }

    UnityEngine.UI.Extensions.ScrollSnap m_scrollSnap;

    /// <summary>
    /// Handles the info reply: switches the dungeon display from the list to the detail view, using
    /// the dungeon stored in _challengeDungeon by the preceding challenge click.
    /// </summary>
    public void UpdateGuildDungeonInfo(CommandBody.GuildDungeonInfoResponseBody body)
    {
        var display = this._displays[0];
        var monster = Config.instance.MonsterList.Find(match => { return match.MonsterId == _challengeDungeon.SpawnMonsterId; });
        // HP as a percentage of MaxHp; for example, 2500 of 10000 gives 25.
        var hp = 100 * body.monsterHp / monster.MaxHp;

        this.CreateModel(display, monster.MonsterCharacterId);

        display.Find("ButtonEntrance").gameObject.SetActive(true);
        display.Find("ImageGoldBg").gameObject.SetActive(false);
        display.Find("ImageWaterBg").gameObject.SetActive(false);

        // Reset so the stored damage stays 0 unless the player's hero appears in this reply's
        // rankings.
        Config.instance.SelectedPlayCharacter.GuildDungeonDamage = 0;

        display.Find("ButtonEntrance").GetComponent<Button>().onClick.RemoveAllListeners();
        // Listeners are cleared first so only this reply's click remains. The lambda reads
        // _challengeDungeon when clicked, while instanceId comes from this reply.
        display.Find("ButtonEntrance").GetComponent<Button>().onClick.AddListener(() => { this.SendGuildDungeonEnter(this._challengeDungeon.DungeonId, body.instanceId); });
        display.Find("ButtonEntrance/Text").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_059"];

        // A full bar is 515 wide at 100 percent, so 25 gives 128.75; the height stays 30.
        display.Find("Section0/ImageHPBg/ImageHP").GetComponent<RectTransform>().sizeDelta = (515 * 0.01f * UnityEngine.Vector2.right * hp) + (30 * UnityEngine.Vector2.up);
        display.Find("Section0/ImageHPBg/TextHP").GetComponent<Text>().text = string.Format(Config.instance.Dic["A27_TXT_179"], hp);
        display.Find("Section1/TextName").GetComponent<Text>().text = monster.Name;
        display.Find("Section1/ImageRewardBg/ImageRewardTextBg/Text").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_172"];
        display.Find("Section2/ImageTagBg/TextRank").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_173"];
        display.Find("Section2/ImageTagBg/TextName").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_174"];
        display.Find("Section2/ImageTagBg/TextValue").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_175"];

        // Shows sections 0 to 2 (model and HP, name and reward, ranking) and hides Section3, the
        // list.
        for (int a = 0; a < _sectionCount; a++)
        {
            display.Find("Section" + a).gameObject.SetActive(a != 3);
        }
        // Hides every existing row first, so rows left over from a longer earlier ranking do not
        // stay visible.
        for (int a = 0; a < display.Find("Section2/Viewport/Content").childCount; a++)
        {
            display.Find("Section2/Viewport/Content").GetChild(a).gameObject.SetActive(false);
        }

        for (int a = 0; a < body.rankings.Length; a++)
        {
            // The first three rows, GuildDungeonRank1 to 3, are only looked up by name. From the
            // fourth row on, a row named GuildDungeonRank plus a+1 is reused if present; otherwise
            // a new one is instantiated from the guild object.
            var trnf = a >= 3 && display.Find("Section2/Viewport/Content/GuildDungeonRank" + (a + 1)) == null ? UnityEngine.Object.Instantiate<GameObject>(m_guildControl.GetGuildObject("GuildDungeonRank")).transform : display.Find("Section2/Viewport/Content/GuildDungeonRank" + (a + 1));

            if (Config.instance.SelectedPlayCharacter.MyAccountHero.AccountHeroId == body.rankings[a].accountHeroId)
            {
                Config.instance.SelectedPlayCharacter.GuildDungeonDamage = body.rankings[a].damage;
            }

            trnf.SetParent(display.Find("Section2/Viewport/Content"));
            trnf.gameObject.SetActive(true);
            trnf.Find("TextName").GetComponent<Text>().text = body.rankings[a].name;
            trnf.Find("TextRank").GetComponent<Text>().text = body.rankings[a].ranking.ToString();
            trnf.Find("TextValue").GetComponent<Text>().text = body.rankings[a].damage.ToString();
        }
    }
    #endregion
}
