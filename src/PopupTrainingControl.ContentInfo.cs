/*
 * Fills one shared entry popup with the details of one of four content types, each from its server
 * response body, and arms the popup's button to enter that content. Each Update method opens the
 * popup first, then overwrites the same named child objects under m_trnfPopup_Enter: title,
 * preview sprite, a usage counter, the time text, recommended power and required mount tier, two
 * record rows and a reward list. Config.instance supplies the limits, localized strings, assets
 * and the selected character. The button handler checks the limits again when clicked and then
 * fires that content's enter event or shows a warning toast. Each method ends by starting a
 * coroutine for the popup's time text.
 */
using ClientCommon;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;


public partial class PopupTrainingControl : MonoBehaviour {
	/// <summary>
	/// Shows the boss content popup; its difficulty and reward data are always looked up with the
	/// fixed Gaia tradition, not the selected character's tradition.
	/// </summary>
	public void UpdateBossAnnihilationInfo(CommandBody.BossAnnihilationInfoResponseBody body){
		// The popup is opened before any child is looked up and written, so the same call order is
		// kept in every Update method here.
		OpenEnterPopup ();

		// Every label comes from the localized dictionary by key, so a key missing from
		// Config.instance.Dic fails here rather than showing blank text.
		m_trnfPopup_Enter.Find ("PopupBackground/ImageTitle/Text").GetComponent<Text> ().text = Config.instance.Dic ["A10_NAME_004"];

		m_trnfPopup_Enter.Find ("Display0/ImagePrev").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite> ("gui_training", "img_mission_05");

		m_trnfPopup_Enter.Find ("Display0/ImageLimit/Text").GetComponent<Text> ().text = Config.instance.Dic ["A10_TXT_113"];

		// The counter turns red with an outline once the limit is reached, not only when it is
		// passed. For example, memberCount 10 with MaxMemberCount 10 gives red text with an
		// outline, while 9 gives white text without one.
		if (body.memberCount >= Config.instance.BossAnnihilation.MaxMemberCount) {
			// The format string gets the current count as {0} and the limit as {1}, wrapped in a
			// rich-text color tag that the Text component renders.
			m_trnfPopup_Enter.Find ("Display0/ImageLimit/TextValue").GetComponent<Text> ().text = "<color=#FF0000FF>" + string.Format (Config.instance.Dic ["A10_TXT_043"], body.memberCount, Config.instance.BossAnnihilation.MaxMemberCount) + "</color>";
			m_trnfPopup_Enter.Find ("Display0/ImageLimit/TextValue").GetComponent<Outline> ().enabled = true;
		} else {
			m_trnfPopup_Enter.Find ("Display0/ImageLimit/TextValue").GetComponent<Text> ().text = "<color=#FFFFFFFF>" + string.Format (Config.instance.Dic ["A10_TXT_043"], body.memberCount, Config.instance.BossAnnihilation.MaxMemberCount) + "</color>";
			m_trnfPopup_Enter.Find ("Display0/ImageLimit/TextValue").GetComponent<Outline> ().enabled = false;
		}

		// Copies whatever this content's time label shows at this moment; the coroutine started at
		// the end of the method keeps it updated later.
		m_trnfPopup_Enter.Find ("Display0/TextTime").GetComponent<Text> ().text = m_txtAnkouTombTime.text;

		// Difficulty data comes from the entry whose Tradition equals Gaia, and
		// BADiff.RecommendPower is read below.
		BossAnnihilationDifficulty BADiff = Config.instance.BossAnnihilation.BossAnnihilationDifficultyList.Find (a => a.Tradition == CommandBody.Tradition.Gaia);

		// The required tier is white when the character's MountTierId meets or exceeds it and red
		// otherwise. For example, a required tier of 3 against a MountTierId of 2 is shown in red.
		string color = (Config.instance.BossAnnihilation.RequiredMountTier <= Config.instance.SelectedPlayCharacter.MountTierId) ? "<color=#FFFFFFFF>" : "<color=#FF0000FF>";
		// The "n0" format adds group separators and no decimals, so 1234567 shows as "1,234,567"
		// under an en-US culture.
		m_trnfPopup_Enter.Find ("Display0/TextList/TextPower/Text1").GetComponent<Text> ().text = BADiff.RecommendPower.ToString ("n0");
		m_trnfPopup_Enter.Find ("Display0/TextList/TextTier/Text1").GetComponent<Text> ().text = color + Config.instance.BossAnnihilation.RequiredMountTier.ToString ("n0") + "</color>";

		// Row ImageLine0 holds the overall best record and ImageLine1 holds the player's own. In
		// each row, Text0 is the name, Text1 the value and Text2 a fallback message; the fields
		// that don't apply are set to null so no text from an earlier fill is left behind.
		if (body.bestRecord != null) {	// 암콜 기록이 있는 경우
			// A record from a different tradition than the selected character's is shown the same
			// way as having no record.
			if (body.bestRecord.tradition == Config.instance.SelectedPlayCharacter.Tradition) {
				m_trnfPopup_Enter.Find ("Display1/ImageLine0/Text/Text2").GetComponent<Text> ().text = null;
				m_trnfPopup_Enter.Find ("Display1/ImageLine0/Text/Text0").GetComponent<Text> ().text = body.bestRecord.name;
				m_trnfPopup_Enter.Find("Display1/ImageLine0/Text/Text1").GetComponent<Text>().text = body.bestRecord.damage.ToString("n0");
			} else {
				m_trnfPopup_Enter.Find ("Display1/ImageLine0/Text/Text0").GetComponent<Text> ().text = null;
				m_trnfPopup_Enter.Find ("Display1/ImageLine0/Text/Text1").GetComponent<Text> ().text = null;
				m_trnfPopup_Enter.Find ("Display1/ImageLine0/Text/Text2").GetComponent<Text> ().text = Config.instance.Dic ["A07_TXT_117"];
			}
		} else {	// 암콜 기록이 없는 경우
			m_trnfPopup_Enter.Find ("Display1/ImageLine0/Text/Text0").GetComponent<Text> ().text = null;
			m_trnfPopup_Enter.Find ("Display1/ImageLine0/Text/Text1").GetComponent<Text> ().text = null;
			m_trnfPopup_Enter.Find ("Display1/ImageLine0/Text/Text2").GetComponent<Text> ().text = Config.instance.Dic ["A07_TXT_117"];
		}

		if (body.myBestRecord != null) {	// 내 암콜 기록이 있는 경우
			if (body.myBestRecord.tradition == Config.instance.SelectedPlayCharacter.Tradition) {
				m_trnfPopup_Enter.Find ("Display1/ImageLine1/Text/Text2").GetComponent<Text> ().text = null;
				// The player's row shows the selected character's own name rather than a name
				// taken from the record.
				m_trnfPopup_Enter.Find ("Display1/ImageLine1/Text/Text0").GetComponent<Text> ().text = Config.instance.SelectedPlayCharacter.Name;
				m_trnfPopup_Enter.Find("Display1/ImageLine1/Text/Text1").GetComponent<Text>().text = body.myBestRecord.damage.ToString("n0");
			} else {
				m_trnfPopup_Enter.Find ("Display1/ImageLine1/Text/Text0").GetComponent<Text> ().text = null;
				m_trnfPopup_Enter.Find ("Display1/ImageLine1/Text/Text1").GetComponent<Text> ().text = null;
				m_trnfPopup_Enter.Find ("Display1/ImageLine1/Text/Text2").GetComponent<Text> ().text = Config.instance.Dic ["A07_TXT_117"];
			}
		} else {	// 내 암콜 기록이 없는 경우
			m_trnfPopup_Enter.Find ("Display1/ImageLine1/Text/Text0").GetComponent<Text> ().text = null;
			m_trnfPopup_Enter.Find ("Display1/ImageLine1/Text/Text1").GetComponent<Text> ().text = null;
			m_trnfPopup_Enter.Find ("Display1/ImageLine1/Text/Text2").GetComponent<Text> ().text = Config.instance.Dic ["A07_TXT_117"];
		}

		// The reward list uses the same Gaia filter as the difficulty lookup above.
		InstantiateRewardList (Config.instance.BossAnnihilation.BossAnnihilationAvailableRewardList.FindAll (a => a.Tradition == CommandBody.Tradition.Gaia));

		// Clearing the runtime listeners first keeps each reopen from adding one more handler,
		// which would fire the enter event several times per click. Listeners set up in the
		// inspector are not removed by this call.
		m_trnfPopup_Enter.Find ("Button").GetComponent<Button> ().onClick.RemoveAllListeners ();
		// The lambda captures this body, so clicks compare the member count from the response that
		// filled the popup against the current config limit.
		m_trnfPopup_Enter.Find ("Button").GetComponent<Button> ().onClick.AddListener (() => {
			if (body.memberCount >= Config.instance.BossAnnihilation.MaxMemberCount) {	// 멤버수가 초과 되었는지 체크
				m_GameUI.DisplayToastMessage(Config.instance.Dic ["A10_TXT_034"], (int)MessageIcon.Warning, ToastPosition.Center);
			} else {
				// The calls are fully qualified because System.Diagnostics is also imported, and a
				// bare Debug would clash with UnityEngine.Debug.
				UnityEngine.Debug.Log("Config.instance.BossAnnihilation.isFinished : " + Config.instance.BossAnnihilation.isFinished);
				UnityEngine.Debug.Log("Config.instance.BossAnnihilation.isOpened : " + Config.instance.BossAnnihilation.isOpened);

				// Entry needs both IsEnterAdmitted and isFinished being false. If isFinished is
				// set, the player gets toast A10_TXT_151 instead of entering.
				if (Config.instance.BossAnnihilation.IsEnterAdmitted) {				// 입장 가능 상태 인지 체크
					if (!Config.instance.BossAnnihilation.isFinished) {
						BossAnnihilationEnterEvent.Invoke();
					} else {
						m_GameUI.DisplayToastMessage(Config.instance.Dic ["A10_TXT_151"], (int)MessageIcon.Warning, ToastPosition.Center);
					}
				} else {
					// 서버에서 응답받은 멤버 최대 수와 clientConfig 값이 다를 수 있어 체크 한번 더
					if(Config.instance.BossAnnihilation.MaxMemberCount <= body.memberCount){
						m_GameUI.DisplayToastMessage(Config.instance.Dic ["A10_TXT_116"], (int)MessageIcon.Warning, ToastPosition.Center);
					}
					else m_GameUI.DisplayToastMessage(Config.instance.Dic ["A10_TXT_033"], (int)MessageIcon.Warning, ToastPosition.Center);
				}
			}
		});
		// This content uses its own coroutine for the time text, while the other three pass their
		// label to UpdatePopupTimeText.
		StartCoroutine(UpdateBossAnnihilationTimeText());
	}

