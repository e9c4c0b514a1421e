/*
 * Shows a notice when a menu button or hero skill unlocks, then animates its icon flying onto the
 * matching menu button. The quest and level update methods queue entries in m_qMenuOpen. Update
 * starts one entry at a time while m_bIsPlaying is false. OpenMenuActivationAlert sets that flag
 * and schedules the close. ProcessCloseAlertSequence runs the flight, flash and reset, clears the
 * flag, and raises the completion events once the queue is empty. Buttons are located on the
 * Canvas through two tables keyed by menu type and icon id.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MenuActivationControl : MonoBehaviour
{
	/// <summary>
	/// Matched against MenuActivation.DisplayType. Only DisplayType_NewIcon changes a button's
	/// visibility.
	/// </summary>
	private const int DisplayType_NewIcon = 1;
	private const int DisplayType_ExsitIcon = 2;
	private const int DisplayType_SkillIcon = 3;
	/// <summary>
	/// IconEasingOutTime is the length of each of the two flight phases. IconEasingInTime is the
	/// delay before the alert may close.
	/// </summary>
	private const float IconEasingOutTime = 0.6f;
	private const float IconEasingInTime = 2f;

	private enum MenuType
	{
		RightTop = 0,
		Bottom = 1,
		TownMenu = 2,
		LeftTop = 3
	}

	/// <summary>
	/// canvasPath names the button under its panel's "Grid". imagePath is the child path, relative
	/// to that button, of the Image whose sprite the alert shows.
	/// </summary>
	private struct IconPathAttribute
	{
		public string canvasPath;
		public string imagePath;

		public IconPathAttribute(string canvasPath, string imagePath)
		{
			this.canvasPath = canvasPath;
			this.imagePath = imagePath;
		}
	}

	private struct MenuActivationQueueEntry
	{
		public string title;
		public string description;
		public Sprite iconSprite;
		public RectTransform targetRectTransform;

		public MenuActivationQueueEntry (string title, string description, Sprite iconSprite, RectTransform targetRectTransform)
		{
			this.title = title;
			this.description = description;
			this.iconSprite = iconSprite;
			this.targetRectTransform = targetRectTransform;
		}
	}

	public delegate void MenuActivationCompleteDelegate ();
	public event MenuActivationCompleteDelegate OnMenuActivationComplete;

	public delegate void UpdateSubQuestDelegate (bool canDaily, bool canSupress);
	public event UpdateSubQuestDelegate OnUpdateSubQuest;

	public delegate void PopupClearDelegate ();
	public event PopupClearDelegate PopupClearEvent;

	/// <summary>
	/// Menu type numbers 1 to 4 map to panel paths that end in "/", so that "Grid/" or "Toggle" can
	/// be appended.
	/// </summary>
	private Dictionary<int, string> m_dicMenutypePath;
	private Dictionary<int, IconPathAttribute> m_dicIconIdPath;

	private Camera m_uiCamera;
	private Transform m_trnfCanvas;
	private Transform m_trnfNewIconAlert;
	[SerializeField]
	private Transform m_rtrnfTargetIcon;
	private RectTransform m_rectTransform;
	private RectTransform m_rtrnfAlertIconFrame;
	private Text m_textAlertContent;
	private Text m_textAlertTitle;
	private Image m_imageAlertIcon;
	private Image m_imageFlashEffect;

	/// <summary>
	/// Landing point of the flying icon, written by ScreenPointToLocalPointInRectangle in this
	/// object's local space.
	/// </summary>
	private Vector2 m_targetIconPosition;

	/// <summary>
	/// Set by SetOnCanClose and cleared when closing starts, so one alert starts its close sequence
	/// at most once.
	/// </summary>
	private bool m_bCanCloseNoticePanel;

	public System.Action<bool> OnUpdateCanFlying;
	public System.Action<bool> OnUpdatePetRiding;

	private Queue<MenuActivationQueueEntry> m_qMenuOpen;
	/// <summary>
	/// True from OpenMenuActivationAlert until the end of ProcessCloseAlertSequence. Update starts
	/// no new alert while it is set.
	/// </summary>
	private bool m_bIsPlaying;

	public MenuActivationControl ()
	{
		// Only menu types 1 to 4 and icon ids 1 to 11 and 100 to 103 are known.
		// FindIconRectTransform returns null for any others.
		Dictionary<int, string> dicMenutypePath = new Dictionary<int, string> ();
		dicMenutypePath.Add (1, "PanelMenuRightTop/");
		dicMenutypePath.Add (2, "PanelMenuBottom/");
		dicMenutypePath.Add (3, "PanelMenuRightBottom1/");
		dicMenutypePath.Add (4, "PanelMenuLeftTop/");
		m_dicMenutypePath = dicMenutypePath;

		Dictionary<int, IconPathAttribute> dicIconIdPath = new Dictionary<int, IconPathAttribute>();
		dicIconIdPath.Add (1, new IconPathAttribute("ButtonMenuDungeon", "Image"));
		dicIconIdPath.Add (2, new IconPathAttribute("ButtonMenuFriends", "Menu/Image"));
		dicIconIdPath.Add (3, new IconPathAttribute("ButtonMenuGuild", "Menu/Image"));
		dicIconIdPath.Add (4, new IconPathAttribute("ButtonMenuSelect", "Image"));
		dicIconIdPath.Add (5, new IconPathAttribute("ButtonMenuSwap", "Image"));
		dicIconIdPath.Add (6, new IconPathAttribute("ButtonMenuRefinery", "Menu/Image"));
		dicIconIdPath.Add (7, new IconPathAttribute("ButtonMenuExchange", "Image"));
		dicIconIdPath.Add (8, new IconPathAttribute("ButtonMenuArena", "Image"));
		dicIconIdPath.Add (9, new IconPathAttribute("ButtonMenuAssignment", "Image"));
		dicIconIdPath.Add (10, new IconPathAttribute("ButtonMenuIllust", "Menu/Image"));
		dicIconIdPath.Add (11, new IconPathAttribute("ButtonMenuEssense", "Menu/Image"));
		dicIconIdPath.Add (100, new IconPathAttribute("ButtonMenuTraining", "Image"));
		dicIconIdPath.Add (101, new IconPathAttribute("ButtonMenuQuests", "Menu/Image"));
		dicIconIdPath.Add (102, new IconPathAttribute("ButtonMenuCharacter", "Menu/Image"));
		dicIconIdPath.Add (103, new IconPathAttribute("ButtonMenuPets", "Menu/Image"));
		m_dicIconIdPath = dicIconIdPath;

		m_targetIconPosition = new Vector2();
		m_qMenuOpen = new Queue<MenuActivationQueueEntry> ();
	}

	void Awake ()
	{
		// Awake needs scene objects named "UI Camera" and "Canvas" and the listed children. A
		// missing one makes Find or GetComponent fail here.
		m_uiCamera = GameObject.Find ("UI Camera").GetComponent<Camera> ();
		m_trnfCanvas = GameObject.Find ("Canvas").transform;
		m_trnfNewIconAlert = transform.Find ("MenuActivationAlert");
		m_imageFlashEffect = transform.Find ("FlashEffect").GetComponent<Image>();
		m_rtrnfAlertIconFrame = m_trnfNewIconAlert.Find ("Alert/IconFrame").GetComponent<RectTransform> ();
		m_rectTransform = GetComponent<RectTransform> ();
		m_textAlertContent = m_trnfNewIconAlert.Find ("Alert/Text").GetComponent<Text> ();
		m_textAlertTitle = m_trnfNewIconAlert.Find ("Alert/TitleText").GetComponent<Text> ();
		m_imageAlertIcon = m_trnfNewIconAlert.Find ("Alert/IconFrame/Icon").GetComponent<Image> ();

		m_imageFlashEffect.gameObject.SetActive(false);
	}

	void Update() //OpenMenuActivationAlert 처리 하는 Update 로직 처리 
	{
		// At most one entry is dequeued per frame, and only between alerts, so notices never
		// overlap.
		if (m_qMenuOpen.Count > 0 && !m_bIsPlaying)
		{
			MenuActivationQueueEntry entry = m_qMenuOpen.Dequeue ();
			print ("Dequeue ==="+entry.title + " :: " + entry.description + " :: " + entry.iconSprite + " :: "+ entry.targetRectTransform );
			OpenMenuActivationAlert(entry.title, entry.description, entry.iconSprite, entry.targetRectTransform);
		}
	}

	public void UpdateMenuActivationByLevel ()
	{
		// A skill is announced when its required level falls in (oldLvl, newLvl]. For example, old
		// 9 and new 10 announces a skill that requires level 10.
		int oldLvl = Config.instance.SelectedPlayCharacter.OldLevel;
		int newLvl = Config.instance.SelectedPlayCharacter.TotalLevel;
		List<AccountHeroSkill> skills = Config.instance.SelectedPlayCharacter.AccountHeroSkillList;
		if (skills == null)
			return;
		// Computed once before the loop. Every skill matching this level change is still queued in
		// this call, but a later call at the same or a lower level queues nothing.
		bool levelHandled = m_nLastImpactHeroLevel >= newLvl;

		// Reads the first five entries, so the skill list must hold at least five.
		for(int i=0; i<5; ++i)
		{
			int skillIdx = i;
			if(skills[skillIdx] == null)
				continue;
			HeroSkill tempSkill = Config.instance.HeroSkillList.Find (a => a.HeroSkillId == skills[skillIdx].HeroSkillId);
			if(tempSkill == null)
				continue;
			
			if (tempSkill.RequiredHeroLevel <= newLvl && tempSkill.RequiredHeroLevel > oldLvl && !levelHandled)
			{
				RectTransform rtrnfIcon = FindIconRectTransform (102, 2);
				// Every skill alert targets icon 102 in menu type 2. The sprite name pads the id
				// to two digits: id 5 loads "sk_05".
				m_qMenuOpen.Enqueue (new MenuActivationQueueEntry (tempSkill.Name, Config.instance.Dic["A02_TXT_064"], Config.instance.LoadBundleAsset<Sprite> ("gui_skills", "sk_" + tempSkill.HeroSkillId.ToString ("0#")), rtrnfIcon));

				m_nLastImpactHeroLevel = newLvl;
				OpenIconParent(2);
			}
		}
	}

	private int m_nLastImpactHeroLevel = 0;		// 처리한 영향을 준 최대 레벨
	private int m_nLastImpactQuestId = 0;		// 처리한 영향을 준 최대 퀘스트 ID

	/// <summary>
	/// Queues at most one quest alert per call: for the first entry whose RequiredMainQuestId + 1
	/// equals the hero's MainQuestId. For example, RequiredMainQuestId 41 matches MainQuestId 42.
	/// The entry is queued only if that quest id is above m_nLastImpactQuestId. It then refreshes
	/// every menu button and raises the flag events.
	/// </summary>
	public void UpdateMenuActivationByQuest (bool playActivationEffect)
	{
		bool canDaily = false;
		bool canSupress = false;

		int heroMainQuestId = Config.instance.SelectedPlayCharacter.MainQuestId;
		MenuActivation impactMenu = Config.instance.MenuActivationList.Find(m => (m.RequiredMainQuestId+1) == heroMainQuestId);
		if (impactMenu != null && playActivationEffect && m_nLastImpactQuestId < heroMainQuestId)
		{
			OpenIconParent (impactMenu.MenuType);
			Sprite ico = GetIconSprite(impactMenu.IconId, impactMenu.MenuType);
			RectTransform rtrnfIcon = FindIconRectTransform (impactMenu.IconId, impactMenu.MenuType);
			m_qMenuOpen.Enqueue(new MenuActivationQueueEntry(impactMenu.Title, impactMenu.Description, ico, rtrnfIcon));

			m_nLastImpactQuestId = heroMainQuestId;
		}

		for (int i = 0; i < Config.instance.MenuActivationList.Count; i++)
		{
			MenuActivation ma = Config.instance.MenuActivationList [i];
			// Every entry's MenuType and IconId must be keys of the two tables, because this
			// indexer throws for a missing key.
			string path = m_dicMenutypePath[ma.MenuType] + "Grid/" + m_dicIconIdPath[ma.IconId].canvasPath;
			RectTransform rtrnfIcon = FindIconRectTransform (ma.IconId, ma.MenuType);

			if (rtrnfIcon != null)
			{
				switch (ma.DisplayType)
				{
				case DisplayType_NewIcon:
					// A new icon is shown only after its required quest is passed, and is hidden
					// again otherwise.
					rtrnfIcon.gameObject.SetActive (ma.RequiredMainQuestId < heroMainQuestId);
					break;

				case DisplayType_ExsitIcon:
					break;

				case DisplayType_SkillIcon:
					break;
				}
			}

			// For each of these activation numbers, a later list entry with the same number
			// overwrites an earlier value.
			if (ma.ActivationNo == 15)
				canDaily = ma.IsMenuActivated;
			if (ma.ActivationNo == 16)
				canSupress = ma.IsMenuActivated;

			if (ma.ActivationNo == 32 && OnUpdateCanFlying != null) // Fly
				OnUpdateCanFlying (ma.IsMenuActivated);

            if (ma.ActivationNo == 35 && OnUpdatePetRiding != null) // Pet Riding
                OnUpdatePetRiding(ma.IsMenuActivated);
        }

		if (OnUpdateSubQuest != null)
			OnUpdateSubQuest (canDaily, canSupress);

		// Completion is raised here only when nothing is queued and no alert is showing. Otherwise
		// ProcessCloseAlertSequence raises it after the last alert.
		if (OnMenuActivationComplete != null && m_qMenuOpen.Count <= 0 && playActivationEffect && !m_trnfNewIconAlert.gameObject.activeInHierarchy)
			OnMenuActivationComplete ();
	}

	public void OpenMenuActivationAlert (string title, string description, Sprite iconSprite, RectTransform rtrnfTargetIcon = null)
	{
		print ("OpenMenuActivationAlert");
		(InGameController.Inst.ControlledView as InGame).PlayBGM("BGM_A_Openmenu", false);

		// Set before anything else so Update cannot start a second alert this frame. Auto-questing
		// is stopped while the notice shows.
		m_bIsPlaying = true;
		PlayerControl playerControl = FindObjectOfType<PlayerControl> ();
		if (playerControl != null && Config.instance.SelectedPlayCharacter.AutoQuest)
			playerControl.StopAuto (false);
		
		m_textAlertContent.text = description;
		m_textAlertTitle.text = title;
		m_rtrnfTargetIcon = rtrnfTargetIcon;

		// Without a target button, the icon flies to its own frame position.
		if (m_rtrnfTargetIcon == null)
			m_rtrnfTargetIcon = m_rtrnfAlertIconFrame;

		m_imageAlertIcon.sprite = iconSprite;
		m_trnfNewIconAlert.gameObject.SetActive (true);

		// Both calls are due after IconEasingInTime. CloseMenuActivationAlert does nothing unless
		// SetOnCanClose has already set the flag.
		Invoke ("SetOnCanClose", IconEasingInTime);
		Invoke ("CloseMenuActivationAlert", IconEasingInTime);
	}



	public void CloseMenuActivationAlert ()
	{
		if (m_bCanCloseNoticePanel)
		{
			m_bCanCloseNoticePanel = false;
			StartCoroutine (ProcessCloseAlertSequence ());
		}
	}

	IEnumerator ProcessCloseAlertSequence ()
	{
		// The target is shown, and one frame passes, before its position is read.
		m_rtrnfTargetIcon.gameObject.SetActive (true);
		yield return null;

		Vector2 screenPoint = RectTransformUtility.WorldToScreenPoint (m_uiCamera, m_rtrnfTargetIcon.transform.position);
		RectTransformUtility.ScreenPointToLocalPointInRectangle (m_rectTransform, screenPoint, m_uiCamera, out m_targetIconPosition);
		// The icon first eases away to -0.3 times the target, then eases in to the target. Each
		// phase lasts 0.6 s. A target of (100,-200) gives a first stop of (-30,60).
		Vector2 inverted = m_targetIconPosition * -0.3f;

		{
			float t = 0;
			while (t < IconEasingOutTime)
			{
				m_rtrnfAlertIconFrame.anchoredPosition = Vector2.Lerp (Vector2.zero, inverted, TweenFunctions.EaseQuadOut(0, 1f, t, IconEasingOutTime));
				yield return null;
				t += Time.deltaTime;
			}
		}

		{
			float t = 0;
			while (t < IconEasingOutTime)
			{
				m_rtrnfAlertIconFrame.anchoredPosition = Vector2.Lerp (inverted, m_targetIconPosition, TweenFunctions.EaseQuadIn(0, 1f, t, IconEasingOutTime));
				yield return null;
				t += Time.deltaTime;
			}
		}

		m_rtrnfAlertIconFrame.anchoredPosition = m_targetIconPosition;

		m_rtrnfTargetIcon.gameObject.SetActive (true);
		m_imageFlashEffect.gameObject.SetActive (true);
		{
			float t = 0;
			while (t < 1f)
			{
				m_imageFlashEffect.color = Color.Lerp (Color.white, Color.clear, t);
				yield return null;
				// t advances at twice deltaTime, so the flash fades from white to clear in about
				// 0.5 s.
				t += Time.deltaTime * 2;
			}
		}
		m_imageFlashEffect.gameObject.SetActive (false);

		m_rtrnfAlertIconFrame.Find("IconEndEffect").gameObject.SetActive (true);
		yield return new WaitForSeconds (1.5f);
		m_rtrnfAlertIconFrame.Find("IconEndEffect").gameObject.SetActive (false);

		// Resets the frame, text and icon so the next alert starts centred and empty.
		m_rtrnfAlertIconFrame.anchoredPosition = Vector2.zero;
		m_textAlertContent.text = string.Empty;
		m_imageAlertIcon.sprite = null;
		m_trnfNewIconAlert.gameObject.SetActive (false);
		m_trnfNewIconAlert.GetComponent<Image>().DOFade(0f, 0.5f);
		m_trnfNewIconAlert.GetComponent<Image>().DORewind (true);
		// m_bIsPlaying is cleared only after this wait, so Update starts the next queued alert no
		// sooner than 0.5 s later.
		yield return new WaitForSeconds(0.5f);
		
		m_bIsPlaying = false;
		
		if (m_qMenuOpen.Count <= 0 && OnMenuActivationComplete != null)
		{
			PopupClearEvent();
			OnMenuActivationComplete ();
		}
	}

	void OpenIconParent(int menuType)
	{
		// Turns on the "<panel>Toggle" under the Canvas so the panel holding the target button is
		// open. menuType must be a key of the table.
		Transform trnfParent = m_trnfCanvas.Find (m_dicMenutypePath[menuType] + "Toggle");
		if (trnfParent != null)
			trnfParent.GetComponent<Toggle> ().isOn = true;
	}

	/// <summary>
	/// An empty image path uses the Image on the button itself. Otherwise the Image on the named
	/// child is used. Returns null when the button, the child or the Image is missing.
	/// </summary>
	Sprite GetIconSprite (int iconId, int menuType)
	{
		RectTransform rtrnf = FindIconRectTransform(iconId, menuType);
		string path = GetImagePath(iconId);
		Image image = null;

		if (rtrnf != null)
		{
			if (string.IsNullOrEmpty (path))
			{
				image = rtrnf.GetComponent<Image> ();
			}
			else
			{
				Transform trsImage = rtrnf.Find (path);
				if(trsImage != null)
					image = trsImage.GetComponent<Image> ();
				else
				{
					print ("ICON IS NULL");
					return null;
				}
			}
		}

		if (image == null)
			return null;

		return image.sprite;
	}

	RectTransform FindIconRectTransform (int iconId, int menuType)
	{
		if (!m_dicMenutypePath.ContainsKey (menuType) || !m_dicIconIdPath.ContainsKey (iconId))
			return null;

		if (m_trnfCanvas == null)
			m_trnfCanvas = GameObject.Find ("Canvas").transform;

		string path = m_dicMenutypePath[menuType] + "Grid/" + m_dicIconIdPath[iconId].canvasPath;
		Transform icon = m_trnfCanvas.Find (path);
		if (icon != null)
			return icon.GetComponent<RectTransform> ();
		else
			return null;
	}

	string GetImagePath (int iconId)
	{
		if (!m_dicIconIdPath.ContainsKey (iconId))
			return null;

		return m_dicIconIdPath[iconId].imagePath;
	}

	void SetOnCanClose ()
	{
		m_bCanCloseNoticePanel = true;
	}
}
