/*
 * Fills in the overhead label shown above a character: name, transmission rank icon, fame title,
 * guild name, achievement title with gradient colours and bracket icons, a class badge and a full
 * moon buff tag. SetHUD sets every part in one call, showing or hiding each child object according
 * to the values passed, and uses SetClass for the badge. OpenGameSettingPopup raises OnClickedHud,
 * and Start fills the two auto-mode labels with localized text.
 */
using System.Collections.Generic;
using ClientCommon;
using UnityEngine;
using UnityEngine.UI;

public class HUDControl : MonoBehaviour
{
    public delegate void OnClickedHUDDelegate();
    public event OnClickedHUDDelegate OnClickedHud;

    /// <summary>
    /// Each table holds five start/end colour pairs, indexed by (achievement id - 1) % 5. The
    /// second table differs in its first row and swaps the fourth and fifth rows.
    /// </summary>
    static readonly Color32[,] TitleGradients =
    {
        { new Color32(255, 252, 255, 255), new Color32(202, 198, 198, 255) }//일반
        , { new Color32(237, 255, 42, 255), new Color32(116, 229, 33, 255) }
        , { new Color32(169, 241, 238, 255), new Color32(15, 213, 255, 255) }
        , { new Color32(253, 219, 255, 255), new Color32(246, 0, 255, 255) }
        , { new Color32(255, 217, 66, 255), new Color32(255, 108, 0, 255) }
    };
    static readonly Color32[,] TitleGradients2 =
    {
        { new Color32(255, 252, 5, 255), new Color32(255, 174, 0, 255) }//일반
        , { new Color32(237, 255, 42, 255), new Color32(116, 229, 33, 255) }
        , { new Color32(169, 241, 238, 255), new Color32(15, 213, 255, 255) }
        , { new Color32(255, 217, 66, 255), new Color32(255, 108, 0, 255) }
        , { new Color32(253, 219, 255, 255), new Color32(246, 0, 255, 255) }
    };

    void Start()
    {
        InitString();
    }

    public void OpenGameSettingPopup()
    {
        // The event fires only while the AutoBattle child is active in the hierarchy and the event
        // has at least one subscriber.
        if (this.transform.Find("AutoBattle").gameObject.activeInHierarchy && OnClickedHud != null)
            OnClickedHud();
    }

    void InitString()
    {
        this.transform.Find("AutoRun/Text").GetComponent<Text>().text = Config.instance.Dic["A02_TXT_014"];
        this.transform.Find("AutoBattle/Text").GetComponent<Text>().text = Config.instance.Dic["A02_TXT_015"];
    }

    static Dictionary<string, int> ced;

