/*
 * Owns the game's audio as a Singleton, with one looping background AudioSource and one
 * AudioSource for effects, and clips loaded from Resources. Init builds these on its first call,
 * and on every call, including those from OnLevelWasLoaded, it rebinds the two volume sliders from
 * the scene's UICanvas. The volume setters change the live values. Update compares them with the
 * last-seen values, then applies and saves both to PlayerPrefs on any change. Other code gets
 * clips from the properties or the random zombie methods and plays them with StartAudioPlay, which
 * stops any effect that is still playing.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundManagerScript : Singleton<SoundManagerScript> {

    [SerializeField]
    private AudioClip m_PlayerDamaged;
    [SerializeField]
    private AudioClip m_PlayerShot;
    [SerializeField]
    private AudioClip m_PlayerDie;
    [SerializeField]
    private AudioClip m_MineExplosion;
    [SerializeField]
    private AudioClip m_GrenadeThrow;
    [SerializeField]
    private AudioClip m_GrenadeExplosion;
    /// <summary>
    /// Two variants of each sound; Init fills both slots, and ZombieDamaged and ZombieDie pick one
    /// at random.
    /// </summary>
    [SerializeField]
    private AudioClip[] m_ZombieDamaged = new AudioClip[2];
    [SerializeField]
    private AudioClip[] m_ZombieDie = new AudioClip[2];

    [SerializeField]
    private AudioSource m_BackGroundAudio;
    [SerializeField]
    private AudioSource m_PlayAudio;
    private GameObject PlaySound;

    private int randNum;

    /// <summary>
    /// The volumes GameProcess applied last; comparing against them reveals changes made by the
    /// setters.
    /// </summary>
    private float m_preBackgroundVolume;
    private float m_prePlayVolume;

    private float m_backgroundVolume;
    private float m_playVolume;

    private bool m_settingDone;

    [SerializeField]
    private Slider m_backgroundAudioSlider;
    [SerializeField]
    private Slider m_playAudioSlider;

    protected SoundManagerScript() { }

    public AudioClip PlayerDamaged {
        get { return m_PlayerDamaged; }
    }

    public AudioClip PlayerShot {
        get { return m_PlayerShot; }
    }

    public AudioClip PlayerDie {
        get {return m_PlayerDie; }
    }

    public AudioClip MineExplosion {
        get { return m_MineExplosion; }
    }

    public AudioClip GrenadeThrow {
        get { return m_GrenadeThrow; }
    }

    public AudioClip GrenadeExplosion {
        get { return m_GrenadeExplosion; }
    }

    public float BackgroundVolume {
        get { return m_backgroundVolume; }
    }

    public float PlayVolume {
        get { return m_playVolume; }
    }

	void Update () {
        GameProcess();
	}

    void GameProcess()
    {
        // A change to either volume rewrites both sources and both saved keys. For example,
        // setting play volume from 1 to 0.5 makes the next frame see 0.5 != 1, apply it and save
        // "PlayAudio" as 0.5.
        if(m_preBackgroundVolume != m_backgroundVolume || m_prePlayVolume != m_playVolume)
        {
            m_preBackgroundVolume = m_backgroundVolume;
            m_BackGroundAudio.volume = m_backgroundVolume;

            m_prePlayVolume = m_playVolume;
            m_PlayAudio.volume = m_playVolume;

            PlayerPrefs.SetFloat("BackgroundAudio", m_backgroundVolume);
            PlayerPrefs.SetFloat("PlayAudio", m_playVolume);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Stopping first makes Play restart the music from the beginning even when it was already
    /// playing.
    /// </summary>
    public void GameStart()
    {
        if (m_BackGroundAudio.isPlaying)
        {
            m_BackGroundAudio.Stop();
        }

        m_BackGroundAudio.Play();
    }

    public AudioClip ZombieDamaged()
    {
        // The int overload of Random.Range excludes its upper bound, so the index runs from 0 to
        // Length - 1.
        randNum = Random.Range(0, m_ZombieDamaged.Length);
       
        return m_ZombieDamaged[randNum];
    }

    public AudioClip ZombieDie()
    {
        randNum = Random.Range(0, m_ZombieDie.Length);
        
        return m_ZombieDie[randNum];

    }

    /// <summary>
    /// Once the background source exists, later calls only rebind the sliders, which are looked up
    /// in the loaded scene's UICanvas.
    /// </summary>
    public void Init()
    {
        if (m_BackGroundAudio != null )
        {
            SliderInit();
            return;
        }

        m_BackGroundAudio = gameObject.AddComponent<AudioSource>().GetComponent<AudioSource>();

        m_BackGroundAudio.playOnAwake = false;
        m_BackGroundAudio.loop = true;
        m_BackGroundAudio.clip = (AudioClip)Resources.Load("Sound/Background Music");
        // GetFloat returns 0 when the key is missing, while SliderInit's lookups default to 1.
        m_BackGroundAudio.volume = PlayerPrefs.GetFloat("BackgroundAudio");
        m_backgroundVolume = m_BackGroundAudio.volume;

        // The effects source sits on its own child object, apart from the background source on
        // this object.
        PlaySound = new GameObject();
        PlaySound.transform.parent = gameObject.transform;
        PlaySound.name = "PlaySound";
        PlaySound.AddComponent<AudioSource>();
        m_PlayAudio = PlaySound.GetComponent<AudioSource>();
        m_PlayAudio.playOnAwake = false;
        m_PlayAudio.loop = false;
        m_PlayAudio.clip = (AudioClip)Resources.Load("Sound/PlayerHurt");
        m_PlayAudio.volume = PlayerPrefs.GetFloat("PlayAudio");
        m_playVolume = m_PlayAudio.volume;

        m_PlayerDamaged = (AudioClip)Resources.Load("Sound/PlayerHurt");
        m_PlayerShot    = (AudioClip)Resources.Load("Sound/PlayerGunShot");
        m_PlayerDie = (AudioClip)Resources.Load("Sound/PlayerDeath");
        m_MineExplosion = (AudioClip)Resources.Load("Sound/MineExplosion");
        m_GrenadeExplosion = (AudioClip)Resources.Load("Sound/GrenadeExplosion");
        m_GrenadeThrow = (AudioClip)Resources.Load("Sound/ShotCharging");

        m_ZombieDamaged[0] = (AudioClip)Resources.Load("Sound/ZomBie01Hurt");
        m_ZombieDamaged[1] = (AudioClip)Resources.Load("Sound/ZomBie02Hurt");

        m_ZombieDie[0] = (AudioClip)Resources.Load("Sound/Zombie01Death");
        m_ZombieDie[1] = (AudioClip)Resources.Load("Sound/Zombie02Death");

        SliderInit();
        m_settingDone = true;
    }

    void SliderInit()
    {
        // Requires UICanvas/SettingPanel/BackgroundPanel with both named sliders in the loaded
        // scene; the path is resolved by name on every Init.
        m_backgroundAudioSlider = GameObject.Find("UICanvas").transform.FindChild("SettingPanel").FindChild("BackgroundPanel").FindChild("BackgroundAudioSlider").gameObject.GetComponent<Slider>();
        m_playAudioSlider = GameObject.Find("UICanvas").transform.FindChild("SettingPanel").FindChild("BackgroundPanel").FindChild("PlayAudioSlider").gameObject.GetComponent<Slider>();

        m_backgroundAudioSlider.value = PlayerPrefs.GetFloat("BackgroundAudio", 1f);
        m_playAudioSlider.value = PlayerPrefs.GetFloat("PlayAudio", 1f);
    }

    /// <summary>
    /// Init runs first so both sources exist before they are stopped. After that, the music
    /// restarts here only in the Play scene.
    /// </summary>
    public void OnLevelWasLoaded()
    {
        Init();
        m_BackGroundAudio.Stop();
        m_PlayAudio.Stop();

        if (Application.loadedLevelName == "Play")
        {
            m_BackGroundAudio.Play();
        }
    }

    /// <summary>
    /// Only one effect plays at a time, so a new clip stops the one that is playing.
    /// </summary>
    public void StartAudioPlay(AudioClip audioClip_)
    {
        if (m_PlayAudio.isPlaying)
        {
            m_PlayAudio.Stop();
        }
        m_PlayAudio.clip = audioClip_;
        m_PlayAudio.Play();
    }

    public void BackGroundAudioSetting(float value_)
    {
        m_backgroundVolume = value_;
        m_BackGroundAudio.volume = m_backgroundVolume;
    }

    public void PlayAudioSetting(float value_)
    {
        m_playVolume = value_;
        m_PlayAudio.volume = m_playVolume;
    }

    /// <summary>
    /// Performs the same writes GameProcess makes on a change, for callers that need an explicit
    /// save.
    /// </summary>
    public void DataSave()
    {
        PlayerPrefs.SetFloat("BackgroundAudio", m_backgroundVolume);
        PlayerPrefs.SetFloat("PlayAudio", m_playVolume);
        PlayerPrefs.Save();
    }
}
