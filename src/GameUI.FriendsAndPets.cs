/*
 * Connects the game screen's popups to the network controller: each Send method forwards a user
 * action to _controller, and each Update method routes the server's answer back to whichever popup
 * controller is open. The friends, illustrated book, essence exchange and pet popups each have an
 * Open method, a user-facing OnClose method and a Close method. Open instantiates the popup prefab
 * from its asset bundle, stretches it over m_trnfCanvas, wires the controller's events to handlers
 * here, registers Close on PopupClear and records the popup in m_nPopup. Close undoes that wiring,
 * destroys the object and nulls the field, which lets the popup be opened again. Requests that can
 * change the character's stats save the current battle power first, and their result handlers
 * refresh battle power and HP.
 */
using ClientCommon;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening.Core;
using DG.Tweening.Core.Easing;
using DG.Tweening.Plugins.Options;
using LitJson;

public partial class GameUI : MonoBehaviour {
	#region [function & method]
	#region [1권]
	#region [명예 랭킹 응원]
	/// <summary>
	/// Sends a cheer for the given ranking position; the server's answer comes back through
	/// UpdateCheer.
	/// </summary>
	public void SendFieldOfHonorRankingCheer(int nTargetRanking) {
		_controller.SendFieldOfHonorRankingCheer(nTargetRanking);
	}

	/// <summary>
	/// Passes the cheer time, experience and count to the ranking popup; m_popRankingCtrl is used
	/// without a null check, so this expects the ranking popup to be open.
	/// </summary>
	public void UpdateCheer(DateTime dateTime, long exp, int cheerCount) {
		m_popRankingCtrl.UpdateCheer(dateTime, exp, cheerCount);
	}
	#endregion
	#region [랭킹 영웅 응원]
	/// <summary>
	/// Sends a cheer-count request for one account hero; the result comes back through
	/// UpdateAccountHeroCheerCount.
	/// </summary>
	public void SendAccountHeroCheerCount(int nAccountHeroId) {
		_controller.SendAccountHeroCheerCount(nAccountHeroId);
	}

	/// <summary>
	/// Like UpdateCheer, this dereferences m_popRankingCtrl directly and expects the ranking popup
	/// to be open.
	/// </summary>
	public void UpdateAccountHeroCheerCount(int cheerCount) {
		m_popRankingCtrl.UpdateAccountHeroCheerCount(cheerCount);
	}
	#endregion

	/// <summary>
	/// The order matters: the training popup is closed, then the ranking popup is opened, and only
	/// then can m_popRankingCtrl be told to jump to the field-of-honor view.
	/// </summary>
	public void GoFieldOfHonorRanking() {
		OnCloseTrainingPopup();
		OpenRankingPopup();
		m_popRankingCtrl.DirectGoFieldOfHonorRanking();
	}

	/// <summary>
	/// Hands the revival straight to the training popup controller.
	/// </summary>
	public void RevivalFieldOfHonor() {
		m_popTrainingCtrl.RevivalFieldOfHonor();
	}

	/// <summary>
	/// Does nothing when the ranking popup is not open.
	/// </summary>
	public void RevivalRankingCamera() {
		if (m_popRankingCtrl != null) {
			m_popRankingCtrl.RevivalRankingCamera();
		}
	}
	#endregion