	/// <summary>
	/// Shows the trade ship popup, where the limit is a play count rather than a member count, and
	/// difficulty and rewards follow the selected character's tradition.
	/// </summary>
	public void UpdateTradeShipInfo(CommandBody.TradeShipInfoResponseBody body){
		VIPLevel vipLevel = Config.instance.SelectedPlayCharacter.GetMyVIPLevel ();
		int AdditionalEnterCount = 0;
		// A character without a VIP level gets no extra entries.
		if (vipLevel != null) {
			AdditionalEnterCount = vipLevel.AdditionalTradeShipEnterCount;
		}
		// The play limit is the base entry count plus the VIP bonus. For example, EnterCount 2
		// with a VIP bonus of 1 gives 3, so a playCount of 3 turns the counter red and makes the
		// button show the A10_TXT_034 toast.
		int nPlayLimitCount = Config.instance.TradeShip.EnterCount + AdditionalEnterCount;

		OpenEnterPopup ();

		m_trnfPopup_Enter.Find ("PopupBackground/ImageTitle/Text").GetComponent<Text> ().text = Config.instance.Dic ["A10_NAME_002"];

		m_trnfPopup_Enter.Find ("Display0/ImagePrev").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite> ("gui_training", "img_mission_07");

		m_trnfPopup_Enter.Find ("Display0/ImageLimit/Text").GetComponent<Text> ().text = Config.instance.Dic ["A10_TXT_042"];

		if (body.playCount >= nPlayLimitCount) {
			m_trnfPopup_Enter.Find ("Display0/ImageLimit/TextValue").GetComponent<Text> ().text = "<color=#FF0000FF>" + string.Format (Config.instance.Dic ["A10_TXT_043"], body.playCount, nPlayLimitCount) + "</color>";
			m_trnfPopup_Enter.Find ("Display0/ImageLimit/TextValue").GetComponent<Outline> ().enabled = true;
		} else {
			m_trnfPopup_Enter.Find ("Display0/ImageLimit/TextValue").GetComponent<Text> ().text = "<color=#FFFFFFFF>" + string.Format (Config.instance.Dic ["A10_TXT_043"], body.playCount, nPlayLimitCount) + "</color>";
			m_trnfPopup_Enter.Find ("Display0/ImageLimit/TextValue").GetComponent<Outline> ().enabled = false;
		}

		// This toast appears as soon as the popup is filled, before the player does anything,
		// whenever the response sets abnormalPlayRewarded.
		if (body.abnormalPlayRewarded) {
			m_GameUI.DisplayToastMessage (Config.instance.Dic ["A07_TXT_116"], (int)MessageIcon.Warning, ToastPosition.Center);
		}

		m_trnfPopup_Enter.Find ("Display0/TextTime").GetComponent<Text> ().text = m_txtTradeShipTime.text;

		// TSDiff is the difficulty entry whose Tradition equals the selected character's, and its
		// RecommendPower is shown below.
		TradeShipDifficulty TSDiff = Config.instance.TradeShip.TradeShipDifficultyList.Find (a => a.Tradition == Config.instance.SelectedPlayCharacter.Tradition);

		string color = (Config.instance.TradeShip.RequiredMountTier <= Config.instance.SelectedPlayCharacter.MountTierId) ? "<color=#FFFFFFFF>" : "<color=#FF0000FF>";
		m_trnfPopup_Enter.Find ("Display0/TextList/TextPower/Text1").GetComponent<Text> ().text = TSDiff.RecommendPower.ToString ("n0");
		m_trnfPopup_Enter.Find ("Display0/TextList/TextTier/Text1").GetComponent<Text> ().text = color + Config.instance.TradeShip.RequiredMountTier.ToString ("n0") + "</color>";

		// Same row layout as the boss popup, but the value shown is the record's point instead of
		// damage.
		if (body.bestRecord != null) {	// 통천선 기록이 있는 경우
			if (body.bestRecord.tradition == Config.instance.SelectedPlayCharacter.Tradition) {
				m_trnfPopup_Enter.Find ("Display1/ImageLine0/Text/Text2").GetComponent<Text> ().text = null;
				m_trnfPopup_Enter.Find ("Display1/ImageLine0/Text/Text0").GetComponent<Text> ().text = body.bestRecord.name;
				m_trnfPopup_Enter.Find ("Display1/ImageLine0/Text/Text1").GetComponent<Text> ().text = body.bestRecord.point.ToString ("n0");
			} else {
				m_trnfPopup_Enter.Find ("Display1/ImageLine0/Text/Text0").GetComponent<Text> ().text = null;
				m_trnfPopup_Enter.Find ("Display1/ImageLine0/Text/Text1").GetComponent<Text> ().text = null;
				m_trnfPopup_Enter.Find ("Display1/ImageLine0/Text/Text2").GetComponent<Text> ().text = Config.instance.Dic ["A07_TXT_117"];
			}
		} else {	// 통천선 기록이 없는 경우
			m_trnfPopup_Enter.Find ("Display1/ImageLine0/Text/Text0").GetComponent<Text> ().text = null;
			m_trnfPopup_Enter.Find ("Display1/ImageLine0/Text/Text1").GetComponent<Text> ().text = null;
			m_trnfPopup_Enter.Find ("Display1/ImageLine0/Text/Text2").GetComponent<Text> ().text = Config.instance.Dic ["A07_TXT_117"];
		}

		if (body.myBestRecord != null) {	// 내 통천선 기록이 있는 경우
			if (body.myBestRecord.tradition == Config.instance.SelectedPlayCharacter.Tradition) {
				m_trnfPopup_Enter.Find ("Display1/ImageLine1/Text/Text2").GetComponent<Text> ().text = null;
				m_trnfPopup_Enter.Find ("Display1/ImageLine1/Text/Text0").GetComponent<Text> ().text = Config.instance.SelectedPlayCharacter.Name;
				m_trnfPopup_Enter.Find ("Display1/ImageLine1/Text/Text1").GetComponent<Text> ().text = body.myBestRecord.point.ToString ("n0");
			} else {
				m_trnfPopup_Enter.Find ("Display1/ImageLine1/Text/Text0").GetComponent<Text> ().text = null;
				m_trnfPopup_Enter.Find ("Display1/ImageLine1/Text/Text1").GetComponent<Text> ().text = null;
				m_trnfPopup_Enter.Find ("Display1/ImageLine1/Text/Text2").GetComponent<Text> ().text = Config.instance.Dic ["A07_TXT_117"];
			}
		} else {	// 내 통천선 기록이 없는 경우
			m_trnfPopup_Enter.Find ("Display1/ImageLine1/Text/Text0").GetComponent<Text> ().text = null;
			m_trnfPopup_Enter.Find ("Display1/ImageLine1/Text/Text1").GetComponent<Text> ().text = null;
			m_trnfPopup_Enter.Find ("Display1/ImageLine1/Text/Text2").GetComponent<Text> ().text = Config.instance.Dic ["A07_TXT_117"];
		}

		// Rewards are filtered to the selected character's tradition, matching the difficulty
		// lookup.
		InstantiateRewardList (Config.instance.TradeShip.TradeShipAvailableRewardList.FindAll (a => a.Tradition == Config.instance.SelectedPlayCharacter.Tradition));

		m_trnfPopup_Enter.Find ("Button").GetComponent<Button> ().onClick.RemoveAllListeners ();
		// The checks run in order: the play limit first, then IsEnterAdmitted, with toast
		// A10_TXT_033 when entry isn't admitted.
		m_trnfPopup_Enter.Find ("Button").GetComponent<Button> ().onClick.AddListener (() => {
			if (body.playCount >= nPlayLimitCount) {	// 플레이 횟수 체크
				m_GameUI.DisplayToastMessage(Config.instance.Dic ["A10_TXT_034"], (int)MessageIcon.Warning, ToastPosition.Center);
			} else if (Config.instance.TradeShip.IsEnterAdmitted) {				// 입장 가능 상태 인지 체크
				TradeShipEnterEvent.Invoke();
			} else {
				m_GameUI.DisplayToastMessage(Config.instance.Dic ["A10_TXT_033"], (int)MessageIcon.Warning, ToastPosition.Center);
			}
		});
		// Passes this content's own time label, the one copied into the popup earlier.
		StartCoroutine(UpdatePopupTimeText(m_txtTradeShipTime));
	}

