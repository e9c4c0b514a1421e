/*
 * Runs the client side of a guild battlefield match. GuildBattlefieldView creates
 * GuildBattlefieldController in Awake, and the controller marks the selected character as inside
 * the battlefield and sends the enter request. Server events reach four PhotonEventHandler
 * subclasses, registered by sub-code in the constructor; each one deserializes its payload and
 * calls one Receive method. The controller keeps the player's camp, a list of battlefield members,
 * and the leading team's Guid and score: the start event fills the list, and point-change events
 * re-rank it and track the lead. Completion picks a win or loss screen by comparing the winner id
 * with the player's camp, and the exit and abandon responses both end in ExitBattleField.
 */
using UnityEngine;

/// <summary>
/// Holds the match state shared by the Receive methods below. All of it starts empty and is filled
/// only by server events.
/// </summary>
public class GuildBattlefieldController : InGameController {
    GuildBattlefieldView _view;
    static GuildBattlefieldController _instance;
    /// <summary>
    /// Camp id of the local player, taken from the start event. It stays Guid.Empty if the player's
    /// id is not among the members, and completion then compares winnerGuildId with Guid.Empty.
    /// </summary>
    System.Guid m_nMyteamid;
    string m_sMyteamName;
    /// <summary>
    /// Point total of the team in WinGuid. Together with WinGuid it starts at 0 and Guid.Empty, so
    /// the first team whose total goes above 0 becomes the leader.
    /// </summary>
    int m_nWinTeamScore;
    System.Guid WinGuid = System.Guid.Empty;
    /// <summary>
    /// Holds one entry for each member of the start event whose camp was found. It is reordered in
    /// place on every point change and passed whole to the UI.
    /// </summary>
    System.Collections.Generic.List<BattleFieldMember> m_battleMemberList = new System.Collections.Generic.List<BattleFieldMember>();
    /// <summary>
    /// Registers the handlers by event sub-code, marks the character as inside the battlefield with
    /// auto quest and auto move turned off, and only then sends the enter request through gameUI.
    /// </summary>
    public GuildBattlefieldController(View controlledView, byte subOperationCode = 1) : base(controlledView, subOperationCode) {
        _view = (GuildBattlefieldView)controlledView;
        _location = PlayerLocation.GuildBattleField;
        ResetInstanceController();
        // Inst returns whichever controller ran this line most recently.
        _instance = this;
        EventSubCodeHandlers.Add(135, new GuildBattlefieldStartEventHandler(this));
        EventSubCodeHandlers.Add(137, new GuildBattlefieldCompletedEventHandler(this));
        EventSubCodeHandlers.Add(136, new GuildBattlefieldMemberPointChangedEventHandler(this));
        EventSubCodeHandlers.Add(140, new GuildBattlefieldWinnerBuffStartEventHandler(this));
        Config.instance.SelectedPlayCharacter.InDungeonInfo.Location = PlayerLocation.GuildBattleField;
        Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonId = 1;
        Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonDifficultyLevel = Config.instance.SelectedPlayCharacter.Tradition;
        Config.instance.SelectedPlayCharacter.AutoQuest = false;
        Config.instance.SelectedPlayCharacter.AutomoveContinentId = -1;
        _view.FollowBackCamera(false);
        _view.gameUI.SendGuildBattlefieldEnter();
    }
    public static GuildBattlefieldController Inst {
        get {
            return _instance;
        }
        set {
            _instance = value;
        }
    }
    public System.Guid MyTeamId {
        get {
            return this.m_nMyteamid;
        }
        set {
            this.m_nMyteamid = value;
        }
    }
    public string MyTeamName {
        get {
            return this.m_sMyteamName;
        }
        set {
            this.m_sMyteamName = value;
        }
    }
    /// <summary>
    /// Sends an empty command body. The scene does not change here but in ExitBattleField, once a
    /// response has been handled.
    /// </summary>
    public void SendGuildBattlefieldExit() {
        ClientCommon.CommandBody.GuildBattlefieldExitCommandBody body = new ClientCommon.CommandBody.GuildBattlefieldExitCommandBody();
        SendGenericCommand(body, ClientCommon.ClientCommandName.GuildBattlefieldExitClientCommand);
    }
    public void SendGuildBattlefieldAbandon() {
        ClientCommon.CommandBody.GuildBattlefieldAbandonCommandBody body = new ClientCommon.CommandBody.GuildBattlefieldAbandonCommandBody();
        SendGenericCommand(body, ClientCommon.ClientCommandName.GuildBattlefieldAbandonClientCommand);
    }
    /// <summary>
    /// Continent 0 maps to the town scene. Any other id becomes "Region_" plus the id padded to at
    /// least two digits by the "0#" format: 5 gives "Region_05" and 12 gives "Region_12". The load
    /// is started by name as a coroutine on gameUI, so a LoadScene coroutine with exactly that name
    /// must exist there.
    /// </summary>
    public void ExitBattleField(int nContinentId) {
        string strExitScene = (nContinentId == 0) ? "Town" : "Region_" + nContinentId.ToString("0#");
        string preScene = (nContinentId == 0) ? "Town" : "Region";
        _view.gameUI.StartCoroutine("LoadScene", strExitScene);
    }
    /// <summary>
    /// Refreshes the local hero record first, then passes the full hero list to the base class to
    /// spawn players, with no monsters.
    /// </summary>
    public void ReceiveGuildBattlefieldEnter(ClientCommon.CommandBody.GuildBattlefieldEnterResponseBody body) {
        Config.instance.SelectedPlayCharacter.MyAccountHero.Update(body.myAccountHero);
        base.ReceiveEnterPlayer(body.myAccountHero, body.accountHeroes, null, null);
    }
    /// <summary>
    /// Applies the abandon response to the selected character. Hp, experience, fame and magic
    /// powder are always copied; level and the five stat values are copied only when the level
    /// changed, in which case battle power is saved, displayed and set and the main quest view is
    /// refreshed. The scene load is started last, after all of these UI updates.
    /// </summary>
    public void ReceiveGuildBattlefieldAbandon(ClientCommon.CommandBody.GuildBattlefieldAbandonResponseBody body) {
        Config.instance.SelectedPlayCharacter.Hp = body.hp;
        Config.instance.SelectedPlayCharacter.HpBar = body.hp;
        _view.gameUI.UpdateDungeonAbandon(body);
        Character character = Config.instance.SelectedPlayCharacter;
        character.Hp = body.hp;
        character.HpBar = body.hp;
        character.Experience = body.exp;
        character.FamePoint = body.famePoint;
        character.MagicPowder = body.magicPowder;
        _view.gameUI.NoticeAcquirableAchieve();
        if (character.Level != body.level) {
            character.Level = body.level;
            character.StatAgility = body.statAgility;
            character.StatIntelligence = body.statIntelligence;
            character.StatPoint = body.statPoint;
            character.StatStamina = body.statStamina;
            character.StatStrength = body.statStrength;
            _view.gameUI.SaveCurrentBattlePower();
            _view.gameUI.DisplayBattlePower();
            _view.gameUI.SetBattlePower();
            _view.gameUI.OnUpdateMainQuest();
        }
        ExitBattleField(body.continentId);
    }
    /// <summary>
    /// A plain exit only restores hp before leaving; experience and stats are left untouched.
    /// </summary>
    public void ReceiveGuildBattlefieldExit(ClientCommon.CommandBody.GuildBattlefieldExitResponseBody body) {
        Config.instance.SelectedPlayCharacter.Hp = body.hp;
        Config.instance.SelectedPlayCharacter.HpBar = body.hp;
        ExitBattleField(body.continentId);
    }
    /// <summary>
    /// Builds the match state in three passes over the arrays: find the local player's camp, then
    /// its name, then pair each member with its camp.
    /// </summary>
    public void ReceiveGuildBattlefieldStart(ClientCommon.ServerEventBody.SEBGuildBattlefieldStartEventBody body) {
        System.Collections.Generic.Dictionary<int, CPlayerObject>.Enumerator enumerator = heroManager.GetEnumerator();
        for (int i = 0; i < body.members.Length; i++) {
            // Matches PlayerId against member ids. If no member matches, the team id keeps its
            // previous value.
            if (body.members[i].id == PlayerId) {
                this.m_nMyteamid = body.members[i].campId;
                break;
            }
        }
        for (int i = 0; i < body.camps.Length; i++) {
            if (body.camps[i].id == this.m_nMyteamid) {
                this.m_sMyteamName = body.camps[i].name;
                break;
            }
        }
        // This nested loop pairs members with camps by campId. A member with no matching camp is
        // not added, and a member matching two camps would be added twice.
        for (int i = 0; i < body.members.Length; i++) {
            for (int j = 0; j < body.camps.Length; j++) {
                if (body.members[i].campId == body.camps[j].id) {
                    ClientCommon.PacketData.PDGuildBattlefieldMember pMem = body.members[i];
                    ClientCommon.PacketData.PDGuildBattlefieldCamp pCamp = body.camps[j];
                    int key = pMem.id;
                    // Heroes of other camps that are already spawned are retagged "Mob" and moved
                    // to the "Mob" layer. Own-camp heroes keep their tag and layer, and members
                    // not in heroManager are only listed.
                    if (heroManager.ContainsKey(key) && pMem.campId != this.m_nMyteamid) {
                        heroManager[key].tag = "Mob";
                        heroManager[key].gameObject.layer = LayerMask.NameToLayer("Mob");
                    }
                    m_battleMemberList.Add(new BattleFieldMember(pMem, pCamp.name));
                }
            }
        }
        // The first order is by PointUpdateTime alone, earliest first. Ranking by points begins
        // with the first point change.
        this.m_battleMemberList.Sort(delegate(BattleFieldMember member1, BattleFieldMember member2) { return member1.PointUpdateTime.CompareTo(member2.PointUpdateTime); });
        _view.gameUI.UpdateBattleFieldMember(this.m_battleMemberList);
        _view.gameUI.DungeonStart();
    }
    /// <summary>
    /// Updates one member, recomputes that member's team total, tracks the leader and re-ranks the
    /// list. Events for ids that are not in the list are ignored.
    /// </summary>
    public void ReceiveGuildBattlefieldMemberPointChanged(ClientCommon.ServerEventBody.SEBGuildBattlefieldMemberPointChangedEventBody body) {
        BattleFieldMember teamMember = this.m_battleMemberList.Find(member => member.AccountHeroId == body.id);
        if (teamMember == null)
            return;
        teamMember.UpdateBattleFieldMember(body.killCount, body.point, body.pointUpdateTime);
        // Only the updated member's team is summed, counting every member with the same Guid. The
        // totals of other teams are not recalculated here.
        int nTempTeamScore = 0;
        for (int i = 0; i < this.m_battleMemberList.Count; i++) {
            if (this.m_battleMemberList[i].Guid == teamMember.Guid)
                nTempTeamScore += this.m_battleMemberList[i].Point;
        }
        Debug.Log("ReceiveTeamBattlefieldMemberPointChanged " + WinGuid + " " + teamMember.Guid + " " + m_nWinTeamScore + " " + nTempTeamScore);
        // A different team takes the lead only by strictly beating the stored score, and the
        // system message is shown only then. Example: A leads with 10; B reaching 12 becomes
        // leader and is announced; A then reaching 11 changes nothing. When the leader's own total
        // changes, the stored score follows it, even downward, with no message.
        if ((this.WinGuid != teamMember.Guid) && (this.m_nWinTeamScore < nTempTeamScore)) {
            this.WinGuid = teamMember.Guid;
            this.m_nWinTeamScore = nTempTeamScore;
            _view.gameUI.EventSystemMessage(string.Format(Config.instance.Dic["SYSTEM_NAME_0042"], teamMember.TeamName));
        } else if (this.WinGuid == teamMember.Guid) {
            this.m_nWinTeamScore = nTempTeamScore;
        }
        // Ranks by Point descending and, on equal points, by earlier PointUpdateTime first.
        // List.Sort is not stable, but this comparison returns 0 only when both Point and
        // PointUpdateTime match.
        this.m_battleMemberList.Sort(delegate(BattleFieldMember member1, BattleFieldMember member2) {
            if (member1.Point > member2.Point)
                return -1;
            if (member1.Point < member2.Point)
                return 1;
            return member1.PointUpdateTime.CompareTo(member2.PointUpdateTime);
        });
        _view.gameUI.UpdateBattleFieldMember(this.m_battleMemberList);
    }
    /// <summary>
    /// Applies rewards the same way as the abandon response, then picks the result screen: clear if
    /// winnerGuildId equals the local camp id, fail otherwise. Unlike abandon, this does not start
    /// a scene change.
    /// </summary>
    public void ReceiveGuildBattlefieldCompleted(ClientCommon.ServerEventBody.SEBGuildBattlefieldCompletedEventBody body) {
        Character character = Config.instance.SelectedPlayCharacter;
        character.Hp = body.hp;
        character.HpBar = body.hp;
        character.Experience = body.exp;
        character.FamePoint = body.famePoint;
        character.MagicPowder = body.magicPowder;
        _view.gameUI.NoticeAcquirableAchieve();
        if (character.Level != body.level) {
            character.Level = body.level;
            character.StatAgility = body.statAgility;
            character.StatIntelligence = body.statIntelligence;
            character.StatPoint = body.statPoint;
            character.StatStamina = body.statStamina;
            character.StatStrength = body.statStrength;
            _view.gameUI.SaveCurrentBattlePower();
            _view.gameUI.DisplayBattlePower();
            _view.gameUI.SetBattlePower();
            _view.gameUI.OnUpdateMainQuest();
        }
        if (body.winnerGuildId == m_nMyteamid) {
            _view.gameUI.DisplayDungeonClear(body);
        } else {
            _view.gameUI.DisplayDungeonFail(body);
        }
    }
    /// <summary>
    /// The event carries a remaining duration. Adding Time.realtimeSinceStartup turns it into an
    /// end point on that clock: 600 remaining at 1200.5 gives 1800.5.
    /// </summary>
    public void ReceiveGuildBattlefieldWinnerBuffStart(ClientCommon.ServerEventBody.SEBGuildBattlefieldWinnerBuffStartEventBody body) {
        Config.instance.GuildBattlefield.SetBuff(body.remainingTime + Time.realtimeSinceStartup);
    }
}
/// <summary>
/// Unity calls Awake before Start, so the controller exists by the time Start registers it with the
/// game UI.
/// </summary>
public class GuildBattlefieldView : InGame {
    GuildBattlefieldController _controller;
    /// <summary>
    /// The setter keeps the value only if it is a GuildBattlefieldController; any other value
    /// leaves the field null.
    /// </summary>
    public override IViewController Controller {
        get {
            return _controller;
        }
        protected set {
            _controller = value as GuildBattlefieldController;
        }
    }
    public override void Awake() {
        Controller = new GuildBattlefieldController(this);
    }
    /// <summary>
    /// Runs base.Start first, then registers the controller with the game UI and switches the HUD
    /// for the battlefield: battle menu and auto button on, quest info and both top menus off, and
    /// the dungeon panel opened for this location.
    /// </summary>
    protected override void Start() {
        base.Start();
        _gameUI.RegisterHandlers(_controller);
        _gameUI.ShowRightBottomBattleMenu(true);
        _gameUI.ShowQuestInfo(false);
        _gameUI.ShowAutoPlayerButton(true);
        _gameUI.ShowRightTopMenu(false);
        _gameUI.ShowLeftTopMenu(false);
        _gameUI.OpenDungeonPanel(PlayerLocation.GuildBattleField);
    }
    public override void PlayStartBGM() {
        PlayBGM("BGM_A_Arena", true);
    }
}
/// <summary>
/// Each handler below follows one pattern: cast the base controller to GuildBattlefieldController,
/// deserialize the byte array in Parameters[1] into its event body, and call one Receive method. If
/// the cast fails, the event is dropped.
/// </summary>
public class GuildBattlefieldCompletedEventHandler : PhotonEventHandler {
    public GuildBattlefieldCompletedEventHandler(GuildBattlefieldController controller) : base(controller) { }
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
        var controller = _controller as GuildBattlefieldController;
        if (controller != null) {
            var eventBody = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBGuildBattlefieldCompletedEventBody>((byte[])eventData.Parameters[1]);
            controller.ReceiveGuildBattlefieldCompleted(eventBody);
        }
    }
}
/// <summary>
/// Same pattern, forwarding member point changes.
/// </summary>
public class GuildBattlefieldMemberPointChangedEventHandler : PhotonEventHandler {
    public GuildBattlefieldMemberPointChangedEventHandler(GuildBattlefieldController controller) : base(controller) {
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
        var controller = _controller as GuildBattlefieldController;
        if (controller != null) {
            var eventBody = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBGuildBattlefieldMemberPointChangedEventBody>((byte[])eventData.Parameters[1]);
            controller.ReceiveGuildBattlefieldMemberPointChanged(eventBody);
        }
    }
}
/// <summary>
/// Same pattern, forwarding the start event that fills the member list.
/// </summary>
public class GuildBattlefieldStartEventHandler : PhotonEventHandler {
    public GuildBattlefieldStartEventHandler(GuildBattlefieldController controller) : base(controller) {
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
        var controller = _controller as GuildBattlefieldController;
        if (controller != null) {
            var eventBody = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBGuildBattlefieldStartEventBody>((byte[])eventData.Parameters[1]);
            controller.ReceiveGuildBattlefieldStart(eventBody);
        }
    }
}
/// <summary>
/// Same pattern, forwarding the winner buff start.
/// </summary>
public class GuildBattlefieldWinnerBuffStartEventHandler : PhotonEventHandler {
    public GuildBattlefieldWinnerBuffStartEventHandler(GuildBattlefieldController controller) : base(controller) {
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
        var controller = _controller as GuildBattlefieldController;
        if (controller != null) {
            var eventBody = ClientCommon.Body.DeserializeRaw<ClientCommon.ServerEventBody.SEBGuildBattlefieldWinnerBuffStartEventBody>((byte[])eventData.Parameters[1]);
            controller.ReceiveGuildBattlefieldWinnerBuffStart(eventBody);
        }
    }
}