	#region [2권]
	#region [친구]
	/// <summary>
	/// Returns early if the popup already exists, so repeated calls never create a second instance
	/// or subscribe the handlers twice.
	/// </summary>
	public void OpenFriendsPopup() {
		if (m_popFriendCtrl != null) {
			return;
		}

		// Hides the main camera while the full-screen popup is shown; CloseFriendsPopup turns it
		// back on.
		ToggleMainCamera(false);

		GameObject goPopupFriend = UnityEngine.Object.Instantiate(Config.instance.LoadBundleAsset<GameObject>(Config.BUNDLE_NAME.gui_friend, Config.BUNDLE_ASSET_NAME.PanelPopupFriend));
		RectTransform rtPopupFriend = goPopupFriend.transform.GetComponent<RectTransform>();
		// Instantiate would otherwise give the object a "(Clone)" suffix; renaming keeps the
		// hierarchy name equal to the asset name.
		rtPopupFriend.name = Config.BUNDLE_ASSET_NAME.PanelPopupFriend;
		// After parenting to the canvas, the zero position, zero offsets, unit scale and zero
		// rotation make the rect fill its anchors exactly.
		rtPopupFriend.SetParent(m_trnfCanvas);
		rtPopupFriend.anchoredPosition3D = new Vector3(0, 0, 0);
		rtPopupFriend.offsetMax = new Vector2(0, 0);
		rtPopupFriend.offsetMin = new Vector2(0, 0);
		rtPopupFriend.localScale = new Vector3(1, 1, 1);
		rtPopupFriend.localEulerAngles = new Vector3(0, 0, 0);
		SetBackground(rtPopupFriend);

		// Each popup event is routed to a GameUI method. CloseFriendsPopup removes the same ten
		// handlers, which works because delegates built from the same method on the same instance
		// compare equal.
		m_popFriendCtrl = rtPopupFriend.GetComponent<PopupFriendControl>();
		m_popFriendCtrl.SendFriendListEvent += new PopupFriendControl.SendFriendListDelegate(SendFriendList);
		m_popFriendCtrl.SendFriendRecommendListEvent += new PopupFriendControl.SendFriendRecommendListDelegate(SendFriendRecommendList);
		m_popFriendCtrl.SendFriendAddEvent += new PopupFriendControl.SendFriendAddDelegate(SendFriendAdd);
		m_popFriendCtrl.SendFriendAddRecommendEvent += new PopupFriendControl.SendFriendAddRecommendDelegate(SendFriendAddRecommend);
		m_popFriendCtrl.SendFriendAddToNameEvent += new PopupFriendControl.SendFriendAddToNameDelegate(SendFriendAddToName);
		m_popFriendCtrl.SendFriendDeleteEvent += new PopupFriendControl.SendFriendDeleteDelegate(SendFriendDelete);
		m_popFriendCtrl.InquiryFriendEvent += new PopupFriendControl.InquiryFriendDelegate(InquiryCharacter);
		m_popFriendCtrl.ToastingEvent += new PopupFriendControl.ToastingDelegate(DisplayToastMessage);
		m_popFriendCtrl.PlaySound += new PopupFriendControl.PlaySoundDelegate(PlaySound);
		m_popFriendCtrl.GoWhisperEvent += new PopupFriendControl.GoWhisperDelegate(GoWhisper);

		Button btnClosePopupFriend = rtPopupFriend.transform.Find("PopupBackground/ButtonClose").GetComponent<Button>();
		// Clears listeners added at runtime, then adds the button sound and the user close, in
		// that order.
		btnClosePopupFriend.onClick.RemoveAllListeners();
		btnClosePopupFriend.onClick.AddListener(new UnityAction(PlayButtonSound));
		btnClosePopupFriend.onClick.AddListener(new UnityAction(OnCloseFriendsPopup));

		// Registering on PopupClear lets a scene change tear the popup down through
		// CloseFriendsPopup, which leaves m_nPopup untouched.
		PopupClear += new SceneChangeDelegate(CloseFriendsPopup);

		// Called only after every event is wired, so any request the popup makes on entry already
		// reaches _controller.
		m_popFriendCtrl.EntryAction();

		// m_nPopup records the open popup; OpenIllustedPopup and OpenExchangeEssencePopup read it
		// to close each other.
		m_nPopup = Protocol.FuncCode.Friend;
	}

	/// <summary>
	/// The user-initiated close also resets m_nPopup, which the PopupClear path does not do.
	/// </summary>
	public void OnCloseFriendsPopup() {
		m_nPopup = Protocol.FuncCode.None;

		CloseFriendsPopup();
	}

	/// <summary>
	/// Expects m_popFriendCtrl to be non-null. It first leaves PopupClear so it won't be called
	/// again, then unhooks the events and destroys the object. Nulling the field is what lets the
	/// OpenFriendsPopup guard pass again.
	/// </summary>
	public void CloseFriendsPopup() {
		PopupClear -= new SceneChangeDelegate(CloseFriendsPopup);

		m_popFriendCtrl.SendFriendListEvent -= new PopupFriendControl.SendFriendListDelegate(SendFriendList);
		m_popFriendCtrl.SendFriendRecommendListEvent -= new PopupFriendControl.SendFriendRecommendListDelegate(SendFriendRecommendList);
		m_popFriendCtrl.SendFriendAddEvent -= new PopupFriendControl.SendFriendAddDelegate(SendFriendAdd);
		m_popFriendCtrl.SendFriendAddRecommendEvent -= new PopupFriendControl.SendFriendAddRecommendDelegate(SendFriendAddRecommend);
		m_popFriendCtrl.SendFriendAddToNameEvent -= new PopupFriendControl.SendFriendAddToNameDelegate(SendFriendAddToName);
		m_popFriendCtrl.SendFriendDeleteEvent -= new PopupFriendControl.SendFriendDeleteDelegate(SendFriendDelete);
		m_popFriendCtrl.InquiryFriendEvent -= new PopupFriendControl.InquiryFriendDelegate(InquiryCharacter);
		m_popFriendCtrl.ToastingEvent -= new PopupFriendControl.ToastingDelegate(DisplayToastMessage);
		m_popFriendCtrl.PlaySound -= new PopupFriendControl.PlaySoundDelegate(PlaySound);
		m_popFriendCtrl.GoWhisperEvent -= new PopupFriendControl.GoWhisperDelegate(GoWhisper);

		// Destroy takes effect at the end of the frame, so detaching first removes the popup from
		// the canvas hierarchy at once.
		m_popFriendCtrl.transform.SetParent(null);
		UnityEngine.Object.Destroy(m_popFriendCtrl.gameObject);
		m_popFriendCtrl = null;

		ToggleMainCamera(true);

		// Runs after the destroy, so the popup's assets are no longer referenced when unused
		// assets are released.
		UnloadUnusedAssets(false);
	}

	/// <summary>
	/// 친구 목록 요청
	/// </summary>
	public void SendFriendList() {
		_controller.SendFriendList();
	}

	/// <summary>
	/// 친구 목록 갱신
	/// </summary>
	/// <param name="friends"></param>
	public void UpdateFriendList(Friend[] friends) {
		// The same friend list feeds both the friends popup and the chat popup, each only if it is
		// open; with neither open the list is dropped.
		if (m_popFriendCtrl != null) {
			m_popFriendCtrl.UpdateFriendList(friends);
		}
		if (m_popChatCtrl != null) {
			m_popChatCtrl.UpdateFriendList(friends);
		}
	}

