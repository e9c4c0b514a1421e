/*
 * Builds the training popup's screens and cards from the "gui_training" asset bundle. Each
 * InstantiateCard overload clones the shared Card0 prefab under a given parent and fills its
 * title, lock text, play count and two-line schedule from Config.instance.Dic. It stores the
 * card's time label in a member field, wires its preview button to an info event, and locks or
 * unlocks the card against the selected character's main quest id. InstantiateMenuDisplay picks a
 * display prefab by m_nMenu, runs that menu's setup (for menu 7, one battlefield grid holding the
 * team and guild cards), then stretches the display over m_trnfBg and records it in m_trnfDisplay.
 * The last two public methods drive pages by switching a toggle or firing a card button's click.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using UnityEngine.EventSystems;
using UnityEngine.UI.Extensions;
using LitJson;
//수동 추가 include
using System.Xml.Linq;

public partial class PopupTrainingControl : MonoBehaviour
{
	#region 특정훈련
	//1.보스 섬멸
	void InstantiateCard(BossAnnihilation training, Transform ParentObj)
	{
		// The card is instantiated without a parent, so after SetParent below keeps its world
		// transform, position, scale and rotation must be reset by hand or the card would keep the
		// prefab's world placement.
		GameObject objBossAnnihilation = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_training", "Card0"));
		RectTransform rectTrnfBossAnnihilation = objBossAnnihilation.GetComponent<RectTransform>();
		rectTrnfBossAnnihilation.name = "BossAnnihilation";
		rectTrnfBossAnnihilation.SetParent(ParentObj);
		rectTrnfBossAnnihilation.anchoredPosition3D = new Vector3(0, 0, 0);
		rectTrnfBossAnnihilation.localScale = new Vector3(1, 1, 1);
		rectTrnfBossAnnihilation.localEulerAngles = new Vector3(0, 0, 0);
		rectTrnfBossAnnihilation.Find("ImagePrev").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_training", "btn_mission_03");
		rectTrnfBossAnnihilation.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A10_BTN_013"];
		// The required main quest id fills placeholder {0} of the lock message.
		rectTrnfBossAnnihilation.Find("ImageLock/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A10_TXT_115"], training.RequiredMainQuestId);
		rectTrnfBossAnnihilation.Find("ImageBox/TextTitle").GetComponent<Text>().text = Config.instance.Dic["A10_TXT_025"];
		// Placeholder {0} gets the plays used and {1} the maximum.
		rectTrnfBossAnnihilation.Find("PlayCount").GetComponent<Text>().text = string.Format(Config.instance.Dic["A10_TXT_163"], training.PlayCount, training.MaxPlayCount);

		// The localized schedule text is cut before its last word so the two parts can go into
		// separate Text objects. For "a b c", Split gives ["a","b","c"], the last word "c" has
		// length 1, Remove(5 - 1) leaves "a b " with its trailing space, and strline2 becomes "
		// c". Text with no space yields one element, so strline1 is empty and strline2 is a space
		// plus the whole text.
		string[] spliter = Config.instance.Dic["A10_TXT_178"].Split(' ');
		string strline1 = Config.instance.Dic["A10_TXT_178"].Remove(Config.instance.Dic["A10_TXT_178"].Length - spliter[spliter.Length - 1].Length);
		string strline2 = ' ' + spliter[spliter.Length - 1];
		spliter = Config.instance.Dic["A10_TXT_181"].Split(' ');
		string strline3 = Config.instance.Dic["A10_TXT_181"].Remove(Config.instance.Dic["A10_TXT_181"].Length - spliter[spliter.Length - 1].Length);
		// The last word of A10_TXT_181 is itself used as a format string and receives only the
		// minutes component of StartDelayTime. For 3900 seconds (1 h 5 min), Minutes is 5, not 65,
		// so whole hours drop out. Braces that do not form a valid placeholder make string.Format
		// throw a FormatException.
		string strline4 = string.Format(' ' + spliter[spliter.Length - 1] + "", TimeSpan.FromSeconds(training.StartDelayTime).Minutes);
		rectTrnfBossAnnihilation.Find("Schedule/Text0/Text0").GetComponent<Text>().text = strline1;
		rectTrnfBossAnnihilation.Find("Schedule/Text0/Text1").GetComponent<Text>().text = strline2;
		rectTrnfBossAnnihilation.Find("Schedule/Text1/Text0").GetComponent<Text>().text = strline3;
		rectTrnfBossAnnihilation.Find("Schedule/Text1/Text1").GetComponent<Text>().text = strline4;
		// The label is kept in a member so time text can be written after the card is built.
		// Building the card again replaces this reference with the new card's label.
		m_txtBossAnnihilationTime = rectTrnfBossAnnihilation.Find("ImageBox/TextTime").GetComponent<Text>();
		// The listener is added even for a locked card. Disabling the Button component below is
		// what stops pointer clicks from reaching it.
		rectTrnfBossAnnihilation.Find("ImagePrev").GetComponent<Button>().onClick.AddListener(() => { BossAnnihilationInfoEvent.Invoke(false); });

		// The test is strictly greater. With RequiredMainQuestId 10, a character at main quest 10
		// stays locked and one at 11 is unlocked.
		if (Config.instance.SelectedPlayCharacter.MainQuestId > training.RequiredMainQuestId)
		{
			rectTrnfBossAnnihilation.Find("ImagePrev").GetComponent<Button>().enabled = true;
			// ImagePanel is the overlay image that is shown only while the card is locked,
			// together with ImageLock and its message.
			rectTrnfBossAnnihilation.Find("ImagePanel").GetComponent<Image>().enabled = false;
			rectTrnfBossAnnihilation.Find("ImageLock").gameObject.SetActive(false);
		}
		else
		{
			rectTrnfBossAnnihilation.Find("ImagePrev").GetComponent<Button>().enabled = false;
			rectTrnfBossAnnihilation.Find("ImagePanel").GetComponent<Image>().enabled = true;
			rectTrnfBossAnnihilation.Find("ImageLock").gameObject.SetActive(true);
		}
	}

	//2.교역선
	void InstantiateCard(TradeShip training, Transform ParentObj)
	{
		GameObject objTradeShip = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_training", "Card0"));
		RectTransform rectTrnfTradeShip = objTradeShip.GetComponent<RectTransform>();

		// The VIP bonus defaults to 0, so a character without a VIP level just sees the base entry
		// count.
		int nTradeShipEnterCount = 0;
		VIPLevel vip = Config.instance.SelectedPlayCharacter.GetMyVIPLevel();
		if (vip != null)
		{
			nTradeShipEnterCount = vip.AdditionalTradeShipEnterCount;
		}

		rectTrnfTradeShip.name = "TradeShip";
		rectTrnfTradeShip.SetParent(ParentObj);
		rectTrnfTradeShip.anchoredPosition3D = new Vector3(0, 0, 0);
		rectTrnfTradeShip.localScale = new Vector3(1, 1, 1);
		rectTrnfTradeShip.localEulerAngles = new Vector3(0, 0, 0);
		rectTrnfTradeShip.Find("ImagePrev").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_training", "btn_mission_01");
		rectTrnfTradeShip.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A10_BTN_011"];
		rectTrnfTradeShip.Find("ImageLock/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A10_TXT_115"], training.RequiredMainQuestId);
		rectTrnfTradeShip.Find("ImageBox/TextTitle").GetComponent<Text>().text = Config.instance.Dic["A10_TXT_021"];
		// The maximum shown is the base entry count plus the VIP bonus; for example, EnterCount 3
		// with a bonus of 2 displays 5. This card uses format key A10_TXT_162, where the other
		// cards use A10_TXT_163.
		rectTrnfTradeShip.Find("PlayCount").GetComponent<Text>().text = string.Format(Config.instance.Dic["A10_TXT_162"], training.PlayCount, (training.EnterCount + nTradeShipEnterCount));


		string[] spliter = Config.instance.Dic["A10_TXT_179"].Split(' ');
		string strline1 = Config.instance.Dic["A10_TXT_179"].Remove(Config.instance.Dic["A10_TXT_179"].Length - spliter[spliter.Length - 1].Length);
		string strline2 = ' ' + spliter[spliter.Length - 1];
		spliter = Config.instance.Dic["A10_TXT_181"].Split(' ');
		string strline3 = Config.instance.Dic["A10_TXT_181"].Remove(Config.instance.Dic["A10_TXT_181"].Length - spliter[spliter.Length - 1].Length);
		string strline4 = string.Format(' ' + spliter[spliter.Length - 1] + "", TimeSpan.FromSeconds(training.StartDelayTime).Minutes);
		rectTrnfTradeShip.Find("Schedule/Text0/Text0").GetComponent<Text>().text = strline1;
		rectTrnfTradeShip.Find("Schedule/Text0/Text1").GetComponent<Text>().text = strline2;
		rectTrnfTradeShip.Find("Schedule/Text1/Text0").GetComponent<Text>().text = strline3;
		rectTrnfTradeShip.Find("Schedule/Text1/Text1").GetComponent<Text>().text = strline4;
		m_txtTradeShipTime = rectTrnfTradeShip.Find("ImageBox/TextTime").GetComponent<Text>();
		// TradeShipInfoEvent takes no argument, unlike the other cards' info events, which are
		// invoked with false.
		rectTrnfTradeShip.Find("ImagePrev").GetComponent<Button>().onClick.AddListener(() => { TradeShipInfoEvent.Invoke(); });

		if (Config.instance.SelectedPlayCharacter.MainQuestId > training.RequiredMainQuestId)
		{
			rectTrnfTradeShip.Find("ImagePrev").GetComponent<Button>().enabled = true;
			rectTrnfTradeShip.Find("ImagePanel").GetComponent<Image>().enabled = false;
			rectTrnfTradeShip.Find("ImageLock").gameObject.SetActive(false);
		}
		else
		{
			rectTrnfTradeShip.Find("ImagePrev").GetComponent<Button>().enabled = false;
			rectTrnfTradeShip.Find("ImagePanel").GetComponent<Image>().enabled = true;
			rectTrnfTradeShip.Find("ImageLock").gameObject.SetActive(true);
		}
	}

	//3.경기장
	void InstantiateCard(Arena training, Transform ParentObj)
	{
		GameObject objArena = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_training", "Card0"));
		RectTransform rectTrnfArena = objArena.GetComponent<RectTransform>();
		rectTrnfArena.name = "Arena";
		rectTrnfArena.SetParent(ParentObj);
		rectTrnfArena.anchoredPosition3D = new Vector3(0, 0, 0);
		rectTrnfArena.localScale = new Vector3(1, 1, 1);
		rectTrnfArena.localEulerAngles = new Vector3(0, 0, 0);
		rectTrnfArena.Find("ImagePrev").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_training", "btn_mission_04");
		rectTrnfArena.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A10_BTN_014"];
		rectTrnfArena.Find("ImageLock/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A10_TXT_115"], training.RequiredMainQuestId);
		rectTrnfArena.Find("ImageBox/TextTitle").GetComponent<Text>().text = Config.instance.Dic["A10_TXT_021"];
		// Arena shows PlayCount against MaxPlayCount with no VIP adjustment.
		rectTrnfArena.Find("PlayCount").GetComponent<Text>().text = string.Format(Config.instance.Dic["A10_TXT_163"], training.PlayCount, training.MaxPlayCount);
		string[] spliter = Config.instance.Dic["A10_TXT_180"].Split(' ');
		string strline1 = Config.instance.Dic["A10_TXT_180"].Remove(Config.instance.Dic["A10_TXT_180"].Length - spliter[spliter.Length - 1].Length);
		string strline2 = ' ' + spliter[spliter.Length - 1];
		spliter = Config.instance.Dic["A10_TXT_181"].Split(' ');
		string strline3 = Config.instance.Dic["A10_TXT_181"].Remove(Config.instance.Dic["A10_TXT_181"].Length - spliter[spliter.Length - 1].Length);
		string strline4 = string.Format(' ' + spliter[spliter.Length - 1] + "", TimeSpan.FromSeconds(training.StartDelayTime).Minutes);
		rectTrnfArena.Find("Schedule/Text0/Text0").GetComponent<Text>().text = strline1;
		rectTrnfArena.Find("Schedule/Text0/Text1").GetComponent<Text>().text = strline2;
		rectTrnfArena.Find("Schedule/Text1/Text0").GetComponent<Text>().text = strline3;
		rectTrnfArena.Find("Schedule/Text1/Text1").GetComponent<Text>().text = strline4;
		m_txtArenaTime = rectTrnfArena.Find("ImageBox/TextTime").GetComponent<Text>();
		// A click raises ArenaInfoEvent with false. The event's listeners decide what happens
		// next.
		rectTrnfArena.Find("ImagePrev").GetComponent<Button>().onClick.AddListener(() => { ArenaInfoEvent.Invoke(false); });

		if (Config.instance.SelectedPlayCharacter.MainQuestId > training.RequiredMainQuestId)
		{
			rectTrnfArena.Find("ImagePrev").GetComponent<Button>().enabled = true;
			rectTrnfArena.Find("ImagePanel").GetComponent<Image>().enabled = false;
			rectTrnfArena.Find("ImageLock").gameObject.SetActive(false);
		}
		else
		{
			rectTrnfArena.Find("ImagePrev").GetComponent<Button>().enabled = false;
			rectTrnfArena.Find("ImagePanel").GetComponent<Image>().enabled = true;
			rectTrnfArena.Find("ImageLock").gameObject.SetActive(true);
		}
	}
	#endregion
	#region 진영훈련
	/// <summary>
	/// Removes every child under the battlefield list, as long as the battlefield display itself
	/// has children. Object.Destroy only takes effect at the end of the frame, so childCount does
	/// not shrink inside the loop and the index walk reaches each child once.
	/// </summary>
	void DestroyBattleFieldTraining()
	{
		if (m_trnfBattleField.childCount > 0)
		{


			for (int i = 0; i < m_trnfBattleFieldParent.childCount; i++)
			{
				GameObject.Destroy(m_trnfBattleFieldParent.GetChild(i).gameObject);
			}
		}
	}

	/// <summary>
	/// Builds one Grid0 row in the battlefield list and fills it according to nIndex. Only index 0
	/// adds cards; any other value leaves an empty Grid0 in the list.
	/// </summary>
	void InstantiateBattleFieldGrid(int nIndex)
	{
		Transform ParentObj = null;

		GameObject objGrid = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_training", "Grid0"));
		RectTransform rectTrnfListItem = objGrid.GetComponent<RectTransform>();
		ParentObj = objGrid.transform;
		// The grid is parented to m_trnfBattleFieldParent, so InstantiateMenuDisplay must assign
		// that field before calling this method.
		rectTrnfListItem.SetParent(m_trnfBattleFieldParent);
		rectTrnfListItem.name = "Grid0";
		rectTrnfListItem.anchoredPosition3D = new Vector3(0, 0, 0);
		rectTrnfListItem.localScale = new Vector3(1, 1, 1);
		rectTrnfListItem.localEulerAngles = new Vector3(0, 0, 0);

		switch (nIndex)
		{
			case 0:
				// The team card is parented first and the guild card second, which sets their
				// sibling order inside the grid.
				InstantiateCard(Config.instance.TeamBattlefield, ParentObj);

				InstantiateCard(Config.instance.GuildBattlefield, ParentObj);
				break;
		}
	}
	//7.진영전 -팀배틀
	void InstantiateCard(TeamBattlefield training, Transform ParentObj)
	{
		GameObject objTeamBattleField = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_training", "Card0"));
		RectTransform rectTrnfTeamBattleField = objTeamBattleField.GetComponent<RectTransform>();
		rectTrnfTeamBattleField.name = "TeamBattleField";
		rectTrnfTeamBattleField.SetParent(ParentObj);
		rectTrnfTeamBattleField.anchoredPosition3D = new Vector3(0, 0, 0);
		rectTrnfTeamBattleField.localScale = new Vector3(1, 1, 1);
		rectTrnfTeamBattleField.localEulerAngles = new Vector3(0, 0, 0);
		rectTrnfTeamBattleField.Find("ImagePrev").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_training", "btn_mission_05");
		rectTrnfTeamBattleField.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A10_TXT_190"];
		rectTrnfTeamBattleField.Find("ImageLock/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A10_TXT_115"], training.RequiredMainQuestId);
		rectTrnfTeamBattleField.Find("ImageBox/TextTitle").GetComponent<Text>().text = Config.instance.Dic["A10_TXT_021"];
		rectTrnfTeamBattleField.Find("PlayCount").GetComponent<Text>().text = string.Format(Config.instance.Dic["A10_TXT_163"], training.PlayCount, training.MaxPlayCount);
		// The play count text is filled and then hidden, so battlefield cards show no play count.
		rectTrnfTeamBattleField.Find("PlayCount").gameObject.SetActive(false);
		string[] spliter = Config.instance.Dic["A10_TXT_193"].Split(' ');
		string strline1 = Config.instance.Dic["A10_TXT_193"].Remove(Config.instance.Dic["A10_TXT_193"].Length - spliter[spliter.Length - 1].Length);
		string strline2 = ' ' + spliter[spliter.Length - 1];
		spliter = Config.instance.Dic["A10_TXT_181"].Split(' ');
		string strline3 = Config.instance.Dic["A10_TXT_181"].Remove(Config.instance.Dic["A10_TXT_181"].Length - spliter[spliter.Length - 1].Length);
		// As in the other cards, only the minutes component of StartDelayTime reaches the second
		// schedule line.
		string strline4 = string.Format(' ' + spliter[spliter.Length - 1] + "", TimeSpan.FromSeconds(training.StartDelayTime).Minutes);
		rectTrnfTeamBattleField.Find("Schedule/Text0/Text0").GetComponent<Text>().text = strline1;
		rectTrnfTeamBattleField.Find("Schedule/Text0/Text1").GetComponent<Text>().text = strline2;
		rectTrnfTeamBattleField.Find("Schedule/Text1/Text0").GetComponent<Text>().text = strline3;
		rectTrnfTeamBattleField.Find("Schedule/Text1/Text1").GetComponent<Text>().text = strline4;
		m_txtTeamBattleFieldTime = rectTrnfTeamBattleField.Find("ImageBox/TextTime").GetComponent<Text>();
		// TeamBattleFieldInfoEvent is invoked with false, the same argument the boss, arena and
		// guild cards pass.
		rectTrnfTeamBattleField.Find("ImagePrev").GetComponent<Button>().onClick.AddListener(() => { TeamBattleFieldInfoEvent.Invoke(false); });

		if (Config.instance.SelectedPlayCharacter.MainQuestId > training.RequiredMainQuestId)
		{
			rectTrnfTeamBattleField.Find("ImagePrev").GetComponent<Button>().enabled = true;
			rectTrnfTeamBattleField.Find("ImagePanel").GetComponent<Image>().enabled = false;
			rectTrnfTeamBattleField.Find("ImageLock").gameObject.SetActive(false);
		}
		else
		{
			rectTrnfTeamBattleField.Find("ImagePrev").GetComponent<Button>().enabled = false;
			rectTrnfTeamBattleField.Find("ImagePanel").GetComponent<Image>().enabled = true;
			rectTrnfTeamBattleField.Find("ImageLock").gameObject.SetActive(true);
		}
	}

	//8.진영전 -길드 배틀
	void InstantiateCard(GuildBattlefield training, Transform ParentObj)
	{
		GameObject objGuildBattlefield = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_training", "Card0"));
		RectTransform rectTrnfGuildBattlefield = objGuildBattlefield.GetComponent<RectTransform>();
		rectTrnfGuildBattlefield.name = "GuildBattleField";
		rectTrnfGuildBattlefield.SetParent(ParentObj);
		rectTrnfGuildBattlefield.anchoredPosition3D = new Vector3(0, 0, 0);
		rectTrnfGuildBattlefield.localScale = new Vector3(1, 1, 1);
		rectTrnfGuildBattlefield.localEulerAngles = new Vector3(0, 0, 0);
		rectTrnfGuildBattlefield.Find("ImagePrev").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_training", "btn_mission_07");
		rectTrnfGuildBattlefield.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A10_TXT_192"];
		rectTrnfGuildBattlefield.Find("ImageLock/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A10_TXT_115"], training.RequiredMainQuestId);
		rectTrnfGuildBattlefield.Find("ImageBox/TextTitle").GetComponent<Text>().text = Config.instance.Dic["A10_TXT_021"];
		rectTrnfGuildBattlefield.Find("PlayCount").GetComponent<Text>().text = string.Format(Config.instance.Dic["A10_TXT_163"], training.PlayCount, training.MaxPlayCount);
		// As with the team card, the play count is written but the object is deactivated.
		rectTrnfGuildBattlefield.Find("PlayCount").gameObject.SetActive(false);
		string[] spliter = Config.instance.Dic["A10_TXT_195"].Split(' ');
		string strline1 = Config.instance.Dic["A10_TXT_195"].Remove(Config.instance.Dic["A10_TXT_195"].Length - spliter[spliter.Length - 1].Length);
		string strline2 = ' ' + spliter[spliter.Length - 1];
		spliter = Config.instance.Dic["A10_TXT_181"].Split(' ');
		string strline3 = Config.instance.Dic["A10_TXT_181"].Remove(Config.instance.Dic["A10_TXT_181"].Length - spliter[spliter.Length - 1].Length);
		string strline4 = string.Format(' ' + spliter[spliter.Length - 1] + "", TimeSpan.FromSeconds(training.StartDelayTime).Minutes);
		rectTrnfGuildBattlefield.Find("Schedule/Text0/Text0").GetComponent<Text>().text = strline1;
		rectTrnfGuildBattlefield.Find("Schedule/Text0/Text1").GetComponent<Text>().text = strline2;
		rectTrnfGuildBattlefield.Find("Schedule/Text1/Text0").GetComponent<Text>().text = strline3;
		rectTrnfGuildBattlefield.Find("Schedule/Text1/Text1").GetComponent<Text>().text = strline4;
		m_txtGuildBattleFieldTime = rectTrnfGuildBattlefield.Find("ImageBox/TextTime").GetComponent<Text>();
		// The guild card follows the same lock rule and click wiring as the team card, with its
		// own sprite, title and schedule keys.
		rectTrnfGuildBattlefield.Find("ImagePrev").GetComponent<Button>().onClick.AddListener(() => { GuildBattleFieldInfoEvent.Invoke(false); });

		if (Config.instance.SelectedPlayCharacter.MainQuestId > training.RequiredMainQuestId)
		{
			rectTrnfGuildBattlefield.Find("ImagePrev").GetComponent<Button>().enabled = true;
			rectTrnfGuildBattlefield.Find("ImagePanel").GetComponent<Image>().enabled = false;
			rectTrnfGuildBattlefield.Find("ImageLock").gameObject.SetActive(false);
		}
		else
		{
			rectTrnfGuildBattlefield.Find("ImagePrev").GetComponent<Button>().enabled = false;
			rectTrnfGuildBattlefield.Find("ImagePanel").GetComponent<Image>().enabled = true;
			rectTrnfGuildBattlefield.Find("ImageLock").gameObject.SetActive(true);
		}
	}

	//9.진영전 - 직업 전장 제대로된 기능이 오픈되기전에는 빈껍데기일 뿐.
	void InstantiateCard(JobBattlefield training, Transform ParentObj)
	{

	}
	#endregion
	#region 메뉴 변경
	/// <summary>
	/// Instantiates the display prefab for the current m_nMenu, runs that menu's setup, then fits
	/// the display into m_trnfBg and records it. Any m_nMenu outside 0–7 leaves rectTrnfDisplay
	/// null, so SetParent below throws a NullReferenceException.
	/// </summary>
	void InstantiateMenuDisplay()
	{
		RectTransform rectTrnfDisplay = null;

		switch (m_nMenu)
		{
			case 0:
				m_trnfTraining = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_training", "Display0")).transform;
				rectTrnfDisplay = m_trnfTraining.GetComponent<RectTransform>();
				InitTraining();
				break;
			case 1:
				m_trnfRealTraining = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_training", "Display1")).transform;
				rectTrnfDisplay = m_trnfRealTraining.GetComponent<RectTransform>();
				InitRealTraining();
				break;
			case 2:
				m_trnfSpecificTraining = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_training", "Display2")).transform;
				// The list transform is looked up right after instantiation because the grid
				// builders add their rows under it.
				m_trnfSpecificTrainingParent = m_trnfSpecificTraining.Find("ImageBg/Scroll View/Viewport/List");
				rectTrnfDisplay = m_trnfSpecificTraining.GetComponent<RectTransform>();
				InstantiateSpecificTrainingGrid(0);
				InstantiateSpecificTrainingGrid(1);

				m_scrollSnap = m_trnfSpecificTraining.Find("ImageBg/Scroll View").GetComponent<ScrollSnap>();
				// m_scrollSnap is shared by menus 2 and 7 and holds the last one built. A handler
				// is added on every build, once to each new ScrollSnap.
				m_scrollSnap.onPageChange += OnSettingScrollSnap;
				break;
			case 3:
				m_trnfGouthanMine = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_training", "Display3")).transform;
				rectTrnfDisplay = m_trnfGouthanMine.GetComponent<RectTransform>();
				InitGouthanMine();
				break;
			case 4:
				// For menu 4 the field keeps the ImageBg child rather than the prefab root, which
				// is why the next line climbs to parent to get the root RectTransform.
				m_trnfFieldOfHonor = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_training", "Display4")).transform.Find("ImageBg");
				rectTrnfDisplay = m_trnfFieldOfHonor.parent.GetComponent<RectTransform>();
				InitFieldOfHonor();
				break;
			case 5:
				m_trnfAbyssTower = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_training", "Display5")).transform;
				rectTrnfDisplay = m_trnfAbyssTower.GetComponent<RectTransform>();
				InitAbyssTower();
				break;
			case 6:
				_panelFieldBoss = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_training", "Display6")).transform;
				rectTrnfDisplay = _panelFieldBoss.GetComponent<RectTransform>();
				InitFieldBossDisplay();

				break;
			case 7:
				m_trnfBattleField = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_training", "Display7")).transform;
				// This must be set before InstantiateBattleFieldGrid, which parents its Grid0 to
				// this transform.
				m_trnfBattleFieldParent = m_trnfBattleField.Find("ImageBg/Scroll View/Viewport/List");
				rectTrnfDisplay = m_trnfBattleField.GetComponent<RectTransform>();
				InstantiateBattleFieldGrid(0);
				m_scrollSnap = m_trnfBattleField.Find("ImageBg/Scroll View").GetComponent<ScrollSnap>();
				// OnSettingScrollSnap is the same page-change handler used by the
				// specific-training menu.
				m_scrollSnap.onPageChange += OnSettingScrollSnap;
				break;
		}

		rectTrnfDisplay.SetParent(m_trnfBg);
		rectTrnfDisplay.name = "Display" + m_nMenu;
		rectTrnfDisplay.anchoredPosition3D = new Vector3(0, 0, 0);
		// Zeroing offsetMax and offsetMin makes the display's rectangle match its anchor rectangle
		// inside m_trnfBg. With stretched anchors, it fills the background.
		rectTrnfDisplay.offsetMax = new Vector2(0, 0);
		rectTrnfDisplay.offsetMin = new Vector2(0, 0);
		rectTrnfDisplay.localScale = new Vector3(1, 1, 1);
		rectTrnfDisplay.localEulerAngles = new Vector3(0, 0, 0);
		// The root transform is stored at index m_nMenu, so m_trnfDisplay must have room for
		// indices 0–7.
		m_trnfDisplay[m_nMenu] = rectTrnfDisplay.transform;
	}
	#endregion
	#region LIst로 처리하지 못하는 부분들
	/// <summary>
	/// Switching pages goes through the named toggle, "Toggle" plus num. Setting isOn to true fires
	/// its value-changed listeners only when it was off, so asking for the page already selected
	/// does nothing.
	/// </summary>
	public void DisplayMenuPage(int num)
	{
		m_trnfToggle.Find("Toggle" + num).GetComponent<Toggle>().isOn = true;
	}
	public void DisplayDungeonPage(int num)
	{
		// Integer division picks the grid from the card number, assuming four cards per grid: num
		// 5 gives "Grid1/Card5/ImagePrev". Calling onClick.Invoke runs the listeners directly,
		// without checking whether the Button component is enabled, so a locked card's listeners
		// still run. A missing path makes Find return null and throws.
		m_trnfSpecificTrainingParent.Find("Grid" + (num / 4) + "/Card" + num + "/ImagePrev").GetComponent<Button>().onClick.Invoke();
	}
	#endregion
}
