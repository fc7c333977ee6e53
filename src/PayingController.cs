/*
 * Drives checkout. initCheckoutAnimationScene locks input, gathers bag placeholders and sends each
 * trolley good along the conveyor one second apart, with a cashier beep for each good and a drop
 * onto a random bag spot. One second after the last good lands, initPayingScene enables the money,
 * resets the paid/price display, and after another second calls check. check swaps the shopping
 * game for the paying game behind a fade. An empty trolley goes straight to the result state
 * instead.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class PayingController : MonoBehaviour {

    public static PayingController Instance;
	public SpriteRenderer payingPayedAndPriceBG;
	public TextMesh payingGUIPayedMesh;
	public TextMesh payingGUIPriceMesh;
	public TextMesh payingSignMesh;
    public GameObject MoneyGUI;
    public Transform ConvayerLane;
    public Transform bagsTransform;
	public List<Transform> bagsPlaceholders;
    public List<MoneyController> allMoney;

    /// <summary>
    /// Shared draw-order counter that MoneyController increments on each touch, so the most
    /// recently touched money is drawn on top.
    /// </summary>
    public int lastZ = 4;

    void Awake() {

        Instance = this;
        
    }
    
	/// <summary>
	/// This is the cashier's scan: the button animation, then the beep that adds to the price. The
	/// idle loop is queued so the cashier returns to it after the button press.
	/// </summary>
	void beep() {
		
		PlaygroundController.Instance.cashierController.state.SetAnimation( 0, "ButtonDown", false);
        PlaygroundController.Instance.cashierController.state.AddAnimation(0, "HandsUp_Idle", true, 0f);
        PlaygroundController.Instance.cashierController.GetComponent<CharactersAnimatorController>().beep();
	}
	
	public Transform getRandomPlaceholder() {
		// Random.Range with ints excludes the upper bound, giving an index from 0 to Count-1. The
		// list needs at least one placeholder.
		return bagsPlaceholders[Random.Range( 0, bagsPlaceholders.Count) ];
	}
	
	void initPayingScene() {
		
		// enable all money
		foreach( MoneyController money in allMoney ) {
			// Money colliders are switched on here, which is when the money becomes touchable.
			money.GetComponent<Collider2D>().enabled = true;
		}
		
		ManagerGoogle.Instance.HideSmallBanner();
		PlaygroundController.Instance.setGameState(PlaygroundController.GameStates.Paying );
        payingPayedAndPriceBG.color = Color.yellow;
		payingGUIPayedMesh.text = "0";
		payingGUIPriceMesh.text = PlaygroundController.Instance.price.ToString();
		// The display starts with 0 paid against the full price.
		payingSignMesh.text = "<";
		
		TrolleyController.Instance.GetComponent<Collider2D>().enabled = false;
		
		GameManager.Instance.fadeScreen.SetActive( true );

        PlaygroundController.Instance.isCheckOutButtonPressed = true;
		
		PlaygroundController.Instance.GoToCheckOutbutton.SetActive( false );

        // Waits 1 s before the fade into the paying game begins.
        DOVirtual.DelayedCall(1, check);
    }

    void check() {

        // callback1 is passed to the first Fade on fadeScreen. The scene swap happens between the
        // two fades, and callback2 deactivates fadeScreen only after the second fade ends.
        Callback callback1 = () => {
            
            PlaygroundController.Instance.ShoppingGame.SetActive( false );
            PlaygroundController.Instance.PayingGame.SetActive( true );
            PlaygroundController.Instance.finalGui.transform.DOLocalMoveY( 2.6f, 1 );
            PlaygroundController.Instance.peppaController.stand();
            PlaygroundController.Instance.dadController.stand();
            
            ManagerGoogle.Instance.ShowFullscreenBanner();
            
            MoneyGUI.transform.DOMoveY( MoneyGUI.transform.position.y + 3, 0.5f ).SetEase( Ease.OutBack ).OnComplete( delegate {
                
                // The spoken prompt plays only if the current language has a clip with that name.
                if( LanguageAudio.Instance.GetSoundByName( "Please pay the money" ) != null ) {
                    AudioController.PlayStream( GameManager.Instance.speachWellDone, LanguageAudio.Instance.GetSoundByName( "Please pay the money" ) );
                }
                
            });
            
            Callback callback2 = () => {
                
                GameManager.Instance.fadeScreen.SetActive( false );

            };
            
            GEffects.Fade( GameManager.Instance.fadeScreen, 0.5f, 1f, 0f, 0f, null, callback2);
            
        };

        GEffects.Fade( GameManager.Instance.fadeScreen, 0.5f, 0f, 1f, 0f, null, callback1);

    }
	
	public void initCheckoutAnimationScene() {
		
		PlaygroundController.Instance.pausebutton.GetComponent<Collider2D>().enabled = false;
		// Rebuilt on every call from the direct children of bagsTransform, since enumerating a
		// Transform yields its children.
		bagsPlaceholders = new List<Transform>();
		foreach( Transform placeholder in bagsTransform ) {
			bagsPlaceholders.Add( placeholder );
		}
		
		PlaygroundController.Instance.hideGoToCheckOutButton();

        // Snaps all money back to its origins before paying starts.
        Instance.release();
		
		PlaygroundController.Instance.hideGUI();

        TrolleyController.Instance.GetComponent<Collider2D>().enabled = false;

        PlaygroundController.Instance.isCheckOutButtonAppeared = true;
        foreach (GoodController good in PlaygroundController.Instance.animatedObjects) {
            if (good != null) {
                good.GetComponent<Collider2D>().enabled = false;
            }
        }
       
        foreach (GoodController good in PlaygroundController.Instance.allGoodsList) {
            if (good != null) {
                good.GetComponent<Collider2D>().enabled = false;
            }
        }

        PlaygroundController.Instance.dadController.stand();
        PlaygroundController.Instance.peppaController.stand();

		PlaygroundController.Instance.taskGUI.transform.DOMoveY( 10f, 0.3f );
		
		PlaygroundController.Instance.cashierController.state.SetAnimation( 0, "HandsUp", false);
        PlaygroundController.Instance.cashierController.state.AddAnimation(0, "HandsUp_Idle", true, 0f);
		// The cashier's animations run at double speed while scanning and are reset to 1 in the
		// final callback.
		PlaygroundController.Instance.cashierController.timeScale = 2f;
		
		float delay = 0.5f;
		
		// With no goods, the loop below does nothing, so initPayingScene is never reached from
		// this method.
		if( TrolleyController.Instance.goodsInTrolley.Count == 0 ) {
			
			PlaygroundController.Instance.setGameState(PlaygroundController.GameStates.ShowingResult );
			PlaygroundController.Instance.initResult();
			
		}

		int count = 0;
		
		foreach( GoodController good in TrolleyController.Instance.goodsInTrolley ) {
			
			// The good takes the conveyor's z so it is drawn at the conveyor's depth.
			good.transform.position = new Vector3( good.transform.position.x, good.transform.position.y, ConvayerLane.transform.position.z );
			
			good.transform.DORotate(Vector3.zero, 1).SetDelay( delay );
			
			good.transform.DOMoveX( ConvayerLane.transform.position.x - 3 , 1).SetDelay( delay );
			
			// Each good rises to this transform's y + 2 and beeps 1.3 s after that rise ends. It
			// then drops onto the lane, raised by 0.3 of its sprite height, slides 7 units right
			// over 1.8 s and falls into a bag.
			good.transform.DOMoveY( this.transform.position.y + 2, 0.5f ).SetDelay(delay).OnComplete( delegate {
				
				DOVirtual.DelayedCall( 1.3f, delegate {
					beep();
				} );
				
					good.transform.DOMoveY( ConvayerLane.transform.position.y + good.spriteRenderer.sprite.bounds.size.y*0.3f, 0.5f ).SetEase( Ease.InBack ).OnComplete( delegate {
						
						
						good.transform.DOMoveX( good.transform.position.x + 7, 1.8f ).SetEase( Ease.Linear ).OnComplete( delegate {
							
							
							good.transform.DOMoveX( getRandomPlaceholder().position.x, 0.5f );
							
							// getRandomPlaceholder is called separately for x and for each y, so a
							// good may land on a mix of several placeholders' coordinates.
							good.transform.DOMoveY( getRandomPlaceholder().position.y + 4, 0.25f ).SetEase( Ease.InBack ).OnComplete( delegate { 
								
								good.transform.DOMoveY( getRandomPlaceholder().position.y, 0.25f ).SetEase( Ease.InBack );
								
								// count is shared by every closure and rises as each good lands.
								// When it reaches the trolley's count, the last good has arrived,
								// and paying starts 1 s later.
								if( ++count == TrolleyController.Instance.goodsInTrolley.Count ) {
									
									
									DOVirtual.DelayedCall( 1, delegate {
									
										print( "is going to init PayingScene" );
										
										PlaygroundController.Instance.cashierController.timeScale = 1f;
										
										PlaygroundController.Instance.cashierController.state.SetAnimation( 0, "HandsDown", false);
                                        PlaygroundController.Instance.cashierController.state.AddAnimation(0, "Walk_Idle", true, 0f);
		
										initPayingScene();
									} );
								}
							});
							
						} );
					});
				
			});
			
			// Staggers start times: three goods begin at 0.5 s, 1.5 s and 2.5 s.
			delay += 1f;
		}
	}

    public void release() {
        foreach( MoneyController money in allMoney ) {
            // An instant snap, unlike moveBack's 0.2 s tween.
            money.transform.position = money.origin.position;
        }
    }
}
