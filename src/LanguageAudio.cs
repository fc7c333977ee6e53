using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Voice clips loaded through Resources from Sounds/, language clips from the current language's
/// folder, and kept by name.
/// </summary>
public class LanguageAudio : MonoBehaviour
{
    public static LanguageAudio Instance;

    private string language;
    private Dictionary<string, AudioClip> sounds = new Dictionary<string, AudioClip>();

    void Awake()
    {
        Instance = this;
    }

    public void Init()
    {
        language = Languages.Instance.current;
    }

    public void LoadSoundByName(string name, bool isLanguageSound, string folder)
    {
        AudioClip clip = Resources.Load<AudioClip>("Sounds/" + key(folder + name, isLanguageSound));
        if (clip != null)
        {
            sounds[key(name, isLanguageSound)] = clip;
        }
    }

    /// <summary>
    /// Null where none was loaded under that name.
    /// </summary>
    public AudioClip GetSoundByName(string name, bool isLanguageSound = true)
    {
        AudioClip clip;
        sounds.TryGetValue(key(name, isLanguageSound), out clip);
        return clip;
    }

    public void ReleaseLanguageSounds()
    {
        sounds.Clear();
    }

    private string key(string name, bool isLanguageSound)
    {
        return isLanguageSound ? language + "/" + name : name;
    }
}
