using System;
using System.Collections;
using System.Collections.Generic;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.PacketData;
using ClientCommon.ServerEventBody;
using RTLTMAppTwo.Communication.Handler.RappelzServerResponse;
using RTLTMAppTwo.Communication.Handler.SRPGServerEvent;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;
using System.Linq;
using Debug = UnityEngine.Debug;
using RTLTMAppTwo.Communication.Handler.EventInfoServerEvent;


/// <summary>
/// Controller for the secret chamber floors; the Darkness, Hidden and Ice controllers derive from
/// it and rerun parts of its setup after this constructor.
/// </summary>
public class SecretChamberController : InGameController
{
    public SecretChamberView _view;

    static SecretChamberController _instance;

    public SecretChamber m_secretchamber;
    public int m_nFloor;
    private bool m_bSecretRoom;

    /// <summary>
    /// Handler and event registration happens once per construction; each subclass constructor runs
    /// this body first, so the registrations come from here.
    /// </summary>
    public SecretChamberController(View controlledView, byte subOperationCode = (byte)SubOperationCode.Join) : base(controlledView, subOperationCode)
    {
        _view = (SecretChamberView)controlledView;
        _location = PlayerLocation.SecretChamber;
        ResetInstanceController();
        _view.gameUI.SendLog(_view.gameObject.scene.name, 0);

        _view.gameUI.SetLoadingProgressValue(0.6f);
        
        _instance = this;

        m_secretchamber = Config.instance.SecretChamber;

       
        OperationHandlers.Add((short)ClientCommandName.SecretChamberStart, new SecretChamberStartHandler(this));
        OperationHandlers.Add((short)ClientCommandName.SecretChamberAbandon, new SecretChamberAbandonHandler(this));
        OperationHandlers.Add((short)ClientCommandName.SetMonsterOwnership, new SetMonsterOwnershipHandler(this));
        OperationHandlers.Add((short)ClientCommandName.SecretChamberPortalEnter, new SecretChamberPortalEnterHandler(this));
        OperationHandlers.Add((short)ClientCommandName.SecretChamberPortalExit, new SecretChamberPortalExitHandler(this));

        EventSubCodeHandlers.Add((short)ServerEventSubCode.SecretChamberPlayStartEvent, new SecretChamberPlayStartEventHandler(this));
        EventSubCodeHandlers.Add((short)ServerEventSubCode.SecretChamberClearEvent, new SecretChamberClearEventHandler(this));
        EventSubCodeHandlers.Add((short)ServerEventSubCode.SecretChamberFailEvent, new SecretChamberFailEventHandler(this));
        EventSubCodeHandlers.Add((short)ServerEventSubCode.SecretChamberExitEvent, new SecretChamberExitEventHandler(this));
        EventSubCodeHandlers.Add((short)ServerEventSubCode.SecretChamberPortalExploredEvent, new SecretChamberPortalExploredEventHandler(this));
        EventSubCodeHandlers.Add((short)ServerEventSubCode.SecretChamberMonsterDeadEvent, new SecretChamberMonsterDeadEventHandler(this));
        EventSubCodeHandlers.Add((short)ServerEventSubCode.SecretChamberAllPortalExploredEvent, new SecretChamberAllPortalExploredEventHandler(this));

        _view.gameUI.SendLog(_view.gameObject.scene.name, 20);

        _view.gameUI.SetLoadingProgressValue(0.7f);

        Config.instance.SelectedPlayCharacter.InDungeonInfo.Location = PlayerLocation.SecretChamber;
        Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonId = (int)Main.dungeonId.Secret;
        Config.instance.SelectedPlayCharacter.InDungeonInfo.DungeonDifficultyLevel = Config.instance.SelectedPlayCharacter.Tradition;
        Config.instance.SelectedPlayCharacter.AutoQuest = false;
        Config.instance.SelectedPlayCharacter.AutomoveContinentId = -1;

        _view.FollowBackCamera(false);

        _view.gameUI.SendLog(_view.gameObject.scene.name, 40);

        _view.gameUI.SetLoadingProgressValue(0.8f);


        // A floor of -1 marks a fresh entry: it is reset to floor 0 and the start request goes out
        // before m_nFloor is read below.
        if (Config.instance.SelectedPlayCharacter.SecretChamberFloor == -1)
        {
            Config.instance.SelectedPlayCharacter.SecretChamberFloor = 0;
            SendSecretChamberStart();
            _view.gameUI.DisplayDungeonFail(null);
        }

        // Zero-based floor index; server messages carry one-based floors, so floor 1 is index 0.
        m_nFloor = Config.instance.SelectedPlayCharacter.SecretChamberFloor;

        m_bSecretRoom = false;
    }