	/// <summary>
	/// Shows the arena popup. Recommended power is read straight from Config.instance.Arena rather
	/// than from a per-tradition difficulty list.
	/// </summary>
	public void UpdateArenaInfo(CommandBody.ArenaInfoResponseBody body){
		OpenEnterPopup ();

		m_trnfPopup_Enter.Find ("PopupBackground/ImageTitle/Text").GetComponent<Text> ().text = Config.instance.Dic ["A10_NAME_005"];

		m_trnfPopup_Enter.Find ("Display0/ImagePrev").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite> ("gui_training", "img_mission_08");

		m_trnfPopup_Enter.Find ("Display0/ImageLimit/Text").GetComponent<Text> ().text = Config.instance.Dic ["A10_TXT_113"];

		if (body.memberCount >= Config.instance.Arena.MaxMemberCount) {
			m_trnfPopup_Enter.Find ("Display0/ImageLimit/TextValue").GetComponent<Text> ().text = "<color=#FF0000FF>" + string.Format (Config.instance.Dic ["A10_TXT_043"], body.memberCount, Config.instance.Arena.MaxMemberCount) + "</color>";
			m_trnfPopup_Enter.Find ("Display0/ImageLimit/TextValue").GetComponent<Outline> ().enabled = true;
		} else {
			m_trnfPopup_Enter.Find ("Display0/ImageLimit/TextValue").GetComponent<Text> ().text = "<color=#FFFFFFFF>" + string.Format (Config.instance.Dic ["A10_TXT_043"], body.memberCount, Config.instance.Arena.MaxMemberCount) + "</color>";
			m_trnfPopup_Enter.Find ("Display0/ImageLimit/TextValue").GetComponent<Outline> ().enabled = false;
		}

		m_trnfPopup_Enter.Find ("Display0/TextTime").GetComponent<Text> ().text = m_txtArenaTime.text;

		// Same tier coloring rule: white when MountTierId is at least RequiredMountTier, red when
		// it is lower.
		string color = (Config.instance.Arena.RequiredMountTier <= Config.instance.SelectedPlayCharacter.MountTierId) ? "<color=#FFFFFFFF>" : "<color=#FF0000FF>";
		m_trnfPopup_Enter.Find ("Display0/TextList/TextPower/Text1").GetComponent<Text> ().text = Config.instance.Arena.RecommendPower.ToString ("n0");
		m_trnfPopup_Enter.Find ("Display0/TextList/TextTier/Text1").GetComponent<Text> ().text = color + Config.instance.Arena.RequiredMountTier.ToString ("n0") + "</color>";

		// Unlike the boss and trade ship popups, arena records are shown whatever their tradition.
		if (body.bestRecord != null) {	// 결투장 기록이 있는 경우
			m_trnfPopup_Enter.Find ("Display1/ImageLine0/Text/Text2").GetComponent<Text> ().text = null;
			m_trnfPopup_Enter.Find ("Display1/ImageLine0/Text/Text0").GetComponent<Text> ().text = body.bestRecord.name;
			m_trnfPopup_Enter.Find ("Display1/ImageLine0/Text/Text1").GetComponent<Text> ().text = body.bestRecord.point.ToString ("n0");
		} else {	// 결투장 기록이 없는 경우
			m_trnfPopup_Enter.Find ("Display1/ImageLine0/Text/Text0").GetComponent<Text> ().text = null;
			m_trnfPopup_Enter.Find ("Display1/ImageLine0/Text/Text1").GetComponent<Text> ().text = null;
			m_trnfPopup_Enter.Find ("Display1/ImageLine0/Text/Text2").GetComponent<Text> ().text = Config.instance.Dic ["A07_TXT_117"];
		}

		if (body.myBestRecord != null) {	// 내 결투장 기록이 있는 경우
			m_trnfPopup_Enter.Find ("Display1/ImageLine1/Text/Text2").GetComponent<Text> ().text = null;
			m_trnfPopup_Enter.Find ("Display1/ImageLine1/Text/Text0").GetComponent<Text> ().text = Config.instance.SelectedPlayCharacter.Name;
			m_trnfPopup_Enter.Find ("Display1/ImageLine1/Text/Text1").GetComponent<Text> ().text = body.myBestRecord.point.ToString ("n0");
		} else {	// 내 결투장 기록이 없는 경우
			m_trnfPopup_Enter.Find ("Display1/ImageLine1/Text/Text0").GetComponent<Text> ().text = null;
			m_trnfPopup_Enter.Find ("Display1/ImageLine1/Text/Text1").GetComponent<Text> ().text = null;
			m_trnfPopup_Enter.Find ("Display1/ImageLine1/Text/Text2").GetComponent<Text> ().text = Config.instance.Dic ["A07_TXT_117"];
		}

		// The whole reward list is passed with no tradition filter.
		InstantiateRewardList (Config.instance.Arena.ArenaAvailableRewardList);

		m_trnfPopup_Enter.Find ("Button").GetComponent<Button> ().onClick.RemoveAllListeners ();
		// A member count at or above the limit blocks entry, then IsEnterAdmitted decides between
		// the enter event and toast A10_TXT_033.
		m_trnfPopup_Enter.Find ("Button").GetComponent<Button> ().onClick.AddListener (() => {
			if (body.memberCount >= Config.instance.Arena.MaxMemberCount) {	// 멤버수가 초과 되었는지 체크
				m_GameUI.DisplayToastMessage(Config.instance.Dic ["A10_TXT_034"], (int)MessageIcon.Warning, ToastPosition.Center);
			} else if (Config.instance.Arena.IsEnterAdmitted) {				// 입장 가능 상태 인지 체크
				ArenaEnterEvent.Invoke();
			} else {
				m_GameUI.DisplayToastMessage(Config.instance.Dic ["A10_TXT_033"], (int)MessageIcon.Warning, ToastPosition.Center);
			}
		});
		StartCoroutine(UpdatePopupTimeText(m_txtArenaTime));
	}

