/*
 * Creates on first use a singleton that lives on its own object and survives scene loads. Awake
 * adds two AudioSources: one plays music clips, the other plays one-shot sounds. The mute flags
 * are stored in PlayerPrefs as 1 or 0 and are applied to the sources both in Awake and whenever a
 * flag is set.
 */
using UnityEngine;

/// <summary>
/// Singleton kept across scene loads: one source for music, one for sounds; mute flags are saved.
/// </summary>
public class AudioPlayer : MonoBehaviour
{
    private static AudioPlayer sInstance = null;
    private AudioSource mMusicSource;
    private AudioSource mSoundSource;

    public static AudioPlayer Instance
    {
        get
        {
            // AddComponent runs Awake at once, which already sets sInstance and creates both
            // sources before this getter returns.
            if (sInstance == null)
            {
                GameObject audioPlayerObj = new GameObject("AudioPlayer");
                sInstance = audioPlayerObj.AddComponent<AudioPlayer>();
            }
            return sInstance;
        }
    }

    public bool IsMusicMute
    {
        get { return PlayerPrefs.GetInt("MMU", 0) == 1; }
        // Saves the flag and mutes the source at the same moment, so a restart keeps the setting.
        set { PlayerPrefs.SetInt("MMU", value ? 1 : 0); mMusicSource.mute = value; }
    }

    public bool IsSoundMute
    {
        get { return PlayerPrefs.GetInt("SMU", 0) == 1; }
        set { PlayerPrefs.SetInt("SMU", value ? 1 : 0); mSoundSource.mute = value; }
    }

    private void Awake()
    {
        // A second copy destroys itself, so the first instance and its sources stay in use.
        if (sInstance != null && sInstance != this)
        {
            Destroy(gameObject);
            return;
        }
        sInstance = this;
        DontDestroyOnLoad(gameObject);

        mMusicSource = gameObject.AddComponent<AudioSource>();
        mSoundSource = gameObject.AddComponent<AudioSource>();
        mMusicSource.mute = IsMusicMute;
        mSoundSource.mute = IsSoundMute;
    }

    /// <summary>
    /// Plays Resources/Sounds/name once, over whatever else is sounding.
    /// </summary>
    public void PlayAudio(string name)
    {
        mSoundSource.PlayOneShot(Resources.Load("Sounds/" + name) as AudioClip);
    }

    public void PlayMusic(string name, bool loop)
    {
        mMusicSource.clip = Resources.Load("Music/" + name) as AudioClip;
        mMusicSource.loop = loop;
        mMusicSource.Play();
    }

    public void StopMusic()
    {
        mMusicSource.Stop();
    }
}
