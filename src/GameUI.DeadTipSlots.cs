/*
 * Fills the high-level tip area of the death panel under m_trnfPanelDead at Image2/Tip/HighLv,
 * where a Left slot shows the current state and a Right slot shows the recommended one.
 * ToggleDeadTipHighLevelSlot decides whether each slot shows its Item subtree or its plain Icon.
 * SetDeadTipHighLevelIcon writes the Icon image from a sprite and strings it is given.
 * SetDeadTipHighLevelItem writes the Item images, loading them from asset bundles through
 * Config.instance according to the entry kind. Both setters write Text0 and Text1, and every
 * method finds the slots again by path on each call, so the hierarchy names must match exactly.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class GameUI : MonoBehaviour
{
	/// <summary>
	/// Item and Icon are always set to opposite states, so exactly one of them is active in each
	/// slot. True shows the Item subtree on both sides, and false shows the Icon on both.
	/// </summary>
	void ToggleDeadTipHighLevelSlot(bool bUseItem)
	{
		Transform trnfTipHighLv_Left = m_trnfPanelDead.Find("Image2/Tip/HighLv/Left");
		Transform trnfTipHighLv_Right = m_trnfPanelDead.Find("Image2/Tip/HighLv/Right");

		trnfTipHighLv_Left.Find("Item").gameObject.SetActive(bUseItem);
		trnfTipHighLv_Left.Find("Icon").gameObject.SetActive(!bUseItem);

		trnfTipHighLv_Right.Find("Item").gameObject.SetActive(bUseItem);
		trnfTipHighLv_Right.Find("Icon").gameObject.SetActive(!bUseItem);
	}

	/// <summary>
	/// Both slots get the same sprite; only the names and the two texts differ between the current
	/// (Left) and recommended (Right) sides.
	/// </summary>
	void SetDeadTipHighLevelIcon(Sprite sprite, DeadTipHighLevelEntry entry, string sCurrent, string sRecommand)
	{
		Transform trnfTipHighLv_Left = m_trnfPanelDead.Find("Image2/Tip/HighLv/Left");
		Transform trnfTipHighLv_Right = m_trnfPanelDead.Find("Image2/Tip/HighLv/Right");

		trnfTipHighLv_Left.Find("Icon").GetComponent<Image>().sprite = sprite;
		trnfTipHighLv_Right.Find("Icon").GetComponent<Image>().sprite = sprite;

		trnfTipHighLv_Left.Find("Text0").GetComponent<Text>().text = entry.CurrentName;
		trnfTipHighLv_Right.Find("Text0").GetComponent<Text>().text = entry.RecommendName;

		trnfTipHighLv_Left.Find("Text1").GetComponent<Text>().text = sCurrent;
		trnfTipHighLv_Right.Find("Text1").GetComponent<Text>().text = sRecommand;
	}

	/// <summary>
	/// nValue is read as a target tier, level or enchant count depending on the entry.
	/// recommandGear is dereferenced without a null check in the first switch's default branch, so
	/// callers that reach that branch must pass one.
	/// </summary>
	void SetDeadTipHighLevelItem(DeadTipHighLevelEntry entry, EquippedHeroGear equippedHeroGear, Gear recommandGear, int nValue = 0)
	{
		Transform trnfTipHighLv_Left = m_trnfPanelDead.Find("Image2/Tip/HighLv/Left");
		Transform trnfTipHighLv_Right = m_trnfPanelDead.Find("Image2/Tip/HighLv/Right");
		// For entry ids 10, 11 and 12, the first switch's default branch leaves Text1 untouched,
		// so no gear name is written there for them.
		bool isEngraving = entry.EntryId == 10 || entry.EntryId == 11 || entry.EntryId == 12;

		trnfTipHighLv_Left.Find("Text0").GetComponent<Text>().text = entry.CurrentName;
		trnfTipHighLv_Right.Find("Text0").GetComponent<Text>().text = entry.RecommendName;

		// The first pass sets the slot images, frames and Text1 for each entry kind.
		switch ((eDEAD_TIP_HIGH_LEVEL)entry.EntryId)
		{
			case eDEAD_TIP_HIGH_LEVEL.MountGrade:
				// The tier is zero-padded to two digits, so tier 7 loads "mount_07". With the
				// default nValue of 0, the right side asks for "mount_00".
				trnfTipHighLv_Left.Find("Item/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "mount_" + Config.instance.SelectedPlayCharacter.MountTier.Tier.ToString("D2"));
				trnfTipHighLv_Left.Find("Item/Frame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
				trnfTipHighLv_Left.Find("Text1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A02_TXT_159"], Config.instance.SelectedPlayCharacter.MountTier.Tier);

				trnfTipHighLv_Right.Find("Item/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "mount_" + nValue.ToString("D2"));
				trnfTipHighLv_Right.Find("Item/Frame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
				trnfTipHighLv_Right.Find("Text1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A02_TXT_159"], nValue);
				break;
			case eDEAD_TIP_HIGH_LEVEL.PetGrade:
				HeroPet petCur = null;
				// Any pet whose level is above -2 replaces the start value. The strict > keeps the
				// earliest pet on ties, so levels 3, 5, 5 pick index 1 with level 5. An empty list
				// leaves petCur null.
				int nMaxPetLevel = -2;
				for (int i = 0; i < Config.instance.SelectedPlayCharacter.EquippedPetList.Count; i++)
				{
					if (Config.instance.SelectedPlayCharacter.EquippedPetList[i].HeroPet.Level > nMaxPetLevel)
					{
						nMaxPetLevel = Config.instance.SelectedPlayCharacter.EquippedPetList[i].HeroPet.Level;
						petCur = Config.instance.SelectedPlayCharacter.EquippedPetList[i].HeroPet;
					}
				}

				// With no equipped pet, Left shows an empty placeholder with blank text. Right
				// shows a fixed pet image with the grade 04 frame and the target level nValue.
				if (petCur == null)
				{
					trnfTipHighLv_Left.Find("Item/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_pet", "img_noeqm_15");
					trnfTipHighLv_Left.Find("Item/Frame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
					trnfTipHighLv_Left.Find("Text1").GetComponent<Text>().text = string.Empty;

					trnfTipHighLv_Right.Find("Item/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_pet", "img_pet_3004");
					trnfTipHighLv_Right.Find("Item/Frame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_04");
					trnfTipHighLv_Right.Find("Text1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A02_TXT_161"], nValue);
				}
				else
				{
					trnfTipHighLv_Left.Find("Item/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_pet", "img_pet_" + petCur.PetId);
					// The frame index is PhaseId plus one, padded to two digits, so PhaseId 2
					// gives "grd_03". Right reuses the same pet image and frame and changes only
					// the level text, which uses nValue.
					trnfTipHighLv_Left.Find("Item/Frame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + (petCur.Pet.PhaseId + 1).ToString("D2"));
					trnfTipHighLv_Left.Find("Text1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A02_TXT_161"], nMaxPetLevel);

					trnfTipHighLv_Right.Find("Item/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_pet", "img_pet_" + petCur.PetId);
					trnfTipHighLv_Right.Find("Item/Frame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + (petCur.Pet.PhaseId + 1).ToString("D2"));
					trnfTipHighLv_Right.Find("Text1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A02_TXT_161"], nValue);
				}
				break;
			default:
				//장착한 장비가 없는 경우
				if (equippedHeroGear == null)
				{
					// Gear types under 200 share the generic empty image "img_noeqm_0". Higher
					// types get their own image, so type 205 loads "img_noeqm_205".
					if (recommandGear.GearType < 200)
						trnfTipHighLv_Left.Find("Item/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "img_noeqm_0");
					else
						trnfTipHighLv_Left.Find("Item/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "img_noeqm_" + recommandGear.GearType);

					trnfTipHighLv_Left.Find("Item/Frame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
					if (!isEngraving)
					{
						trnfTipHighLv_Left.Find("Text1").GetComponent<Text>().text = string.Empty;
					}
				}
				//장착한 장비가 있는 경우
				else
				{
					trnfTipHighLv_Left.Find("Item/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + equippedHeroGear.HeroGear.GearId);
					trnfTipHighLv_Left.Find("Item/Frame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + equippedHeroGear.HeroGear.Grade.ToString("D2"));
					if (!isEngraving)
					{
						trnfTipHighLv_Left.Find("Text1").GetComponent<Text>().text = equippedHeroGear.HeroGear.ItemName;
					}
				}
				trnfTipHighLv_Right.Find("Item/Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + recommandGear.GearId.ToString());
				// The recommended slot always uses the grade 04 frame; recommandGear's own grade
				// is not read.
				trnfTipHighLv_Right.Find("Item/Frame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_04");
				if (!isEngraving)
				{
					trnfTipHighLv_Right.Find("Text1").GetComponent<Text>().text = recommandGear.Name;
				}

				break;
		}

		// The second pass runs after the first, so for the three enchant entries its Text1
		// overwrites whatever the first pass left there.
		switch ((eDEAD_TIP_HIGH_LEVEL)entry.EntryId)
		{
			case eDEAD_TIP_HIGH_LEVEL.SecretaryUp:
			case eDEAD_TIP_HIGH_LEVEL.TrollUp:
			case eDEAD_TIP_HIGH_LEVEL.FiiUp:
				// Left shows the equipped gear's enchant level both as the small item badge and
				// inside the A02_TXT_160 format string. With no gear equipped, both are blanked.
				if (equippedHeroGear == null)
				{
					trnfTipHighLv_Left.Find("Item/Text").GetComponent<Text>().text = string.Empty;
					trnfTipHighLv_Left.Find("Text1").GetComponent<Text>().text = string.Empty;
				}
				else
				{
					trnfTipHighLv_Left.Find("Item/Text").GetComponent<Text>().text = equippedHeroGear.HeroGear.EnchantLevel.ToString();
					trnfTipHighLv_Left.Find("Text1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A02_TXT_160"], equippedHeroGear.HeroGear.EnchantLevel);
				}

				trnfTipHighLv_Right.Find("Item/Text").GetComponent<Text>().text = nValue.ToString();
				trnfTipHighLv_Right.Find("Text1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A02_TXT_160"], nValue);
				break;
			default:
				// Every other entry clears both badges, so numbers from an earlier call on the
				// same slots do not linger.
				trnfTipHighLv_Left.Find("Item/Text").GetComponent<Text>().text = string.Empty;
				trnfTipHighLv_Right.Find("Item/Text").GetComponent<Text>().text = string.Empty;
				break;
		}
	}
}
