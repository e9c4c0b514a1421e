/*
 * Plays the animation-event effects and sounds of a hero shown in the character monitor. Each
 * event first checks a CharacterMonitorSettings switch. It then builds an asset name from
 * characterId, weaponId and the event's index or "skillId_level" string, and spawns the asset from
 * bundles through Config.instance and CharacterMonitorUtils. Hit events that find no hero-specific
 * effect fall back to a common default hit effect with its own sound. Projectile events spawn a
 * bullet, aim it along the facing direction and, after a short delay, spawn its hit effect at the
 * target point. Initialize must run before ChangeEquipment, since it fetches the SwitchEquipment
 * component that ChangeEquipment calls.
 */
using UnityEngine;

namespace RalsaRen.CharacterMonitor
{
    public class CharacterMonitorHeroObject : MonoBehaviour, IAnimationEffectEventControl, IAnimationEventControl
    {
        /// <summary>
        /// Taken in Awake; the one-shot sounds check it for null, so without an AudioSource on this
        /// object they are silently skipped.
        /// </summary>
        private AudioSource          m_audio;
        private SwitchEquipment      m_switchEquipment;

        public EquippedHeroGear[]    equippedHeroGears;
        /// <summary>
        /// Set by Initialize; part of every hero effect bundle name ("effect_" + characterId) and
        /// of most hero sound names.
        /// </summary>
        public int                   characterId;
        /// <summary>
        /// Selects weapon-specific effects and sounds, e.g. weaponId 5 gives the hit effect name
        /// "effect_5_attackHit".
        /// </summary>
        public int                   weaponId;

        /// <summary>
        /// Scale applied to transform.forward for projectile targets, bullet hits and area effects;
        /// with 4, they land at transform.forward * 4.
        /// </summary>
        private float                m_fTargetDistance = 4f;

        private void Awake()
        {
            m_audio = GetComponent<AudioSource>();
        }

        /// <summary>
        /// Requires a SwitchEquipment component on this object; GetComponent returns null without
        /// it and the Init call then throws.
        /// </summary>
        public void Initialize(int nCharacterId)
        {
            characterId = nCharacterId;

            m_switchEquipment = GetComponent<SwitchEquipment>();
            m_switchEquipment.Init(characterId);
        }

        public void ChangeEquipment(int slotId, int gearId)
        {
            // Only gears listed under the character's "equip_" key are applied, matched as four
            // digits, so gearId 12 is looked up as "0012" and an unlisted gear is ignored. The
            // dictionary indexer throws if the character has no such key.
            if(!Config.instance.AssetBundlesDic["equip_"+characterId].Contains(gearId.ToString("0000")))
            {
                return;
            }
            m_switchEquipment.ChangeEquipment(slotId, gearId, 0);
        }

        #region IAnimationEventControl

        /// <summary>
        /// The motion index is not used; every plain attack hit is placed at transform.forward * 2.
        /// </summary>
        public void AttackEvent(int nIdx)
        {
            if(!CharacterMonitorSettings.IsPlayHitEvent)
            {
                return;
            }

            CreateAttackHitEffect(transform.forward * 2f);
        }

        public void SkillEvent(int nSkillId)
        {
            if (!CharacterMonitorSettings.IsPlayHitEvent)
            {
                return;
            }

            // Find returns null for an unknown skill id, and then nothing is spawned.
            HeroSkill heroSkill = Config.instance.HeroSkillList.Find(a => a.HeroSkillId == nSkillId);
            if(heroSkill != null)
            {
                if(heroSkill.AbnormalState != null)
                {
                    // BuffType 1 ends the event before any hit effect. With BuffType 2 the debuff
                    // effect plays first. Any other type, or no AbnormalState, goes straight to
                    // the skill hit effect.
                    if(heroSkill.AbnormalState.BuffType == 1)
                    {
                        return;
                    }
                    else if (heroSkill.AbnormalState.BuffType == 2)
                    {
                        // Tries a skill-specific debuff effect from the common bundle first, e.g.
                        // skill 7 gives "mflyff_debuff_" + Type + "_Skill07". If that asset is
                        // missing, it tries the name without the skill suffix. Whichever one plays
                        // is destroyed after 3 seconds.
                        Transform effectTransform = PlayHeroEffect("mflyff_debuff_"
                            + heroSkill.AbnormalState.Type + "_Skill" + nSkillId.ToString("00"), transform.forward * 2f, true);

                        if (effectTransform == null)
                        {
                            effectTransform = PlayHeroEffect("mflyff_debuff_"
                                + heroSkill.AbnormalState.Type, transform.forward * 2f, true);
                        }

                        if (effectTransform != null)
                        {
                            Destroy(effectTransform.gameObject, 3f);
                        }                        
                    }
                }

                CreateSkillHitEffect(nSkillId, transform.forward * 2f);
            }
        }
        #endregion

