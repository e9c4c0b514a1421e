/*
 * Builds and refreshes the bead screens of the pet popup: the inventory grid, equip sockets, buff
 * totals, fabricating slots and the level-up panel, all redrawn from Config.instance data and the
 * selected character. Inventory and socket refreshes rebind each button's click handler, and what
 * a click does depends on the level-up mode flag. Material picking keeps m_nMaterialList,
 * m_nTotalMaterialExp and each slot's dim overlay in step, and all three change together only
 * through InsertSwitchMaterial. UpdateBeadLevelUpDisplay needs m_selectedLevelUpBead set
 * beforehand. Bundle sprites are chosen by name, with grade and step numbers written as two
 * digits.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using ClientCommon;

public partial class PopupPetControl : MonoBehaviour {
	/// <summary>
	/// Hides the current left panel and shows the one stored under nType, so exactly one panel from
	/// m_trnfBeadDisplayDic stays visible. Only type 1 turns on level-up mode. Switching always
	/// drops picked materials and resets the grade toggles, so no material state carries over
	/// between panels.
	/// </summary>
	private void ActivateBeadLeftDisplay(int nType) {
		m_trnfBeadLeftDisplay.gameObject.SetActive(false);
		m_trnfBeadLeftDisplay = m_trnfBeadDisplayDic[nType];
		m_trnfBeadLeftDisplay.gameObject.SetActive(true);

		if(nType == 1) {
			m_bBeadLevelUpMode = true;
		}
		else {
			m_bBeadLevelUpMode = false;
		}
		
		ClearMaterial();
		ClearLevelUpToggle();
	}

	/// <summary>
	/// Flips the fabricate toggle's label between two localized texts and outline colours, and
	/// shows left panel 2 when on or panel 0 when off. Both paths go through
	/// ActivateBeadLeftDisplay, so level-up mode ends either way.
	/// </summary>
	private void SwitchFabricateButton(bool bIsOn) {
		if(bIsOn) {
			m_trnfBeadInventory.Find("ToggleFabricating/Text").GetComponent<Outline>().effectColor = new Color32(88,15,13,255);
			m_trnfBeadInventory.Find("ToggleFabricating/Text").GetComponent<Text>().text = ( Config.instance.Dic["A31_BTN_022"] );
			ActivateBeadLeftDisplay(2);
		}
		else {
			m_trnfBeadInventory.Find("ToggleFabricating/Text").GetComponent<Outline>().effectColor = new Color32(76,23,85,255);
			m_trnfBeadInventory.Find("ToggleFabricating/Text").GetComponent<Text>().text = ( Config.instance.Dic["A31_BTN_017"] );
			ActivateBeadLeftDisplay(0);
		}
	}

	/// <summary>
	/// Rows come from the level-1, rank-1 entries of BeadLevelList, one per attribute. Row i reuses
	/// child i of BuffList, so the list needs at least that many children.
	/// </summary>
	private void UpdateBeadBuffDisplay() {
		Transform trnfBuffList = m_trnfBeadEquip.Find("BeadBuff/ScrollView/BuffList");
		List<BeadLevel> beadLevelList = Config.instance.BeadLevelList.FindAll(delegate(BeadLevel bl) { return bl.Level == 1 && bl.BeadRankId == 1; } );

		for(int i = 0; i < beadLevelList.Count; i++) {
			BeadLevel beadLevel = beadLevelList[i];
			BeadSocket beadSocket = Config.instance.SelectedPlayCharacter.BeadSocketList.Find(delegate(BeadSocket bs) { return bs.HeroBead.BeadLevel.AttrId == beadLevel.AttrId; });

			// Each row first shows the attribute name with 0. If an equipped socket holds a bead
			// with the same AttrId, the row is overwritten with that bead's value in the
			// attribute's own format. When several sockets share an attribute, only the first one
			// found is shown.
			float dValue = 0.0f;

			trnfBuffList.GetChild(i).GetComponent<Text>().text = Config.instance.GetAttrName(beadLevel.AttrId);
			trnfBuffList.GetChild(i).GetChild(0).GetComponent<Text>().text = dValue.ToString("#,##0");
			
			if(beadSocket != null) {
				dValue = beadSocket.HeroBead.BeadLevel.Value;
				
				trnfBuffList.GetChild(i).GetComponent<Text>().text = Config.instance.GetAttrName(beadSocket.HeroBead.BeadLevel.AttrId);
				trnfBuffList.GetChild(i).GetChild(0).GetComponent<Text>().text = Config.instance.FormatAttributeValue(beadSocket.HeroBead.BeadLevel.AttrId, dValue);
			}

			trnfBuffList.GetChild(i).gameObject.SetActive(true);
		}

		// Resets the buff list's scrollbar to value 1 after the rows are filled.
		m_trnfBeadEquip.Find("BeadBuff/Scrollbar").GetComponent<Scrollbar>().value = 1.0f;
	}
	
	private void UpdateDia() {
		m_trnfBeadInventory.Find("ImageDiaBg/Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Dia.ToString("#,###,##0");
	}

	private void UpdateBeadPowder() {
		m_trnfBeadInventory.Find("ImageBeadPowderBg/Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.BeadPowder.ToString("#,###,##0");
	}
	
	/// <summary>
	/// Full refresh over every slot index below BeadInventorySlotCount. The overload below
	/// refreshes only the listed slot numbers.
	/// </summary>
	private void UpdateBeadInventory() {
		for(int i = 0; i < Config.instance.GameConfig.BeadInventorySlotCount; i++) {
			UpdateBeadInventorySlot(i);
		}
	}
	
	private void UpdateBeadInventory(List<int> slotNoList) {
		for(int i = 0; i < slotNoList.Count; i++) {
			UpdateBeadInventorySlot(slotNoList[i]);
		}
	}
	
	private void UpdateBeadInventorySlot(int nSlotNo) {
		BeadInventorySlot beadInventorySlot = null;
		HeroBead heroBead = null;

		// Slots are laid out 20 per page: the page is nSlotNo / 20 and the child index is nSlotNo
		// % 20. For example, slot 45 is child 5 of page 2.
		RectTransform trnfBeadSlot = m_trnfBeadInventoryContent.GetChild(nSlotNo / 20).GetChild(nSlotNo % 20).GetComponent<RectTransform>();

		// Old handlers are removed first so repeated refreshes never stack several click actions
		// on one button.
		trnfBeadSlot.GetComponent<Button>().onClick.RemoveAllListeners();
		beadInventorySlot = m_beadInventory.Find(delegate(BeadInventorySlot bi) { return bi.SlotNo == nSlotNo; });
	
		if(beadInventorySlot != null) {
			heroBead = beadInventorySlot.HeroBead;
			
			// The handler captures this slot's number and bead, but reads the mode flag when
			// clicked. In level-up mode a click adds the slot as material if it is not already
			// listed, otherwise removes it, and then redraws the gauge. Otherwise the slot is
			// remembered as the inventory selection and the info popup opens.
			trnfBeadSlot.GetComponent<Button>().onClick.AddListener(
			delegate() {
				if(m_bBeadLevelUpMode) {
					InsertSwitchMaterial(nSlotNo, !m_nMaterialList.Contains(nSlotNo));
					UpdateBeadLevelUpDisplay();
				}
				else {
					m_selectedInvenBead = beadInventorySlot;
					m_bIsInvenBead = true;
					OpenBeadInfoPopup(heroBead);
				}
			});
		}

		// An empty slot gets no handler and is drawn with an empty frame.
		AssembleBeadSlot(trnfBeadSlot, heroBead);
	}
	
	/// <summary>
	/// Socket ids are 1-based. UpdateBeadSocket maps them to the 0-based child names BeadSlot0,
	/// BeadSlot1 and so on.
	/// </summary>
	private void UpdateBeadSocketList() {
		for(int i = 0; i < Config.instance.GameConfig.BeadSocketCount; i++) {
			UpdateBeadSocket(i + 1);
		}
	}
	
	private void UpdateBeadSocket(int nSocketId) {
		BeadSocket socket = null;
		HeroBead heroBead = null;

		RectTransform trnfBeadSocket = m_trnfBeadEquip.Find("BeadSlots/BeadSlot" + (nSocketId - 1)).GetComponent<RectTransform>();

		trnfBeadSocket.GetComponent<Button>().onClick.RemoveAllListeners();
		socket = Config.instance.SelectedPlayCharacter.BeadSocketList.Find(delegate(BeadSocket bs) { return bs.SocketId == nSocketId; });
		
		if(socket != null) {
			heroBead = socket.HeroBead;
			
			// A filled socket opens the same info popup as an inventory bead. m_bIsInvenBead set
			// to false tells the popup's later actions to use m_selectedSocketBead.
			trnfBeadSocket.GetComponent<Button>().onClick.AddListener(
			delegate() {
				m_selectedSocketBead = socket;
				m_bIsInvenBead = false;
				OpenBeadInfoPopup(heroBead);
			});
			
			AssembleBeadSocket(trnfBeadSocket, nSocketId, heroBead);
		}
		else {
			AssembleBeadSocket(trnfBeadSocket, nSocketId);
			
			// Only locked sockets, with ids above the character's BeadSocketCount, get a click
			// action. Empty sockets that are already unlocked stay inert.
			if(Config.instance.SelectedPlayCharacter.BeadSocketCount < nSocketId) {
				trnfBeadSocket.GetComponent<Button>().onClick.AddListener(
				delegate() {
					// The socket count is read again at click time. Only the next socket in order
					// (count + 1) opens the extend popup. Any later one shows a toast formatted
					// with nSocketId - 1. For example, with 3 sockets open, socket 4 opens the
					// popup and socket 6 toasts with 5.
					if(Config.instance.SelectedPlayCharacter.BeadSocketCount + 1 == nSocketId)
					{
						OnCreateBeadExtendPopup(nSocketId);
						InsertSoundEvent(trnfBeadSocket, 1);
					}
					else
					{
						ToastingEvent.Invoke(string.Format(Config.instance.Dic["A31_TXT_074"], (nSocketId - 1)), 0, ToastPosition.Center);
					}
				});
			}
		}

	}
	
	/// <summary>
	/// Shows the character's current BeadMakeStepId as a two-digit sprite name and as text. The
	/// price is the single-make powder cost of the matching BeadMakeStep entry, so that step id
	/// must exist in BeadMakeStepList.
	/// </summary>
	private void UpdateBeadMakeStep() {
		m_trnfBeadFabricating.Find("ImageGradeBg/BeadGrade").GetComponent<Image>().sprite = 
			Config.instance.LoadBundleAsset<Sprite>("gui_pet", "ico_bisratiog_" + Config.instance.SelectedPlayCharacter.BeadMakeStepId.ToString("D2"));
		m_trnfBeadFabricating.Find("ImageGradeBg/BeadGrade").GetComponent<Image>().SetNativeSize();
			
		m_trnfBeadFabricating.Find("ImageGradeBg/TextGrade").GetComponent<Text>().text =
			string.Format(Config.instance.Dic["A31_TXT_059"], Config.instance.SelectedPlayCharacter.BeadMakeStepId);
		m_trnfBeadFabricating.Find("ImageGradeBg/ImagePriceBg/Text").GetComponent<Text>().text =
			Config.instance.BeadMakeStepList.Find(delegate(BeadMakeStep bm) { return bm.StepId == Config.instance.SelectedPlayCharacter.BeadMakeStepId; }).Make1xBeadPowder.ToString("#,##0");
	}
	
	/// <summary>
	/// Draws heroBead into fabricating slot nFabricatingSlotId, setting its bead image and grade
	/// frame. Other slots are left untouched.
	/// </summary>
	private void ActivateBeadFabricatingSlot(HeroBead heroBead, int nFabricatingSlotId = 0) {
		Transform trnfBeadSlots = m_trnfBeadFabricating.Find("BeadSlots");
		
		trnfBeadSlots.GetChild(nFabricatingSlotId).Find("ImageBead").GetComponent<Image>().sprite =
			Config.instance.LoadBundleAsset<Sprite>("gui_pet", "Beads_" + heroBead.BeadId.ToString());
		trnfBeadSlots.GetChild(nFabricatingSlotId).Find("ImageBead").gameObject.SetActive(true);
		
		trnfBeadSlots.GetChild(nFabricatingSlotId).Find("ImageFrame").GetComponent<Image>().sprite =
			Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + heroBead.BeadLevel.Grade.ToString("D2"));
	}
	
	/// <summary>
	/// Coroutine that shows each made bead in fabricating slots 0..n-1 at one slot per frame. It
	/// then waits, resets those slots and refreshes the matching inventory slots. m_bIsFabricating
	/// stays true for the whole run and goes false only after the last slot is refreshed. Each slot
	/// number must exist in BeadInventoryList.
	/// </summary>
	private IEnumerator IActivateBeadFabricatingSlot(List<int> slotList) {
		Transform trnfBeadSlots = m_trnfBeadFabricating.Find("BeadSlots");
		m_bIsFabricating = true;

		for(int i = 0; i < slotList.Count; i++) {
			HeroBead heroBead = Config.instance.SelectedPlayCharacter.BeadInventoryList.Find(delegate(BeadInventorySlot bi) { return bi.SlotNo == slotList[i]; }).HeroBead;
			ActivateBeadFabricatingSlot(heroBead, i);

			yield return new WaitForEndOfFrame();
		}

		float nWaitingTime = 1.0f;

		// The wait is measured against the server clock and polled every 0.2 s, so it lasts at
		// least one second and can run up to about one poll longer.
		DateTime endTime = Config.instance.GameConfig.GetCurrentServerTime().AddSeconds(nWaitingTime);

		while(endTime > Config.instance.GameConfig.GetCurrentServerTime()) {
			yield return new WaitForSeconds(0.2f);
		}
		
		// Fabricating slot i is cleared back to the empty frame while the inventory slot
		// slotList[i] is redrawn with its new bead.
		for(int i = 0; i < slotList.Count; i++) {
			trnfBeadSlots.GetChild(i).Find("ImageBead").gameObject.SetActive(false);
			trnfBeadSlots.GetChild(i).Find("ImageFrame").GetComponent<Image>().sprite = 
				Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
			
			UpdateBeadInventorySlot(slotList[i]);

			yield return new WaitForEndOfFrame();
		}
		
		m_bIsFabricating = false;
	}
	
	/// <summary>
	/// With no bead the slot shows only the empty grade-01 frame. With a bead, the frame sprite
	/// comes from its grade, so grade 3 gives "grd_03", and the image and level text come from its
	/// id and level. The dim overlay is hidden in both cases, so a redraw also hides a material's
	/// dim mark until SetDimBeadMaterialList or InsertSwitchMaterial sets it again.
	/// </summary>
	private void AssembleBeadSlot(Transform trnfSlot, HeroBead heroBead = null) {
		if(heroBead == null) {
			trnfSlot.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");

			trnfSlot.Find("ImageBead").gameObject.SetActive(false);
			trnfSlot.Find("TextLevel").gameObject.SetActive(false);
			trnfSlot.Find("ImageDim").gameObject.SetActive(false);
		}
		else {
			trnfSlot.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + heroBead.BeadLevel.Grade.ToString("D2"));
			trnfSlot.Find("ImageBead").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_pet", "Beads_" + heroBead.BeadId.ToString());
			trnfSlot.Find("ImageBead").gameObject.SetActive(true);
			
			trnfSlot.Find("TextLevel").GetComponent<Text>().text = string.Format(Config.instance.Dic["A31_TXT_014"], heroBead.Level);
			trnfSlot.Find("TextLevel").gameObject.SetActive(true);
			
			trnfSlot.Find("ImageDim").gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// A filled socket shows the bead's frame, its image at native size and its level text. An
	/// empty socket shows a locked or open look, depending on whether nSocketId exceeds the
	/// character's BeadSocketCount.
	/// </summary>
	private void AssembleBeadSocket(Transform trnfSocket, int nSocketId, HeroBead heroBead = null) {
		if(heroBead != null) {
			trnfSocket.Find("ImageFrame").GetComponent<Image>().sprite = 
				Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + heroBead.BeadLevel.Grade.ToString("D2"));
			trnfSocket.Find("ImageBead").GetComponent<Image>().sprite = 
				Config.instance.LoadBundleAsset<Sprite>("gui_pet", "Beads_" + heroBead.BeadId.ToString());
			trnfSocket.Find("ImageBead").GetComponent<Image>().SetNativeSize();
			trnfSocket.Find("ImageBead").gameObject.SetActive(true);
			
			trnfSocket.Find("TextLevel").GetComponent<Text>().text = string.Format(Config.instance.Dic["A31_TXT_014"], heroBead.Level);
			trnfSocket.Find("TextLevel").gameObject.SetActive(true);
		}
		else {
			int nSocketCount = Config.instance.SelectedPlayCharacter.BeadSocketCount;
			Transform trnfActivateBtn = trnfSocket.Find("ImageBead");
			
			if(nSocketCount < nSocketId) {
				trnfActivateBtn.GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "btn_add");
				trnfActivateBtn.GetComponent<Image>().SetNativeSize();

				// A locked socket gets a notice mark when the character's Tradition entry allows
				// at least nSocketId sockets. The mark is instantiated from the bundle prefab as a
				// child of the socket image, with position, scale and rotation reset.
				if(Config.instance.TraditionList.Find(delegate(Tradition a) { return a.TraditionId == Config.instance.SelectedPlayCharacter.Tradition; }).BeadSocketCount >= nSocketId) {
					Transform trnfEffect = Config.instance.LoadBundleAsset<GameObject>("gui_pet", "NoticeMark").transform;
					Transform trnfNoticeMark = Instantiate(trnfEffect, trnfActivateBtn.position, Quaternion.identity) as Transform;
					RectTransform trnfNoticeMask = trnfNoticeMark.GetComponent<RectTransform>();
					
					trnfNoticeMask.SetParent(trnfActivateBtn);
					trnfNoticeMask.anchoredPosition3D = new Vector3(0, 0, 0);

					trnfNoticeMask.localScale = new Vector3(1f, 1f, 1f);
					trnfNoticeMask.localEulerAngles = new Vector3(0f, 0f, 0f);
				}
			}
			else {
				trnfActivateBtn.GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_pet", "img_noeqm_16");
				trnfActivateBtn.GetComponent<Image>().SetNativeSize();

				// On an open empty socket the first child of the image, where a notice mark is
				// placed, is destroyed.
				if(trnfActivateBtn.childCount > 0) {
					Destroy(trnfActivateBtn.GetChild(0).gameObject);
				}
			}
				
			trnfSocket.Find("ImageFrame").GetComponent<Image>().sprite = 
				Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
			
			trnfActivateBtn.gameObject.SetActive(true);
			trnfSocket.Find("ImageBead").gameObject.SetActive(true);
			trnfSocket.Find("TextLevel").gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Finds the level the bead would reach with the picked materials. Among levels with the bead's
	/// id and rank, it takes the first in list order whose RequiredExp exceeds the bead's Exp plus
	/// material exp. For example, with Exp 50, materials 120 and thresholds 100, 200 and 400, it
	/// picks the 200 level. If no threshold is higher, it falls back to the k_nBeadMaxLevel entry.
	/// </summary>
	private void UpdateBeadLevelUpDisplay() {
		List<BeadLevel> targetBeadLevelList = Config.instance.BeadLevelList.FindAll(delegate(BeadLevel bl) { return bl.BeadId == m_selectedLevelUpBead.BeadId && bl.BeadRankId == m_selectedLevelUpBead.BeadRankId; } );
		BeadLevel TargetBeadLevel = targetBeadLevelList.Find(delegate(BeadLevel bl) { return bl.RequiredExp > m_nTotalMaterialExp + m_selectedLevelUpBead.Exp; } );

		if(TargetBeadLevel == null) {
			TargetBeadLevel = targetBeadLevelList.Find(delegate(BeadLevel bl) { return bl.Level == k_nBeadMaxLevel; } );
		}
		
		m_trnfBeadLevel.Find("BeadInfo/BeadSlot/ImageFrame").GetComponent<Image>().sprite =
			Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + m_selectedLevelUpBead.BeadLevel.Grade.ToString("D2"));
		m_trnfBeadLevel.Find("BeadInfo/BeadSlot/ImageBead").GetComponent<Image>().sprite =
			Config.instance.LoadBundleAsset<Sprite>("gui_pet", "Beads_" + m_selectedLevelUpBead.BeadId.ToString());
		m_trnfBeadLevel.Find("BeadInfo/BeadSlot/ImageBead").gameObject.SetActive(true);
		m_trnfBeadLevel.Find("BeadInfo/BeadSlot/ImageLevelBg/Text").GetComponent<Text>().text =
			string.Format(Config.instance.Dic["A31_TXT_043"], TargetBeadLevel.Level);
		
		m_trnfBeadLevel.Find("BeadInfo/Stats/TextStat0").GetComponent<Text>().text = Config.instance.GetAttrName(TargetBeadLevel.AttrId);
		m_trnfBeadLevel.Find("BeadInfo/Stats/TextStat0/ImageValueBg/TextValue").GetComponent<Text>().text = TargetBeadLevel.Value.ToString("#,###,##0");

		// Below max level the diff is the target value minus the bead's current level value. At
		// max level it shows "0".
		if(TargetBeadLevel.Level < k_nBeadMaxLevel) {
			m_trnfBeadLevel.Find("BeadInfo/Stats/TextStat0/ImageValueBg/TextDiff").GetComponent<Text>().text = (TargetBeadLevel.Value - m_selectedLevelUpBead.BeadLevel.Value).ToString("#,###,##0");
		}
		else {
			m_trnfBeadLevel.Find("BeadInfo/Stats/TextStat0/ImageValueBg/TextDiff").GetComponent<Text>().text = "0";
		}
		
		// The progress text pairs the bead's own Exp with the target level's RequiredExp. The
		// material exp alone is shown as the increment.
		m_trnfBeadLevel.Find("BeadReinforcement/Process/TextMinMax").GetComponent<Text>().text = string.Format(Config.instance.Dic["A31_TXT_048"], m_selectedLevelUpBead.Exp.ToString("#,###,##0"), TargetBeadLevel.RequiredExp.ToString("#,###,##0"));
		m_trnfBeadLevel.Find("BeadReinforcement/Process/TextMinMax/TextIncrement").GetComponent<Text>().text = string.Format(Config.instance.Dic["A31_TXT_061"], m_nTotalMaterialExp.ToString("#,###,##0"));
		
		UpdateLevelUpGuage(m_nTotalMaterialExp + m_selectedLevelUpBead.Exp, TargetBeadLevel.RequiredExp);
	}

	/// <summary>
	/// The fill width is the exp ratio applied as an x-scale, for example 170 / 200 gives 0.85.
	/// nRequiredExp must be non-zero.
	/// </summary>
	private void UpdateLevelUpGuage(int nCurrentExp, int nRequiredExp) {
		float fAmount = (float)nCurrentExp / nRequiredExp;
		
		RectTransform trnfFillImage = m_trnfBeadLevel.Find("BeadReinforcement/Process/ImageFill").GetComponent<RectTransform>();
		trnfFillImage.localScale = new Vector3(fAmount,1f,1f);
	}
	
	/// <summary>
	/// Each material adds or removes its own Exp plus its level's Exp, and also adds or removes its
	/// slot number. Callers must check m_nMaterialList first, because inserting an already listed
	/// slot counts its exp twice.
	/// </summary>
	private void InsertSwitchMaterial(int nInventorySlotId, bool bForcedInsert) {
		HeroBead heroBead = Config.instance.SelectedPlayCharacter.BeadInventoryList.Find(delegate(BeadInventorySlot bi) { return bi.SlotNo == nInventorySlotId; }).HeroBead;

		//연금할 Bead와 재료로 들어온 Bead가 같으면 return
		if(m_selectedLevelUpBead == heroBead) {
			return;
		}
	
		if(bForcedInsert) {
			m_nTotalMaterialExp += heroBead.Exp + heroBead.BeadLevel.Exp;
			m_nMaterialList.Add(nInventorySlotId);
		}
		else {
			m_nTotalMaterialExp -= heroBead.Exp + heroBead.BeadLevel.Exp;
			m_nMaterialList.Remove(nInventorySlotId);
		}
		
		// The dim overlay is found by name under page nInventorySlotId / 20, with the child named
		// after the full slot number, for example "45" on page 2. This matches the index layout
		// used in UpdateBeadInventorySlot.
		m_trnfBeadInventoryContent
			.GetChild(nInventorySlotId / 20)
				.Find(nInventorySlotId + "/ImageDim").gameObject.SetActive(bForcedInsert);
	}
	
	/// <summary>
	/// Adds every inventory bead of grade nGrade that is not yet a material. The level-up target is
	/// skipped by InsertSwitchMaterial itself. The display is redrawn once at the end.
	/// </summary>
	private void InsertMaterialToGrade(int nGrade) {		
		List<BeadInventorySlot> beadList = Config.instance.SelectedPlayCharacter.BeadInventoryList;
		
		for(int i = 0; i < beadList.Count; i++) {
			if(beadList[i].HeroBead.BeadLevel.Grade == nGrade && m_nMaterialList.Contains(beadList[i].SlotNo) == false) {
				InsertSwitchMaterial(beadList[i].SlotNo, true);
			}
		}

		UpdateBeadLevelUpDisplay();
	}
	
	/// <summary>
	/// Removes every listed material of grade nGrade, then redraws once, mirroring
	/// InsertMaterialToGrade.
	/// </summary>
	private void ReturnMaterialToGrade(int nGrade) {

		List<BeadInventorySlot> beadList = Config.instance.SelectedPlayCharacter.BeadInventoryList;
		
		for(int i = 0; i < beadList.Count; i++) {
			if(beadList[i].HeroBead.BeadLevel.Grade == nGrade && m_nMaterialList.Contains(beadList[i].SlotNo)) {
				InsertSwitchMaterial(beadList[i].SlotNo, false);
			}
		}
		
		UpdateBeadLevelUpDisplay();
	}
	
	/// <summary>
	/// Sets or clears the dim overlay on every current material without changing the list or the
	/// exp total. This is useful after slot redraws, which hide dims.
	/// </summary>
	private void SetDimBeadMaterialList(bool bIsDim) {
		for(int i = 0; i < m_nMaterialList.Count; i++) {
			Transform trnfMaterial = m_trnfBeadInventoryContent.GetChild(m_nMaterialList[i] / 20).Find(m_nMaterialList[i].ToString());

			trnfMaterial.Find("ImageDim").gameObject.SetActive(bIsDim);
		}
	}
	
	/// <summary>
	/// Turns off all three grade toggles. Setting isOn raises each toggle's onValueChanged when the
	/// value actually changes, so their handlers can run here.
	/// </summary>
	private void ClearLevelUpToggle() {
		m_trnfBeadLevel.Find("Toggles/Toggle0").GetComponent<Toggle>().isOn = false;
		m_trnfBeadLevel.Find("Toggles/Toggle1").GetComponent<Toggle>().isOn = false;
		m_trnfBeadLevel.Find("Toggles/Toggle2").GetComponent<Toggle>().isOn = false;
	}
	
	/// <summary>
	/// True if any picked material has its own Exp at or above nExp. Level Exp is not counted here.
	/// The slots are looked up in m_beadInventory.
	/// </summary>
	private bool ContainTargetExpBead(int nExp) {
		bool isContain = false;

		for(int i = 0; i < m_nMaterialList.Count; i++) {
			HeroBead heroBead = m_beadInventory.Find(delegate(BeadInventorySlot bi) { return bi.SlotNo == m_nMaterialList[i]; }).HeroBead;

			if(heroBead != null) {
				if(heroBead.Exp >= nExp) {
					isContain = true;
					break;
				}
			}
		}
		
		return isContain;
	}

	/// <summary>
	/// True if any picked material's level grade equals nGrade, using the same lookup as
	/// ContainTargetExpBead.
	/// </summary>
	private bool ContainTargetGradeBead(int nGrade) {
		bool isContain = false;
		
		for(int i = 0; i < m_nMaterialList.Count; i++) {
			HeroBead heroBead = m_beadInventory.Find(delegate(BeadInventorySlot bi) { return bi.SlotNo == m_nMaterialList[i]; }).HeroBead;
			
			if(heroBead != null) {
				if(heroBead.BeadLevel.Grade == nGrade) {
					isContain = true;
					break;
				}
			}
		}
		
		return isContain;
	}

	/// <summary>
	/// Sends the target bead's id with the material list object itself, not a copy, then closes the
	/// alert popup.
	/// </summary>
	private void ForcedSendBeadEnchant() {
		BeadEnchantEvent.Invoke(m_selectedLevelUpBead.AccountHeroBeadId, m_nMaterialList);

		CloseAlertPopup();
	}
	
	/// <summary>
	/// Empties the materials by removing the first entry each pass. It relies on every call
	/// removing that slot number, which also subtracts its exp and clears its dim mark.
	/// </summary>
	private void ClearMaterial() {
		while(m_nMaterialList.Count != 0) {
			InsertSwitchMaterial(m_nMaterialList[0], false);
		}
	}

	/// <summary>
	/// Loads each "gui_pet" prefab once per asset name and serves later requests from m_objectDic.
	/// </summary>
	private GameObject GetPetObject(string sAssetName) {
		if(m_objectDic.ContainsKey(sAssetName) == false) {
			m_objectDic.Add(sAssetName, Config.instance.LoadBundleAsset<GameObject>("gui_pet", sAssetName));
		}

		return m_objectDic[sAssetName];
	}

	/// <summary>
	/// Instantiates the cached prefab under trnfParent. Zeroing the anchored position and both
	/// offsets makes a stretch-anchored rect fill its parent, and scale and rotation are reset
	/// after reparenting.
	/// </summary>
	private GameObject CreateObject(Transform trnfParent, string sAssetName) {
		GameObject trnfItem = (GameObject)Instantiate(GetPetObject(sAssetName));
		RectTransform itemTrnf = trnfItem.GetComponent<RectTransform>();

		itemTrnf.SetParent(trnfParent);
		itemTrnf.anchoredPosition3D = new Vector3(0, 0, 0);
		itemTrnf.offsetMin = new Vector2(0, 0);
		itemTrnf.offsetMax = new Vector2(0, 0);
		
		itemTrnf.localScale = new Vector3(1f, 1f, 1f);
		itemTrnf.localEulerAngles = new Vector3(0f, 0f, 0f);

		return trnfItem;
	}

	/// <summary>
	/// A pet's frame uses PhaseId + 1 as its grade, so PhaseId 2 gives "grd_03". The lock mark
	/// shows when IsEquippablePet is false, and the own mark follows Owned. An empty slot hides
	/// every overlay.
	/// </summary>
	private void AssembleInventoryPetSlot(Transform trnfSlot, HeroPet heroPet = null) {
		if (heroPet != null)
		{
			trnfSlot.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + (heroPet.Pet.PhaseId + 1).ToString("D2"));
			trnfSlot.Find("ImagePet").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_pet", "img_pet_" + heroPet.PetId);
			trnfSlot.Find("ImagePet").gameObject.SetActive(true);
			trnfSlot.Find("TextLevel").GetComponent<Text>().text = string.Format(Config.instance.Dic["A31_TXT_014"], heroPet.Level);
			trnfSlot.Find("TextLevel").gameObject.SetActive(true);
			trnfSlot.Find("ImageDim").gameObject.SetActive(false);
			trnfSlot.Find("ImageLock").gameObject.SetActive(!IsEquippablePet(heroPet));
			trnfSlot.Find("ImageOwn").gameObject.SetActive(heroPet.Owned);
		}
		else
		{
			trnfSlot.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
			trnfSlot.Find("ImagePet").gameObject.SetActive(false);
			trnfSlot.Find("TextLevel").gameObject.SetActive(false);
			trnfSlot.Find("ImageDim").gameObject.SetActive(false);
			trnfSlot.Find("ImageLock").gameObject.SetActive(false);
			trnfSlot.Find("ImageOwn").gameObject.SetActive(false);
		}
	}
}
