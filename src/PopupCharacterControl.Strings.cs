/*
 * Fills one tab of the character popup with localized text taken from Config.instance.Dic, and
 * connects that tab's buttons, toggles and steppers to handler methods elsewhere in the partial
 * class. InitStringDisplay receives a display index, and each case finds controls under m_trnfBg
 * by fixed hierarchy paths. Every Find result is used at once, so the prefab must contain each
 * path exactly as written. Cases 0, 3 and 4 only add listeners, while the other cases clear some
 * controls first. Repeating a case therefore registers the added-only handlers a second time. Case
 * 0 also fills m_stepperCtrls, and case 2 stores a bundle prefab in m_trnfTogglepref.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public partial class PopupCharacterControl : MonoBehaviour
{
	/// <summary>
	/// nDv selects which Display{n} child of m_trnfBg is set up; cases exist for 0 through 7, and
	/// any other value matches no case and changes nothing.
	/// </summary>
	private void InitStringDisplay(int nDv)
	{
		switch (nDv)
		{
		case 0:
		{
			// Display0 paths are resolved from m_trnfBg on every line. Moving or renaming a child
			// in the prefab breaks the matching line here.
			m_trnfBg.Find("Display0/ImageCenterBackground/ImageLvl/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_342"];
			m_trnfBg.Find("Display0/ImageCenterBackground/ImagePK/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_343"];
			m_trnfBg.Find("Display0/ImageCenterBackground/ImageJob/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_003"];
			m_trnfBg.Find("Display0/ImageCenterBackground/ImageGuild/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_004"];
			m_trnfBg.Find("Display0/Toggles/Toggle0/Label").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_005"];
			m_trnfBg.Find("Display0/Toggles/Toggle1/Label").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_006"];
			m_trnfBg.Find("Display0/Toggles/Toggle2/Label").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_069"];
			// The attribute panel only receives label text and no handlers. Caching its
			// ImageBackground transform keeps the eleven lookups below relative to it.
			Transform trnfAttr = m_trnfBg.Find("Display0/DisplayAttr/ImageBackground");
			trnfAttr.Find("TextMaxHP").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_005"];
			trnfAttr.Find("TextMaxFP").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_282"];
			trnfAttr.Find("TextPhyAtk").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_007"];
			trnfAttr.Find("TextMgcAtk").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_008"];
			trnfAttr.Find("TextPhyDef").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_009"];
			trnfAttr.Find("TextMgcDef").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_010"];
			trnfAttr.Find("TextHit").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_011"];
			trnfAttr.Find("TextEvasion").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_012"];
			trnfAttr.Find("TextCritical").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_013"];
			trnfAttr.Find("TextBlock").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_014"];
			trnfAttr.Find("TextAtkSpd").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_015"];
			Transform trnfStat = m_trnfBg.Find("Display0/DisplayStat/ImageBackground");
			trnfStat.Find("ImageRemainStat/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_016"];
			// The delegate ignores the bool it receives and looks the toggle up again when it
			// fires. It passes the Toggle itself, so OnValueChangedAutoDist reads the current
			// state from the component. trnfStat is captured by the closure, so the lookup stays
			// relative to the stat panel.
			trnfStat.Find("ImageRemainStat/Toggle").GetComponent<Toggle>().onValueChanged.AddListener(delegate(bool value)
			{
				OnValueChangedAutoDist(trnfStat.Find("ImageRemainStat/Toggle").GetComponent<Toggle>());
			});
			// AddSoundEvent is attached separately from the value listener. The sound hookup does
			// not depend on which handler the toggle drives.
			AddSoundEvent(trnfStat.Find("ImageRemainStat/Toggle"));
			trnfStat.Find("ImageStrength/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_017"];
			trnfStat.Find("ImageAgility/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_018"];
			trnfStat.Find("ImageStemina/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_019"];
			trnfStat.Find("ImageIntelligence/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_020"];
			m_trnfBg.Find("Display0/DisplayStat/ButtonInitStat/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_008"];
			m_trnfBg.Find("Display0/DisplayStat/ButtonRcmdStat/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_009"];
			m_trnfBg.Find("Display0/DisplayStat/ButtonConfirm/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_011"];
			m_trnfBg.Find("Display0/DisplayStat/ButtonCancel/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_012"];
			// The four stat buttons share the DisplayStat parent. Their labels are set just above,
			// and their sound events are attached right after, using the same paths.
			m_trnfBg.Find("Display0/DisplayStat/ButtonInitStat").GetComponent<Button>().onClick.AddListener(OpenInitiateStat);
			m_trnfBg.Find("Display0/DisplayStat/ButtonRcmdStat").GetComponent<Button>().onClick.AddListener(OpenRecommendStat);
			m_trnfBg.Find("Display0/DisplayStat/ButtonConfirm").GetComponent<Button>().onClick.AddListener(OnDistributeStat);
			m_trnfBg.Find("Display0/DisplayStat/ButtonCancel").GetComponent<Button>().onClick.AddListener(OnCancelStat);
			AddSoundEvent(m_trnfBg.Find("Display0/DisplayStat/ButtonInitStat"));
			AddSoundEvent(m_trnfBg.Find("Display0/DisplayStat/ButtonRcmdStat"));
			AddSoundEvent(m_trnfBg.Find("Display0/DisplayStat/ButtonConfirm"));
			AddSoundEvent(m_trnfBg.Find("Display0/DisplayStat/ButtonCancel"));
			// Slots 0 to 3 follow the order strength, agility, "Stemina", intelligence. Any code
			// that indexes m_stepperCtrls by position relies on this order, and the array must
			// already have at least four elements.
			m_stepperCtrls[0] = trnfStat.Find("ImageStrength/Stepper").GetComponent<StepperControl>();
			m_stepperCtrls[1] = trnfStat.Find("ImageAgility/Stepper").GetComponent<StepperControl>();
			m_stepperCtrls[2] = trnfStat.Find("ImageStemina/Stepper").GetComponent<StepperControl>();
			m_stepperCtrls[3] = trnfStat.Find("ImageIntelligence/Stepper").GetComponent<StepperControl>();
			// The bound of 4 matches the four assignments above. Each stepper raises the same four
			// handlers, so the handlers receive no slot index from this wiring.
			for (int i = 0; i < 4; i++)
			{
				m_stepperCtrls[i].AddValue += OnAddValue;
				m_stepperCtrls[i].SubtractValue += OnSubstractValue;
				m_stepperCtrls[i].SetValue += OnSetValue;
				// GetRemainStatEvent lets a stepper ask this popup for the remaining stat points
				// through GetRemainStat, instead of holding that count itself.
				m_stepperCtrls[i].GetRemainStatEvent += GetRemainStat;
			}
			Transform trnfOrb = m_trnfBg.Find("Display0/DisplayOrb/ImageBackground");
			trnfOrb.Find("ImageStrength/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_260"];
			trnfOrb.Find("ImageAgility/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_261"];
			trnfOrb.Find("ImageStemina/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_262"];
			trnfOrb.Find("ImageIntelligence/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_263"];
			// The tip texts and the acquire button are siblings of ImageBackground under
			// DisplayOrb, so they are reached through trnfOrb.parent rather than trnfOrb.
			trnfOrb.parent.Find("TextTipTit").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_264"];
			trnfOrb.parent.Find("TextTip").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_265"];
			trnfOrb.parent.Find("ButtonAcq/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_070"];
			trnfOrb.parent.Find("ButtonAcq").GetComponent<Button>().onClick.AddListener(OnAcquireOrb);
			// The three tab toggles all route to OnValueChangedStatToggle with their own Toggle as
			// the argument, so one handler can tell which tab changed. The parameterless anonymous
			// method is accepted for UnityAction<bool> because C# lets it omit the parameter list.
			m_trnfBg.Find("Display0/Toggles/Toggle0").GetComponent<Toggle>().onValueChanged.AddListener(delegate
			{
				OnValueChangedStatToggle(m_trnfBg.Find("Display0/Toggles/Toggle0").GetComponent<Toggle>());
			});
			m_trnfBg.Find("Display0/Toggles/Toggle1").GetComponent<Toggle>().onValueChanged.AddListener(delegate
			{
				OnValueChangedStatToggle(m_trnfBg.Find("Display0/Toggles/Toggle1").GetComponent<Toggle>());
			});
			m_trnfBg.Find("Display0/Toggles/Toggle2").GetComponent<Toggle>().onValueChanged.AddListener(delegate
			{
				OnValueChangedStatToggle(m_trnfBg.Find("Display0/Toggles/Toggle2").GetComponent<Toggle>());
			});
			AddSoundEvent(m_trnfBg.Find("Display0/Toggles/Toggle0"));
			AddSoundEvent(m_trnfBg.Find("Display0/Toggles/Toggle1"));
			AddSoundEvent(m_trnfBg.Find("Display0/Toggles/Toggle2"));
			break;
		}
		case 1:
		{
			// Display1 covers the inventory and its disassemble mode. The inventory's Disassemble
			// button opens the mode with OpenDisassemble, and the Cancel button below closes it
			// with CloseDisassemble.
			m_trnfBg.Find("Display1/Inventory/ButtonDisassemble/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_026"];
			m_trnfBg.Find("Display1/Inventory/ButtonArrange/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_027"];
			m_trnfBg.Find("Display1/Inventory/ButtonDisassemble").GetComponent<Button>().onClick.AddListener(OpenDisassemble);
			m_trnfBg.Find("Display1/Inventory/ButtonArrange").GetComponent<Button>().onClick.AddListener(OnArrangeInventory);
			AddSoundEvent(m_trnfBg.Find("Display1/Inventory/ButtonDisassemble"));
			AddSoundEvent(m_trnfBg.Find("Display1/Inventory/ButtonArrange"));
			// This Disassemble panel under ImageCenterBackground is a different object from
			// Display1/Disassemble further down. It holds the grade toggles and the confirm button
			// that runs OnDisassembleGear.
			Transform trnfDis = m_trnfBg.Find("Display1/ImageCenterBackground/Disassemble");
			trnfDis.Find("ButtonDisassemble/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_031"];
			trnfDis.Find("ButtonDisassemble").GetComponent<Button>().onClick.AddListener(OnDisassembleGear);
			AddSoundEvent(trnfDis.Find("ButtonDisassemble"));
			trnfDis.Find("Image/Toggle0/Label").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_034"];
			trnfDis.Find("Image/Toggle1/Label").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_035"];
			trnfDis.Find("Image/Toggle2/Label").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_036"];
			trnfDis.Find("Image/Toggle3/Label").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_037"];
			trnfDis.Find("Image/Toggle4/Label").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_038"];
			// The five grade toggles share OnValueChangedCheckGrade. Each one passes its own
			// Toggle, found again by path when the event fires.
			trnfDis.Find("Image/Toggle0").GetComponent<Toggle>().onValueChanged.AddListener(delegate
			{
				OnValueChangedCheckGrade(trnfDis.Find("Image/Toggle0").GetComponent<Toggle>());
			});
			trnfDis.Find("Image/Toggle1").GetComponent<Toggle>().onValueChanged.AddListener(delegate
			{
				OnValueChangedCheckGrade(trnfDis.Find("Image/Toggle1").GetComponent<Toggle>());
			});
			trnfDis.Find("Image/Toggle2").GetComponent<Toggle>().onValueChanged.AddListener(delegate
			{
				OnValueChangedCheckGrade(trnfDis.Find("Image/Toggle2").GetComponent<Toggle>());
			});
			trnfDis.Find("Image/Toggle3").GetComponent<Toggle>().onValueChanged.AddListener(delegate
			{
				OnValueChangedCheckGrade(trnfDis.Find("Image/Toggle3").GetComponent<Toggle>());
			});
			trnfDis.Find("Image/Toggle4").GetComponent<Toggle>().onValueChanged.AddListener(delegate
			{
				OnValueChangedCheckGrade(trnfDis.Find("Image/Toggle4").GetComponent<Toggle>());
			});
			AddSoundEvent(trnfDis.Find("Image/Toggle0"));
			AddSoundEvent(trnfDis.Find("Image/Toggle1"));
			AddSoundEvent(trnfDis.Find("Image/Toggle2"));
			AddSoundEvent(trnfDis.Find("Image/Toggle3"));
			AddSoundEvent(trnfDis.Find("Image/Toggle4"));
			// The Arrange button in disassemble mode reuses the A03_BTN_027 label and the
			// OnArrangeInventory handler of the inventory's Arrange button, so both sort through
			// the same method.
			m_trnfBg.Find("Display1/Disassemble/ButtonCancel/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_029"];
			m_trnfBg.Find("Display1/Disassemble/ButtonArrange/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_027"];
			m_trnfBg.Find("Display1/Disassemble/ButtonCancel").GetComponent<Button>().onClick.AddListener(CloseDisassemble);
			m_trnfBg.Find("Display1/Disassemble/ButtonArrange").GetComponent<Button>().onClick.AddListener(OnArrangeInventory);
			m_trnfBg.Find("Display1/Disassemble/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_040"];
			AddSoundEvent(m_trnfBg.Find("Display1/Disassemble/ButtonCancel"));
			AddSoundEvent(m_trnfBg.Find("Display1/Disassemble/ButtonArrange"));
			Transform trnfBottom = m_trnfBg.Find("Display1/ImageCenterBackground/Inventory/BottomButtons");
			// RemoveAllListeners clears only listeners added from script, not persistent ones set
			// in the Inspector. Each of the four buttons is then bound to OnClickBuffInfo with a
			// fixed index: Enchant 0, Rare 1, Achieve 2, Honor 3.
			Button btnBuffInfo = trnfBottom.Find("ButtonEnchant").GetComponent<Button>();
			btnBuffInfo.onClick.RemoveAllListeners();
			// The index is a literal inside each delegate, not a captured loop variable, so every
			// button keeps its own value.
			btnBuffInfo.onClick.AddListener(delegate
			{
				OnClickBuffInfo(0);
			});
			btnBuffInfo = trnfBottom.Find("ButtonRare").GetComponent<Button>();
			btnBuffInfo.onClick.RemoveAllListeners();
			btnBuffInfo.onClick.AddListener(delegate
			{
				OnClickBuffInfo(1);
			});
			btnBuffInfo = trnfBottom.Find("ButtonAchieve").GetComponent<Button>();
			btnBuffInfo.onClick.RemoveAllListeners();
			btnBuffInfo.onClick.AddListener(delegate
			{
				OnClickBuffInfo(2);
			});
			btnBuffInfo = trnfBottom.Find("ButtonHonor").GetComponent<Button>();
			btnBuffInfo.onClick.RemoveAllListeners();
			btnBuffInfo.onClick.AddListener(delegate
			{
				OnClickBuffInfo(3);
			});
			break;
		}
		case 2:
		{
			// The ToggleCostume prefab is loaded from the "gui_popupcharacter" bundle, and only
			// its transform is kept in m_trnfTogglepref for use elsewhere in the class.
			m_trnfTogglepref = Config.instance.LoadBundleAsset<GameObject>("gui_popupcharacter", "ToggleCostume").transform;
			Transform trnfCostume = m_trnfBg.Find("Display2/ImageBackground");
			Transform trnfOption = trnfCostume.Find("ImageCostumeOption");
			trnfOption.Find("ImageTit/Text").GetComponent<Text>().text = Config.instance.Dic["A37_TXT_001"];
			Transform trnfEnchant = trnfCostume.Find("ImageCostumeEnchant");
			trnfEnchant.Find("ImageTit/Text").GetComponent<Text>().text = Config.instance.Dic["A37_TXT_002"];
			trnfEnchant.Find("ButtonEnchant/Text").GetComponent<Text>().text = Config.instance.Dic["A37_BTN_003"];
			// btnCostume is reused for each costume button in turn. Every button is cleared before
			// its single handler is added, so repeating this case leaves one listener each.
			Button btnCostume = trnfEnchant.Find("ButtonEnchant").GetComponent<Button>();
			btnCostume.onClick.RemoveAllListeners();
			btnCostume.onClick.AddListener(OnEnchantCostume);
			btnCostume = trnfCostume.Find("Buttons/ButtonRemove").GetComponent<Button>();
			btnCostume.onClick.RemoveAllListeners();
			btnCostume.onClick.AddListener(OnTakeOffCostume);
			btnCostume.transform.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A37_BTN_002"];
			btnCostume = trnfCostume.Find("Buttons/ButtonHide").GetComponent<Button>();
			btnCostume.onClick.RemoveAllListeners();
			btnCostume.onClick.AddListener(OnHideCostume);
			btnCostume.transform.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A37_BTN_004"];
			btnCostume = trnfCostume.Find("Buttons/ButtonShow").GetComponent<Button>();
			btnCostume.onClick.RemoveAllListeners();
			btnCostume.onClick.AddListener(OnShowCostume);
			btnCostume.transform.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A37_BTN_005"];
			// The label of the generic "Button" child is set to empty text rather than to a
			// dictionary entry.
			trnfCostume.Find("Button/Text").GetComponent<Text>().text = string.Empty;
			btnCostume = trnfCostume.Find("ButtonHelp").GetComponent<Button>();
			btnCostume.onClick.RemoveAllListeners();
			btnCostume.onClick.AddListener(OpenCostumeHelpPopup);
			break;
		}
		case 3:
		{
			// Display3 is the skill tab. The two labels at the top of the scroll content, the
			// requirement labels and the level-up button are set here before the skill toggles are
			// wired.
			Transform trnfContent = m_trnfBg.Find("Display3/ImageInfo1/Scroll View/Viewport/Content");
			trnfContent.Find("Image1/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_198"];
			trnfContent.Find("Image2/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_199"];
			Transform trnfInfo = m_trnfBg.Find("Display3/ImageInfo2");
			trnfInfo.Find("TextReqLvl").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_200"];
			trnfInfo.Find("ImageMastery/TextMastery").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_202"];
			trnfInfo.Find("TextReqRes").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_204"];
			m_trnfBg.Find("Display3/ImageCenterBackground/Image/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_357"];
			m_trnfBg.Find("Display3/ButtonSkillLevelUp/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_057"];
			m_trnfBg.Find("Display3/ButtonSkillLevelUp").GetComponent<Button>().onClick.AddListener(OnLevelUpSkill);
			Transform trnfSkills = m_trnfBg.Find("Display3/ImageCenterBackground/Skills");
			// The five skill toggles feed OnValueChangedSelectSkill with their own Toggle, so the
			// handler decides which skill is selected from the component it receives.
			trnfSkills.Find("ToggleSkillItem0").GetComponent<Toggle>().onValueChanged.AddListener(delegate
			{
				OnValueChangedSelectSkill(trnfSkills.Find("ToggleSkillItem0").GetComponent<Toggle>());
			});
			trnfSkills.Find("ToggleSkillItem1").GetComponent<Toggle>().onValueChanged.AddListener(delegate
			{
				OnValueChangedSelectSkill(trnfSkills.Find("ToggleSkillItem1").GetComponent<Toggle>());
			});
			trnfSkills.Find("ToggleSkillItem2").GetComponent<Toggle>().onValueChanged.AddListener(delegate
			{
				OnValueChangedSelectSkill(trnfSkills.Find("ToggleSkillItem2").GetComponent<Toggle>());
			});
			trnfSkills.Find("ToggleSkillItem3").GetComponent<Toggle>().onValueChanged.AddListener(delegate
			{
				OnValueChangedSelectSkill(trnfSkills.Find("ToggleSkillItem3").GetComponent<Toggle>());
			});
			trnfSkills.Find("ToggleSkillItem4").GetComponent<Toggle>().onValueChanged.AddListener(delegate
			{
				OnValueChangedSelectSkill(trnfSkills.Find("ToggleSkillItem4").GetComponent<Toggle>());
			});
			AddSoundEvent(m_trnfBg.Find("Display3/ButtonSkillLevelUp"));
			AddSoundEvent(trnfSkills.Find("ToggleSkillItem0"));
			AddSoundEvent(trnfSkills.Find("ToggleSkillItem1"));
			AddSoundEvent(trnfSkills.Find("ToggleSkillItem2"));
			AddSoundEvent(trnfSkills.Find("ToggleSkillItem3"));
			AddSoundEvent(trnfSkills.Find("ToggleSkillItem4"));
			break;
		}
		case 4:
		{
			// Display4 is set up from one root, with a single acquire button and fixed label text
			// for the level, buff and condition areas.
			Transform trnfTradition = m_trnfBg.Find("Display4");
			trnfTradition.Find("ButtonTradition/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_062"];
			trnfTradition.Find("ButtonTradition").GetComponent<Button>().onClick.AddListener(OnAcquireTradition);
			AddSoundEvent(trnfTradition.Find("ButtonTradition"));
			trnfTradition.Find("ImageCenterBackground/ImageLevel/ImageLevelLimit/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_216"];
			trnfTradition.Find("ImageBuff/Image/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_218"];
			trnfTradition.Find("ImageCondition/Image/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_226"];
			trnfTradition.Find("ImageCondition/TextReqLvl").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_227"];
			trnfTradition.Find("ImageCondition/TextReqRes").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_228"];
			break;
		}
		case 5:
		{
			Transform trnfCenter = m_trnfBg.Find("Display5/ImageCenterBackground");
			Transform trnfFlyAttrs = trnfCenter.Find("FlyAttrs");
			// TextItem0 to TextItem9 receive attribute names. Rows 0 to 5 map to attribute ids i+7
			// (7 to 12), row 6 maps to 5, row 7 to 23 and row 8 to 16. Row 9 uses dictionary text
			// instead. For example, TextItem3 gets GetAttrName(10).
			for (int i = 0; i < 10; i++)
			{
				Transform trnfItem = trnfFlyAttrs.Find("TextItem" + i);
				// attrName starts empty, but every i from 0 to 9 has a case, so each of the ten
				// rows gets text.
				string attrName = string.Empty;
				switch (i)
				{
				case 0:
					attrName = Config.instance.GetAttrName(7);
					break;
				case 1:
					attrName = Config.instance.GetAttrName(8);
					break;
				case 2:
					attrName = Config.instance.GetAttrName(9);
					break;
				case 3:
					attrName = Config.instance.GetAttrName(10);
					break;
				case 4:
					attrName = Config.instance.GetAttrName(11);
					break;
				case 5:
					attrName = Config.instance.GetAttrName(12);
					break;
				case 6:
					attrName = Config.instance.GetAttrName(5);
					break;
				case 7:
					attrName = Config.instance.GetAttrName(23);
					break;
				case 8:
					attrName = Config.instance.GetAttrName(16);
					break;
				case 9:
					attrName = Config.instance.Dic["A30_TXT_001"];
					break;
				}
				// The Text component sits on the TextItem transform itself, not on a child, so no
				// further Find is needed.
				trnfItem.GetComponent<Text>().text = attrName;
			}
			Transform trnfEnchant = m_trnfBg.Find("Display5/ImageEnchant");
			trnfEnchant.Find("Image/ImageTit/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_283"];
			trnfEnchant.Find("Image/ImageSeed/TextNm").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_285"];
			trnfEnchant.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_286"];
			trnfEnchant.Find("ButtonEnchant/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_037"];
			// btnEnch and btnAuto are captured by the toggle's closure. OnClickAutoButton
			// therefore receives the new isOn value together with both controls.
			Button btnEnch = trnfEnchant.Find("ButtonEnchant").GetComponent<Button>();
			btnEnch.onClick.RemoveAllListeners();
			btnEnch.onClick.AddListener(OnEnchantMountHandler);
			Toggle btnAuto = trnfEnchant.Find("ButtonAutoEnchant").GetComponent<Toggle>();
			// Clearing the toggle's listeners first means repeating this case still leaves one
			// auto-enchant listener.
			btnAuto.onValueChanged.RemoveAllListeners();
			btnAuto.onValueChanged.AddListener(delegate(bool isOn)
			{
				OnClickAutoButton(isOn, btnEnch, btnAuto);
			});
			break;
		}
		case 6:
		{
			Transform trnfConstel = m_trnfBg.Find("Display6/ImageCenterBackground");
			trnfConstel.Find("ImageMain/ImageAttrs/Image/Text").GetComponent<Text>().text = Config.instance.Dic["A03_NAME_012"];
			trnfConstel.Find("Constel/ImageAttrs/Button/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_073"];
			Button btnBuff = trnfConstel.Find("Constel/ImageAttrs/Button").GetComponent<Button>();
			btnBuff.onClick.RemoveAllListeners();
			// PlayButtonSound is added before OpenConstellationBuff. Runtime UnityEvent listeners
			// run in the order they were added, so the sound is triggered before the buff view
			// opens. Here sound comes from a listener rather than from AddSoundEvent.
			btnBuff.onClick.AddListener(PlayButtonSound);
			btnBuff.onClick.AddListener(OpenConstellationBuff);
			trnfConstel.Find("Constel/ImageCnd/ImageTit/Text").GetComponent<Text>().text = Config.instance.Dic["A03_NAME_014"];
			trnfConstel.Find("Constel/ImageCnd/TextAttr0").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_297"];
			trnfConstel.Find("Constel/ImageCnd/TextAttr1").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_298"];
			trnfConstel.Find("Constel/ImageCnd/TextAttr2").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_299"];
			trnfConstel.Find("Constel/ImageCnd/TextAttr3").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_300"];
			trnfConstel.Find("Constel/ImageCnd/Button/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_074"];
			// The acquire button is wired the same way: clear, then sound, then
			// OnAcquireConstellationHandler.
			Button btnAcquire = trnfConstel.Find("Constel/ImageCnd/Button").GetComponent<Button>();
			btnAcquire.onClick.RemoveAllListeners();
			btnAcquire.onClick.AddListener(PlayButtonSound);
			btnAcquire.onClick.AddListener(OnAcquireConstellationHandler);
			trnfConstel.Find("Constel/ImageStep/ImageTit/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_411"];
			trnfConstel.Find("Constel/ImageStep/TextAttr0").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_412"];
			trnfConstel.Find("Constel/ImageStep/TextAttr1").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_413"];
			trnfConstel.Find("Constel/ImageStep/Button/Text").GetComponent<Text>().text = Config.instance.Dic["A02_BTN_078"];
			trnfConstel.Find("Constel/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_438"];
			// ButtonBack returns to the constellation view by calling DisplayConstellation after
			// the button sound.
			Button btnBack = trnfConstel.Find("Constel/ButtonBack").GetComponent<Button>();
			btnBack.onClick.RemoveAllListeners();
			btnBack.onClick.AddListener(PlayButtonSound);
			btnBack.onClick.AddListener(DisplayConstellation);
			break;
		}
		case 7:
		{
			// Display7 lists ten resource items, named "ResourceItem:" plus a two-digit index
			// under the scroll content.
			Transform trnfContent = m_trnfBg.Find("Display7/ImageBackground/Scroll View/Viewport/Content");
			// btnGo is declared outside the loop and reassigned for each item from 1 onward.
			Button btnGo = null;
			for (int i = 0; i < 10; i++)
			{
				// i.ToString("00") pads the index, and the dictionary key is A03_TXT_ followed by
				// 369 + i. For example, i = 3 gives "ResourceItem:03/Text" and key "A03_TXT_372".
				// The keys cover 369 to 378.
				trnfContent.Find("ResourceItem:" + i.ToString("00") + "/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_" + (369 + i)];
				// Only i = 0 meets this condition. The first item gets its label but no Go button
				// setup, and items 1 to 9 continue below.
				if (i <= 0)
				{
					continue;
				}
				btnGo = trnfContent.Find("ResourceItem:" + i.ToString("00") + "/Button").GetComponent<Button>();
				btnGo.transform.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_101"];
				btnGo.onClick.RemoveAllListeners();
				// All nine Go buttons share OnGoResource with no argument, so this wiring gives
				// the handler no item index. Clearing first keeps one listener per button if the
				// case runs again.
				btnGo.onClick.AddListener(OnGoResource);
			}
			break;
		}
		}
	}
}
