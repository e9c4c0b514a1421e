using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Start reads the Camera with GetComponent, so this attribute keeps that component on the object.
/// </summary>
[RequireComponent(typeof(Camera))]
/// <summary>
/// 카메라 동작 스크립트.
/// </summary>
public class CameraControl : MonoBehaviour
{
	public enum ActionType
	{
		Idle,
		Shake,
		Damage,
		Focus
	}

    // 카메라가 뒤로 돌아오기 위해서 쿼터당 필요한 시간.
    private const float CancelFollowBackInterval = 0.01f;
    /// <summary>
    /// Used as a per-frame fraction in Slerp: at 60 fps, 7 × 1/60 ≈ 0.12 of the remaining gap is
    /// closed each frame.
    /// </summary>
    private const float LerpSpeed = 7f;

    /// <summary> 카메라의 기본 시작 각도 </summary>
    public const float StartAngle = 180f;
    /// <summary> 카메라의 기존 높이에 상수를 곱해주어 높이를 보정</summary>
    public const float AdditionalHeight = 1.05f;
    /// <summary> 기본 카메라 줌값 </summary>
    public const float ZoomOrigin = 0f;

    private Camera m_mainCamera;		//스크립트가 붙어 있는 카메라 오브젝트
    private PanelTouch m_panelTouch;	//화면을 자유시점으로 조작하기 위한 터치제어
    private GameUI m_gameUI;	//이동 등 게임 UI 제어

    private ActionType m_actionState;	//카메라 동작
    private Transform m_trnfTarget;		//카메라의 추적 대상
    private Vector3 m_cameraPosition = new Vector3 (); //카메라 위치
    private Vector3 m_nextPosition = new Vector3 (); //카메라가 이동할 위치

    private float m_fNextAngle = StartAngle;	//카메라가 회전할 각도
    private float m_fCurrentAngle = StartAngle;	//카메라의 현재 각도
    private float m_fTouchedTime;	//터치 진행 시간
    private float m_fTerrainHeight;	//카메라의 캐릭터로부터의 높이
    private float m_fZoom;			//캐릭터로부터 떨어진 정도

    private bool m_bChanged = true;	//카메라의 변경 적용 여부
    private bool m_bLookAt = true;	//카메라가 캐릭터를 바라보도록 할 지 여부
    private bool m_bFollowBack;		//카메라가 뒤따라가도록 할 것인지 여부
    private bool m_bIsCheckObstruct = true;		//벽 등의 장애물 판정을 할 지의 여부

    private List<SemiTransparentProp> m_obstructions = new List<SemiTransparentProp>();		//장애물(물리에 의해 충돌) 리스트

    private Vector3 m_cameraOriginPosition;

    #region Constants
	/// <summary> 장애물 판정 레이어 </summary>
	private static readonly LayerMask WhatIsObstructions = 1 << LayerMask.NameToLayer("Cull Far") | 1 << LayerMask.NameToLayer("Cull Middle") | 1 << LayerMask.NameToLayer("Cull Near") | 1 << LayerMask.NameToLayer("Npc");

	/// <summary> 줌 값 조정을 위한 방향벡터</summary>
	public static readonly Vector2 ZoomDirectionMin = new Vector2(-5f, 3f);
	/// <summary>
	/// Zoom 0 uses Max, the far view (14.17 back, 12 up), and zoom 1 uses Min. At zoom 0.5 the
	/// offset is (-9.585, 7.5).
	/// </summary>
	public static readonly Vector2 ZoomDirectionMax = new Vector2(-14.17f, 12f);

	/// <summary> 카메라 위치 보정값 </summary>
	public static readonly Vector3 PositionOffsetOrigin = new Vector3(-0.4f, 0f, 0);
	/// <summary> 카메라 각도 보정값 </summary>
	public static readonly Vector3 RotationOffsetOrigin = new Vector3(-6.07779f, 0f, 0);
	/// <summary> 카메라의 기본 회전 값 </summary>
	public static readonly Vector3 RotationOrigin = new Vector3(28.4618f, 0f, 0);

    #endregion

	/// <summary>
	/// 카메라가 주시하는 대상 오브젝트.
	/// 해당 대상의 위치 주변을 시점으로 한다.
	/// </summary>
	public Transform TargetTransform { 
		get { return m_trnfTarget;} 
		set 
		{
			m_trnfTarget = value;

			// Any target not tagged Player turns obstruction checks off. Setting a Player target
			// later does not turn them back on. The value must not be null, since CompareTag is
			// called on it.
			if (!m_trnfTarget.CompareTag("Player")) {
				IsCheckObstruction =  false;
			}
		}
	}
	/// <summary> 메인 카메라 </summary>
	public Camera MainCamera
	{
		get {return m_mainCamera;}
	}

