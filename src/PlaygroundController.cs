/*
 * Runs one round of the shopping game and its paying step as a state machine, with Process
 * dispatching on gameState. Init builds a random row of shelves, picks task goods from every third
 * shelf starting at index 1, appends clone shelves, and places the checkout and the game bounds at
 * the end of the row. It then animates the task list; a tap starts Playing, where the shop scrolls
 * left until the bounds come on screen. In Paying, bills dropped on the plate are summed against
 * price, and an exact match fades to the result list, which scores the task goods found in the
 * trolley. Release destroys the generated shelves and goods and resets the flags so that Init can
 * run again.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using DG.Tweening;


public class PlaygroundController : BaseController
{
	#region Object links
	/// <summary>
	/// Static handle to the live controller, set in Awake; several methods here reach their own
	/// lists through it as well.
	/// </summary>
	public static PlaygroundController Instance;
	public SkeletonAnimation dadController;
	public SkeletonAnimation cashierController;
	public SkeletonAnimation georgeController;
	public SkeletonAnimation peppaController;
	public SkeletonAnimation momController;

	public AudioClip trolleeyHitAudioClip;
	public AudioClip peppaOhhhAudioClip;
	public AudioClip CheckoutBeepAudioClip;
	public AudioClip throwAwayAudioClip;
	public AudioClip bubblePopAudioClip;
	public AudioClip checkOutBeepSound;
	public AudioClip applauseAudioClip;

	public List<AudioClip> coinDropsAudioClips;
	public List<AudioClip> billCountAudioClips;
	public List<AudioClip> wellDonePepppaAudioclips;
	public List<AudioClip> FamilyLaughingAudioclips;
	public List<AudioClip> music;
	public AudioSource checkOutBeepSource;
	/// <summary>
	/// Animation speed read from dadController by freezeWorld before it zeroes every character;
	/// defrostWorld writes it back, so a freeze must come before each defrost.
	/// </summary>
	public float lastAnimationSpeed;

	public Transform dadTranasform;
	public Transform georgeTranasform;
	public Transform peppaTranasform;
	public Transform checkoutTranasform;

	public Transform MomTransform;

	//GUI Objects
	public GameObject ShoppingGame;
	public GameObject PayingGame;
	public GameObject momResult;
	public GameObject payingPlate;
	public GameObject goodPrefab;
	public GameObject playerGUI;
	public GameObject taskGUI;
	public GameObject ResultPersentTable;
	public GameObject ResultPersentParticles;

	public GameObject taskGUIBackground;
	public GameObject backGroundBound;
	public GameObject trolleyUIBackground;
	public GameObject shop;

	public GameObject CloseTrolleyButton;
	public GameObject speedUpButton;
	public GameObject speedDownButton;
	public GameObject playersGroup;
	public GameObject shelvesGroup;
	public GameObject taskPlaceholderGroup;
	public GameObject taskPapreListPlaceholderGroup;
	public GameObject resultPapreListPlaceholderGroup;
	public GameObject taskPapreListCrossesGroup;
	public GameObject taskPapreListDashesGroup;
	public GameObject taskPapreListQuestionMarkGroup;
	public GameObject taskPaperListGameobject;
	public GameObject taskMomGameobject;
	public GameObject resumeButton;
	public GameObject pausebutton;
	public GameObject GoToCheckOutbutton;
	public GameObject pauseGUI;
	public GameObject fullGui;
	public GameObject finalGui;

	public GameObject scaleUIGameObject;
	public GameObject scalePeppa;
	public GameObject plate;
	public GameObject moneyPrefab;
	public Animator GameScaleAnimator;


	public TextMesh ScreenPriceMesh;
	public TextMesh PercentMesh;
	public TextMesh PercentSignMesh;

	public SpriteRenderer payingPayedAndPriceBG;

	public MeshRenderer ScreenPriceRenderer;
	public MeshRenderer PercentRenderer;
	public MeshRenderer PercentSignRenderer;

	/// <summary>
	/// Amount to pay in the paying step; updateCheckOutPayed compares payed against it.
	/// </summary>
	public int price;
  #endregion

	public enum ShelveTypes {Fruits = 0, Vegetables = 1, Garden = 2, Bottles = 3, Toys = 4,  Shoes = 5, Other = 6};
	public Transform gameBounds;
	public ButtonController soundButton;
	public ButtonController musicButton;

	public List<string> speaches;

	public List<Sprite> allGoodsSpriteNames;
	public List<AudioClip> charactersAudioClips;
	public List<GoodController> allGoodsList;
	public List<GoodController> animatedObjects;
	public List<GoodController> taskGoodsList;
	public List<ShelveController> shelves;
	public List<MoneyController> moneyOnThePlate;
	public List<GameObject> shelvesPrefabs;
	public List<GameObject> taskDashesList;
	public List<GameObject> taskPapreListPlaceholders;
	public List<GameObject> resultPapreListPlaceholders;
	public List<GameObject> taskPapreListCrosses;
	public List<GameObject> taskPapreListDashes;
	public List<GameObject> taskPapreListWritings;
	public List<GameObject> taskPapreListQuestionMarks;
	List<GameObject> taskGoodsPlaceholdersList = new List<GameObject>();
	List<GoodController> dadTaskList = new List<GoodController>();
	List<GoodController> georgeTaskList = new List<GoodController>();
	/// <summary>
	/// Shelf indexes George takes one good from, in rising order, so his targets come past him left
	/// to right as the shop scrolls. Every index must be below shelves.Count.
	/// </summary>
	int[] georgeTaskIndex = new int[] {2, 5, 6, 8, 9};
	/// <summary>
	/// Bill currently being dragged in the paying step; it is only read while isBillCaptured is
	/// true.
	/// </summary>
	public MoneyController activeBill { get; set; }
	/// <summary>
	/// Number of task goods now in the trolley; checkIfTaskComplete shows the go-to-checkout button
	/// when it equals 5 and hides it otherwise.
	/// </summary>
	public int taskGoodsInTrolleyCount { get; set; }
	/// <summary>
	/// Running total of the values of the bills in moneyOnThePlate.
	/// </summary>
	public int payed { get; set; }
	public bool isBillCaptured { get; set; }
	public bool isTouchEnabled { get; set; }
	public float gameSpeed { get; set; }
	public GameStates gameState { get; set; }
	public bool isCheckOutButtonAppeared { get; set; }
	public bool isCheckOutButtonPressed { get; set; }
	public bool isNewBillCreated{get;set;}
	public fullTrolleyAction TrolleyControl;
	public enum fullTrolleyAction {
		PopOutFirst,
		PutBack,
	};
	public enum GameStates
	{
		ShowingTask,
		Playing,
		PlayingOpenUi,
		Paused,
		GameOver,
		CheckOut,
		ShowingResult,
		CheckOutAnimatoin,
		Paying,
	}

	float lastShelvePosition;
	/// <summary>
	/// Local x the scale marker reaches when Peppa stands at the game bounds.
	/// </summary>
	float maxPeppaDist = 12.5f;
	/// <summary>
	/// Distance from Peppa to the bounds at round start, taken in initGUI; updateGameScale divides
	/// by it.
	/// </summary>
	float maxScaleDist;

	/// <summary>
	/// Counts of task lines ticked and crossed by showResult; the final percent is built from them.
	/// </summary>
	int resultGoals;
	int resultFails;
	bool isTaskStarted;
	bool isTaskCompleted;
	bool isResultStarted;
	bool isResultCompleted;
	bool isCheckOutAllowed;


	void Awake()
	{
		// Set before any Init so that other scripts, and this class's own code, can reach the
		// controller through Instance.
		Instance = this;
	}

	/// <summary>
	/// Preloads language sounds keyed by every goods sprite name and by every entry in speaches;
	/// null entries are skipped.
	/// </summary>
	public void LanguageAudioInit()
	{
		foreach (var el in allGoodsSpriteNames) {
				if (el != null) {
					LanguageAudio.Instance.LoadSoundByName (el.name, true, string.Empty);
				}
		}

		foreach (var el in speaches) {
				if (el != null) {
					LanguageAudio.Instance.LoadSoundByName (el, true, string.Empty);
				}
		}
	}

	void locateGoods(GameObject shelve)
	{
		// Asks the shelf's ShelveController to place its goods.
		shelve.GetComponent<ShelveController>().locateGoods();
	}

	/// <summary>
	/// Picks one good from each shelf in georgeTaskIndex for George to grab. Those indexes must be
	/// smaller than shelves.Count. Goods whose names are on the task list are not picked.
	/// </summary>
	void createGeorgeList()
	{
		bool isPossible;
		int goodIndex;
		ShelveController shelveController;
		// One pass per entry of georgeTaskIndex, so George gets as many targets as that array
		// holds.
		for(int i = 0; i < georgeTaskIndex.Length; i++){
			shelveController = shelves[georgeTaskIndex[i]];
		// Draws random goods on the shelf until one's name matches no task good, so George never
		// grabs a good the player has to collect.
		do {
				isPossible = true;
		    goodIndex = UnityEngine.Random.Range(0, shelveController.goodsOnShelve.Count);
			if (taskGoodsList.Count != 0)
			{
				foreach(GoodController good in taskGoodsList)
				{
					if (shelveController.goodsOnShelve[goodIndex].name == good.name)
					{
							isPossible = false;
					}
				}
			}
		  } while (!isPossible);
		  georgeTaskList.Add(shelveController.goodsOnShelve[goodIndex]);
		}
	}

	void updateGeorge()
	{

		// Only the front target is checked each frame; it is removed when reached or when it has
		// been destroyed, which Unity's null check also reports.
		if (georgeTaskList.Count > 0)
		{
		if (georgeTaskList[0] != null)
		{
			// George reacts once the target is within 0.5 world units of him on x, ignoring
			// height.
			if (Mathf.Abs(georgeTaskList[0].transform.position.x-georgeTranasform.position.x) < 0.5f)
			{
				georgeController.jump();
				georgeTaskList[0].touchAction();
				// George rises to the good's height over 0.4 s, then drops back to local y 0.25
				// and resumes normal animation speed.
				georgeController.transform.DOMoveY(georgeTaskList[0].transform.position.y, 0.4f).OnComplete(() => {
					georgeController.transform.DOLocalMoveY(0.25f, 0.4f);
					georgeController.timeScale = 1;
				});
				georgeTaskList.RemoveAt(0);
			}
		}
		else
		{
			georgeTaskList.RemoveAt(0);
		}
		}
	}

	void addExtraShelves()
	{
		// counter picks the source shelf for each clone: 1, 4, 7, 10 and 13 for the first five
		// passes, then shelf 0 on the sixth, so the clones repeat the shelves createTaskList drew
		// from.
		int counter = 1;
		for(int i = 0; i < 6; i++)
		{
			GameObject extraShelve;
			if (i == 5)
			{
			    // Clones take shelf 0's y, z and rotation and sit at the current end of the row.
			    extraShelve = Instantiate(shelves[0].gameObject, new UnityEngine.Vector3(lastShelvePosition, shelves[0].transform.position.y, shelves[0].transform.position.z), shelves[0].transform.rotation);
			}
			else
			{
			    extraShelve = Instantiate(shelves[counter].gameObject, new UnityEngine.Vector3(lastShelvePosition, shelves[0].transform.position.y, shelves[0].transform.position.z), shelves[0].transform.rotation);
			}
			ShelveController extraShelveController = extraShelve.GetComponent<ShelveController>();
			shelves.Add(extraShelveController);
			extraShelve.transform.parent = shelvesGroup.transform;

			foreach (GoodController good in extraShelveController.goodsOnShelve)
			{
				allGoodsList.Add(good);
				// Clone goods have their parent shelf set from the third ancestor of their
				// transform, so they point at the cloned shelf and not at the source.
				good.parentShelve = good.transform.parent.transform.parent.transform.parent.gameObject.GetComponent<ShelveController>();
				good.init();
			}
			extraShelve.transform.localScale = shelves[0].transform.localScale;
			// Each shelf advances the row end by its sprite width less 0.02, so neighbouring
			// shelves overlap slightly and leave no seam.
			lastShelvePosition += extraShelve.GetComponent<SpriteRenderer>().sprite.bounds.size.x - 0.02f;
			counter += 3;
		}

		// The bounds mark the far end of the row; updateCameraMovement, dist and initGUI all
		// measure against them.
		gameBounds.transform.position = new Vector3(lastShelvePosition, 0, 0);
	}

	void createTaskList()
	{

		// Placeholders are collected in their child order, so task good i ends up under the i-th
		// child of taskPlaceholderGroup.
		foreach (Transform placeholder in taskPlaceholderGroup.transform)
		{
			taskGoodsPlaceholdersList.Add(placeholder.gameObject);
		}

		foreach (GameObject dash in taskDashesList)
		{
			dash.transform.localScale = Vector3.zero;
		}

		bool isPossible = true;
		ShelveController shelveController;
		int goodIndex =  UnityEngine.Random.Range(0, allGoodsList.Count);
		int counter = 0;
		// Draws from shelves 1, 4, 7 and so on. This runs before addExtraShelves, so only the
		// random shelves count. showTask and showResult use items 0 to 4, so this loop has to
		// produce at least five.
		for (int i = 1; i < shelves.Count; i += 3)
		{
			shelveController = shelves[i];
			// Rerolls until the chosen name is not already on the task list, so no good appears
			// twice on it.
			do {
					isPossible = true;
					goodIndex =  UnityEngine.Random.Range(0, shelveController.goodsOnShelve.Count);
					if (taskGoodsList.Count != 0)
					{
						foreach(GoodController good in taskGoodsList)
						{
							if (shelveController.goodsOnShelve[goodIndex].name == good.name)
							{

									isPossible = false;
							}
						}
					}
			} while (!isPossible);

			// For heap goods the task icon is looked up by name in the shelf's sprite list instead
			// of taken from the good's own renderer. In both branches the task item is a new
			// instance of goodPrefab that carries only the name and the sprite.
			if (shelveController.goodsOnShelve[goodIndex].isHeap)
			{
				taskGoodsList.Add(Instantiate(goodPrefab).GetComponent<GoodController>());
				taskGoodsList[counter].transform.parent = taskGoodsPlaceholdersList[counter].transform;
				taskGoodsList[counter].transform.localPosition = Vector3.zero;
				taskGoodsList[counter].name = shelveController.goodsOnShelve[goodIndex].name;
				foreach (Sprite goodSprite in shelveController.goodsSpritesList )
				{
					if (taskGoodsList[counter].name == goodSprite.name)
					{
						taskGoodsList[counter].spriteRenderer.sprite = goodSprite;
					}
				}
			}
			else
			{
				taskGoodsList.Add(Instantiate(goodPrefab).GetComponent<GoodController>());
				taskGoodsList[counter].name = shelveController.goodsOnShelve[goodIndex].name;
				taskGoodsList[counter].transform.parent = taskGoodsPlaceholdersList[counter].transform;
				taskGoodsList[counter].transform.localPosition = Vector3.zero;
				taskGoodsList[counter].spriteRenderer.sprite  = shelveController.goodsOnShelve[goodIndex].spriteRenderer.sprite;
			}
			counter++;
		}

		// Task icons can't be clicked, draw on the interface layer and show at 1.4 scale in the
		// task bar.
		foreach(GoodController good in taskGoodsList)
			{
				good.GetComponent<Collider2D>().enabled = false;
				good.spriteRenderer.sortingLayerName = "interface";
				good.transform.localScale = new Vector3(1.4f, 1.4f, 0);
			}
	}

	public void setGameState(PlaygroundController.GameStates state)
	{
		gameState = state;
	}

	public void hideGoToCheckOutButton()
	{
		isCheckOutButtonAppeared = false;
		GoToCheckOutbutton.GetComponent<Collider2D>().enabled = false;
		// Slides the button 4 units right over 0.5 s and restores its aligned position once the
		// slide ends.
		GoToCheckOutbutton.transform.DOLocalMoveX(GoToCheckOutbutton.transform.position.x + 4f, 0.5f).SetEase(Ease.OutBack).OnComplete(() => {
			GoToCheckOutbutton.GetComponent<Alignment>().SetAlignment();
		});
	}

	public void checkIfTaskComplete()
	{
		// Exactly 5 task goods in the trolley brings the button in; any other count takes it back
		// out if it is showing.
		if (taskGoodsInTrolleyCount == 5)
		{
			if (!isCheckOutButtonAppeared)
			{
				initGoToCheckOutButton();
			}
		}
		else
		{
			if (isCheckOutButtonAppeared)
			{
				hideGoToCheckOutButton();
			}
		}
	}

	void initGoToCheckOutButton()
	{
		// Once the player has pressed the button, it is not brought back in this round.
		if (!isCheckOutButtonPressed)
		{
		GoToCheckOutbutton.transform.DOLocalMoveX(GoToCheckOutbutton.transform.position.x - 4, 0.5f).SetEase(Ease.OutBack);
		GoToCheckOutbutton.GetComponent<Animator>().enabled = true;
		GoToCheckOutbutton.GetComponent<Collider2D>().enabled = true;
		GoToCheckOutbutton.SetActive(true);
		isCheckOutButtonAppeared = true;
		}
	}

	public void GoToCheckOut()
	{
		scaleUIGameObject.SetActive(false);
		// Moves the shop by 20 minus the checkout's current x. The speed is reset to 2, the same
		// value Init uses.
		shop.transform.position = new Vector3(shop.transform.position.x - checkoutTranasform.position.x + 20, shop.transform.position.y, shop.transform.position.z);
		gameSpeed = 2;
	}

	public void pause()
	{
		gameState = GameStates.Paused;
		freezeWorld();
		TrolleyController.Instance.freeze();
	}

	public void resume()
	{
		// Resume always returns to Playing, whatever state pause was called from.
		gameState = GameStates.Playing;
		defrostWorld();
		TrolleyController.Instance.defrost();
	}
	/// <summary>
	/// Matches by name and not by reference, because task items are separate prefab instances that
	/// only copy a shelf good's name.
	/// </summary>
	public bool taskContainsItem(GoodController obj)
	{
		foreach(GoodController good in taskGoodsList)
			{
				if (good != null)
				{
					if (good.name == obj.name)
					{
						return true;
					}
				}
			}
		return false;
	}

	/// <summary>
	/// Walks backwards so that RemoveAt never shifts an entry that has not been checked yet.
	/// Destroyed Unity objects compare equal to null and are removed as well.
	/// </summary>
	public static void clearListGaps(List<GoodController> list)
	{
		if (list.Count > 0)
		{
			for(int i = list.Count - 1; i >= 0; i--)
			{
				if (list[i] == null)
				{
					list.RemoveAt(i);
				}
			}
		}
	}

	public void freezeWorld()
	{
		clearListGaps(animatedObjects);

		foreach(GoodController good in animatedObjects)
		{
			if (good != null)
			{
				good.GetComponent<Collider2D>().enabled = false;
				// Goods sitting in a placeholder are at rest, so only goods in flight have their
				// tweens paused.
				if (good.transform.parent.tag != ("placeholder"))
				{
					good.transform.DOTogglePause();
				}
			}
		}

		foreach(GoodController good in allGoodsList)
			{
				if (good != null)
				{
					good.GetComponent<Collider2D>().enabled = false;
				}
			}

		lastAnimationSpeed = dadController.timeScale;
		hideGoToCheckOutButton();

		// Speed 0 halts every character's animation while paused.
		peppaController.timeScale = 0;
		dadController.timeScale = 0;
		georgeController.timeScale = 0;
		cashierController.timeScale = 0;
		momController.timeScale = 0;
	}
	public void defrostWorld()
	{
		clearListGaps(animatedObjects);

		// Task icons are set back to scale 1 over 0.3 s.
		foreach(GoodController good in Instance.taskGoodsList)
		{
			if (good != null)
			{
				good.transform.DOScale(Vector3.one, 0.3f);
			}
		}

		foreach( GoodController good in animatedObjects  )
		{
				if (good != null)
				{
					// Goods that were in flight are not resumed. They are sent back to their shelf
					// through moveBackOnShelve, and only if they still have an origin placeholder.
					if (good.transform.parent.tag != "placeholder" && good.originPlaceHolder != null)
					{
						good.moveBackOnShelve(good);}
					}
		}

		foreach(GoodController good in allGoodsList)
		{
				if (good != null)
				{
						good.GetComponent<Collider2D>().enabled = true;
				}
		}

		// Reevaluates the checkout button, which freezeWorld hid.
		checkIfTaskComplete();
		peppaController.timeScale = lastAnimationSpeed;
		dadController.timeScale = lastAnimationSpeed;
		georgeController.timeScale = lastAnimationSpeed;
		// The cashier always resumes at speed 1; the others take the speed saved by freezeWorld.
		cashierController.timeScale = 1;
		momController.timeScale = lastAnimationSpeed;
	}

	/// <summary>
	/// Resets the HUD for a new round. It must run after addExtraShelves, because maxScaleDist is
	/// read from the bounds' final position.
	/// </summary>
	void initGUI()
	{
		price = 0;
		ScreenPriceMesh.text = "0";
		ScreenPriceRenderer.sortingOrder = 3;
		PercentRenderer.sortingOrder = 5;
		PercentSignRenderer.sortingOrder = 5;
		PercentRenderer.sortingLayerName = "interface";
		PercentSignRenderer.sortingLayerName = "interface";
		ScreenPriceMesh.text = string.Empty;
		payed = 0;

		ResultPersentTable.transform.localScale = Vector3.zero;
		ResultPersentParticles.SetActive(false);
		momResult.SetActive(true);
		isCheckOutAllowed = true;
		isCheckOutButtonPressed = false;

		speedUpButton.GetComponent<Alignment>().SetAlignment();
		speedDownButton.GetComponent<Alignment>().SetAlignment();
		PayingController.Instance.MoneyGUI.GetComponent<Alignment>().SetAlignment();
		pauseGUI.GetComponent<Alignment>().SetAlignment();
		GoToCheckOutbutton.GetComponent<Alignment>().SetAlignment();

		speedUpButton.SetActive(false);
		speedDownButton.SetActive(false);
		GameScaleAnimator.enabled = false;
		pauseGUI.SetActive(false);
		isCheckOutButtonAppeared = false;
		scaleUIGameObject.SetActive(true);
		GoToCheckOutbutton.SetActive(true);
		GoToCheckOutbutton.GetComponent<Collider2D>().enabled = true;
		Instance.pausebutton.GetComponent<Collider2D>().enabled = false;

		soundButton.Init();
		musicButton.Init();

		scalePeppa.transform.localPosition = new Vector3(0,0,-0.01f);
		scalePeppa.transform.localScale = new Vector3(1.264692f, 1.264692f, 1);
		// Peppa's starting distance to the bounds; at this distance updateGameScale puts the
		// marker at x 0.
		maxScaleDist = gameBounds.transform.position.x - peppaTranasform.position.x;

		finalGui.GetComponent<Alignment>().SetAlignment();
		trolleyUIBackground.transform.localScale = Vector3.zero;

		taskGUI.GetComponent<Alignment>().SetAlignment();
		foreach (GameObject dash in taskDashesList)
		{
			dash.transform.localScale = Vector3.zero;
		}

		fullGui.transform.localScale = Vector3.zero;
		Instance.resumeButton.transform.localScale = Vector3.zero;
		Instance.pausebutton.transform.localScale = Vector2.one;
	}

	/// <summary>
	/// Hides the task bar and trolley background and lets the checkout button be pressed again.
	/// </summary>
	void releaseGUI()
	{
		isCheckOutButtonPressed = false;
		taskGUI.GetComponent<Alignment>().SetAlignment();
		trolleyUIBackground.transform.localScale = Vector3.zero;
		foreach (GameObject dash in taskDashesList)
		{
			dash.transform.localScale = Vector3.zero;
		}
	}

	void locateShelvesRandomly()
	{
		// The row starts at the left edge of the screen.
		lastShelvePosition = GetScreen.left;
		int[] placedCount = new int[shelvesPrefabs.Count];

		for(int i = 0; i < placedCount.Length; i++)
		{
			placedCount[i] = 0;
		}
		int shelveIndex;
		// Places shelvesPrefabs.Count * 2 shelves. A prefab is redrawn once it has been placed
		// twice, so each prefab appears exactly twice, in random order; with 7 prefabs that is 14
		// shelves.
		for(int i = 0; i < shelvesPrefabs.Count * 2; i++)
		{
			do
			{
				shelveIndex = UnityEngine.Random.Range(0, placedCount.Length);
			}while(placedCount[shelveIndex] >= 2);
			placedCount[shelveIndex]++;
			GameObject newShelve = Instantiate(shelvesPrefabs[shelveIndex]);
			ShelveController newShelveController = newShelve.GetComponent<ShelveController>();
			shelves.Add(newShelveController);

			// Shelves are laid left to right in list order, so a higher index means further right.
			newShelve.transform.position = new Vector3(lastShelvePosition, 1, 0);
			newShelve.transform.parent = Instance.shelvesGroup.transform;

			lastShelvePosition += newShelve.GetComponent<SpriteRenderer>().sprite.bounds.size.x - 0.02f;
		}
	}

	void initShelves()
	{
		locateShelvesRandomly();
		foreach (ShelveController shelve in shelves)
		{
			shelve.locateGoods();
		}
	}

	void locateCheckOut()
	{
		// Puts the checkout at the row end; Init calls this after addExtraShelves so that it lands
		// after the clones.
		checkoutTranasform.transform.position = new Vector3(lastShelvePosition, checkoutTranasform.transform.position.y, checkoutTranasform.transform.position.z);
	}

	void initPlayersAnimators()
	{
		dadController.walk();
		peppaController.walk();
		georgeController.walk();
		cashierController.walk();

		dadController.timeScale = 1;
		peppaController.timeScale = 1;
		georgeController.timeScale = 1;
		cashierController.timeScale = 1;
		momController.timeScale = 1;
	}

	void releasePlayersAnimators()
	{
		dadController.timeScale = 0;
		peppaController.timeScale = 0;
		cashierController.timeScale = 0;
		georgeController.timeScale = 0;
		momController.timeScale = 0;
	}

	void updateCameraMovement()
	{
		// While the bounds are still right of the screen (viewport x above 1), the shop slides
		// left by gameSpeed units per second. Once they are on screen, the round passes to the
		// checkout animation.
		if (Camera.main.WorldToViewportPoint(gameBounds.transform.position).x > 1)
		{
			shop.transform.position -= new Vector3(Time.deltaTime * gameSpeed, 0, 0);
		}
		else
		{
			gameState = GameStates.CheckOutAnimatoin;
			PayingController.Instance.initCheckoutAnimationScene();
		}
	}

	public void hideGUI()
	{
		speedDownButton.transform.DOMoveY(speedDownButton.transform.position.y + 2, .3f);
		// Speed buttons move up by 2 units and the pause GUI moves down by 2, over 0.3 s.
		speedUpButton.transform.DOMoveY(speedDownButton.transform.position.y + 2, .3f);
		pauseGUI.transform.DOMoveY(pauseGUI.transform.localPosition.y - 2, .3f);
	}

	void initTaskScene()
	{
		foreach (GameObject el in taskPapreListWritings)
		{
			el.transform.localScale = Vector3.zero;
		}
		MomTransform.gameObject.SetActive(true);
		// Mom starts 11 units to the right and the list 12 units down; showTask snaps both to 0.
		taskMomGameobject.transform.localPosition = new Vector3(11, 0, 0);
		taskPaperListGameobject.transform.localPosition = new Vector3(0, -12, 0);

		foreach (Transform placeholder in taskPapreListPlaceholderGroup.transform)
		{
			taskPapreListPlaceholders.Add(placeholder.gameObject);
		}

		// Task goods move from the task bar onto the paper list at scale zero, ready for showTask
		// to pop them in.
		for(int i = 0; i < taskGoodsList.Count; i++)
		{
			taskGoodsList[i].transform.parent = taskPapreListPlaceholders[i].transform;
			taskGoodsList[i].transform.localPosition = Vector3.zero;
			taskGoodsList[i].transform.Rotate(Vector3.zero);
			taskGoodsList[i].transform.localScale = Vector3.zero;
		}
		isTaskCompleted = false;
		taskPaperListGameobject.transform.position = Vector3.zero;

		// Shelf goods can't be touched while the task list is showing.
		foreach(GoodController good in allGoodsList)
		{
			if (good != null)
			{
				good.GetComponent<Collider2D>().enabled = false;
			}
		}

			foreach (Transform placeholder in taskPapreListDashesGroup.transform)
			{
				taskPapreListDashes.Add(placeholder.gameObject);
			}
			foreach (Transform placeholder in taskPapreListQuestionMarkGroup.transform)
			{
				taskPapreListQuestionMarks.Add(placeholder.gameObject);
			}
			foreach (Transform placeholder in taskPapreListCrossesGroup.transform)
			{
				taskPapreListCrosses.Add(placeholder.gameObject);
			}

			foreach (GameObject dash in taskPapreListDashes)
			{
				dash.transform.localScale = Vector3.zero;
			}

			foreach (GameObject questionMark in taskPapreListQuestionMarks)
			{
				questionMark.transform.localScale = Vector3.zero;
			}

			foreach (GameObject cross in taskPapreListCrosses)
			{
				cross.transform.localScale = Vector3.zero;
			}

		showTask();

	}

	void showTask()
	{
		// The first call starts a chain of 0.4 s pop-ins, items 0 to 4 one after another, with a
		// writing line scaled in after each. Later calls do nothing until the chain sets
		// isTaskCompleted.
		if (!isTaskStarted)
		{
			isTaskStarted = true;
			taskPaperListGameobject.transform.localPosition = Vector3.zero;
			taskMomGameobject.transform.localPosition = Vector3.zero;
			AudioController.PlayStream(GameManager.Instance.environmentAudioSource, bubblePopAudioClip, false );
			taskGoodsList[0].transform.DOScale(new Vector3(1.8f, 1.8f, 1.8f), 0.4f).SetEase(Ease.OutBack).OnComplete(() => {
				AudioController.PlayStream(GameManager.Instance.environmentAudioSource, bubblePopAudioClip, false );
				taskPapreListWritings[0].transform.DOScale(new Vector3(1.6f, 1.6f, 1), 0.2f);
				taskGoodsList[1].transform.DOScale(new Vector3(1.8f, 1.8f, 1.8f), 0.4f).SetEase(Ease.OutBack).OnComplete(() => {
					AudioController.PlayStream(GameManager.Instance.environmentAudioSource, bubblePopAudioClip, false );
					// The spoken line is played only if a sound with that name was loaded.
					if (LanguageAudio.Instance.GetSoundByName("We have 5 things on the list", true) != null)
					{
						AudioController.PlayStream(GameManager.Instance.speachWellDone, LanguageAudio.Instance.GetSoundByName("We have 5 things on the list", true), false);
					}
					taskPapreListWritings[1].transform.DOScale(new Vector3(1.6f, 1.6f, 1), 0.2f);
					taskGoodsList[2].transform.DOScale(new Vector3(1.8f, 1.8f, 1.8f), 0.4f).SetEase(Ease.OutBack).OnComplete(() => {
						AudioController.PlayStream(GameManager.Instance.environmentAudioSource, bubblePopAudioClip, false );
						taskPapreListWritings[2].transform.DOScale(new Vector3(1.6f, 1.6f, 1), 0.2f);

						taskGoodsList[3].transform.DOScale(new Vector3(1.8f, 1.8f, 1.8f), 0.4f).SetEase(Ease.OutBack).OnComplete(() => {
							AudioController.PlayStream(GameManager.Instance.environmentAudioSource, bubblePopAudioClip, false );
							taskPapreListWritings[3].transform.DOScale(new Vector3(1.6f, 1.6f, 1), 0.2f);

							taskGoodsList[4].transform.DOScale(new Vector3(1.8f, 1.8f, 1.8f), 0.4f).SetEase(Ease.OutBack).OnComplete(() => {
								taskPapreListWritings[4].transform.DOScale(new Vector3(1.6f, 1.6f, 1), 0.2f);
								isTaskCompleted = true;
							});
						});
				});
			});
		});
		}
		else if (isTaskCompleted)
		{
			// A mouse click or the start of a first touch dismisses the list and starts play.
			if ((Input.GetMouseButtonDown(0))||(Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began))
			{
				initPlayersAnimators();

				pauseGUI.SetActive(true);
				speedUpButton.SetActive(true);
				speedDownButton.SetActive(true);

				pausebutton.GetComponent<Collider2D>().enabled = true;

				// Each task good flies back to its task-bar placeholder over 0.5 s. Every tween's
				// end sets Playing, so play begins when the first one finishes.
				for (int i = 0; i < taskGoodsList.Count; i++)
				{
					taskGoodsList[i].transform.parent = taskGoodsPlaceholdersList[i].transform;
					taskGoodsList[i].transform.DOLocalMove(Vector3.zero, 0.5f);
					taskGoodsList[i].transform.DORotate(Vector3.zero, 0.5f);
					taskGoodsList[i].transform.DOScale(Vector3.one, 0.5f).OnComplete(() => {
						gameState = GameStates.Playing;
					});
				}

				foreach (GoodController good in Instance.allGoodsList)
					{
						if (good != null)
						{
							good.GetComponent<Collider2D>().enabled = true;
						}
					}

				taskPaperListGameobject.transform.DOMoveY(-20, .3f);
				taskMomGameobject.transform.DOMoveY(-20, .3f);
				}
		}
	}

	public void initResult()
	{

		// Result placeholders are collected in child order; index i receives task good i, and
		// later trolley good i.
		foreach (Transform placeholder in resultPapreListPlaceholderGroup.transform)
		{
			resultPapreListPlaceholders.Add(placeholder.gameObject);
		}

		GoodController extraItem;
		for(int i = 0; i < taskGoodsList.Count; i++)
		{
			taskGoodsList[i].transform.parent = resultPapreListPlaceholders[i].transform;
			taskGoodsList[i].transform.localPosition = Vector3.zero;
			taskGoodsList[i].transform.Rotate(Vector3.zero);
			taskGoodsList[i].transform.localScale = Vector3.zero;
		}

		// Finds the first trolley good whose name is on no task line and appends it as a sixth
		// entry, which showResult always marks with a cross. The break keeps it to one extra
		// entry.
		for(int i = 0; i < TrolleyController.Instance.goodsInTrolley.Count; i++)
		{
			extraItem = TrolleyController.Instance.goodsInTrolley[i];
			foreach (GoodController task in taskGoodsList)
			{
				if (task.name == TrolleyController.Instance.goodsInTrolley[i].name)
				{
					extraItem = null;
					break;
				}
			}
			if (extraItem != null)
			{
				taskGoodsList.Add(extraItem);
				break;
			}
		}

		hideGoToCheckOutButton();
		MomTransform.gameObject.SetActive(false);
		foreach (GameObject el in taskPapreListWritings)
		{
			el.transform.localScale = Vector3.zero;
		}
		pauseGUI.SetActive(false);
		// Nothing in the trolley or on the shelves can be touched while the result is shown.
		TrolleyController.Instance.GetComponent<Collider2D>().enabled = false;

		foreach(GoodController good in allGoodsList)
		{
				if (good != null)
				{
						good.GetComponent<Collider2D>().enabled = false;
				}
		}

		taskPaperListGameobject.transform.DOLocalMove(Vector3.zero, 0.4f);
		taskMomGameobject.transform.DOLocalMove(Vector3.zero, 0.4f);//Show UI process
		// After the task bar moves off, each trolley good is moved under the result placeholder at
		// its own trolley index at scale zero, drawn on the interface layer.
		taskGUI.transform.DOMoveY(10, 0.3f).OnComplete(() => {
				for (int i = 0; i < TrolleyController.Instance.goodsInTrolley.Count; i++)
				{
					TrolleyController.Instance.goodsInTrolley[i].transform.parent = resultPapreListPlaceholders[i].transform;
					TrolleyController.Instance.goodsInTrolley[i].transform.localPosition = Vector3.zero;
					TrolleyController.Instance.goodsInTrolley[i].transform.Rotate(0,0,0);
					TrolleyController.Instance.goodsInTrolley[i].transform.localScale = Vector3.zero;
					TrolleyController.Instance.goodsInTrolley[i].GetComponent<SpriteRenderer>().sortingLayerName = "interface";
					TrolleyController.Instance.goodsInTrolley[i].GetComponent<SpriteRenderer>().sortingOrder = 4;
				}
		});
		PayingController.Instance.MoneyGUI.transform.DOLocalMoveY((PayingController.Instance.MoneyGUI.transform.position.y - 3), 0.8f).SetEase(Ease.OutBack);

		dadController.stand();
		peppaController.stand();
		speedUpButton.SetActive(false);
		speedDownButton.SetActive(false);

	}

	void showResult()
	{
		// Like showTask, the first call runs a chain over items 0 to 4, and later calls wait for
		// isResultCompleted.
		if (!isResultStarted)
		{
			isResultStarted = true;
			momResult.SetActive(false);
			finalGui.GetComponent<Alignment>().SetAlignment();
			AudioController.PlayStream(GameManager.Instance.environmentAudioSource, bubblePopAudioClip, false );
			taskGoodsList[0].transform.DOScale(new Vector3(1.8f, 1.8f, 1.8f), 0.4f).SetEase(Ease.OutBack).OnComplete(() => {
				AudioController.PlayStream(GameManager.Instance.environmentAudioSource, bubblePopAudioClip, false );
				// A task line counts as done if any trolley good shares its name: a tick adds to
				// resultGoals, a cross to resultFails.
				if (isCompleteTask(0))
				{
					taskPapreListDashes[0].transform.DOScale(new Vector3(2, 2, 2), 0.3f);
					resultGoals ++;
				}
				else
				{
					taskPapreListCrosses[0].transform.DOScale(new Vector3(2, 2, 2), 0.3f);
					resultFails ++;
				}
				taskGoodsList[1].transform.DOScale(new Vector3(1.8f, 1.8f, 1.8f), 0.4f).SetEase(Ease.OutBack).OnComplete(() => {
					AudioController.PlayStream(GameManager.Instance.environmentAudioSource, bubblePopAudioClip, false );
					if (isCompleteTask(1))
					{
						taskPapreListDashes[1].transform.DOScale(new Vector3(2, 2, 2), 0.3f);
						resultGoals ++;
					}
					else
					{
						taskPapreListCrosses[1].transform.DOScale(new Vector3(2, 2, 2), 0.3f);
						resultFails ++;
					}
					taskGoodsList[2].transform.DOScale(new Vector3(1.8f, 1.8f, 1.8f), 0.4f).SetEase(Ease.OutBack).OnComplete(() => {
						AudioController.PlayStream(GameManager.Instance.environmentAudioSource, bubblePopAudioClip, false );

						if (isCompleteTask(2))
						{
							taskPapreListDashes[2].transform.DOScale(new Vector3(2, 2, 2), 0.3f);
							resultGoals ++;
						}
						else
						{
							taskPapreListCrosses[2].transform.DOScale(new Vector3(2, 2, 2), 0.3f);
							resultFails ++;
						}
						taskGoodsList[3].transform.DOScale(new Vector3(1.8f, 1.8f, 1.8f), 0.4f).SetEase(Ease.OutBack).OnComplete(() => {
							AudioController.PlayStream(GameManager.Instance.environmentAudioSource, bubblePopAudioClip, false );
							if (isCompleteTask(3))
							{
								taskPapreListDashes[3].transform.DOScale(new Vector3(2, 2, 2), 0.3f);
								resultGoals ++;
							}
							else
							{
								taskPapreListCrosses[3].transform.DOScale(new Vector3(2, 2, 2), 0.3f);
								resultFails ++;
							}
							taskGoodsList[4].transform.DOScale(new Vector3(1.8f, 1.8f, 1.8f), 0.4f).SetEase(Ease.OutBack).OnComplete(() => {
								if (isCompleteTask(4))
								{
									taskPapreListDashes[4].transform.DOScale(new Vector3(2, 2, 2), 0.3f);
									resultGoals ++;
								}
								else
								{
									taskPapreListCrosses[4].transform.DOScale(new Vector3(2, 2, 2), 0.3f);
									resultFails ++;
								}
								// A sixth entry exists only when initResult found a trolley good
								// that was not on the list; it is always counted as a fail.
								if (taskGoodsList.Count == 6)
								{
									if (taskGoodsList[5] != null)
									{
										taskGoodsList[5].transform.parent = resultPapreListPlaceholders[5].transform;
										taskGoodsList[5].transform.localPosition = Vector3.zero;
										taskGoodsList[5].transform.localScale = Vector3.zero;
										taskGoodsList[5].transform.Rotate(Vector3.zero);
										taskGoodsList[5].transform.DOScale(new Vector3(1.8f, 1.8f, 1.8f), 0.4f).SetEase(Ease.OutBack).OnComplete(() => {
											taskPapreListCrosses[5].transform.DOScale(new Vector3(2, 2, 2), 0.3f).SetEase(Ease.OutBack).OnComplete(() => {
												AudioController.PlayStream(GameManager.Instance.environmentAudioSource, bubblePopAudioClip, false );
											});
											resultFails ++;
											isResultCompleted = true;
										});
									}
								}
								else
								{
									isResultCompleted = true;
								}
							});
						});
					});
				});
			});
		}
		else if (isResultCompleted)
		{
			// Leaving ShowingResult makes this branch run only once.
			gameState = GameStates.GameOver;
			// Each tick is worth 20 and each cross costs 10. For example, 4 ticks, 1 miss and 1
			// extra good give 80 - 20 = 60. Anything of 10 or below is shown as 10.
			int resultPercent = resultGoals * 20 - resultFails*10;
			if (resultPercent > 10)
			{
				PercentMesh.text = resultPercent.ToString();
			}
			else
			{
				PercentMesh.text = "10";
			}
			// Particles appear only for exactly 100, which means five ticks and no extra good.
			if (resultPercent == 100)
			{
				DOVirtual.DelayedCall(0.4f, () => { ResultPersentParticles.SetActive(true); });
			}
			ResultPersentTable.transform.DOScale(Vector3.one, 0.2f);
			// Applause and the spoken praise need more than 70, so 4 ticks and 1 miss (80 - 10 =
			// 70) get none.
			if (resultPercent > 70)
			{
				AudioController.PlayStream(GameManager.Instance.environmentAudioSource, applauseAudioClip, false);
				AudioController.PlayStream(GameManager.Instance.speachWellDone, LanguageAudio.Instance.GetSoundByName("Well Done", true) , false);
			}
			finalGui.transform.DOLocalMoveY(2.6f, 1);
		}
	}

	/// <summary>
	/// Positive while Peppa is left of the bounds; it shrinks toward 0 as the shop scrolls.
	/// </summary>
	float dist()
	{
		return gameBounds.transform.position.x - peppaTranasform.position.x;
	}

	bool isCompleteTask(int taskIndex)
	{
		foreach(GoodController good in TrolleyController.Instance.goodsInTrolley)
		{
			if (taskGoodsList[taskIndex].name == good.name)
			{
				return true;
			}
		}
		return false;
	}

	void updateGameScale()
	{
		// The marker moves from 0 to maxPeppaDist as dist falls from maxScaleDist to 0. With 12.5,
		// the marker passes 9 once dist drops below 28% of the start distance, which starts the
		// scale animation.
		scalePeppa.transform.localPosition = new Vector3(maxPeppaDist - ((dist() / maxScaleDist) * maxPeppaDist), 0, -0.01f);
		if (scalePeppa.transform.localPosition.x > 9)
		{
			GameScaleAnimator.enabled = true;
		}
	}

	void releaseTaskResultScene()
	{
		// Empties the lists that initTaskScene fills and resets the show flags, so the next
		// showTask and showResult start their chains again.
		taskPapreListDashes.Clear();
		taskPapreListQuestionMarks.Clear();
		taskPapreListCrosses.Clear();

		isTaskCompleted = false;
		isTaskStarted = false;
		isResultCompleted = false;
		isResultStarted = false;

	}

	void createCheckOutBeep()
	{
		// playCheckoutBeep is called by name every 2 s after a 2 s delay; renaming that method
		// would stop the beeps. Release cancels the calls.
		InvokeRepeating("playCheckoutBeep", 2, 2);
	}

	public void updateCheckOutPayed()
	{
		PayingController.Instance.payingGUIPayedMesh.text = payed.ToString();
		// An exact match blocks every money collider and celebrates. Then a fade chain switches
		// from PayingGame back to ShoppingGame, and 1 s after the second fade it enters
		// ShowingResult and calls initResult.
		if(payed == price)
		{
			foreach (MoneyController money in PayingController.Instance.allMoney)
			{
				money.GetComponent<Collider2D>().enabled = false;
			}
			AudioController.PlayStream(GameManager.Instance.speachWellDone, LanguageAudio.Instance.GetSoundByName("Well Done", true) , false );
			AudioController.PlayStream(GameManager.Instance.DruzhokAudioSource, applauseAudioClip, false);
			PayingController.Instance.payingPayedAndPriceBG.color = Color.green;
			PayingController.Instance.payingSignMesh.text = "=";
			GameManager.Instance.fadeScreen.SetActive(true);
			Callback callback1 = delegate {
				ShoppingGame.SetActive(true);
				PayingGame.SetActive(false);
				finalGui.GetComponent<Alignment>().SetAlignment();

				ManagerGoogle.Instance.ShowSmallBanner();
				Callback callback2 = delegate {
					GameManager.Instance.fadeScreen.SetActive(false);
					DOVirtual.DelayedCall(1f, () => {
						gameState = GameStates.ShowingResult;
						initResult();
					});
				};
				GEffects.Fade(GameManager.Instance.fadeScreen, 1, 1, 0, 0, null, callback2 );
			};
			GEffects.Fade(GameManager.Instance.fadeScreen, 1, 0, 1, 0, null, callback1 );
		}
		else if (payed < price)
		{
			payingPayedAndPriceBG.color = Color.yellow;
			PayingController.Instance.payingSignMesh.text = "<";
		}
		else if (payed > price)
		{
			payingPayedAndPriceBG.color = Color.red;
			PayingController.Instance.payingSignMesh.text = ">";
		}
	}





	void updateActiveBill()
	{
		if (isBillCaptured)
		{
			if (activeBill != null)
			{
				activeBill.gameObject.transform.position = new Vector3(InputManager.Instance.GetTouchPosition().x, InputManager.Instance.GetTouchPosition().y, 0);
			}

			// The drag ends when no finger is down or when a second finger lands.
			if ((Input.touchCount == 0)||(Input.touchCount > 1))
			{
				isBillCaptured = false;
				activeBill.GetComponent<Collider2D>().enabled = true;
				// Dropping off the plate sends the bill back and, if it had been counted, takes
				// its value off. For example, with 5 and 2 on the plate (payed 7), dragging the 2
				// away leaves 5.
				if (!payingPlate.GetComponent<Collider2D>().OverlapPoint(InputManager.Instance.GetTouchPosition()))
				{
					activeBill.moveBack();
					if (isBillOnThePlate(activeBill))
					{
						payed -=  activeBill.value;
						PayingController.Instance.payingGUIPayedMesh.text = payed.ToString();
						moneyOnThePlate.Remove(activeBill);
					}
					activeBill = null;
				 }
				else
				{
					// Values 1 and 2 play a coin drop and other values a bill sound, each chosen
					// at random from its list.
					if (activeBill.value == 1 || activeBill.value == 2)
					{
						AudioController.PlayStream(GameManager.Instance.environmentAudioSource, coinDropsAudioClips[UnityEngine.Random.Range(0, coinDropsAudioClips.Count)], false);
					}
					else
					{
						AudioController.PlayStream(GameManager.Instance.environmentAudioSource, billCountAudioClips[UnityEngine.Random.Range(0, billCountAudioClips.Count)], false);
					}
					// A bill already on the plate is not counted again when it is dropped on the
					// plate a second time.
					if (!isBillOnThePlate(activeBill))
					{
						payed += activeBill.value;
						PayingController.Instance.payingGUIPayedMesh.text = payed.ToString();
						moneyOnThePlate.Add(activeBill);
					}
					activeBill = null;
				}
				// Updates the colour and the sign against price after each drop.
				updateCheckOutPayed();
			}
		}
	}

	bool isBillOnThePlate(MoneyController bill)
	{
		foreach(MoneyController billOnPlate in moneyOnThePlate)
		{
			// Checks for the same bill object, not for an equal value.
			if (billOnPlate.Equals(bill))
			{
				return true;
			}
		}
		return false;
	}

	private void playCheckoutBeep()
	{
		if ( AudioController.IsSoundsEnabled())
		{
			// Beeps only once the marker is past 9, the same point where the scale animation
			// starts, and only while Playing.
			if (scalePeppa.transform.localPosition.x > 9 && gameState == GameStates.Playing) {
				AudioController.PlayStream(GameManager.Instance.environmentAudioSource, checkOutBeepSound, false );
			}
		}
	}

 public override void Init()
 {
	 // Language sounds are reloaded from scratch on each Init.
	 LanguageAudio.Instance.ReleaseLanguageSounds();
	 LanguageAudio.Instance.Init();
	 LanguageAudioInit();
	 pausebutton.GetComponent<Collider2D> ().enabled = true;
	 ShoppingGame.SetActive(true);
	PayingGame.SetActive(false);
	isBillCaptured = false;
	moneyOnThePlate.Clear();
	gameSpeed = 2;
	resultGoals = 0;
	resultFails = 0;
	taskGoodsInTrolleyCount = 0;
	gameState = GameStates.ShowingTask;
	shop.transform.position = Vector3.zero;
	TrolleyController.Instance.init();
 	// The order matters. Task goods are picked from the random shelves before addExtraShelves
 	// appends its clones. The checkout and the bounds wait for the final row end. George's picks
 	// exclude the task names. initGUI reads the bounds' position, and initTaskScene starts the
 	// task chain last.
 	initShelves();
	createTaskList();
	addExtraShelves();
	locateCheckOut();
	createCheckOutBeep();
	createGeorgeList();
	initGUI();
	initTaskScene();
	AudioController.PlayMusic(GameManager.Instance.music,  music[UnityEngine.Random.Range(0,music.Count)] , true);
	ManagerGoogle.Instance.LoadInterstitialAd();
	ManagerGoogle.Instance.ShowSmallBanner();
 }

 public override void Release()
 {
	 isCheckOutButtonAppeared = false;
	 releaseGUI();
	CancelInvoke("playCheckoutBeep");
	 GoToCheckOutbutton.GetComponent<Animator>().enabled = false;
	print("release");
	shop.transform.position = Vector3.zero;
	// Shelves and goods are destroyed and the lists are cleared, so the next Init rebuilds the row
	// from empty lists.
	foreach (ShelveController shelve in shelves)
	{
		Destroy(shelve.gameObject);
	}
	shelves.Clear();
	foreach (GoodController good in allGoodsList)
	{
		if (good != null)
		{
			Destroy(good.gameObject);
		}
	}
	allGoodsList.Clear();
	foreach (GoodController good in taskGoodsList)
	{
		// Task items are destroyed separately from allGoodsList.
		Destroy(good.gameObject);
	}
	animatedObjects.Clear();
	taskGoodsList.Clear();
	dadTaskList.Clear();
	georgeTaskList.Clear();
	releasePlayersAnimators();
	TrolleyController.Instance.release();
	releaseTaskResultScene();

 }

 public override void Process()
 {
	 // A back request leaves for the menu before any state work runs this frame.
	 if(GameManager.Instance.IsLayoutBack){
		 GameManager.Instance.IsLayoutBack = false;
	     GameManager.Instance.LayoutTransition(GameManager.Scenes.Menu);
		 return;
	 }
	 // States with no case here, such as PlayingOpenUi and CheckOut, do nothing each frame, and
	 // neither do Paused, CheckOutAnimatoin or GameOver.
	 switch (gameState) {
	 case GameStates.Playing:
		 updateCameraMovement();
 		 updateGeorge();
		 updateGameScale();
		 break;
	 case GameStates.Paused:
		 break;
	 case GameStates.ShowingTask:
	     showTask();
		 break;
	 case GameStates.ShowingResult:
		 showResult();
		 break;
	 case GameStates.CheckOutAnimatoin:
	     break;
	 case GameStates.GameOver:
		 break;
	 case GameStates.Paying:
	     // While paying, the only per-frame work is dragging and dropping bills.
	     updateActiveBill();
		 break;
	 }
 }
}
