/*
 * Runs the client side of the mine scene. The constructor registers the operation and server-event
 * handlers, marks the selected character as inside the mine and sends the enter command. The enter
 * response spawns one crater per configured arrangement and shows the deposit child of each crater
 * that has a live mineral instance; later add events reveal more. Three dictionaries tie the
 * pieces together: craters by arrangement id, live craters by instance id, and which instance each
 * hero is mining. A local dig stores its instance and arrangement ids, and the start and complete
 * responses read them back; movement, attack, cast and hit events drop a hero's mining entry and
 * stop its smoke.
 */
using UnityEngine;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.PacketData;
using System;
using ExitGames.Client.Photon;
using System.Collections.Generic;

public class GouthanMineController : InGameController
{
    private GouthanMineView _view;
    /// <summary>
    /// Set by the constructor to the most recently built controller and exposed through Inst.
    /// </summary>
    private static GouthanMineController _instance;
    private GouthanMine m_gouthanMine;
    /// <summary>
    /// Instance id of the mineral the local player last asked to mine. The completion handlers
    /// compare against it to find heroes on the same deposit.
    /// </summary>
    private long m_lnDigMineral;
    /// <summary>
    /// Arrangement id of the local player's last dig, used as the key into CraterObject when the
    /// start and complete responses arrive.
    /// </summary>
    private int m_nArrangeId;

    /// <summary>
    /// Live craters keyed by mineral instance id. The enter response and add events fill it; a
    /// hero's completion event removes that hero's entry. Add throws on a repeated instance id.
    /// </summary>
    Dictionary<long, Transform> ActiveCraterObject = new Dictionary<long, Transform>();
    /// <summary>
    /// Every spawned crater keyed by arrangement id, filled once per enter response. Arrangement
    /// ids must be unique because Dictionary.Add throws on a repeat.
    /// </summary>
    Dictionary<int, Transform> CraterObject = new Dictionary<int, Transform>();
    /// <summary>
    /// Maps a hero id to the mineral instance id that hero is mining. Any move, attack, cast or hit
    /// by that hero removes the entry.
    /// </summary>
    Dictionary<int, long> CraterCollectingDic = new Dictionary<int, long>();
    /// <summary>
    /// Read by GetMineralPosition by id.
    /// </summary>
    Dictionary<int, Vector3> MineralObjectDic = new Dictionary<int, Vector3>();

    /// <summary>
    /// Handlers are keyed by command name for responses and by server event sub code for pushed
    /// events. The enter command goes out last, after the mine config reference is stored.
    /// </summary>
    public GouthanMineController(View controlledView, byte subOperationCode = 1) : base(controlledView, subOperationCode)
    {
        _view = (GouthanMineView)controlledView;
        _location = PlayerLocation.GouthanMine;
        _instance = this;

        OperationHandlers.Add((short)ClientCommandName.GouthanMineEnter, new GouthanMineEnterHandler(this));
        OperationHandlers.Add((short)ClientCommandName.SetMonsterOwnership, new SetMonsterOwnershipHandler(this));
        OperationHandlers.Add((short)ClientCommandName.GouthanMineMiningStart, new GouthanMineMiningStartHandler(this));
        OperationHandlers.Add((short)ClientCommandName.GouthanMineMiningComplete, new GouthanMineMiningCompleteHandler(this));
        OperationHandlers.Add((short)ClientCommandName.GouthanMineExit, new GouthanMineExitHandler(this));

        EventSubCodeHandlers.Add((short)ServerEventSubCode.GouthanMineMineralAdd, new GouthanMineMineralAddEventHandler(this));
        EventSubCodeHandlers.Add((short)ServerEventSubCode.GouthanMineMiningComplete, new GouthanMineMiningCompleteEventHandler(this));
        EventSubCodeHandlers.Add((short)ServerEventSubCode.GouthanMineMiningStart, new GouthanMineMiningStartEventHandler(this));

        Config.instance.SelectedPlayCharacter.InDungeonInfo.Location = PlayerLocation.GouthanMine;
        Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonId = 1;
        Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonDifficultyLevel = 1;
        Config.instance.SelectedPlayCharacter.AutoQuest = false;
        // Auto quest is switched off and the automove continent is set to -1 so that no automatic
        // play carries over into the mine.
        Config.instance.SelectedPlayCharacter.AutomoveContinentId = -1;
        _view.FollowBackCamera(false);
        m_gouthanMine = Config.instance.GouthanMine;

        SendGenericCommand(new GouthanMineEnterCommandBody(), ClientCommandName.GouthanMineEnter);
    }

