/*
 * Keeps one persistent audio manager across scene loads, with a music source and a sound-effects
 * source. Each channel has its own volume and mute flag, and there is also a main volume and a
 * main mute. A source plays at its channel volume times the main volume, and it is muted when
 * either its own flag or the main flag is set. Every setter and toggle writes the new value to
 * PlayerPrefs and saves it at once, and LoadSettings reads those values back when the object is
 * enabled.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AudioManagerScript : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance's Awake. Later copies destroy themselves, so other scripts reach
    /// the surviving object through this field.
    /// </summary>
    public static AudioManagerScript Instance;
    public AudioSource musicSource;
    public AudioSource soundSource;
    public AudioClip mainMenuMusic;
    public AudioClip gameplayMusic;
    public AudioClip coinSound;
    public AudioClip goalSound;
    private bool isMusicMuted = false;
    private bool isSoundMuted = false;
    private bool isMainMuted = false;
    private float mainVolume = 1f;
    private float musicVolume = 1f;
    private float soundVolume = 1f;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // Destroy duplicate instances
            Destroy(gameObject);
            return;
        }

        // MainVolume stands for all six keys: if it is missing, every setting is written from the
        // field defaults (unmuted, volume 1) before OnEnable loads them.
        if (!PlayerPrefs.HasKey("MainVolume"))
            SetDefaultSettings();

        // The scene is matched by the name "Main Menu", and any other scene gets gameplay music.
        if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("Main Menu"))
            PlayMainMenuMusic();
        else
            PlayGameplayMusic();
    }

    /// <summary>
    /// These getters read PlayerPrefs rather than the fields and fall back to 1 when a key is
    /// missing.
    /// </summary>
    public float GetMusicVolume()
    {
        return PlayerPrefs.GetFloat("MusicVolume", 1.0f);
    }

    public float GetSoundVolume()
    {
        return PlayerPrefs.GetFloat("SoundVolume", 1.0f);
    }

    public float GetMainVolume()
    {
        return PlayerPrefs.GetFloat("MainVolume", 1.0f);
    }

    public bool GetMainMute()
    {
        return isMainMuted;
    }

    // Change/set methods
    public void SetMusicVolume(float volume)
    {
        musicVolume = volume;
        // Example: music volume 0.5 with main volume 0.8 gives the source 0.4.
        musicSource.volume = musicVolume * mainVolume;
        PlayerPrefs.SetFloat("MusicVolume", musicVolume);
        PlayerPrefs.Save();
    }

    public void SetSoundVolume(float volume)
    {
        soundVolume = volume;
        soundSource.volume = soundVolume * mainVolume;
        PlayerPrefs.SetFloat("SoundVolume", soundVolume);
        PlayerPrefs.Save();
    }

    public void SetMainVolume(float volume)
    {
        mainVolume = volume;
        soundSource.volume = soundVolume * mainVolume;
        musicSource.volume = musicVolume * mainVolume;
        PlayerPrefs.SetFloat("MainVolume", mainVolume);
        PlayerPrefs.Save();
    }

    public void ToggleMusicMute()
    {
        // While main mute is on, the music stays silent whichever way this flag flips.
        isMusicMuted = !isMusicMuted;
        musicSource.mute = isMusicMuted || isMainMuted;
        PlayerPrefs.SetInt("MusicMuted", isMusicMuted ? 1 : 0);
        PlayerPrefs.Save();

    }

    public void ToggleSoundMute()
    {
        isSoundMuted = !isSoundMuted;
        soundSource.mute = isSoundMuted || isMainMuted;
        PlayerPrefs.SetInt("SoundMuted", isSoundMuted ? 1 : 0);
        PlayerPrefs.Save();
    }

    public void ToggleMainMute()
    {
        // Clearing main mute returns each source to its own channel flag instead of unmuting both.
        isMainMuted = !isMainMuted;
        musicSource.mute = isMusicMuted || isMainMuted;
        soundSource.mute = isSoundMuted || isMainMuted;
        PlayerPrefs.SetInt("MainMuted", isMainMuted ? 1 : 0);
        PlayerPrefs.Save();
    }

    public void PlayMainMenuMusic()
    {
        // Skips when this clip is already loaded, so calling it again after a scene change does
        // not restart the track.
        if (musicSource.clip != mainMenuMusic)
        {
            musicSource.clip = mainMenuMusic;
            musicSource.Play();
        }
    }

    public void PlayGameplayMusic()
    {
        if (musicSource.clip != gameplayMusic)
        {
            musicSource.clip = gameplayMusic;
            musicSource.Play();
        }
    }

    public void playCoinSound()
    {
        soundSource.clip = coinSound;
        // Both effects share one source, so a new effect cuts off one still playing. The pitch is
        // picked at random between 0.8 and 1.2 each time.
        soundSource.pitch = Random.Range(0.8f, 1.2f);
        soundSource.Play();
    }

    public void playGoalSound()
    {
        soundSource.clip = goalSound;
        soundSource.pitch = Random.Range(0.8f, 1.2f);
        soundSource.Play();
    }
    private void OnEnable()
    {
        // Unity calls this right after Awake on the same object, so first-run defaults are already
        // written when they are read here.
        LoadSettings();
    }

    private void SetDefaultSettings()
    {
        PlayerPrefs.SetInt("MusicMuted", isMusicMuted ? 1 : 0);
        PlayerPrefs.SetInt("SoundMuted", isSoundMuted ? 1 : 0);
        PlayerPrefs.SetInt("MainMuted", isMainMuted ? 1 : 0);
        PlayerPrefs.SetFloat("MusicVolume", musicVolume);
        PlayerPrefs.SetFloat("SoundVolume", soundVolume);
        PlayerPrefs.SetFloat("MainVolume", mainVolume);
    }

    private void LoadSettings()
    {

        // Load saved settings from PlayerPrefs
        isMusicMuted = PlayerPrefs.GetInt("MusicMuted", 0) == 1;
        isSoundMuted = PlayerPrefs.GetInt("SoundMuted", 0) == 1;
        isMainMuted = PlayerPrefs.GetInt("MainMuted", 0) == 1;
        musicVolume = PlayerPrefs.GetFloat("MusicVolume", 1.0f);
        soundVolume = PlayerPrefs.GetFloat("SoundVolume", 1.0f);
        mainVolume = PlayerPrefs.GetFloat("MainVolume", 1.0f);

        // Apply loaded settings
        musicSource.mute = isMusicMuted || isMainMuted;
        soundSource.mute = isSoundMuted || isMainMuted;
        musicSource.volume = musicVolume * mainVolume;
        soundSource.volume = soundVolume * mainVolume;
    }
}