    public static SecretChamberController Inst
    {
        get { return _instance; }
        set { _instance = value; }
    }

    /// <summary>
    /// Only the local player's own object is always created; other members get objects only when
    /// isStart is true, but all members get hero data.
    /// </summary>
    public void SetPlayers(bool isStart = true)
    {
        // Assumes the player's party is in the list; a missing party makes party null and the loop
        // throws.
        DungeonParty party = m_secretchamber.DungeonPartyList.Find(a => a.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId);

        for (int i = 0; i < party.MemberList.Count; i++)
        {
            AddHeroData(party.MemberList[i]);

            //플레이어 처리
            if (party.MemberList[i].accountHeroId == PlayerId)
            {
                CreatePlayerObject(party.MemberList[i]);
            }
            else
            {
                if (isStart)
                {
                    CreateUserObject(party.MemberList[i]);
                }
            }
        }
        _view.gameUI.SetLoadingProgressValue(0.9f);

        _view.gameUI.SendLog(_view.gameObject.scene.name, 100);

        _view.gameUI.EndSceneChange();
    }

    //비밀방 입장, 준비 완료
    public void SendSecretChamberStart()
    {
        _view.gameUI.SendLog(_view.gameObject.scene.name, 60);

        Debug.Log("Send Enter SecretChamber :: " + OperationHandlers.Count);

        // AddSeconds returns a new DateTime and its result is discarded here, so ServerTime stays
        // the stored server time truncated to its date.
        DateTime ServerTime = Config.instance.GameConfig.ServerTime;
        ServerTime.AddSeconds(Time.realtimeSinceStartup - Config.instance.GameConfig.RealtimeSinceStartup);        
        ServerTime = ServerTime.Date;

        _view.gameUI.OpenDungeonPanel(PlayerLocation.SecretChamber);

        _view.gameUI.SendLog(_view.gameObject.scene.name, 80);

        // Players are placed before the start command is sent, and SetPlayers also ends the
        // scene-change overlay.
        SetPlayers(true);        

        SecretChamberStartCommandBody body = new SecretChamberStartCommandBody();
        SendGenericCommand(body, ClientCommandName.SecretChamberStart, true);
    }

    public void SendSecretChamberAbandon()
    {
        SecretChamberAbandonCommandBody body = new SecretChamberAbandonCommandBody();
        FindPlayer().GetComponent<PlayerControl>().StopAuto();
        SendGenericCommand(body, ClientCommandName.SecretChamberAbandon, true);
    }

    public void SendSecretChamberExit()
    {
        SecretChamberExitCommandBody body = new SecretChamberExitCommandBody();
        SendGenericCommand(body, ClientCommandName.SecretChamberExit, true);
    }

    public void SendSecretChamberPortalEnter(int portalId)
    {
        SecretChamberPortalEnterCommandBody body = new SecretChamberPortalEnterCommandBody();

        // portalId is a local list index, not a server id; the server id is read from the current
        // floor's portal table.
        body.portalId = Config.instance.SecretChamber.SecretChamberFloorList[m_nFloor].SecretChamberFloorPortalList[portalId].PortalId;
        SendGenericCommand(body, ClientCommandName.SecretChamberPortalEnter, true);
    }

    public void SendSecretChamberPortalExit()
    {
        SecretChamberPortalExitCommandBody body = new SecretChamberPortalExitCommandBody();
        SendGenericCommand(body, ClientCommandName.SecretChamberPortalExit, true);
    }