    public static GouthanMineController Inst
    {
        get { return _instance; }
        set { _instance = value; }
    }

    //--

    public void SendGouthanMineMiningStart(int nArrangeId, long lnInstanceId)
    {
        // Both ids are stored before sending. A second call before the reply arrives overwrites
        // them, and the start and complete responses then act on the newer dig.
        var commandBody = new GouthanMineMiningStartCommandBody();
        commandBody.mineralInstanceId = lnInstanceId;
        m_lnDigMineral = lnInstanceId;
        m_nArrangeId = nArrangeId;

        foreach (KeyValuePair<int, CPlayerObject> hero in HeroManager)
        {
            Debug.Log("HaerManager : " + hero.Key);

        }

        SendGenericCommand(commandBody, ClientCommandName.GouthanMineMiningStart);
    }

    /// <summary>
    /// The server's answer is handled by ReceiveGouthanMineMiningComplete, which reads
    /// m_lnDigMineral and m_nArrangeId rather than this argument.
    /// </summary>
    public void SendGouthanMineMiningComplete(long lnInstanceId)
    {
        var commandBody = new GouthanMineMiningCompleteCommandBody();
        commandBody.mineralInstanceId = lnInstanceId;
        base.SendGenericCommand(commandBody, ClientCommandName.GouthanMineMiningComplete);
    }

    public void SendGouthanMineExit()
    {
        var commandBody = new GouthanMineExitCommandBody();
        // Auto play on the local player is stopped before the exit command is sent.
        FindPlayer().gameObject.GetComponent<PlayerControl>().StopAuto();
        base.SendGenericCommand(commandBody, ClientCommandName.GouthanMineExit);
    }

    public void ReceiveGouthanMineEnter(GouthanMineEnterResponseBody response)
    {

        // Hero objects are created first so that the mining-smoke step at the end can find them in
        // heroManager.
        ReceiveEnterPlayer(response.myAccountHero, response.accountHeroes);

        PDGouthanMineMineralInstance[] pdarr = response.mineralInsts;

        List<GouthanMineMineralArrange> li = Config.instance.GouthanMine.GouthanMineMineralArrangeList;


        for (int j = 0; j < li.Count; j++)
        {
            // The prefab path comes from the mineral id padded to four digits: mineral 7 loads
            // "MapObject/Crater_0007".
            Transform prefabTransform = Resources.Load<Transform>("MapObject/Crater_" + li[j].MineralId.ToString("D4"));
            Vector3 vec3 = new Vector3(li[j].XPosition, li[j].YPosition, li[j].ZPosition);
            Vector3 rot = new Vector3(li[j].XRotation, li[j].YRotation, li[j].ZRotation);

            prefabTransform = UnityEngine.Object.Instantiate(prefabTransform, vec3, Quaternion.Euler(rot)) as Transform;
            // The instance is renamed by its arrangement id, so arrangement 3 becomes
            // "Crater_0003". Child 0 is the deposit visual and stays hidden until a live instance
            // is assigned.
            prefabTransform.name = "Crater_" + li[j].ArrangeId.ToString("D4");
            CraterObject.Add(li[j].ArrangeId, prefabTransform);
            prefabTransform.GetChild(0).gameObject.SetActive(false);
        }

        // The live-instance map is cleared, so only the instances in this response count as live.
        ActiveCraterObject.Clear();

        for (int i = 0; i < response.mineralInsts.Length; i++)
        {
            // The name gains the instance id: arrangement 3 with instance 12345 becomes
            // "Crater_0003_12345". The view's click handler parses both numbers back out of this
            // name, so this format has to stay in step with it.
            CraterObject[response.mineralInsts[i].arrangeId].name = "Crater_" + response.mineralInsts[i].arrangeId.ToString("D4") + "_" + response.mineralInsts[i].instanceId;
            CraterObject[response.mineralInsts[i].arrangeId].GetChild(0).gameObject.SetActive(true);
            ActiveCraterObject.Add(response.mineralInsts[i].instanceId, CraterObject[response.mineralInsts[i].arrangeId]);
        }

        for(int j = 0; j < response.accountHeroes.Length; j++)
        {
            // A positive mining instance id means this hero was already mining when we entered.
            // The entry is recorded, and the smoke plays only if the hero object already exists.
            if (response.accountHeroes[j].gouthanMineMiningMineralInstId > 0)
            {
                CraterCollectingDic.Add(response.accountHeroes[j].accountHeroId, response.accountHeroes[j].gouthanMineMiningMineralInstId);

                if (heroManager.ContainsKey(response.accountHeroes[j].accountHeroId))
                {
                    heroManager[response.accountHeroes[j].accountHeroId].UserStartCollectSmoke();
                }
            }

        }
    }

