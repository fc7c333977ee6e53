/*
 * Turns touches on a sprite button into actions by its Button kind. Each button registers with
 * InputManager on touch down, swaps between pressed and released sprites as the finger moves, and
 * fires OnButtonPress only when the finger lifts inside its own collider. OnButtonPress plays the
 * click sound and then dispatches to one handler method per kind. The handlers change shared state
 * held by GameManager, PlaygroundController, TrolleyController, MenuController and AudioController
 * singletons, and they run DOTween tweens on those objects.
 */
using DG.Tweening;
using UnityEngine;

public class ButtonController : InputBase
{
    #region Enums
    /// <summary>
    /// Selects which handler OnButtonPress runs; every member has its own case there.
    /// </summary>
    public enum Button
    {
        Sounds,
        Music,
        Play,
        Settings,
        Pause,
        Resume,
        Menu,
        Restart,
        Purchase,
        Rate,
        SpeedUp,
        SpeedDown,
        CloseTrolleyUI,
        GoToCheckOut,
        MoreGames,
        ChooseLanguage,
        Flag,
        OBTAVEL,
        Luntic

    }
    #endregion

    public Camera TargetCamera;
    public Button type;
    /// <summary>
    /// Index 0 is the released sprite and 1 the pressed sprite. Radio buttons also use 2 (released)
    /// and 3 (pressed) while is_enabled is false, so they need four entries.
    /// </summary>
    public Sprite[] sprites;
    /// <summary>
    /// When true, is_enabled picks the sprite pair: on uses 0/1 and off uses 2/3. When false,
    /// is_enabled has no effect on the drawn sprite.
    /// </summary>
    public bool radio;
    public AudioClip click_sound;

    private SpriteRenderer button_renderer;

    [HideInInspector]
    public bool is_enabled = true;
    /// <summary>
    /// Amount added to or taken from both animators' timeScale for each step of gameSpeed, so the
    /// two change together.
    /// </summary>
    private float deltaAnimatorsSpeed = 0.1f;

    /// <summary>
    /// Caches the renderer before Start runs Init, because ButtonUp writes through it.
    /// </summary>
    private void Awake()
    {
        this.button_renderer = this.gameObject.GetComponent<SpriteRenderer>();
    }

    private void Start()
    {
        this.Init();
    }

    /// <summary>
    /// Radio Music and Sounds buttons read their on/off state from AudioController before the first
    /// draw, so the icon matches the saved setting.
    /// </summary>
    public void Init()
    {
        if (this.radio)
        {
            if (this.type == Button.Music)
            {
                this.SwitchRadio(AudioController.IsMusicEnabled());
            }
            else if (this.type == Button.Sounds)
            {
                this.SwitchRadio(AudioController.IsSoundsEnabled());
            }
        }

        this.ButtonUp();
    }

    public void SetButtonState(bool enable)
    {
        this.is_enabled = enable;
        this.ButtonUp();
    }

    private void SwitchRadio(bool enable)
    {
        this.is_enabled = enable;
    }
    #region Buttons

    /// <summary>
    /// Flips the setting, then reads it back from AudioController instead of negating it locally,
    /// so the sprite shows the state that was actually stored.
    /// </summary>
    public void SoundsButton()
    {
        AudioController.EnableSounds(!AudioController.IsSoundsEnabled());
        this.SetButtonState(AudioController.IsSoundsEnabled());
    }

    public void MusicButton()
    {
        AudioController.EnableMusic(!AudioController.IsMusicEnabled());
        this.SetButtonState(AudioController.IsMusicEnabled());
    }

    public void MoreGamesButton()
    {
        Application.OpenURL("market://search?q=pub:Example+Publisher");
    }
   
    public void PlayButton()
    {
        AudioController.StopMusic(GameManager.Instance.music);
        GameManager.Instance.LayoutTransition(GameManager.Scenes.Playground);
    }

    /// <summary>
    /// Hides the check-out button right away so it can't be pressed twice during the fade. The
    /// scene switch runs only in the callback of the first fade, while the fade screen is fully
    /// covered.
    /// </summary>
    public void GoToCheckOutButton()
    {
        GameManager.Instance.fadeScreen.SetActive(true);
        PlaygroundController.Instance.isCheckOutButtonPressed = true;
        PlaygroundController.Instance.GoToCheckOutbutton.SetActive(false);
        Callback callback1 = () =>
        {
            if(TrolleyController.Instance.isUiOpened)
            TrolleyController.Instance.toggleUI();

            PlaygroundController.Instance.GoToCheckOut();
            Callback callback2 = () =>
             {


                 GameManager.Instance.fadeScreen.SetActive(false);

             };
            // The second fade runs the values back from 1 to 0, and only its callback turns the
            // fade screen off again.
            GEffects.Fade(GameManager.Instance.fadeScreen, 0.5f, 1, 0, 0, null, callback2);
        };
        // The first fade runs the values 0 to 1 on the fade screen that was activated above.
        GEffects.Fade(GameManager.Instance.fadeScreen, 0.5f, 0, 1, 0, null, callback1);

    }
   
