/*
 * Plays music and sound effects through two audio sources and a listener that it creates in
 * Initialize; until then most public calls return without effect. Music clips are cached per key
 * from the sound_bgm bundle and can be paused and resumed by key. Music starts and stops with
 * short volume fades, and end-of-track calls are timed through Invoke. Effect clips from sound_sfx
 * are cached under lowercased names, monster sounds are loaded per call, and volume can fall off
 * with distance from a target that the listener follows. Per-effect play counts reset each physics
 * tick to cap repeats.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Random = UnityEngine.Random;

public class SoundController : MonoBehaviour
{
    /// <summary>
    /// Created by Instance on a new GameObject when no object has registered itself in Awake.
    /// </summary>
    private static SoundController _instance;

    private const float m_kBgmVolume = 0.3f;
    private const float m_kBgmFadeDuration = 0.3f;

    /// <summary>
    /// Per-sound cap used by PlayPlayerSound; the counts it limits are cleared in FixedUpdate.
    /// </summary>
    private const int m_kMaxSoundPlayCountPerFrame = 3;
    private const float m_kDefaultSoundVolume = 1.0f;

    private const float m_kSoundMaxDistance = 20f;

    /// <summary>
    /// Maps short GUI keys to effect clip names; the names are lowercased before lookup because the
    /// effect cache keys are lowercased.
    /// </summary>
    private readonly Dictionary<string, string> m_guiSoundNameDic = new Dictionary<string, string>()
    {
        {"BTN", "sound_gui_tab002"},        
        {"CHK", "sound_gui_check"},
        {"RSP", "sound_gui_continue"},
        {"DEAD", "sound_p_fail"},
        {"SUCCESS", "sound_gui_success001"},
        {"FAIL", "sound_gui_fail"},
        {"PORTAL", "sound_p_enterpotal"},
        {"VIP_GRADEUP", "sound_gui_gradeup"},
        {"PUT", "sound_gui_put"},
        {"GET_POST", "sound_gui_getreward"},
        {"GET_REWARD", "sound_gui_getreward"},
        {"GET_EXP", "sound_gui_getexp"},
        {"GET_TITLE", "sound_gui_gettitle"},
        {"POSION", "sound_gui_potion"},
        {"SKILL_UP", "sound_gui_skillup"},
        {"CHEER", "sound_gui_cheer"},
        {"BOX_OPEN", "sound_gui_boxopen"},
        {"SELECT_DU_REWARD", "sound_gui_Duchoice"},
        {"GET_CARD", "sound_gui_getcard"},
        {"SELECT_CARD", "sound_gui_selectcard"},
        {"SHUFFLE_CARD", "sound_gui_shufflecard"},
        {"SHUFFLE_EFFECT", "sound_gui_shuffleeffect"}
    };

    private Dictionary<string, AudioClip> m_bgmContainer = new Dictionary<string, AudioClip>();
    /// <summary>
    /// Playback position and loop flag saved by PauseBgm, keyed by music key and consumed by
    /// ResumeBgm.
    /// </summary>
    private Dictionary<string, PausedBgmInfo> m_bgmPausedInfoDic = new Dictionary<string, PausedBgmInfo>();

    private Dictionary<string, AudioClip> m_sfxContainer = new Dictionary<string, AudioClip>();
    /// <summary>
    /// Number of plays of each effect so far in the current physics tick.
    /// </summary>
    private Dictionary<string, int> m_sfxCountContainer = new Dictionary<string, int>();

    private AudioSource m_bgmAudio;
    private AudioSource m_sfxAudio;

    public AudioListener AudioListener { get; private set; }

    public SoundController()
    {
    }

    #region Properties

    /// <summary>
    /// Creates the controller on first access when none exists, but Initialize must still be called
    /// before it plays anything.
    /// </summary>
    public static SoundController Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject container = new GameObject("SoundController");
                _instance = container.AddComponent(typeof(SoundController)) as SoundController;
            }
            return _instance;
        }
    }

    public string PlayingBGMKey { get; private set; }
    public bool BGMLoop
    {
        get { return m_bgmAudio.loop; }
        set { m_bgmAudio.loop = value; }
    }

    public Transform listenerFollowingTarget;

    public bool Initialized { get; private set; }

    #endregion

    #region Events

    #region Unity
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this);
        }
        else if (_instance != this)
        {
            Destroy(this);
        }
    }

    void Update()
    {
        // Keeps checking each frame until the game controller has a player, then makes that
        // player's transform the follow target.
        if (listenerFollowingTarget == null)
        {
            if (InGameController.Inst != null && InGameController.Inst.FindPlayer() != null)
            {
                listenerFollowingTarget = InGameController.Inst.FindPlayer().transform;
            }
        }
    }

    void FixedUpdate()
    {
        if (listenerFollowingTarget != null)
        {
            AudioListener.transform.position = listenerFollowingTarget.position;
        }

        // Clearing the counts here makes the PlayPlayerSound cap apply per physics tick, not per
        // rendered frame.
        if (m_sfxCountContainer != null && m_sfxCountContainer.Count > 0)
        {
            m_sfxCountContainer.Clear();
        }
    }

    void OnDisable()
    {
        print("Disabled SoundController");
    }
    #endregion

    #endregion

    #region Functions

    public void Initialize()
    {
        if (Initialized)
        {
            return;
        }

        // Create AudioListener
        var listeners = GameObject.FindObjectsOfType<AudioListener>();
        // All other listeners are disabled so the one created below is the only active listener.
        for (int i = 0; i < listeners.Length; ++i)
        {
            listeners[i].enabled = false;
        }

        AudioListener = new GameObject("AudioListener").AddComponent<AudioListener>();
        AudioListener.transform.SetParent(transform);
        AudioListener.transform.position = new Vector3();

        // Create Source : BGM
        m_bgmAudio = new GameObject("BGMAudio").AddComponent<AudioSource>();
        m_bgmAudio.transform.SetParent(transform);
        m_bgmAudio.playOnAwake = false;
        m_bgmAudio.loop = false;
        m_bgmAudio.volume = m_kBgmVolume;

        // Create Source : Sfx
        m_sfxAudio = new GameObject("SfxAudio").AddComponent<AudioSource>();
        m_sfxAudio.transform.SetParent(transform);
        m_sfxAudio.playOnAwake = false;
        m_sfxAudio.loop = false;
                
        var sfxAssetBundle = Config.instance.GetAssetBundle("sound_sfx");        
        AudioClip[] _clipArray = sfxAssetBundle.LoadAllAssets<AudioClip>();
        for (int i = 0; i < _clipArray.Length; i++)
        {
            // Clip names are lowercased before being used as keys, so lookups elsewhere lowercase
            // their names too; two clips whose names differ only in case would make Add throw.
            _clipArray[i].name = _clipArray[i].name.ToLower();
            m_sfxContainer.Add(_clipArray[i].name, Config.instance.LoadBundleAsset<AudioClip>("sound_sfx", _clipArray[i].name));
           
        }

        Initialized = true;
    }

    public void ClearBgmEvents()
    {
        if (!Initialized)
        {
            return;
        }

        // Drops the end-of-track subscriber and cancels the pending timed calls scheduled by
        // PlayBgm and ResumeBgm.
        OnTimeEndPlayingBGM = null;
        CancelInvoke("DispatchBGMTimeEnd");
        CancelInvoke("StopBGM");
    }

    public void PreloadBgm(string key)
    {
        if (!Initialized)
        {
            return;
        }

        // Loads only keys that are present in the bundle and not yet cached; a missing key leaves
        // the cache unchanged.
        if(!m_bgmContainer.ContainsKey(key) && Config.instance.ContainsBundleAsset("sound_bgm", key))
        {
            m_bgmContainer.Add(key, Config.instance.LoadBundleAsset<AudioClip>("sound_bgm", key));
        }
    }

    public void ClearPreloadedBgm()
    {
        if (!Initialized)
        {
            return;
        }

        var enumerator = m_bgmContainer.GetEnumerator();

        // Every cached clip except the one playing is unloaded, then the cache is rebuilt holding
        // only the playing entry.
        AudioClip playingBgmClip = null;
        if (!string.IsNullOrEmpty(PlayingBGMKey) && m_bgmContainer.ContainsKey(PlayingBGMKey))
        {
            playingBgmClip = m_bgmContainer[PlayingBGMKey];
        }

        while (enumerator.MoveNext())
        {
            if (enumerator.Current.Key == PlayingBGMKey)
            {
                continue;
            }

            Resources.UnloadAsset(enumerator.Current.Value);
        }

        m_bgmContainer.Clear();

        if (playingBgmClip != null)
        {
            m_bgmContainer.Add(PlayingBGMKey, playingBgmClip);
        }
    }

    public void PlayBgm(string key, bool loop, bool isResume = false)
    {
        if (!Initialized)
        {
            return;
        }

        // A stored BackgroundSoundId of 0 turns music off; the default of 1 allows it.
        if (PlayerPrefs.GetInt("BackgroundSoundId", 1) == 0)
        {
            return;
        }

        if (string.IsNullOrEmpty(key))
        {
            return;
        }

        if (!m_bgmContainer.ContainsKey(key))
        {
            PreloadBgm(key);
        }

		// A key still missing after the preload attempt is not in the bundle, and nothing else
		// changes.
		if(!m_bgmContainer.ContainsKey(key))
		{
			print("BGM " + key + " is NULL.");
			return;
		}

        // Stopping starts a fade-out, but StopAllCoroutines below ends it, so only the new fade-in
        // drives the volume.
        if (!string.IsNullOrEmpty(PlayingBGMKey))
        {
            StopBgm();
        }

        // A resume keeps the source's time so ResumeBgm can set it; a fresh play starts at 0.
        if (!isResume)
        {
            m_bgmAudio.time = 0;
        }

        if (m_bgmContainer.ContainsKey(key))
        {
			Debug.Log("PlayBGM | bgm : " + key + " | loop : " + loop);
            PlayingBGMKey = key;
            m_bgmAudio.loop = loop;
            m_bgmAudio.clip = m_bgmContainer[key];
            m_bgmAudio.Stop();
            
            Debug.Log("<color=#FFFFFF>Play :: m_bgmAudio.time : " + m_bgmAudio.time + "</color>");
            StopAllCoroutines();
            // Fades volume from 0 to 0.3 over 0.3 seconds while the clip starts at once.
            StartCoroutine(PlayWithFade(m_bgmAudio, 0f, m_kBgmVolume, m_kBgmFadeDuration));
            
            // Timed calls are scheduled here only for fresh plays, measured from now; ResumeBgm
            // schedules its own from the remaining time.
            if (m_bgmAudio.clip != null && !isResume)
            {                
				Invoke("DispatchBGMTimeEnd", m_bgmAudio.clip.length);
                Invoke("StopBGM", m_bgmAudio.clip.length - m_kBgmFadeDuration);                
            }
        }
        else
        {
            Debug.Log("Cannot Find BGM Asset :: " + key);
        }
    }

    public void PauseBgm(string key)
    {
        if (!Initialized)
        {
            return;
        }

        if (string.IsNullOrEmpty(key))
        {
            return;
        }

        // Overwrites any earlier pause of the same key, keeping only the latest time and loop
        // flag.
        if (m_bgmPausedInfoDic.ContainsKey(key))
        {
            print("Paused BGM :: " + key + " Exsist");
            m_bgmPausedInfoDic[key] = new PausedBgmInfo(m_bgmAudio.time, BGMLoop);
        }
        else
        {
            print("Paused BGM :: " + key + " New");
            m_bgmPausedInfoDic.Add(key, new PausedBgmInfo(m_bgmAudio.time, BGMLoop));
        }

        // Passing false keeps the paused entry for the playing key, which StopBgm would otherwise
        // remove.
        StopBgm(false);
        m_bgmAudio.clip = null;
        PlayingBGMKey = string.Empty;
    }

    public void ResumeBgm(string key)
    {
        if (!Initialized)
        {
            return;
        }

        if (string.IsNullOrEmpty(key))
        {
            return;
        }

		Debug.Log("<color>Resume m_bgmAudio.time : " + m_bgmAudio.time + "</color>");
        
        if (m_bgmPausedInfoDic.ContainsKey(key))
        {
            // Time is set after PlayBgm because a resume skips the reset to 0; for example, a 120
            // s clip paused at 45 s gets its end call in 75 s.
            PlayBgm(key, m_bgmPausedInfoDic[key].loop, isResume: true);
            m_bgmAudio.time = m_bgmPausedInfoDic[key].pausedTime;
			
            Invoke("DispatchBGMTimeEnd", m_bgmAudio.clip.length - m_bgmPausedInfoDic[key].pausedTime);
            Invoke("StopBGM", m_bgmAudio.clip.length - m_bgmPausedInfoDic[key].pausedTime - m_kBgmFadeDuration);

            // The entry is consumed, so a second resume of the same key goes through the else
            // branch and plays from the start.
            m_bgmPausedInfoDic.Remove(key);
        }
        else
        {
			PlayBgm(key, BGMLoop, isResume: false);
        }       

        PlayingBGMKey = key;
    }

    public void StopBgm(bool bClearPausedKey = true)
    {
        if (!Initialized)
        {
            return;
        }

        if (string.IsNullOrEmpty(PlayingBGMKey))
        {
            return;
        }

        // Pending end-of-track calls are cancelled so that a stopped track does not later report
        // its end.
        CancelInvoke("DispatchBGMTimeEnd");
        CancelInvoke("StopBGM");

        // Fades from 0.3 to 0 over 0.3 s and then stops the source, while the clip field is
        // cleared right away.
        StartCoroutine(StopWithFade(m_bgmAudio, m_kBgmVolume, 0f, m_kBgmFadeDuration));
        m_bgmAudio.clip = null;

        if (bClearPausedKey)
        {
            m_bgmPausedInfoDic.Remove(PlayingBGMKey);
        }

        PlayingBGMKey = string.Empty;
    }

    public bool ContainsPausedBgm(string key)
    {
        if (!Initialized)
        {
            return false;
        }

        return m_bgmPausedInfoDic.ContainsKey(key);
    }

	public void MuteBgm(bool isMute)
	{
		if (!Initialized)
		{
			return;
		}

		if (isMute)
		{
			StopBgm();
		}
		else if (InGameController.Inst != null)
		{
			// Unmuting replays the key and loop flag stored on the controlled view, which must be
			// an InGame or the cast throws.
			var view = InGameController.Inst.ControlledView;
            PlayBgm(((InGame)view).PlayedBgmKey, ((InGame)view).PlayedBgmLoop);
		}
	}

    private void DispatchBGMTimeEnd()
    {
        // A non-looping track counts as finished, so the playing key is cleared before the
        // callback runs.
        if (!BGMLoop)
        {
            PlayingBGMKey = string.Empty;
        }

        if (OnTimeEndPlayingBGM != null)
        {
			Debug.Log("OnTimeEndPlayingBGM.Method.Name : " + OnTimeEndPlayingBGM.Method.Name);
            OnTimeEndPlayingBGM();
        }
    }

    private IEnumerator PlayWithFade(AudioSource audio, float startVolume, float endVolume, float duration = 1f)
    {
        audio.Play();
        audio.volume = startVolume;

        var t = 0f;
        // With a 0.3 s duration, at t = 0.15 a fade from 0 to 0.3 is halfway, at 0.15.
        while (t <= duration)
        {
            audio.volume = Mathf.Lerp(startVolume, endVolume, t / duration);

            yield return null;
            t += Time.deltaTime;
        }

        audio.volume = endVolume;
    }

    private IEnumerator StopWithFade(AudioSource audio, float startVolume, float endVolume, float duration = 1f)
    {
        audio.volume = startVolume;

        var t = 0f;
        while (t <= duration)
        {
            audio.volume = Mathf.Lerp(startVolume, endVolume, t / duration);

            yield return null;
            t += Time.deltaTime;
        }

        audio.volume = endVolume;
        // The source stops only after the fade completes, unless StopAllCoroutines ends the fade
        // first.
        audio.Stop();
    }

    public void PlayGUISound(string key = "BTN")
    {
        if (!Initialized)
        {
            return;
        }

        if (PlayerPrefs.GetInt("SfxSoundId", 1) == 0)
            return;

        if (!m_guiSoundNameDic.ContainsKey(key))
        {
            return;
        }
        

        // For example, BTN maps to sound_gui_tab002; unknown keys and clips missing from the cache
        // are ignored.
        var soundKey = m_guiSoundNameDic[key].ToLower();
        if (!m_sfxContainer.ContainsKey(soundKey))
        {
            return;
        }

        m_sfxAudio.PlayOneShot(m_sfxContainer[soundKey]);
    }

    public void PlayPlayerSound(string soundName, float volume = m_kDefaultSoundVolume)
    {
        if (!Initialized)
        {
            return;
        }

        if (PlayerPrefs.GetInt("SfxSoundId", 1) == 0)
            return;

        if (string.IsNullOrEmpty(soundName))
        {
            return;
        }

        soundName = soundName.ToLower();

        if (!m_sfxContainer.ContainsKey(soundName))
        {
            return;
        }
        
        var volumeBeforePlay = volume;
        // The first play of a sound in a tick starts its count at 1 and uses the given volume.
        if(!m_sfxCountContainer.ContainsKey(soundName))
        {
            m_sfxCountContainer.Add(soundName, 1);
        }
        else
        {
            // The count is divided in integer arithmetic: counts 1 and 2 give 0, so the first
            // three plays in a tick keep full volume; at count 3 the volume drops by 1.0, which at
            // the default 1.0 reaches 0, and the play is skipped without counting.
            volumeBeforePlay = volume - (m_sfxCountContainer[soundName] / m_kMaxSoundPlayCountPerFrame) * m_kDefaultSoundVolume;
            if (volumeBeforePlay <= 0)
            {
                return;
            }

            ++m_sfxCountContainer[soundName];
        }
        
        m_sfxAudio.PlayOneShot(m_sfxContainer[soundName], volumeBeforePlay);
    }

    public void PlayPlayerSoundFalloff(string soundName, float distance, float volume = m_kDefaultSoundVolume)
    {
        if (!Initialized)
        {
            return;
        }

        PlayPlayerSound(soundName, CalculateFalloffVolume(distance, volume));
    }

    public void PlayPlayerSoundFalloff(string soundName, Vector3 position, float volume = m_kDefaultSoundVolume)
    {
        if (!Initialized)
        {
            return;
        }

        if (listenerFollowingTarget == null)
        {
            // Without a follow target, the sound is passed on with volume 0.
            PlayPlayerSound(soundName, 0);
            return;
        }

        PlayPlayerSoundFalloff(soundName, Vector3.Distance(listenerFollowingTarget.position, position), volume);
    }

    public void PlayMonsterSound(string soundName,float volume = m_kDefaultSoundVolume)
    {
        if (!Initialized)
        {
            return;
        }

        if (PlayerPrefs.GetInt("SfxSoundId", 1) == 0)
            return;

        if (string.IsNullOrEmpty(soundName))
        {
            return;
        }

        soundName = soundName.ToLower();

        // Monster clips are loaded from the sound_sfx_mon bundle on every call and are neither
        // cached nor capped per tick.
        if (!Config.instance.ContainsBundleAsset("sound_sfx_mon", soundName))
        {
            return;
        }

        var clip = Config.instance.LoadBundleAsset<AudioClip>("sound_sfx_mon", soundName);
        if (clip == null)
        {
            return;
        }
		
        m_sfxAudio.PlayOneShot(clip, volume);
    }

    public void PlayMonsterSoundFalloff(string soundName, float distance, float volume = m_kDefaultSoundVolume)
    {
        if (!Initialized)
        {
            return;
        }

        PlayMonsterSound(soundName, CalculateFalloffVolume(distance, volume));
    }

    public void PlayMonsterSoundFalloff(string soundName, Vector3 position, float volume = m_kDefaultSoundVolume)
    {
        if (!Initialized)
        {
            return;
        }

        if (listenerFollowingTarget == null)
        {
            PlayMonsterSound(soundName, 0);
            return;
        }

        PlayMonsterSoundFalloff(soundName, Vector3.Distance(listenerFollowingTarget.position, position), volume);
    }

    private float CalculateFalloffVolume(float distance, float volume)
    {
        if (!Initialized)
        {
            return 0f;
        }

        var calculatedVolume = 0f;

        // Volume is 0.3 times log10(20 / distance) times the given volume, with distance clamped
        // to 0.01 to 20: 2 units gives 0.3, 20 or more gives 0, and 0.01 gives about 0.99.
        distance = Mathf.Clamp(distance, 0.01f, m_kSoundMaxDistance);
        calculatedVolume = Mathf.Clamp(Mathf.Log10(m_kSoundMaxDistance / distance) * 0.3f, 0f, 1f);

        calculatedVolume *= volume;
        return calculatedVolume;
    }

	public float GetAudioClipLength(string soundName)
	{
		// Reads the music cache directly, so the key must have been preloaded or played, or the
		// lookup throws.
		return m_bgmContainer[soundName].length;
	}
    #endregion

    /// <summary>
    /// Called by DispatchBGMTimeEnd when a track reaches its end; ClearBgmEvents resets it to null.
    /// </summary>
    public System.Action OnTimeEndPlayingBGM;

    /// <summary>
    /// Position in seconds and loop flag of a paused track.
    /// </summary>
    struct PausedBgmInfo
    {
        public float pausedTime;
        public bool loop;

        public PausedBgmInfo(float fPausedTime, bool bLoop)
        {
            pausedTime = fPausedTime;
            loop = bLoop;
        }
    }
}