    /// <summary>
    /// Called only on a successful start response, and it starts the local smoke and a progress
    /// bar.
    /// </summary>
    public void ReceiveGouthanMineMiningStart()
    {
        HeroManager[PlayerId].playerControl.StartSmokeCollect();

        // The arrangement id is read back from the second name segment: "Crater_0003_12345" splits
        // into "Crater", "0003" and "12345", which parses to 3.
        int nArrangeId = int.Parse(CraterObject[m_nArrangeId].name.Split('_')[1]);
        int nMineralId = Config.instance.GouthanMine.GouthanMineMineralArrangeList.Find(ma => ma.ArrangeId == nArrangeId).MineralId;
        GouthanMineMineral gouthanMineMineral = m_gouthanMine.GouthanMineMineralList.Find(a => a.MineralId == nMineralId);
        // The bar runs one second longer than the configured duration, so a 10-second mineral gets
        // an 11-second bar.
        _view.StartMiningProgress((float)gouthanMineMineral.MiningDuration + 1f);
    }

    public void ReceiveGouthanMineMiningComplete(GouthanMineMiningCompleteResponseBody body)
    {
        Character character = Config.instance.SelectedPlayCharacter;

        // Rewards from the response are added to the character's current totals, and one toast is
        // shown per positive amount.
        character.MagicPowder += body.minedMagicPowder;
        character.OwnGold += body.minedOwnGold;
        Config.instance.SelectedPlayCharacter.OwnDia += body.minedOwnDia;

        FindPlayer().playerControl.CompleteSmokeCollect();
        //채굴완료 메세지
        if (body.minedOwnGold > 0)
        {
            _view.gameUI.DisplayToastMessage("<color=#FFD52C> " + String.Format(Config.instance.Dic["A10_TXT_144"], Config.instance.Dic["A26_NAME_002"], body.minedOwnGold.ToString()) + " </color>", (int)MessageType.Normal, ToastPosition.Top);
        }
        if (body.minedOwnDia > 0)
        {
            _view.gameUI.DisplayToastMessage("<color=#10D5FF> " + String.Format(Config.instance.Dic["A10_TXT_144"], Config.instance.Dic["A26_NAME_005"], body.minedOwnDia.ToString()) + " </color>", (int)MessageType.Normal, ToastPosition.Top);
        }
        if (body.minedMagicPowder > 0)
        {
            _view.gameUI.DisplayToastMessage("<color=#FC29FF> " + String.Format(Config.instance.Dic["A10_TXT_144"], Config.instance.Dic["A26_NAME_007"], body.minedMagicPowder.ToString()) + " </color>", (int)MessageType.Normal, ToastPosition.Top);
        }


        // Every hero recorded as mining the same instance as the local dig has IsCollecting
        // cleared.
        if (CraterCollectingDic.ContainsValue(m_lnDigMineral))
        {
            foreach (KeyValuePair<int, long> entry in CraterCollectingDic)
            {
                if(m_lnDigMineral == entry.Value && heroManager.ContainsKey(entry.Key))
                {
                    heroManager[entry.Key].IsCollecting = false;
                }
            }
        }

        // Hides the deposit on the local dig's crater. ClearMiningProgress also stops the view's
        // coroutines, so the bar ends at once even if time remains.
        CraterObject[m_nArrangeId].GetChild(0).gameObject.SetActive(false);
        _view.ClearMiningProgress();
        
        // When the server date has moved past the response date, the count is reset to the
        // configured maximum before the decrement. With MiningCount 5 the count becomes 5 and then
        // 4.
        if (Config.instance.GameConfig.GetCurrentServerTime().Date != body.date.Date)
        {
            Config.instance.GameConfig.GouthanMineMiningCount = Config.instance.GouthanMine.MiningCount;
            // 광산 캠프 입장 후 채집 진행 중 자정이 넘어가면 
        }
        Config.instance.GameConfig.GouthanMineMiningCount--;
        
        _view.UpdateMiningCount();
        // HP and experience are overwritten with the server's absolute values rather than added
        // to.
        character.Hp = body.hp;
        character.HpBar = body.hp;
        character.Experience = body.exp;

        _view.gameUI.NoticeAcquirableAchieve();
        _view.gameUI.DisplayToastMessage(String.Format(Config.instance.Dic["A02_TXT_021"], body.minedExp), (int)MessageType.LevelUp, ToastPosition.Center);
        _view.gameUI.SetExperience();

        // Level-up runs only when the server level differs from the local one.
        if (character.Level != body.level)
        {
            CharacterLevelUp(body.level, body.statPoint, body.statStamina, body.statStrength, body.statAgility, body.statIntelligence);
        }
    }