	/// <summary> 화면의 줌 인아웃 </summary>
	public float Zoom	{
		get { return m_fZoom; } 
		set { 
			m_fZoom = value;
			m_bChanged = true;
		}
	}
	/// <summary>
	/// 카메라의 회전값.
	/// </summary>
	public float Angle
	{
		get { return m_fCurrentAngle; }
		set
		{
			this.m_fNextAngle = value;

			// This wraps only once, so 370 becomes 10 and -30 becomes 330. Values beyond ±720 stay
			// out of range, and exactly 360 is kept.
			if (m_fNextAngle > 360)
				m_fNextAngle -= 360;

			if (m_fNextAngle < 0)
				m_fNextAngle += 360;

			m_bChanged = true;
		}
	}
	/// <summary> 카메라의 위치 보정값 </summary>
	public Vector3 PositionOffset {get;set;}
	/// <summary> 카메라의 회전값 보정값 </summary>
	public Vector3 Rotation{get; set;}
	/// <summary> 카메라의 추가적인 회전값 </summary>
	public Vector3 RotationOffset { get; set; }

	/// <summary> 카메라가 캐릭터의 뒤를 따르는가에 대한 의부 </summary>
	public bool FollowingBack { 
		get {return m_bFollowBack;}
		set {m_bFollowBack = value;}
	}
	/// <summary> 장애물 판정에 대한 여부</summary>
	public bool IsCheckObstruction { 	
		get {return m_bIsCheckObstruct;}
		set {
			m_bIsCheckObstruct = value;

			if(!value)
				ClearObstructions();	//비활성화 시 장애물 초기화
		}
	}

	#region LifeCycle

	// Use this for initialization
	void Start ()
	{
		m_mainCamera = GetComponent<Camera>();	
		m_gameUI = FindObjectOfType<GameUI>();
		//카메라 각도, 위치 초기화
		Rotation= RotationOrigin;
		RotationOffset = RotationOffsetOrigin;
		PositionOffset = PositionOffsetOrigin;

		m_panelTouch = FindObjectOfType<PanelTouch>();	//터치 제어 스크립트 획득
		// A PanelTouch must be in the scene, because Update reads it every frame.
		m_panelTouch.OnPanelTouchDown += OnPanelTouchDown;
		m_panelTouch.OnPanelTouchUp += OnPanelTouchUp;


		// InGameController.Inst must exist before this Start runs.
		if (InGameController.Inst.Location == PlayerLocation.SecretChamber)
		{
			this.GetComponent<Camera>().fieldOfView = 45;
		}
		else
		{
			this.GetComponent<Camera>().fieldOfView = 35;
		}
	}

	/// <summary> 업데이트 함수 </summary>
	void Update ()
	{
        //화면을 전환한다.
        if (m_panelTouch.TouchCount == 1 && m_actionState == ActionType.Idle && m_fTouchedTime > 0 && m_fTouchedTime + CancelFollowBackInterval < Time.time)
		{
			// Reached only while idle and after the touch has been held longer than
			// CancelFollowBackInterval. Touching the screen also turns follow-back off.
			FollowingBack = false;
			Touch touch = m_panelTouch.GetFingerTouch(0);
			// Turns 1.5 degrees per pixel, capped at 15 per frame: 4 px gives 6, and 20 px is
			// clamped to 15. The sum is not wrapped, because Quaternion.Euler accepts any angle.
			m_fNextAngle += Mathf.Clamp(touch.deltaPosition.x * 1.5f, -15, 15);
			m_bChanged = true;
        }
		//캐릭터과 카메라의 사이를 조절한다.
		else if (m_panelTouch.TouchCount == 2 && m_actionState == ActionType.Idle && m_fTouchedTime > 0 && m_fTouchedTime + CancelFollowBackInterval < Time.time)
		{
			FollowingBack = false;

			Touch oneTouch = m_panelTouch.GetFingerTouch(0);
			Touch twoTouch = m_panelTouch.GetFingerTouch(1);

			// Subtracting the delta gives each finger's position on the previous frame.
			Vector2 oneTouchCenter = oneTouch.position - oneTouch.deltaPosition;
			Vector2 twoTouchCenter = twoTouch.position - twoTouch.deltaPosition;

			float touchCenterDistance = (oneTouchCenter - twoTouchCenter).magnitude;
			float touchDistance = (oneTouch.position - twoTouch.position).magnitude;

			// This is positive when the fingers move together, which lowers Zoom toward the far
			// view. Fingers 10 px further apart raise Zoom by 0.2.
			float distanceDelta = touchCenterDistance - touchDistance;
			// The cap of 0.65 keeps the pinch from ever reaching ZoomDirectionMin.
			Zoom = Mathf.Clamp(this.Zoom - distanceDelta * 0.02f, 0f, 0.65f);
        }
	}

