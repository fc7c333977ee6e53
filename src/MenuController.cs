/*
 * Runs the main menu's entrance. Init first hides and resets the buttons, logos and doors. On the
 * first menu load of a session it plays a long timed intro: doors slide open, the logo drops in,
 * barboskins spins in, and the buttons pop up at 7 s. On later loads the buttons pop in quickly,
 * each with a bubble sound, and menu music starts at once. GameManager.Instance.isMenuLoaded picks
 * the branch and is set true at the end of Init. Release sets isPlayBtnPressed to stop the intro's
 * delayed menu music, and Process quits the app when GameManager reports a back request.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class MenuController : BaseController {
	public static MenuController Instance;
    public GameObject flagPannel;
    public List<ButtonController> flags;
	public GameObject car;
	public GameObject leftDoor;
	public GameObject rightDoor;
	public GameObject particles2;
	public GameObject particles1;
    public GameObject logo;
    public GameObject OBTAVEL_logo;
	public GameObject barboskins;
	public GameObject menuGUI;
    public GameObject playButton;
	public GameObject musicButton;
	public GameObject soundButton;
	public GameObject MoreGamesButton;
	public GameObject LunticButton;
	public GameObject purchaseButton;
    public AudioClip intro;
    public AudioClip bubblePop;
    public AudioClip FamilyLaughingAudioclip;
    public AudioClip menuMusicAudioclip;
	private bool isPlayBtnPressed;
    public ButtonController sounds_btn;
    public ButtonController music_btn;

    void Awake() {
        Instance = this;
    }
	
	public override void Init() {
		
        ManagerGoogle.Instance.HideSmallBanner();
		
        AudioController.SetMusicVolume(1f);

        sounds_btn.Init();
        music_btn.Init();

        // The logo starts inactive at zero scale. Both branches later activate it, scale it to
        // 0.5, and enable its Animator only in OnComplete, so the animation starts after it has
        // grown in.
        OBTAVEL_logo.transform.localScale = Vector2.zero;
        OBTAVEL_logo.SetActive(false);

		Languages.Instance.Init();
		LanguageAudio.Instance.Init();
		
		// The doors start closed at their local origin. The intro slides them to x = -1 and x = 1
		// over 4 s after a 1 s delay.
		leftDoor.transform.localPosition = Vector2.zero;
        rightDoor.transform.localPosition = Vector2.zero;
		
		// Cleared here so that the intro's delayed menu music can play unless Release runs before
		// it fires.
		isPlayBtnPressed = false;
		
		// Buttons start at zero scale so that the DOScale tweens to one pop them into view with an
		// OutBack overshoot.
		playButton.transform.localScale = Vector3.zero;
		LunticButton.transform.localScale = Vector3.zero;
		MoreGamesButton.transform.localScale = Vector3.zero;
		sounds_btn.transform.localScale = Vector3.zero;
		music_btn.transform.localScale = Vector3.zero;
		purchaseButton.transform.localScale = Vector3.zero;
		
		// First-load timeline: the logo moves from y = 9 to 5.4 between 2 s and 5 s, particles1
		// turns on at 4 s, barboskins grows and spins from 5 s to 6 s, and every button pops from
		// 7 s to 7.5 s.
		if( !GameManager.Instance.isMenuLoaded ) {
			
			AudioController.PlayMusic( GameManager.Instance.music, intro );
			
			logo.transform.position = Vector3.up * 9f;
			logo.transform.DOMoveY( 5.4f, 3f ).SetDelay( 2 );

			barboskins.transform.localScale = Vector2.zero;
			
			DOVirtual.DelayedCall( 4, delegate {
				particles1.SetActive( true );
			} );

			// FastBeyond360 keeps the full 6120 degrees, which is 17 turns in one second, instead
			// of reducing the target to an equivalent angle.
			barboskins.transform.DORotate( new Vector3( 0, 0, 6120 ), 1f, RotateMode.FastBeyond360 ).SetDelay( 5f ).SetEase( Ease.Linear );
            barboskins.transform.DOScale( Vector2.one, 1f ).SetDelay( 5f ).SetEase( Ease.InExpo ).OnComplete(delegate {
				particles2.SetActive( true );
			} );
			
			leftDoor.transform.DOLocalMoveX( -1f, 4f ).SetDelay( 1f ).SetEase( Ease.InOutQuad );
			rightDoor.transform.DOLocalMoveX( 1f, 4f ).SetDelay( 1f ).SetEase( Ease.InOutQuad );
			
			// OnPlay fires when the delayed tween actually starts, at about 7 s. This ties the
			// laughter, the pop sound and the logo animators to the moment the play button
			// appears.
			playButton.transform.DOScale( Vector3.one, 0.5f ).SetDelay( 7.0f ).SetEase( Ease.OutBack ).OnPlay( delegate {
				
				
					AudioController.PlayStream( GameManager.Instance.dadAudioSource, FamilyLaughingAudioclip );
					AudioController.PlayStream( GameManager.Instance.DruzhokAudioSource, bubblePop );
				
				
				playButton.GetComponent<Animator>().enabled = true;
                logo.GetComponent<Animator>().enabled = true;
                OBTAVEL_logo.SetActive( true );
                OBTAVEL_logo.transform.DOScale( new Vector3( 0.5f, 0.5f, 1f ), 0.3f ).OnComplete( delegate {
                    OBTAVEL_logo.GetComponent<Animator>().enabled = true;
                } );
                
			}).OnComplete( delegate {
				// A zero-length DOMove to the current position acts only as a 3 s timer. Menu
				// music therefore starts at about 10.5 s, unless Release has set isPlayBtnPressed
				// by then.
				transform.DOMove( transform.position, 0 ).OnComplete( delegate {
					if( !isPlayBtnPressed ) {
						AudioController.PlayMusic( GameManager.Instance.music, menuMusicAudioclip, true );	
					}
				}).SetDelay( 3f );

			});
			
			soundButton.transform.DOScale( Vector3.one, 0.5f ).SetDelay( 7.0f ).SetEase( Ease.OutBack );
			
			musicButton.transform.DOScale( Vector3.one, 0.5f ).SetDelay( 7.0f ).SetEase( Ease.OutBack );
			
			LunticButton.transform.DOScale( Vector3.one, 0.5f ).SetDelay( 7.0f ).SetEase( Ease.OutBack );
			
			MoreGamesButton.transform.DOScale( Vector3.one, 0.5f ).SetDelay( 7.0f ).SetEase( Ease.OutBack );
			
			purchaseButton.transform.DOScale( Vector3.one, 0.5f ).SetDelay( 7.0f ).SetEase( Ease.OutBack );
			
		} else {
			
			
			
            // Return visits skip the intro. Buttons pop in staggered: music at 0.5 s, sound at 0.8
            // s, purchase, Luntic and MoreGames at 1.3 s, and play at 1.5 s. Each plays bubblePop
            // on environmentAudioSource as it starts.
            OBTAVEL_logo.SetActive( true );
            OBTAVEL_logo.transform.DOScale( new Vector3( 0.5f, 0.5f, 1f ), 0.3f ).OnComplete( delegate {
                OBTAVEL_logo.GetComponent<Animator>().enabled = true;
            } );
			
			playButton.transform.DOScale( Vector3.one, 0.5f ).SetDelay( 1.5f ).SetEase( Ease.OutBack ).OnPlay( delegate {
				
				
				AudioController.PlayStream( GameManager.Instance.environmentAudioSource, bubblePop );
				
				
			});
			
			soundButton.transform.DOScale( Vector3.one, 0.5f ).SetDelay( 0.8f ).SetEase( Ease.OutBack ).OnPlay( delegate {
				
				AudioController.PlayStream( GameManager.Instance.environmentAudioSource, bubblePop );
				
			});
			
			musicButton.transform.DOScale( Vector3.one, 0.5f ).SetDelay( 0.5f ).SetEase( Ease.OutBack ).OnPlay( delegate {
				
				AudioController.PlayStream( GameManager.Instance.environmentAudioSource, bubblePop );
				
			});
			
			purchaseButton.transform.DOScale( Vector3.one, 0.5f ).SetDelay( 1.3f ).SetEase( Ease.OutBack ).OnPlay( delegate {
				
				AudioController.PlayStream( GameManager.Instance.environmentAudioSource, bubblePop );
				
			});
			
			LunticButton.transform.DOScale( Vector3.one, 0.5f ).SetDelay( 1.3f ).SetEase( Ease.OutBack ).OnPlay( delegate {
				
				AudioController.PlayStream( GameManager.Instance.environmentAudioSource, bubblePop );
				
			});
			
			MoreGamesButton.transform.DOScale( Vector3.one, 0.5f ).SetDelay( 1.3f ).SetEase( Ease.OutBack ).OnPlay( delegate {
				
				AudioController.PlayStream( GameManager.Instance.environmentAudioSource, bubblePop );
				
			});

            AudioController.PlayMusic( GameManager.Instance.music, menuMusicAudioclip, true );

		}
		
		// Set after both branches, so every later Init in the session takes the short path.
		GameManager.Instance.isMenuLoaded = true;
		
    }
	
	public override void Release() {
		
		// Marks play as pressed, so the intro's pending music callback skips PlayMusic.
		isPlayBtnPressed = true;
		
		if( !GameManager.Instance.isMenuLoaded ) {
			
			// Runs only while isMenuLoaded is still false, that is, if Release comes before Init
			// has set it.
			car.transform.localPosition = new Vector3( -12f , -5f, 0 );
		}
	}
	
	public override void Process() {
		
		// Polled on every Process call. The flag is cleared before Application.Quit so the request
		// is handled once.
		if( GameManager.Instance.IsLayoutBack ) {
			
			GameManager.Instance.IsLayoutBack = false;
			
			Application.Quit();
		}
		
		
	}

}