    public void ReceiveGouthanMineMiningStartEvent(ClientCommon.ServerEventBody.SEBGouthanMineMiningStartEventBody body)
    {
        Debug.Log("타유저 광물 채집 시작 : " + body.accountHeroId + " :: " + body.mineralInstanceId);
        // The old entry is removed first because Add throws on an existing key. Each hero keeps at
        // most one mining entry.
        if (CraterCollectingDic.ContainsKey(body.accountHeroId))
        {
            CraterCollectingDic.Remove(body.accountHeroId);
        }
        CraterCollectingDic.Add(body.accountHeroId, body.mineralInstanceId);

        // Facing the crater and starting the smoke happen only when both the hero object and the
        // live crater are known; otherwise only the entry is recorded.
        if (heroManager.ContainsKey(body.accountHeroId) && ActiveCraterObject.ContainsKey(body.mineralInstanceId))
        {
            heroManager[body.accountHeroId].transform.LookAt(ActiveCraterObject[body.mineralInstanceId].transform.position);
            heroManager[body.accountHeroId].UserStartCollectSmoke();
        }
    }

    public void ReceiveGouthanMineMiningCompleteEvent(ClientCommon.ServerEventBody.SEBGouthanMineMiningCompleteEventBody body)
    {
        

        // A completion for a hero with no recorded mining entry is ignored.
        if (!CraterCollectingDic.ContainsKey(body.accountHeroId))
        {
            return;
        }

        // If the finishing hero mined the instance the local player is digging, the local smoke
        // stops and a toast is shown, whoever that hero is.
        if (CraterCollectingDic[body.accountHeroId] == m_lnDigMineral)
        {
            FindPlayer().playerControl.StopCollectingSmoke();

            _view.gameUI.DisplayToastMessage(Config.instance.Dic["A28_TXT_141"]);
        }

        if (heroManager.ContainsKey(body.accountHeroId))
        {
            // When the instance is no longer live, the method returns and the hero's entry stays
            // in CraterCollectingDic.
            if (!ActiveCraterObject.ContainsKey(CraterCollectingDic[body.accountHeroId]))
            {
                return;
            }
            
            // The crater lookup uses the hero's entry, so that entry is removed only after the
            // crater is hidden and dropped from the live set.
            var t = ActiveCraterObject[CraterCollectingDic[body.accountHeroId]];
            t.GetChild(0).gameObject.SetActive(false);

            heroManager[body.accountHeroId].UserCompleteCollectSmoke();

            ActiveCraterObject.Remove(CraterCollectingDic[body.accountHeroId]);
            CraterCollectingDic.Remove(body.accountHeroId);
        }
    }

