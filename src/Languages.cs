using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The languages the game speaks; the flags are named after them, and the first is the default.
/// </summary>
public class Languages : MonoBehaviour
{
    public static Languages Instance;
    public List<string> names;
    public string current;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Applies the language saved under the "Language" pref.
    /// </summary>
    public void Init()
    {
        SetLanguageByName(PlayerPrefs.GetString("Language", names[0]));
    }

    public void SetLanguageByName(string name)
    {
        if (names.Contains(name))
        {
            current = name;
        }
    }
}
