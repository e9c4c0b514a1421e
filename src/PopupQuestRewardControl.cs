/*
 * Fills a quest-reward popup for the selected play character's main quest and handles its two
 * exits. Awake caches the background transform, the GameUI component and the character. It then
 * fills the texts, the NPC portrait with the reward-button lock state, and the reward slots, in
 * that order, before wiring the close button. Each shown reward goes into the next child named
 * QuestItem0, QuestItem1 and so on, and most shown slots get a click listener that opens an info
 * popup through GameUI. Claiming a reward and closing both end with GameUI closing the popup, and
 * every sound goes out through the PlaySound event.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PopupQuestRewardControl : MonoBehaviour 
{
	/// <summary>
	/// Sound requests are raised by name: "BTN" when the close button is clicked and "GET_POST"
	/// when the reward is claimed.
	/// </summary>
	public delegate void PlaySoundDelegate(string sSnd);
	/// <summary>
	/// OnPlaySound invokes this directly, so a handler has to be subscribed before the close button
	/// is clicked or the reward is claimed.
	/// </summary>
	public event PlaySoundDelegate PlaySound = null;

	/// <summary>
	/// Root for every child lookup in this class; all the Find paths below are relative to it.
	/// </summary>
	Transform m_trnfBg;
	
	private Character m_character;
	private GameUI _gameUI;
	
	private bool bIsComplete = false;
	/// <summary>
	/// Stored by SetNpcName.
	/// </summary>
	private string clickedNpcName;

	/// <summary>
	/// The background must be found before InitString, InitDisplay and DisplayQuestRewardItems run,
	/// since each of them reads through m_trnfBg.
	/// </summary>
	void Awake()
	{
		m_trnfBg = transform.Find("PopupBackground");
		_gameUI = GameObject.Find ("GameUI").GetComponent<GameUI> ();
		m_character = Config.instance.SelectedPlayCharacter;
		
		InitString();
		InitDisplay();
		DisplayQuestRewardItems ();
		
		// Listeners run in the order they were added, so the button sound plays before
		// CloseQuestReward runs.
		m_trnfBg.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(()=>{
			OnPlaySound("BTN");
		});
		m_trnfBg.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(()=>{
			CloseQuestReward();
		});
	}
	
	/// <summary>
	/// Texts come from three sources: the main quest (name, dialogue, exp, gold), the
	/// Config.instance.Dic string table by key, and the NPC named by CompleteNpcId. Exp and gold
	/// are formatted with "#,##0", so 12345 shows as "12,345" and 0 shows as "0".
	/// </summary>
	private void InitString()
	{
		m_trnfBg.Find ("ImageTitle/Text").GetComponent<Text> ().text = m_character.MainQuest.Name;
		m_trnfBg.Find ("ImageQuestReward/ImageTitle/Text").GetComponent<Text> ().text = Config.instance.Dic ["A08_TXT_035"];
		m_trnfBg.Find ("ButtonGetReward/Text").GetComponent<Text> ().text = Config.instance.Dic ["A08_BTN_015"];
		// Both the continent matching the character's ContinentId and the NPC inside it are used
		// without a null check, so both must exist in the loaded data.
		Continent targetContinent = Config.instance.ContinentList.Find (a => a.ContinentId == Config.instance.SelectedPlayCharacter.ContinentId);
		m_trnfBg.Find ("ImageQuestResult/TextNpcScript").GetComponent<Text> ().text = targetContinent.NpcList.Find (a => a.NpcId == m_character.MainQuest.CompleteNpcId).Name.ToString();
		m_trnfBg.Find ("ImageQuestResult/TextNpcScript/Text").GetComponent<Text> ().text = m_character.MainQuest.CompleteDialogue;
		m_trnfBg.Find ("ImageQuestReward/ImageExp/Text").GetComponent<Text>().text = m_character.MainQuest.Exp.ToString("#,##0");
		m_trnfBg.Find ("ImageQuestReward/ImageGold/Text").GetComponent<Text>().text = m_character.MainQuest.Gold.ToString("#,##0");
	}
	
	private void InitDisplay()
	{
		// Pads the NPC id to four digits, so id 7 loads the sprite "npc_0007" from the
		// "gui_quests" bundle.
		string strId = m_character.MainQuest.CompleteNpcId.ToString("0000");
		Sprite imageNpc = Config.instance.LoadBundleAsset<Sprite>("gui_quests", string.Format("npc_{0}", strId));
	
		//말할 npc에 대한 이미지가 없는 경우 기본 이미지 사용
		if (imageNpc == null) 
		{
			imageNpc = Config.instance.LoadBundleAsset<Sprite>("gui_quests", string.Format("npc_0002"));
		}
		m_trnfBg.Find ("ImageNpc").GetComponent<Image> ().sprite = imageNpc;

		// The reward button locks when the required level is above TotalLevel. For example,
		// required 20 with total 18 disables it and shows the lock image, while equal levels
		// unlock it. The lock image child is optional, so it is looked up before use.
		if (m_character.MainQuest != null) 
		{
			if (m_character.MainQuest.RequiredHeroLevel > m_character.TotalLevel)	//보상받기 버튼 잠근 이미지 설정
			{
				m_trnfBg.Find ("ButtonGetReward").GetComponent<Button>().interactable = false;
				if(m_trnfBg.Find ("ButtonGetReward/Image") != null)
				{
					m_trnfBg.Find ("ButtonGetReward/Image").gameObject.SetActive (true);
				}
			}
			else
			{
				m_trnfBg.Find ("ButtonGetReward").GetComponent<Button>().interactable = true;
				if(m_trnfBg.Find ("ButtonGetReward/Image") != null)
				{
					m_trnfBg.Find ("ButtonGetReward/Image").gameObject.SetActive (false);
				}
			}
		}

	}

	/// <summary>
	/// Only stores the name; the display is not refreshed here.
	/// </summary>
	public void SetNpcName(string npcName)
	{
		this.clickedNpcName = npcName;
	}

	/// <summary>
	/// questRewardSlotOffset counts only the slots actually filled, so a skipped gear leaves no
	/// gap. For example, rewards [gear for another character, item, pet] put the item in QuestItem0
	/// and the pet in QuestItem1. Slots after the last filled one are not touched, and the layout
	/// needs a QuestItemN child for each shown reward.
	/// </summary>
	public void DisplayQuestRewardItems()
	{
		int questRewardSlotOffset = 0;

		for (int i=0; i<m_character.MainQuest.MainQuestRewardList.Count; i++) 
		{
			Gear gearInfo = Config.instance.GearList.Find (a => a.GearId == m_character.MainQuest.MainQuestRewardList [i].GearId);
			if (m_character.MainQuest.MainQuestRewardList [i].ItemType == ItemType.Gear) 
			{
				// Gear is shown only when its CharacterId equals the character's or is 0;
				// otherwise the entry takes no slot.
				if (Config.instance.GearList.Find (a => a.GearId == m_character.MainQuest.MainQuestRewardList [i].GearId).CharacterId == m_character.CharacterId || Config.instance.GearList.Find (a => a.GearId == m_character.MainQuest.MainQuestRewardList [i].GearId).CharacterId == 0) 
				{
					m_trnfBg.Find ("ImageQuestReward/ImageItemList/List/QuestItem" + questRewardSlotOffset + "/ImageItem").gameObject.SetActive(true);
					m_trnfBg.Find ("ImageQuestReward/ImageItemList/List/QuestItem" + questRewardSlotOffset + "/ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", string.Format("eqmt_{0}", m_character.MainQuest.MainQuestRewardList[i].GearId));
					// The frame name comes from the gear grade as two digits, e.g. grade 3 gives
					// "grd_03".
					m_trnfBg.Find ("ImageQuestReward/ImageItemList/List/QuestItem" + questRewardSlotOffset + "/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", string.Format("{0}{1:00}","grd_",m_character.MainQuest.MainQuestRewardList [i].GearInstance.Grade));
					// The owned badge follows GearInstance.Owned here. For item, mount and pet
					// rewards it is always turned on.
					if(Config.instance.SelectedPlayCharacter.MainQuest.MainQuestRewardList[i].GearInstance.Owned)
					{
						m_trnfBg.Find ("ImageQuestReward/ImageItemList/List/QuestItem" + questRewardSlotOffset + "/ImageBelong").gameObject.SetActive(true);

					}
					else
					{
						m_trnfBg.Find ("ImageQuestReward/ImageItemList/List/QuestItem" + questRewardSlotOffset + "/ImageBelong").gameObject.SetActive(false);
					}

					// The for loop shares one variable i across iterations, so each listener
					// copies it into tmpNum to keep its own index rather than the value i has
					// after the loop ends.
					int tmpNum = i;
					m_trnfBg.Find ("ImageQuestReward/ImageItemList/List/QuestItem" + questRewardSlotOffset).GetComponent<Button> ().onClick.AddListener (() => {
						_gameUI.OpenQuestEqmtInfoPopup(m_character.MainQuest.MainQuestRewardList[tmpNum].GearId,m_character.MainQuest.MainQuestRewardList[tmpNum].Count,m_character.MainQuest.MainQuestRewardList[tmpNum].GearInstance,null);
					});
					questRewardSlotOffset++;
				}

			} 
			else if (m_character.MainQuest.MainQuestRewardList [i].ItemType == ItemType.Item) 
			{
				m_trnfBg.Find ("ImageQuestReward/ImageItemList/List/QuestItem" + questRewardSlotOffset + "/ImageItem").gameObject.SetActive(true);
				m_trnfBg.Find ("ImageQuestReward/ImageItemList/List/QuestItem" + questRewardSlotOffset + "/ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items",string.Format("item_{0}",m_character.MainQuest.MainQuestRewardList[i].ItemId));
				// The count text is shown only for a positive count; with zero, TextCount keeps
				// whatever state the layout gave it.
				if(m_character.MainQuest.MainQuestRewardList[i].Count > 0)
				{
					m_trnfBg.Find ("ImageQuestReward/ImageItemList/List/QuestItem" + questRewardSlotOffset + "/TextCount").gameObject.SetActive(true);
					m_trnfBg.Find ("ImageQuestReward/ImageItemList/List/QuestItem" + questRewardSlotOffset +"/TextCount").GetComponent<Text>().text = m_character.MainQuest.MainQuestRewardList[i].Count.ToString();
				}

				int tmpNum = i;
				m_trnfBg.Find ("ImageQuestReward/ImageItemList/List/QuestItem" + questRewardSlotOffset).GetComponent<Button> ().onClick.AddListener (() => {
					_gameUI.OpenQuestEqmtInfoPopup(m_character.MainQuest.MainQuestRewardList[tmpNum].ItemId,m_character.MainQuest.MainQuestRewardList[tmpNum].Count,null,null);
				});

				m_trnfBg.Find("ImageQuestReward/ImageItemList/List/QuestItem" + questRewardSlotOffset +  "/ImageBelong").gameObject.SetActive(true);
				questRewardSlotOffset++;
			} 
			else if(m_character.MainQuest.MainQuestRewardList[i].ItemType == ItemType.Mount)
			{
				m_trnfBg.Find ("ImageQuestReward/ImageItemList/List/QuestItem" + questRewardSlotOffset + "/ImageItem").gameObject.SetActive(true);
				// Every mount reward uses the same "mount_01" sprite whatever the entry holds, and
				// no click listener is added to its slot.
				m_trnfBg.Find ("ImageQuestReward/ImageItemList/List/QuestItem" + questRewardSlotOffset + "/ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments",string.Format("mount_01"));
				if(m_character.MainQuest.MainQuestRewardList[i].Count > 0)
				{
					m_trnfBg.Find ("ImageQuestReward/ImageItemList/List/QuestItem" + questRewardSlotOffset + "/TextCount").gameObject.SetActive(true);
					m_trnfBg.Find ("ImageQuestReward/ImageItemList/List/QuestItem" + questRewardSlotOffset +"/TextCount").GetComponent<Text>().text = m_character.MainQuest.MainQuestRewardList[i].Count.ToString();
				}

				int tmpNum = i;
				m_trnfBg.Find ("ImageQuestReward/ImageItemList/List/QuestItem" + questRewardSlotOffset + "/ImageBelong").gameObject.SetActive(true);			
				questRewardSlotOffset++;
			}
			else if(m_character.MainQuest.MainQuestRewardList[i].ItemType == ItemType.Pet)
			{
				m_trnfBg.Find ("ImageQuestReward/ImageItemList/List/QuestItem" + questRewardSlotOffset + "/ImageItem").gameObject.SetActive(true);
				m_trnfBg.Find ("ImageQuestReward/ImageItemList/List/QuestItem" + questRewardSlotOffset + "/ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_pet","img_pet_"+m_character.MainQuest.MainQuestRewardList[i].PetId);

				if(m_character.MainQuest.MainQuestRewardList[i].Count > 0)
				{
					m_trnfBg.Find ("ImageQuestReward/ImageItemList/List/QuestItem" + questRewardSlotOffset + "/TextCount").gameObject.SetActive(true);
					m_trnfBg.Find ("ImageQuestReward/ImageItemList/List/QuestItem" + questRewardSlotOffset +"/TextCount").GetComponent<Text> ().text = m_character.MainQuest.MainQuestRewardList [i].Count.ToString ();
				}

				int tmpNum = i;
				// Pets pass PetId and the PetInstance, with null in the gear-instance argument.
				m_trnfBg.Find ("ImageQuestReward/ImageItemList/List/QuestItem" + questRewardSlotOffset).GetComponent<Button> ().onClick.AddListener (()=>{
					_gameUI.OpenQuestEqmtInfoPopup(m_character.MainQuest.MainQuestRewardList[tmpNum].PetId,m_character.MainQuest.MainQuestRewardList[tmpNum].Count,null,m_character.MainQuest.MainQuestRewardList[tmpNum].PetInstance);
				});

				m_trnfBg.Find ("ImageQuestReward/ImageItemList/List/QuestItem" + questRewardSlotOffset + "/ImageBelong").gameObject.SetActive(true);			
				questRewardSlotOffset++;

				// Runs after the slot index has been advanced, so the pet's own slot is the one
				// before the current slot index.
				PetPhase targetPetPhase = Config.instance.PetList.Find(a=>a.PetId == m_character.MainQuest.MainQuestRewardList[i].PetId).PetPhase;
				// The frame is set on the pet's own slot. The phase id is
				// shifted up by one, e.g. phase 0 loads "grd_01"; a phase id of 9 or more gives
				// "grd_010" and longer names.
				m_trnfBg.Find ("ImageQuestReward/ImageItemList/List/QuestItem" + (questRewardSlotOffset - 1) + "/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_0" + (targetPetPhase.PhaseId+1));

			}
		}
	}
	
	
	/// <summary>
	/// For Japan, on main quest 2, a ready placement is shown and a new one is requested right
	/// after. If it is not ready, it is only requested, so it can be shown later.
	/// </summary>
	public void OnGetQuestReward()
	{
		if (Config.CountryType == EnCountryType.Japan && m_character.MainQuest.MainQuestId == 2 && Config.instance.PlacementPotionSlotExplanation != null)
		{
			if (Config.instance.PlacementPotionSlotExplanation.IsContentReady())
			{
				Config.instance.PlacementPotionSlotExplanation.ShowContent();
				Config.instance.PlacementPotionSlotExplanation.RequestContent();
			}
			else
			{
				Config.instance.PlacementPotionSlotExplanation.RequestContent();
			}
		}

		// GameUI is told the quest is complete before the auto-quest coroutine starts and before
		// the popup closes.
		_gameUI.OnQuestComplete ();

		for(int i=0;i<m_character.MainQuest.MainQuestRewardList.Count;i++)
		{
			if(m_character.MainQuest.MainQuestRewardList[i].ItemType == ItemType.Gear)
			{
				// Uses the same gear filter as DisplayQuestRewardItems, so only gear that was
				// shown is looked up here.
				if(Config.instance.GearList.Find(a => a.GearId == m_character.MainQuest.MainQuestRewardList[i].GearId).CharacterId == m_character.CharacterId 
				   || Config.instance.GearList.Find(a => a.GearId == m_character.MainQuest.MainQuestRewardList[i].GearId).CharacterId == 0)
				{
					int targetGearId = m_character.MainQuest.MainQuestRewardList [i].GearId;
					string gearName = Config.instance.GearList.Find(a=>a.GearId == targetGearId).Name;
				}
			}
			else if(m_character.MainQuest.MainQuestRewardList[i].ItemType == ItemType.Item)
			{
				int targetItemId = m_character.MainQuest.MainQuestRewardList [i].ItemId;
				string itemName = Config.instance.ItemList.Find (a => a.ItemId == targetItemId).Name;
			}
			else if(m_character.MainQuest.MainQuestRewardList[i].ItemType == ItemType.Mount)
			{
				string mountName = Config.instance.MountTierList.Find(a=>a.Tier==1).Name;
			}

		}
		
		// The check handles a Player object that carries no PlayerControl component.
		var player = GameObject.Find ("Player").GetComponent<PlayerControl> ();
		if (player != null)
		{
			// The coroutine is started by its name string, so PlayerControl needs a coroutine
			// method named StartAutoQuest.
			player.StartCoroutine ("StartAutoQuest");
		}


		OnPlaySound("GET_POST");
		_gameUI.CloseQuestRewardPopup();
	}
	
	
	/// <summary>
	/// Unlike OnGetQuestReward, this path stops auto mode instead of starting the auto quest.
	/// </summary>
	public void CloseQuestReward()
	{
		_gameUI.CloseQuestRewardPopup ();
        GameObject.FindObjectOfType<PlayerControl>().StopAuto(false);
		// Clears both listeners added in Awake so they cannot fire again.
		m_trnfBg.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
	}

	/// <summary>
	/// Forwards the sound name unchanged to every subscriber of PlaySound.
	/// </summary>
	public void OnPlaySound(string sSnd)
	{
		PlaySound.Invoke(sSnd);
	}
}