        #region IAnimationEffectEventControl

        /// <summary>
        /// CreateAttackCastingEffect repeats this check, so the early return only saves the call.
        /// </summary>
        public void AttackEffectEvent(int nIdx)
        {
            if (!CharacterMonitorSettings.IsPlayCastingEvent)
            {
                return;
            }
            CreateAttackCastingEffect(nIdx);
        }

        public void AttackSoundEvent(int nIdx)
        {
            // The "SfxSoundId" preference works as a mute switch: 0 skips the sound and a missing
            // key counts as 1. Motion indices are zero-based but clip names are one-based and
            // two-digit, so characterId 3, weaponId 5 and nIdx 0 load "sound_p_3_5_attack01_cast".
            if(PlayerPrefs.GetInt("SfxSoundId", 1) == 0)
            {
                return;
            }
            // 캐스팅
            AudioClip attackCast = Config.instance.LoadBundleAsset<AudioClip>("sound_sfx", string.Format("sound_p_{0}_{1}_attack{2:D2}_cast", characterId, weaponId, nIdx + 1));
            if(attackCast != null && m_audio != null)
            {
                m_audio.PlayOneShot(attackCast);
            }
        }

        public void AttackProjectileEvent(int nIdx)
        {
            if(!CharacterMonitorSettings.IsPlayProjectileEvent)
            {
                return;
            }

            // The bullet needs a CProjectileEffect component; otherwise GetComponent returns null
            // and Init throws.
            Transform bulletTransform = CreateAttackBulletEffect(nIdx);

            CProjectileEffect prjectileEffect = bulletTransform.GetComponent<CProjectileEffect>();
            prjectileEffect.Init(transform.forward * m_fTargetDistance, 0.2f);

            // The hit coroutine waits the same 0.2 seconds that is passed to Init, so the two
            // values should be changed together.
            StartCoroutine(AttackBulletHitCoroutine(nIdx, 0.2f));
        }

        private System.Collections.IEnumerator AttackBulletHitCoroutine(int motionId, float delay)
        {
            yield return new WaitForSeconds(delay);
            // The target is computed after the delay, so turning the hero during the wait moves
            // where the hit appears.
            CreateAttackBulletHitEffect(motionId, transform.forward * m_fTargetDistance);
        }

        public void SkillProjectileEvent(string sIdx)
        {
            if (!CharacterMonitorSettings.IsPlayProjectileEvent)
            {
                return;
            }

            // sIdx is a "skillId_level" string such as "3_1", passed unchanged into the bullet and
            // bullet-hit asset names.
            Transform bulletTransform = CreateSkillBulletEffect(sIdx);

            CProjectileEffect prjectileEffect = bulletTransform.GetComponent<CProjectileEffect>();
            prjectileEffect.Init(transform.forward * m_fTargetDistance, 0.2f);

            StartCoroutine(SkillBulletHitCoroutine(sIdx, 0.2f));
        }

        private System.Collections.IEnumerator SkillBulletHitCoroutine(string skillParameter, float delay)
        {
            yield return new WaitForSeconds(delay);
            CreateSkillBulletHitEffect(skillParameter, transform.forward * m_fTargetDistance);
        }

        public void SkillCastingEffectEvent(string sIdx)
        {
            // Parsing runs before the switch check, so a string without two underscore-separated
            // integers throws even when casting effects are off.
            int nSkillId     = int.Parse(sIdx.Split('_')[0]);
            int nSkillLevel  = int.Parse(sIdx.Split('_')[1]);

            if(!CharacterMonitorSettings.IsPlayCastingEvent)
            {
                return;
            }

            CreateSkillCastingEffect(sIdx);
        }

