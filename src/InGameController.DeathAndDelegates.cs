/*
 * Handles a server death event for any hero in the current map: it marks the hero dead, stops
 * riding, plays death effects and tags the object "Dead". The local player also has its HP zeroed,
 * its HP bar refreshed and a death popup opened with the killer's name. In the arena and the team
 * and guild battlefields, the killer's kill streak goes up and the victim's is reset. When the
 * local player kills another hero, OnPlayerKillUser is raised. IsExistDropItem reports whether
 * ItemManager holds any dropped items.
 */
using System.Collections;
using System.Linq;
using ClientCommon;
using ClientCommon.PacketData;
using ClientCommon.ServerEventBody;
using DG.Tweening;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// 게임 내 컨트롤러
/// </summary>
public partial class InGameController : ViewController
{
    #region delegate
    /// <summary>
    /// 몬스터 숫자 업데이트 이벤트
    /// </summary>
    /// <param name="nMonsterCount"></param>
    public delegate void UpdateMonsterCountEvent(int nMonsterCount);

    /// <summary>
    /// 플레이어가 유저를 죽였을때
    /// </summary>
    public delegate void PlayerKillUser();
    #endregion

    #region Map관련 메소드
    /// <summary>
    /// 플레이어가 죽었을때
    /// </summary>
    /// <param name="body"></param>
    public void PlayerDeadProcess(SEBHeroHitEventBody body)
    {
        //이미 사망한 영웅이면..
        if (!HeroManager.ContainsKey(body.accountHeroId))
        {
            // A hero missing from HeroManager is skipped, so a repeated or late death event for a
            // hero that was already removed does nothing.
            return;
        }

        //주인공인지 체크 하고 HP바를 갱신해준다.
        if (body.accountHeroId == PlayerId)
        {
            CPlayerObject player = HeroManager[body.accountHeroId];

            // Both Hp and HpBar are zeroed before SetHP below, so the refreshed HP bar shows
            // empty.
            Config.instance.SelectedPlayCharacter.Hp = 0;
            Config.instance.SelectedPlayCharacter.HpBar = 0;

            // 죽었으니 라이딩 중지
            Config.instance.SelectedPlayCharacter.IsRiding = false;
            // Riding is cleared in the config flag, the account hero data, the live player object
            // and its pet, and the ride button, so none of them still shows the hero as riding.
            Config.instance.SelectedPlayCharacter.MyAccountHero.UpdateRiding(false);

            FindPlayer().AccountHeroData.UpdateRiding(false);
            FindPlayer().EndRidePet();
            //라이딩 버튼 끄기
            _view.gameUI.UpdateRidePetButton(false);

            _view.gameUI.SetHP();
                

            player.GetComponent<PlayerControl>().Dead = true;
            player.PlayDeadSound();
            player.Dead = true;
            player.RemoveEffect();

            string killerName = string.Empty;

            // A killer of type 1 is read as a PDHeroKiller; any other type is handled as a monster
            // killer.
            if (body.killer.type == 1)
            {
                PDHeroKiller heroObject = body.killer as PDHeroKiller;
                killerName = heroObject.name;

                // Kill streaks count only in these three locations, and the killer is looked up in
                // HeroManager, so the killer must still be registered there.
                if (Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.Arena ||
                    Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.TeamBattleField ||
                    Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.GuildBattleField)
                {
                    CPlayerObject killPlayer = HeroManager[heroObject.accountHeroId];

                    killPlayer.ContinuousKillCount++;

                    Debug.Log(string.Concat("DeadProcess 1 " , heroObject.accountHeroId , " " , killPlayer.ContinuousKillCount ,
                                            " ",  body.accountHeroId  , " " , player.ContinuousKillCount));
                    
                    // This is integer division, so streak counts 1 to 9 give 0 and the message
                    // shows; from 10 on, for example 10 / 10 = 1, it does not.
                    if (killPlayer.ContinuousKillCount / 10 == 0)
                    {
                        _view.gameUI.EventSystemMessage(string.Format(Config.instance.Dic["SYSTEM_NAME_0039"],
                                                                      heroObject.name,
                                                                      killPlayer.ContinuousKillCount));
                    }

                    // The dead hero's own streak goes back to zero.
                    player.ContinuousKillCount = 0;
                }
            }
            else
            {
                // The killer's name is filled in only if the monster instance is still in
                // MonsterManager; otherwise killerName stays empty for the popup.
                PDMonsterKiller monsterObject = body.killer as PDMonsterKiller;
                if (monsterObject != null && MonsterManager.ContainsKey(monsterObject.instanceId))
                {
                    killerName = MonsterManager[monsterObject.instanceId].MobData.Name;
                }
            }

            player.tag = "Dead";

            _view.gameUI.OpenDeadPopup(killerName);
        }
        else
        {
           
            // For another player's hero there is no HP or popup update; the dead animation flag is
            // set directly on its Animator instead.
            CPlayerObject player = HeroManager[body.accountHeroId];

            // 라이딩 종료
            player.EndRidePet();

            player.PlayDeadSound();
            player.Dead = true;
            player.RemoveEffect();
            player.GetComponent<Animator>().SetBool("dead", true );
            player.tag = "Dead";
            player.SleepCollect();

            if (body.killer.type == 1)
            {
                PDHeroKiller killPlayer = body.killer as PDHeroKiller;

                if (Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.Arena ||
                    Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.TeamBattleField ||
                    Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.GuildBattleField)
                {
                    CPlayerObject killerPlayer = HeroManager[killPlayer.accountHeroId];
                    
                    killerPlayer.ContinuousKillCount++;

                    Debug.Log(string.Concat("DeadProcess 2 ", killPlayer.accountHeroId, " ", killerPlayer.ContinuousKillCount,
                     " ", body.accountHeroId, " ", player.ContinuousKillCount));

                    if (killerPlayer.ContinuousKillCount / 10 == 0)
                    {
                        _view.gameUI.EventSystemMessage(string.Format(Config.instance.Dic["SYSTEM_NAME_0039"],
                                                                       killPlayer.name,
                                                                       killerPlayer.ContinuousKillCount));
                    }

                    player.ContinuousKillCount = 0;
                }

                // This check sits outside the location block, so the local player's kill is
                // reported in any location, and only if a handler is subscribed.
                if (((PDHeroKiller)body.killer).accountHeroId == PlayerId && OnPlayerKillUser != null)
                {
                    Debug.Log("플레이어 킬");
                    OnPlayerKillUser(); 
                }
            }
        }
    }
    #endregion

    #region Item 
    /// <summary>
    /// 오브젝트에 떨어진 아이템이 존재하는지 체크
    /// </summary>
    public bool IsExistDropItem()
    {
        // Returns true as soon as ItemManager holds at least one entry.
        return ItemManager.Count > 0;
    }
    #endregion
}