	/// <summary>
	/// 추천 친구 목록 요청
	/// </summary>
	public void SendFriendRecommendList() {
		_controller.SendFriendRecommendList();
	}

	/// <summary>
	/// 추천 친구 목록 갱신
	/// </summary>
	/// <param name="recommendFriends"></param>
	public void UpdateFriendRecommendList(Friend[] recommendFriends) {
		// No null check here: recommendations are expected only while the friends popup is open.
		m_popFriendCtrl.UpdateFriendRecommendList(recommendFriends);
	}

	/// <summary>
	/// 친구 추가
	/// </summary>
	/// <param name="nAccountHeroId"></param>
	public void SendFriendAdd(int nAccountHeroId, int nType) {
		_controller.SendFriendAdd(nAccountHeroId, nType);
	}

	/// <summary>
	/// 친구 추가
	/// </summary>
	/// <param name="friends"></param>
	public void UpdateFriendAdd(Friend[] friends) {
		// An add result updates the friends popup and the detail popup, each only if open, so
		// adding from either screen refreshes both.
		if (m_popFriendCtrl != null) {
			m_popFriendCtrl.UpdateFriendAdd(friends);
		}
		if (m_popDetailCtrl != null) {
			m_popDetailCtrl.UpdateFriendAdd(friends);
		}
	}

	/// <summary>
	/// 추천 친구 추가
	/// </summary>
	/// <param name="nAccountHeroIdArr"></param>
	public void SendFriendAddRecommend(int[] nAccountHeroIdArr) {
		_controller.SendFriendAddRecommend(nAccountHeroIdArr);
	}

	/// <summary>
	/// 추천 친구 추가
	/// </summary>
	/// <param name="addedFriends"></param>
	public void UpdateFriendAddRecommend(Friend[] addedFriends) {
		// Dereferences m_popFriendCtrl directly, like the other friend results below.
		m_popFriendCtrl.UpdateFriendAddRecommend(addedFriends);
	}

	/// <summary>
	/// 이름으로 친구찾기
	/// </summary>
	/// <param name="sName"></param>
	/// <param name="nType"></param>
	public void SendFriendAddToName(string sName, int nType) {
		_controller.SendFriendAddToName(sName, nType);
	}

	/// <summary>
	/// 이름으로 친구찾기
	/// </summary>
	/// <param name="friends"></param>
	public void UpdateFriendAddToName(Friend[] friends) {
		m_popFriendCtrl.UpdateFriendAddToName(friends);
	}

	/// <summary>
	/// 친구 삭제
	/// </summary>
	/// <param name="nAccountHeroId"></param>
	public void SendFriendDelete(int nAccountHeroId) {
		_controller.SendFriendDelete(nAccountHeroId);
	}

	/// <summary>
	/// 친구 삭제
	/// </summary>
	/// <param name="friends"></param>
	public void UpdateFriendDelete(Friend[] friends) {
		m_popFriendCtrl.UpdateFriendDelete(friends);
	}

	/// <summary>
	/// Tells the friends popup that a name search found no hero.
	/// </summary>
	public void NotFoundFriendName() {
		m_popFriendCtrl.NotFoundFriendName();
	}
	#endregion

	#region [도감]
	public void OpenIllustedPopup() {
		// The illustrated and exchange popups are mutually exclusive. An open exchange popup is
		// closed before the already-open guard is checked.
		if (m_nPopup == Protocol.FuncCode.Exchange) {
			OnCloseExchangeEssencePopup();
		}

		if (m_popIllustratedCtrl != null) {
			return;
		}

		// Unlike the friends and pet popups, this one does not call SetBackground after laying out
		// the rect.
		ToggleMainCamera(false);

		GameObject goPopupIllustrated = UnityEngine.Object.Instantiate(Config.instance.LoadBundleAsset<GameObject>(Config.BUNDLE_NAME.gui_illustrated, Config.BUNDLE_ASSET_NAME.PanelPopupIllustrated));
		RectTransform rtPopupIllustrated = goPopupIllustrated.transform.GetComponent<RectTransform>();
		rtPopupIllustrated.name = Config.BUNDLE_ASSET_NAME.PanelPopupIllustrated;
		rtPopupIllustrated.SetParent(m_trnfCanvas);
		rtPopupIllustrated.anchoredPosition3D = new Vector3(0, 0, 0);
		rtPopupIllustrated.offsetMax = new Vector2(0, 0);
		rtPopupIllustrated.offsetMin = new Vector2(0, 0);
		rtPopupIllustrated.localScale = new Vector3(1, 1, 1);
		rtPopupIllustrated.localEulerAngles = new Vector3(0, 0, 0);

		m_popIllustratedCtrl = rtPopupIllustrated.GetComponent<PopupIllustratedControl>();
		// Only one event is wired, and CloseIllustratedPopup removes exactly this one.
		m_popIllustratedCtrl.SendSubmitMonsterEssenseEvent += new PopupIllustratedControl.SendSubmitMonsterEssenseDelegate(SendSubmitMonsterEssence);

		Button btnClosePopupIllustrated = rtPopupIllustrated.transform.Find("PopupBackground/ButtonClose").GetComponent<Button>();
		btnClosePopupIllustrated.onClick.RemoveAllListeners();
		btnClosePopupIllustrated.onClick.AddListener(new UnityAction(PlayButtonSound));
		btnClosePopupIllustrated.onClick.AddListener(new UnityAction(OnCloseIllustratedPopup));

		// Lets a scene change close this popup through CloseIllustratedPopup without resetting
		// m_nPopup.
		PopupClear += new SceneChangeDelegate(CloseIllustratedPopup);

		m_nPopup = Protocol.FuncCode.Illustrated;
	}