	/// <summary> 후업데이트 함수 </summary>
	void LateUpdate ()
	{
		//추적 대상이 없는 경우에 대해 처리
		if (m_trnfTarget == null)
		{
			// This search repeats every LateUpdate until a PlayerControl exists.
			PlayerControl playerControl = FindObjectOfType<PlayerControl>();
			if (playerControl == null)	//그래도 없으면 그냥 return
				return;

			//다시 추적해봄
			m_trnfTarget = playerControl.transform;
		}

		//캐릭터의 뒤에서 따라가도록 설정되어있는 경우에 대해 처리
		if (m_bFollowBack)
		{
			// Puts the camera behind the target. The sum is not wrapped.
			m_fNextAngle = m_trnfTarget.localEulerAngles.y + 180;
			m_bChanged = true;
		}

		// The offset is rebuilt only after a change, but height and position are updated every
		// frame because the target moves.
		if(m_bChanged) 
			CalculatePosition();

		CalculateHeight();	//카메라 높이 계산
		UpdatePosition();	//카메라 업데이트

		if(m_bIsCheckObstruct)
			CheckObstruction();	//캐릭터와 카메라 경로 장애물 체크
    }
#endregion

	/// <summary>
	/// 카메라 회전 값 계산 함수
	/// </summary>
	private void CalculatePosition()
	{
		//캐릭터 뒷모습을 따라가는 경우.
		if (m_bFollowBack)
		    m_fCurrentAngle = Mathf.LerpAngle(m_fCurrentAngle, m_fNextAngle, Time.deltaTime * 2f);
		else
		    this.m_fCurrentAngle = m_fNextAngle;

		// When rotated, this Vector2 becomes (x, y, 0): x is the horizontal distance, rotated
		// about Y, and y is the height.
		Vector2 zoomValue = Vector2.Lerp(ZoomDirectionMax, ZoomDirectionMin, m_fZoom);
        // 카메라 위치를 잡아준다.
		m_cameraPosition = Quaternion.Euler(0, m_fCurrentAngle + 90, 0) * zoomValue;	//회전값을 구한다.

		// Outside Idle the flag stays set, so actions that change m_fZoom directly are recomputed
		// every frame.
		if(m_actionState == ActionType.Idle) m_bChanged = false;
	}

	/// <summary>
	/// 카메라가 바라볼 높이를 계산한다.
	/// </summary>
	private void CalculateHeight()
	{
		if (InGameController.Inst != null)
		{
			// If Inst is null, the last height is kept. The camera's y is the larger of terrain ×
			// 1.05 and target y + offset y. For example, terrain 10 gives 10.5 against 2 + 12 =
			// 14, so 14 is used.
			m_fTerrainHeight = InGameController.Inst.GetMapHeight(m_trnfTarget.position + m_cameraPosition);			//맵의 대략적인 높이를 획득한다.
		}
		//계산된 다음 이동할 위치 (캐릭터에 자식으로 붙었을 때보다 위에서 바라보는 형태)
		m_nextPosition = new Vector3(m_trnfTarget.position.x + m_cameraPosition.x,
                                    Mathf.Clamp(m_fTerrainHeight * AdditionalHeight, m_trnfTarget.position.y + m_cameraPosition.y , float.MaxValue),
                                     m_trnfTarget.position.z + m_cameraPosition.z);
	}

