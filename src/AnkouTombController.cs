/*
 * Runs the Ankou tomb dungeon on the client. The constructor registers four operation handlers and
 * seven event handlers, marks the character as inside the tomb, caches Config.instance.AnkouTomb
 * and sends the enter request. The enter response updates the stored hero, enters the players
 * through the base ReceiveEnterPlayer and initializes the view. The start event opens the dungeon
 * UI, each wave start spawns that wave's monsters, and the point and drop events update the score
 * and show toasts. Clear and fail both revive dead heroes and stop the player's auto mode, and the
 * exit event returns to the town or a region.
 */
using UnityEngine;
using System;
using ExitGames.Client.Photon;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.PacketData;
using ClientCommon.ServerEventBody;

public class AnkouTombController : InGameController
{
    AnkouTombView _view;

    private static AnkouTombController _instance;
    /// <summary>
    /// Cached from Config.instance.AnkouTomb in the constructor.
    /// </summary>
    private AnkouTomb m_ankouTomb;
    public delegate void DestroyResultPopupDelegate();

    public event DestroyResultPopupDelegate DestroyResultPopupEvent;

    public AnkouTombController(View controlledView, byte subOperationCode = 1)
        : base(controlledView, subOperationCode)
    {
        this._view = (AnkouTombView)controlledView;

        this._location = PlayerLocation.AnkouTomb;

        _instance = this;

        this.OperationHandlers.Add((short)ClientCommandName.IN_GAME_SET_MONSTER_OWNERSHIP, new SetMonsterOwnershipHandler(this));
        this.OperationHandlers.Add((short)ClientCommandName.ANKOU_TOMB_EXIT, new AnkouTombExitHandler(this));
        this.OperationHandlers.Add((short)ClientCommandName.ANKOU_TOMB_ABANDON, new AnkouTombAbandonHandler(this));
        // All handlers are in place before SendAnkouTombEnter runs at the end of the constructor,
        // so its response can be routed.
        this.OperationHandlers.Add((short)ClientCommandName.ANKOU_TOMB_ENTER, new AnkouTombEnterHandler(this));

        this.EventSubCodeHandlers.Add((short)ServerEventSubCode.ANKOU_TOMB_START, new AnkouTombStartEventHandler(this));
        this.EventSubCodeHandlers.Add((short)ServerEventSubCode.ANKOU_TOMB_WAVE_START, new AnkouTombWaveStartEventHandler(this));
        this.EventSubCodeHandlers.Add((short)ServerEventSubCode.ANKOU_TOMB_CLEAR, new AnkouTombClearEventHandler(this));
        this.EventSubCodeHandlers.Add((short)ServerEventSubCode.ANKOU_TOMB_FAIL, new AnkouTombFailEventHandler(this));
        this.EventSubCodeHandlers.Add((short)ServerEventSubCode.ANKOU_TOMB_EXIT, new AnkouTombExitEventHandler(this));
        this.EventSubCodeHandlers.Add((short)ServerEventSubCode.ANKOU_TOMB_POINT_ACQUISITION, new AnkouTombPointAcquisitionEventHandler(this));
        this.EventSubCodeHandlers.Add((short)ServerEventSubCode.ANKOU_TOMB_DROP_OBJECT_ACQUIRED, new AnkouTombDropObjectAcquiredEventHandler(this));


        // While inside, the character is marked with dungeon id 1 and level 0, auto quest is
        // switched off and the auto-move target is reset to -1.
        Config.instance.SelectedPlayCharacter.InDungeonInfo.Location = PlayerLocation.AnkouTomb;
        Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonId = 1;
        Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonDifficultyLevel = 0;
        Config.instance.SelectedPlayCharacter.AutoQuest = false;
        Config.instance.SelectedPlayCharacter.AutomoveContinentId = -1;

        _view.FollowBackCamera(false);
        m_ankouTomb = Config.instance.AnkouTomb;
        SendAnkouTombEnter();
    }

    public static AnkouTombController Inst
    {
        get
        {
            return _instance;
        }
        set
        {
            _instance = value;
        }
    }

    ///////////// Operation

    public void SendAnkouTombEnter()
    {
        AnkouTombEnterCommandBody body = new AnkouTombEnterCommandBody();
        this.SendGenericCommand(body, ClientCommandName.ANKOU_TOMB_ENTER, true, false);
    }

    public void SendAnkouTombAbandon()
    {
        AnkouTombAbandonCommandBody body = new AnkouTombAbandonCommandBody();

        // Auto mode is stopped before the request goes out. If no player object is found, the
        // request is still sent.
        if (FindPlayer() != null)
        {
            FindPlayer().GetComponent<PlayerControl>().StopAuto(false);
        }
        this.SendGenericCommand(body, ClientCommandName.ANKOU_TOMB_ABANDON, true, false);
    }