	public void OnCloseIllustratedPopup() {
		m_nPopup = Protocol.FuncCode.None;

		CloseIllustratedPopup();
	}

	public void CloseIllustratedPopup() {
		// Same teardown order as CloseFriendsPopup; it expects m_popIllustratedCtrl to be
		// non-null.
		PopupClear -= new SceneChangeDelegate(CloseIllustratedPopup);

		m_popIllustratedCtrl.SendSubmitMonsterEssenseEvent -= new PopupIllustratedControl.SendSubmitMonsterEssenseDelegate(SendSubmitMonsterEssence);
		m_popIllustratedCtrl.transform.SetParent(null);
		UnityEngine.Object.Destroy(m_popIllustratedCtrl.gameObject);
		m_popIllustratedCtrl = null;

		ToggleMainCamera(true);

		UnloadUnusedAssets(false);
	}

	/// <summary>
	/// 에센스 탑재 요청
	/// </summary>
	/// <param name="Id"></param>
	public void SendSubmitMonsterEssence(int Id) {
		// Stores the current battle power before the essence request leaves, since submitting
		// essence is treated as a stat change.
		SaveCurrentBattlePower();

		_controller.SendSubmitMonsterEssence(Id);
	}

	/// <summary>
	/// 에센스 탑재 결과
	/// </summary>
	/// <param name="monsterbook"></param>
	public void UpdateSubmitMonsterEssence(MonsterBook[] monsterbook) {
		// The popup is refreshed only if it is still open, but UpdateIllustButton runs either way,
		// so the main-screen button reflects the result even after the popup was closed.
		if (m_popIllustratedCtrl != null) {
			m_popIllustratedCtrl.UpdateSubmitMonsterEssence(monsterbook);
		}

		UpdateIllustButton();
	}

	public void OpenExchangeEssencePopup() {
		// When the exchange menu is not activated, nothing happens at all: an open illustrated
		// popup stays open and no exchange popup is built.
		if (!IsMenuActivated(Protocol.MenuActivationCode.Exchange)) {
			return;
		}

		// Mirrors OpenIllustedPopup: an open illustrated popup is closed before this one opens.
		if (m_nPopup == Protocol.FuncCode.Illustrated) {
			OnCloseIllustratedPopup();
		}

		if (m_popExchangeEssenceCtrl != null) {
			return;
		}

		ToggleMainCamera(false);

		GameObject goPopupExchangeEssence = UnityEngine.Object.Instantiate(Config.instance.LoadBundleAsset<GameObject>(Config.BUNDLE_NAME.gui_illustrated, Config.BUNDLE_ASSET_NAME.PanelPopupExchangeEssence));
		RectTransform rtPopupExchangeEssence = goPopupExchangeEssence.transform.GetComponent<RectTransform>();
		rtPopupExchangeEssence.name = Config.BUNDLE_ASSET_NAME.PanelPopupExchangeEssence;
		rtPopupExchangeEssence.SetParent(m_trnfCanvas);
		rtPopupExchangeEssence.anchoredPosition3D = new Vector3(0, 0, 0);
		rtPopupExchangeEssence.offsetMax = new Vector2(0, 0);
		rtPopupExchangeEssence.offsetMin = new Vector2(0, 0);
		rtPopupExchangeEssence.localScale = new Vector3(1, 1, 1);
		rtPopupExchangeEssence.localEulerAngles = new Vector3(0, 0, 0);

		// No events are wired for this popup, so the close path only has PopupClear to undo.
		m_popExchangeEssenceCtrl = rtPopupExchangeEssence.GetComponent<PopupExchangeEssenceControl>();

		Button btnClosePopupExchangeEssence = rtPopupExchangeEssence.transform.Find("PopupBackground/ButtonClose").GetComponent<Button>();
		btnClosePopupExchangeEssence.onClick.RemoveAllListeners();
		btnClosePopupExchangeEssence.onClick.AddListener(new UnityAction(PlayButtonSound));
		btnClosePopupExchangeEssence.onClick.AddListener(new UnityAction(OnCloseExchangeEssencePopup));

		PopupClear += new SceneChangeDelegate(CloseExchangeEssencePopup);

		m_nPopup = Protocol.FuncCode.Exchange;
	}

	public void OnCloseExchangeEssencePopup() {
		m_nPopup = Protocol.FuncCode.None;

		CloseExchangeEssencePopup();
	}

	/// <summary>
	/// Expects m_popExchangeEssenceCtrl to be non-null; this teardown has no event unhooking step.
	/// </summary>
	public void CloseExchangeEssencePopup() {
		PopupClear -= new SceneChangeDelegate(CloseExchangeEssencePopup);

		m_popExchangeEssenceCtrl.transform.SetParent(null);
		UnityEngine.Object.Destroy(m_popExchangeEssenceCtrl.gameObject);
		m_popExchangeEssenceCtrl = null;

		ToggleMainCamera(true);

		UnloadUnusedAssets(false);
	}
	#endregion

	#region [펫]
	/// <summary>
	/// nDv is not used. If the pet popup is already open, OpenPetPopup returns early, but page 1 is
	/// still shown on the existing instance.
	/// </summary>
	public void OpenPetPopup(int nDv) {
		OpenPetPopup();
		m_popPetCtrl.DisplayMenuPage(1);
	}

