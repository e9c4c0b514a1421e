/*
 * Fills the pet screen's UI: equipped-pet and disassembly slots, the pet info popup, the bead info
 * popup, a 3D model preview, a level-up effect and button sounds. Slots show a HeroPet's frame,
 * portrait and level, or an empty look whose icon depends on whether the character's
 * PetEquipSlotCount reaches the slot id. The pet info popup is instantiated and labelled only
 * once, guarded by m_bCreatePetInfo. Every open then refills its fields and replaces its button
 * listeners. While the popup is open the model camera is switched off, and closing the popup
 * switches it back on. DisplayModel keeps only the most recent instantiated model, through
 * m_trnfLastSelectedModel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public partial class PopupPetControl : MonoBehaviour
{
	//EquipPetSlot에 Text, Image를 설정해주는 함수
	private void AssembleEquippedPetSlot(Transform trnfSlot, int nSlotId, HeroPet heroPet = null)
	{
		if(heroPet != null)
		{
			// The frame sprite name pads PhaseId + 1 to two digits, so PhaseId 2 gives "grd_03".
			// The empty branch's "grd_01" is the same name PhaseId 0 would give.
			trnfSlot.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + (heroPet.Pet.PhaseId + 1).ToString("D2"));
			// The portrait name pads PetId to two digits, so PetId 7 gives "img_pet_07".
			trnfSlot.Find("ImagePet").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_pet", "img_pet_" + heroPet.PetId.ToString("D2"));
			trnfSlot.Find("ImagePet").gameObject.SetActive(true);
			// The pet level is passed as the first format argument of the localized A31_TXT_014
			// string.
			trnfSlot.Find("TextLevel").GetComponent<Text>().text = string.Format(Config.instance.Dic["A31_TXT_014"], heroPet.Level);
			trnfSlot.Find("TextLevel").gameObject.SetActive(true);
			trnfSlot.Find("ButtonDelete").gameObject.SetActive(true);
			trnfSlot.Find("ImageOwn").gameObject.SetActive(heroPet.Owned);
		}
		else
		{
			// Slot ids above this count are locked. A slot id equal to the count is usable.
			int nPetSlotCount = Config.instance.SelectedPlayCharacter.PetEquipSlotCount;
			var trnfImagePet = trnfSlot.Find("ImagePet");
			// With a count of 2, slot 3 takes this locked branch and shows the add icon, while
			// slot 2 goes to the empty-unlocked branch.
			if (nPetSlotCount < nSlotId)
			{
				trnfImagePet.GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "btn_add");
				trnfImagePet.GetComponent<Image>().SetNativeSize();
				// The tradition whose PetEquipSlotCount equals this slot id sets the TraditionId
				// needed to unlock it. The childCount check keeps repeated refills from stacking
				// marks.
				if(Config.instance.TraditionList.Find(a => a.PetEquipSlotCount == nSlotId).TraditionId <= Config.instance.SelectedPlayCharacter.Tradition && trnfImagePet.childCount == 0)
				{
					Transform prefabNoticeMark = Config.instance.LoadBundleAsset<GameObject>("gui_pet", "NoticeMark").transform;
					// A mark is made on a refill of a locked, unlockable slot that has none yet. It is
					// parented under ImagePet, so the unlocked branch can find it as a child.
					prefabNoticeMark = Instantiate(prefabNoticeMark, trnfImagePet.position, Quaternion.identity) as Transform;
					RectTransform ImageRT = prefabNoticeMark.GetComponent<RectTransform>();
					// After reparenting, the anchored position, scale and rotation are reset so
					// the mark sits centred on ImagePet at unit size.
					ImageRT.SetParent(trnfImagePet);
					ImageRT.anchoredPosition3D = new Vector3(0f, 0f, 0f);
					ImageRT.localScale = new Vector3(1f, 1f, 1f);
					ImageRT.localEulerAngles = new Vector3(0f, 0f, 0f);
				}			
			}
			else
			{
				trnfImagePet.GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_pet", "img_noeqm_15");
				trnfImagePet.GetComponent<Image>().SetNativeSize();
				// Only the first child of ImagePet is destroyed. That child is the notice mark
				// added while the slot was locked.
				if(trnfImagePet.childCount > 0)
                {
					Destroy(trnfImagePet.GetChild(0).gameObject);
				}
			}
			// Both empty cases use the base frame and hide the level, delete and owned markers.
			trnfSlot.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
			trnfImagePet.gameObject.SetActive(true);
			trnfSlot.Find("TextLevel").gameObject.SetActive(false);
			trnfSlot.Find("ButtonDelete").gameObject.SetActive(false);
			trnfSlot.Find("ImageOwn").gameObject.SetActive(false);
		}
	}

	//해체 팝업 PetSlot에 Text, Image 설정해주는 함수
	private void AssembleDisassemblePetSlot(Transform trnfSlot, HeroPet heroPet = null)
	{
		// This fills the same fields as an equipped slot except the delete button.
		if(heroPet != null)
		{
			trnfSlot.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + (heroPet.Pet.PhaseId + 1).ToString("D2"));
			trnfSlot.Find("ImagePet").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_pet", "img_pet_" + heroPet.PetId.ToString("D2"));
			trnfSlot.Find("ImagePet").gameObject.SetActive(true);
			trnfSlot.Find("TextLevel").GetComponent<Text>().text = string.Format(Config.instance.Dic["A31_TXT_014"], heroPet.Level);
			trnfSlot.Find("TextLevel").gameObject.SetActive(true);
			trnfSlot.Find("ImageOwn").gameObject.SetActive(heroPet.Owned);
		}
		else
		{
			trnfSlot.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
			// Empty disassembly slots hide the portrait instead of showing a placeholder.
			trnfSlot.Find("ImagePet").gameObject.SetActive(false);
			trnfSlot.Find("TextLevel").gameObject.SetActive(false);
			trnfSlot.Find("ImageOwn").gameObject.SetActive(false);
		}
		// 해체 팝업의 슬롯은 버튼이 없으니 버튼부분은 전부 제거
	}

	/// <summary>
	/// Pet Inventory에서 해당 Slot을 선택했는지 확인하는 함수
	/// </summary>
	private int SearchInventoryIndex()
	{
		// The index is the currently selected UI object's name parsed as an int, so a name of "5"
		// gives 5. A selected object is required, and its name must be an integer, or int.Parse
		// throws.
		return int.Parse(UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.name);
	}

	/// <summary>
	/// Pet등급에 따른 정보를 보여주기 위해 색상 RGB값을 십진수로 변환
	/// </summary>
	private Color32 GetGradeColor32(int nGrade)
	{
		// White is the default. Grades outside 1 to 4 keep it.
		Color32 EquipGrade = new Color32(255,255,255,255);
		switch(nGrade)
		{
			case 1:
				EquipGrade = new Color32(255,255,255,255);
				break;

			case 2:
				EquipGrade = new Color32(116,229,33,255);
				break;

			case 3:
				EquipGrade = new Color32(16,213,255,255);
				break;

			case 4:
				EquipGrade = new Color32(252,41,255,255);
				break;
		}
		return EquipGrade;
	}

	/// <summary>
	/// Color태그를 이용한 글자색 추가 설정하는 함수
	/// </summary>
	private string CoverColorToString(int nColorType, string sContents)
	{
		// Unlisted types, such as 2 or 7, return an empty string and drop sContents entirely.
		string sCover = string.Empty;

		switch(nColorType)
		{
			case 1:
				// Each case wraps sContents in a rich-text color tag in RRGGBBAA form. The tag
				// only takes effect in Text components with rich text enabled.
				sCover = "<color=#FFFFFFFF>" + sContents + "</color>";
				break;
			
			case 4:
				sCover = "<color=#DBA771FF>" + sContents + "</color>";
				break;

			case 5:
				sCover = "<color=#FFD52CFF>" + sContents + "</color>";
				break;

			case 6:
				sCover = "<color=#74E521FF>" + sContents + "</color>";
				break;

			case 8:
				sCover = "<color=#FF0000FF>" + sContents + "</color>";
				break;

			case 9:
				sCover = "<color=#10D5FFFF>" + sContents + "</color>";
				break;

			case 10:
				sCover = "<color=#FF7200FF>" + sContents + "</color>";
				break;

			case 17:
				sCover = "<color=#FF64B8FF>" + sContents + "</color>";
				break;
		}

		return sCover;
	}

	/// <summary>
	/// PetLevelUp 성공시 이펙트 출력
	/// </summary>
	private void LevelUpEffect()
	{
		objSuccessEffect = GetPetObject("SuccessEffect");
        RectTransform SuccessRT = Instantiate(objSuccessEffect).GetComponent<RectTransform>();

		PlaySound("SUCCESS");
		// The effect is first parented under the current display (0 is pet equip, 1 is bead equip)
		// and centred there. For any other index that first parent is skipped.
		switch(m_nDisplayIndex)
		{
			case 0:
				SuccessRT.SetParent(m_trnfEquip);
				break;

			case 1:
				SuccessRT.SetParent(m_trnfBeadEquip);
				break;
		}
		SuccessRT.anchoredPosition3D = Vector3.zero;
		SuccessRT.localScale = Vector3.one;
		// SetParent keeps the world position by default, so the effect stays over the display
		// while moving under m_trnfCanvas2. Its z is then flattened to 0.
		SuccessRT.SetParent(m_trnfCanvas2);
		SuccessRT.anchoredPosition3D = new Vector3(SuccessRT.anchoredPosition3D.x, SuccessRT.anchoredPosition3D.y, 0);
		// The clone is removed one second after it is created.
		Destroy(SuccessRT.gameObject, 1.0f);
	}

	/// <summary>
	/// 캐릭터 레벨로 펫을 장착할 수 있는지 확인하는 함수
	/// </summary>
	private bool IsEquippablePet(HeroPet heroPet)
	{
		// Equal levels count as equippable: a required level of 30 with a total level of 30
		// returns true.
		return heroPet.Pet.RequiredHeroLevel <= Config.instance.SelectedPlayCharacter.TotalLevel;
	}

	/// <summary>
	/// 펫 인벤토리를 여는 함수
	/// </summary>
	public void OpenPetInventory()
	{
		// The inventory opens by invoking ButtonBuff's click listeners, so whatever that button is
		// wired to does the work.
		m_trnfEquip.Find("Menu/ButtonBuff").GetComponent<Button>().onClick.Invoke();
	}

	/// <summary>
	/// Pet 모델러 초기화 함수
	/// </summary>
	private void InitModel()
	{
		// This must run before DisplayModel, SleepModelCamera or RevivalModelCamera use
		// m_trnfModelBox or m_modelCamera.
		m_trnfModelBox = m_trnfDisplay[0].Find("ModelBox");
		m_modelCamera = m_trnfModelBox.Find("Camera").GetComponent<Camera>();
		// Clearing this field means the next DisplayModel has no previous model to destroy.
		m_trnfLastSelectedModel = null;
	}

	/// <summary>
	/// 펫 모델러 화면을 나타내는 카메라 비활성화
	/// </summary>
	private void SleepModelCamera()
	{
		m_modelCamera.gameObject.SetActive(false);
	}

	/// <summary>
	/// 펫 모델러 화면을 나타내는 카메라 활성화
	/// </summary>
	public void RevivalModelCamera()
	{
		m_modelCamera.gameObject.SetActive(true);
	}

	/// <summary>
	/// 선택한 장비슬롯에 장비하고 있는 펫을 PopupPetControl안의 3D 모델러를 통해 보여주는 함수
	/// </summary>
	private void DisplayModel(int nPetId)
	{
		RevivalModelCamera();
		m_trnfModelBox.gameObject.SetActive(true);
		// The prefab path is "Pet/Pet_" plus the id, so id 12 loads "Pet/Pet_12".
		Transform trnfModel = Resources.Load<GameObject>("Pet/Pet_"+nPetId.ToString()).transform;
		// The agent is disabled on the loaded prefab before Instantiate, so the clone starts with
		// it disabled.
		trnfModel.GetComponent<NavMeshAgent>().enabled = false;
		trnfModel = Instantiate(trnfModel, Vector3.zero, Quaternion.identity) as Transform;
		int nPhase = Config.instance.PetList.Find(p => p.PetId == nPetId).PetPhase.PhaseId;

		// The camera's pose, viewport and size are reset on every call. The culling mask 1 << 17
		// renders only layer 17.
		m_modelCamera.transform.localPosition = new Vector3(0f, 0f, 0f);
		m_modelCamera.transform.localEulerAngles =  new Vector3(0f, 0f, 0f);
		m_modelCamera.rect = new Rect(0.1f, 0.1f, 1.45f, 1f);
		m_modelCamera.orthographicSize = 2f;
		m_modelCamera.cullingMask = 1 << 17;
		if(m_trnfLastSelectedModel != null)
		{
			// DestroyImmediate removes the previous model at once, so only one model sits under
			// the box.
			DestroyImmediate(m_trnfLastSelectedModel.gameObject);
		}
		// The clone, created at the world origin, is reparented and then given a fixed local pose,
		// scaled by the pet's ViewScale.
		trnfModel.transform.SetParent(m_trnfModelBox);
		trnfModel.localEulerAngles = new Vector3(0f, 217, 0f);
		trnfModel.localPosition = new Vector3(-1.37f, -1.29f, 10f);
		trnfModel.localScale = Vector3.one * Config.instance.PetList.Find(p => p.PetId == nPetId).ViewScale;
		m_trnfLastSelectedModel = trnfModel;
	}

	/// <summary>
	/// 버튼이나 토글에 타입에 따른 사운드 출력을 설정해주는 함수
	/// </summary>
	/// <param name="nType">1 = button, 2 = toggle</param>
	private void InsertSoundEvent(Transform trnf, int nType = TEAM_SOUND.BUTTON)
	{
		// An existing EventTrigger is reused, and one is added only when absent.
		EventTrigger trigger = trnf.GetComponent<EventTrigger>() != null ? trnf.GetComponent<EventTrigger>() : trnf.gameObject.AddComponent<EventTrigger>();
		EventTrigger.Entry entry = new EventTrigger.Entry();
		entry.callback.RemoveAllListeners();
		entry.eventID = EventTriggerType.PointerDown;

		// A type other than 1 or 2 still adds the entry, with no listener, which silences the
		// object.
		switch(nType)
		{
			case 1:
				entry.callback.AddListener(PlayButtonSound);
				break;
			
			case 2:
				entry.callback.AddListener(PlayToggleSound);
				break;
		}
		// Clearing first keeps repeated calls from stacking sounds, but it also drops any other
		// entries on this trigger.
		trigger.triggers.Clear();
		trigger.triggers.Add(entry);
	}

	//버튼의 사운드 설정에 쓰이는 함수
	private void PlayButtonSound(BaseEventData data)
	{
		// No sound plays when no PlaySound handler is assigned.
		if(PlaySound != null)
		{
			PlaySound("BTN");
		}
	}
	//토글의 사운드 설정에 쓰이는 함수
	private void PlayToggleSound(BaseEventData data)
	{
		PlaySound("CHK");
	}
	//추가됐던 이벤트를 삭제하는 함수
	private void SoundClear(Transform trnf)
	{
		EventTrigger.Entry entry = new EventTrigger.Entry();
		entry.callback.RemoveAllListeners();
		entry.eventID = EventTriggerType.PointerDown;
		// This requires an EventTrigger on trnf, such as the one InsertSoundEvent adds.
		trnf.GetComponent<EventTrigger>().triggers.Clear();
	}

	//장비하고 있는 펫의 Scroll Snap을 제어 설정해주는 함수
	private void OnSettingScrollSnap(int nPage)
	{
		// The guard acts only on a page change. It turns on the toggle named "Toggle" plus the
		// page, for example Toggle2, then records the page.
		if(m_nNowPage != nPage)
		{
			m_trnfInventory.Find("Inventory/Toggles/Toggle" + nPage).GetComponent<Toggle>().isOn = true;
			m_nNowPage = nPage;
		}
	}

	//장비하고 있는 비드의 Scroll Snap을 제어 설정해주는 함수
	private void OnSettingBeadScrollSnap(int nPage)
	{
		if(m_nBeadNowPage != nPage)
		{
			// This mirrors the pet page logic for the bead inventory, using m_nBeadNowPage.
			m_trnfBeadInventory.Find("Inventory/Toggles/Toggle" + nPage).GetComponent<Toggle>().isOn = true;
			m_nBeadNowPage = nPage;
		}
	}

	/// <summary>
	/// Pet Info 팝업 생성 함수
	/// </summary>
	private void CreatePetInfoPopup()
	{
		RectTransform PopupPetInfoRT = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_pet", "PopupPetInfo")).GetComponent<RectTransform>();
		PopupPetInfoRT.GetComponent<RectTransform>().SetSiblingIndex(1);
		// Renaming lets transform.Find("PopupPetInfo") locate the clone without the "(Clone)"
		// suffix.
		PopupPetInfoRT.name = "PopupPetInfo";
		PopupPetInfoRT.SetParent(transform);
		PopupPetInfoRT.anchoredPosition3D = Vector3.zero;
		PopupPetInfoRT.localScale = Vector3.one;
		// Zero offsets make the popup's rect match its anchors inside this object.
		PopupPetInfoRT.offsetMin = Vector2.zero;
		PopupPetInfoRT.offsetMax = Vector2.zero;
	}

	/// <summary>
	/// Pet Info 관련 변수, 버튼등 변수 초기화 함수
	/// </summary>
	private void InitPetInfoPopup()
	{	
		// This requires the popup created by CreatePetInfoPopup under this transform.
		Transform trnfBasicOption = transform.Find("PopupPetInfo/BasicOption");
		Transform trnfAdditionalOption = transform.Find("PopupPetInfo/AdditionalOption");

		//기본 옵션
		trnfBasicOption.Find("Sections/PetSection/TextBP").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_020"];
		trnfBasicOption.Find("Sections/QualificationSection/TextQualification").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_022"];
		trnfBasicOption.Find("Sections/QualificationSection/TextJob").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_023"];
		trnfBasicOption.Find("Sections/QualificationSection/TextLevel").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_024"];
		trnfBasicOption.Find("Sections/QualificationSection/TextJob/TextValue").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_025"];
		trnfBasicOption.Find("Sections/OptionSection/TextOption").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_056"];
		trnfBasicOption.Find("Sections/PriceSection/TextPrice").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_027"];
		trnfBasicOption.Find("Sections/ButtonSection/ButtonDisassemble/Text").GetComponent<Text>().text = Config.instance.Dic["A31_BTN_015"];
		trnfBasicOption.Find("Sections/ButtonSection/ButtonDiaDisassemble/Text").GetComponent<Text>().text = Config.instance.Dic["A31_BTN_030"];
		trnfBasicOption.Find("Sections/ButtonSection/ButtonEquip/Text").GetComponent<Text>().text = Config.instance.Dic["A31_BTN_016"];
		// Removing the listeners first keeps a single close handler if init runs again.
		trnfBasicOption.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
		trnfBasicOption.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(ClosePetInfoPopup);
		InsertSoundEvent(trnfBasicOption.Find("ButtonClose"), 1);

		//추가 옵션
		trnfAdditionalOption.Find("RaritySection/TextQualification").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_109"];
	}

	/// <summary>
	/// Pet Info 팝업을 제어하는 함수
	/// </summary>
	private void OpenPetInfoPopup(HeroPet heroPet, bool isEquipped, int nEquippedPetSlotId = 9)
	{
		// The popup is built and labelled once. Later opens only refill it.
		if(!m_bCreatePetInfo)
		{
			CreatePetInfoPopup();
			InitPetInfoPopup();
			m_bCreatePetInfo = true;
		}

		Transform trnfBasicOption = transform.Find("PopupPetInfo/BasicOption");
		Transform trnfAdditionalOption = transform.Find("PopupPetInfo/AdditionalOption");

		// Each open puts the popup back at sibling index 1, which sets its draw order among this
		// object's children.
		transform.Find("PopupPetInfo").GetComponent<RectTransform>().SetSiblingIndex(1);

		Dictionary<Attribute, float> dicSetting = new Dictionary<Attribute, float>();
		int i = 0;

		//기본 옵션
		trnfBasicOption.Find("TextName").GetComponent<Text>().text = heroPet.Pet.Name;
		// The name color uses PhaseId + 1, like the frame, so PhaseId 1 gives grade 2's color.
		trnfBasicOption.Find("TextName").GetComponent<Text>().color = GetGradeColor32(heroPet.Pet.PhaseId + 1);

		trnfBasicOption.Find("Sections/PetSection/Slot/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + (heroPet.Pet.PhaseId + 1).ToString("D2"));
		trnfBasicOption.Find("Sections/PetSection/Slot/ImagePet").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_pet", "img_pet_" + heroPet.PetId.ToString());
		trnfBasicOption.Find("Sections/PetSection/Slot/ImagePet").gameObject.SetActive(true);
		trnfBasicOption.Find("Sections/PetSection/Slot/TextLevel").GetComponent<Text>().text = string.Format(Config.instance.Dic["A31_TXT_014"], heroPet.Level);

		// The "#,###,##0" format adds separators and still shows 0 for zero, so 1234567 shows as
		// "1,234,567".
		trnfBasicOption.Find("Sections/PetSection/TextBP/TextValue").GetComponent<Text>().text = heroPet.BattlePower.ToString("#,###,##0");
		trnfBasicOption.Find("Sections/PetSection/TextGrade").GetComponent<Text>().text = heroPet.Pet.TypeName;
		trnfBasicOption.Find("Sections/QualificationSection/TextLevel/TextValue").GetComponent<Text>().text = heroPet.Pet.RequiredHeroLevel.ToString();
		// The required level is colored with ColorUtility.GetColor32 code 1 when the pet is
		// equippable and code 8 when it is not.
		trnfBasicOption.Find("Sections/QualificationSection/TextLevel/TextValue").GetComponent<Text>().color = IsEquippablePet(heroPet) ? ColorUtility.GetColor32(1) : ColorUtility.GetColor32(8);

		i = 0;
		dicSetting.Clear();
		dicSetting.Add(Attribute.PhysicalOffense, heroPet.PetLevel.PhysicalOffense);
		dicSetting.Add(Attribute.MagicalOffense, heroPet.PetLevel.MagicalOffense);
		dicSetting.Add(Attribute.PhysicalDefense, heroPet.PetLevel.PhysicalDefense);
		dicSetting.Add(Attribute.MagicalDefense, heroPet.PetLevel.MagicalDefense);
		dicSetting.Add(Attribute.Accuracy, heroPet.PetLevel.Accuracy);
		dicSetting.Add(Attribute.MaxHp, heroPet.PetLevel.MaxHp);
		dicSetting.Add(Attribute.Dodge, heroPet.PetLevel.Dodge);
		dicSetting.Add(Attribute.AddDamage, heroPet.PetLevel.AddDamage);
		dicSetting.Add(Attribute.HpPerHit, heroPet.PetLevel.HpPerHit);
		// HpAmp is divided by 100 before formatting, so 250 becomes 2.5.
		dicSetting.Add(Attribute.HpAmp, heroPet.PetLevel.HpAmp / 100f);
		dicSetting.Add(Attribute.MoveSpeed, heroPet.PetLevel.MoveSpeed);

		Transform todoTrnf = trnfBasicOption.Find("Sections/OptionSection");
		var targetEnum = dicSetting.GetEnumerator();
		
		// The rows are children named TextOption0 upward, with two children excluded, so 7
		// children give 5 rows.
		int nsetCount = todoTrnf.childCount - 2;
		while (targetEnum.MoveNext())
		{
			var value = targetEnum.Current;
			// Once every row is used, any further positive attributes are not shown.
			if(i >= nsetCount)
			{
				break;
			}

            // A row is consumed only by a value above 0. If only PhysicalOffense and MaxHp are
            // positive, they fill TextOption0 and TextOption1.
            todoTrnf.Find("TextOption" + i).gameObject.SetActive(false);
			
            if (value.Value > 0)
            {
                todoTrnf.Find("TextOption" + i + "/TextValue").GetComponent<Text>().text = Config.instance.FormatAttributeValue((int)value.Key, value.Value);
				todoTrnf.Find("TextOption" + i).GetComponent<Text>().text = Config.instance.GetAttrName((int)value.Key);
                todoTrnf.Find("TextOption" + i).gameObject.SetActive(true);
				
				i++;
            }
		}
		
		// Rows left unused after the loop are hidden.
		if(i < nsetCount)
		{
			for(int j = i; j < nsetCount; j++)
			{
				todoTrnf.Find("TextOption" + j).gameObject.SetActive(false);
			}
		}
		

		trnfBasicOption.Find("Sections/PriceSection/TextPrice/TextValue").GetComponent<Text>().text = heroPet.PetLevel.DisassembleHeart.ToString("#,###,##0");

		trnfBasicOption.Find("Sections/ButtonSection/ButtonDisassemble").GetComponent<Button>().onClick.RemoveAllListeners();
		// Listeners are replaced on each open so the lambdas capture the current heroPet. The
		// handler adds that pet's inventory SlotNo to m_nDisassemblePetList, then sends the
		// request.
		trnfBasicOption.Find("Sections/ButtonSection/ButtonDisassemble").GetComponent<Button>().onClick.AddListener(() =>
		{
			m_nDisassemblePetList.Add(m_petInventoryList.Find(PetInventorySlot => PetInventorySlot.HeroPet == heroPet).SlotNo);
			SendDisassemblePet();
		});

		trnfBasicOption.Find("Sections/ButtonSection/ButtonDiaDisassemble").GetComponent<Button>().onClick.RemoveAllListeners();
		trnfBasicOption.Find("Sections/ButtonSection/ButtonDiaDisassemble").GetComponent<Button>().onClick.AddListener(() =>
		{
			// This queues the same slot number, then opens the diamond disassembly popup for this
			// pet.
			m_nDisassemblePetList.Add(m_petInventoryList.Find(PetInventorySlot => PetInventorySlot.HeroPet == heroPet).SlotNo);
			DirectOpenPopDiaDisassemble(heroPet);
		});

		trnfBasicOption.Find("Sections/ButtonSection/ButtonEquip").GetComponent<Button>().onClick.RemoveAllListeners();
		trnfBasicOption.Find("Sections/ButtonSection/ButtonEquip").GetComponent<Button>().onClick.AddListener(() =>
		{
			SendEquipPet();
		});

		// Equipped pets get none of the three action buttons.
		trnfBasicOption.Find("Sections/ButtonSection/ButtonDisassemble").gameObject.SetActive(!isEquipped);
		trnfBasicOption.Find("Sections/ButtonSection/ButtonDiaDisassemble").gameObject.SetActive(!isEquipped);
		trnfBasicOption.Find("Sections/ButtonSection/ButtonEquip").gameObject.SetActive(!isEquipped);

		// Only Disassemble and Equip get a press sound, not DiaDisassemble.
		InsertSoundEvent(trnfBasicOption.Find("Sections/ButtonSection/ButtonDisassemble"), 1);
		InsertSoundEvent(trnfBasicOption.Find("Sections/ButtonSection/ButtonEquip"), 1);

		//추가 옵션 색상별 수치 확인 함수
		i = 0;
		dicSetting.Clear();
		// The second pass repeats the row logic for the pet's optional attributes in
		// RaritySection.
		dicSetting.Add(Attribute.DamageReflex, heroPet.OptDamageReflex);
		dicSetting.Add(Attribute.HpPerHit, heroPet.OptHpPerHit);
		dicSetting.Add(Attribute.DamageReduction, heroPet.OptDamageReduction);
		dicSetting.Add(Attribute.HpAmp, heroPet.OptHpAmp / 100f);
		dicSetting.Add(Attribute.Dodge, heroPet.OptDodge);
		dicSetting.Add(Attribute.AddDamage, heroPet.OptAddDamage);
		dicSetting.Add(Attribute.Critical, heroPet.OptCritical);
		dicSetting.Add(Attribute.MaxHp, heroPet.OptMaxHp);
		dicSetting.Add(Attribute.Accuracy, heroPet.OptAccuracy);
		dicSetting.Add(Attribute.PhysicalOffenseAmp, heroPet.OptPhysicalOffenseAmp);
		dicSetting.Add(Attribute.MagicalOffenseAmp, heroPet.OptMagicalOffenseAmp);
		dicSetting.Add(Attribute.PhysicalDefenseAmp, heroPet.OptPhysicalDefenseAmp);
		dicSetting.Add(Attribute.MagicalDefenseAmp, heroPet.OptMagicalDefenseAmp);
		
		// RaritySection uses the same row layout: childCount minus 2 rows named TextOption0
		// upward.
		todoTrnf = trnfAdditionalOption.Find("RaritySection");
		targetEnum = dicSetting.GetEnumerator();
		
		nsetCount = todoTrnf.childCount - 2;
		while (targetEnum.MoveNext())
		{
			var value = targetEnum.Current;
			if(i >= nsetCount)
			{
				break;
			}

            todoTrnf.Find("TextOption" + i).gameObject.SetActive(false);
			
            if (value.Value > 0)
            {
                todoTrnf.Find("TextOption" + i + "/TextValue").GetComponent<Text>().text = Config.instance.FormatAttributeValue((int)value.Key, value.Value);
				todoTrnf.Find("TextOption" + i).GetComponent<Text>().text = Config.instance.GetAttrName((int)value.Key);
                todoTrnf.Find("TextOption" + i).gameObject.SetActive(true);
				
				i++;
            }
		}
		
		if(i < nsetCount)
		{
			for(int j = i; j < nsetCount; j++)
			{
				todoTrnf.Find("TextOption" + j).gameObject.SetActive(false);
			}
		}

		// The model camera stays off while the popup is open. ClosePetInfoPopup turns it back on.
		SleepModelCamera();
		transform.Find("PopupPetInfo").gameObject.SetActive(true);
	}

	/// <summary>
	/// Pet Info 팝업 제어하는 함수
	/// </summary>
	private void ClosePetInfoPopup()
	{
		RevivalModelCamera();
		transform.Find("PopupPetInfo").gameObject.SetActive(false);
	}

	/// <summary>
	/// Bead Info 팝업 생성 함수
	/// </summary>
	private void CreateBeadInfoPopup()
	{
		// This uses the same stretch setup as the pet popup but leaves the sibling index alone.
		RectTransform PopupPetInfoRT = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_pet", "PopupBeadInfo")).GetComponent<RectTransform>();
		// Renaming lets transform.Find("PopupBeadInfo") locate the clone.
		PopupPetInfoRT.name = "PopupBeadInfo";
		PopupPetInfoRT.SetParent(transform);
		PopupPetInfoRT.anchoredPosition3D = Vector3.zero;
		PopupPetInfoRT.localScale = Vector3.one;
		PopupPetInfoRT.offsetMin = Vector2.zero;
		PopupPetInfoRT.offsetMax = Vector2.zero;
	}

	/// <summary>
	/// Bead Info 관련 변수, 버튼등 변수 초기화 함수
	/// </summary>
	private void InitBeadInfoPopup()
	{
		// This requires CreateBeadInfoPopup to have run first.
		Transform trnfBasic = transform.Find("PopupBeadInfo/PopupBackground");

		trnfBasic.Find("Sections/BeadSection/TextBP").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_042"];
		trnfBasic.Find("Sections/DescriptionSection/TextDescription").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_044"];
		trnfBasic.Find("Sections/OptionSection/TextOption").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_046"];
		trnfBasic.Find("Sections/ButtonSection/ButtonEquip/Text").GetComponent<Text>().text = Config.instance.Dic["A31_BTN_016"];
		trnfBasic.Find("Sections/ButtonSection/ButtonUnEquip/Text").GetComponent<Text>().text = Config.instance.Dic["A31_BTN_018"];
		trnfBasic.Find("Sections/ButtonSection/ButtonLevelUp/Text").GetComponent<Text>().text = Config.instance.Dic["A31_BTN_019"];
		// Removing the listeners first keeps a single close handler if init runs again.
		trnfBasic.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
		trnfBasic.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(CloseBeadInfoPopup);
		InsertSoundEvent(trnfBasic.Find("ButtonClose"), 1);
	}
}