    public void SendAnkouTombExit()
    {
        AnkouTombExitCommandBody body = new AnkouTombExitCommandBody();

        if (FindPlayer() != null)
        {
            FindPlayer().GetComponent<PlayerControl>().StopAuto(false);
        }
        
        this.SendGenericCommand(body, ClientCommandName.ANKOU_TOMB_EXIT, true, false);
    }




    /////////////////// Response

    public void ReceiveAnkouTombEnter(AnkouTombEnterResponseBody body)
    {
        // The stored hero record is updated before the base enter call, and FP is copied and shown
        // afterwards.
        Config.instance.SelectedPlayCharacter.MyAccountHero.Update(body.myAccountHero);
        // Calls the base implementation explicitly because this class overrides ReceiveEnterPlayer
        // with an empty body, so an unqualified call would do nothing.
        base.ReceiveEnterPlayer(body.myAccountHero, body.accountHeroes);
        Config.instance.SelectedPlayCharacter.Fp = body.myAccountHero.fp;

        this._view.gameUI.SetFP();
        // The HUD is set up only once the enter response has arrived.
        this._view.Initialize();

        if (Config.instance.GameConfig.AutoBattleBaseSetting)
        {
            Config.instance.SelectedPlayCharacter.IsTeleport = true;
        }
    }

    /// <summary>
    /// Empty override: any virtual call to ReceiveEnterPlayer on this controller, including one
    /// from the base class, does nothing. Players are entered only by the explicit base call in
    /// ReceiveAnkouTombEnter.
    /// </summary>
    public override void ReceiveEnterPlayer(PDAccountHero myAccountHero, PDAccountHero[] accountHeroes, PDMonsterInstance[] monsters = null, PDDropObject[] dropObjects = null)
    {

    }

    //////////////////// Event ///////////////////
    public void ReceiveAnkouTombStartEvent()
    {
        this._view.gameUI.DungeonStart();
        this._view.gameUI.UpdateAssignmentButton();
        this._view.gameUI.UpdateAssignSet(false);
    }

    public void ReceiveAnkouTombWaveStartEvent(int wave, PDAnkouTombMonsterInstance[] monsters)
    {
        // Each monster goes through the PDAnkouTombMonsterInstance overload below, which also
        // marks bosses. The UI then shows the wave number that was passed in.
        for (int i = 0; i < monsters.Length; i++)
        {
            CreateMonster(monsters[i]);
        }

        this._view.gameUI.UpdateDungeonWaveCount(wave);
    }

    public void ReceiveAnkouTombClearEvent(SEBAnkouTombClearEventBody body)
    {
        // Every dead hero is revived at full MaxHp before the clear sequence starts.
        foreach (var hero in HeroManager)
        {
            var character = hero.Value;
            if (character.Dead)
            {
                character.ReviveHero(character.AccountHeroData.MaxHp);
            }
        }

        // Focuses the camera on the local player's hero and starts the view's DungeonClear
        // coroutine by name, which shows the clear result 3 seconds later.
        this._view.cameraControl.FocusAction(HeroManager[PlayerId].transform, 3f);
        this._view.StartCoroutine("DungeonClear", body);
        this._view.gameUI.CloseDeadPopup();
        // The returned hero state is applied and the player's auto mode is stopped.
        UpdateCharacter(body.accountHero, false);
        HeroManager[PlayerId].playerControl.StopAuto(false);

        // 명계의 돌무덤 보상으로 획득한 아이템 InventorySlot에 추가
        if (body.changedInventorySlots != null)
        {

            for (int i = 0; i < body.changedInventorySlots.Length; i++)
            {
                PDInventorySlot slot = body.changedInventorySlots[i];

                // An existing slot has its count replaced, not added to: a slot holding 3 that
                // arrives with cm_count 5 ends at 5. An unknown slot number gets a new
                // InventorySlot whose HeroItem is built from the item id and owned flag.
                InventorySlot invenSlot = Config.instance.SelectedPlayCharacter.InventoryList.Find(a => a.SlotNo == slot.slotNo);
                if (invenSlot != null)  invenSlot.Count = slot.cm_count;
                else
                {
                    invenSlot = new InventorySlot()
                    {
                        SlotNo = slot.slotNo,
                        SlotItemType = slot.inventoryItemType,
                        SlotItem = new HeroItem() { ItemId = slot.cm_itemId, Owned = slot.cm_owned },
                        Count = slot.cm_count
                    };

                    Config.instance.SelectedPlayCharacter.InventoryList.Add(invenSlot);
                }

                // Slots whose item type calls for a use popup, as judged by IsItemUsePopup, are
                // also queued in MarbleInventorySlotList.
                HeroItem heroItem = invenSlot.SlotItem as HeroItem;
                if (this._view.gameUI.IsItemUsePopup(heroItem.Item.ItemType) == true)
					this._view.gameUI.MarbleInventorySlotList.Add(invenSlot);
            }
        }
    }

