/*
 * Runs the HUD for the Gouthan mine dungeon. Awake caches the panel transforms and the exit label.
 * AdaptDisplay hides the buff button and clock, points the exit button at the exit event, adds a
 * mining-count row and builds a hidden progress gauge. DisplayGouthanMineMiningProgress shows and
 * fills that gauge, and ClearGouthanMineMiningProgress hides it. The exit button, AbandonDungeon
 * and DungeonExit all raise the same exit event, so LoadControllerEvent must subscribe it before
 * any of them is used.
 */
using ClientCommon.ServerEventBody;
using UnityEngine;
using UnityEngine.UI;

public class GouthanMineUIControl : MonoBehaviour, IDungeonAbandon, iDungeonExit
{
    public delegate void GouthanMineExitDelegate();
    /// <summary>
    /// Raised without a null check, so a call with no subscriber throws.
    /// </summary>
    public event GouthanMineExitDelegate GouthanMineExitEvent;

    private DungeonUI m_dungeonUI;

    private Transform m_trnfResult;
    private Transform m_trnfTime;
    private Transform m_trnfBuff;
    private Transform m_trnfInfo;

    private Transform m_trnfMiningInfo;
    private Transform m_trnfGauge;

    private Image m_imageGauge;

    void Awake()
    {
        m_dungeonUI = GetComponent<DungeonUI>();

        InitTransform();
        InitString();
    }

    private void InitTransform()
    {
        m_trnfResult = transform.Find("PanelResult");

        Transform trnfBg = transform.Find("PanelBackground");
        m_trnfTime = trnfBg.Find("ImageTimeBg");
        m_trnfBuff = trnfBg.Find("ButtonBuff");
        m_trnfInfo = trnfBg.Find("ImageInfoBg");
    }

    private void InitString()
    {
        m_trnfTime.Find("ButtonOut/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_001"];
    }

    public void AdaptDisplay()
    {
        m_trnfInfo.gameObject.SetActive(true);
        m_trnfBuff.gameObject.SetActive(false);
        m_trnfTime.GetComponent<Image>().enabled = false;
        m_trnfTime.FindChild("ImageClock").gameObject.SetActive(false);

        // Stops any coroutines this component had running before the mine display is set up.
        StopAllCoroutines();

        m_trnfInfo.Find("TitleTextList/BossTitle").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_108"];

        m_trnfTime.Find("ButtonOut").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfTime.Find("ButtonOut").GetComponent<Button>().onClick.AddListener(delegate
        {
            GouthanMineExitEvent();
        });

        m_trnfMiningInfo = m_dungeonUI.CreateTextInfo(m_dungeonUI.GetInDungeonObject("TextInfo0"), m_trnfInfo.Find("ImageBg"));

        m_trnfMiningInfo.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A10_TXT_141"];

        InitializeMiningProgress();

        UpdateGouthanMineMiningCount();
    }

    public void InitializeMiningProgress()
    {
        // Loads the gauge prefab from the bundle, then replaces the reference with an instantiated
        // copy, so only the clone is ever modified.
        m_trnfGauge = Config.instance.LoadBundleAsset<GameObject>("gui_indungeon", "PopupGauge").transform;
        m_trnfGauge = Instantiate(m_trnfGauge);
        m_trnfGauge.SetParent(transform);
        m_trnfGauge.transform.position = Vector3.zero;
        m_trnfGauge.transform.localScale = Vector3.one;

        RectTransform rectTransform = m_trnfGauge.GetComponent<RectTransform>();
        rectTransform.anchoredPosition3D = new Vector3(rectTransform.anchoredPosition3D.x, rectTransform.anchoredPosition3D.y, 0.0f);
        // Anchors the gauge to the bottom centre of the parent and lifts it 300 units up.
        rectTransform.anchorMin = new Vector2(0.5f, 0);
        rectTransform.anchorMax = new Vector2(0.5f, 0);
        rectTransform.anchoredPosition = new Vector2(0, 300);

        m_trnfGauge.Find("ImageText/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_088"];

        m_imageGauge = m_trnfGauge.Find("Image").GetComponent<Image>();

        // Kept hidden until mining progress is reported.
        m_trnfGauge.gameObject.SetActive(false);
    }

    public void DisplayGouthanMineMiningProgress(float progress)
    {
        // Builds the gauge lazily if AdaptDisplay has not run, which also sets m_imageGauge.
        if (m_trnfGauge == null)
            InitializeMiningProgress();

        m_trnfGauge.gameObject.SetActive(true);
        // Image.fillAmount is clamped to 0..1, so progress is a fraction; 0.25 fills a quarter.
        m_imageGauge.fillAmount = progress;
    }

    public void ClearGouthanMineMiningProgress()
    {
        // Does nothing if the gauge was never built.
        if (m_trnfGauge != null)
            m_trnfGauge.gameObject.SetActive(false);
    }

    public void UpdateGouthanMineMiningCount()
    {
        // Reads the count from GameConfig rather than taking it as an argument, so call it after
        // that value changes.
        m_trnfMiningInfo.Find("Value").GetComponent<Text>().text = Config.instance.GameConfig.GouthanMineMiningCount.ToString();
    }

    public void LoadControllerEvent()
    {
        // Each call adds one more subscription to the exit request.
        GouthanMineExitEvent += GouthanMineController.Inst.SendGouthanMineExit;
    }

    public void AbandonDungeon()
    {
        GouthanMineExitEvent();
    }

    public void DungeonExit()
    {
        GouthanMineExitEvent();
    }
}
