using EazyTools.SoundManager;
using UnityEngine;

/// <summary>
/// The menu's clips, played through SoundManager. The music starts once when this starts.
/// </summary>
public class AudioClipFiles : MonoBehaviour
{
    public static AudioClipFiles instance;
    public AudioClip backgroundMusic;
    public AudioClip uiButtonSound;
    /// <summary>
    /// Set on the way back from gameplay, so Menu restarts the music.
    /// </summary>
    public bool commingFromGame;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        PlayBackgroundMusic();
    }

    public void SettingGlobalSoundAndMusicVolume()
    {
        SoundManager.globalSoundsVolume = PlayerPrefs.GetFloat(StaticKey.GlobalSoundsVolume, 1.0f);
        SoundManager.globalUISoundsVolume = PlayerPrefs.GetFloat(StaticKey.GlobalUISoundsVolume, 1.0f);
        SoundManager.globalMusicVolume = PlayerPrefs.GetFloat(StaticKey.GlobalMusicVolume, 1.0f);
    }

    public void PlayBackgroundMusic()
    {
        SoundManager.PlayMusic(backgroundMusic);
    }

    public void PlayUIButtonSound()
    {
        SoundManager.PlayUISound(uiButtonSound);
    }
}