	/// <summary>
	/// Shows the team battlefield popup. It follows the arena layout, including records and rewards
	/// without a tradition filter, and adds a play count check when entering.
	/// </summary>
	public void UpdateTeamBattlefieldInfo(CommandBody.TeamBattlefieldInfoResponseBody body){
		OpenEnterPopup ();

		m_trnfPopup_Enter.Find ("PopupBackground/ImageTitle/Text").GetComponent<Text> ().text = Config.instance.Dic ["A10_NAME_016"];

		m_trnfPopup_Enter.Find ("Display0/ImagePrev").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite> ("gui_training", "img_mission_09");

		m_trnfPopup_Enter.Find ("Display0/ImageLimit/Text").GetComponent<Text> ().text = Config.instance.Dic ["A10_TXT_113"];

		if (body.memberCount >= Config.instance.TeamBattlefield.MaxMemberCount) {
			m_trnfPopup_Enter.Find ("Display0/ImageLimit/TextValue").GetComponent<Text> ().text = "<color=#FF0000FF>" + string.Format (Config.instance.Dic ["A10_TXT_043"], body.memberCount, Config.instance.TeamBattlefield.MaxMemberCount) + "</color>";
			m_trnfPopup_Enter.Find ("Display0/ImageLimit/TextValue").GetComponent<Outline> ().enabled = true;
		} else {
			m_trnfPopup_Enter.Find ("Display0/ImageLimit/TextValue").GetComponent<Text> ().text = "<color=#FFFFFFFF>" + string.Format (Config.instance.Dic ["A10_TXT_043"], body.memberCount, Config.instance.TeamBattlefield.MaxMemberCount) + "</color>";
			m_trnfPopup_Enter.Find ("Display0/ImageLimit/TextValue").GetComponent<Outline> ().enabled = false;
		}

		// The time label used here is m_txtTeamBattleFieldTime, the same one handed to the
		// coroutine at the end.
		m_trnfPopup_Enter.Find ("Display0/TextTime").GetComponent<Text> ().text = m_txtTeamBattleFieldTime.text;

		string color = (Config.instance.TeamBattlefield.RequiredMountTier <= Config.instance.SelectedPlayCharacter.MountTierId) ? "<color=#FFFFFFFF>" : "<color=#FF0000FF>";
		m_trnfPopup_Enter.Find ("Display0/TextList/TextPower/Text1").GetComponent<Text> ().text = Config.instance.TeamBattlefield.RecommendPower.ToString ("n0");
		m_trnfPopup_Enter.Find ("Display0/TextList/TextTier/Text1").GetComponent<Text> ().text = color + Config.instance.TeamBattlefield.RequiredMountTier.ToString ("n0") + "</color>";

		if (body.bestRecord != null) {	// 전장 기록이 있는 경우
			m_trnfPopup_Enter.Find ("Display1/ImageLine0/Text/Text2").GetComponent<Text> ().text = null;
			m_trnfPopup_Enter.Find ("Display1/ImageLine0/Text/Text0").GetComponent<Text> ().text = body.bestRecord.name;
			m_trnfPopup_Enter.Find ("Display1/ImageLine0/Text/Text1").GetComponent<Text> ().text = body.bestRecord.point.ToString ("n0");
		} else {	// 전장 기록이 없는 경우
			m_trnfPopup_Enter.Find ("Display1/ImageLine0/Text/Text0").GetComponent<Text> ().text = null;
			m_trnfPopup_Enter.Find ("Display1/ImageLine0/Text/Text1").GetComponent<Text> ().text = null;
			m_trnfPopup_Enter.Find ("Display1/ImageLine0/Text/Text2").GetComponent<Text> ().text = Config.instance.Dic ["A07_TXT_117"];
		}

		if (body.myBestRecord != null) {	// 내 전장 기록이 있는 경우
			m_trnfPopup_Enter.Find ("Display1/ImageLine1/Text/Text2").GetComponent<Text> ().text = null;
			m_trnfPopup_Enter.Find ("Display1/ImageLine1/Text/Text0").GetComponent<Text> ().text = Config.instance.SelectedPlayCharacter.Name;
			m_trnfPopup_Enter.Find ("Display1/ImageLine1/Text/Text1").GetComponent<Text> ().text = body.myBestRecord.point.ToString ("n0");
		} else {	// 내 전장 기록이 없는 경우
			m_trnfPopup_Enter.Find ("Display1/ImageLine1/Text/Text0").GetComponent<Text> ().text = null;
			m_trnfPopup_Enter.Find ("Display1/ImageLine1/Text/Text1").GetComponent<Text> ().text = null;
			m_trnfPopup_Enter.Find ("Display1/ImageLine1/Text/Text2").GetComponent<Text> ().text = Config.instance.Dic ["A07_TXT_117"];
		}

		InstantiateRewardList (Config.instance.TeamBattlefield.TeamBattlefieldAvailableRewardList);

		m_trnfPopup_Enter.Find ("Button").GetComponent<Button> ().onClick.RemoveAllListeners ();
		// Three checks run in order: the member count from the response, then IsEnterAdmitted,
		// then PlayCount against MaxPlayCount read from config at click time.
		m_trnfPopup_Enter.Find ("Button").GetComponent<Button> ().onClick.AddListener (() => {
			if (body.memberCount >= Config.instance.TeamBattlefield.MaxMemberCount) {	// 멤버수가 초과 되었는지 체크
				m_GameUI.DisplayToastMessage(Config.instance.Dic ["A10_TXT_034"], (int)MessageIcon.Warning, ToastPosition.Center);
			} else {
				if (Config.instance.TeamBattlefield.IsEnterAdmitted) {				// 입장 가능 상태 인지 체크
					// Entry needs PlayCount strictly below MaxPlayCount. For example, with
					// MaxPlayCount 3, a PlayCount of 2 enters and 3 shows the A10_TXT_033 toast,
					// the same message as when entry isn't admitted.
					if (Config.instance.TeamBattlefield.PlayCount < Config.instance.TeamBattlefield.MaxPlayCount) {
						TeamBattleFieldEnterEvent.Invoke ();
					} else {
						m_GameUI.DisplayToastMessage (Config.instance.Dic ["A10_TXT_033"], (int)MessageIcon.Warning, ToastPosition.Center);
					}
				} else {
					m_GameUI.DisplayToastMessage (Config.instance.Dic ["A10_TXT_033"], (int)MessageIcon.Warning, ToastPosition.Center);
				}
			}
		});
		// Starts the time text update for the team battlefield label.
		StartCoroutine(UpdatePopupTimeText(m_txtTeamBattleFieldTime));
	}
}