	public void OpenPetPopup() {
		if (m_popPetCtrl != null) {
			return;
		}

		ToggleMainCamera(false);

		GameObject goPopupPet = UnityEngine.Object.Instantiate(Config.instance.LoadBundleAsset<GameObject>(Config.BUNDLE_NAME.gui_pet, Config.BUNDLE_ASSET_NAME.PanelPopupPet));
		RectTransform rtPopupPet = goPopupPet.transform.GetComponent<RectTransform>();
		rtPopupPet.name = Config.BUNDLE_ASSET_NAME.PanelPopupPet;
		rtPopupPet.SetParent(m_trnfCanvas);
		rtPopupPet.anchoredPosition3D = new Vector3(0, 0, 0);
		rtPopupPet.offsetMax = new Vector2(0, 0);
		rtPopupPet.offsetMin = new Vector2(0, 0);
		rtPopupPet.localScale = new Vector3(1, 1, 1);
		rtPopupPet.localEulerAngles = new Vector3(0, 0, 0);
		// Pet and friends popups call SetBackground after layout; the illustrated and exchange
		// popups do not.
		SetBackground(rtPopupPet);

		m_popPetCtrl = rtPopupPet.GetComponent<PopupPetControl>();
		// There are 21 subscriptions here, matched by the 21 removals in ClosePetPopup; adding a
		// new pet event means adding it in both places.
		m_popPetCtrl.EquipPetEvent += new PopupPetControl.EquipPetDelegate(SendEquipPet);
		m_popPetCtrl.UnEquipPetEvent += new PopupPetControl.UnEquipPetDelegate(SendUnEquipPet);
		m_popPetCtrl.ParticipatePetEvent += new PopupPetControl.ParticipatePetDelegate(SendParticipatePet);
		m_popPetCtrl.UnParticipatePetEvent += new PopupPetControl.UnParticipatePet(SendUnParticipatePet);
		m_popPetCtrl.ArrangePetInventoryEvent += new PopupPetControl.ArrangePetInventoryDelegate(SendArrangePetInventory);
		m_popPetCtrl.DisassemblePetEvent += new PopupPetControl.DisassemblePetDelegate(SendDisassemblePet);
		m_popPetCtrl.DiaDisassemblePetEvent += new PopupPetControl.DiaDisassemblePetDelegate(SendDiaDisassemblePet);
		m_popPetCtrl.LevelUpPetEvent += new PopupPetControl.LevelUpPetDelegate(SendLevelUpPet);
		m_popPetCtrl.BeadMakeOneEvent += new PopupPetControl.BeadMakeOneDelegate(SendBeadMakeOne);
		m_popPetCtrl.BeadMakeDozenEvent += new PopupPetControl.BeadMakeDozenDelegate(SendBeadMakeDozen);
		m_popPetCtrl.BeadEquipEvent += new PopupPetControl.BeadEquipDelegate(SendBeadEquip);
		m_popPetCtrl.BeadUnEquipEvent += new PopupPetControl.BeadUnEquipDelegate(SendBeadUnEquip);
		m_popPetCtrl.BeadArrangeInventoryEvent += new PopupPetControl.BeadArrangeInventoryDelegate(SendBeadArrangeInventory);
		m_popPetCtrl.BeadMakeStepChangeEvent += new PopupPetControl.BeadMakeStepChangeDelegate(SendBeadMakeStepChange);
		m_popPetCtrl.BeadEnchantEvent += new PopupPetControl.BeadEnchantDelegate(SendBeadEnchant);
		m_popPetCtrl.OpenGetWayPopupEvent += new PopupPetControl.OpenGetWayPopupDelegate(OpenGetWayPopup);
		m_popPetCtrl.OpenGachaPopupEvent += new PopupPetControl.OpenGachaPopupDelegate(OpenPetGachaPopup);
		m_popPetCtrl.PlaySound += new PopupPetControl.PlaySoundDelegate(PlaySound);
		m_popPetCtrl.ToastingEvent += new PopupPetControl.ToastingDelegate(DisplayToastMessage);
		m_popPetCtrl.PetSlotExtendEvent += new PopupPetControl.PetSlotExtendDelegate(SendPetSlotExtend);
		m_popPetCtrl.BeadSocketExtendEvent += new PopupPetControl.BeadSocketExtendDelegate(SendBeadSocketExtend);

		Button btnClosePopupPet = rtPopupPet.transform.Find("PopupBackground/ButtonClose").GetComponent<Button>();
		btnClosePopupPet.onClick.RemoveAllListeners();
		btnClosePopupPet.onClick.AddListener(new UnityAction(PlayButtonSound));
		btnClosePopupPet.onClick.AddListener(new UnityAction(OnClosePetPopup));

		PopupClear += new SceneChangeDelegate(ClosePetPopup);

		// EntryAction runs only after all 21 handlers and the close button are wired.
		m_popPetCtrl.EntryAction();

		m_nPopup = Protocol.FuncCode.Pet;
	}

	public void OnClosePetPopup() {
		m_nPopup = Protocol.FuncCode.None;

		ClosePetPopup();
	}