    public void ReceiveSecretChamberAbandonCommand(SecretChamberAbandonResponseBody body)
    {
        _view.gameUI.UpdateAccountHero(body.myAccountHero);
        _view.gameUI.UpdateDungeonAbandon(body);        

        // Continent 0 returns to town; others map to a two-digit region scene, e.g. continent 3
        // gives "Region_03".
        string scene = (body.continentId == 0 ? "Town" : "Region_" + body.continentId.ToString("0#"));
        _view.gameUI.StartCoroutine("LoadScene", scene);
    }

    public void ReceiveSecretChamberExitCommand(SecretChamberExitResponseBody body)
    {
        string scene = (body.continentId == 0 ? "Town" : "Region_" + body.continentId.ToString("0#"));

        _view.gameUI.StartCoroutine("LoadScene", scene);
    }

    public void ReceiveSecretChamberPortalEnterCommand(SecretChamberPortalEnterResponseBody body)
    {
        // The server floor is one-based; storing the index also on the character lets the next
        // scene's controller pick it up.
        m_nFloor = body.floor - 1;
        Config.instance.SelectedPlayCharacter.SecretChamberFloor = m_nFloor;

        _view.gameUI.StartCoroutine("LoadScene", Config.instance.SecretChamber.SecretChamberFloorList[m_nFloor].SceneName);
    }

    public void ReceiveSecretChamberPortalExitCommand(SecretChamberPortalExitResponseBody body)
    {
        PortalSet(body);
        _view.gameUI.EndSceneChange();
        _view.StartCoroutine(DisplayFloorName());
    }