    public void ReceiveGouthanMineMineralAddEvent(ClientCommon.ServerEventBody.SEBGouthanMineMineralAddEventBody body)
    {
        // Revealed craters are renamed and registered the same way as in ReceiveGouthanMineEnter,
        // so the click handler can parse their names.
        for (int i = 0; i < body.mineralInsts.Length; i++)
        {
            CraterObject[body.mineralInsts[i].arrangeId].name = "Crater_" + body.mineralInsts[i].arrangeId.ToString("D4") + "_" + body.mineralInsts[i].instanceId;
            CraterObject[body.mineralInsts[i].arrangeId].GetChild(0).gameObject.SetActive(true);
            ActiveCraterObject.Add(body.mineralInsts[i].instanceId, CraterObject[body.mineralInsts[i].arrangeId]);
        }
    }

    public override void ReceiveMoveHeroEvent(int characterAccountId, Vector3 position)
    {
        // The base move runs first, then the hero's mining entry is dropped. The smoke stops only
        // if the hero was flagged as collecting.
        base.ReceiveMoveHeroEvent(characterAccountId, position);

        if (CraterCollectingDic.ContainsKey(characterAccountId))
        {
            CraterCollectingDic.Remove(characterAccountId);
        }
        if (heroManager.ContainsKey(characterAccountId) && heroManager[characterAccountId].IsCollecting)
        {
            heroManager[characterAccountId].UserStopCollectSmoke();
        }
    }

    public override void ReceiveHeroBeginAttackEvent(int characterAccountId, int nAttackNo, float fRotationY)
    {
        //유저가 공격이 시작된 경우에는 기존 채굴은 취소가 된다. Smoke 도 지워져여한다.
        if (CraterCollectingDic.ContainsKey(characterAccountId))
        {
            CraterCollectingDic.Remove(characterAccountId);
        }

        if (heroManager.ContainsKey(characterAccountId))
        {
            heroManager[characterAccountId].UserStopCollectSmoke();
        }
        base.ReceiveHeroBeginAttackEvent(characterAccountId, nAttackNo, fRotationY);
    }

    /// <summary>
    /// This is the same cancellation as for an attack, with the base cast handling run afterwards.
    /// </summary>
    public override void ReceiveHeroBeginCastEvent(ClientCommon.ServerEventBody.SEBHeroBeginCastEventBody body)
    {
        //유저가 공격이 시작된 경우에는 기존 채굴은 취소가 된다. Smoke 도 지워져여한다.
        if (CraterCollectingDic.ContainsKey(body.accountHeroId))
        {
            CraterCollectingDic.Remove(body.accountHeroId);
        }

        if (heroManager.ContainsKey(body.accountHeroId))
        {
            heroManager[body.accountHeroId].UserStopCollectSmoke();
        }
        base.ReceiveHeroBeginCastEvent(body);
    }

    /// <summary>
    /// The hero named in the hit body loses its mining entry and smoke before the base hit handling
    /// runs.
    /// </summary>
    public override void ReceiveHeroHitEvent(ClientCommon.ServerEventBody.SEBHeroHitEventBody body)
    {
        //유저가 공격이 시작된 경우에는 기존 채굴은 취소가 된다. Smoke 도 지워져여한다.
        if (CraterCollectingDic.ContainsKey(body.accountHeroId))
        {
            CraterCollectingDic.Remove(body.accountHeroId);
        }

        if (heroManager.ContainsKey(body.accountHeroId))
        {
            heroManager[body.accountHeroId].UserStopCollectSmoke();
        }
        base.ReceiveHeroHitEvent(body);
    }