	public void ClosePetPopup() {
		// Same teardown order as CloseFriendsPopup; it expects m_popPetCtrl to be non-null.
		PopupClear -= new SceneChangeDelegate(ClosePetPopup);

		m_popPetCtrl.EquipPetEvent -= new PopupPetControl.EquipPetDelegate(SendEquipPet);
		m_popPetCtrl.UnEquipPetEvent -= new PopupPetControl.UnEquipPetDelegate(SendUnEquipPet);
		m_popPetCtrl.ParticipatePetEvent -= new PopupPetControl.ParticipatePetDelegate(SendParticipatePet);
		m_popPetCtrl.UnParticipatePetEvent -= new PopupPetControl.UnParticipatePet(SendUnParticipatePet);
		m_popPetCtrl.ArrangePetInventoryEvent -= new PopupPetControl.ArrangePetInventoryDelegate(SendArrangePetInventory);
		m_popPetCtrl.DisassemblePetEvent -= new PopupPetControl.DisassemblePetDelegate(SendDisassemblePet);
		m_popPetCtrl.DiaDisassemblePetEvent -= new PopupPetControl.DiaDisassemblePetDelegate(SendDiaDisassemblePet);
		m_popPetCtrl.LevelUpPetEvent -= new PopupPetControl.LevelUpPetDelegate(SendLevelUpPet);
		m_popPetCtrl.BeadMakeOneEvent -= new PopupPetControl.BeadMakeOneDelegate(SendBeadMakeOne);
		m_popPetCtrl.BeadMakeDozenEvent -= new PopupPetControl.BeadMakeDozenDelegate(SendBeadMakeDozen);
		m_popPetCtrl.BeadEquipEvent -= new PopupPetControl.BeadEquipDelegate(SendBeadEquip);
		m_popPetCtrl.BeadUnEquipEvent -= new PopupPetControl.BeadUnEquipDelegate(SendBeadUnEquip);
		m_popPetCtrl.BeadArrangeInventoryEvent -= new PopupPetControl.BeadArrangeInventoryDelegate(SendBeadArrangeInventory);
		m_popPetCtrl.BeadMakeStepChangeEvent -= new PopupPetControl.BeadMakeStepChangeDelegate(SendBeadMakeStepChange);
		m_popPetCtrl.BeadEnchantEvent -= new PopupPetControl.BeadEnchantDelegate(SendBeadEnchant);
		m_popPetCtrl.OpenGetWayPopupEvent -= new PopupPetControl.OpenGetWayPopupDelegate(OpenGetWayPopup);
		m_popPetCtrl.OpenGachaPopupEvent -= new PopupPetControl.OpenGachaPopupDelegate(OpenPetGachaPopup);
		m_popPetCtrl.PlaySound -= new PopupPetControl.PlaySoundDelegate(PlaySound);
		m_popPetCtrl.ToastingEvent -= new PopupPetControl.ToastingDelegate(DisplayToastMessage);
		m_popPetCtrl.PetSlotExtendEvent -= new PopupPetControl.PetSlotExtendDelegate(SendPetSlotExtend);
		m_popPetCtrl.BeadSocketExtendEvent -= new PopupPetControl.BeadSocketExtendDelegate(SendBeadSocketExtend);
		m_popPetCtrl.transform.SetParent(null);
		UnityEngine.Object.Destroy(m_popPetCtrl.gameObject);
		m_popPetCtrl = null;

		ToggleMainCamera(true);

		UnloadUnusedAssets(false);
	}

	/// <summary>
	/// 펫 장착
	/// </summary>
	/// <param name="sAccountHeroPetId"></param>
	private void SendEquipPet(string sAccountHeroPetId) {
		// Battle power is saved before each stat-changing pet or bead request; its result handler
		// then calls DisplayBattlePower and SetBattlePower.
		SaveCurrentBattlePower();

		_controller.SendEquipPet(sAccountHeroPetId);
	}

	/// <summary>
	/// 펫 장착 결과
	/// </summary>
	/// <param name="nEquippedSlotId"></param>
	public void UpdateEquipPet(int nEquippedSlotId) {
		// The popup is updated only if it is open, but battle power and HP are refreshed in any
		// case, because equipping changes stats either way.
		if (m_popPetCtrl != null) {
			m_popPetCtrl.UpdateEquipPet(nEquippedSlotId);
		}

		DisplayBattlePower();
		SetBattlePower();

		SetHP();
	}

	/// <summary>
	/// 펫 장착 해제
	/// </summary>
	/// <param name="nEquippedPetSlotId"></param>
	private void SendUnEquipPet(int nEquippedPetSlotId) {
		SaveCurrentBattlePower();

		_controller.SendUnEquipPet(nEquippedPetSlotId);
	}

	/// <summary>
	/// 펫 장착 해제 결과
	/// </summary>
	/// <param name="nInventorySlotId"></param>
	public void UpdateUnEquipPet(int nInventorySlotId) {
		// Unlike UpdateEquipPet, this dereferences m_popPetCtrl without a check, so it expects the
		// pet popup to be open.
		m_popPetCtrl.UpdateUnEquipPet(nInventorySlotId);

		DisplayBattlePower();
		SetBattlePower();
		SetHP();
	}

	/// <summary>
	/// 펫 출전
	/// </summary>
	/// <param name="nEquippedPetSlotId"></param>
	private void SendParticipatePet(int nEquippedPetSlotId) {
		SaveCurrentBattlePower();

		_controller.SendParticipatePet(nEquippedPetSlotId);
	}