	/// <summary>
	/// 카메라 위치 업데이트
	/// </summary>
	private void UpdatePosition()
	{
		//카메라가 매끄럽게 이동하도록 Vector3.Slerp를 이용하여 보간하여 이동한다.
		if (m_actionState == ActionType.Idle)
			transform.position = Vector3.Slerp(transform.position, m_nextPosition + PositionOffset, Time.deltaTime * LerpSpeed);
		else
			transform.position = m_nextPosition + PositionOffset;

		// The offset is added after LookAt, so it tilts the view relative to the target direction.
		if (m_bLookAt)
		{
			transform.LookAt(m_trnfTarget);		//카메라가 바라보는 위치를 해당 타겟 위치로 변경.
			transform.eulerAngles += RotationOffset;		//게임에 맞춘 보정을 위해 회전을 수정한다.
		}
		else
		{
			transform.localEulerAngles = Rotation;
		}
	}

	/// <summary> 패널의 터치 다운 시 처리
	/// </summary>
	/// <param name="eventData">포인터 이벤트 데이터.</param>
	private void OnPanelTouchDown(UnityEngine.EventSystems.PointerEventData eventData)
	{
		// The start time is set only when no touch is counted, so a second finger does not restart
		// the timer.
		if (m_panelTouch.TouchCount <= 0)
			m_fTouchedTime = Time.time;
	}

	/// <summary> 패널의 터치 업 시 처리
	/// </summary>
	/// <param name="eventData">포인터 이벤트 데이터.</param>
	private void OnPanelTouchUp(UnityEngine.EventSystems.PointerEventData eventData)
	{
		// A zero time blocks both the rotate and the pinch branches in Update.
		if (m_panelTouch.TouchCount <= 0)
			m_fTouchedTime = 0f;
	}

	/// <summary> 장애물 처리 함수 </summary>
	private void CheckObstruction()
	{
		// 현재 타겟 위치를 구한다.
		Vector3 targetPosition = m_trnfTarget.position;

		//카메라와 객체간의 경로의 장애물이 되는 요소 획득
		// 카메라의 위쪽이 캐릭터의 아래쪽에 레이저가 닿으면 백 방향으로 약간 들어간다.
		Ray ray = new Ray((transform.position - targetPosition) * 3 + targetPosition, (targetPosition - transform.position) * 3);
		// The ray starts three times the camera's distance out, beyond the camera, and ends at the
		// target. With the camera 10 units away, it starts 30 out and is 30 long, so props behind
		// the camera also fade.
		RaycastHit[] obstructions = Physics.RaycastAll(ray, Vector3.Distance(ray.origin, targetPosition), WhatIsObstructions);

		//본래 장애물이 되었던 객체의 요소들의 체크 해제
		for (int ct = 0; ct < m_obstructions.Count; ct++)
		{
			// Hits are matched to listed props by collider.
			bool flag = false;

			//이전에 장애물이었던 객체들 중 현재도 장애물에 속해 있는지 설정
			for (int ctTwo = 0; ctTwo < obstructions.Length; ctTwo++)
			{
				if (m_obstructions[ct].Collider == obstructions[ctTwo].collider)
					flag = true;
			}

			if (!flag)	//더이상 장애물이 아닌것으로 판단되면 해당 요소를 현재 장애물 리스트에서 제외
			{
				m_obstructions[ct].SemiTransparent = false;
				m_obstructions.RemoveAt(ct);
			}
		}

		//출돌체들 중 SemiTransparentProp을 가진 객체들을 설정한다.
		for (int ct = 0; ct < obstructions.Length; ct++)
		{
			//투명도를 조정하는 스크립트가 붙어 있는지 확인한다.
			SemiTransparentProp prop = obstructions[ct].collider.GetComponent<SemiTransparentProp>();
			// Hits without a SemiTransparentProp are ignored.
			if (prop != null)
			{
				prop.SemiTransparent = true;	//붙어있으면 설정한다.

				// A prop hit on every frame is listed only once.
				if (!m_obstructions.Contains(prop))	//설정한 녀석을 장애물 리스트에 저장
					m_obstructions.Add(prop);
			}
		}
	}

	/// <summary> 장해물을 초기화 한다. </summary>
	private void ClearObstructions()
	{
		// Walking backward lets RemoveAt run without shifting entries not yet visited.
		for (int ct = m_obstructions.Count - 1; ct >= 0; ct--)
		{
			m_obstructions[ct].SemiTransparent = false;
			m_obstructions.RemoveAt(ct);
		}
	}

	/// <summary> 공격 당했을 때의 카메라 액션 </summary>
	/// <param name="duration"> 유지할 시간 </param>
	public void DamageAction(float duration)
	{
		// Damage is ignored while any action, including a focus, is running.
		if(m_actionState != ActionType.Idle)
			return;

		m_bChanged = true;
		StartCoroutine(DamageSequence(duration));
	}

