/*
 * Drives the in-dungeon UI for the guild dungeon: a damage row, a user count row, a countdown
 * clock, a buff button and an exit button, plus a result popup at the end. Awake caches the panel
 * transforms and must run before AdaptDisplay, which builds the rows and starts the clock. Clear
 * and fail events copy server values onto the selected play character, then open a win or lose
 * popup. That popup stops the clock and starts a ten second countdown ending in an exit request to
 * the guild dungeon controller.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

using ClientCommon.ServerEventBody;

public class GuildDungeonUIControl : MonoBehaviour, IDungeonUI, IDungeonStateChange, IDungeonDamage, iDungeonExit
{
    private DungeonUI m_DungeonUI;
    private Transform m_ButtonBuff;

    private Transform m_DamageText;

    private Transform m_ImageInfoBg;

    private Transform m_ImageTimeBg;
    private Transform m_PanelResult;
    private Transform m_UserCountText;
    private bool m_IsFinish;

    public void AdaptDisplay()
    {
        transform.Find("PanelBackground/ImageInfoBg/TitleTextList/TextTitle").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_176"];
        // Both rows are cloned from the same TextInfo0 template under ImageBg, so they are told
        // apart only by the references kept here.
        m_DamageText = m_DungeonUI.CreateTextInfo(m_DungeonUI.GetInDungeonObject("TextInfo0"),
            transform.Find("PanelBackground/ImageInfoBg/ImageBg"));
        m_UserCountText = m_DungeonUI.CreateTextInfo(m_DungeonUI.GetInDungeonObject("TextInfo0"),
            transform.Find("PanelBackground/ImageInfoBg/ImageBg"));
        m_DamageText.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_178"];
        m_UserCountText.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_177"];

        StartCoroutine(IngameTimer());
        UpdateDungeonDamage(0);
        // Moves the damage row below the user count row, which was created after it.
        m_DamageText.SetAsLastSibling();
        // Listeners are cleared before adding, so repeated calls leave exactly one exit handler.
        transform.Find("PanelBackground/ImageTimeBg/ButtonOut").GetComponent<Button>().onClick.RemoveAllListeners();
        transform.Find("PanelBackground/ImageTimeBg/ButtonOut").GetComponent<Button>().onClick.AddListener(GuildDungeonController.Inst.SendExitDungeon);
    }

    public void DisplayDungeonClear(object obj)
    {
        
        if (!(obj is SEBGuildDungeonClearEventBody))
            return;

        var temp = obj as SEBGuildDungeonClearEventBody;

        // The clear event carries the character's new values, which are copied onto the selected
        // play character before the popup is built; HpBar takes the same value as Hp.
        Config.instance.SelectedPlayCharacter.Experience = temp.exp;
        Config.instance.SelectedPlayCharacter.Guild.GuildPoint = temp.guildPoint;
        Config.instance.SelectedPlayCharacter.Hp = temp.hp;
        Config.instance.SelectedPlayCharacter.HpBar = temp.hp;
        Config.instance.SelectedPlayCharacter.Level = temp.level;
        Config.instance.SelectedPlayCharacter.OwnGold = temp.ownGold;
        Config.instance.SelectedPlayCharacter.StatAgility = temp.statAgility;
        Config.instance.SelectedPlayCharacter.StatIntelligence = temp.statIntelligence;
        Config.instance.SelectedPlayCharacter.StatPoint = temp.statPoint;
        Config.instance.SelectedPlayCharacter.StatStamina = temp.statStamina;
        Config.instance.SelectedPlayCharacter.StatStrength = temp.statStrength;
        CreateResultDisplay(obj, "DisplayGuildDungeonWin");
        ((InGame) InGameController.Inst.ControlledView).gameUI.OnUpdateMainQuest();
    }

    public void DisplayDungeonFail(object obj)
    {
        if (!(obj is SEBGuildDungeonFailEventBody))
            return;
        var temp = obj as SEBGuildDungeonFailEventBody;

        Config.instance.SelectedPlayCharacter.Hp = temp.hp;
        Config.instance.SelectedPlayCharacter.HpBar = temp.hp;
        CreateResultDisplay(obj, "DisplayGuildDungeonLose");
    }

    public void UpdateDungeonAbandon(object obj)
    {
    }

    /// <summary>
    /// Formats the damage into the row's localized template; AdaptDisplay calls this with 0 to
    /// initialise the row.
    /// </summary>
    public void UpdateDungeonDamage(int damage)
    {
        m_DamageText.Find("Value").GetComponent<Text>().text = string.Format(Config.instance.Dic["A27_TXT_179"],damage);
    }

    public void UpdateDungeonState(int userCount)
    {
        m_UserCountText.Find("Value").GetComponent<Text>().text = userCount.ToString();
    }

    private IEnumerator IngameTimer()
    {
        DateTime curTime = Config.instance.GameConfig.GetCurrentServerTime();
        // The countdown targets the next Monday at midnight. Sunday (0) adds 1 day and any other
        // day adds 8 minus its number: Wednesday (3) adds 5 days, and Monday (1) adds 7, so on a
        // Monday the target is a week away.
        DateTime endTime = new DateTime(curTime.Year, curTime.Month, curTime.Day, 0, 0, 0).AddDays(curTime.DayOfWeek == DayOfWeek.Sunday ? 1 : 8 - Convert.ToInt32(curTime.DayOfWeek));
        while (true)
        {
            // Current server time is rebuilt on each tick from the last known server time plus the
            // real seconds elapsed since it was recorded.
            curTime = Config.instance.GameConfig.ServerTime.Add(TimeSpan.FromSeconds(Time.realtimeSinceStartup - Config.instance.GameConfig.RealtimeSinceStartup));
            TimeSpan timeSpan = endTime.Subtract(curTime);
            // Whole days are folded into the hour field, so 2 days and 3 hours shows as 51.
            m_ImageTimeBg.Find("ImageClock/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A27_TXT_180"], (timeSpan.Days * 24 + timeSpan.Hours).ToString("00"), timeSpan.Minutes.ToString("00"), timeSpan.Seconds.ToString("00"));
            yield return new WaitForSeconds(1f);
        }
    }

    private IEnumerator PopupTimer(Transform parent)
    {
        // The pre-decrement makes the loop show 10 down to 1, one per second, then request the
        // exit about ten seconds after the popup opens.
        int count = 11;
        while (--count > 0)
        {
            parent.Find("Timer/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A27_TXT_187"], count);
            yield return new WaitForSeconds(1f);
        }
        GuildDungeonController.Inst.SendExitDungeon();
    }

    private void Awake()
    {
        m_DungeonUI = GetComponent<DungeonUI>();
        m_ButtonBuff = transform.Find("PanelBackground/ButtonBuff");
        m_ImageInfoBg = transform.Find("PanelBackground/ImageInfoBg");
        m_ImageTimeBg = transform.Find("PanelBackground/ImageTimeBg");
        m_PanelResult = transform.Find("PanelResult");
        m_ButtonBuff.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_002"];
        m_ImageTimeBg.Find("ButtonOut/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_001"];
        m_ButtonBuff.GetComponent<Button>().onClick.RemoveAllListeners();
        m_ButtonBuff.GetComponent<Button>().onClick.AddListener(m_DungeonUI.OpenBuffPopup);

    }

    private void CreateResultDisplay(object obj, String assetName)
    {
        // Stops the clock coroutine, and any earlier popup countdown, before the new countdown
        // starts at the end of this method.
        StopAllCoroutines();
        m_DungeonUI.CreateObject(m_PanelResult, assetName);
        m_DungeonUI.InitResultDisplay();
        m_IsFinish = true;
        var target = m_PanelResult.Find(assetName);

        // The win branch is chosen by the asset name, so DisplayGuildDungeonWin takes it and
        // DisplayGuildDungeonLose does not.
        if (assetName.Contains("Win"))
        {
            var temp = obj as SEBGuildDungeonClearEventBody;
            // Each entry pairs with the text key and Item row at the same index. Index 1 is fixed
            // at 0, so Item1 is always hidden, and any zero reward hides its row; for example,
            // rewardGuildPoint 0 hides Item4. Values print with thousands separators, so 12345
            // becomes 12,345.
            var info = new[] { temp.ranking, 0, temp.rewardOwnGold, temp.rewardExp, temp.rewardGuildPoint };
            var tempString = new[] { "A27_TXT_181", "A27_TXT_182", "A27_TXT_183", "A27_TXT_184", "A27_TXT_185" };
            target.Find("Wim/Text").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_186"];
            for (var i = 0; i < 5; i++)
            {
                if (info[i] == 0)
                {
                    target.Find("RewardList/Content/Item" + i).gameObject.SetActive(false);
                    continue;
                }
                target.Find("RewardList/Content/Item" + i + "/Text").GetComponent<Text>().text =
                    Config.instance.Dic[tempString[i]];
                target.Find("RewardList/Content/Item" + i + "/Value").GetComponent<Text>().text = info[i].ToString("#,##0");
            }
            ((InGame)InGameController.Inst.ControlledView).PlayBGM("BGM_A_DungeonClear", false);
        }
        else
        {
            var temp = obj as SEBGuildDungeonFailEventBody;
            target.Find("Wim/Text").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_188"];
            ((InGame)InGameController.Inst.ControlledView).PlayBGM("BGM_A_DungeonFail", false);
            target.Find("RewardList").gameObject.SetActive(false);
        }

        target.Find("Button/Text").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_060"];
        // The popup ends with an exit request either when its button is pressed or when this
        // countdown runs out.
        StartCoroutine(PopupTimer(target));

        target.Find("Button").GetComponent<Button>().onClick.RemoveAllListeners();
        target.Find("Button").GetComponent<Button>().onClick.AddListener(GuildDungeonController.Inst.SendExitDungeon);
    }

    public void DungeonExit()
    {
        GuildDungeonController.Inst.SendExitDungeon();
    }

    public void LoadControllerEvent()
    {
    }
}
