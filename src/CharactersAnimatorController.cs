/*
 * Drives one character's Animator through bool parameters and plays its audio clips on shared
 * GameManager audio sources. backToIdle clears the bools for the current Character kind, and the
 * random action methods call it first so that only one new state is set. beep also adds a random
 * amount to PlaygroundController's price and refreshes the price text.
 */
using DG.Tweening;
using UnityEngine;

public class CharactersAnimatorController : MonoBehaviour {

    /// <summary>
    /// Picks which Animator bools backToIdle clears and which audio source laughter uses. Mom and
    /// CgeckOut have no case in either method.
    /// </summary>
    public enum Character
    {
        Peppa,
        Dad,
        George,
        Mom,
        Cashier,
        CgeckOut,
        PayedGUI
    }
    public Character characterType;
    public Animator animator { get; set; }

    //Audio
    public AudioClip CheckOutAudioclip;
    public AudioClip laughterAudioclip;
    public AudioClip gruntingAudioclip;
    public AudioClip thisWayAudioclip;


    // Use this for initialization
    void Awake () {
        // Set in Awake, so every other method that uses animator depends on Awake having run.
        animator = GetComponent<Animator>();

    


	}
    /// <summary>
    /// Random.Range with ints excludes the upper bound, so each beep adds between 3 and 9 to price
    /// before the text is redrawn.
    /// </summary>
    public void beep()
    {
        AudioController.PlayStream(GameManager.Instance.environmentAudioSource, CheckOutAudioclip, false);
        PlaygroundController.Instance.price += Random.Range(3, 10);
        PlaygroundController.Instance.ScreenPriceMesh.text = PlaygroundController.Instance.price.ToString();
     
    }
    public void peppaThisWay()
    {
        AudioController.PlayStream(GameManager.Instance.DruzhokAudioSource, thisWayAudioclip, false);
    }
    /// <summary>
    /// Unlike randomAction, this also clears isJumping for every kind. Dad and George then have a 1
    /// in 2 chance of laughing.
    /// </summary>
    public void randomObligatoryAction()
    {      
            backToIdle();
        animator.SetBool("isJumping", false);
                switch (this.characterType)
                {
                    case Character.Dad:
                    case Character.George:
                        int randAction = Random.Range(0, 2);
                        switch (randAction)
                        {
                            case 0:
                            break;
                            case 1:
                                animator.SetBool("isLaughing", true);
                                break;   
                        }
                        break;

                }

     
        
    }
    /// <summary>
    /// The first kind rolls 0 to 11: a 5 sets thisWay and a 7 sets laughing, each with a 1 in 12
    /// chance; otherwise it stays idle. Dad and George roll 0 to 14 and laugh only on 1, a 1 in 15
    /// chance.
    /// </summary>
    public void randomAction()
    {    
        backToIdle();                
                switch (this.characterType)
                {
            case Character.Peppa:
                int randAction = Random.Range(0, 12);
                if (randAction == 5)
                {
                    animator.SetBool("thisWay", true);
                    animator.SetBool("isGrunting", false);
                    animator.SetBool("isLaughing", false);
                }
                if (randAction == 7)
                {
                    animator.SetBool("thisWay", false);
                    animator.SetBool("isGrunting", false);
                    animator.SetBool("isLaughing", true);
                }
                break;
                    case Character.Dad:
                    case Character.George:
                        // randAction was declared in the first case section. Switch sections share
                        // one scope, so this section reuses the variable and assigns it before
                        // reading it.
                        randAction = Random.Range(0, 15);
                        switch (randAction)
                        {
                            case 0:
                            break;
                            case 1:
                                animator.SetBool("isLaughing", true);
                                break;         
                        }
                        break;

                }

        
        
    }
    public void grunt()
    {

    }

    /// <summary>
    /// Each kind clears only the bools its own controller uses. Kinds without a case, such as Mom,
    /// are left unchanged.
    /// </summary>
    public void backToIdle()
    {
        switch (this.characterType)
        {
            case Character.Peppa:
                animator.SetBool("isGrunting", false);
                animator.SetBool("isLaughing", false);
            animator.SetBool("thisWay", false);
                break;
            case Character.Dad:
                animator.SetBool("isLaughing", false);
                animator.SetBool("isGrunting", false);
                animator.SetBool("isJumping", false);
                break;
            case Character.George:
                animator.SetBool("isGrunting", false);
                animator.SetBool("isLaughing", false);
            animator.SetBool("isJumping", false);
            break;
            case Character.Cashier:
                animator.SetBool("ButtonPress", false);
                animator.SetBool("PlateOut", false);
            break;
            case Character.PayedGUI:
                animator.SetBool("TooMuch", false);
                    break;
        }
    }

    public void plateOut()
    {
        animator.SetBool("PlateOut", true);
        animator.SetBool("GetReady", false);
    }
    /// <summary>
    /// Sets isStand without clearing it anywhere in this class. backToIdle does not reset it.
    /// </summary>
    public void stand()
    {
        animator.SetBool("isStand", true);
        animator.SetBool("isGrunting", false);
        animator.SetBool("isLaughing", false);
        animator.SetBool("isJumping", false);
    }

    /// <summary>
    /// Sends the clip to the audio source that belongs to that character. Other kinds play nothing.
    /// </summary>
    public void laughter()
    {
        switch (characterType)
        {
            case CharactersAnimatorController.Character.Dad:
                AudioController.PlayStream(GameManager.Instance.dadAudioSource, laughterAudioclip, false);
                break;
            case CharactersAnimatorController.Character.Peppa:
                AudioController.PlayStream(GameManager.Instance.DruzhokAudioSource, laughterAudioclip, false);
                break;
            case CharactersAnimatorController.Character.George:
                AudioController.PlayStream(GameManager.Instance.MalyshAudioSource, laughterAudioclip, false);
                break;
        }
    }
    /// <summary>
    /// Cleared again by backToIdle for Dad and George, and by randomObligatoryAction for every
    /// kind.
    /// </summary>
    public void jump()
    {
        animator.SetBool("isJumping", true);
    }




}
