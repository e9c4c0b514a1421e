/*
 * Runs a guild dungeon session on the client. GuildDungeonView creates GuildDungeonController in
 * Awake; its constructor registers command and event handlers and then sends the enter command. A
 * successful enter spawns heroes and monsters, records boss hp and restores the damage total kept
 * on the character, and each monster hit event adds to that total and refreshes a damage percent.
 * Clear and fail events revive dead heroes and show the result. The exit response and the exit
 * event both end in HandleGuildDungeonExit, which loads the town or a region scene.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The state shared across methods is the boss hp values, set on enter, and m_nTotalDamage, which
/// every hit handler increases and copies into the character's GuildDungeonDamage.
/// </summary>
public class GuildDungeonController : InGameController {
    GuildDungeonView _view;
    static GuildDungeonController _instance;
    /// <summary>
    /// Config entry for the current dungeon. It is null when GuildDungeonList has no entry with the
    /// character's GuildDungeonId, because List.Find then returns the default.
    /// </summary>
    GuildDungeon m_guildDungeon;
    float m_fCurrentBossHp;
    public float BossHp { get { return this.m_fCurrentBossHp; } }
    /// <summary>
    /// Stays 0 until an enter response contains a monster whose instanceType is not 111. Every
    /// percent calculation checks for 0 first.
    /// </summary>
    public int BossMaxHp { get; private set; }
    /// <summary>
    /// Damage total for the run. It is seeded from the character on enter, so it continues from the
    /// stored value instead of starting at 0.
    /// </summary>
    int m_nTotalDamage;
    /// <summary>
    /// Operation handlers are keyed by client command name and event handlers by sub-code. All of
    /// them are registered before the enter command is sent on the final line, so
    /// GuildDungeonEnterHandler is in place before its response can arrive.
    /// </summary>
    public GuildDungeonController(View controlledView, byte subOperationCode = 1) : base(controlledView, subOperationCode) {
        _view = (GuildDungeonView)controlledView;
        _location = PlayerLocation.GuildDungeon;
        ResetInstanceController();
        _instance = this;
        OperationHandlers.Add((short)ClientCommon.ClientCommandName.MonsterOwnershipRequestCommand, new SetMonsterOwnershipHandler(this));
        OperationHandlers.Add((short)ClientCommon.ClientCommandName.GuildDungeonEnterClientCommand, new GuildDungeonEnterHandler(this));
        OperationHandlers.Add((short)ClientCommon.ClientCommandName.GuildDungeonExitClientCommand, new GuildDungeonExitHandler(this));
        EventSubCodeHandlers.Add(208, new GuildDungeonClearEventHandler(this));
        EventSubCodeHandlers.Add(209, new GuildDungeonFailEventHandler(this));
        EventSubCodeHandlers.Add(210, new GuildDungeonExitEventHandler(this));
        EventSubCodeHandlers.Add(211, new GuildDungeonSummonedEventHandler(this));
        Config.instance.SelectedPlayCharacter.InDungeonInfo.Location = PlayerLocation.GuildDungeon;
        Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonId = 1;
        Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonDifficultyLevel = Config.instance.SelectedPlayCharacter.Tradition;
        Config.instance.SelectedPlayCharacter.AutoQuest = false;
        Config.instance.SelectedPlayCharacter.AutomoveContinentId = -1;
        _view.FollowBackCamera(false);
        m_guildDungeon = Config.instance.GuildDungeonList.Find(match => match.DungeonId == Config.instance.SelectedPlayCharacter.GuildDungeonId);
        this.SendEnterDungeon(Config.instance.SelectedPlayCharacter.GuildDungeonId);
    }
    public static GuildDungeonController Inst {
        get {
            return _instance;
        }
        set {
            _instance = value;
        }
    }
    /// <summary>
    /// Sends the enter command for the given id. The reply is handled by GuildDungeonEnterHandler,
    /// registered for GuildDungeonEnterClientCommand.
    /// </summary>
    void SendEnterDungeon(long instanceId) {
        DateTime ServerTime = Config.instance.GameConfig.ServerTime;
        ServerTime.AddSeconds(UnityEngine.Time.realtimeSinceStartup - Config.instance.GameConfig.RealtimeSinceStartup);
        ServerTime = ServerTime.Date;

        ClientCommon.CommandBody.GuildDungeonEnterCommandBody body = new ClientCommon.CommandBody.GuildDungeonEnterCommandBody();
        body.instanceId = instanceId;
        SendGenericCommand(body, ClientCommon.ClientCommandName.GuildDungeonEnterClientCommand);
    }
    /// <summary>
    /// Auto play on the local player is stopped before the command goes out. The scene changes only
    /// later, in HandleGuildDungeonExit, when the response is handled.
    /// </summary>
    public void SendExitDungeon() {
        Debug.Log("Send Exit Dungeon :: ");
        ClientCommon.CommandBody.GuildDungeonExitCommandBody body = new ClientCommon.CommandBody.GuildDungeonExitCommandBody();
        FindPlayer().GetComponent<PlayerControl>().StopAuto();

        SendGenericCommand(body, ClientCommon.ClientCommandName.GuildDungeonExitClientCommand);
    }
    /// <summary>
    /// Sets up the HUD, spawns heroes and monsters through the base class, then reads boss hp. The
    /// whole monster block is skipped when the response has no monsters, which leaves BossMaxHp at
    /// 0 and the damage total not seeded.
    /// </summary>
    public void ReceiveGuildDungeonEnter(ClientCommon.CommandBody.GuildDungeonEnterResponseBody body) {

        _view.Initialize();
        base.ReceiveEnterPlayer(body.myAccountHero, body.accountHeroes, body.monsters, null);
        if (body.monsters != null) {
            for (int i = 0; i < body.monsters.Length; i++) {
                // The boss is the first monster whose instanceType is not 111; any later monsters
                // are ignored.
                if (body.monsters[i].instanceType != 111) {
                    m_fCurrentBossHp = body.monsters[i].hp;
                    this.BossMaxHp = body.monsters[i].maxHP;
                    break;
                }
            }
            m_nTotalDamage = Config.instance.SelectedPlayCharacter.GuildDungeonDamage;
            if (this.BossMaxHp != 0) {
                // Damage is shown as a whole-number percent of boss max hp, with the fraction
                // dropped. For example, 12345 damage against 50000 max hp shows 24. The
                // multiplication by 100 is done in long so a large total damage does not
                // overflow.
                int nDamagePercent = (int)((long)this.m_nTotalDamage * 100 / this.BossMaxHp);
                _view.gameUI.UpdateDungeonDamage(nDamagePercent);
            }
        }
        _view.gameUI.UpdateDungeonState(HeroDataManager.Count);

        if (Config.instance.GameConfig.AutoBattleBaseSetting == true) {
             Config.instance.SelectedPlayCharacter.IsTeleport = true;
        }
    }
    /// <summary>
    /// Revives every dead hero at its max hp, then copies the reward and stat fields onto the
    /// character without comparing levels. It then focuses the camera on the local hero, starts the
    /// clear sequence, closes the dead popup and stops auto play.
    /// </summary>
    public void ReceiveGuildDungeonClearEvent(ClientCommon.ServerEventBody.SEBGuildDungeonClearEventBody body) {
        var p = HeroManager.GetEnumerator();
        while (p.MoveNext()) {
            CPlayerObject eachPlayer = p.Current.Value;
            if (eachPlayer.Dead) {
                eachPlayer.ReviveHero(eachPlayer.AccountHeroData.MaxHp);
            }
        }

        Config.instance.SelectedPlayCharacter.Experience = body.exp;
        Config.instance.SelectedPlayCharacter.Guild.GuildPoint = body.guildPoint;
        Config.instance.SelectedPlayCharacter.Hp = body.hp;
        Config.instance.SelectedPlayCharacter.HpBar = body.hp;
        Config.instance.SelectedPlayCharacter.Level = body.level;
        Config.instance.SelectedPlayCharacter.OwnGold = body.ownGold;
        Config.instance.SelectedPlayCharacter.StatAgility = body.statAgility;
        Config.instance.SelectedPlayCharacter.StatIntelligence = body.statIntelligence;
        Config.instance.SelectedPlayCharacter.StatPoint = body.statPoint;
        Config.instance.SelectedPlayCharacter.StatStamina = body.statStamina;
        Config.instance.SelectedPlayCharacter.StatStrength = body.statStrength;

        _view.cameraControl.FocusAction(HeroManager[PlayerId].transform, 3.0f);
        // StartCoroutine with a string looks the method up by name, so DungeonClear in
        // GuildDungeonView must keep that exact name and take this body as its only argument.
        _view.StartCoroutine("DungeonClear", body);
        _view.gameUI.CloseDeadPopup();
        // Indexes HeroManager with the local PlayerId, so the local hero must be present.
        HeroManager[PlayerId].playerControl.StopAuto();

        // Runs after the clear handler may have set ObjectiveCompleted on the main quest, so the
        // refresh sees that flag.
        _view.gameUI.OnUpdateMainQuest();
    }
    /// <summary>
    /// Revives dead heroes as the clear event does, but changes no character values. Passes false
    /// as DisplayDungeonFail's second argument.
    /// </summary>
    public void ReceiveGuildDungeonFailEvent(ClientCommon.ServerEventBody.SEBGuildDungeonFailEventBody body) {
        var p = HeroManager.GetEnumerator();
        while (p.MoveNext()) {
            CPlayerObject eachPlayer = p.Current.Value;
            if (eachPlayer.Dead) {
                eachPlayer.ReviveHero(eachPlayer.AccountHeroData.MaxHp);
            }
        }
        _view.gameUI.DisplayDungeonFail(body, false);
        HeroManager[PlayerId].playerControl.StopAuto();
    }
    /// <summary>
    /// Each summoned monster is stored in MonsterDataManager under its instanceId before its object
    /// is created.
    /// </summary>
    public void ReceiveGuildDungeonSummonedEvent(ClientCommon.ServerEventBody.SEBGuildDungeonSummonedEventBody body) {
        for (int i = 0; i < body.monsters.Length; i++) {
            MonsterDataManager.Add(body.monsters[i].instanceId, new Mob(body.monsters[i]));
            this.CreateMonster(body.monsters[i]);
        }
    }
    /// <summary>
    /// The base handling runs first; then this hit's hpDamage is added to the run total, whichever
    /// monster was hit, and stored on the character. The percent is computed as on enter and is not
    /// capped: 60000 against 50000 max gives 120. The 0 check prevents a division by zero before a
    /// boss is known.
    /// </summary>
    public override void ReceiveMonsterHitEvent(ClientCommon.ServerEventBody.SEBMonsterHitEventBody body) {
        base.ReceiveMonsterHitEvent(body);
        m_nTotalDamage += body.hitResult.hpDamage;
        Config.instance.SelectedPlayCharacter.GuildDungeonDamage = this.m_nTotalDamage;
        if (BossMaxHp == 0)
            return;
        int nDamagePercent = (int)((long)this.m_nTotalDamage * 100 / BossMaxHp);
        _view.gameUI.UpdateDungeonDamage(nDamagePercent);
    }
    /// <summary>
    /// Same accumulation for reflected damage, using the body's own hpDamage.
    /// </summary>
    public override void ReceiveMonsterReflectionHitEvent(ClientCommon.ServerEventBody.SEBMonsterReflectionDamageHitEventBody body) {
        base.ReceiveMonsterReflectionHitEvent(body);
        this.m_nTotalDamage += body.hpDamage;
        Config.instance.SelectedPlayCharacter.GuildDungeonDamage = this.m_nTotalDamage;
        if (this.BossMaxHp == 0)
            return;
        int nDamagePercent = (int)((long)this.m_nTotalDamage * 100 / this.BossMaxHp);
        _view.gameUI.UpdateDungeonDamage(nDamagePercent);
    }
    /// <summary>
    /// Same accumulation for abnormal-state damage.
    /// </summary>
    public override void ReceiveMonsterAbnormalStateHitEvent(ClientCommon.ServerEventBody.SEBMonsterAbnormalStateHitEventBody body) {
        base.ReceiveMonsterAbnormalStateHitEvent(body);
        this.m_nTotalDamage += body.hpDamage;
        Config.instance.SelectedPlayCharacter.GuildDungeonDamage = this.m_nTotalDamage;
        if (BossMaxHp == 0)
            return;
        int nDamagePercent = (int)((long)this.m_nTotalDamage * 100 / BossMaxHp);
        _view.gameUI.UpdateDungeonDamage(nDamagePercent);
    }
    /// <summary>
    /// An hp of -1 means hp is not updated: the exit event passes only continentId, while the exit
    /// response also passes the server's hp. Scene naming matches the battlefield: 0 gives "Town"
    /// and 3 gives "Region_03", loaded through gameUI's LoadScene coroutine by name.
    /// </summary>
    public void HandleGuildDungeonExit(int continentId, int hp = -1) {
        if (hp != -1) {
            Config.instance.SelectedPlayCharacter.Hp = hp;
            Config.instance.SelectedPlayCharacter.HpBar = hp;
        }

        string strExitScene = (continentId == 0) ? "Town" : "Region_" + continentId.ToString("0#");
        string preScene = (continentId == 0) ? "Town" : "Region";
        _view.gameUI.StartCoroutine("LoadScene", strExitScene);
    }
}
/// <summary>
/// Unlike the battlefield view, Start only registers handlers; the HUD is set up in Initialize,
/// which ReceiveGuildDungeonEnter calls once entry succeeds.
/// </summary>
public class GuildDungeonView : InGame {
    GuildDungeonController _controller;
    public override IViewController Controller {
        get {
            return _controller;
        }
        protected set {
            _controller = value as GuildDungeonController;
        }
    }
    public override void Awake() {
        Controller = new GuildDungeonController(this);
    }
    protected override void Start() {
        base.Start();
        _gameUI.RegisterHandlers(_controller);
    }
    public void Initialize() {
        _gameUI.ShowRightBottomBattleMenu(true);
        _gameUI.ShowQuestInfo(false);
        _gameUI.ShowAutoPlayerButton(true);
        _gameUI.ShowRightTopMenu(false);
        _gameUI.ShowLeftTopMenu(false);
        _gameUI.OpenDungeonPanel(PlayerLocation.GuildDungeon);
    }
    /// <summary>
    /// Clears popups, waits 1 second, fires the "win" trigger on the object named Player, waits 2
    /// more seconds, then shows the clear screen about 3 seconds after the event. It needs an
    /// active object named Player that has an Animator.
    /// </summary>
    public IEnumerator DungeonClear(ClientCommon.ServerEventBody.SEBGuildDungeonClearEventBody body) {
        this.gameUI.ClearPopup();
        yield return new WaitForSeconds(1.0f);
        GameObject.Find("Player").GetComponent<Animator>().SetTrigger("win");
        yield return new WaitForSeconds(2.0f);
        _gameUI.DisplayDungeonClear(body);
    }
    public override void PlayStartBGM() {
        PlayBGM("BGM_A_GuildDungeon", true);
    }
}
/// <summary>
/// When the main quest's TargetContinentId is -16, marks its objective done before forwarding, so
/// the controller's closing OnUpdateMainQuest already sees the flag.
/// </summary>
public class GuildDungeonClearEventHandler : PhotonEventHandler {
    public GuildDungeonClearEventHandler(GuildDungeonController controller) : base(controller) {
    }
    public override byte Code {
        get {
            return 0;
        }
    }
    public override int? SubCode {
        get {
            return base.SubCode;
        }
    }
    public override void OnHandleEvent(ExitGames.Client.Photon.EventData eventData) {
        var controller = _controller as GuildDungeonController;
        if (controller != null) {
            var eventBody = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBGuildDungeonClearEventBody>((byte[])eventData.Parameters[1]);
            if (Config.instance.SelectedPlayCharacter.MainQuest != null && Config.instance.SelectedPlayCharacter.MainQuest.TargetContinentId == -16) {
                Config.instance.SelectedPlayCharacter.MainQuest.ObjectiveCompleted = true;
            }
            controller.ReceiveGuildDungeonClearEvent(eventBody);
        }
    }
}
/// <summary>
/// A non-zero ReturnCode sends the player back with MovePrevScene. On success the body is read from
/// Parameters[2] and forwarded only when that parameter is present.
/// </summary>
public class GuildDungeonEnterHandler : PhotonOperationHandler {
    GuildDungeonController _controller;
    public GuildDungeonEnterHandler(GuildDungeonController controller) : base(controller) {
        _controller = controller;
    }
    public override byte Code {
        get {
            return 0;
        }
    }
    public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response) {
        Debug.Log("GuildDungeonEnterHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
        if (response.ReturnCode != 0) {
            _controller.MovePrevScene();
            return;
        }

        object objData = response.Parameters[2];
        if (objData != null) {
            var body = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.GuildDungeonEnterResponseBody>((byte[])response.Parameters[2]);
            _controller.ReceiveGuildDungeonEnter(body);
        }
    }
}
/// <summary>
/// Calls the static Inst rather than its own controller and passes no hp, so the character's hp is
/// left as it is before the scene load.
/// </summary>
public class GuildDungeonExitEventHandler : PhotonEventHandler {
    public GuildDungeonExitEventHandler(GuildDungeonController controller) : base(controller) {
    }
    public override byte Code {
        get {
            return 0;
        }
    }
    public override int? SubCode {
        get {
            return base.SubCode;
        }
    }
    public override void OnHandleEvent(ExitGames.Client.Photon.EventData eventData) {
        Debug.Log("GuildDungeonExitEventHandler :: " + eventData.Code);
        var controller = _controller as GuildDungeonController;
        if (controller != null) {
            var eventBody = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBGuildDungeonExitEventBody>((byte[])eventData.Parameters[1]);
            if (GuildDungeonController.Inst != null) {
                GuildDungeonController.Inst.HandleGuildDungeonExit(eventBody.continentId);
            } else {
                Debug.Log("Receive Failed : GuildDungeonController is NULL");
            }
        }
    }
}
/// <summary>
/// On a non-zero ReturnCode nothing happens and the player stays in the dungeon. On success, the
/// server's continentId and hp are passed to HandleGuildDungeonExit.
/// </summary>
public class GuildDungeonExitHandler : PhotonOperationHandler {
    GuildDungeonController _controller;
    public GuildDungeonExitHandler(GuildDungeonController controller) : base(controller) {
        _controller = controller;
    }
    public override byte Code {
        get {
            return 0;
        }
    }
    public override void OnHandleResponse(ExitGames.Client.Photon.OperationResponse response) {
        Debug.Log("GuildDungeonExitHandler::OnHandleResponse : " + response.ReturnCode + ":" + response.DebugMessage);
        if (response.ReturnCode != 0) {
            return;
        }

        object objData = response.Parameters[2];
        if (objData != null) {
            var body = ClientCommon.Body.DeserializeRaw<ClientCommon.CommandBody.GuildDungeonExitResponseBody>((byte[])response.Parameters[2]);
            _controller.HandleGuildDungeonExit(body.continentId, body.hp);
        }
    }
}
/// <summary>
/// Same cast, deserialize and forward pattern, for the fail event.
/// </summary>
public class GuildDungeonFailEventHandler : PhotonEventHandler {
    public GuildDungeonFailEventHandler(GuildDungeonController controller) : base(controller) {
    }
    public override byte Code {
        get {
            return 0;
        }
    }
    public override int? SubCode {
        get {
            return base.SubCode;
        }
    }
    public override void OnHandleEvent(ExitGames.Client.Photon.EventData eventData) {
        Debug.Log("GuildDungeonFailEventHandler :: " + eventData.Code);
        var controller = _controller as GuildDungeonController;
        if (controller != null) {
            var eventBody = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBGuildDungeonFailEventBody>((byte[])eventData.Parameters[1]);
            controller.ReceiveGuildDungeonFailEvent(eventBody);
        }
    }
}