	/// <summary>
	/// 펫 출전 결과
	/// </summary>
	public void UpdateParticipatePet() {
		// Same pattern as UpdateEquipPet: a guarded popup update, then unconditional battle power
		// and HP refresh.
		if (m_popPetCtrl != null) {
			m_popPetCtrl.UpdateParticipatePet();
		}

		DisplayBattlePower();
		SetBattlePower();

		SetHP();
	}

	/// <summary>
	/// 펫 출전 해제
	/// </summary>
	private void SendUnParticipatePet() {
		// No slot id is passed; the controller withdraws whichever pet currently participates.
		SaveCurrentBattlePower();

		_controller.SendUnParticipatePet();
	}

	/// <summary>
	/// 펫 출전 해제 결과
	/// </summary>
	public void UpdateUnParticipatePet() {
		m_popPetCtrl.UpdateUnParticipatePet();

		DisplayBattlePower();
		SetBattlePower();
		SetHP();
	}

	/// <summary>
	/// 펫 분해
	/// </summary>
	private void SendDisassemblePet(System.Collections.Generic.List<int> disassemblePetList) {
		// Disassembly saves no battle power and its result refreshes no stats, only the popup.
		_controller.SendDisassemblePet(disassemblePetList);
	}

	/// <summary>
	/// 펫 분해 결과
	/// </summary>
	public void UpdateDisassemblePet() {
		m_popPetCtrl.UpdateDisassemblePet();
	}

	/// <summary>
	/// 다이아 부활목 분해
	/// </summary>
	/// <param name="disassemblePetList"></param>
	private void SendDiaDisassemblePet(System.Collections.Generic.List<int> disassemblePetList) {
		// Same flow as SendDisassemblePet but through the separate dia disassembly request.
		_controller.SendDiaDisassemblePet(disassemblePetList);
	}

	/// <summary>
	/// 다이아 부활목 분해 결과
	/// </summary>
	public void UpdateDiaDisassemblePe() {
		// Result of SendDiaDisassemblePet; it only refreshes the popup.
		m_popPetCtrl.UpdateDiaDisassemblePet();
	}

	/// <summary>
	/// 펫 레벨업
	/// </summary>
	private void SendLevelUpPet(string accountHeroPetId) {
		// Level-up changes stats, so battle power is saved before the request.
		SaveCurrentBattlePower();

		_controller.SendLevelUpPet(accountHeroPetId);
	}

	/// <summary>
	/// 펫 레벨업 결과
	/// </summary>
	/// <param name="nLevel"></param>
	public void UpdateLevelUpPet(int nLevel) {
		// After the popup shows the new level, battle power and HP are refreshed unconditionally.
		m_popPetCtrl.UpdateLevelUpPet(nLevel);

		DisplayBattlePower();
		SetBattlePower();

		SetHP();
	}

	/// <summary>
	/// 구슬 만들기 1개 구매
	/// </summary>
	private void SendBeadMakeOne() {
		// Carries no stat change, so no battle power is saved; the result gives the inventory slot
		// that received the bead.
		_controller.SendBeadMakeOne();
	}

	/// <summary>
	/// 구슬 만들기 1개 구매 결과
	/// </summary>
	/// <param name="nSlotNo"></param>
	public void UpdateBeadMakeOne(int nSlotNo) {
		m_popPetCtrl.UpdateBeadMakeOne(nSlotNo);
	}

	/// <summary>
	/// 구슬 만들기 12개 구매
	/// </summary>
	private void SendBeadMakeDozen() {
		// The result lists every inventory slot that changed, not just one slot number.
		_controller.SendBeadMakeDozen();
	}

	/// <summary>
	/// 구슬 만들기 12개 구매 결과
	/// </summary>
	/// <param name="changedBeadInventorySlotNo"></param>
	public void UpdateBeadMakeDozen(System.Collections.Generic.List<int> changedBeadInventorySlotNo) {
		m_popPetCtrl.UpdateBeadMakeDozen(changedBeadInventorySlotNo);
	}

	/// <summary>
	/// 구슬 장착 요청
	/// </summary>
	/// <param name="nSlotNo"></param>
	private void SendBeadEquip(int nSlotNo) {
		// Saves battle power before the bead equip request.
		SaveCurrentBattlePower();

		_controller.SendBeadEquip(nSlotNo);
	}

	/// <summary>
	/// 구슬 장착 결과
	/// </summary>
	/// <param name="nSocketId"></param>
	public void UpdateBeadEquip(int nSocketId) {
		m_popPetCtrl.UpdateBeadEquip(nSocketId);

		// Battle power and HP are refreshed only when the selected character has a HeroPet;
		// without one, only the popup is updated.
		if (Config.instance.SelectedPlayCharacter.HeroPet != null) {
			DisplayBattlePower();
			SetBattlePower();
			SetHP();
		}
	}

	/// <summary>
	/// 구슬 장착 해제 요청
	/// </summary>
	/// <param name="nSocketId"></param>
	private void SendBeadUnEquip(int nSocketId) {
		// Saves battle power before unequipping the bead from the socket.
		SaveCurrentBattlePower();

		_controller.SendBeadUnEquip(nSocketId);
	}

	/// <summary>
	/// 구슬 장착 해제 결과
	/// </summary>
	/// <param name="nSlotNo"></param>
	public void UpdateBeadUnEquip(int nSlotNo) {
		m_popPetCtrl.UpdateBeadUnEquip(nSlotNo);

		// Same HeroPet condition as UpdateBeadEquip.
		if (Config.instance.SelectedPlayCharacter.HeroPet != null) {
			DisplayBattlePower();
			SetBattlePower();
			SetHP();
		}
	}

