/*
 * Plays sounds and effects for a monster shown in the monitor as its animation events fire. Asset
 * names use monsterData.MonsterCharacterId padded to four digits, so id 12 becomes "0012". Sounds
 * load from "sound_sfx_mon"; effects come from "effect_mon", or from "effect_common" for the plain
 * attack hit. Projectiles are handed to CharacterMonitorUtils.ProjectileSequence as a coroutine
 * aimed four units ahead of the monster. monsterData must be assigned before any event that reads
 * it fires.
 */
using UnityEngine;

namespace RalsaRen.CharacterMonitor
{
    public class CharacterMonitorMonsterObject : MonoBehaviour, IMonsterAnimationEvent
    {
        #region Definition

        public Monster monsterData;

        #endregion

        AudioSource _audio;
        AudioClip   _eventBeep;

        private void Awake()
        {
            // The sound events call PlayOneShot on this source without a null check, so the object
            // needs an AudioSource.
            _audio = GetComponent<AudioSource>();
            _eventBeep = Resources.Load<AudioClip>("CharacterMonitor/eventBeep");
        }

        #region IAnimationEvent Members

        #region IMonsterEvent

        public void AttackCastingEvent()
        {
            AudioClip attackCasting = Config.instance.LoadBundleAsset<AudioClip>("sound_sfx_mon", "sound_mon_" + monsterData.MonsterCharacterId.ToString("D4") + "_attack_cast");

            _audio.PlayOneShot(attackCasting);
        }

        public void AttackEvent()
        {
            PlayEffect("mflyff_PlayerHitDefault", transform.position + transform.forward * 1.5f, true);
        }

        public void AttackProjectileEvent()
        {
            // With id 12, bullet "mon_0012_Bullet" goes from the monster toward four units ahead,
            // with "mon_0012_BulletHit" as its hit effect.
            StartCoroutine(CharacterMonitorUtils.ProjectileSequence(
                    "effect_mon", "mon_" + monsterData.MonsterCharacterId.ToString("0000") + "_Bullet",
                    "effect_mon", "mon_" + monsterData.MonsterCharacterId.ToString("0000") + "_BulletHit",
                    transform.position, transform.rotation, transform.position + transform.forward * 4f, 0.2f));
        }

        public void AttackEffectEvent(int nIdx)
        {
        }

        void AttackProjectileEvent(int nIdx)
        {
        }

        public void DeadEffectEvent()
        {
        }

        public void SkillCastingEffectEvent(int nIdx)
        {
            // The casting sound is always the skill01 clip, whatever nIdx is. An effect plays only
            // when nIdx is above 0, e.g. nIdx 1 gives the shared "mon_skill_cast02".
            AudioClip skillCasting = Config.instance.LoadBundleAsset<AudioClip>("sound_sfx_mon", "sound_mon_" + monsterData.MonsterCharacterId.ToString("D4") + "_skill01_cast");

            _audio.PlayOneShot(skillCasting, 1f);

            if (nIdx > 0)
            {
                PlayEffect("mon_skill_cast" + (nIdx + 1).ToString("00"), transform.position);
            }
        }

        public void SkillEffectEvent(int nIdx)
        {
            // For id 12 and nIdx 0 this loads "sound_mon_0012_skill01_hit" and plays
            // "mon_0012_skill01" at the monster. SkillHitEvent then adds the shared hit effect
            // four units ahead.
            AudioClip skillHit = Config.instance.LoadBundleAsset<AudioClip>("sound_sfx_mon", 
                "sound_mon_" + monsterData.MonsterCharacterId.ToString("D4") + "_skill" + (nIdx + 1).ToString("00") + "_hit");

            _audio.PlayOneShot(skillHit, 1f);

            PlayEffect("mon_" + monsterData.MonsterCharacterId.ToString("0000") + "_skill" + (nIdx + 1).ToString("00"), transform.position);

            SkillHitEvent(nIdx);
        }

        public void SkillTargetEffectEvent(int nIdx)
        {
            // Same sound as SkillEffectEvent, but the skill effect is placed four units ahead and
            // no separate hit effect follows.
            AudioClip skillHit = Config.instance.LoadBundleAsset<AudioClip>("sound_sfx_mon",
                "sound_mon_" + monsterData.MonsterCharacterId.ToString("D4") + "_skill" + (nIdx + 1).ToString("00") + "_hit");

            _audio.PlayOneShot(skillHit, 1f);


            PlayEffect("mon_" + monsterData.MonsterCharacterId.ToString("0000") + "_skill" + (nIdx + 1).ToString("00"), transform.position + transform.forward * 4f);
        }

        public void SkillHitEvent(int nIdx)
        {
            PlayEffect("mon_skill_hit" + (nIdx + 1).ToString("00"), transform.position + transform.forward * 4f);
        }

        public void SkillProjectileEvent(int nIdx)
        {
            StartCoroutine(CharacterMonitorUtils.ProjectileSequence(
                "effect_mon", "mon_" + monsterData.MonsterCharacterId.ToString("0000") + "_skill" + (nIdx + 1).ToString("00") + "_Bullet",
                "effect_mon", "mon_" + monsterData.MonsterCharacterId.ToString("0000") + "_skill" + (nIdx + 1).ToString("00") + "_BulletHit",
                transform.position, transform.rotation, transform.position + transform.forward * 4f, 0.2f));
        }

        #endregion

        #endregion
        
        Transform PlayEffect(string assetName, Vector3 position, bool isCommonEffect = false)
        {
            string assetsPath = isCommonEffect ? "effect_common" : "effect_mon";
            return CharacterMonitorUtils.PlayEffect(assetsPath, assetName, position, transform.rotation);
        }
    }
}