    /// <summary>
    /// Rebuilds the floor after a portal exit: local player, party members, portal placement by
    /// explored state, then the floor monster.
    /// </summary>
    void PortalSet(SecretChamberPortalExitResponseBody body)
    {
        // Yaw in degrees per portal slot; only floors with index below 4 use them, higher floors
        // face every portal at 0.
        float[] fTheta = new float[5];
        fTheta[0] = 260;
        fTheta[1] = 315;
        fTheta[2] = 45;
        fTheta[3] = 90;
        fTheta[4] = 180;

        // The local player is recreated from the stored hero with the server's spawn position and
        // rotation only when no hero data exists yet.
        if (!HeroDataManager.ContainsKey(PlayerId))
        {
            Config.instance.SelectedPlayCharacter.MyAccountHero.ToPDAccountHero().position.x = body.position.x;
            Config.instance.SelectedPlayCharacter.MyAccountHero.ToPDAccountHero().position.y = body.position.y;
            Config.instance.SelectedPlayCharacter.MyAccountHero.ToPDAccountHero().position.z = body.position.z;
            Config.instance.SelectedPlayCharacter.MyAccountHero.ToPDAccountHero().rotationY = body.rotationY;

            CreatePlayerObject(Config.instance.SelectedPlayCharacter.MyAccountHero.ToPDAccountHero());
        }

        for (int i = 0; i < body.members.Length; i++)
        {
            AddHeroData(body.members[i]);

            if (HeroDataManager.ContainsKey(body.members[i].accountHeroId))
            {
                // 분신이 있어서 CreateUserObject에서 오브젝트 생성을 안하는 경우에는 좌표를 서버랑 동기화 시켜줍니다.
                AccountHero acc = HeroDataManager[body.members[i].accountHeroId];
                acc.Position = new Vector3(body.members[i].position.x, body.members[i].position.y, body.members[i].position.z);
            }

            CreateUserObject(body.members[i]);
        }

        _view.gameUI.SetLoadingProgressValue(0.6f);

        //포탈 포지션 
        for (int i = 0; i < Config.instance.SecretChamber.SecretChamberFloorList[m_nFloor].SecretChamberFloorPortalList.Count; i++)
        {
            float x = Config.instance.SecretChamber.SecretChamberFloorList[m_nFloor].SecretChamberFloorPortalList[i].XPosition;
            float y = Config.instance.SecretChamber.SecretChamberFloorList[m_nFloor].SecretChamberFloorPortalList[i].YPosition;
            float z = Config.instance.SecretChamber.SecretChamberFloorList[m_nFloor].SecretChamberFloorPortalList[i].ZPosition;

            // 포탈 움직이기
            string buf_name = "tr_portal_01" + ":0" + i;
            GameObject buf_portal_transform = GameObject.Find(buf_name);
            buf_portal_transform.transform.position = new Vector3(x, y, z);

            // Applies to the index 0 to 4 floors; fTheta has 5 entries, so a floor with more than
            // five portals would index past the array.
            if (m_nFloor < 4)
            {
                buf_portal_transform.transform.rotation = Quaternion.Euler(new Vector3(0f, fTheta[i], 0f));
            }
            else
            {
                buf_portal_transform.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
            }

            buf_name = "tr_portal_01_Green" + ":0" + i;
            buf_portal_transform = GameObject.Find(buf_name);
            buf_portal_transform.transform.position = new Vector3(100f, y, z);

            buf_name = "tr_portal_01_Red" + ":0" + i;
            buf_portal_transform = GameObject.Find(buf_name);
            buf_portal_transform.transform.position = new Vector3(100f, y, z);
        }

        _view.gameUI.SetLoadingProgressValue(0.7f);
        //비밀방 포탈 포지션        
        int secretPortal = -1;

        // 해금된 포탈인지 체크하는 로직
        for (int i = 0; i < body.portals.Length; i++)
        {
            // Portals linking to floor 0, and every portal on the bonus or secret floors, keep the
            // default layout.
            if (body.portals[i].linkedFloor == 0 || m_nFloor + 1 == (int)Main.portalId.Bonus || m_nFloor + 1 == (int)Main.portalId.Secret)
            { // 0층인 경우 또는, 보너스 챔버(5층)인 경우,

            }
            else if (body.portals[i].linkedFloor > m_nFloor + 1 && body.portals[i].linkedFloor != (int)Main.portalId.Secret)
            {   // 해당 시점의 층보다 높은 층이 연결된 경우.
                // Server portal ids are one-based; subtracting 1 gives the slot used in the config
                // list and object names.
                secretPortal = body.portals[i].portalId - 1;


                // 포탈 정보를 활용하여 해당 포탈이 배치될 위치
                float x = Config.instance.SecretChamber.SecretChamberFloorList[m_nFloor].SecretChamberFloorPortalList[secretPortal].XPosition;
                float y = Config.instance.SecretChamber.SecretChamberFloorList[m_nFloor].SecretChamberFloorPortalList[secretPortal].YPosition;
                float z = Config.instance.SecretChamber.SecretChamberFloorList[m_nFloor].SecretChamberFloorPortalList[secretPortal].ZPosition;

                // 포탈 배치
                string buf_name = "tr_portal_01" + ":0" + secretPortal;
                GameObject buf_portal_transform = GameObject.Find(buf_name);
                buf_portal_transform.transform.position = new Vector3(100f, y, z);

                buf_name = "tr_portal_01_Red" + ":0" + secretPortal;
                buf_portal_transform = GameObject.Find(buf_name);
                buf_portal_transform.transform.position = new Vector3(100f, y, z);

                buf_name = "tr_portal_01_Green" + ":0" + secretPortal;
                buf_portal_transform = GameObject.Find(buf_name);
                buf_portal_transform.transform.position = new Vector3(x, y, z);

                if (m_nFloor < 4)
                {
                    buf_portal_transform.transform.rotation = Quaternion.Euler(new Vector3(0f, fTheta[secretPortal], 0f));
                }
                else
                {
                    buf_portal_transform.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
                }
            }
            else
            {
                // 원래 연결된 층의 포탈 
                int normalPortal = body.portals[i].portalId - 1;

                // 포탈 정보를 활용하여 해당 포탈이 배치될 위치
                float x = Config.instance.SecretChamber.SecretChamberFloorList[m_nFloor].SecretChamberFloorPortalList[normalPortal].XPosition;
                float y = Config.instance.SecretChamber.SecretChamberFloorList[m_nFloor].SecretChamberFloorPortalList[normalPortal].YPosition;
                float z = Config.instance.SecretChamber.SecretChamberFloorList[m_nFloor].SecretChamberFloorPortalList[normalPortal].ZPosition;

                string buf_name = "tr_portal_01" + ":0" + normalPortal;
                GameObject buf_portal_transform = GameObject.Find(buf_name);
                buf_portal_transform.transform.position = new Vector3(100f, y, z);

                buf_name = "tr_portal_01_Green" + ":0" + normalPortal;
                buf_portal_transform = GameObject.Find(buf_name);
                buf_portal_transform.transform.position = new Vector3(100f, y, z);

                buf_name = "tr_portal_01_Red" + ":0" + normalPortal;
                buf_portal_transform = GameObject.Find(buf_name);
                buf_portal_transform.transform.position = new Vector3(x, y, z);

                if (m_nFloor < 4)
                {
                    buf_portal_transform.transform.rotation = Quaternion.Euler(new Vector3(0f, fTheta[normalPortal], 0f));
                }
                else
                {
                    buf_portal_transform.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
                }
            }
        }

        _view.gameUI.SetLoadingProgressValue(0.8f);

        // A floor may have no monster; when present it is registered before its object is spawned.
        if (body.monster != null)
        {
            MonsterDataManager.Add(body.monster.instanceId, new Mob(body.monster));

            CreateMonster(body.monster);
        }

        _view.gameUI.SetLoadingProgressValue(0.9f);
    }

