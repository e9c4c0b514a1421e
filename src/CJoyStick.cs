/*
 * Drives an on-screen joystick whose child "Joystick" knob follows the finger. A pointer down
 * places the knob at the press point and starts tracking. While tracking, Update re-reads the
 * touches every frame. Pointer up or Reset puts the knob back at its start. Screen positions are
 * scaled to the canvas reference resolution, offset by this object's anchored position, and
 * clamped to a circle of radius m_fRange. GetAngle turns the knob offset into 0–360 degrees,
 * counterclockwise from +x. GetDirection snaps that angle to 22.5-degree sectors and returns a
 * vector in the XZ plane.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CJoyStick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    #region Declare Variables
    /// <summary>
    /// The knob's resting anchored position, read in Awake; it is the center used for clamping,
    /// direction and angle.
    /// </summary>
    Vector3 m_vcStartPos;
    RectTransform m_rtrnfThis;
    bool m_bStartMove = false;
    public Image m_imgBackground;
    public float m_fRange = 70f;

    Vector2 m_referenceResolution;
    Vector2 m_vc2Offset = Vector3.zero;
    Vector2 m_anchoredPosition;

    float m_fTime = 1f;
    #endregion

    #region MyRegion
    /// <summary>
    /// True from pointer down until pointer up or Reset.
    /// </summary>
    public bool Move
    {
        get
        {
            return m_bStartMove;
        }
    }
    #endregion


    #region Init
    void Awake()
    {
        if (m_imgBackground == null)
            m_imgBackground = GetComponent<Image>();

        // The range is overwritten with a quarter of the background width, so the Inspector value
        // is not kept; for example, a width of 280 gives 70.
        m_fRange = Mathf.Abs(m_imgBackground.GetComponent<RectTransform>().sizeDelta.x / 4);

        m_rtrnfThis = transform.FindChild("Joystick").GetComponent<RectTransform>();
        m_vcStartPos = m_rtrnfThis.anchoredPosition;

        // Touch coordinates are scaled from screen pixels to this reference resolution before they
        // are compared with anchored positions; this needs an object named "Canvas" with a
        // CanvasScaler.
        var canvasScaler = GameObject.Find("Canvas").GetComponent<CanvasScaler>();
        m_referenceResolution = new Vector2(canvasScaler.referenceResolution.x, canvasScaler.referenceResolution.y);
        m_anchoredPosition = transform.GetComponent<RectTransform>().anchoredPosition;
    }
    #endregion

    #region Proc
    /// <summary>
    /// 컨트롤러의 각도에 따라서 방향값 계산해서 리턴
    /// </summary>
    /// <returns></returns>
    public Vector3 GetDirection()
    {
        // 방향(0, 0, 0)을 구합니다.
        Vector3 vcResultDir = ((Vector3)m_rtrnfThis.anchoredPosition - m_vcStartPos);

        // 0,0,0을 제외한, 방향 값을 구합니다.
        vcResultDir = vcResultDir.normalized;

        // 방향에 따라 각도 변화
        Vector3 vcTemp1 = new Vector3(1f, 0, 0);

        vcResultDir.z = vcResultDir.y;
        vcResultDir.y = 0;

        float fRes = 0;
        if (vcResultDir.z < 0)
        {
            fRes = 360f - Vector3.Angle(vcResultDir, vcTemp1);
        }
        else
        {
            fRes = Vector3.Angle(vcResultDir, vcTemp1);
        }

        return moveVector3(fRes);
    }

    /// <summary>
    /// 조이스틱 y축이랑 리턴값각도랑 다름
    /// </summary>
    /// <returns></returns>
    public float GetAngle()
    {
        // 방향(0, 0, 0)을 구합니다.
        Vector3 vcResultDir = ((Vector3)m_rtrnfThis.anchoredPosition - m_vcStartPos);

        // 0,0,0을 제외한, 방향 값을 구합니다.
        vcResultDir = vcResultDir.normalized;

        // 방향에 따라 각도 변화
        Vector3 vcTemp1 = new Vector3(1f, 0, 0);

        // Moving y into z puts the angle in the XZ plane. Vector3.Angle only returns 0–180, so a
        // negative z is mirrored: a knob straight down gives 90, then 360 - 90 = 270.
        vcResultDir.z = vcResultDir.y;
        vcResultDir.y = 0;

        float fRes = 0;
        if (vcResultDir.z < 0)
        {
            fRes = 360f - Vector3.Angle(vcResultDir, vcTemp1);
        }
        else
        {
            fRes = Vector3.Angle(vcResultDir, vcTemp1);
        }

        return fRes;
    }

    /// <summary>
    /// 360도 방향을 22.5도 단위로 나누어서, 해당 각 22.5단위범위 방향 값 리턴
    /// </summary>
    /// <param name="angle"></param>
    /// <returns></returns>
    Vector3 moveVector3(float angle)
    {
        int nResNum = 0;

        for (int i = 1; i < 16; i++)
        {
            // Each i covers 22.5i ± 11.25 degrees, so 30 falls in i = 1 (11.25–33.75). Angles
            // below 11.25 or above 348.75 match no i and leave 0, which points along +x.
            float fChkAngle = Mathf.Clamp(angle, 22.5f * i - 11.25f, 22.5f * (i + 1) - 11.25f);

            if (fChkAngle == angle)
            {
                nResNum = i;
                break;
            }
        }

        float fTan = Mathf.Tan(22.5f * nResNum * Mathf.Deg2Rad);

        // Example for 30 degrees: tan 22.5 ≈ 0.414, which gives (1, 0, 0.414), normalized to about
        // (0.92, 0, 0.38).
        if (nResNum < 4)
            return new Vector3(1, 0, fTan).normalized;
        else if (nResNum < 8)
            return new Vector3(-1, 0, -fTan).normalized;
        else if (nResNum < 12)
            return new Vector3(-1, 0, -fTan).normalized;
        else if (nResNum < 16)
            return new Vector3(1, 0, fTan).normalized;

        return Vector3.zero;
    }

    void Update()
    {

        // Polling every frame lets the knob follow a finger that moves between pointer events.
        if (m_bStartMove)
        {
            SetTouchPosition();
        }
    }

    /// <summary>
    /// 원위치 재설정
    /// </summary>
    public void Reset()
    {
        m_rtrnfThis.anchoredPosition = m_vcStartPos;
        m_bStartMove = false;
    }
    #endregion

    #region Implementation of IEventHandlers

    public void OnPointerDown(PointerEventData eventData)
    {
        SetPosition(eventData.position);
        m_bStartMove = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        m_rtrnfThis.anchoredPosition = m_vcStartPos;
        m_bStartMove = false;
    }
    #endregion

    public void SetTouchPosition()
    {
        var touches = Input.touches;
        Vector2 vecTouch = new Vector2();

        // Starts with the first touch. The loop then replaces it with the last touch that lies
        // within three times the range of the knob center.
        vecTouch = Input.GetTouch(0).position;

        for (int i = 0; i < Input.touchCount; ++i)
        {
            var touchX = (touches[i].position.x * m_referenceResolution.x / Screen.width);
            var touchY = (touches[i].position.y * m_referenceResolution.y / Screen.height);

            var vecTest = new Vector2(touchX - m_anchoredPosition.x, touchY - m_anchoredPosition.y);

            if (Vector3.Magnitude((Vector3)vecTest - m_vcStartPos) < m_fRange * 3)
                vecTouch = touches[i].position;
        }

        SetPosition(vecTouch);
    }

    public void SetPosition(Vector2 position)
    {
        var joystickX = (position.x * m_referenceResolution.x / Screen.width);
        var joystickY = (position.y * m_referenceResolution.y / Screen.height);

        // Example: with reference 1280x720 on a 2560x1440 screen, touch (400, 300) maps to (200,
        // 150); subtracting the anchored position (100, 100) gives (100, 50).
        var newPos = new Vector2(joystickX - m_anchoredPosition.x, joystickY - m_anchoredPosition.y);

        if (Vector3.Magnitude((Vector3)newPos - m_vcStartPos) < m_fRange)
        {
            m_rtrnfThis.anchoredPosition = newPos;
        }
        else
        {
            // Outside the radius, the knob goes on the circle edge in the same direction. With a
            // start of (0, 0) and range 70, (100, 50) becomes about (62.6, 31.3).
            m_rtrnfThis.anchoredPosition = ((Vector3)newPos - m_vcStartPos).normalized * m_fRange + m_vcStartPos;
        }
    }
}
