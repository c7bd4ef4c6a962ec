using UnityEngine;

/// <summary>
/// Plays the game's sound effects and music by name on a hidden object with one AudioSource per
/// channel and one for music, kept across scene loads. Effect and music volumes are lowered by the
/// player's saved settings (CPlayerData.m_SoundVolumeDecrease and m_MusicVolumeDecrease): effects
/// as they start, the playing music every frame.
/// </summary>
public static class SoundManager
{
    const int m_ChannelCount = 10;
    static AudioSource[] m_ChannelList;
    static AudioSource m_MusicSource;

    /// <summary>
    /// Plays the named sound on the first free channel, or on channel 0 when all are busy.
    /// </summary>
    public static void PlayAudio(string name, float volume = 1f, float pitch = 1f)
    {
        EnsureSources();
        for (int i = 0; i < m_ChannelCount; i++)
        {
            if (!m_ChannelList[i].isPlaying)
            {
                PlayAudioForceChannel(name, volume, pitch, i);
                return;
            }
        }
        PlayAudioForceChannel(name, volume, pitch, 0);
    }

    /// <summary>
    /// Plays the named sound on the given channel, replacing whatever plays there.
    /// </summary>
    public static void PlayAudioForceChannel(string name, float volume, float pitch, int channel)
    {
        EnsureSources();
        AudioSource source = m_ChannelList[channel];
        source.Stop();
        source.clip = AudioClip.Create(name, 44100, 1, 44100, false);
        source.volume = volume * (1f - CPlayerData.m_SoundVolumeDecrease);
        source.pitch = pitch;
        source.Play();
    }

    /// <summary>
    /// Switches the music to the named track. The stand-in audio has no mixer, so the blend time
    /// is not heard.
    /// </summary>
    public static void BlendToMusic(string musicName, float fadeSeconds)
    {
        EnsureSources();
        m_MusicSource.Stop();
        m_MusicSource.clip = AudioClip.Create(musicName, 44100, 2, 44100, true);
        m_MusicSource.volume = 1f - CPlayerData.m_MusicVolumeDecrease;
        m_MusicSource.Play();
    }

    public static void StopMusic()
    {
        EnsureSources();
        m_MusicSource.Stop();
    }

    static void EnsureSources()
    {
        if (m_MusicSource != null)
            return;
        GameObject soundObject = new GameObject("SoundManager");
        Object.DontDestroyOnLoad(soundObject);
        m_ChannelList = new AudioSource[m_ChannelCount];
        for (int i = 0; i < m_ChannelCount; i++)
        {
            m_ChannelList[i] = soundObject.AddComponent<AudioSource>();
        }
        m_MusicSource = soundObject.AddComponent<AudioSource>();
        m_MusicSource.loop = true;
        soundObject.AddComponent<SoundManagerRunner>();
    }

    /// <summary>
    /// Called every frame by the runner, so the music follows the setting however it changes
    /// (the settings screen, or a save loaded after the music started).
    /// </summary>
    public static void ApplyMusicVolume()
    {
        m_MusicSource.volume = 1f - CPlayerData.m_MusicVolumeDecrease;
    }
}