        public void SkillEffectEvent(string sIdx)
        {
            if(!CharacterMonitorSettings.IsPlaySummonEvent)
            {
                return;
            }

            // Area effects spawn at the same point that projectiles aim at.
            CreateSkillAreaEffect(sIdx, transform.forward * m_fTargetDistance);
        }

        public void SkillSoundEvent(int nSkillId)
        {
            // Same mute check as the attack sound. The skill id is padded and no weapon part is
            // used, so skill 7 of character 3 loads "sound_p_3_skill07_cast".
            if(PlayerPrefs.GetInt("SfxSoundId", 1) == 0)
            {
                return;
            }
            // 캐스팅
            AudioClip attackCast = Config.instance.LoadBundleAsset<AudioClip>("sound_sfx", string.Format("sound_p_{0}_skill{1:D2}_cast", characterId, nSkillId));
            if (attackCast != null && m_audio != null)
            {
                m_audio.PlayOneShot(attackCast);
            }
        }


        #endregion

        #region IAnimationAssetControl

        public void RunSoundEvent()
        {
            AudioClip runSFX = null;
            // One shared run clip for every character, played without the "SfxSoundId" check or
            // any settings switch.
            runSFX = Config.instance.LoadBundleAsset<AudioClip>("sound_sfx", "sound_p_run001");

            if(runSFX != null && m_audio != null)
            {
                m_audio.PlayOneShot(runSFX);
            }
        }


        #endregion

        #region HeroEffectMethod

        /// <summary>
        /// Returns null instead of spawning when the bundle lacks the asset, which lets SkillEvent
        /// try a second name.
        /// </summary>
        Transform PlayHeroEffect(string assetName, Vector3 position, bool isCommonEffect = false)
        {
            string assetsPath = isCommonEffect ? "effect_common" : "effect_" + characterId;
            if (Config.instance.ContainsBundleAsset(assetsPath, assetName))
            {
                return CharacterMonitorUtils.PlayEffect(assetsPath, assetName, position, transform.rotation);
            }
            return null;
        }

        /// <summary>
        /// Checks the hit switch before waiting, then loads a weapon-specific skill hit clip;
        /// nMotionIdx 0 gives a name ending in "_SkillHit01".
        /// </summary>
        System.Collections.IEnumerator PlayHeroSkillHitSound(int nMotionIdx, float delay = 0)
        {
            if(!CharacterMonitorSettings.IsPlayHitEvent)
            {
                yield break;
            }

            yield return new WaitForSeconds(delay);

            AudioClip skillHitSFX = null;
            // 스킬 타격음
            skillHitSFX = Config.instance.LoadBundleAsset<AudioClip>("sound_sfx", string.Format("sound_p_{0}_{1}_SkillHit{2}", characterId, weaponId, (nMotionIdx + 1).ToString("00")));
            if (skillHitSFX != null && m_audio != null)
            {
                m_audio.PlayOneShot(skillHitSFX);
            }

        }

        #endregion

        #region Effect Event

        /// <summary>
        /// Missing effect or sound assets are only logged, and the effect is still requested from
        /// CharacterMonitorUtils.PlayEffect. A null or empty sAttachSoundName attaches no sound.
        /// </summary>
        Transform CreateEffect(string sEffectName, Vector3 position, string sAttachSoundName = "", 
            float lifeTime = 3f, float soundDelay = 0)
        {
            if(!Config.instance.ContainsBundleAsset("effect_" + characterId, sEffectName))
            {
                print("Cannot Found Hero Effect :: effect_" + characterId + " :: " + sEffectName);
            }

            if(!string.IsNullOrEmpty(sAttachSoundName) && !Config.instance.ContainsBundleAsset("sound_sfx", sAttachSoundName))
            {
                print("Cannot Found Hero Sound :: sound_sfx :: " + sAttachSoundName);
            }

            Transform effectTransform = CharacterMonitorUtils.PlayEffect("effect_" + characterId, sEffectName, 
                position, transform.rotation);

            if(!string.IsNullOrEmpty(sAttachSoundName))
            {
                AttachSoundToEffect(effectTransform, sAttachSoundName, soundDelay);
            }

            return effectTransform;
        }