    /// <summary>
    /// The local player's weapon and shield are hidden after the base creates the object.
    /// </summary>
    public override void CreatePlayerObject(PDAccountHero myAccountHero)
    {
        base.CreatePlayerObject(myAccountHero);

        CPlayerObject hero = HeroManager[myAccountHero.accountHeroId];

        hero.GetComponent<SwitchEquipment>().SetVisibleWeapon(false);
        hero.GetComponent<SwitchEquipment>().SetVisibleShield(false);
    }

    public override bool CreateUserObject(PDAccountHero hero)
    {
        base.CreateUserObject(hero);
        // When the hero object is still being created asynchronously, the gear is hidden later by
        // CreateCollector and false is returned; otherwise it is hidden now and true is returned.
        if (!heroManager.ContainsKey(hero.accountHeroId) && DicAccountAsyn.ContainsKey(hero.accountHeroId))
        {
            _view.StartCoroutine(CreateCollector(hero.accountHeroId));
            return false;
        }
        else
        {
            CPlayerObject hero1 = HeroManager[hero.accountHeroId];

            hero1.GetComponent<SwitchEquipment>().SetVisibleWeapon(false);
            hero1.GetComponent<SwitchEquipment>().SetVisibleShield(false);
        }
            return true;
    }

    public override void CreateUser(AccountHero accountHero)
    {
        base.CreateUser(accountHero);

        Debug.Log("Gouthan Mine꺼 사용한다.");

    }

    public override void ReceiveEquipGearEvent(int nHeroAccountId, int nSlotNo, int nGearId, int nEnchantLevel, float fMoveSpeed)
    {
        base.ReceiveEquipGearEvent(nHeroAccountId, nSlotNo, nGearId, nEnchantLevel, fMoveSpeed);

            // Gear visibility is reapplied to the local player after the base change, whichever
            // hero id the event names.
            FindPlayer().gameObject.GetComponent<SwitchEquipment>().SetVisibleWeapon(false);
            FindPlayer().gameObject.GetComponent<SwitchEquipment>().SetVisibleShield(false);
    }

    public override void ReceiveUnEquipGearEvent(int nHeroAccountId, int nSlotNo, float fMoveSpeed)
    {
        base.ReceiveUnEquipGearEvent(nHeroAccountId, nSlotNo, fMoveSpeed);
        {
            FindPlayer().gameObject.GetComponent<SwitchEquipment>().SetVisibleWeapon(false);
            FindPlayer().gameObject.GetComponent<SwitchEquipment>().SetVisibleShield(false);
        }
    }

    /// <summary>
    /// Applies the server HP, then loads the next scene on the UI. Continent 0 loads "Town"; any
    /// other continent loads "Region_" plus at least two digits, so 5 gives "Region_05" and 12
    /// gives "Region_12".
    /// </summary>
    public void HandleGouthanMineExit(int continentId, int hp)
    {
        _view.gameUI.UpdateAssignSet(false);

        Config.instance.SelectedPlayCharacter.Hp = hp;
        Config.instance.SelectedPlayCharacter.HpBar = hp;
        string visualKey = (continentId == 0) ? "Town" : "Region_" + continentId.ToString("0#");
        string stage = (continentId == 0) ? "Town" : "Region";
        _view.gameUI.StartCoroutine("LoadScene", visualKey);
    }

    public Vector3 GetMineralPosition(int nId)
    {
        // An id with no entry throws KeyNotFoundException.
        return MineralObjectDic[nId];
    }

    private System.Collections.IEnumerator CreateCollector(int accountHeroId)
    {
        // Polls once per frame until the asynchronous creation of this hero has finished, then
        // hides the new hero's weapon and shield.
        yield return new WaitUntil(() => !DicAccountAsyn.ContainsKey(accountHeroId));

        var hero1 = HeroManager[accountHeroId];
        hero1.GetComponent<SwitchEquipment>().SetVisibleWeapon(false);
        hero1.GetComponent<SwitchEquipment>().SetVisibleShield(false);
    }
}