	/// <summary>
	/// 구슬 인벤토리 정리 요청
	/// </summary>
	private void SendBeadArrangeInventory() {
		// Sorting the bead inventory changes no stats, so nothing is saved first.
		_controller.SendBeadArrangeInventory();
	}

	/// <summary>
	/// 구슬 인벤토리 정리 결과
	/// </summary>
	public void UpdateBeadArrangeInventory() {
		m_popPetCtrl.UpdateBeadArrangeInventory();
	}

	/// <summary>
	/// 구슬 만들기 단계 변경 요청
	/// </summary>
	private void SendBeadMakeStepChange() {
		// No stat change is involved, so battle power is not saved.
		_controller.SendBeadMakeStepChange();
	}

	/// <summary>
	/// 구슬 만들기 단계 변경 결과
	/// </summary>
	public void UpdateBeadMakeStepChange() {
		m_popPetCtrl.UpdateBeadMakeStepChange();
	}

	/// <summary>
	/// 구슬 강화
	/// </summary>
	/// <param name="accountHeroBeadId"></param>
	/// <param name="materialList"></param>
	private void SendBeadEnchant(string accountHeroBeadId, System.Collections.Generic.List<int> materialList) {
		// Battle power is saved only when the bead being enchanted sits in one of the character's
		// sockets. Find returns null for a bead that is only in the inventory, and then the
		// snapshot is skipped.
		if (Config.instance.SelectedPlayCharacter.BeadSocketList.Find(bs => bs.HeroBead != null && bs.HeroBead.AccountHeroBeadId == accountHeroBeadId) != null) {
			SaveCurrentBattlePower();
		}

		_controller.SendBeadEnchant(accountHeroBeadId, materialList);
	}

	/// <summary>
	/// 구슬 강화 결과
	/// </summary>
	/// <param name="nLevel"></param>
	public void UpdateBeadEnchant(int nExp, int nLevel) {
		// Refreshes stats under the same HeroPet condition as bead equip and unequip.
		m_popPetCtrl.UpdateBeadEnchant(nExp, nLevel);

		if (Config.instance.SelectedPlayCharacter.HeroPet != null) {
			DisplayBattlePower();
			SetBattlePower();
			SetHP();
		}
	}

	/// <summary>
	/// 펫 보유 개수 증가
	/// </summary>
	/// <param name="nSlotId"></param>
	public void SendPetSlotExtend(int nSlotId) {
		// The request is blocked only when both hold: the slot's required tradition is above the
		// character's, and the character has fewer dia than the slot's UnOwnDia cost. Example:
		// requires 3, character at 2, cost 100 and 50 dia held blocks it; holding 150 sends it.
		// Both lookups expect an entry for nSlotId.
		if ((Config.instance.TraditionList.Find(a => a.PetEquipSlotCount == nSlotId).TraditionId > Config.instance.SelectedPlayCharacter.Tradition)
		   && (Config.instance.SelectedPlayCharacter.Dia < Config.instance.PetEquippedSlotExtendRecipeList.Find(a => a.SlotId == nSlotId).UnOwnDia)
		) {
			// In town or a region the dia get-way popup opens; anywhere else only a centered toast
			// is shown.
			if ((InGameController.Inst.Location == PlayerLocation.Town) || (InGameController.Inst.Location == PlayerLocation.Region)) {
				OpenGetWayPopup(ShortageItem.Dia);
			}
			else {
				DisplayToastMessage(Config.instance.Dic["A31_TXT_082"], 0, ToastPosition.Center);
			}
			return;
		}

		// Also reached when the tradition requirement is already met, whatever the dia balance.
		_controller.SendPetSlotExtend(nSlotId);
	}

	/// <summary>
	/// 펫 보유 개수 증가 결과
	/// </summary>
	public void UpdatePetSlotExtend() {
		m_popPetCtrl.UpdatePetSlotExtend();
	}

	/// <summary>
	/// Same rule as SendPetSlotExtend, except the required tradition comes in as nTraditionId
	/// instead of being looked up; the recipe lookup expects an entry for nSocketId.
	/// </summary>
	public void SendBeadSocketExtend(int nSocketId, int nTraditionId) {
		if ((nTraditionId > Config.instance.SelectedPlayCharacter.Tradition)
		   && (Config.instance.SelectedPlayCharacter.Dia < Config.instance.BeadSocketExtendRecipeList.Find(a => a.SocketId == nSocketId).UnOwnDia)
		) {
			if ((InGameController.Inst.Location == PlayerLocation.Town) || (InGameController.Inst.Location == PlayerLocation.Region)) {
				OpenGetWayPopup(ShortageItem.Dia);
			}
			else {
				DisplayToastMessage(Config.instance.Dic["A31_TXT_082"], 0, ToastPosition.Center);
			}
			return;
		}

		// Only the socket id goes to the server; nTraditionId is used solely for the local check.
		_controller.SendBeadSocketExtend(nSocketId);
	}

	/// <summary>
	/// Dereferences m_popPetCtrl directly, like the other pet results, so it expects the pet popup
	/// to be open.
	/// </summary>
	public void UpdateBeadSocketExtend() {
		m_popPetCtrl.UpdateBeadSocketExtend();
	}
	#endregion
	#endregion
	#endregion
}