        public Transform CreateDefaultHitEffect(Vector3 position)
        {
            if(!CharacterMonitorSettings.IsPlayHitEvent)
            {
                return null;
            }

            Transform effectTransform = CharacterMonitorUtils.PlayEffect("effect_common", "mflyff_SkillHitDefault", position, transform.rotation);
            // The default hit always uses the common "sound_defaultHit" clip, whatever weapon or
            // skill triggered it.
            AttachSoundToEffect(effectTransform, "sound_defaultHit", 1f);

            return effectTransform;
        }

        /// <summary>
        /// Does nothing for a null effect or for a clip absent from "sound_sfx". An AudioSource
        /// already on the effect is reused as it is. Otherwise a fully 3D source is added
        /// (spatialBlend 1, minDistance 7, no Doppler). A clip already set on the source takes
        /// precedence over sSoundName.
        /// </summary>
        void AttachSoundToEffect(Transform parent, string sSoundName, float fVolume = 1f)
        {
            if(parent == null)
            {
                return;
            }

            if(!Config.instance.ContainsBundleAsset("sound_sfx", sSoundName))
            {
                return;
            }

            AudioSource audioSource = parent.GetComponent<AudioSource>();
            if(audioSource == null)
            {
                audioSource = parent.gameObject.AddComponent<AudioSource>();
                audioSource.playOnAwake = false;
                audioSource.spatialBlend = 1f;
                audioSource.minDistance = 7f;
                audioSource.dopplerLevel = 0f;
            }

            if (audioSource.clip == null)
            {
                audioSource.clip = Config.instance.LoadBundleAsset<AudioClip>("sound_sfx", sSoundName);
            }
            
            audioSource.Play();
        }

        public Transform CreateAttackCastingEffect(int nMotionIdx)
        {
            if (!CharacterMonitorSettings.IsPlayCastingEvent)
            {
                return null;
            }
            // Casting effects spawn at the hero's own position with no sound; weaponId 5 and
            // nMotionIdx 0 give "effect_5_attack01_cast".
            return CreateEffect(string.Format("effect_{0}_attack{1:D2}_cast",
                weaponId, nMotionIdx + 1),
                transform.position, null);
        }

        public Transform CreateAttackHitEffect(Vector3 position)
        {
            if(!CharacterMonitorSettings.IsPlayHitEvent)
            {
                return null;
            }
            string sEffectName = string.Format("effect_{0}_attackHit", weaponId);
            string sSoundName = string.Format("sound_p_{0}_{1}_hit", characterId, weaponId);

            // When the weapon hit effect is missing, the default hit replaces it, and the weapon
            // hit sound is not played.
            if(!Config.instance.ContainsBundleAsset("effect_" + characterId, sEffectName))
            {
                print("Cannot Found Hero Effect :: effect_" + characterId + " :: " + sEffectName);
                return CreateDefaultHitEffect(position);
            }
            else
            {
                return CreateEffect(sEffectName, position, sSoundName);
            }

        }

        public Transform CreateAttackBulletEffect(int nMotionId)
        {
            if(!CharacterMonitorSettings.IsPlayProjectileEvent)
            {
                return null;
            }
            // Bullets start at the hero's position; weaponId 5 and nMotionId 1 give
            // "effect_5_attack02_bullet".
            return CreateEffect(string.Format("effect_{0}_attack{1:D2}_bullet", weaponId, nMotionId + 1),
                transform.position, null);
        }

        public Transform CreateAttackBulletHitEffect(int nMotionId, Vector3 position)
        {
            if (!CharacterMonitorSettings.IsPlayHitEvent)
            {
                return null;
            }

            string sEffectName = string.Format("effect_{0}_attack{1:D2}_bulletHit", weaponId, nMotionId + 1);

            // Same fallback as the plain attack hit, keyed by motion, e.g.
            // "effect_5_attack01_bulletHit"; no hero sound is attached in either branch.
            if(!Config.instance.ContainsBundleAsset("effect_" + characterId, sEffectName))
            {
                print("Cannot Found Hero Effect :: effect_" + characterId + " :: " + sEffectName);
                return CreateDefaultHitEffect(position);
            }
            else
            {
                return CreateEffect(sEffectName, position, null);
            }
        }