	/// <summary> 데미지 입었을 때의 카메라 액션 코루틴 </summary>
	/// <param name="duration"> 유지할 시간 </param>
	private IEnumerator DamageSequence(float duration)
	{
		m_actionState = CameraControl.ActionType.Damage;

		// Starts 0.1 further toward Min and eases back over duration seconds. For example, 0.3
		// goes to 0.4, then back to 0.3.
		float start = m_fZoom + 0.1f;
		float originZoom = m_fZoom;
		float t = 0;

		while(t < 1)
		{
			m_fZoom = Mathf.Lerp(start, originZoom, t);
			yield return new WaitForFixedUpdate();
			t += Time.fixedDeltaTime / duration;
		}
		m_fZoom = originZoom;

		m_actionState = CameraControl.ActionType.Idle;
	}

	/// <summary> 한곳을 집중적으로 비추어주는 대상. </summary>
	/// <param name="trnfFocus"> 집중시킬 대상. \n
	///							 원래 타겟의 회전값이 변경된다.
	/// </param>
	/// <param name="fFocusTime"> 포커스 유지시간. </param>
	public void FocusAction(Transform trnfFocus, float fFocusTime)
	{
		if (m_actionState == CameraControl.ActionType.Damage)
			m_actionState = CameraControl.ActionType.Idle;

		if(m_actionState != ActionType.Idle)
			return;

		m_bChanged = true;

		// This cancels any damage sequence that is running, and its restore step never
		// run.
		StopAllCoroutines();
		StartCoroutine(FocusSequence(trnfFocus, fFocusTime));
	}

	/// <summary> 한곳을 집중적으로 비추어주는 대상. 코루틴 </summary>
	/// <param name="trnfFocus"> 집중시킬 대상. \n
	///							 원래 타겟의 회전값이 변경된다.
	/// </param>
	/// <param name="fFocusTime"> 포커스 유지시간. </param>
	private IEnumerator FocusSequence(Transform trnfFocus, float fFocusTime)
	{
		//상황에 집중
		m_actionState = CameraControl.ActionType.Focus;
		// Only the end of the sequence sets this back to true.
		m_gameUI.IsMovable = false;
		Transform targetOrigin = m_trnfTarget;

		//악마에게 시점 고정
		m_trnfTarget = trnfFocus;
		m_fZoom = 0f;

		float startAngle = m_fCurrentAngle;
		float targetAngle = m_trnfTarget.eulerAngles.y;

		// This is always 0 because of the line above, so the sequence returns to zoom 0, not the
		// earlier zoom.
		float startZoom = m_fZoom;

		float fWeight = 0;
		float t = 0;
		// t grows by fixedDeltaTime, so each leg takes about one second whatever fFocusTime is.
		while (t <= 1f)
		{
			fWeight = TweenFunctions.EaseQuadInOut(0f, 1f, t, 1);
			
			// The Angle setter wraps the value and marks the position for recalculation.
			Angle = Mathf.LerpAngle(startAngle, targetAngle + 360, fWeight);
			m_fZoom = Mathf.Lerp(startZoom, 0.7f, fWeight);
			yield return new WaitForFixedUpdate();
			t += Time.fixedDeltaTime;
		}

		// The hold uses scaled time.
		yield return new WaitForSeconds(fFocusTime);

		//원래의 시점
		t = 0;
		while (t <= 1f)
		{
			fWeight = TweenFunctions.EaseQuadInOut(0f, 1f, t, 1);

			Angle = Mathf.LerpAngle(targetAngle + 360, startAngle, fWeight);
			m_fZoom = Mathf.Lerp(0.7f, startZoom, fWeight);
			yield return new WaitForFixedUpdate();
			t += Time.fixedDeltaTime;
		}
		Angle = startAngle;
		// The target is restored only after the return leg, so that leg stays framed on the focus
		// object.
		m_trnfTarget = targetOrigin;
		m_gameUI.IsMovable = true;

		m_actionState = CameraControl.ActionType.Idle;
	}

    //리자드스노우 - 랜드블레스 레어몬스터 첫등장 카메라 이동
    public void FocusAction(Transform trnfFocus)
    {
        m_actionState = CameraControl.ActionType.Idle;

        if (m_actionState != ActionType.Idle)
            return;

        m_bChanged = true;

        StopAllCoroutines();
        StartCoroutine(FocusSequence(trnfFocus));
    }