    public void ReceiveAnkouTombFailEvent(SEBAnkouTombFailEventBody body)
    {
        // 죽었던 플레이어를 전부 리스폰 시킨다.
        foreach (var hero in HeroManager)
        {
            var character = hero.Value;
            if (character.Dead)
            {
                character.ReviveHero(character.AccountHeroData.MaxHp);
            }
        }

        this._view.gameUI.DisplayDungeonFail(body, false, 0f);
        // As on clear, the returned hero state is applied and the local player's auto mode is
        // stopped.
        UpdateCharacter(body.accountHero, false);
        HeroManager[PlayerId].playerControl.StopAuto(false);
    }

    public void ReceiveAnkouTombPointAcquisitionEvent(SEBAnkouTombPointAcquisitionEventBody body)
    {
        // Passes the acquired points straight to the score display.
        this._view.gameUI.UpdateDungeonScore(body.acquiredPoint);
    }

    public void ReceiveAnkouTombDropObjectAcquiredEvent(SEBAnkouTombDropObjectAcquiredEventBody body)
    {
        string name = body.accountHeroName;
        string obj = "";

        // A null dropObject, or a type not listed below, leaves obj empty and the toast is still
        // shown. Type 3 returns early with no toast.
        if (body.dropObject != null)
        {
            switch (body.dropObject.type)
            {
                case 1: // 장비
                    string str = "<color=#{0}>{1}</color>";
                    obj = Config.instance.GearList.Find(g => g.GearId == body.dropObject.eq_gearId).Name;
                    
                    string color;
                    // The grade picks the rich-text color: grades 0 and 1 and any unlisted grade
                    // use FFFFFF, and grades 2 to 5 each have their own. For example, grade 3 with
                    // gear named "Blade" gives "<color=#10D5FF>Blade</color>".
                    switch (body.dropObject.eq_grade)
                    {
                        case 0:
                        case 1:
                            color = "FFFFFF";
                            break;
                        case 2:
                            color = "74E521";
                            break;
                        case 3:
                            color = "10D5FF";
                            break;
                        case 4:
                            color = "FC29FF";
                            break;
                        case 5:
                            color = "FF7200";
                            break;
                        default:
                            color = "FFFFFF";
                            break;
                    }
                    
                    obj = string.Format(str, color, obj);
                    break;
                case 2: // 아이템
                    obj = Config.instance.ItemList.Find(i => i.ItemId == body.dropObject.itemId).Name;
                    break;
                case 3: // 제니
                    return;
            }
        }

        // The localized format string receives the hero name, the object text and a fixed 1.
        this._view.gameUI.DisplayToastMessage(String.Format(Config.instance.Dic["A10_TXT_164"], name, obj, 1), 0, ToastPosition.Center);
    }

    public void HandleAnkouTombExit(int continentId)
    {
        // Clears any auto-move target before leaving.
        Config.instance.SelectedPlayCharacter.AutomoveContinentId = -1;
        // 자동퀘스트 수행시
        if (Config.instance.GameConfig.AutoQuestBaseSetting 
            && Config.instance.SelectedPlayCharacter.MainQuest != null 
            && Config.instance.SelectedPlayCharacter.MainQuest.TargetContinentId == -7)
        {
            Config.instance.SelectedPlayCharacter.AutoQuest = true;
        }

        string scene = "";
        string region = "";
        // Continent id 0 loads the town scene. Any other id gives a two-digit region scene name,
        // for example 2 gives "Region_02".
        if (continentId == 0)
        {
            scene = "Town";
            region = "Town";
        }
        else
        {
            scene = "Region_" + continentId.ToString("0#");
            region = "Region";
        }

        this._view.gameUI.StartCoroutine("LoadScene", scene);
    }

    public bool CreateMonster(PDAnkouTombMonsterInstance monster)
    {
        // A repeated instance id keeps its first Mob entry, and the base spawn still runs.
        if (!MonsterDataManager.ContainsKey(monster.instanceId))
        {
            MonsterDataManager.Add(monster.instanceId, new Mob(monster));
        }
        base.CreateMonster(monster);

        // monsterType 2 marks the spawned monster as a boss; the MonsterManager lookup happens
        // after the base spawn. The method always returns true.
        if (monster.monsterType == 2)
        {
            MonsterManager[monster.instanceId].SetMonsterType(MonsterType.BOSS);
        }
        return true;
    }
}
