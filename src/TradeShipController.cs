/*
 * Runs the client side of the trade ship dungeon. The constructor registers command and
 * server-event handlers, marks the character as inside the dungeon and sends the enter command at
 * once. The enter response loads heroes and monsters and initializes the view. Monsters and ship
 * objects carry a step id; those from later steps are created "Untagged", and a step-start event
 * tags that step's monsters "Mob", hides its obstacle and shows the target name. Hits on ship
 * objects show toasts throttled per object id, which CalculateMessageInterval expires. Clear and
 * fail events revive dead heroes, stop auto play and show results; exit loads the town or a region
 * scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.PacketData;
using ClientCommon.ServerEventBody;

public class TradeShipController : InGameController
{
    #region Declare Delegate

    public delegate void DestroyResultPopupDelegate();
    
    #endregion

    #region Declare Event

    public event DestroyResultPopupDelegate DestroyResultPopupEvent;
    #endregion

    #region Declare Member Variables

    /// <summary>
    /// Cast from the controlled view in the constructor, so a view that is not a TradeShipView
    /// makes construction throw.
    /// </summary>
    private TradeShipView _view;

    /// <summary>
    /// Holds the most recently constructed controller, exposed through Inst.
    /// </summary>
    private static TradeShipController _instance;

    private TradeShip m_tradeship;

    /// <summary>
    /// Maps instance id to step id for both monsters and ship objects. Entries are never removed,
    /// so lookups also check MonsterManager. Dictionary.Add throws if an instance id is recorded
    /// twice.
    /// </summary>
    private readonly Dictionary<long, int> TradeShipMonsterStepDic = new Dictionary<long, int>();
    /// <summary>
    /// Maps instance id to object id for ship objects only, so DisplayTradeShipHitMessage can find
    /// the object definition; entries are dropped when the instance is removed.
    /// </summary>
    private readonly Dictionary<long, int> TradeShipObjectDic = new Dictionary<long, int>();

    /// <summary>
    /// Key는 ObjectId
    /// </summary>
    private readonly Dictionary<int, double> TradeShipObjectHitMessageDic = new Dictionary<int, double>();

    /// <summary>
    /// The current step; it stays 0 until the first step-start event and is compared with each new
    /// monster's step in CreateMonster.
    /// </summary>
    private int m_nStepId;

    #endregion

    #region Init

    public TradeShipController(View controlledView, byte subOperationCode = 1) : base(controlledView, subOperationCode)
    {
        _view = (TradeShipView)controlledView;
        _location = PlayerLocation.TradeShip;
		_instance = this;

        OperationHandlers.Add((short)ClientCommandName.SetMonsterOwnership, new SetMonsterOwnershipHandler(this));

        OperationHandlers.Add((short)ClientCommandName.TradeShipExit, new TradeShipExitHandler(this));
        OperationHandlers.Add((short)ClientCommandName.TradeShipAbandon, new TradeShipAbandonHandler(this));
        OperationHandlers.Add((short)ClientCommandName.TradeShipEnter, new TradeShipEnterHandler(this));

        EventSubCodeHandlers.Add((short)SEBTradeShipClearEventBody.eventSubCode, new TradeShipClearEventHandler(this));
        EventSubCodeHandlers.Add((short)SEBTradeShipExitEventBody.eventSubCode, new TradeShipExitEventHandler(this));
        EventSubCodeHandlers.Add((short)SEBTradeShipFailEventBody.eventSubCode, new TradeShipFailEventHandler(this));
        EventSubCodeHandlers.Add((short)SEBTradeShipPointAcquisitionEventBody.eventSubCode, new TradeShipPointAcquisitionEventHandler(this));
        EventSubCodeHandlers.Add((short)SEBTradeShipStartEventBody.eventSubCode, new TradeShipStartEventHandler(this));
        EventSubCodeHandlers.Add((short)SEBTradeShipStepStartEventBody.eventSubCode, new TradeShipWaveStartEventHandler(this));

        // Records the character as inside the trade ship, with dungeon id 1 and the character's
        // Tradition value as difficulty.
        Config.instance.SelectedPlayCharacter.InDungeonInfo.Location = PlayerLocation.TradeShip;
        Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonId = 1;
        Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonDifficultyLevel = Config.instance.SelectedPlayCharacter.Tradition;

        Config.instance.SelectedPlayCharacter.AutoQuest = false;
        Config.instance.SelectedPlayCharacter.AutomoveContinentId = -1;

        _view.FollowBackCamera(false);

        m_tradeship = Config.instance.TradeShip;

        // Sent last, after the handlers and m_tradeship are in place, since the response and later
        // step events depend on them.
        SendTradeShipEnter();
    }
    
    /// <summary>
    /// Static access to the latest controller; outside code can also replace it.
    /// </summary>
    public static TradeShipController Inst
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

    #endregion

    #region Request Proc

    public void SendTradeShipEnter()
    {
        TradeShipEnterCommandBody body = new TradeShipEnterCommandBody();
        SendGenericCommand(body, ClientCommandName.TradeShipEnter, true);
	}

    public void SendTradeShipAbandon()
    {
        TradeShipAbandonCommandBody body = new TradeShipAbandonCommandBody();

        // Auto play on the local player is stopped before the abandon request goes out.
        FindPlayer().GetComponent<PlayerControl>().StopAuto();

        SendGenericCommand(body, ClientCommandName.TradeShipAbandon, true);
    }
    
    public void SendTradeshipExit()
    {
        TradeShipExitCommandBody body = new TradeShipExitCommandBody();
        SendGenericCommand(body, ClientCommandName.TradeShipExit, true);
    }

    #endregion

    #region Receive Proc

    public void ReceiveTradeShipEnter(TradeShipEnterResponseBody body)
    {
        Config.instance.SelectedPlayCharacter.MyAccountHero.Update( body.myAccountHero );
        // Calls the base version directly because this class overrides ReceiveEnterPlayer with an
        // empty body; heroes and monsters are therefore loaded only on this path.
        base.ReceiveEnterPlayer(body.myAccountHero, body.accountHeroes, body.monsters);

        Config.instance.SelectedPlayCharacter.Fp = body.myAccountHero.fp;
        _view.gameUI.SetFP();

        // Besides setting up the dungeon menus, this starts the CalculateMessageInterval coroutine
        // on the view.
        _view.Initialize();

        if( Config.instance.GameConfig.AutoBattleBaseSetting == true )
        {
            Config.instance.SelectedPlayCharacter.IsTeleport = true;
        }
    }

    /// <summary>
    /// Left empty so that any other caller of ReceiveEnterPlayer creates nothing in this dungeon.
    /// </summary>
    public override void ReceiveEnterPlayer(PDAccountHero myAccountHero, PDAccountHero[] accountHeroes, PDMonsterInstance[] monsters = null, PDDropObject[] dropObjects = null)
    {
    }

    public void ReceiveTradeShipClearEvent(SEBTradeShipClearEventBody body)
    {
        // Every dead hero is revived at its full max HP before the clear result is shown.
        System.Collections.Generic.Dictionary<int, CPlayerObject>.Enumerator itrPlayer = HeroManager.GetEnumerator();
        while (itrPlayer.MoveNext())
        {
            CPlayerObject player = itrPlayer.Current.Value;

            if (player.Dead)
            {
                player.ReviveHero(player.AccountHeroData.MaxHp);
            }
        }

        _view.cameraControl.FocusAction(HeroManager[PlayerId].transform, 3f);
        // Started by name, so the view must have an IEnumerator method called DungeonClear that
        // takes this body type.
        _view.StartCoroutine("DungeonClear", body);

        _view.gameUI.CloseDeadPopup();

        UpdateCharacter(body.accountHero, true);

        HeroManager[PlayerId].playerControl.StopAuto();

        // Merges the changed slots by slot number. An existing slot only gets its count updated;
        // an unknown slot number is added with its item id, owned flag and count.
        if (body.changedInventorySlots != null)
        {
            for (int i = 0; i < body.changedInventorySlots.Length; ++i)
            {
                PDInventorySlot slot = body.changedInventorySlots[i];

                InventorySlot _slot = Config.instance.SelectedPlayCharacter.InventoryList.Find(delegate (InventorySlot a) {
                    return a.SlotNo == slot.slotNo;
                });

                if (_slot != null)
                {
                    _slot.Count = slot.cm_count;
                }
                else
                {
                    Config.instance.SelectedPlayCharacter.InventoryList.Add(new InventorySlot()
                    {
                        SlotNo = slot.slotNo,
                        SlotItemType = slot.inventoryItemType,
                        SlotItem = new HeroItem()
                        {
                            ItemId = slot.cm_itemId,
                            Owned = slot.cm_owned
                        },
                        Count = slot.cm_count
                    });
                }
            }
        }
    }

    public void ReceiveTradeShipFailEvent(SEBTradeShipFailEventBody body)
    {
        // Same revive pass as the clear event. On failure the inventory is left unchanged.
        System.Collections.Generic.Dictionary<int, CPlayerObject>.Enumerator itrPlayer = HeroManager.GetEnumerator();
        while (itrPlayer.MoveNext())
        {
            CPlayerObject player = itrPlayer.Current.Value;

            if (player.Dead)
            {
                player.ReviveHero(player.AccountHeroData.MaxHp);
            }
        }

        _view.gameUI.DisplayDungeonFail(body, false);

        UpdateCharacter(body.accountHero, false);

        HeroManager[PlayerId].playerControl.StopAuto();
    }
    
    public void ReceiveTradeShipPointAcquisitionEvent(SEBTradeShipPointAcquisitionEventBody body)
    {
        _view.gameUI.UpdateDungeonScore(body.acquiredPoint);
    }

    public void ReceiveTradeShipStartEvent()
    {
        SetFieldPvpMode(Config.instance.SelectedPlayCharacter.PvpModeId);

        _view.gameUI.DungeonStart();

        _view.gameUI.UpdateAssignmentButton();
    }

    public void ReceiveTradeShipStepStartEvent(SEBTradeShipStepStartEventBody body)
    {
        Debug.Log("body :: " + body.stepId);

        // Find returns the step whose id matches the event; its ObstacleId and monsters are used
        // below.
        TradeShipStep step = m_tradeship.TradeShipStepList.Find(delegate (TradeShipStep a) {
            return a.StepId == body.stepId;
        });

        string targetName = string.Empty;

        m_nStepId = body.stepId;

        if (step.ObstacleId != 0)
        {
            // The obstacle is found by a name padded to at least three digits: id 7 gives
            // "Obstacle_007" and id 12 gives "Obstacle_012".
            var ob = GameObject.Find("Obstacle_" + step.ObstacleId.ToString("00#"));

            ob.SetActive(false);
        }

        // Tags every still-present monster of the new step "Mob". If several ship objects belong
        // to the step, targetName ends as the name of the last one in dictionary order, and it
        // stays empty if there are none.
        foreach (long key in TradeShipMonsterStepDic.Keys)
        {
            if (TradeShipMonsterStepDic[key] == body.stepId)
            {
                // The step map keeps ids of removed monsters, so this check skips instances no
                // longer in MonsterManager.
                if (MonsterManager.ContainsKey(key))
                {
                    MonsterManager[key].tag = "Mob";

                    if (MonsterManager[key] is CTradeShipObject)
                    {
                        targetName = MonsterManager[key].MobData.Name;
                    }
                }
            }
        }

        _view.gameUI.UpdateDungeonStep(m_nStepId, targetName);
    }

    public void ResponseTradeShipExit(int continentId)
    {
        Config.instance.SelectedPlayCharacter.AutomoveContinentId = -1;

        // Auto quest is switched back on only when the auto-quest base setting is on and the main
        // quest's target continent id is -8.
        if(Config.instance.GameConfig.AutoQuestBaseSetting && Config.instance.SelectedPlayCharacter.MainQuest != null)
        {
            if (Config.instance.SelectedPlayCharacter.MainQuest.TargetContinentId == -8)
                Config.instance.SelectedPlayCharacter.AutoQuest = true;
        }

        // Continent 0 loads "Town"; any other id is padded to two digits, so 3 becomes
        // "Region_03".
        string targetScene = continentId == 0 ? "Town" : "Region_" + continentId.ToString("0#");
        _view.gameUI.StartCoroutine("LoadScene", targetScene);
    }

    /// <summary>
    /// Regular monsters go through the base creation and ship objects through
    /// CreateTradeShipObject; both have their step recorded. Any other instance type is neither
    /// created nor recorded, yet the method still returns true.
    /// </summary>
    public override bool CreateMonster(PDMonsterInstance monster)
    {
        if(monster is PDTradeShipMonsterInstance)
        {
            base.CreateMonster(monster);
            TradeShipMonsterStepDic.Add(monster.instanceId, ((PDTradeShipMonsterInstance)monster).stepId);

            // Regular monsters are untagged for later steps only while the current step is below
            // 3. With step 1, a step-2 monster becomes "Untagged"; with step 3, a step-4 monster
            // keeps the tag the base gave it.
            if (m_nStepId < 3 && ((PDTradeShipMonsterInstance)monster).stepId > m_nStepId)
            {
                MonsterManager[monster.instanceId].tag = "Untagged";
            }
        }
        else if (monster is PDTradeShipObjectInstance)
        {
            CreateTradeShipObject(((PDTradeShipObjectInstance)monster));
            TradeShipMonsterStepDic.Add(monster.instanceId, ((PDTradeShipObjectInstance)monster).stepId);

            // Ship objects from any later step are untagged, with no step cap.
            if (((PDTradeShipObjectInstance)monster).stepId > m_nStepId)
            {
                MonsterManager[monster.instanceId].tag = "Untagged";
            }
        }

        return true;
    }

    /// <summary>
    /// Builds a ship object the same way as a monster: it gets the prefab, instantiates it at the
    /// server position, names it by instance id, registers it in MonsterManager and initializes it
    /// with a Mob built from the instance.
    /// </summary>
    private void CreateTradeShipObject(PDTradeShipObjectInstance tradeshipObject)
    {
        if (tradeshipObject == null)
        {
            return;
        }

        GameObject go = null;

        // Prefabs are cached by monster character id, so each id is loaded from the bundle only
        // once.
        if (MonsterResManager.ContainsKey(tradeshipObject.monsterCharacterId))
        {
            go = MonsterResManager[tradeshipObject.monsterCharacterId];
        }
        else
        {
            // The asset name pads the character id to at least four digits: 12 gives "mon_0012".
            go = Config.instance.LoadBundleAsset<GameObject>("monster", "mon_" + tradeshipObject.monsterCharacterId.ToString("000#"));
            EditorShaderFixer.FixEditorShader(go);

            if (go != null)
            {
                MonsterResManager.Add(tradeshipObject.monsterCharacterId, go);
            }
        }

        var p = GameObject.Instantiate(go, new Vector3(tradeshipObject.position.x, tradeshipObject.position.y, tradeshipObject.position.z), Quaternion.identity) as GameObject;
        p.name = tradeshipObject.instanceId.ToString();

        var o = p.GetComponent<CMonsterObject>();
        MonsterManager.Add(tradeshipObject.instanceId, o);

        o.Init(new Mob(tradeshipObject), 0f, 0f, 0f, 0f);

        // Recording the object id here is what lets later hit events on this instance show a hit
        // message.
        TradeShipObjectDic.Add(tradeshipObject.instanceId, tradeshipObject.objectId);

        UpdateMonsterCount();
    }

    /// <summary>
    /// The base removal runs last, so the MonsterManager entry still exists for the type check
    /// below.
    /// </summary>
    public override void RemoveMonsterManger(int nKillerID, long lnInstanceId)
    {
        if (TradeShipMonsterStepDic.ContainsKey(lnInstanceId))
        {
            // Only kills from the current step are counted. Ship objects report 1 and other
            // monsters report 0 to UpdateKilledMonster.
            if (TradeShipMonsterStepDic[lnInstanceId] == m_nStepId)
            {
                if (MonsterManager[lnInstanceId] is CTradeShipObject)
                {
                    _view.gameUI.UpdateKilledMonster(1);
                }
                else
                {
                    _view.gameUI.UpdateKilledMonster(0);
                }
            }
        }

        if(TradeShipObjectDic.ContainsKey(lnInstanceId))
        {
            TradeShipObjectDic.Remove(lnInstanceId);
        }

        base.RemoveMonsterManger(nKillerID, lnInstanceId);
    }

    /// <summary>
    /// Both toasts are shown before the base class handles the hit. The kill toast shows only for
    /// monster character id 5012, when the hit leaves hp at or below 0.
    /// </summary>
    public override void ReceiveMonsterHitEvent(SEBMonsterHitEventBody body)
    {
        if (MonsterDataManager.ContainsKey(body.monsterInstanceId))
        {
            DisplayTradeShipHitMessage(body.monsterInstanceId, ((PDHeroAttacker)body.hitResult.attacker).name, MonsterDataManager[body.monsterInstanceId].Name);
        }

        if (body.hp <= 0)
        {
            if(MonsterDataManager.ContainsKey(body.monsterInstanceId))
            {
                if(MonsterDataManager[body.monsterInstanceId].MonsterCharacterId == 5012)
                {
                    _view.gameUI.DisplayToastMessage(string.Format(Config.instance.Dic["A10_TXT_159"], body.killer.name, MonsterDataManager[body.monsterInstanceId].Name), 0, ToastPosition.Center2);
                }
            }
        }
        
        base.ReceiveMonsterHitEvent(body);
    }

    /// <summary>
    /// Same as the direct hit handler, except that the hit message appears only when the attacker
    /// is a hero.
    /// </summary>
    public override void ReceiveMonsterAbnormalStateHitEvent(SEBMonsterAbnormalStateHitEventBody body)
    {
        if (MonsterDataManager.ContainsKey(body.monsterInstanceId) && body.attacker is PDHeroAttacker)
        {
            DisplayTradeShipHitMessage(body.monsterInstanceId, ((PDHeroAttacker)body.attacker).name, MonsterDataManager[body.monsterInstanceId].Name);
        }

        if (body.hp <= 0)
        {
            if (MonsterDataManager.ContainsKey(body.monsterInstanceId))
            {
                if (MonsterDataManager[body.monsterInstanceId].MonsterCharacterId == 5012)
                {
                    _view.gameUI.DisplayToastMessage(string.Format(Config.instance.Dic["A10_TXT_159"], body.killer.name, MonsterDataManager[body.monsterInstanceId].Name), 0, ToastPosition.Center2);
                }
            }
        }

        base.ReceiveMonsterAbnormalStateHitEvent(body);
    }

    /// <summary>
    /// Same pattern for reflected damage. The hit message needs a hero attacker, and the 5012 kill
    /// toast needs hp at or below 0.
    /// </summary>
    public override void ReceiveMonsterReflectionHitEvent(SEBMonsterReflectionDamageHitEventBody body)
    {
        if (MonsterDataManager.ContainsKey(body.monsterInstanceId) && body.attacker is PDHeroAttacker)
        {
            DisplayTradeShipHitMessage(body.monsterInstanceId, ((PDHeroAttacker)body.attacker).name, MonsterDataManager[body.monsterInstanceId].Name);
        }

        if (body.hp <= 0)
        {
            if (MonsterDataManager.ContainsKey(body.monsterInstanceId))
            {
                if (MonsterDataManager[body.monsterInstanceId].MonsterCharacterId == 5012)
                {
                    _view.gameUI.DisplayToastMessage(string.Format(Config.instance.Dic["A10_TXT_159"], body.killer.name, MonsterDataManager[body.monsterInstanceId].Name), 0, ToastPosition.Center2);
                }
            }
        }

        base.ReceiveMonsterReflectionHitEvent(body);
    }

    /// <summary>
    /// Runs for the view's lifetime and removes each hit-message entry whose expiry time has been
    /// reached. It sleeps in WaitUntil while the dictionary is empty.
    /// </summary>
    public IEnumerator CalculateMessageInterval()
    {
        while (true)
        {
            yield return new WaitUntil(() => { return TradeShipObjectHitMessageDic.Count > 0; });

            var itr = TradeShipObjectHitMessageDic.GetEnumerator();
            // Keys are collected first and removed afterwards because a dictionary cannot be
            // modified while it is being enumerated.
            List<int> removeTargetList = new List<int>();

            double currentSecond = Config.instance.GameConfig.GetCurrentServerTime().TimeOfDay.TotalSeconds;

            while(itr.MoveNext())
            {
                // Values are expiry times in seconds of the server time of day, so an entry is
                // removed once the current second reaches it.
                if (currentSecond - itr.Current.Value >= 0)
                {
                    removeTargetList.Add(itr.Current.Key);
                }
            }

            for (int i = 0; i < removeTargetList.Count; i++)
            {
                TradeShipObjectHitMessageDic.Remove(removeTargetList[i]);
            }

            removeTargetList.Clear();
            removeTargetList = null;
        }
    }

    /// <summary>
    /// Only instances registered as ship objects can show a message. The throttle is keyed by
    /// object id, so instances sharing an object id share one cooldown.
    /// </summary>
    void DisplayTradeShipHitMessage(long instanceId, string attackerName, string targetName)
    {
        if (TradeShipObjectDic.ContainsKey(instanceId))
        {
            int objectId = TradeShipObjectDic[instanceId];

            TradeShipObject to = Config.instance.TradeShip.TradeShipObjectList.Find(delegate (TradeShipObject _to) {
                return _to.ObjectId == objectId;
            });

            // Example: at server second 3600 with an interval of 5, the entry expires at 3605.
            // Further hits on that object id stay silent until CalculateMessageInterval removes
            // the entry.
            if (to.HitMessageDisplayable && !TradeShipObjectHitMessageDic.ContainsKey(objectId))
            {
                _view.gameUI.DisplayToastMessage(string.Format(Config.instance.Dic["A10_TXT_182"], attackerName, targetName), 0, ToastPosition.Center2);

                TradeShipObjectHitMessageDic.Add(objectId, Config.instance.GameConfig.GetCurrentServerTime().TimeOfDay.TotalSeconds + to.HitMessageDisplayInterval);
            }
        }
    }

    #endregion
}