    /// <summary>
    /// gameSpeed can reach at most 9: a value of 8 passes the check and becomes 9, and 9 fails it.
    /// Going from 1 to 9 adds 8 × 0.1 = 0.8 to each character's timeScale.
    /// </summary>
    public void SpeedUpButton()
    {
        if (PlaygroundController.Instance.gameSpeed <= 8)
        {
           
         PlaygroundController.Instance.gameSpeed += 1;
            PlaygroundController.Instance.dadController.timeScale += deltaAnimatorsSpeed;
            PlaygroundController.Instance.peppaController.timeScale += deltaAnimatorsSpeed;
        }
    }
    /// <summary>
    /// gameSpeed can't go below 1. Each step down takes the same 0.1 off both timeScales that a
    /// step up added.
    /// </summary>
    public void SpeedDownButton()
    {
        if (PlaygroundController.Instance.gameSpeed >= 2)
        {
          PlaygroundController.Instance.gameSpeed -= 1;
            PlaygroundController.Instance.dadController.timeScale -= deltaAnimatorsSpeed;
            PlaygroundController.Instance.peppaController.timeScale -= deltaAnimatorsSpeed;
        }
    }
    public void RateButton()
    {
    }
    public void SettingsButton()
    {
    }

    public void OBTAVELButton()
    {
        Application.OpenURL("http://www.developer.example/");
    }

    public void LunticButton()
    {
        Application.OpenURL("market://details?id=com.example.kidsapp");
    }

    public void MenuButton()
    {
        GameManager.Instance.LayoutTransition(GameManager.Scenes.Menu);
    }

    /// <summary>
    /// Shrinks this button to nothing first. When that tween completes, it opens the flag panel at
    /// half scale and enables the flag colliders. It also disables its own collider, so it can't be
    /// pressed while hidden.
    /// </summary>
    public void ChooseLanguageButton()
    {
        transform.DOScale(Vector3.zero, 0.1f).OnComplete(()=> {
           

            MenuController.Instance.flagPannel.transform.DOScale(new Vector3(0.5f,0.5f,0),0.1f).SetEase(Ease.OutBack);
            GetComponent<Collider2D>().enabled = false;
            foreach(ButtonController flag in MenuController.Instance.flags)
            {
                flag.GetComponent<Collider2D>().enabled = true;
            }
        });
    }
    /// <summary>
    /// Works as a radio group: every flag is reset to its released sprite and only this one is
    /// drawn pressed. OnTouchUp has already called ButtonUp before it calls OnButtonPress, so this
    /// pressed sprite is what stays on screen. The GameObject's name is the language key that is
    /// stored and applied.
    /// </summary>
    public void FlagButton()
    {
        foreach (ButtonController flag in MenuController.Instance.flags)
        {
            flag.ButtonUp();
        }
        ButtonDown();
       PlayerPrefs.SetString("Language", gameObject.name);
       
        print(PlayerPrefs.GetString("Language"));
        Languages.Instance.SetLanguageByName(gameObject.name);
       
            MenuController.Instance.flagPannel.transform.DOScale(Vector3.zero, 0.1f).OnComplete(() => {


            });
       
    }
    /// <summary>
    /// Pauses the game, then runs two tweens in sequence: the pause button collapses, and only
    /// after that the resume button grows in. It also slides the pause panel into view and disables
    /// the trolley collider and the speed buttons, so nothing behind the panel reacts.
    /// </summary>
    public void PauseButton()
    {

       PlaygroundController.Instance.pause();

        PlaygroundController.Instance.pausebutton.transform.DOScale(new Vector3(0, 0.7f, 0), 0.2f).OnComplete(() => {


            PlaygroundController.Instance.resumeButton.transform.DOScale(new Vector3(1, 1, 0), 0.2f);
        });
        PlaygroundController.Instance.pauseGUI.transform.DOLocalMoveY(0.65f, 0.4f, false);
        TrolleyController.Instance.gameObject.GetComponent<Collider2D>().enabled = false;
        PlaygroundController.Instance.speedUpButton.SetActive(false);
        PlaygroundController.Instance.speedDownButton.SetActive(false);

    }

