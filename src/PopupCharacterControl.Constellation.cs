/*
 * Drives the constellation page of the character popup, plus a small costume help panel.
 * DisplayConstellation resets the page to its main view: it removes any detail art and step
 * toggles built earlier, wires one button per constellation and fills the total buff rows. A click
 * on an unlocked button goes to DisplayConstellationInfo, which stores the chosen constellation in
 * m_constellation; UpdateConstellationInfo then builds the art and toggles if they are absent and
 * refreshes them. Selecting an activated step toggle sets m_nConstellationStep and redraws stars,
 * activation terms and buffs. UpdateConstellationStar and UpdateBuffInfo read both fields and need
 * them set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class PopupCharacterControl : MonoBehaviour
{
	/// <summary>
	/// Fills the costume help panel's title, description, intro and five text rows from
	/// Config.instance.Dic, wires its close button and shows it.
	/// </summary>
	void OpenCostumeHelpPopup()
	{
		Transform trnfCostumeHelp = m_trnfBg.Find("Display2/ImageBackground/ImageCostumeHelp");

		trnfCostumeHelp.Find("TextTit").GetComponent<Text>().text = Config.instance.Dic["A37_TXT_007"];
		trnfCostumeHelp.Find("TextDes").GetComponent<Text>().text = Config.instance.Dic["A37_TXT_008"];
		trnfCostumeHelp.Find("TextIntro").GetComponent<Text>().text = Config.instance.Dic["A37_TXT_009"];
		
		trnfCostumeHelp.Find("Text1").GetComponent<Text>().text = Config.instance.Dic["A37_TXT_010"];
		trnfCostumeHelp.Find("Text2").GetComponent<Text>().text = Config.instance.Dic["A37_TXT_011"];
		trnfCostumeHelp.Find("Text3").GetComponent<Text>().text = Config.instance.Dic["A37_TXT_012"];
		trnfCostumeHelp.Find("Text4").GetComponent<Text>().text = Config.instance.Dic["A37_TXT_013"];
		trnfCostumeHelp.Find("Text5").GetComponent<Text>().text = Config.instance.Dic["A37_TXT_014"];

		var btnClose = trnfCostumeHelp.Find("ImageClose").GetComponent<Button>();
		// Listeners are cleared first, so opening the panel again does not stack extra close
		// handlers on the same button.
		btnClose.onClick.RemoveAllListeners();
		btnClose.onClick.AddListener(CloseCostumeHelpPopup);
		trnfCostumeHelp.gameObject.SetActive(true);
	}



	/// <summary>
	/// Only hides the panel; its texts and close listener stay until the next open overwrites them.
	/// </summary>
	void CloseCostumeHelpPopup()
	{
		Transform trnfCostumeHelp = m_trnfBg.Find("Display2/ImageBackground/ImageCostumeHelp");
		trnfCostumeHelp.gameObject.SetActive(false);

	}

	/// <summary>
	/// Returns the constellation page to its main view and rebuilds every constellation button from
	/// Config.instance.ConstellationList against the selected character's TotalLevel.
	/// </summary>
	public void DisplayConstellation()
	{
		Debug.Log("DisplayConstellation");
		var rtrConstellation = m_trnfBg.Find("Display6/ImageCenterBackground"); 

		// 별자리 페이지 내의 이전 별자리 정보를 삭제한다.
		var rtrPreviousConstellation = rtrConstellation.Find("Constel/Constel"); 
		// Removing the instantiated art ("Constel/Constel") and toggles ("Constel/Steps") lets
		// UpdateConstellationInfo build fresh ones for whichever constellation is picked next,
		// since it only instantiates them when they are absent.
		var rtrPreviousToggles = rtrConstellation.Find("Constel/Steps"); 
		if (rtrPreviousConstellation != null)
		{
			Destroy(rtrPreviousConstellation.gameObject);
		}
		if (rtrPreviousToggles != null)
		{
			Destroy(rtrPreviousToggles.gameObject);
		}

		// The main view and the detail view ("Constel") are shown one at a time;
		// UpdateConstellationInfo flips them the other way.
		rtrConstellation.Find("ImageMain").gameObject.SetActive(true);
		rtrConstellation.Find("Constel").gameObject.SetActive(false);

		DisplayStarEssence();
		
		// Rows TextAttr0 to TextAttr6 each get an attribute name and the character's total
		// constellation buff for it; UpdateBuffInfo uses the same row-to-attribute order.
		Transform trnfAttrs = rtrConstellation.Find("ImageMain/ImageAttrs");
		trnfAttrs.Find("TextAttr0").GetComponent<Text>().text = Config.instance.GetAttrName((int)AttrIdx.HeroGaugeMax);
		trnfAttrs.Find("TextAttr0/Text").GetComponent<Text>().text = Config.instance.FormatAttributeValue((int)AttrIdx.HeroGaugeMax, Config.instance.SelectedPlayCharacter.GetConstellationBuff((int)AttrIdx.HeroGaugeMax));
		trnfAttrs.Find("TextAttr1").GetComponent<Text>().text = Config.instance.GetAttrName((int)AttrIdx.AttackDmg);
		trnfAttrs.Find("TextAttr1/Text").GetComponent<Text>().text = Config.instance.FormatAttributeValue((int)AttrIdx.AttackDmg, Config.instance.SelectedPlayCharacter.GetConstellationBuff((int)AttrIdx.AttackDmg));
		trnfAttrs.Find("TextAttr2").GetComponent<Text>().text = Config.instance.GetAttrName((int)AttrIdx.MagicDmg);
		trnfAttrs.Find("TextAttr2/Text").GetComponent<Text>().text = Config.instance.FormatAttributeValue((int)AttrIdx.MagicDmg, Config.instance.SelectedPlayCharacter.GetConstellationBuff((int)AttrIdx.MagicDmg));
		trnfAttrs.Find("TextAttr3").GetComponent<Text>().text = Config.instance.GetAttrName((int)AttrIdx.CriticalDmg);
		trnfAttrs.Find("TextAttr3/Text").GetComponent<Text>().text = Config.instance.FormatAttributeValue((int)AttrIdx.CriticalDmg, Config.instance.SelectedPlayCharacter.GetConstellationBuff((int)AttrIdx.CriticalDmg));
		trnfAttrs.Find("TextAttr4").GetComponent<Text>().text = Config.instance.GetAttrName((int)AttrIdx.HeroMaxHPInc);
		trnfAttrs.Find("TextAttr4/Text").GetComponent<Text>().text = Config.instance.FormatAttributeValue((int)AttrIdx.HeroMaxHPInc, Config.instance.SelectedPlayCharacter.GetConstellationBuff((int)AttrIdx.HeroMaxHPInc));
		trnfAttrs.Find("TextAttr5").GetComponent<Text>().text = Config.instance.GetAttrName((int)AttrIdx.HeroHPRegen);
		trnfAttrs.Find("TextAttr5/Text").GetComponent<Text>().text = Config.instance.FormatAttributeValue((int)AttrIdx.HeroHPRegen, Config.instance.SelectedPlayCharacter.GetConstellationBuff((int)AttrIdx.HeroHPRegen));
		trnfAttrs.Find("TextAttr6").GetComponent<Text>().text = Config.instance.GetAttrName((int)AttrIdx.PhyDef);
		trnfAttrs.Find("TextAttr6/Text").GetComponent<Text>().text = Config.instance.FormatAttributeValue((int)AttrIdx.PhyDef, Config.instance.SelectedPlayCharacter.GetConstellationBuff((int)AttrIdx.PhyDef));

		Transform trnfConstels = rtrConstellation.Find("ImageMain/Constels");
		// Each list entry needs a matching child named "ButtonConstel" plus its two-digit id, e.g.
		// id 3 maps to "ButtonConstel03"; DisplayConstellationInfo later parses that suffix back
		// into the id.
		for (int i = 0; i < Config.instance.ConstellationList.Count; ++i)
		{
			var id = Config.instance.ConstellationList[i].ConstellationId.ToString("00");

			Transform trnfConstel = trnfConstels.Find("ButtonConstel" + id);
			Button btnConstel = trnfConstel.GetComponent<Button>();

			// Clearing first keeps repeated calls from adding duplicate handlers; listeners run in
			// the order added, so the sound plays before the detail view opens.
			btnConstel.onClick.RemoveAllListeners();
			btnConstel.onClick.AddListener(PlayButtonSound);
			btnConstel.onClick.AddListener(DisplayConstellationInfo);

			// A constellation is unlocked when TotalLevel is at least RequiredHeroLevel, so level
			// 30 against a requirement of 30 counts as unlocked.
			if (Config.instance.SelectedPlayCharacter.TotalLevel >= Config.instance.ConstellationList[i].RequiredHeroLevel)
			{
				btnConstel.interactable = true;
				trnfConstel.GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_popupcharacter", "btn_constell_" + id);
				trnfConstel.Find("Text").GetComponent<Text>().text = Config.instance.ConstellationList[i].Name;
				Gradient grdConstelName = trnfConstel.Find("Text").GetComponent<Gradient>();
				grdConstelName.StartColor = new Color32(255, 252, 5, 255); // #FFFC05
				grdConstelName.EndColor = new Color32(255, 174, 0, 255); // #FFAE00
				trnfConstel.Find("Text2").gameObject.SetActive(false);
				trnfConstel.Find("TextStep").gameObject.SetActive(false);
			}
			else
			{
				// Locked buttons cannot be clicked and get the dim sprite and a plain white
				// gradient, but still show the name; Text2 and TextStep are hidden in both
				// branches.
				btnConstel.interactable = false;
                trnfConstel.GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_popupcharacter", "btn_constelldim_" + id);
				trnfConstel.Find("Text").GetComponent<Text>().text = Config.instance.ConstellationList[i].Name;
				Gradient grdConstelName = trnfConstel.Find("Text").GetComponent<Gradient>();
				grdConstelName.StartColor = new Color32(255, 255, 255, 255); // #FFFFFF
				grdConstelName.EndColor = new Color32(255, 255, 255, 255); // #FFFFFF
				trnfConstel.Find("Text2").gameObject.SetActive(false);
				trnfConstel.Find("TextStep").gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Only the star essence count is refreshed here.
	/// </summary>
	void DisplayStarEssence()
	{
		var rtrConstellation = m_trnfBg.Find("Display6/ImageCenterBackground");
		// "#,##0" groups thousands, so 1234567 shows as "1,234,567" and 0 shows as "0".
		rtrConstellation.Find("ImageInter/Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.StarEssense.ToString("#,##0");
	}

	/// <summary>
	/// Reads the clicked button from the EventSystem's current selection and takes the last two
	/// characters of its name as the id, e.g. "ButtonConstel05" gives "05" and then 5.
	/// </summary>
	void DisplayConstellationInfo()
	{
		var obj = EventSystem.current.currentSelectedGameObject;
		int nConstelId = int.Parse(obj.name.Substring(obj.name.Length - 2));
		// m_constellation is the shared selection every detail method reads.
		m_constellation = Config.instance.ConstellationList.Find(a => a.ConstellationId == nConstelId);

		// The level is checked again here, so the detail view never opens for a locked
		// constellation; a message with the required level is shown instead.
		if (Config.instance.SelectedPlayCharacter.TotalLevel < m_constellation.RequiredHeroLevel)
		{
			DisplayMessage(string.Format(Config.instance.Dic["A03_TXT_397"], m_constellation.RequiredHeroLevel));
			return;
		}

		UpdateConstellationInfo();
	}

	/// <summary>
	/// Refreshes the texts and markers of each toggle in the Steps object. Steps are looked up by
	/// number 1 to Count, so step numbers must run without gaps from 1.
	/// </summary>
	void UpdateConstellationToggles()
	{
		var trnfCenterBg = m_trnfBg.Find("Display6/ImageCenterBackground");
		var rtrConstel = trnfCenterBg.Find("Constel").GetComponent<RectTransform>();
		var rtrToggles = rtrConstel.Find("Steps").GetComponent<RectTransform>();
		for (int i = 0; i < m_constellation.ConstellationStepList.Count; ++i)
		{
			var step = m_constellation.ConstellationStepList.Find(a => a.Step == i + 1);

			var trnfStep = rtrToggles.Find("Step" + step.Step);
			var trnfTitleText = trnfStep.Find("Title/Text");
			var trnfStateText = trnfStep.Find("State/Text");

			trnfTitleText.GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_BTN_105"], (i + 1));

			bool isActivated = step.IsActivated;
			bool canActivate = step.CanActivate;
			// The Title image shows only for a step that is neither activated nor activatable, the
			// State image only for one that can be activated but is not yet.
			trnfStep.Find("Title/Image").gameObject.SetActive(!isActivated && !canActivate);
			trnfStep.Find("State/Image").gameObject.SetActive(!isActivated && canActivate);
            // The notice mark is reset off for every step and turned back on only in the
            // activatable branch below.
            trnfStep.Find("ContentsNoticeMark").gameObject.SetActive(false);

			// For an activated step the cycle text shows MaxCycle, and the state text depends on
			// the highest entry reached in that cycle.
			if (isActivated)
			{
				var trnfCycle = trnfStep.Find("TextCycle");
				trnfCycle.GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_425"], step.MaxCycle);
				var cyc = step.ConstellationCycleList.Find(a => a.Cycle == step.MaxCycle);
				// With MaxEntryId 0, no entry is looked up and the A03_TXT_430 text is shown.
				if (step.MaxEntryId == 0)
				{
					trnfStateText.GetComponent<Text>().text = Config.instance.Dic["A03_TXT_430"];
				}
				else
				{
					var entry = cyc.ConstellationStepEntryList.Find(a => a.EntryId == step.MaxEntryId);
					if (entry.Activated)
					{
						// Only an activated top entry with EntryId 12 switches the state text to
						// A03_TXT_432, and in cycle 3 the cycle text also changes to A03_TXT_427;
						// every other case falls back to A03_TXT_430.
						if (entry.EntryId == 12)
						{
							if (entry.Cycle == 3)
							{
								trnfCycle.GetComponent<Text>().text = Config.instance.Dic["A03_TXT_427"];
								trnfStateText.GetComponent<Text>().text = Config.instance.Dic["A03_TXT_432"];
							}
							else
							{
								trnfStateText.GetComponent<Text>().text = Config.instance.Dic["A03_TXT_432"];
							}
						}
						else
						{
							trnfStateText.GetComponent<Text>().text = Config.instance.Dic["A03_TXT_430"];
						}
					}
					else
					{
						trnfStateText.GetComponent<Text>().text = Config.instance.Dic["A03_TXT_430"];
					}
				}
			}
			else if (canActivate)
			{
				// An activatable step shows its RequiredUnOwnDia cost in the state text and lights
				// its notice mark.
				var trnfCycle = trnfStep.Find("TextCycle");
				trnfCycle.GetComponent<Text>().text = Config.instance.Dic["A03_TXT_428"];
				trnfStateText.GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_429"], step.RequiredUnOwnDia);
				trnfStep.Find("ContentsNoticeMark").gameObject.SetActive(true);
			}
			else
			{
				var trnfCycle = trnfStep.Find("TextCycle");
				// The format gets the zero-based loop index and a constant 1, so the third step
				// passes 2 and 1.
				trnfCycle.GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_426"], i, 1);
				trnfStateText.GetComponent<Text>().text = Config.instance.Dic["A03_TXT_431"];
			}

		}
	}

	/// <summary>
	/// Draws the stars of the selected step for its MaxCycle, using the cycle's entry list.
	/// </summary>
	void UpdateConstellationStar()
	{
		var step = m_constellation.ConstellationStepList.Find(a => a.Step == m_nConstellationStep);
		var cycle = step.ConstellationCycleList.Find(a => a.Cycle == step.MaxCycle);
		var trnfCenterBg = m_trnfBg.Find("Display6/ImageCenterBackground/Constel"); 

		List<Sprite> listCyclesSprite = new List<Sprite>();
		// Sprites for cycles 1 to 3 are loaded as "ico_interene_01" to "_03" and indexed by Cycle
		// - 1, so entry cycles must lie in 1..3.
		for (int i = 0; i < 3; ++i)
		{
			listCyclesSprite.Add(Config.instance.LoadBundleAsset<Sprite>("gui_popupcharacter", "ico_interene_" + (i + 1).ToString("D2")));
		}

		for (int i = 0; i < cycle.ConstellationStepEntryList.Count; ++i)
		{
			var entry = cycle.ConstellationStepEntryList[i];
			// Stars are named by EntryId - 1, so entry 1 draws on Star0.
			var trnfStar = trnfCenterBg.Find("Constel/Star" + (entry.EntryId - 1));
			// The position in the list, not EntryId, is compared with MaxEntryId: with MaxEntryId
			// 4, list positions 0 to 3 get their own cycle's sprite.
			if (i < step.MaxEntryId)
			{
				trnfStar.GetComponent<Image>().sprite = listCyclesSprite[entry.Cycle - 1];
				trnfStar.gameObject.SetActive(true);
			}
			else if (entry.Cycle > 1)
			{
				// A later entry in cycle 2 or 3 shows the previous cycle's sprite (cycle 2 uses
				// "_01"); in cycle 1 it is hidden.
				trnfStar.GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_popupcharacter", "ico_interene_" + (entry.Cycle - 1).ToString("D2"));
				trnfStar.gameObject.SetActive(true);
			}
			else
			{
				trnfStar.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Switches to the detail view for m_constellation. Art and toggles are built only when absent;
	/// otherwise the existing ones are reused and only the labels, stars and toggles are refreshed.
	/// </summary>
	void UpdateConstellationInfo()
	{
		var rtrPanels = m_trnfBg.Find("Display6/ImageCenterBackground");
		var trnfConstel = rtrPanels.Find("Constel");
		rtrPanels.Find("ImageMain").gameObject.SetActive(false);
		trnfConstel.gameObject.SetActive(true); 

		// 별자리 이미지
		if (trnfConstel.Find("Constel") == null)
		{
			RectTransform rtrConstel = null;
			// The prefab is chosen by two-digit id and renamed "Constel", which is the name the
			// null check above and the star lookups search for.
			var objConstel = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_popupcharacter", "Constel" + m_constellation.ConstellationId.ToString("00")));
			rtrConstel = objConstel.transform.GetComponent<RectTransform>();
			rtrConstel.name = "Constel";
			// The scale, rotation and position are set after SetParent, so the art lands at fixed
			// local values under the detail node.
			rtrConstel.SetParent(trnfConstel);
			rtrConstel.localScale = new Vector3(1, 1, 1);
			rtrConstel.localEulerAngles = new Vector3(0, 0, 0);

			// Each constellation type has its own offset, and Fighter is also turned 323 degrees
			// about z; any other id gets (0, 50).
			switch (m_constellation.ConstellationId)
			{
				case (int)ProtoTypes.ConstellationType.Knight:
					rtrConstel.anchoredPosition3D = new Vector3(20, 50, 0);
					break;
				case (int)ProtoTypes.ConstellationType.Fighter:
					rtrConstel.anchoredPosition3D = new Vector3(29, 15);
					rtrConstel.localEulerAngles = new Vector3(0, 0, 323);
					break;
				case (int)ProtoTypes.ConstellationType.Hunter:
					rtrConstel.anchoredPosition3D = new Vector3(30, 50);
					break;
				case (int)ProtoTypes.ConstellationType.Cleric:
					rtrConstel.anchoredPosition3D = new Vector3(59, 15);
					break;
				case (int)ProtoTypes.ConstellationType.Wizard:
					rtrConstel.anchoredPosition3D = new Vector3(53, 20);
					break;
				case (int)ProtoTypes.ConstellationType.Warlock:
					rtrConstel.anchoredPosition3D = new Vector3(42, 39);
					break;
				default:
					rtrConstel.anchoredPosition3D = new Vector3(0, 50);
					break;
			}
		}
		trnfConstel.Find("ImageConstel").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_popupcharacter", "btn_constell_" + m_constellation.ConstellationId.ToString("00"));
		trnfConstel.Find("ImageConstel/TextNm").GetComponent<Text>().text = m_constellation.Name;

		// 레벨 단계
		if (trnfConstel.Find("Steps") == null)
		{
			// The first build creates the toggles and then turns Step1 on, which runs its
			// listener; for an activated step 1 that sets m_nConstellationStep and draws the
			// stars, terms and buffs.
			InitStepToggle(trnfConstel.Find("ImageConstel/Text Lvl").GetComponent<Text>());
			var trnfStep = trnfConstel.Find("Steps/Step1");
			trnfStep.GetComponent<Toggle>().isOn = true;
		}
		else
		{
			// Reused toggles keep the current m_nConstellationStep, so only its label and stars
			// are redrawn.
			trnfConstel.Find("ImageConstel/Text Lvl").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_296"], m_nConstellationStep);
			UpdateConstellationStar();
		}

		// Toggle texts are refreshed on both paths.
		UpdateConstellationToggles();
	}

	/// <summary>
	/// Shows the seven buff rows for step m_nConstellationStep of m_constellation; that step must
	/// exist in the list.
	/// </summary>
	public void UpdateBuffInfo()
	{
		var trnfCenterBg = m_trnfBg.Find("Display6/ImageCenterBackground/Constel");
		var step = m_constellation.ConstellationStepList.Find(a => a.Step == m_nConstellationStep);

		// The Image and Text2 children of every row are hidden only when the step stands at
		// MaxCycle 3 and MaxEntryId 12; otherwise they are shown.
		bool bIsMaxStep = true;

		if ((step.MaxCycle == 3 && step.MaxEntryId == 12))
		{
			bIsMaxStep = false;
		}
		
		for (int attrIdx = 0; attrIdx < 7; ++ attrIdx)
		{
			trnfCenterBg.Find("ImageAttrs/TextAttr" + attrIdx + "/Image").gameObject.SetActive(bIsMaxStep);
			trnfCenterBg.Find("ImageAttrs/TextAttr" + attrIdx + "/Text2").gameObject.SetActive(bIsMaxStep);
		}

		trnfCenterBg.Find("ImageAttrs/ImageTit/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_NAME_013"], m_constellation.Name);
		trnfCenterBg.Find("ImageAttrs/TextAttr0").GetComponent<Text>().text = Config.instance.GetAttrName((int)AttrIdx.HeroGaugeMax);
		// In each row, Text1 gets GetBuffAttrValue and Text2 gets GetIncreaseBuffAttrValue, both
		// formatted for the same attribute.
		trnfCenterBg.Find("ImageAttrs/TextAttr0/Text1").GetComponent<Text>().text = Config.instance.FormatAttributeValue((int)AttrIdx.HeroGaugeMax, step.GetBuffAttrValue((int)AttrIdx.HeroGaugeMax));
		trnfCenterBg.Find("ImageAttrs/TextAttr0/Text2").GetComponent<Text>().text = Config.instance.FormatAttributeValue((int)AttrIdx.HeroGaugeMax, step.GetIncreaseBuffAttrValue((int)AttrIdx.HeroGaugeMax));
		trnfCenterBg.Find("ImageAttrs/TextAttr1").GetComponent<Text>().text = Config.instance.GetAttrName((int)AttrIdx.AttackDmg);
		trnfCenterBg.Find("ImageAttrs/TextAttr1/Text1").GetComponent<Text>().text = Config.instance.FormatAttributeValue((int)AttrIdx.AttackDmg, step.GetBuffAttrValue((int)AttrIdx.AttackDmg));
		trnfCenterBg.Find("ImageAttrs/TextAttr1/Text2").GetComponent<Text>().text = Config.instance.FormatAttributeValue((int)AttrIdx.AttackDmg, step.GetIncreaseBuffAttrValue((int)AttrIdx.AttackDmg));
		trnfCenterBg.Find("ImageAttrs/TextAttr2").GetComponent<Text>().text = Config.instance.GetAttrName((int)AttrIdx.MagicDmg);
		trnfCenterBg.Find("ImageAttrs/TextAttr2/Text1").GetComponent<Text>().text = Config.instance.FormatAttributeValue((int)AttrIdx.MagicDmg, step.GetBuffAttrValue((int)AttrIdx.MagicDmg));
		trnfCenterBg.Find("ImageAttrs/TextAttr2/Text2").GetComponent<Text>().text = Config.instance.FormatAttributeValue((int)AttrIdx.MagicDmg, step.GetIncreaseBuffAttrValue((int)AttrIdx.MagicDmg));
		trnfCenterBg.Find("ImageAttrs/TextAttr3").GetComponent<Text>().text = Config.instance.GetAttrName((int)AttrIdx.CriticalDmg);
		trnfCenterBg.Find("ImageAttrs/TextAttr3/Text1").GetComponent<Text>().text = Config.instance.FormatAttributeValue((int)AttrIdx.CriticalDmg, step.GetBuffAttrValue((int)AttrIdx.CriticalDmg));
		trnfCenterBg.Find("ImageAttrs/TextAttr3/Text2").GetComponent<Text>().text = Config.instance.FormatAttributeValue((int)AttrIdx.CriticalDmg, step.GetIncreaseBuffAttrValue((int)AttrIdx.CriticalDmg));
		trnfCenterBg.Find("ImageAttrs/TextAttr4").GetComponent<Text>().text = Config.instance.GetAttrName((int)AttrIdx.HeroMaxHPInc);
		trnfCenterBg.Find("ImageAttrs/TextAttr4/Text1").GetComponent<Text>().text = Config.instance.FormatAttributeValue((int)AttrIdx.HeroMaxHPInc, step.GetBuffAttrValue((int)AttrIdx.HeroMaxHPInc));
		trnfCenterBg.Find("ImageAttrs/TextAttr4/Text2").GetComponent<Text>().text = Config.instance.FormatAttributeValue((int)AttrIdx.HeroMaxHPInc, step.GetIncreaseBuffAttrValue((int)AttrIdx.HeroMaxHPInc));
		trnfCenterBg.Find("ImageAttrs/TextAttr5").GetComponent<Text>().text = Config.instance.GetAttrName((int)AttrIdx.HeroHPRegen);
		trnfCenterBg.Find("ImageAttrs/TextAttr5/Text1").GetComponent<Text>().text = Config.instance.FormatAttributeValue((int)AttrIdx.HeroHPRegen, step.GetBuffAttrValue((int)AttrIdx.HeroHPRegen));
		trnfCenterBg.Find("ImageAttrs/TextAttr5/Text2").GetComponent<Text>().text = Config.instance.FormatAttributeValue((int)AttrIdx.HeroHPRegen, step.GetIncreaseBuffAttrValue((int)AttrIdx.HeroHPRegen));
		trnfCenterBg.Find("ImageAttrs/TextAttr6").GetComponent<Text>().text = Config.instance.GetAttrName((int)AttrIdx.PhyDef);
		trnfCenterBg.Find("ImageAttrs/TextAttr6/Text1").GetComponent<Text>().text = Config.instance.FormatAttributeValue((int)AttrIdx.PhyDef, step.GetBuffAttrValue((int)AttrIdx.PhyDef));
		trnfCenterBg.Find("ImageAttrs/TextAttr6/Text2").GetComponent<Text>().text = Config.instance.FormatAttributeValue((int)AttrIdx.PhyDef, step.GetIncreaseBuffAttrValue((int)AttrIdx.PhyDef));
	}

	/// <summary>
	/// Builds the Steps toggles from their prefab under the detail node and gives each one a
	/// selection handler; textStep is the level label that changes with the selection.
	/// </summary>
	public void InitStepToggle(Text textStep)
	{
		var trnfCenterBg = m_trnfBg.Find("Display6/ImageCenterBackground");
		var rtrConstel = trnfCenterBg.Find("Constel");

		rtrConstel.Find("ImageConstel/TextNm").GetComponent<Text>().text = m_constellation.Name;
		var rtrToggles = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_popupcharacter", "Steps")).GetComponent<RectTransform>();
		rtrToggles.name = "Steps";
		rtrToggles.SetParent(rtrConstel);
		// After parenting, the toggles are placed at (0, 110) with no rotation and unit scale.
		rtrToggles.anchoredPosition3D = new Vector3(0, 110, 0);
		rtrToggles.localEulerAngles = new Vector3(0, 0, 0);
		rtrToggles.localScale = new Vector3(1, 1, 1);

		for (int i = 0; i < m_constellation.ConstellationStepList.Count; ++i)
		{
			// Steps are looked up by number 1 to Count, as in UpdateConstellationToggles.
			var step = m_constellation.ConstellationStepList.Find(a => a.Step == i + 1);

			var trnfStep = rtrToggles.Find("Step" + step.Step);
			var trnfTitleText = trnfStep.Find("Title/Text");
			var trnfStateText = trnfStep.Find("State/Text");
			var trnfTextCycle = trnfStep.Find("TextCycle");

			var tggToggle = trnfStep.GetComponent<Toggle>();
			tggToggle.onValueChanged.RemoveAllListeners();
			// Each closure captures this iteration's step and text transforms, since they are
			// declared inside the loop body.
			tggToggle.onValueChanged.AddListener((value) => 
			{
				if (value)
				{
					// Turning on a step that is not activated never changes the selection: an
					// activatable step first asks for confirmation with its RequiredUnOwnDia cost,
					// calling OnAcquireConstellationStepHandler on accept, and then the current
					// step's toggle is set on again.
					if (!step.IsActivated)
					{
						if (step.CanActivate)
						{
							Confirm(string.Format(Config.instance.Dic["A03_TXT_434"], step.RequiredUnOwnDia), Config.instance.Dic["A03_BTN_011"], Config.instance.Dic["A03_BTN_012"], OnAcquireConstellationStepHandler, null);
						}

						rtrToggles.Find("Step" + m_nConstellationStep).GetComponent<Toggle>().isOn = true;
						return;
					}
					// A selected step's three texts use the darker color; the else branch restores
					// the lighter one.
					trnfTitleText.GetComponent<Text>().color = new Color32(109, 60, 30, 255);
					trnfTextCycle.GetComponent<Text>().color = new Color32(109, 60, 30, 255);
					trnfStateText.GetComponent<Text>().color = new Color32(109, 60, 30, 255);

					// The step number is stored before the redraws, because
					// UpdateConstellationStar and UpdateBuffInfo look up m_nConstellationStep.
					m_nConstellationStep = step.Step;
					textStep.text = string.Format(Config.instance.Dic["A03_TXT_296"], m_nConstellationStep);

					UpdateConstellationStar();
					UpdateActivationTerms();
					UpdateBuffInfo();
				}
				else
				{
					trnfTitleText.GetComponent<Text>().color = new Color32(219, 167, 113, 255);
					trnfTextCycle.GetComponent<Text>().color = new Color32(219, 167, 113, 255);
					trnfStateText.GetComponent<Text>().color = new Color32(219, 167, 113, 255);
				}
			});
		}
	}
}