    /// <summary>
    /// Play start resets all five portal slots to the plain version, assuming every floor config
    /// lists at least five portals.
    /// </summary>
    public void ReceiveSecretChamberPlayStart()
    {
        float[] fTheta = new float[5];
        fTheta[0] = 260;
        fTheta[1] = 315;
        fTheta[2] = 45;
        fTheta[3] = 90;
        fTheta[4] = 180;

        //비밀방 포탈의 위치 초기화
        for (int i = 0; i < 5; i++)
        {
            float x = Config.instance.SecretChamber.SecretChamberFloorList[m_nFloor].SecretChamberFloorPortalList[i].XPosition;
            float y = Config.instance.SecretChamber.SecretChamberFloorList[m_nFloor].SecretChamberFloorPortalList[i].YPosition;
            float z = Config.instance.SecretChamber.SecretChamberFloorList[m_nFloor].SecretChamberFloorPortalList[i].ZPosition;

            // 포탈 위치(파란색)
            string buf_name = "tr_portal_01" + ":0" + i;
            GameObject buf_portal_transform = GameObject.Find(buf_name);
            buf_portal_transform.transform.position = new Vector3(x, y, z);

            if (m_nFloor < 4)
            {
                buf_portal_transform.transform.rotation = Quaternion.Euler(new Vector3(0f, fTheta[i], 0f));
            }
            else
            {
                buf_portal_transform.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
            }

            // 비밀방 포탈 치우기(녹색)
            buf_name = "tr_portal_01_Green" + ":0" + i;
            buf_portal_transform = GameObject.Find(buf_name);
            buf_portal_transform.transform.position = new Vector3(100f, y, z);
            // 비밀방 포탈 치우기(붉은색)
            buf_name = "tr_portal_01_Red" + ":0" + i;
            buf_portal_transform = GameObject.Find(buf_name);
            buf_portal_transform.transform.position = new Vector3(100f, y, z);
        }

        _view.gameUI.DungeonStart();
    }

    public void ReceiveSecretChamberClearEvent(SEBSecretChamberClearEventBody body)
    {
        // Dead heroes are revived at full HP before the clear result is shown.
        foreach (var heroDic in HeroManager)
        {
            CPlayerObject hero = heroDic.Value;

            if (hero.Dead)
                hero.ReviveHero(hero.AccountHeroData.MaxHp);
        }
        // Assumes the local player is in HeroManager; a missing entry throws KeyNotFoundException.
        _view.cameraControl.FocusAction(HeroManager[PlayerId].transform, 3.0f);

        UpdateCharacter(body.accountHero);
        _view.gameUI.DisplayDungeonClear(body);
        _view.gameUI.CloseDeadPopup();
        HeroManager[PlayerId].playerControl.StopAuto();   
    }