    /// <summary>
    /// Reverses PauseButton with shorter tweens: the panel moves back to local y -5.5, and the
    /// trolley collider and speed buttons come back.
    /// </summary>
    public void ResumeButton()
    {
    
        PlaygroundController.Instance.resume();

        PlaygroundController.Instance.resumeButton.transform.DOScale(new Vector3(0, 0.7f, 0), 0.1f).OnComplete(() => {


            PlaygroundController.Instance.pausebutton.transform.DOScale(new Vector3(1, 1, 0), 0.1f);
        });
        PlaygroundController.Instance.pauseGUI.transform.DOLocalMoveY(-5.5f, 0.2f, false);
        TrolleyController.Instance.gameObject.GetComponent<Collider2D>().enabled = true;
        PlaygroundController.Instance.speedUpButton.SetActive(true);
        PlaygroundController.Instance.speedDownButton.SetActive(true);
    }

    public void RestartButton()
    {
        GameManager.Instance.LayoutTransition(GameManager.Scenes.Playground);
    }

    public void PurchaseButton()
    {
        BillingManager.Instance.Purchase("admob");
    }

    #endregion
    /// <summary>
    /// A missing click sound only prints a warning; the action below still runs.
    /// </summary>
    public void OnButtonPress()
    {
        if (this.click_sound != null)
        {
            AudioController.PlaySound(this.click_sound);
        }
        else
        {
            print("WARNING: Click sound is not attached to button '" + this.gameObject.name + "'");
        }

        switch (this.type)
        {
            case Button.Sounds:
                this.SoundsButton();
                break;
            case Button.Music:
                this.MusicButton();
                break;
            case Button.Play:
                this.PlayButton();
                break;
            case Button.Settings:
                this.SettingsButton();
                break;
            case Button.Menu:
                this.MenuButton();
                break;
            case Button.Pause:
                this.PauseButton();
                break;
            case Button.Resume:
                this.ResumeButton();
                break;
            case Button.Restart:
                this.RestartButton();
                break;
            case Button.Purchase:
                this.PurchaseButton();
                break;
            case Button.CloseTrolleyUI:
                this.CloseTrolleyUIButton();
                break;
            case Button.Rate:
                this.RateButton();
                break;
            case Button.SpeedUp:
                this.SpeedUpButton();
                break;
            case Button.SpeedDown:
                this.SpeedDownButton();
                break;
            case Button.GoToCheckOut:
                this.GoToCheckOutButton();
                break;
            case Button.MoreGames:
                this.MoreGamesButton();
                break;
            case Button.ChooseLanguage:
                this.ChooseLanguageButton();
                break;
            case Button.Flag:
                this.FlagButton();
                break;
            case Button.OBTAVEL:
                this.OBTAVELButton();
                break;
                case Button.Luntic:
                this.LunticButton();
                break;

        } 
    }

    /// <summary>
    /// Called on touch down and while a drag stays inside the collider.
    /// </summary>
    public void ButtonDown()
    {
        if (this.radio)
        {
            this.button_renderer.sprite = this.is_enabled ? this.sprites[1] : this.sprites[3];
        }
        else
        {
            this.button_renderer.sprite = this.sprites[1];
        }
    }

    public void CloseTrolleyUIButton()
    {
        TrolleyController.Instance.toggleUI();
    }

    /// <summary>
    /// Also used by Init and SetButtonState to redraw the button after is_enabled changes.
    /// </summary>
    public void ButtonUp()
    {
        if (this.radio)
        {
            this.button_renderer.sprite = this.is_enabled ? this.sprites[0] : this.sprites[2];
        }
        else
        {
            this.button_renderer.sprite = this.sprites[0];
        }
    }

    /// <summary>
    /// Takes input focus so that later move and up events are tracked even when the finger leaves
    /// the collider.
    /// </summary>
    public override bool OnTouchDown(Vector2 point)
    {
        focus = true;
        InputManager.Instance.SetFocus(this);
        this.ButtonDown();
        return true;
    }

    /// <summary>
    /// Focus is released whatever the position, but the action fires only if the release point lies
    /// inside this collider, so dragging off the button cancels the press.
    /// </summary>
    public override bool OnTouchUp(Vector2 point)
    {
        if (focus)
        {
            focus = false;
            InputManager.Instance.RemoveFocus(this);
            this.ButtonUp();

            if (this.gameObject.GetComponent<Collider2D>().OverlapPoint(point))
            {
                this.OnButtonPress();
            }
        }
        return true;
    }

    /// <summary>
    /// Gives live feedback while the finger is held: the button shows pressed inside the collider
    /// and released outside it.
    /// </summary>
    public override bool OnTouchMove(Vector2 point)
    {
        if (focus)
        {
            if (this.gameObject.GetComponent<Collider2D>().OverlapPoint(point))
            {
                this.ButtonDown();
            }
            else
            {
                this.ButtonUp();
            }

        }
        return true;
    }

    /// <summary>
    /// Clears focus and resets the sprite without calling InputManager.RemoveFocus, unlike
    /// OnTouchUp.
    /// </summary>
    public override bool OnTouchExit(Vector2 point)
    {
        focus = false;
        this.ButtonUp();
        return true;
    }
} //class ButtonController
