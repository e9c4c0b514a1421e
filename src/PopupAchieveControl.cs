/*
 * Drives an achievement popup with two tabbed pages for the selected character, building each
 * page's UI from asset-bundle prefabs the first time its tab is chosen and only hiding or showing
 * it afterwards. The first page shows the current and next achievement title with a point gauge
 * and an acquire button, above a list of every title and its buffs. The second page lists
 * achievement categories, and picking one fills a side panel with that category's missions, one
 * row per frame, each with its own progress gauge. Acquiring goes outward through
 * SendAcquireAchieveEvent, and UpdateAcquireAchieve is the public call that refreshes the panel
 * once the character's AchieveId has changed. Shared state is the cached panel transforms, the
 * filtered achievement list, the next achievement id and the selected tab and category indices.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PopupAchieveControl : MonoBehaviour
{
	/// <summary>
	/// Raised when the acquire button succeeds; the panel does not change the character itself.
	/// </summary>
	public delegate void SendAcquireAchieveDelegate();
	public event SendAcquireAchieveDelegate SendAcquireAchieveEvent;

	Transform m_trnfCanvas;
	Transform m_trnfBg;
	Transform m_trnfToggle;

	/// <summary>
	/// Panel transforms stay null until InstantiateDisplay creates them; the tab handler uses null
	/// to decide whether a page must be built or only shown.
	/// </summary>
	Transform m_trnfCurrentAchieve;
	Transform m_trnfAchieveList;
	Transform m_trnfTotalAchieveMain;
	Transform m_trnfTotalAchieveSub;

	GameUI m_GameUI;

	/// <summary>
	/// Parent for buff rows; InstantiateAchieveTitleList points it at each title row's "List" just
	/// before adding that row's buffs.
	/// </summary>
	Transform m_trnfMainAchieveParent;
	List<Achieve> m_lAchieveList;
	/// <summary>
	/// Always the selected character's AchieveId plus one, so 1 means nothing has been acquired
	/// yet.
	/// </summary>
	int m_nNextAchieveId;
	/// <summary>
	/// Selected tab index; -1 means none, so the first tab selection always passes the change
	/// guard.
	/// </summary>
	int m_nMenu;
	/// <summary>
	/// Selected category on the second page; -1 lets the first category toggle always rebuild the
	/// mission list.
	/// </summary>
	int m_nMissionIdx;

	void Awake()
	{
		m_trnfCanvas = GameObject.Find("Canvas").transform;
		m_GameUI = GameObject.Find("GameUI").GetComponent<GameUI>();
		m_trnfBg = transform.Find("PopupBackground");
        m_trnfToggle = m_trnfBg.Find("Toggles");
		// InitButton must run before Toggle0 is switched on below, so the listener is in place to
		// build the first page.
		InitParameter();
		InitString();
		InitButton();
		UpdateUserWealth();
		// Switching this on fires the toggle listener, which builds the first page through
		// OnValueChangedMenuToggle.
		m_trnfToggle.Find("Toggle0").GetComponent<Toggle>().isOn = true;
	}
	
	void InitString()
	{
		m_trnfBg.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A13_NAME_001"] ;

		m_trnfToggle.Find("Toggle0/Label").GetComponent<Text>().text = Config.instance.Dic["A13_BTN_001"];
		m_trnfToggle.Find("Toggle1/Label").GetComponent<Text>().text = Config.instance.Dic["A13_BTN_002"];
		
	}
	
	void InitParameter()
	{
		// Keeps only the achievements of the selected character; later lookups by AchieveId and
		// comparisons with Count rely on this filtered list.
		m_lAchieveList = Config.instance.AchieveList.FindAll((Achieve a) => { return a.CharacterId == Config.instance.SelectedPlayCharacter.CharacterId; });
		m_nNextAchieveId = Config.instance.SelectedPlayCharacter.AchieveId + 1;
		m_nMenu = -1;
		m_nMissionIdx = -1;
		m_trnfMainAchieveParent = null;
	}
	
	void InitButton()
	{
		// Both listeners ignore the bool they receive and pass the toggle itself, so the handler
		// can read its name and isOn state.
		m_trnfToggle.Find("Toggle0").GetComponent<Toggle>().onValueChanged.AddListener((value) => {
			OnValueChangedMenuToggle(m_trnfToggle.Find("Toggle0").GetComponent<Toggle>());
		} );
		
		m_trnfToggle.Find("Toggle1").GetComponent<Toggle>().onValueChanged.AddListener((value) => {
			OnValueChangedMenuToggle(m_trnfToggle.Find("Toggle1").GetComponent<Toggle>());
		} );
	}
	
	/// <summary>
	/// Needs m_trnfCurrentAchieve, so it may only run after InstantiateDisplay(0); the button
	/// listener is added once because the panel is built once.
	/// </summary>
	void InitCurrentAchieve()
	{
		m_trnfCurrentAchieve.Find("Button/Text").GetComponent<Text>().text = Config.instance.Dic["A13_BTN_003"];

		m_trnfCurrentAchieve.Find("ImageLeft/TextTitle").GetComponent<Text>().text = Config.instance.Dic["A13_TXT_001"];

		m_trnfCurrentAchieve.Find("ImageGauge/Text").GetComponent<Text>().text = Config.instance.Dic["A13_TXT_010"];

		m_trnfCurrentAchieve.Find("ImageCenter/TextTitle").GetComponent<Text>().text = Config.instance.Dic["A13_TXT_008"];

		m_trnfCurrentAchieve.Find("Button").GetComponent<Button>().onClick.AddListener(()=>{
			GainAchievement();
		});
	}
	
	/// <summary>
	/// Numeric values line up with the entry Type field, which InstantiateAchieveMission casts
	/// straight into this enum.
	/// </summary>
	enum UserAchieveType
	{
		NONE = 0,
		MONSTER_KILL = 1,
		TOTAL_LEVEL = 2,
		TRADITION = 3,
		SKILL_LEVEL = 4,
		LOGIN_COUNT = 5,
		ACC_LOGIN_COUNT = 6,
		WEALTH = 7,
		BOSSMONSTER_KILL = 8,
		DIFF1_CLEAR = 9,
		DIFF2_CLEAR = 10,
		DIFF3_CLEAR = 11,
		COMPOSE = 12,
		TRANSCEND = 13,
		FAME = 14,
		ENCHANT = 15,
	}
	
	/// <summary>
	/// Reads the character's live counter for a mission type; NONE, ENCHANT and any value without a
	/// case all return 0.
	/// </summary>
	long GetSubAchieveValueByType(UserAchieveType type)
	{
		long nNowValue = 0;
		switch(type)
		{
		case UserAchieveType.MONSTER_KILL:
			nNowValue = Config.instance.SelectedPlayCharacter.MonsterKillCount;
			break;
		case UserAchieveType.TOTAL_LEVEL:
			nNowValue = Config.instance.SelectedPlayCharacter.TotalLevel;
			break;
		case UserAchieveType.TRADITION:
			nNowValue = Config.instance.SelectedPlayCharacter.Tradition;
			break;
		case UserAchieveType.SKILL_LEVEL:
			// Sums levels only of skills the character's total level has unlocked: levels 3 (needs
			// 10) and 5 (needs 50) at total level 30 give 3.
			foreach(AccountHeroSkill accHeroSkill in Config.instance.SelectedPlayCharacter.AccountHeroSkillList) 
			{
				if(accHeroSkill.RequiredHeroLevel <= Config.instance.SelectedPlayCharacter.TotalLevel)
				{
					nNowValue += accHeroSkill.Level;
				}
			}
			break;
		case UserAchieveType.LOGIN_COUNT:
			nNowValue = Config.instance.SelectedPlayCharacter.ConLoginCount;
			break;
		case UserAchieveType.ACC_LOGIN_COUNT:
			nNowValue = Config.instance.SelectedPlayCharacter.AccLoginCount;
			break;
		case UserAchieveType.WEALTH:
			// Wealth counts carried and warehouse gold together, so gold 1,000 plus warehouse 500
			// gives 1,500.
			nNowValue += Config.instance.SelectedPlayCharacter.Gold;
			nNowValue += Config.instance.SelectedPlayCharacter.WarehouseGold;
			break;
		case UserAchieveType.BOSSMONSTER_KILL:
			nNowValue = Config.instance.SelectedPlayCharacter.BossMonsterKillCount;
			break;
		case UserAchieveType.DIFF1_CLEAR:
			nNowValue = Config.instance.SelectedPlayCharacter.Difficulty1DungeonClearCount;
			break;
		case UserAchieveType.DIFF2_CLEAR:
			nNowValue = Config.instance.SelectedPlayCharacter.Difficulty2DungeonClearCount;
			break;
		case UserAchieveType.DIFF3_CLEAR:
			nNowValue = Config.instance.SelectedPlayCharacter.Difficulty3DungeonClearCount;
			break;
		case UserAchieveType.COMPOSE:
			nNowValue = Config.instance.SelectedPlayCharacter.ComposeSuccessCount;
			break;
		case UserAchieveType.TRANSCEND:
			nNowValue = Config.instance.SelectedPlayCharacter.TranscendSuccessCount;
			break;
		case UserAchieveType.FAME:
			nNowValue = Config.instance.SelectedPlayCharacter.FamePoint;
			break;
		case UserAchieveType.NONE:
			nNowValue = 0;
			break;
        case UserAchieveType.ENCHANT:
			nNowValue = 0;
			break;
        }
        return nNowValue;
    }
	
	/// <summary>
	/// Returns the start or end colour of a title's text gradient, cycling through five colour
	/// pairs by achievement id.
	/// </summary>
	private Color32 ChangeTextColor(int idx, bool IsStart)
	{
		Color32 color = new Color32();
		// Ids below 19 take idx % 5, so id 7 gives slot 2 and id 10 gives slot 0.
		if(idx < 19)
		{
			idx = idx%5;
			switch(idx)
			{
			case 0:
				if(IsStart)
					color = new Color32(255,217,66,255);
				else
					color = new Color32(255,108,0,255);
				break;
			case 1:
				if(IsStart)
					color = new Color32(255,255,255,255);
				else
					color = new Color32(202,198,198,255);
				break;
			case 2:
				if(IsStart)
					color = new Color32(237,255,42,255);
				else
					color = new Color32(116,229,33,255);
				break;
			case 3:
				if(IsStart)
					color = new Color32(169,241,238,255);
				else
					color = new Color32(15,213,255,255);
				break;
			case 4:
				if(IsStart)
					color = new Color32(253,219,255,255);
				else
					color = new Color32(246,0,255,255);
				break;
			}

		}
		else
		{
			// From id 19 on the cycle restarts from id 18 in a different slot order: id 19 gives
			// slot 1, id 23 gives slot 0.
			idx = (idx - 18) % 5;
			switch(idx)
			{
			case 0:
				if(IsStart)
					color = new Color32(253,219,255,255);
				else
					color = new Color32(246,0,255,255);
				break;
			case 1:
				if(IsStart)
					color = new Color32(255,252,5,255);
				else
					color = new Color32(255,174,0,255);
				break;
			case 2:
				if(IsStart)
					color = new Color32(237,255,42,255);
				else
					color = new Color32(116,229,33,255);
				break;
			case 3:
				if(IsStart)
					color = new Color32(169,241,238,255);
				else
					color = new Color32(15,213,255,255);
				break;
			case 4:
				if(IsStart)
					color = new Color32(255,217,66,255);
				else
					color = new Color32(255,108,0,255);
				break;
			}

		}
		return color;
	}
	
	/// <summary>
	/// Acquire-button handler: the next achievement must exist in the filtered list and the
	/// character's points must reach its cost before the event is raised.
	/// </summary>
	void GainAchievement()
	{
		// Looks up the next id; the condition below reads nowAchieve.Point, so a next achievement
		// must be in the list whenever the button is shown.
		Achieve nowAchieve = m_lAchieveList.Find((Achieve a) => { return a.AchieveId == m_nNextAchieveId; } );
		if(Config.instance.SelectedPlayCharacter.AchievePoint >= nowAchieve.Point && nowAchieve.AchieveId <= m_lAchieveList.Count)
		{
            m_GameUI.DisplayToastMessage(Config.instance.Dic["A13_TXT_042"], 0, ToastPosition.Center);
            // The toast is shown before the event is raised, and the panel only updates later
            // through UpdateAcquireAchieve.
            SendAcquireAchieve();
		}
		else
		{
            m_GameUI.DisplayToastMessage(Config.instance.Dic["A13_TXT_041"], 0, ToastPosition.Center);
		}
	}

	/// <summary>
	/// Decides whether the notice marks are lit: true when some achievement beyond the current one
	/// is affordable with the character's points.
	/// </summary>
	bool CheckAcquirableAchieve()
	{
        Achieve AchieveComplete = m_lAchieveList.Find((Achieve achieve) => { return achieve.AchieveId == Config.instance.SelectedPlayCharacter.AchieveId; });
        bool IsAcquirable = false;

        // When the current AchieveId has no entry, for example 0 before any acquisition, any
        // affordable achievement counts.
        if (AchieveComplete == null)
        {
            for (int i = 0; i < m_lAchieveList.Count; i++)
            {
                if (m_lAchieveList[i].Point <= Config.instance.SelectedPlayCharacter.AchievePoint)
                {
                    IsAcquirable = true;
                    break;
                }
            }
        }
        else
        {
            for (int i = 0; i < m_lAchieveList.Count; i++)
            {
                // Otherwise only higher ids count: with AchieveId 3 and 500 points, achievement 4
                // costing 400 makes this true.
                if (m_lAchieveList[i].Point <= Config.instance.SelectedPlayCharacter.AchievePoint
                    && m_lAchieveList[i].AchieveId > AchieveComplete.AchieveId)
                {
                    IsAcquirable = true;
                    break;
                }
            }
        }

        return IsAcquirable;
    }

    /// <summary>
    /// Builds one toggle per category in the master list; they share the list's ToggleGroup so that
    /// only one stays on at a time.
    /// </summary>
    void InitTotalAchieve()
	{
		for(int i=0; i<Config.instance.AchieveMasterList.Count; i++)
		{
			GameObject obj = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_achievement","MainAchieve0"));
			RectTransform rect = obj.GetComponent<RectTransform>();
			rect.SetParent(m_trnfTotalAchieveMain.Find("Scroll View/List"));
			rect.name = "MainAchieve" + i;
			rect.anchoredPosition3D = new Vector3(0,0,0);
			rect.localScale = new Vector3(1f,1f,1f);
			rect.localEulerAngles = new Vector3(0,0,0);
			AchieveMaster achmaster = Config.instance.AchieveMasterList[i];
			// Icon names pad the category id to two digits, so id 3 loads "img_ach_03".
			rect.Find("Icon").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_achievement","img_ach_"+achmaster.AchieveMasterId.ToString("00"));
			rect.Find("Image/Text").GetComponent<Text>().text = achmaster.Name;
			rect.GetComponent<Toggle>().group = m_trnfTotalAchieveMain.Find("Scroll View/List").GetComponent<ToggleGroup>();
			// Copy of the loop index so each listener keeps its own category index; achmaster is
			// already declared per iteration.
			int Idx = i;
			rect.GetComponent<Toggle>().onValueChanged.AddListener((value) => {
				// Acts only when a different category is switched on; switching off and
				// reselecting the same one are ignored.
				if(value && m_nMissionIdx != Idx)
				{
					m_nMissionIdx = Idx;
					if(m_trnfTotalAchieveSub.Find("Scroll View/List").childCount > 0)
					{
						// Destroy is deferred to the end of the frame, so childCount stays fixed
						// during this loop and GetChild(j) reaches every old row.
						for(int j=0; j<m_trnfTotalAchieveSub.Find("Scroll View/List").childCount; j++)
						{
							Destroy(m_trnfTotalAchieveSub.Find("Scroll View/List").GetChild(j).gameObject);
						}
					}
					// Stops a mission list that may still be filling one row per frame, so two
					// categories' rows never mix.
					StopAllCoroutines();
					StartCoroutine(InstantiateAchieveMissionList(achmaster));
				}
			} );
		}
	}

	/// <summary>
	/// Creates one mission row in the side panel with its rewards and a progress gauge.
	/// </summary>
	void InstantiateAchieveMission(AccountHeroAchieveEntry myAccountHeroAchieveEntryList)
	{
		GameObject obj = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_achievement","SubAchieve0"));
		
		RectTransform rect = obj.GetComponent<RectTransform>();
		rect.SetParent(m_trnfTotalAchieveSub.Find("Scroll View/List"));
		rect.name = "AchieveMission" + myAccountHeroAchieveEntryList.AchieveEntryId;
		rect.anchoredPosition3D = new Vector3(0,0,0);
		rect.localScale = new Vector3(1f,1f,1f);
		rect.localEulerAngles = new Vector3(0,0,0);

		rect.Find("ImageClear/Text").GetComponent<Text>().text =Config.instance.Dic["A13_TXT_043"];
		rect.Find("ImageNotYet/Text").GetComponent<Text>().text = Config.instance.Dic["A13_TXT_044"];

		// Descriptions with a {0} slot get the entry's Value in "n0" form, so 1000 shows with
		// group separators as in "1,000" under the current culture.
		if (myAccountHeroAchieveEntryList.Description.Contains("{0}"))
		{
			rect.Find("Text").GetComponent<Text>().text = string.Format (myAccountHeroAchieveEntryList.Description, myAccountHeroAchieveEntryList.Value.ToString ("n0"));
		} 
		else 
		{
			rect.Find ("Text").GetComponent<Text> ().text = myAccountHeroAchieveEntryList.Description;
		}
		
		rect.Find("ImageTitle/Text").GetComponent<Text>().text = myAccountHeroAchieveEntryList.Title;
		rect.Find("ImageDia/Text").GetComponent<Text>().text = myAccountHeroAchieveEntryList.OwnDia.ToString("n0");
		rect.Find("ImageMedal/Text").GetComponent<Text>().text = myAccountHeroAchieveEntryList.AchievePoint.ToString("n0");
		// Completed entries show Count of Count and a full gauge without reading the character's
		// live counter.
		if(myAccountHeroAchieveEntryList.Completed)
		{
			rect.Find("ImageGauge/Text").GetComponent<Text>().text =  string.Format(Config.instance.Dic["A13_TXT_045"],myAccountHeroAchieveEntryList.Count.ToString("n0"),myAccountHeroAchieveEntryList.Count.ToString("n0"));
			rect.Find("ImageGauge/Image").GetComponent<Image>().fillAmount = 1f;
			rect.Find("ImageClear").gameObject.SetActive(true);
			rect.Find("ImageNotYet").gameObject.SetActive(false);
		}
		else
		{
			// Open entries read the live counter for their type: 37 of 100 gives a gauge fill of
			// 0.37, and Image.fillAmount clamps results above 1.
			long nNowValue = GetSubAchieveValueByType((UserAchieveType)myAccountHeroAchieveEntryList.Type);
			rect.Find("ImageGauge/Text").GetComponent<Text>().text =  string.Format(Config.instance.Dic["A13_TXT_045"],nNowValue.ToString("n0"),myAccountHeroAchieveEntryList.Count.ToString("n0"));
			rect.Find("ImageGauge/Image").GetComponent<Image>().fillAmount = ((float)nNowValue)/((float)myAccountHeroAchieveEntryList.Count);
			rect.Find("ImageClear").gameObject.SetActive(false);
			rect.Find("ImageNotYet").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Builds one row per achievement in id order, looking each up by id i+1, so the filtered
	/// list's ids are expected to run from 1 to its count.
	/// </summary>
	void InstantiateAchieveTitleList()
	{
		int i = 0;
		while(i < m_lAchieveList.Count)
		{
			GameObject obj = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_achievement","Achieve0"));
			RectTransform rect = obj.GetComponent<RectTransform>();
			rect.SetParent(m_trnfAchieveList.Find("Scroll View/List"));
			rect.anchoredPosition3D = new Vector3(0,0,0);
			rect.localScale = new Vector3(1f,1f,1f);
			rect.localEulerAngles = new Vector3(0,0,0);
			
			Achieve achieve = m_lAchieveList.Find((Achieve a) => { return a.AchieveId == i+1; } );
			rect.name = "Achieve" + achieve.AchieveId;
			// Ids above 5 get two pattern icons, with names padded to two digits, so id 7 loads
			// "ico_achpatten_07".
			if(achieve.AchieveId > 5)
			{
				rect.Find("ImageTitle/Icon0").gameObject.SetActive(true);
				rect.Find("ImageTitle/Icon1").gameObject.SetActive(true);
				string path_icon = "ico_achpatten_" + achieve.AchieveId.ToString("00");

				rect.Find("ImageTitle/Icon0").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_achievement",path_icon);
				rect.Find("ImageTitle/Icon1").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_achievement",path_icon);
			}
			else
			{
				rect.Find("ImageTitle/Icon0").gameObject.SetActive(false);
				rect.Find("ImageTitle/Icon1").gameObject.SetActive(false);
			}
			rect.Find("ImageTitle/TextValue").GetComponent<Text>().text = achieve.Title;
			rect.Find("ImageTitle/TextValue").GetComponent<Gradient>().StartColor = ChangeTextColor(achieve.AchieveId,true);
			rect.Find("ImageTitle/TextValue").GetComponent<Gradient>().EndColor = ChangeTextColor(achieve.AchieveId ,false);
			// Must be set before the buff loop, because InstantiateAchieveProps parents each new
			// row under this transform.
			m_trnfMainAchieveParent = rect.Find("List");
			for(int j=0; j<achieve.AchieveBuffList.Count; j++)
			{
				InstantiateAchieveProps(achieve.AchieveBuffList[j].Name, achieve.AchieveBuffList[j].Value, achieve.AchieveBuffList[j].AttrId);
			}
			// Rows beyond the character's AchieveId start locked; UpdateCurrentAchieve later
			// unlocks the current row and puts its check mark on.
			if(achieve.AchieveId > Config.instance.SelectedPlayCharacter.AchieveId)
			{
				rect.Find("Locked").gameObject.SetActive(true);
			}
			// Notice marks start off here; UpdateCurrentAchieve lights the one for the next
			// achievement when it is affordable.
			rect.Find("ContentsNoticeMark").gameObject.SetActive(false);
			i++;
		}
	}
	
	/// <summary>
	/// 업적 목록 리스트에 업적 세부항목들을 추가합니다.
	/// </summary>
	/// <param name="name">Name.</param>
	void InstantiateAchieveProps(string name, float value, int attrid)
	{
		// The displayed value text comes from Config.instance.FormatAttributeValue, which receives
		// the attribute id and raw value.
		GameObject obj = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_achievement","Props"));
		RectTransform rect = obj.GetComponent<RectTransform>();
		rect.SetParent(m_trnfMainAchieveParent);
		rect.anchoredPosition3D = new Vector3(0,0,0);
		rect.localScale = new Vector3(1f,1f,1f);
		rect.localEulerAngles = new Vector3(0,0,0);

		rect.Find("Name").GetComponent<Text>().text = name;
		rect.Find("Value").GetComponent<Text>().text = Config.instance.FormatAttributeValue(attrid, value);
	}

	/// <summary>
	/// Builds the pages for the current m_nMenu; InstantiateDisplay has to run first because the
	/// calls after it use the transforms it stores.
	/// </summary>
	void InstantiateMenu()
	{
		Debug.Log("InstantiateMenu : " + m_nMenu);
		switch(m_nMenu)
		{
		case 0:
			InstantiateDisplay(0);
			InstantiateDisplay(1);
			InitCurrentAchieve();
			// The title list is filled before UpdateCurrentAchieve, which looks up rows by name
			// and fills the list itself only when it is empty.
			InstantiateAchieveTitleList();
			UpdateCurrentAchieve();
			break;
		case 1:
			InstantiateDisplay(2);
			InstantiateDisplay(3);
			InitTotalAchieve();
			// Turning the first category on fires its listener and fills the mission panel, which
			// requires at least one master category.
			m_trnfTotalAchieveMain.Find("Scroll View/List/MainAchieve0").GetComponent<Toggle>().isOn = true;
			break;
		}
		// New displays are appended as children of the background, so the user info strip is moved
		// last to draw on top of them.
		m_trnfBg.Find("ImageUserInfo").SetAsLastSibling();
	}
	
	/// <summary>
	/// Creates one of four panels under the background at a fixed position and caches its
	/// transform; DisplayIdx must be 0 to 3, since rect is used after the switch.
	/// </summary>
	public void InstantiateDisplay(int DisplayIdx)
	{
		GameObject obj = null;
		RectTransform rect = null;
		
		switch(DisplayIdx)
		{
		case 0:
			obj = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_achievement","Display0"));
			rect = obj.GetComponent<RectTransform>();
			rect.SetParent(m_trnfBg);
			rect.name = "Display0";
			rect.anchoredPosition3D = new Vector3(-822.6f,-247.0f,0);
            m_trnfCurrentAchieve = obj.transform;
            break;
		case 1:
			obj = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_achievement","Display1"));
			rect = obj.GetComponent<RectTransform>();
			rect.SetParent(m_trnfBg);
			rect.name = "Display1";
			rect.anchoredPosition3D = new Vector3(-822.6f,329f,0);
            m_trnfAchieveList = obj.transform;
            break;
		case 2:
			obj = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_achievement","Display2"));
			rect = obj.GetComponent<RectTransform>();
			rect.SetParent(m_trnfBg);
			rect.name = "Display2";
			rect.anchoredPosition3D = new Vector3(-273f,-17.25f,0);
            m_trnfTotalAchieveMain = obj.transform;
            break;
		case 3:
			obj = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_achievement","Display3"));
			rect = obj.GetComponent<RectTransform>();
			rect.SetParent(m_trnfBg);
			rect.name = "Display3";
			rect.anchoredPosition3D = new Vector3(508,-17.25f,0);
            m_trnfTotalAchieveSub = obj.transform;
            break;
		}
		rect.localScale = new Vector3(1f,1f,1f);
		rect.localEulerAngles = new Vector3(0,0,0);
	}
	
	/// <summary>
	/// Adds one mission row per frame, spreading the prefab work over frames; StopAllCoroutines in
	/// the category listener cancels a run that is still going.
	/// </summary>
	IEnumerator InstantiateAchieveMissionList(AchieveMaster achMaster)
	{
		// Moves the scrollbar to the value 1 before new rows arrive.
		m_trnfTotalAchieveSub.Find("ScrollBar").GetComponent<Scrollbar>().value = 1f;
		int i = 0;
		while(i < achMaster.AccountHeroAchieveEntryList.Count)
		{
			InstantiateAchieveMission(achMaster.AccountHeroAchieveEntryList[i]);
			yield return null;
			i++;
		}
	}



	/// <summary>
	/// Shared handler for both tab toggles; it hides the other page, restyles the labels and builds
	/// or re-shows this page.
	/// </summary>
	public void OnValueChangedMenuToggle(Toggle toggle)
	{
		// Drops the six-character "Toggle" prefix, so "Toggle1" gives menu 1.
		int menu = int.Parse(toggle.name.Remove(0,6));
		// Turning a toggle off also calls here; only the newly selected, different tab passes.
		if (toggle.isOn && m_nMenu != menu) 
		{
			m_nMenu = menu;
			switch(m_nMenu)
			{
			case 0:
				if(m_trnfTotalAchieveMain != null)
					m_trnfTotalAchieveMain.gameObject.SetActive(false);
				if(m_trnfTotalAchieveSub != null)
					m_trnfTotalAchieveSub.gameObject.SetActive(false);
				m_trnfToggle.Find("Toggle0/Label").GetComponent<Text>().text = "<color=#6D3C1EFF>"+Config.instance.Dic["A13_BTN_001"]+"</color>";
				m_trnfToggle.Find("Toggle1/Label").GetComponent<Text>().text = "<color=#DBA771FF>"+Config.instance.Dic["A13_BTN_002"]+"</color>";
				m_trnfToggle.Find("Toggle0/Label").GetComponent<Outline>().enabled = true;
				m_trnfToggle.Find("Toggle1/Label").GetComponent<Outline>().enabled = false;
				// The first visit builds the page; later visits reuse it and only refresh the
				// current achievement view.
				if(m_trnfCurrentAchieve == null || m_trnfAchieveList == null)
				{
					InstantiateMenu();
				}
				else
				{
					m_trnfCurrentAchieve.gameObject.SetActive(true);
					m_trnfAchieveList.gameObject.SetActive(true);
					UpdateCurrentAchieve();
				}
				break;
			case 1:
				if(m_trnfCurrentAchieve != null)
					m_trnfCurrentAchieve.gameObject.SetActive(false);
				if(m_trnfAchieveList != null)
					m_trnfAchieveList.gameObject.SetActive(false);
				m_trnfToggle.Find("Toggle0/Label").GetComponent<Text>().text = "<color=#DBA771FF>"+Config.instance.Dic["A13_BTN_001"]+"</color>";
				m_trnfToggle.Find("Toggle1/Label").GetComponent<Text>().text = "<color=#6D3C1EFF>"+Config.instance.Dic["A13_BTN_002"]+"</color>";
				m_trnfToggle.Find("Toggle0/Label").GetComponent<Outline>().enabled = false;
				m_trnfToggle.Find("Toggle1/Label").GetComponent<Outline>().enabled = true;
				// Unlike the first page, a rebuilt-once second page is shown again without
				// refreshing its mission progress.
				if(m_trnfTotalAchieveMain == null || m_trnfTotalAchieveSub == null)
				{
					InstantiateMenu();
				}
				else
				{
					m_trnfTotalAchieveMain.gameObject.SetActive(true);
					m_trnfTotalAchieveSub.gameObject.SetActive(true);
				}
				break;
			}
		}
	}

	/// <summary>
	/// Invokes the event directly, so a subscriber must be attached before the acquire button is
	/// used.
	/// </summary>
	public void SendAcquireAchieve()
	{
		SendAcquireAchieveEvent();
	}
	
	/// <summary>
	/// Called after the character's AchieveId changes: it recomputes the next id, then refreshes
	/// the wealth strip and the current achievement view.
	/// </summary>
	public void UpdateAcquireAchieve()
	{
		m_nNextAchieveId = Config.instance.SelectedPlayCharacter.AchieveId + 1;
		Achieve achieve = Config.instance.AchieveList.Find((Achieve a) => { return a.AchieveId == Config.instance.SelectedPlayCharacter.AchieveId && a.CharacterId == Config.instance.SelectedPlayCharacter.CharacterId; } );
		
		UpdateUserWealth();
		UpdateCurrentAchieve();
	}
	


	/// <summary>
	/// Syncs check marks, lock state, notice marks, the current title and the next-achievement
	/// gauge with the character's state.
	/// </summary>
	void UpdateCurrentAchieve()
	{
		if(m_trnfAchieveList.Find("Scroll View/List").childCount == 0)
		{
			InstantiateAchieveTitleList();
			// AchieveId 0 means nothing is acquired, so no row gets a check mark.
			if(Config.instance.SelectedPlayCharacter.AchieveId > 0)
			{
				m_trnfAchieveList.Find("Scroll View/List/Achieve" + Config.instance.SelectedPlayCharacter.AchieveId + "/Locked").gameObject.SetActive(false);
				m_trnfAchieveList.Find("Scroll View/List/Achieve" + Config.instance.SelectedPlayCharacter.AchieveId + "/CheckMark").gameObject.SetActive(true);
			}
		}
		else
		{
			if(Config.instance.SelectedPlayCharacter.AchieveId > 0)
			{
				// Only one row keeps a check mark: after acquiring 4, row 3 loses its mark and row
				// 4 is unlocked and checked.
				if(Config.instance.SelectedPlayCharacter.AchieveId > 1)
				{
					m_trnfAchieveList.Find("Scroll View/List/Achieve" + (Config.instance.SelectedPlayCharacter.AchieveId-1) + "/CheckMark").gameObject.SetActive(false);
				}
				m_trnfAchieveList.Find("Scroll View/List/Achieve" + Config.instance.SelectedPlayCharacter.AchieveId + "/Locked").gameObject.SetActive(false);
				m_trnfAchieveList.Find("Scroll View/List/Achieve" + Config.instance.SelectedPlayCharacter.AchieveId + "/CheckMark").gameObject.SetActive(true);
			}
		}
		
		bool NoticeMark = CheckAcquirableAchieve();
		if(NoticeMark)
		{
			// The notice mark goes on the next row, Achieve(AchieveId + 1), and on the acquire
			// button.
			m_trnfAchieveList.Find("Scroll View/List/Achieve" + (Config.instance.SelectedPlayCharacter.AchieveId + 1) + "/ContentsNoticeMark").gameObject.SetActive(true);
			m_trnfCurrentAchieve.Find("Button/ContentsNoticeMark").gameObject.SetActive(true);
		}
		else
		{
			m_trnfCurrentAchieve.Find("Button/ContentsNoticeMark").gameObject.SetActive(false);
		}
		
		if(Config.instance.SelectedPlayCharacter.AchieveId > 0)
		{
			// The current row's own notice mark is always cleared, since it is already acquired.
			m_trnfAchieveList.Find("Scroll View/List/Achieve" + Config.instance.SelectedPlayCharacter.AchieveId + "/ContentsNoticeMark").gameObject.SetActive(false);
		}

		// A next id other than 1 means a title is held, so the current title, its gradient and,
		// above id 5, its icons are shown.
		if(m_nNextAchieveId != 1)
		{
			m_trnfCurrentAchieve.Find("ImageLeft/Text/TextValue").gameObject.SetActive(true);
			m_trnfCurrentAchieve.Find("ImageLeft/Text/TextValue").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.AchieveTitle;
			m_trnfCurrentAchieve.Find("ImageLeft/Text/TextValue").GetComponent<Gradient>().StartColor = ChangeTextColor(Config.instance.SelectedPlayCharacter.AchieveId,true);
			m_trnfCurrentAchieve.Find("ImageLeft/Text/TextValue").GetComponent<Gradient>().EndColor = ChangeTextColor(Config.instance.SelectedPlayCharacter.AchieveId ,false);
			if(Config.instance.SelectedPlayCharacter.AchieveId > 5)
			{
				m_trnfCurrentAchieve.Find("ImageLeft/Text/Icon0").gameObject.SetActive(true);
				m_trnfCurrentAchieve.Find("ImageLeft/Text/Icon1").gameObject.SetActive(true);

				string path_icon = "ico_achpatten_" + Config.instance.SelectedPlayCharacter.AchieveId.ToString("00");

				m_trnfCurrentAchieve.Find("ImageLeft/Text/Icon0").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_achievement",path_icon);
				m_trnfCurrentAchieve.Find("ImageLeft/Text/Icon1").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_achievement",path_icon);
			}
			else
			{
				m_trnfCurrentAchieve.Find("ImageLeft/Text/Icon0").gameObject.SetActive(false);
				m_trnfCurrentAchieve.Find("ImageLeft/Text/Icon1").gameObject.SetActive(false);
			}
		}
		else
		{
			m_trnfCurrentAchieve.Find("ImageLeft/Text/TextValue").gameObject.SetActive(false);
			m_trnfCurrentAchieve.Find("ImageLeft/Text/Icon0").gameObject.SetActive(false);
			m_trnfCurrentAchieve.Find("ImageLeft/Text/Icon1").gameObject.SetActive(false);
		}
		
		// While a next achievement exists, its title and point gauge are shown; past the last one
		// the gauge and button are hidden.
		if(m_nNextAchieveId <= m_lAchieveList.Count)
		{
			Achieve nowAchieve = m_lAchieveList.Find((Achieve a) => { return a.AchieveId == m_nNextAchieveId; } );
			m_trnfCurrentAchieve.Find("ImageCenter").gameObject.SetActive(true);
			m_trnfCurrentAchieve.Find("ImageGauge").gameObject.SetActive(true);
			m_trnfCurrentAchieve.Find("Button").gameObject.SetActive(true);
			m_trnfCurrentAchieve.Find("ImageCenter/Text/TextValue").GetComponent<Text>().text = nowAchieve.Title;
			m_trnfCurrentAchieve.Find("ImageCenter/Text/TextValue").GetComponent<Gradient>().StartColor = ChangeTextColor(m_nNextAchieveId,true);
			m_trnfCurrentAchieve.Find("ImageCenter/Text/TextValue").GetComponent<Gradient>().EndColor = ChangeTextColor(m_nNextAchieveId ,false);

			// Fill is points over cost, so 250 of 1,000 gives 0.25; values above 1 are clamped by
			// Image.fillAmount.
			m_trnfCurrentAchieve.Find("ImageGauge/Image").GetComponent<Image>().fillAmount = (float)Config.instance.SelectedPlayCharacter.AchievePoint / (float)nowAchieve.Point;
			m_trnfCurrentAchieve.Find("ImageGauge/Image/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A13_TXT_009"],Config.instance.SelectedPlayCharacter.AchievePoint.ToString("n0"),nowAchieve.Point.ToString("n0"));
		}
		else
		{
			m_trnfCurrentAchieve.Find("ImageCenter").gameObject.SetActive(false);
			m_trnfCurrentAchieve.Find("ImageGauge").gameObject.SetActive(false);
			m_trnfCurrentAchieve.Find("Button").gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Refreshes the diamond and achievement point counts in the shared user info strip.
	/// </summary>
	void UpdateUserWealth()
	{
		m_trnfBg.Find("ImageUserInfo/ImageDia/Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.OwnDia.ToString("n0");
		m_trnfBg.Find("ImageUserInfo/ImageMedal/Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.AchievePoint.ToString("n0");
	}

	/// <summary>
	/// Switches tabs from outside by turning on "Toggle" plus PageNum, which runs
	/// OnValueChangedMenuToggle; PageNum must be 0 or 1.
	/// </summary>
	public void DisplayMenuPage(int PageNum)
	{
		m_trnfToggle.Find("Toggle" + PageNum).GetComponent<Toggle>().isOn = true;
	}

}