    public void ReceiveSecretChamberFailEvent(SEBSecretChamberFailEventBody body)
    {
        foreach (var heroDic in HeroManager)
        {
            CPlayerObject hero = heroDic.Value;

            if (hero.Dead)
                hero.ReviveHero(hero.AccountHeroData.MaxHp);
        }

        UpdateCharacter(body.accountHero);
        _view.gameUI.DisplayDungeonFail(body);
        HeroManager[PlayerId].playerControl.StopAuto();
    }

    public void ReceiveSecretChamberExitEvent(SEBSecretChamberExitEventBody body)
    {
    }

    public void ReceiveSecretChamberPortalExploredEvent(SEBSecretChamberPortalExploredEventBody body)
    {
        // Events for other floors are dropped unless they report the secret floor link.
        if (body.floor != m_nFloor + 1 && body.linkedFloor != (int)Main.portalId.Secret)
        {   // 현재 층의 정상 포탈을 밟은것이 아니면, 아래 로직은 무시.

            return;
        }

        // The secret room notice is shown once per controller; m_bSecretRoom blocks repeats.
        if (!m_bSecretRoom && body.linkedFloor == (int)Main.portalId.Secret)
        {   
            _view.gameUI.DisplayToastMessage(Config.instance.Dic["A28_TXT_134"], MessageType.SecretRoom, ToastPosition.Center);
            _view.gameUI.UpdateDungeonState((int)DungeonState.SearchingSecretChamber);

            m_bSecretRoom = true;
        }

        // Bonus and secret floors keep their portal layout, so only the notice above applies
        // there.
        if (m_nFloor + 1 == (int)Main.portalId.Bonus || m_nFloor + 1 == (int)Main.portalId.Secret)
        {
            return;
        }


        int _nPortalNumber = body.portalId -1;

        float[] fTheta = new float[5];
        fTheta[0] = 260;
        fTheta[1] = 315;
        fTheta[2] = 45;
        fTheta[3] = 90;
        fTheta[4] = 180;

        int secretPortal = -1;

        // Mirrors PortalSet: a link past the next floor turns green, anything else turns red.
        if (body.linkedFloor > m_nFloor + 1 && body.linkedFloor != (int)Main.portalId.Secret)
        {   // 더 높은 층이 연결된 포탈을 밟은 경우,
            secretPortal = body.portalId - 1;

            float x = Config.instance.SecretChamber.SecretChamberFloorList[m_nFloor].SecretChamberFloorPortalList[secretPortal].XPosition;
            float y = Config.instance.SecretChamber.SecretChamberFloorList[m_nFloor].SecretChamberFloorPortalList[secretPortal].YPosition;
            float z = Config.instance.SecretChamber.SecretChamberFloorList[m_nFloor].SecretChamberFloorPortalList[secretPortal].ZPosition;

            // 포탈 치우기
            string buf_name = "tr_portal_01" + ":0" + secretPortal;
            GameObject buf_portal_transform = GameObject.Find(buf_name);
            buf_portal_transform.transform.position = new Vector3(100f, y, z);

            buf_name = "tr_portal_01_Red" + ":0" + secretPortal;
            buf_portal_transform = GameObject.Find(buf_name);
            buf_portal_transform.transform.position = new Vector3(100f, y, z);

            // 포탈 움직이기
            buf_name = "tr_portal_01_Green" + ":0" + secretPortal;
            buf_portal_transform = GameObject.Find(buf_name);
            buf_portal_transform.transform.position = new Vector3(x, y, z);

            if (m_nFloor < 4)
            {
                buf_portal_transform.transform.rotation = Quaternion.Euler(new Vector3(0f, fTheta[secretPortal], 0f));
            }
            else
            {
                buf_portal_transform.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
            }
        }
        else
        {   // 일반 층 포탈을 밟은 경우.

            int normalPortal = body.portalId - 1;


            float x = Config.instance.SecretChamber.SecretChamberFloorList[m_nFloor].SecretChamberFloorPortalList[normalPortal].XPosition;
            float y = Config.instance.SecretChamber.SecretChamberFloorList[m_nFloor].SecretChamberFloorPortalList[normalPortal].YPosition;
            float z = Config.instance.SecretChamber.SecretChamberFloorList[m_nFloor].SecretChamberFloorPortalList[normalPortal].ZPosition;

            // 포탈 치우기
            string buf_name = "tr_portal_01" + ":0" + normalPortal;
            GameObject buf_portal_transform = GameObject.Find(buf_name);
            buf_portal_transform.transform.position = new Vector3(100f, y, z);
            buf_name = "tr_portal_01_Green" + ":0" + normalPortal;
            buf_portal_transform = GameObject.Find(buf_name);
            buf_portal_transform.transform.position = new Vector3(100f, y, z);

            // 포탈 움직이기
            buf_name = "tr_portal_01_Red" + ":0" + normalPortal;
            buf_portal_transform = GameObject.Find(buf_name);
            buf_portal_transform.transform.position = new Vector3(x, y, z);

            if (m_nFloor < 4)
            {
                buf_portal_transform.transform.rotation = Quaternion.Euler(new Vector3(0f, fTheta[normalPortal], 0f));
            }
            else
            {
                buf_portal_transform.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
            }
        }
    }