        public Transform CreateSkillCastingEffect(string skillParameter)
        {
            int nSkillId = int.Parse(skillParameter.Split('_')[0]);
            int nSkillLevel = int.Parse(skillParameter.Split('_')[1]);
            // For "3_1" the sound pads both numbers, giving "sound_p_" + characterId +
            // "_skill03_01_cast". The effect keeps the raw text: "effect_skill3_1_cast".
            string sSkillCastingSoundName = string.Format("sound_p_{0}_skill{1}_{2}_cast", 
                characterId, nSkillId.ToString("D2"), nSkillLevel.ToString("D2"));

            if(!CharacterMonitorSettings.IsPlayCastingEvent)
            {
                return null;
            }
            return CreateEffect("effect_skill" + skillParameter + "_cast", transform.position, sSkillCastingSoundName);
        }

        public Transform CreateSkillHitEffect(int nSkillId, Vector3 position)
        {
            if(!CharacterMonitorSettings.IsPlayHitEvent)
            {
                return null;
            }

            // Skill 7 gives "effect_skill07_hit" and "sound_p_" + characterId + "_skill07_hit". If
            // that skill sound is missing, the weapon hit sound is used instead.
            string sEffectName = string.Format("effect_skill{0:D2}_hit", nSkillId);
            string sSoundName = string.Format("sound_p_{0}_skill{1:D2}_hit", characterId, nSkillId);

            if(!Config.instance.ContainsBundleAsset("effect_" + characterId, sEffectName))
            {
                print("Cannot Found Hero Effect :: effect_" + characterId + " :: " + sEffectName);
                return CreateDefaultHitEffect(position);
            }
            else
            {

                if(!Config.instance.ContainsBundleAsset("sound_sfx", sSoundName))
                {
                    sSoundName = string.Format("sound_p_{0}_{1}_hit", characterId, weaponId);
                }

                return CreateEffect(sEffectName, position, sSoundName);
            }

        }

        public Transform CreateSkillBulletEffect(string skillParameter)
        {
            if(!CharacterMonitorSettings.IsPlayProjectileEvent)
            {
                return null;
            }
            // Skill bullets get no attached sound.
            return CreateEffect("effect_skill" + skillParameter + "_bullet", transform.position);
        }

        public Transform CreateSkillBulletHitEffect(string skillParameter, Vector3 position)
        {
            if (!CharacterMonitorSettings.IsPlayHitEvent)
            {
                return null;
            }

            int nSkillId = int.Parse(skillParameter.Split('_')[0]);
            int nSkillLevel = int.Parse(skillParameter.Split('_')[1]);

            // Unlike the casting and area names, this sound name is not padded: "3_1" gives
            // "_skill3_1_hit". A missing sound falls back to the weapon hit sound, and a missing
            // effect falls back to the default hit.
            string sEffectName = "effect_skill" + skillParameter + "_bulletHit";
            string sSoundName = string.Format("sound_p_{0}_skill{1}_{2}_hit", characterId, nSkillId, nSkillLevel);

            if(!Config.instance.ContainsBundleAsset("effect_" + characterId, sEffectName))
            {
                print("Cannot Found Hero Effect :: effect_" + characterId + " :: " + sEffectName);
                return CreateDefaultHitEffect(position);
            }
            else
            {
                if (!Config.instance.ContainsBundleAsset("sound_sfx", sSoundName))
                {
                    sSoundName = string.Format("sound_p_{0}_{1}_hit", characterId, weaponId);
                }

                return CreateEffect(sEffectName, position, sSoundName);
            }
        }

        public Transform CreateSkillAreaEffect(string skillParameter, Vector3 position)
        {
            if(!CharacterMonitorSettings.IsPlaySummonEvent)
            {
                return null;
            }
            int nSkillId = int.Parse(skillParameter.Split('_')[0]);
            int nSkillLevel = int.Parse(skillParameter.Split('_')[1]);
            // The area sound pads like the casting sound, so "3_1" gives "_skill03_01_area". The
            // effect "effect_skill3_1_area" spawns at the given position.
            string sSoundName = string.Format("sound_p_{0}_skill{1}_{2}_area", characterId, nSkillId.ToString("D2"), nSkillLevel.ToString("D2"));

            return CreateEffect("effect_skill" + skillParameter + "_area", position, sSoundName);
        }
        #endregion
    }
}
