/*
 * Runs the character popup's tabs: the stat, mount-enchant and costume handlers sit here, and tab
 * switching lazily builds each display panel. OnDestroy undoes the event wiring to the popup
 * controller and steppers. Stat allocation keeps m_nRemainStat, the points not yet assigned, in
 * step with the four stepper values and the init button. The left-menu toggles create or show a
 * "DisplayN" panel under m_trnfBg, then DisplayCharacterContents fills it. Costume rows carry
 * their costume id in the GameObject name, and the click handlers parse it back from there.
 * m_nSelCostumeId holds the current choice.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.EventSystems;
using System;

public partial class PopupCharacterControl : MonoBehaviour
{
	/// <summary>
	/// Refreshes the skill tab and flight toggle once, when the component starts.
	/// </summary>
	void Start()
	{
		UpdateSkillTab();
		UpdateFlightToggle();
	}

	/// <summary>
	/// Removes every handler this class registered on the popup controller before destroying that
	/// controller's GameObject, so no further events reach this popup; it then detaches the
	/// scroll-snap page handler and the four stepper handlers.
	/// </summary>
	void OnDestroy() {

		if( m_popCharcPopupCtrl != null )
		{
			m_popCharcPopupCtrl.PlaySound -= OnPlaySound;
			m_popCharcPopupCtrl.IdentifyGear -= OnIdentifyGear;
			m_popCharcPopupCtrl.ExtendSlots -= OnExtendSlots;
			m_popCharcPopupCtrl.UseHeroItem -= OnUseHeroItem;
			m_popCharcPopupCtrl.SellHeroItem -= OnSellHeroItem;
			m_popCharcPopupCtrl.SplitHeroItem -= OnSplitHeroItem;
			m_popCharcPopupCtrl.PutOnGear -= OnPutOnGear;
			m_popCharcPopupCtrl.TakeOffGear -= OnTakeOffGear;
			m_popCharcPopupCtrl.DisassembleGear -= OnDisassembleGear;
			m_popCharcPopupCtrl.GoRefinery -= OnGoRefinery;
			m_popCharcPopupCtrl.ChangeStats -= OnChangeStat;
			m_popCharcPopupCtrl.InitiateStats -= OnInitStats;
			m_popCharcPopupCtrl.DisassembleCostumeTicket -= OnDisassembleCostumeTicket;
			Debug.Log("Destroy PopupCharacterPopupControl");
			Destroy(m_popCharcPopupCtrl.transform.gameObject);
			// Clearing the field makes a later pass through this method skip the whole block.
			m_popCharcPopupCtrl = null;
		}

		if( m_scrollSnap != null )
		{
			m_scrollSnap.onPageChange -= OnInventoryPageChange;
		}

		// Only the first slot is checked; the loop below assumes that slots 0 to 3 are all filled
		// whenever slot 0 is.
		if( m_stepperCtrls[0] != null )
		{
			for( int i = 0; i < 4; i++)
			{
				m_stepperCtrls[i].AddValue -= OnAddValue;
				m_stepperCtrls[i].SubtractValue -= OnSubstractValue;
				m_stepperCtrls[i].SetValue -= OnSetValue;
				m_stepperCtrls[i].GetRemainStatEvent -= GetRemainStat;
			}

			m_stepperCtrls.Initialize();
		}
	}

	#region Enchant Mount
	/// <summary>
	/// Ons the enchant mount handler.
	/// </summary>
	public void OnEnchantMountHandler()
	{
		// When the mount tier id equals 12, no enchant is sent: a localized message is shown and
		// the auto-enchant toggle is switched off.
		if( Config.instance.SelectedPlayCharacter.MountTierId == 12)
		{
			DisplayMessage( Config.instance.Dic["A03_TXT_361"]);
			OffToggle();
		}
		else
		{
			PlaySound("BTN");
			EnchantMount(m_mountSelected);
		}
	}

	/// <summary>
	///  자동강화 토글 처리 : 켜면 확인 후 강화 버튼을 반복 실행하고, 끄면 자동강화를 중지한다.
	/// </summary>
	/// <param name="isOn">If set to <c>true</c> is on.</param>
	/// <param name="btnEnch">Button ench.</param>
	/// <param name="toggle">Toggle.</param>
	void OnClickAutoButton( bool isOn, Button btnEnch, Toggle toggle) 
	{
		// bNext is true when the selected mount has no entry for the next level but its tier is
		// below 12, e.g. MountLevel 10 with no level-11 entry at tier 5. That case picks the
		// alternative label, stop label and confirmation text.
		bool bNext = m_mountSelected.MountTierLevelList.Find( match => match.Level == Config.instance.SelectedPlayCharacter.MountLevel + 1) == null && m_mountSelected.Tier < 12;

		string sTxt = bNext ? Config.instance.Dic["A03_BTN_098"] : Config.instance.Dic["A03_BTN_095"];
		string sTxtStop = bNext ? Config.instance.Dic["A03_BTN_097"] : Config.instance.Dic["A03_BTN_094"];

		string sMsg = bNext ? Config.instance.Dic["A03_TXT_367"] : Config.instance.Dic["A03_TXT_366"];

		// 자동강화
		_isAuto = isOn;

		// isOn = 켜짐
		if( isOn )
		{
			// Switching on relabels and recolors the auto button and disables the manual enchant
			// button, so only the coroutine clicks it.
			m_trnfBg.Find("Display5/ImageEnchant/ButtonAutoEnchant/Text").GetComponent<Text>().text = sTxt;
			m_trnfBg.Find("Display5/ImageEnchant/ButtonAutoEnchant/Text").GetComponent<Outline>().effectColor = new Color32( 88, 15, 13, 255);
			m_trnfBg.Find("Display5/ImageEnchant/ButtonEnchant").GetComponent<Button>().interactable = false;

			// The repeat only starts on confirm; cancel sets the toggle back off, which raises the
			// toggle's onValueChanged listeners.
			Confirm( sMsg, Config.instance.Dic["A03_BTN_011"], Config.instance.Dic["A03_BTN_012"], 
				()=>
				{
					// Started by name so that StopCoroutine with the same string below can stop
					// it.
					StartCoroutine( "AutoButton_Repeat", btnEnch);	
				}, 
				()=>
				{
					toggle.isOn = false;
				});
		}
		else
		{
			m_trnfBg.Find("Display5/ImageEnchant/ButtonAutoEnchant/Text").GetComponent<Text>().text = sTxtStop;
			m_trnfBg.Find("Display5/ImageEnchant/ButtonAutoEnchant/Text").GetComponent<Outline>().effectColor = new Color32( 40, 65, 15, 255);
			m_trnfBg.Find("Display5/ImageEnchant/ButtonEnchant").GetComponent<Button>().interactable = true;
			StopCoroutine( "AutoButton_Repeat");
		}
	}

	/// <summary>
	/// Autos the button repeat.
	/// </summary>
	/// <param name="button">Button.</param>
	IEnumerator AutoButton_Repeat( Button button)
	{
		// Each pass records tier and level, clicks the enchant button, waits, and compares again.
		// It stops once the level changed and landed on 10 (e.g. 9 to 10), or when the tier
		// changed; an unchanged level such as 9 to 9 keeps looping.
		while (true)
		{
			int beforeTier = Config.instance.SelectedPlayCharacter.MountTierId;
			int beforeLevel = Config.instance.SelectedPlayCharacter.MountLevel;

			button.onClick.Invoke();

			// The comparison reads whatever character state is present after this half-second
			// wait.
			yield return new WaitForSeconds( 0.5f);

			int afterTier = Config.instance.SelectedPlayCharacter.MountTierId;
			int afterLevel = Config.instance.SelectedPlayCharacter.MountLevel;

			if( (beforeLevel != afterLevel && afterLevel == 10 ) || (beforeTier != afterTier ))
			{
				// OffToggle sets the toggle false, so the toggle's value-changed listeners run
				// before the coroutine ends.
				OffToggle();

				yield break;
			}
		}
	}
	#endregion

	#region Mount Evolve
	/// <summary>
	/// Ons the evolve mount handler.
	/// </summary>
	public void OnEvolveMountHandler()
	{
		PlaySound("BTN");
		EvolveMount(m_mountSelected);
	}

	/// <summary>
	/// 자동강화 토글을 끈다.
	/// </summary>
	public void OffToggle()
	{
		// Setting isOn here raises the toggle's onValueChanged, so toggle listeners react as if
		// the user switched it off.
		m_trnfBg.Find("Display5/ImageEnchant/ButtonAutoEnchant").GetComponent<Toggle>().isOn = false;
	}
	#endregion

	/// <summary>
	/// Expects trnf to already carry an EventTrigger; a pointer-click entry that plays the button
	/// sound is appended to it.
	/// </summary>
	public void AddSoundEvent( Transform trnf)
	{
		EventTrigger eventTrigger = trnf.GetComponent<EventTrigger>();
		EventTrigger.Entry entry0 = new EventTrigger.Entry();
		entry0.eventID = EventTriggerType.PointerClick;
		entry0.callback.AddListener( delegate { PlayButtonSound(); }); 
		eventTrigger.triggers.Add(entry0); 
	}

	public void OnAcquireOrb()
	{
		AcquireOrb();
	}
	/// <summary>
	/// Forwards the sound name only when a PlaySound handler is attached.
	/// </summary>
	public void OnPlaySound( string sSnd)
	{
		if( PlaySound != null )
		{
			PlaySound ( sSnd);
		}
	}
	public void PlayButtonSound()
	{
		PlaySound("BTN");
	}

	/// <summary>
	/// Spends one unassigned point on the stepper mapped from the row name (indexes 0 to 3). After
	/// the first point is spent, e.g. StatPoint 5 and remaining 4, the init button is switched off.
	/// </summary>
	public void OnAddValue( string sNm)
	{
		if( m_nRemainStat <= 0 )
			return;

		switch( sNm)
		{
		case "ImageStrength":m_stepperCtrls[0].Value++;break;
		case "ImageAgility":m_stepperCtrls[1].Value++;break;
		case "ImageStemina":m_stepperCtrls[2].Value++;break;
		case "ImageIntelligence":m_stepperCtrls[3].Value++;break;
		}
		m_nRemainStat--;
		UpdateRemainStat();

		if( m_nRemainStat == m_character.StatPoint - 1)
		{
			SetStatInitButton(false);
		}
	}

	/// <summary>
	/// Returns one point, but only while some are assigned (remaining below StatPoint). When the
	/// remaining count is back to StatPoint, the init button is switched on again.
	/// </summary>
	public void OnSubstractValue( string sNm)
	{
		if( m_nRemainStat >= m_character.StatPoint )
			return;
		
		switch( sNm)
		{
		case "ImageStrength":m_stepperCtrls[0].Value--;break;
		case "ImageAgility":m_stepperCtrls[1].Value--;break;
		case "ImageStemina":m_stepperCtrls[2].Value--;break;
		case "ImageIntelligence":m_stepperCtrls[3].Value--;break;
		}
		m_nRemainStat++;
		UpdateRemainStat();

		if( m_nRemainStat == m_character.StatPoint)
		{
			SetStatInitButton(true);
		}
	}

	/// <summary>
	/// Handed to the steppers through GetRemainStatEvent, so they can read the unassigned count.
	/// </summary>
	public int GetRemainStat()
	{
		return m_nRemainStat;
	}

	/// <summary>
	/// Clamps a typed value to between 0 and the stepper's own value plus the unassigned points. It
	/// then recomputes the remainder from StatPoint minus all four values. Example: StatPoint 10
	/// with values 3,2,0,0 leaves 5; setting Agility to 20 clamps to 5+2=7, so the values become
	/// 3,7,0,0 and the remainder 0.
	/// </summary>
	public void OnSetValue(string sNm, int value)
	{
		if( m_nRemainStat < 0 || m_nRemainStat > m_character.StatPoint )
			return;

		switch(sNm)
		{
		case "ImageStrength":m_stepperCtrls[0].Value = Mathf.Clamp(value,0,m_nRemainStat + m_stepperCtrls[0].Value);break;
		case "ImageAgility":m_stepperCtrls[1].Value= Mathf.Clamp(value,0,m_nRemainStat + m_stepperCtrls[1].Value);break;
		case "ImageStemina":m_stepperCtrls[2].Value = Mathf.Clamp(value,0,m_nRemainStat + m_stepperCtrls[2].Value);break;
		case "ImageIntelligence":m_stepperCtrls[3].Value= Mathf.Clamp(value,0,m_nRemainStat + m_stepperCtrls[3].Value);break;
		}
		m_nRemainStat = m_character.StatPoint;
		for( int i = 0; i < m_stepperCtrls.Length; i++)
		{
			m_nRemainStat -= m_stepperCtrls[i].Value;
		}
		UpdateRemainStat();

		// The init button state follows whether no points are assigned.
		SetStatInitButton( m_nRemainStat == m_character.StatPoint );
	}

	public void UpdateRemainStat()
	{
		// "#,##0" adds group separators, e.g. 1234 shows as 1,234 in a culture that uses commas.
		m_trnfBg.Find("Display0/DisplayStat/ImageBackground/ImageRemainStat/TextStat").GetComponent<Text>().text = m_nRemainStat.ToString( "#,##0");
	}

	public void OnValueChangedLeftLeftMenu( Toggle toggle)
	{
		int nIndex = 0;
		Text textLabel = toggle.transform.Find("Label").GetComponent<Text>();
		// The tab index is the last character of the toggle's name, e.g. "Toggle3" gives 3, so
		// only indexes 0 to 9 can be expressed.
		nIndex = int.Parse( toggle.name.Substring( toggle.name.Length -1));

		if( toggle.isOn )
		{
			m_nDv = nIndex;

			textLabel.fontSize = 32;
			textLabel.color = new Color32( 109, 60, 30, 255);
			// A panel that already exists is just shown and refilled; otherwise it is built
			// asynchronously and filled once built.
			if( m_trnfBg.Find( "Display" + nIndex) != null )
			{
				m_trnfBg.Find("Display" + nIndex).gameObject.SetActive(true);
				DisplayCharacterContents(nIndex);
			}
			else
			{
				StartCoroutine( StartCreateDisplay( nIndex));
			}					
		}
		else
		{
			textLabel.fontSize = 30;
			textLabel.color = new Color32( 219, 167, 113, 255);

			// Leaving a tab hides what it showed: the character model for tabs 0, 1, 2 and 4, with
			// tab 1 also closing disassembly. For tab 5 it hides the mount and stops auto-enchant.
			if( nIndex == 0 || nIndex == 2 || nIndex == 4 )
			{
				m_trnfMdl.GetChild(0).gameObject.SetActive(false);
			}
			else if( nIndex == 1 )
			{
				CloseDisassemble();
				m_trnfMdl.GetChild(0).gameObject.SetActive(false);
			}
			else if( nIndex == 5)
			{
				m_trnfMnt.GetChild(0).gameObject.SetActive(false);
				OffToggle();
			}

			if( m_trnfBg.Find( "Display" + nIndex) != null )
			{
				m_trnfBg.Find("Display" + nIndex).gameObject.SetActive(false);
			}
		}
	}

	IEnumerator StartCreateDisplay( int i)
	{
		GameObject obj;
		// Panels 0 and 1 use the pooled prefab when GuiPoolList has one; every other panel is
		// loaded from the "gui_popupcharacter" bundle.
		if( i == 1 || i == 0)
		{
			if( Config.instance.GuiPoolList.ContainsKey("popChDisp" + i) )
			{
				obj = Instantiate( Config.instance.GuiPoolList["popChDisp" + i]);
			}
			else
			{
				obj = Instantiate( Config.instance.LoadBundleAsset<GameObject>("gui_popupcharacter", "Display" + i));
			}
		}
		else
		{
			obj =  Instantiate( Config.instance.LoadBundleAsset<GameObject>("gui_popupcharacter", "Display" + i));
		}

		RectTransform trnfDisp = obj.transform.GetComponent<RectTransform>();
		// The name "DisplayN" is how OnValueChangedLeftLeftMenu finds this panel on later
		// switches; the transform is reset after reparenting under m_trnfBg.
		trnfDisp.name = "Display" + i;
		trnfDisp.SetParent( m_trnfBg);
		trnfDisp.anchoredPosition3D = new Vector3(0f, 0f, 0f);
		trnfDisp.sizeDelta = new Vector2( 100f, 100f);
		trnfDisp.localScale = new Vector3( 1f, 1f, 1f);
		trnfDisp.localEulerAngles = new Vector3( 0f, 0f, 0f);

		InitStringDisplay(i);

		// After this short wait the panel is moved to first sibling, which draws it behind the
		// other children of m_trnfBg, and then filled.
		yield return new WaitForSeconds(0.01f);

		obj.transform.SetAsFirstSibling();

		DisplayCharacterContents(i);
	}
	void DisplayCharacterContents( int i)
	{
		// The flag is reset on every call and set true only for the inventory tab; indexes outside
		// 0 to 7 just leave it false.
		m_bInvenOpened = false;
		switch(i)
		{
		case 0:
			DisplayStatCharacter();
			break;
		case 1:
			DisplayInventory();
			m_bInvenOpened = true;
			break;
		case 2:
			DisplayCostume();
			break;
		case 3:
			DisplaySkills();
			UpdateSkillAlarm();
			break;
		case 4:
			DisplayTradition();
			break;
		case 5:
			DisplayFlight();
			break;
		case 6:
			DisplayConstellation();
			break;
		case 7:
			DisplayResources();
			break;					
		}		
	}

	#region Costume
	/// <summary>
	/// 의상을 표시한다
	/// </summary>
	public void DisplayCostume()
	{
		CloseCostumeHelpPopup();
		// Starts the model coroutine with the costume tab's fixed placement values before filling
		// the info and the list.
		StartCoroutine( StartDisplayCharacterModel( -0.1f, 20.5f, -0.35f));
		DisplayCostumeInfo();
		DisplayCostumeList();
	}

	/// <summary>
	/// 착용중인 의상 정보 표신
	/// </summary>
	void DisplayCostumeInfo()
	{
		Transform trnfBg = m_trnfBg.Find("Display2/ImageBackground");
		Transform trnfDes = trnfBg.Find("ImageCostumeOption/Scroll View/Viewport/Content");
		// All ten option rows are hidden first, so rows left from a costume with more attributes
		// do not linger; one row is then shown per attribute of the current level.
		for( int i = 0; i < 10; i++)
		{
			trnfDes.Find("Option" + i).gameObject.SetActive( false);
		}
		Transform trnfEnchant = trnfBg.Find("ImageCostumeEnchant");

		// A CostumeId above 0 means a costume is worn; otherwise the else branch blanks the panel
		// and disables remove and enchant.
		if( Config.instance.SelectedPlayCharacter.CostumeId > 0 )
		{
			HeroCostume hc = Config.instance.SelectedPlayCharacter.HeroCostume;
			CostumeLevel cl = hc.GetCostumeLevel( hc.Level );
			// A null clNext means there is no next level, so the arrow is hidden and the
			// next-value and material count texts stay empty.
			CostumeLevel clNext = hc.GetCostumeLevel( hc.Level + 1);

			for( int i = 0; i < cl.CostumeLevelAttrList.Count; i++)
			{
				CostumeLevelAttr cla = cl.CostumeLevelAttrList[i];

				Transform trnfOption = trnfDes.Find("Option" + i);
				trnfOption.Find("TextName").GetComponent<Text>().text = Config.instance.GetAttrName( cla.AttrId);
				trnfOption.Find("TextValue").GetComponent<Text>().text = Config.instance.FormatAttributeValue( cla.AttrId, cla.Value);
				if( clNext != null )
				{
					trnfOption.Find("Image").gameObject.SetActive( true);
					// Shows the gain to the next level, e.g. next 120 minus current 100 shows 20,
					// formatted for that attribute.
					trnfOption.Find("TextNextValue").GetComponent<Text>().text = Config.instance.FormatAttributeValue( cla.AttrId, clNext.GetAttributeValue( cla.AttrId) - cla.Value);
				}
				else
				{
					trnfOption.Find("Image").gameObject.SetActive( false);
					trnfOption.Find("TextNextValue").GetComponent<Text>().text = string.Empty;
				}

				trnfOption.gameObject.SetActive( true);
			}
			trnfDes.Find("TextDes").GetComponent<Text>().text = hc.Costume.Description;

			trnfEnchant.Find("CostumeItem/ImageEquipment").gameObject.SetActive(true);
			if( clNext != null )
			{
				trnfEnchant.Find("CostumeItem/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + hc.Costume.CostumeType.MaterialItemId);
				trnfEnchant.Find("CostumeItem/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + hc.Costume.CostumeType.Item.Grade.ToString("00") );

				int nCnt = Config.instance.SelectedPlayCharacter.GetItemCount( hc.Costume.CostumeType.MaterialItemId);
				string sFormat = "<color={0}>{1}</color>";
				string sColor = "#FFFFFF";
				// The localized count text is wrapped in a rich-text color tag, red when the owned
				// material is below the next level's requirement.
				if( nCnt < clNext.MaterialItemCount)
				{
					sColor = "#FF0000";
				}
				trnfEnchant.Find("CostumeItem/TextCount").GetComponent<Text>().text = string.Format( sFormat, sColor, string.Format( Config.instance.Dic["A37_TXT_015"], Config.instance.SelectedPlayCharacter.GetItemCount(hc.Costume.CostumeType.MaterialItemId), clNext.MaterialItemCount));
			}
			else
			{
				trnfEnchant.Find("CostumeItem/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + hc.Costume.CostumeType.MaterialItemId);
				trnfEnchant.Find("CostumeItem/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + hc.Costume.CostumeType.Item.Grade.ToString("00") );
				trnfEnchant.Find("CostumeItem/TextCount").GetComponent<Text>().text = string.Empty;
			}

			// A visible costume offers Hide and an invisible one offers Show; only one of the two
			// buttons is active.
			if( Config.instance.SelectedPlayCharacter.CostumeVisible )
			{
				trnfBg.Find("Buttons/ButtonHide").gameObject.SetActive(true);
				trnfBg.Find("Buttons/ButtonShow").gameObject.SetActive(false);
			}
			else
			{
				trnfBg.Find("Buttons/ButtonHide").gameObject.SetActive(false);
				trnfBg.Find("Buttons/ButtonShow").gameObject.SetActive(true);
			}
			trnfBg.Find("Buttons/ButtonRemove").GetComponent<Button>().interactable = true;
			trnfEnchant.Find("ButtonEnchant").GetComponent<Button>().interactable = true;
		}
		else
		{
			trnfDes.Find("TextDes").GetComponent<Text>().text = string.Empty;

			trnfEnchant.Find("CostumeItem/ImageEquipment").gameObject.SetActive(false);
			trnfEnchant.Find("CostumeItem/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01" );
			trnfEnchant.Find("CostumeItem/TextCount").GetComponent<Text>().text = string.Empty;

			trnfBg.Find("Buttons/ButtonHide").gameObject.SetActive(false);
			trnfBg.Find("Buttons/ButtonShow").gameObject.SetActive(false);
			trnfBg.Find("Buttons/ButtonRemove").GetComponent<Button>().interactable = false;
			trnfEnchant.Find("ButtonEnchant").GetComponent<Button>().interactable = false;
		}
	}

	/// <summary>
	/// 보유중인 의상 목록 표시
	/// </summary>
	void DisplayCostumeList()
	{
		Transform trnfContentView = m_trnfBg.Find("Display2/ImageBackground/ImageCostumeList/Scroll View/Viewport/Content");

		// Existing rows are reused. Every child is first renamed "ToggleCostume", reused ones get
		// "ToggleCostume:<id>", and new ones come from the prefab. Children still named plain
		// "ToggleCostume" at the end are surplus and destroyed, e.g. 5 rows with 3 costumes
		// destroys rows 3 and 4.
		int nCount = trnfContentView.childCount;

		for(int i = 0; i < nCount; i++)
		{
			trnfContentView.GetChild(i).name = "ToggleCostume";
		}

		for(int i = 0; i < Config.instance.SelectedPlayCharacter.HeroCostumeList.Count; i++)
		{
			RectTransform trnfInfo = null;
			Toggle toggle = null;
			HeroCostume hc = Config.instance.SelectedPlayCharacter.HeroCostumeList[i];

			if( i < nCount )
			{
				trnfInfo = trnfContentView.GetChild(i).GetComponent<RectTransform>();
				trnfInfo.name = "ToggleCostume:" + hc.CostumeId;
				toggle = trnfInfo.GetComponent<Toggle>();
				// Listeners are removed before isOn is reset, so clearing a reused row does not
				// call OnValueChangedCostume and re-equip.
				toggle.onValueChanged.RemoveAllListeners();
				toggle.isOn = false;
			}
			else
			{
				Transform trnf = Instantiate( m_trnfTogglepref, trnfContentView.position, Quaternion.identity) as Transform;		 
				trnfInfo = trnf.GetComponent<RectTransform>(); 
				trnfInfo.name = "ToggleCostume:" + hc.CostumeId;
				trnfInfo.SetParent( trnfContentView);
				trnfInfo.anchoredPosition3D = new Vector3(0f, 0f, 0f);
				trnfInfo.localScale = new Vector3( 1f, 1f, 1f);
				trnfInfo.localEulerAngles = new Vector3( 0f, 0f, 0f);

				toggle = trnfInfo.GetComponent<Toggle>();
				toggle.isOn = false;
				// New rows join the content's ToggleGroup, so turning one on turns the others off.
				toggle.group = trnfContentView.GetComponent<ToggleGroup>();
				toggle.onValueChanged.RemoveAllListeners();
			}

			Button btn = trnfInfo.Find("Background/Button").GetComponent<Button>();
			btn.onClick.RemoveAllListeners();
			btn.onClick.AddListener( OnDisassembleCostume);
			btn.transform.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_104"];

			Transform trnfItemBg = trnfInfo.Find("Background/CostumeItem/ImageEquipment");
			trnfItemBg.GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "costume_" + hc.CostumeId );
			trnfItemBg.gameObject.SetActive(true);
			Transform trnfItemFrame = trnfInfo.Find("Background/CostumeItem/ImageFrame");
			trnfItemFrame.GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + hc.Costume.CostumeType.Grade.ToString("00") );		

			if( hc.Level == 0 )
			{
				trnfInfo.Find("Label").GetComponent<Text>().text = hc.Costume.Name;
			}
			else
			{
				trnfInfo.Find("Label").GetComponent<Text>().text = hc.Costume.Name + " " + string.Format(Config.instance.Dic["A37_TXT_004"], hc.Level);
			}

			Transform trnfCheck = trnfInfo.Find("Background/ImagCheck");
			trnfCheck.gameObject.SetActive( false);

			if( hc.CostumeId == Config.instance.SelectedPlayCharacter.CostumeId)
			{
				// The worn costume is switched on before its listener is added below, so marking
				// it does not call CostumeEquip. Earlier rows that the group turns off only hide
				// their check mark.
				toggle.isOn = true;
				toggle.transform.Find("Background/ImagCheck").gameObject.SetActive( true);
				m_nSelCostumeId = hc.CostumeId;
			}
			// toggle is declared inside the loop, so each listener captures its own row.
			toggle.onValueChanged.AddListener( delegate(bool value){
				OnValueChangedCostume( toggle);
			});
		}
		// Uses the original child count; Unity defers Destroy to the end of the frame, so the
		// indexes stay valid while iterating.
		for( int i = 0 ; i < nCount; i++)
		{
			if( trnfContentView.GetChild(i).name == "ToggleCostume")
			{
				Destroy( trnfContentView.GetChild(i).gameObject);
			}
		}
	}

	void OnDisassembleCostume()
	{
		// The clicked button sits under Background under its row, so parent.parent is the row
		// named "ToggleCostume:<id>", e.g. "ToggleCostume:305" yields 305.
		Debug.Log( EventSystem.current.currentSelectedGameObject.transform.parent.parent.name);
		int costumeId = int.Parse( EventSystem.current.currentSelectedGameObject.transform.parent.parent.name.Split(':')[1]);
		DisassembleCostume( costumeId);
	}

	/// <summary>
	/// 의상 강화버튼 클릭핸들러
	/// </summary>
	void OnEnchantCostume()
	{
		Debug.Log("OnEnchantCostume");		
		CostumeEnchant( m_nSelCostumeId);
	}
	/// <summary>
	/// 캐릭터 착용 의상 벗기 버튼 클릭핸들러
	/// </summary>
	void OnTakeOffCostume()
	{
		Debug.Log("OnTakeOffCostume");

		Transform trnfContentView = m_trnfBg.Find("Display2/ImageBackground/ImageCostumeList/Scroll View/Viewport/Content");
		// The group normally refuses to turn off its only active toggle, so switch-off is allowed
		// just long enough to clear the worn row. That fires OnValueChangedCostume with false,
		// which only hides the check mark, and the selection is reset before the unequip request.
		trnfContentView.GetComponent<ToggleGroup>().allowSwitchOff = true;
		trnfContentView.Find("ToggleCostume:" + Config.instance.SelectedPlayCharacter.HeroCostume.CostumeId).GetComponent<Toggle>().isOn = false;
		m_nSelCostumeId = 0;
		trnfContentView.GetComponent<ToggleGroup>().allowSwitchOff = false;

		CostumeUnequip();
	}

	/// <summary>
	/// 캐릭터 착용 의상 보이지 않게 버튼 클릭핸들러
	/// </summary>
	void OnHideCostume()
	{
		Debug.Log("OnHideCostume");		
		// The Hide/Show buttons are swapped right after the visibility request, without waiting
		// for any result.
		CostumeVisibilityChange(false);
		Transform trnf = m_trnfBg.Find("Display2/ImageBackground");
		trnf.Find("Buttons/ButtonHide").gameObject.SetActive( false);
		trnf.Find("Buttons/ButtonShow").gameObject.SetActive( true);

	}

	/// <summary>
	/// 캐릭터 착용의상 보이게 버튼 클릭핸들러
	/// </summary>
	void OnShowCostume()
	{
		Debug.Log("OnShowCostume");
		CostumeVisibilityChange(true);
		Transform trnf = m_trnfBg.Find("Display2/ImageBackground");
		trnf.Find("Buttons/ButtonHide").gameObject.SetActive( true);
		trnf.Find("Buttons/ButtonShow").gameObject.SetActive( false);
	}

	void OnValueChangedCostume( Toggle toggle)
	{
		Debug.Log("OnValueChangedCostume : " + toggle.name + ":" + toggle.isOn.ToString());
		// The check mark mirrors the toggle, and only switching on equips, using the id parsed
		// from the row name "ToggleCostume:<id>".
		toggle.transform.Find("Background/ImagCheck").gameObject.SetActive( toggle.isOn);
		if( toggle.isOn )
		{
			m_nSelCostumeId = int.Parse( toggle.name.Split(':')[1]);
			CostumeEquip( m_nSelCostumeId);
		}
	}
	#endregion
}