    public void ReceiveSecretChamberMonsterDeadEvent(SEBSecretChamberMonsterDeadEventBody body)
    {
        if (body.isBoss)
        {
            DungeonParty party = Config.instance.SecretChamber.DungeonPartyList.Find(match => match.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId);
            // Floor index 4 holds the boss monster id used in the kill notice.
            int nMonsterId = Config.instance.SecretChamber.SecretChamberFloorList[4].MonsterId;
            Monster monster = Config.instance.MonsterList.Find(a => a.MonsterId == nMonsterId);

            // The killer must be in the local party; otherwise Find returns null and reading name
            // throws.
            string name = party.MemberList.Find(match => match.accountHeroId == body.killerId).name;
            string monstername = monster.Name;

            string Message = string.Format(Config.instance.Dic["A28_TXT_135"], name, monstername);
            _view.gameUI.DisplayToastMessage(Message, MessageType.SecretRoom, ToastPosition.Center);
            _view.gameUI.UpdateDungeonState((int)DungeonState.SecretChamberDefeatBoss);

        }
        else // 히든 존인 경우 전용으로 처리합니다.
        {
            DungeonParty party = Config.instance.SecretChamber.DungeonPartyList.Find(match => match.InstanceId == Config.instance.SelectedPlayCharacter.InDungeonInfo.PartyInstanceId);
            // The non-boss branch uses floor index 5's monster, the hidden zone boss.
            int SecretMonsterID = Config.instance.SecretChamber.SecretChamberFloorList[5].MonsterId;
            Monster monster = Config.instance.MonsterList.Find(a => a.MonsterId == SecretMonsterID);

            string name = party.MemberList.Find(match => match.accountHeroId == body.killerId).name;
            string monstername = monster.Name;

            string Message = string.Format(Config.instance.Dic["A28_TXT_129"], name, monstername);
            _view.gameUI.DisplayToastMessage(Message, MessageType.SecretRoom, ToastPosition.Center);

            _view.gameUI.UpdateDungeonState((int)DungeonState.SecretChamberDefeatSecretBoss);


        }
    }

    public void ReceiveSecretChamberAllPortalExploredEvent()
    {


        _view.gameUI.UpdateDungeonState((int)DungeonState.SecretChamberDefeatBig);

    }

    /// <summary>
    /// Waits a second after the exit so the floor name shows after the scene change, e.g. index 2
    /// reads key "SECRETROOM_NAME_003".
    /// </summary>
    IEnumerator DisplayFloorName()
    {
        yield return new WaitForSeconds(1f);
        _view.gameUI.DisplayToastMessage(Config.instance.Dic["SECRETROOM_NAME_" + (m_nFloor + 1).ToString("000")], MessageType.SecretRoom, ToastPosition.Bottom);
    }
}