    public void SetHUD(string sName,
        int nFameId,
        string sFameTitle,
        int nTradition,
        string sGuildNm,
        int nAchieveId,
        string sAchieveTitle,
        bool isGM,
        bool isArenaWinner,
        int nBuffId = 0)
    {
        this.transform.Find("Titles/TextName").GetComponent<Text>().text = sName;
        var traditionRankTransform = this.transform.Find("Titles/TextName/Image1");
        traditionRankTransform.gameObject.SetActive(true);
        var traditionRankSprite = traditionRankTransform.GetComponent<Image>();
        if (null != traditionRankSprite)
        {
            // Tradition is padded to two digits, so 3 loads ico_transmission_03.
            traditionRankSprite.sprite = Config.instance.LoadBundleAsset<Sprite>("gui_transmission", "ico_transmission_" + nTradition.ToString("D2"));
        }

        // Only a positive fame id shows the fame title, wrapped in square brackets.
        if (nFameId > 0)
        {
            this.transform.Find("Titles/Fame/TextFame").gameObject.SetActive(true);
            this.transform.Find("Titles/Fame/TextFame").GetComponent<Text>().text = "[" + sFameTitle + "]";
        }
        else
        {
            this.transform.Find("Titles/Fame/TextFame").gameObject.SetActive(false);
        }

        if (sGuildNm == null || sGuildNm == string.Empty)
        {
            this.transform.Find("GuildName").gameObject.SetActive(false);
        }
        else
        {
            this.transform.Find("GuildName").gameObject.SetActive(true);
            this.transform.Find("GuildName").GetComponent<Text>().text = sGuildNm;
        }

        if (0 == nAchieveId)
        {
            this.transform.Find("AchieveTitle").gameObject.SetActive(false);
        }
        else
        {
            this.transform.Find("AchieveTitle").gameObject.SetActive(true);

            this.transform.Find("AchieveTitle/Text").GetComponent<Text>().text = sAchieveTitle;
            var gradient = this.transform.Find("AchieveTitle/Text").GetComponent<Gradient>();
            // Ids below 19 take colours from TitleGradients and the rest from TitleGradients2,
            // both by (id - 1) % 5. For example, id 7 uses row 1 of the first table and id 21 uses
            // row 0 of the second.
            if (nAchieveId < 19)
            {
                gradient.StartColor = TitleGradients[(nAchieveId - 1) % 5, 0];
                gradient.EndColor = TitleGradients[(nAchieveId - 1) % 5, 1];
            }
            else
            {
                gradient.StartColor = TitleGradients2[(nAchieveId - 1) % 5, 0];
                gradient.EndColor = TitleGradients2[(nAchieveId - 1) % 5, 1];
            }

            var leftTransform = this.transform.Find("AchieveTitle/LeftBracket");
            var rightTransform = this.transform.Find("AchieveTitle/RightBracket");

            // Brackets appear only for ids above 5, using the icon named with the id padded to two
            // digits, so 7 gives ico_achpatten_07. If the sprite does not load, the brackets keep
            // whatever state they already had.
            if (5 < nAchieveId)
            {
                var achieveIconRes = Config.instance.LoadBundleAsset<Sprite>("gui_achievement", "ico_achpatten_"+nAchieveId.ToString("0#"));
                if (null != achieveIconRes)
                {
                    leftTransform.gameObject.SetActive(true);
                    rightTransform.gameObject.SetActive(true);
                    leftTransform.GetComponent<Image>().sprite = achieveIconRes;
                    rightTransform.GetComponent<Image>().sprite = achieveIconRes;
                }
            }
            else
            {
                leftTransform.gameObject.SetActive(false);
                rightTransform.gameObject.SetActive(false);
            }
        }

        // Arena winner is checked after GM, so when both flags are set the arena winner badge
        // wins; with neither set, the empty name hides the badge.
        var strClass = string.Empty;
        if (isGM)
        {
            strClass = "GM";
        }
        if (isArenaWinner)
        {
            strClass = "ArenaWinner";
        }
        SetClass(strClass);


        // A buff id of 0, or one not in the full moon buff list, hides the tag. A match shows the
        // buff's name in a rich text colour tag using the buff's colour.
        if (nBuffId == 0)
        {
            transform.Find("Buff").gameObject.SetActive(false);
        }
        else
        {
            var fullMoonBuff = Config.instance.FullMoonBuffList.Find((fmb) => { return fmb.BuffId == nBuffId; });
            if (null != fullMoonBuff)
            {
                transform.Find("Buff/Image/Text").GetComponent<Text>().text = string.Format("<color={0}>{1}</color>", fullMoonBuff.Color, fullMoonBuff.Name);
                transform.Find("Buff").gameObject.SetActive(true);
            }
            else
            {
                transform.Find("Buff").gameObject.SetActive(false);
            }
        }
    }

    public void SetClass(string className = "")
    {

        Text classText = transform.Find("Class/Text").GetComponent<Text>();
        Image classImage = transform.Find("Class").GetComponent<Image>();
        // Each known class sets its own text, colour, frame sprite and layout width; any other
        // name, including the default empty one, hides the badge.
        switch (className)
        {
            case "GM":
                classText.text = Config.instance.Dic["A02_TXT_138"];
                classText.color = new Color32(109, 60, 30, 255);
                classImage.sprite = Config.instance.LoadBundleAsset<Sprite>("gui_game", "frm_title_01");
                classImage.GetComponent<LayoutElement>().preferredWidth = 109;
                classImage.gameObject.SetActive(true);
                break;
            case "ArenaWinner":
                classText.text = Config.instance.Dic["A02_TXT_139"];
                classText.color = new Color32(103, 26, 19, 255);
                classImage.sprite = Config.instance.LoadBundleAsset<Sprite>("gui_game", "frm_title_02");
                classImage.GetComponent<LayoutElement>().preferredWidth = 133;
                classImage.gameObject.SetActive(true);
                break;
            default:
                classImage.gameObject.SetActive(false);
                break;
        }
    }
}
