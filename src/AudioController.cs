using UnityEngine;

/// <summary>
/// Keeps the sound and music switches in PlayerPrefs, on at first, and plays only what they allow.
/// A null clip plays nothing.
/// </summary>
public static class AudioController
{
    public static bool IsSoundsEnabled()
    {
        return PlayerPrefs.GetInt("Sounds", 1) == 1;
    }

    public static void EnableSounds(bool enable)
    {
        PlayerPrefs.SetInt("Sounds", enable ? 1 : 0);
    }

    public static bool IsMusicEnabled()
    {
        return PlayerPrefs.GetInt("Music", 1) == 1;
    }

    /// <summary>
    /// Switching music off stops the music source; switching it on plays its clip again.
    /// </summary>
    public static void EnableMusic(bool enable)
    {
        PlayerPrefs.SetInt("Music", enable ? 1 : 0);
        if (enable)
        {
            GameManager.Instance.music.Play();
        }
        else
        {
            GameManager.Instance.music.Stop();
        }
    }

    public static void PlaySound(AudioClip clip)
    {
        if (IsSoundsEnabled() && clip != null)
        {
            GameManager.Instance.environmentAudioSource.PlayOneShot(clip);
        }
    }

    public static void PlayStream(AudioSource source, AudioClip clip, bool loop = false)
    {
        if (IsSoundsEnabled() && clip != null)
        {
            source.clip = clip;
            source.loop = loop;
            source.Play();
        }
    }

    /// <summary>
    /// The clip is kept on the source while music is off, so switching music on plays it.
    /// </summary>
    public static void PlayMusic(AudioSource source, AudioClip clip, bool loop = false)
    {
        if (clip == null)
        {
            return;
        }
        source.clip = clip;
        source.loop = loop;
        if (IsMusicEnabled())
        {
            source.Play();
        }
    }

    public static void StopMusic(AudioSource source)
    {
        source.Stop();
    }

    public static void SetMusicVolume(float volume)
    {
        GameManager.Instance.music.volume = volume;
    }
}
