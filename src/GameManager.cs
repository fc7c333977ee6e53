using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Owns the layouts, one per scene on its own root, and keeps only the current one active.
/// </summary>
public class GameManager : MonoBehaviour
{
    public enum Scenes
    {
        Menu,
        Playground
    }

    public static GameManager Instance;
    /// <summary>
    /// Indexed by Scenes.
    /// </summary>
    public List<BaseController> layouts;
    public GameObject fadeScreen;
    public AudioSource music;
    public AudioSource environmentAudioSource;
    public AudioSource DruzhokAudioSource;
    public AudioSource MalyshAudioSource;
    public AudioSource dadAudioSource;
    public AudioSource speachWellDone;
    public bool isMenuLoaded;
    public bool IsLayoutBack;

    private BaseController currentLayout;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        foreach (BaseController layout in layouts)
        {
            layout.gameObject.SetActive(false);
        }
        openLayout(Scenes.Menu);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            IsLayoutBack = true;
        }
        if (currentLayout != null)
        {
            currentLayout.Process();
        }
    }

    /// <summary>
    /// Fades the screen in, releases and hides the current layout, opens the new one and fades out.
    /// </summary>
    public void LayoutTransition(Scenes scene)
    {
        fadeScreen.SetActive(true);
        GEffects.Fade(fadeScreen, 0.5f, 0, 1, 0, null, () =>
        {
            currentLayout.Release();
            currentLayout.gameObject.SetActive(false);
            openLayout(scene);
            GEffects.Fade(fadeScreen, 0.5f, 1, 0, 0, null, () => fadeScreen.SetActive(false));
        });
    }

    private void openLayout(Scenes scene)
    {
        currentLayout = layouts[(int)scene];
        currentLayout.gameObject.SetActive(true);
        currentLayout.Init();
    }
}
