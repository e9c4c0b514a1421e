/*
 * Queues toast messages per screen position and shows them one at a time from pooled prefabs,
 * spacing spawns at each position at least 0.15 s apart. At most 10 toasts spawn per position
 * until that position has been idle for 1 s. Awake creates a queue, a counter and a last-spawn
 * time for every ToastPosition value, so the dictionary lookups in DispatchToast and Update cannot
 * miss. NewToast lays each toast out according to its type, and PushToast returns it to the pool
 * after a type-dependent delay.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ToastControl : MonoBehaviour {
    struct ToastAttribute
    {
        public string message;
        public int type;
        public ToastPosition position;

        public ToastAttribute(string sMessage, int nType, ToastPosition position)
        {
            message = sMessage;
            type = nType;
            this.position = position;
        }
    }

    const float m_kToastSpawnInterval = 0.15f;
    const int m_kMaxToastCount = 10;
    const float m_kToastCountResetTime = 1f;

    Dictionary<ToastPosition, Queue<ToastAttribute>> m_dicQToastPositionDic = new Dictionary<ToastPosition, Queue<ToastAttribute>>();
    /// <summary>
    /// The count of toasts spawned since the last reset; it also sets the stacking offset used by
    /// SetToastPosition.
    /// </summary>
    Dictionary<ToastPosition, int> m_dicToastPositionIdx = new Dictionary<ToastPosition, int>();
    Dictionary<ToastPosition, float> m_dicToastSpawnedTime = new Dictionary<ToastPosition, float>();

    Vector2 m_referenceSize = new Vector2();

    Vector2 m_moveToBattlePowerPosition;

    Camera m_uiCamera;
    RectTransform m_rectTransform;
    Transform m_trnfCanvas;
    DG.Tweening.DOTweenAnimation m_battlePowerTweenAnim;
    GameObjectPoolManager m_objectPoolManager;

    ToastPosition[] toastPositionKeys;

    void Awake()
    {
        // The reference height from Canvas2's scaler sets the Top and Bottom offsets, which are a
        // quarter of that height.
        m_referenceSize = GameObject.Find("Canvas2").GetComponent<CanvasScaler>().referenceResolution;
		m_objectPoolManager = this.gameObject.AddComponent<GameObjectPoolManager>();
		m_objectPoolManager.AddObjectPoolByAssetBundle("gui_toast", 2);
		m_objectPoolManager.containerTransform.SetParent(this.transform);

        string[] names = System.Enum.GetNames(typeof(ToastPosition));
        toastPositionKeys = new ToastPosition[names.Length];

        for (int i = 0; i < names.Length; i++)
        {
            toastPositionKeys[i] = (ToastPosition)System.Enum.Parse(typeof(ToastPosition), names[i]);
            m_dicQToastPositionDic.Add(toastPositionKeys[i], new Queue<ToastAttribute>());
            m_dicToastPositionIdx.Add(toastPositionKeys[i], 0);
            m_dicToastSpawnedTime.Add(toastPositionKeys[i], 0f);
        }
    }

    void Start()
    {
        m_rectTransform = this.GetComponent<RectTransform>();
        m_trnfCanvas = GameObject.Find("Canvas").transform;
        m_uiCamera = GameObject.Find("UI Camera").GetComponent<Camera>();
        m_battlePowerTweenAnim = m_trnfCanvas.Find("PanelCharacterInfo/TextBattlePower").GetComponent<DG.Tweening.DOTweenAnimation>();

        // Converts the battle power text's world position to screen space, then into this rect's
        // local space. The result is computed once and used as the fly-to target for type 5
        // toasts.
        Vector2 battlePowerUiPos = RectTransformUtility.WorldToScreenPoint(m_uiCamera, m_battlePowerTweenAnim.transform.position);
        RectTransformUtility.ScreenPointToLocalPointInRectangle(m_rectTransform, battlePowerUiPos, m_uiCamera, out m_moveToBattlePowerPosition);
    }

    public void DispatchToast(string message, int type = 1, ToastPosition position = ToastPosition.Center)
    {
        // Only enqueues the message; the toast is spawned later from Update.
        m_dicQToastPositionDic[position].Enqueue(new ToastAttribute(message, type, position));
    }

    public void ClearToastQueue(ToastPosition position = ToastPosition.Center)
    {
        m_dicQToastPositionDic[position].Clear();
    }

    void Update()
    {
        for (int i = 0; i < toastPositionKeys.Length; i++)
        {
            // Spawns at most one toast per position each frame. For example, with 20 toasts
            // queued, about 10 appear 0.15 s apart. Because spawns keep the idle timer from
            // reaching 1 s, the cap then holds until the position has gone 1 s without a spawn,
            // after which the counter resets and spawning resumes.
            if (m_dicQToastPositionDic[toastPositionKeys[i]].Count > 0 && m_dicToastSpawnedTime[toastPositionKeys[i]] + m_kToastSpawnInterval < Time.time && m_dicToastPositionIdx[toastPositionKeys[i]] < m_kMaxToastCount)
            {
                NewToast(m_dicQToastPositionDic[toastPositionKeys[i]].Dequeue());
            }

            if (m_dicToastSpawnedTime[toastPositionKeys[i]] + m_kToastCountResetTime < Time.time)
            {
                m_dicToastPositionIdx[toastPositionKeys[i]] = 0;
            }
        }
    }

    void NewToast(ToastAttribute toast)
    {
        RectTransform rtrnfToast = LoadToast(toast);
        float delayTime = 1.2f;

        // Type 4 toasts go on the main canvas, with the offset that ignores the counter, z forced
        // to 0 and placement behind their siblings, for 1 s.
        if (toast.type == 4)
        {
            rtrnfToast.SetParent(m_trnfCanvas);
            SetToastPosition(toast.position, rtrnfToast, false);
            rtrnfToast.anchoredPosition3D = new Vector3(rtrnfToast.anchoredPosition3D.x, rtrnfToast.anchoredPosition3D.y, 0);
            rtrnfToast.SetAsFirstSibling();
            delayTime = 1f;
        }
        else if (toast.type == 5)
        {
            rtrnfToast.SetParent(this.transform);
            SetToastPosition(toast.position, rtrnfToast, true);
            BattlePowerToast battlePowerToast = rtrnfToast.GetComponent<BattlePowerToast>();
            // The message must be an integer string, because int.Parse throws otherwise.
            battlePowerToast.SetToast(int.Parse(toast.message), m_moveToBattlePowerPosition);
            battlePowerToast.OnEndSequence += () =>
            {
                m_battlePowerTweenAnim.DOPlay();
            };

            delayTime = 3f;
        }
        else if (toast.type == 6)
        {
            rtrnfToast.SetParent(this.transform);
            SetToastPosition(toast.position, rtrnfToast, true);
            SetOptionToast setOptionToast = rtrnfToast.GetComponent<SetOptionToast>();
            // Expects two comma-separated integers. With fewer than two parts, SetToast is
            // skipped, and type 6 never gets its text set below.
            string[] toastMessage = toast.message.Split(',');
            if (toastMessage.Length >= 2)
            {
                setOptionToast.SetToast(int.Parse(toastMessage[0]), int.Parse(toastMessage[1]));
            }
            delayTime = 2f;
        }
        else
        {
            rtrnfToast.SetParent(this.transform);
            SetToastPosition(toast.position, rtrnfToast, true);
        }
        if (toast.type != 6)
        {
            rtrnfToast.GetComponentInChildren<Text>().text = toast.message;
        }
        // The counter is incremented after positioning, so the first toast after a reset is placed
        // at offset 0.
        m_dicToastSpawnedTime[toast.position] = Time.time;

        StartCoroutine(PushToast(rtrnfToast, toast, delayTime));
        m_dicToastPositionIdx[toast.position]++;
    }

    IEnumerator PushToast(RectTransform rtrnfToast, ToastAttribute toast, float delay)
    {
		yield return new WaitForSeconds (delay);
		// Recomputes the key through the same fallback, so the object goes back to the pool it
		// came from.
		m_objectPoolManager.PushObject (GetToastKey (toast), rtrnfToast.gameObject);
    }

    RectTransform LoadToast(ToastAttribute toast)
    {
		GameObject goToast = m_objectPoolManager.PopObject(GetToastKey(toast), 0f, true);
        return goToast.GetComponent<RectTransform>();
    }

    string GetToastKey(ToastAttribute toast)
    {
		string key = "gui_toast:Toast" + toast.type.ToString("00");
		if (!m_objectPoolManager.ContainsKey (key))
		{
			// The toast is a struct copy, so this fallback to type 1 changes only the returned key
			// and not the caller's value.
			toast.type = 1;
		}

        return "gui_toast:Toast" + toast.type.ToString("00");
    }
    /// <summary>
    /// 토스트를 보여줄 위치를 지정 <br />
    /// 겹쳐지지 않도록 갭을 지정
    /// </summary>
    /// <param name="toastPosition">Toast의 위치</param>
    /// <param name="rtrnf"></param>
	/// <param name="applyGap">상하자리 갭을 지정, false 시 가운데</param>
    private void SetToastPosition(ToastPosition toastPosition, RectTransform rtrnf, bool applyGap)
    {
        rtrnf.localScale = new Vector3(1, 1, 1);
        rtrnf.localEulerAngles = new Vector3(0, 0, 0);

        switch (toastPosition)
        {
            case ToastPosition.Top:
                rtrnf.anchoredPosition3D = new Vector3(0, m_referenceSize.y * 0.25f, 0);
                // The offset is counter × height. For example, with a height of 60 and a counter
                // of 2, the toast moves 120 down from a quarter screen up. When applyGap is false,
                // the offset is always exactly one height.
                rtrnf.anchoredPosition3D += Vector3.down * rtrnf.sizeDelta.y * (applyGap ? m_dicToastPositionIdx[toastPosition] : 1); 
                break;
            case ToastPosition.Bottom:
                rtrnf.anchoredPosition3D = new Vector3(0, m_referenceSize.y * -0.25f, 0);
                rtrnf.anchoredPosition3D += Vector3.up * rtrnf.sizeDelta.y * (applyGap ? m_dicToastPositionIdx[toastPosition] : 1);
                break;
            case ToastPosition.BattlePower:
                // BattlePower uses the same placement as Bottom.
                rtrnf.anchoredPosition3D = new Vector3(0, m_referenceSize.y * -0.25f, 0);
                rtrnf.anchoredPosition3D += Vector3.up * rtrnf.sizeDelta.y * (applyGap ? m_dicToastPositionIdx[toastPosition] : 1);
                break;
            default:
                rtrnf.anchoredPosition3D = new Vector3(0, 0, 0);
				rtrnf.anchoredPosition3D += Vector3.down * rtrnf.sizeDelta.y * (applyGap ? m_dicToastPositionIdx[toastPosition] : 1f);
                break;
        }
    }
}