    private IEnumerator FocusSequence(Transform trnfFocus)
    {
        //상황에 집중
        m_actionState = CameraControl.ActionType.Focus;
        m_gameUI.IsMovable = false;
        Transform targetOrigin = m_trnfTarget;

        //악마에게 시점 고정
        m_trnfTarget = trnfFocus;
        m_fZoom = 0f;

        float startAngle = m_fCurrentAngle;
        float targetAngle = m_trnfTarget.eulerAngles.y;

        float startZoom = m_fZoom;

        float fWeight = 0;
        float targetZoot = 0.7f;
        float t = 0;
        while (t <= 1f)
        {
            fWeight = TweenFunctions.EaseQuadInOut(0f, 1f, t, 1);

            Angle = Mathf.LerpAngle(startAngle, targetAngle + 360, fWeight);
            m_fZoom = Mathf.Lerp(startZoom, targetZoot, fWeight);
            yield return new WaitForFixedUpdate();
            t += Time.fixedDeltaTime;
        }

        m_cameraOriginPosition = this.transform.position;
        // Waits with no timeout until the player runs or attacks. InGameController.Inst and its
        // player must exist throughout.
        yield return new WaitUntil(() => InGameController.Inst.FindPlayer().Running == true || InGameController.Inst.FindPlayer().playerControl.Attack == true);


        //원래의 시점
        t = 0;
        while (t <= 2f)
        {
            // This return leg lasts about two seconds.
            fWeight = TweenFunctions.EaseQuadInOut(0f, 1f, t, 2);

            Angle = Mathf.LerpAngle(targetAngle + 360, startAngle, fWeight);
            m_fZoom = Mathf.Lerp(targetZoot, startZoom, fWeight);
            yield return new WaitForFixedUpdate();
            t += Time.fixedDeltaTime;
        }
        Angle = startAngle;
        m_trnfTarget = targetOrigin;
        m_gameUI.IsMovable = true;

        m_actionState = CameraControl.ActionType.Idle;
    }

    public void FocusAction(Transform trnfFocus, float fFocusTime, float fZoom, Vector3 offset)
    {
        // Unlike the other overloads, this one is refused while a damage or focus action is
        // running.
        if (m_actionState != ActionType.Idle)
            return;

        StopAllCoroutines();
        StartCoroutine(FocusSequence(trnfFocus, fFocusTime, fZoom, offset));
    }

    private IEnumerator FocusSequence(Transform trnfFocus, float fFocusTime, float fZoom, Vector3 offset)
    {
        //상황에 집중
        m_actionState = CameraControl.ActionType.Focus;
        m_gameUI.IsMovable = false;
        Transform targetOrigin = m_trnfTarget;

        //악마에게 시점 고정
        m_trnfTarget = trnfFocus;
        m_fZoom = fZoom;

        float startAngle = m_fCurrentAngle;
        float targetAngle = m_trnfTarget.eulerAngles.y;

        float startZoom = m_fZoom;

        float fWeight = 0;

        // The offset is set back to PositionOffsetOrigin afterwards, not to its earlier value.
        this.PositionOffset = offset;

        float t = 0;
        while (t <= 1f)
        {
            fWeight = TweenFunctions.EaseQuadInOut(0f, 1f, t, 1);

            Angle = Mathf.LerpAngle(startAngle, targetAngle + 360, fWeight);
            m_fZoom = Mathf.Lerp(startZoom, 0.8f, fWeight);
            yield return new WaitForFixedUpdate();
            t += Time.fixedDeltaTime;
        }

        yield return new WaitForSeconds(fFocusTime); 
        
        // The target and offset are restored before the return leg, so that leg is framed on the
        // original target.
        m_trnfTarget = targetOrigin;
        this.PositionOffset = PositionOffsetOrigin;
        m_fZoom = 0f;

        //원래의 시점
        t = 0;
        while (t <= 1f)
        {
            fWeight = TweenFunctions.EaseQuadInOut(0f, 1f, t, 1);

            Angle = Mathf.LerpAngle(targetAngle + 360, startAngle, fWeight);
            m_fZoom = Mathf.Lerp(0.8f, startZoom, fWeight);
            yield return new WaitForFixedUpdate();
            t += Time.fixedDeltaTime;
        }

        Angle = startAngle;
        m_gameUI.IsMovable = true;

        m_actionState = CameraControl.ActionType.Idle;
    }
}
