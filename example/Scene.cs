/*
 * Builds, inside Host.Load, the object tree the game's components expect. It creates a camera at z
 * -10 and a GameManager object holding the audio sources, the fade screen and the two layouts.
 * Small factory helpers create named GameObjects at local positions and attach sprites, colliders,
 * buttons, characters, text meshes and audio clips. The object names are the ones Person matches
 * when tapping. The playground also builds an inactive Prefabs root holding a good prefab and one
 * shelf prefab per row of Goods. The order of the layouts list matters, because GameManager
 * indexes it with the Scenes enum.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene the engine would load, with blank placeholders: named objects with 1-unit sprites
/// and colliders, wired as the inspector would wire them.
/// </summary>
public static class Scene
{
    /// <summary>
    /// One flag button is built for each entry, and the same list is given to the Languages
    /// component.
    /// </summary>
    public static readonly string[] Languages = { "English", "Russian" };
    /// <summary>
    /// Seven rows of three goods; the row index, cast to PlaygroundController.ShelveTypes, names
    /// each shelf prefab, and only row 0 is built as heaps.
    /// </summary>
    static readonly string[][] Goods =
    {
        new[] { "Apple", "Banana", "Pear" }, new[] { "Carrot", "Tomato", "Potato" }, new[] { "Shovel", "Rake", "Bucket" },
        new[] { "Milk", "Juice", "Water" }, new[] { "Ball", "Doll", "Teddy" }, new[] { "Boots", "Sneakers", "Slippers" },
        new[] { "Soap", "Brush", "Towel" }
    };
    /// <summary>
    /// This one clip is shared as the click sound of every button.
    /// </summary>
    static readonly AudioClip click = Clip("click");

    public static void Build()
    {
        Host.Load(() =>
        {
            // With the camera at z -10, a smaller z is nearer the camera; InputManager and
            // Person.Find both prefer the smaller z.
            Obj("Main Camera", null, 0, 0, -10).AddComponent<Camera>();
            GameObject manager = Obj("GameManager", null, 0, 0);
            GameManager game = manager.AddComponent<GameManager>();
            manager.AddComponent<InputManager>();
            manager.AddComponent<Languages>().names = new List<string>(Languages);
            manager.AddComponent<LanguageAudio>();
            game.music = Source("Music", manager);
            game.environmentAudioSource = Source("Environment", manager);
            game.DruzhokAudioSource = Source("Druzhok", manager);
            game.MalyshAudioSource = Source("Malysh", manager);
            game.dadAudioSource = Source("Dad", manager);
            game.speachWellDone = Source("Speech", manager);
            // The fade screen is 18 by 10 units at z -9, in front of the other objects. It starts
            // inactive, and GameManager.LayoutTransition switches it on only while fading.
            game.fadeScreen = Sprite("FadeScreen", manager, 0, 0, -9, 18, 10);
            game.fadeScreen.SetActive(false);
            // Index 0 must be the menu and index 1 the playground, because GameManager.openLayout
            // uses layouts[(int)scene].
            game.layouts = new List<BaseController> { Menu(), Playground() };
        });
    }

    static MenuController Menu()
    {
        GameObject root = Obj("Menu", null, 0, 0);
        MenuController menu = root.AddComponent<MenuController>();
        menu.car = Sprite("Car", root, -4, -3);
        // Each door gets its own parent named "Doors", offset half a unit to either side, so the
        // two parents share a name.
        menu.leftDoor = Sprite("LeftDoor", Obj("Doors", root, -0.5f, 0), 0, 0);
        menu.rightDoor = Sprite("RightDoor", Obj("Doors", root, 0.5f, 0), 0, 0);
        menu.particles1 = Obj("Particles1", root, 0, 3);
        menu.particles2 = Obj("Particles2", root, 0, 1.5f);
        menu.particles1.SetActive(false);
        menu.particles2.SetActive(false);
        menu.logo = Sprite("Logo", root, 0, 5.4f);
        menu.logo.AddComponent<Animator>().enabled = false;
        menu.barboskins = Sprite("Family", root, 0, 1.5f);
        menu.playButton = Button("Play", root, 0, -2, ButtonController.Button.Play).gameObject;
        menu.playButton.AddComponent<Animator>().enabled = false;
        // Radio buttons get four sprites instead of two; see Button.
        menu.sounds_btn = Button("Sounds", root, -7.5f, -4, ButtonController.Button.Sounds, true);
        menu.music_btn = Button("Music", root, -6, -4, ButtonController.Button.Music, true);
        menu.soundButton = menu.sounds_btn.gameObject;
        menu.musicButton = menu.music_btn.gameObject;
        menu.MoreGamesButton = Button("MoreGames", root, 7.5f, -4, ButtonController.Button.MoreGames).gameObject;
        menu.LunticButton = Button("OtherApp", root, 6, -4, ButtonController.Button.Luntic).gameObject;
        menu.purchaseButton = Button("Purchase", root, 7.5f, 4, ButtonController.Button.Purchase).gameObject;
        menu.OBTAVEL_logo = Button("Developer", root, -7.5f, 2.5f, ButtonController.Button.OBTAVEL).gameObject;
        menu.OBTAVEL_logo.AddComponent<Animator>().enabled = false;
        Button("Language", root, -7.5f, 4, ButtonController.Button.ChooseLanguage);
        menu.flagPannel = Obj("Flags", root, 0, 1, -1);
        // The flag panel starts at zero scale, so it takes no space on the screen.
        menu.flagPannel.transform.localScale = Vector3.zero;
        foreach (string language in Languages)
        {
            // The x position is computed before the flag is added, so English sits at -1.5 and
            // Russian at 1.5. The colliders start disabled, so the flags can't be touched yet.
            ButtonController flag = Button(language, menu.flagPannel, menu.flags.Count * 3 - 1.5f, 0, ButtonController.Button.Flag);
            flag.GetComponent<Collider2D>().enabled = false;
            menu.flags.Add(flag);
        }
        // The number is the clip length in seconds; Clip defaults to 1.
        menu.intro = Clip("intro", 10);
        menu.bubblePop = Clip("bubble pop");
        menu.FamilyLaughingAudioclip = Clip("family laughing");
        menu.menuMusicAudioclip = Clip("menu music", 30);
        return menu;
    }

    static PlaygroundController Playground()
    {
        GameObject root = Obj("Playground", null, 0, 0);
        PlaygroundController play = root.AddComponent<PlaygroundController>();
        // The paying controller shares the playground root with the playground controller.
        PayingController paying = root.AddComponent<PayingController>();
        play.trolleeyHitAudioClip = Clip("trolley hit");
        play.throwAwayAudioClip = Clip("throw away");
        play.bubblePopAudioClip = Clip("bubble pop");
        play.checkOutBeepSound = Clip("checkout beep");
        play.applauseAudioClip = Clip("applause", 2);
        play.coinDropsAudioClips = new List<AudioClip> { Clip("coin drop 1"), Clip("coin drop 2") };
        play.billCountAudioClips = new List<AudioClip> { Clip("bill count 1"), Clip("bill count 2") };
        play.music = new List<AudioClip> { Clip("shop music 1", 60), Clip("shop music 2", 60) };
        play.speaches = new List<string> { "Well Done", "Please pay the money", "We have 5 things on the list" };

        play.ShoppingGame = Obj("ShoppingGame", root, 0, 0);
        play.shop = Obj("Shop", play.ShoppingGame, 0, 0);
        play.shelvesGroup = Obj("Shelves", play.shop, 0, 0);
        play.gameBounds = Obj("Bounds", play.shop, 0, 0).transform;
        GameObject checkout = Obj("Checkout", play.shop, 0, 0);
        play.checkoutTranasform = checkout.transform;
        // The conveyor is a 6 by 0.5 sprite with the conveyor's transform.
        paying.ConvayerLane = Sprite("Conveyor", checkout, 3, -1.5f, 0, 6, 0.5f).transform;
        play.cashierController = Character("Cashier", checkout, 2, -0.5f);
        CharactersAnimatorController cashier = play.cashierController.gameObject.AddComponent<CharactersAnimatorController>();
        cashier.characterType = CharactersAnimatorController.Character.Cashier;
        cashier.CheckOutAudioclip = Clip("cash register beep");
        play.ScreenPriceMesh = Text("Price", checkout, 1, 1);
        play.ScreenPriceRenderer = play.ScreenPriceMesh.GetComponent<MeshRenderer>();
        paying.bagsTransform = Obj("Bags", checkout, 8, -2).transform;
        // Three bags sit at local x -1, 0 and 1 under the bags transform.
        for (int i = 0; i < 3; i++) Obj("Bag" + i, paying.bagsTransform.gameObject, i - 1, 0);

        // The players' group sits at z -1, in front of the shop at z 0.
        play.playersGroup = Obj("Players", play.ShoppingGame, 0, -2.75f, -1);
        play.dadController = Character("Dad", play.playersGroup, -7, 0.25f);
        play.georgeController = Character("George", play.playersGroup, -5.5f, 0.25f);
        play.peppaController = Character("Peppa", play.playersGroup, -4, 0.25f);
        play.georgeTranasform = play.georgeController.transform;
        play.peppaTranasform = play.peppaController.transform;
        GameObject trolley = Sprite("Trolley", play.playersGroup, -1.5f, 0.25f);
        trolley.AddComponent<BoxCollider2D>().size = new Vector2(2, 1.5f);
        TrolleyController trolleyController = trolley.AddComponent<TrolleyController>();
        // Six trolley places form a 3 by 2 grid. i % 3 gives x of -0.7, 0 or 0.7, and i / 3 gives
        // y of 0.1 or 0.8; for example, i = 4 is at (0, 0.8).
        for (int i = 0; i < 6; i++) trolleyController.placeholders.Add(Placeholder("TrolleyPlace" + i, trolley, i % 3 * 0.7f - 0.7f, i / 3 * 0.7f + 0.1f).transform);

        GameObject gui = Obj("GUI", play.ShoppingGame, 0, 0, -5);
        play.pausebutton = Button("Pause", gui, 8, 4.3f, ButtonController.Button.Pause).gameObject;
        // Pause and Resume are built at the same spot, so both exist at once.
        play.resumeButton = Button("Resume", gui, 8, 4.3f, ButtonController.Button.Resume).gameObject;
        // Aligned buttons start at local (0, 0). Alignment.SetAlignment later places them at a
        // viewport point plus a world offset: here 1 unit left of and 1 unit above the
        // bottom-right corner.
        play.speedUpButton = Aligned(Button("SpeedUp", gui, 0, 0, ButtonController.Button.SpeedUp).gameObject, 1, 0, -1, 1);
        play.speedDownButton = Aligned(Button("SpeedDown", gui, 0, 0, ButtonController.Button.SpeedDown).gameObject, 1, 0, -2.2f, 1);
        // The viewport point (1, 0.5) is the middle of the right edge, so the offset of 2 places
        // this button 2 units beyond the screen.
        play.GoToCheckOutbutton = Aligned(Button("GoToCheckOut", gui, 0, 0, ButtonController.Button.GoToCheckOut).gameObject, 1, 0.5f, 2, 0);
        play.GoToCheckOutbutton.AddComponent<Animator>();
        // The pause panel sits at the bottom centre, half a unit lower.
        play.pauseGUI = Aligned(Obj("PauseGUI", gui, 0, 0), 0.5f, 0, 0, -0.5f);
        Button("PauseMenu", play.pauseGUI, -1, 0, ButtonController.Button.Menu);
        Button("PauseRestart", play.pauseGUI, 1, 0, ButtonController.Button.Restart);
        play.soundButton = Button("PauseSounds", play.pauseGUI, -2.5f, 0, ButtonController.Button.Sounds, true);
        play.musicButton = Button("PauseMusic", play.pauseGUI, 2.5f, 0, ButtonController.Button.Music, true);
        // The task strip hangs from the top-left corner, 1.5 units right and 0.7 units down.
        play.taskGUI = Aligned(Obj("TaskGUI", gui, 0, 0), 0, 1, 1.5f, -0.7f);
        play.taskPlaceholderGroup = Obj("TaskPlaces", play.taskGUI, 0, 0);
        // Five task slots are spaced 1.2 units apart, each with an empty place and a dash 0.5
        // below it. Person.Show reads these dashes by index.
        for (int i = 0; i < 5; i++)
        {
            Obj("TaskPlace" + i, play.taskPlaceholderGroup, i * 1.2f, 0);
            play.taskDashesList.Add(Sprite("TaskDash" + i, play.taskGUI, i * 1.2f, -0.5f));
        }
        play.scaleUIGameObject = Sprite("ProgressBar", gui, 0, 4.5f, 0, 12.5f, 0.3f);
        play.GameScaleAnimator = play.scaleUIGameObject.AddComponent<Animator>();
        play.scalePeppa = Sprite("ProgressMarker", play.scaleUIGameObject, 0, 0);
        play.trolleyUIBackground = Sprite("TrolleyPanel", gui, 0, 0, 2, 8, 5);
        Button("CloseTrolley", play.trolleyUIBackground, 3, 2, ButtonController.Button.CloseTrolleyUI);
        play.fullGui = Obj("FullGUI", gui, 0, 0);

        play.taskPaperListGameobject = Sprite("TaskSheet", gui, 0, 0, 1, 8, 4);
        play.taskPapreListPlaceholderGroup = Obj("SheetPlaces", play.taskPaperListGameobject, 0, 0);
        play.taskPapreListDashesGroup = Obj("SheetDashes", play.taskPaperListGameobject, 0, 0);
        play.taskPapreListQuestionMarkGroup = Obj("SheetQuestions", play.taskPaperListGameobject, 0, 0);
        play.taskPapreListCrossesGroup = Obj("SheetCrosses", play.taskPaperListGameobject, 0, 0);
        play.resultPapreListPlaceholderGroup = Obj("ResultPlaces", play.taskPaperListGameobject, 0, 0);
        // Six columns at x = i * 1.4 - 3 give -3, -1.6, -0.2, 1.2, 2.6 and 4. Only the first five
        // get a place, writing, dash and question mark, while all six get a cross and a result
        // place.
        for (int i = 0; i < 6; i++)
        {
            float x = i * 1.4f - 3;
            if (i < 5)
            {
                Obj("SheetPlace" + i, play.taskPapreListPlaceholderGroup, x, 1);
                play.taskPapreListWritings.Add(Sprite("Writing" + i, play.taskPaperListGameobject, x, 0));
                Sprite("SheetDash" + i, play.taskPapreListDashesGroup, x, -1);
                Sprite("SheetQuestion" + i, play.taskPapreListQuestionMarkGroup, x, -1);
            }
            Sprite("SheetCross" + i, play.taskPapreListCrossesGroup, x, -1);
            Obj("ResultPlace" + i, play.resultPapreListPlaceholderGroup, x, 1);
        }
        play.taskMomGameobject = Obj("TaskMom", gui, 0, 0);
        play.momController = Character("Mom", play.taskMomGameobject, -6, -1);
        play.MomTransform = play.momController.transform;
        play.momResult = Sprite("MomResult", gui, -6, -1);

        // The final panel starts 8 units below the bottom centre.
        play.finalGui = Aligned(Obj("FinalGUI", gui, 0, 0), 0.5f, 0, 0, -8);
        Button("ResultMenu", play.finalGui, -1, -1.8f, ButtonController.Button.Menu);
        Button("ResultRestart", play.finalGui, 1, -1.8f, ButtonController.Button.Restart);
        play.ResultPersentTable = Sprite("ResultTable", play.finalGui, 5, 0);
        play.PercentMesh = Text("Percent", play.ResultPersentTable, 0, 0);
        play.PercentRenderer = play.PercentMesh.GetComponent<MeshRenderer>();
        play.PercentSignRenderer = Text("PercentSign", play.ResultPersentTable, 0.5f, 0).GetComponent<MeshRenderer>();
        play.ResultPersentParticles = Obj("ResultParticles", play.finalGui, 5, 0);

        play.PayingGame = Obj("PayingGame", root, 0, 0);
        play.payingPlate = Sprite("Plate", play.PayingGame, 2, -0.5f, 0, 3, 1.5f);
        play.payingPlate.AddComponent<BoxCollider2D>().size = new Vector2(3, 1.5f);
        // The same renderer is stored on both the playground and the paying controller.
        play.payingPayedAndPriceBG = paying.payingPayedAndPriceBG = Sprite("PayBoard", play.PayingGame, -4, 2, 0, 4, 2).GetComponent<SpriteRenderer>();
        paying.payingGUIPayedMesh = Text("Paid", play.PayingGame, -5, 2);
        paying.payingSignMesh = Text("Sign", play.PayingGame, -4, 2);
        paying.payingGUIPriceMesh = Text("PriceToPay", play.PayingGame, -3, 2);
        paying.MoneyGUI = Aligned(Obj("MoneyGUI", play.PayingGame, 0, 0, -2), 0.5f, 0, 0, -1.5f);
        // Each name is the kind, then the value, then an optional letter that only keeps duplicate
        // names apart.
        string[] money = { "Coin1", "Coin2", "Coin2b", "Bill5", "Bill5b", "Bill10", "Bill10b", "Bill10c", "Bill10d" };
        for (int i = 0; i < money.Length; i++)
        {
            GameObject item = Sprite(money[i], paying.MoneyGUI, i * 1.5f - 6, 0);
            // Money colliders start disabled, so no coin or bill can be touched at first.
            item.AddComponent<BoxCollider2D>().enabled = false;
            MoneyController controller = item.AddComponent<MoneyController>();
            // Substring(4) drops "Coin" or "Bill", and TrimEnd drops the trailing b, c or d. For
            // example, "Bill10b" becomes "10b", then "10", then 10. A name outside this pattern
            // makes int.Parse throw.
            controller.value = int.Parse(money[i].Substring(4).TrimEnd('b', 'c', 'd'));
            // The origin is a sibling at the same spot, not a child, so it stays put when the
            // money item moves.
            controller.origin = Obj(money[i] + "Origin", paying.MoneyGUI, i * 1.5f - 6, 0).transform;
            paying.allMoney.Add(controller);
        }

        GameObject prefabs = Obj("Prefabs", null, 0, 0);
        // The Prefabs root has no parent and is inactive, so everything built under it is inactive
        // and belongs to neither layout.
        prefabs.SetActive(false);
        play.goodPrefab = Sprite("Good", prefabs, 0, 0);
        play.goodPrefab.AddComponent<BoxCollider2D>();
        play.goodPrefab.AddComponent<GoodController>();
        for (int s = 0; s < Goods.Length; s++)
        {
            // The shelf is named after its row's enum value and drawn as a 4 by 3 sprite.
            GameObject shelve = Sprite(((PlaygroundController.ShelveTypes)s).ToString(), prefabs, 0, 0, 0, 4, 3);
            ShelveController controller = shelve.AddComponent<ShelveController>();
            GameObject level = Obj("Level", shelve, 0, 0);
            for (int g = 0; g < 3; g++)
            {
                // Each good sits at (0, 0) inside a tagged place at x -1.2, 0 or 1.2, so
                // GoodController.init records that place as the spot it returns to.
                GameObject good = Sprite(Goods[s][g], Placeholder("Place" + g, level, g * 1.2f - 1.2f, 0), 0, 0);
                good.AddComponent<BoxCollider2D>();
                GoodController goodController = good.AddComponent<GoodController>();
                goodController.isHeap = s == 0;
                if (goodController.isHeap)
                {
                    // A heap shows a sprite named with " heap" on the shelf, and the shelf keeps
                    // the plain sprite for the single item.
                    good.GetComponent<SpriteRenderer>().sprite = new Sprite(Goods[s][g] + " heap");
                    controller.goodsSpritesList.Add(new Sprite(Goods[s][g]));
                }
                controller.goodsOnShelve.Add(goodController);
                // The plain sprite of every good goes here, 21 in all across the seven rows.
                play.allGoodsSpriteNames.Add(new Sprite(Goods[s][g]));
            }
            play.shelvesPrefabs.Add(shelve);
        }
        return play;
    }

    static GameObject Obj(string name, GameObject parent, float x, float y, float z = 0)
    {
        GameObject g = new GameObject(name);
        // The parent is set before the local position, so x, y and z are relative to the parent;
        // with no parent, they are world coordinates.
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    static GameObject Sprite(string name, GameObject parent, float x, float y, float z = 0, float width = 1, float height = 1)
    {
        GameObject g = Obj(name, parent, x, y, z);
        // The sprite takes the object's name and is width by height units, 1 by 1 unless given.
        g.AddComponent<SpriteRenderer>().sprite = new Sprite(name, width, height);
        return g;
    }

    static GameObject Placeholder(string name, GameObject parent, float x, float y)
    {
        GameObject g = Obj(name, parent, x, y);
        // The "placeholder" tag marks slots that goods or trolley contents are placed into.
        g.tag = "placeholder";
        return g;
    }

    static GameObject Aligned(GameObject g, float screenX, float screenY, float offsetX, float offsetY)
    {
        Alignment alignment = g.AddComponent<Alignment>();
        alignment.screenPoint = new Vector2(screenX, screenY);
        alignment.offset = new Vector2(offsetX, offsetY);
        return g;
    }

    static ButtonController Button(string name, GameObject parent, float x, float y, ButtonController.Button type, bool radio = false)
    {
        // Buttons sit at local z -1, in front of siblings at 0, which helps them win
        // InputManager's smallest-z test.
        GameObject g = Sprite(name, parent, x, y, -1);
        g.AddComponent<BoxCollider2D>();
        ButtonController button = g.AddComponent<ButtonController>();
        button.type = type;
        button.radio = radio;
        button.click_sound = click;
        // Sprite names are the button name plus a state; for example, "Play_up" and "Play_down",
        // or "Sounds_on_up" through "Sounds_off_down" for radio buttons.
        string[] states = radio ? new[] { "_on_up", "_on_down", "_off_up", "_off_down" } : new[] { "_up", "_down" };
        button.sprites = System.Array.ConvertAll(states, state => new Sprite(name + state));
        return button;
    }

    static SkeletonAnimation Character(string name, GameObject parent, float x, float y)
    {
        GameObject g = Sprite(name, parent, x, y);
        g.AddComponent<Animator>();
        // A character is a sprite with an Animator; the SkeletonAnimation is returned because the
        // controllers store that type.
        return g.AddComponent<SkeletonAnimation>();
    }

    static TextMesh Text(string name, GameObject parent, float x, float y)
    {
        // Text sits at z -0.1, just in front of its parent, and gets its own MeshRenderer, which
        // the callers fetch for the renderer fields.
        GameObject g = Obj(name, parent, x, y, -0.1f);
        g.AddComponent<MeshRenderer>();
        return g.AddComponent<TextMesh>();
    }

    static AudioSource Source(string name, GameObject parent)
    {
        // Each audio source gets its own child object at the parent's origin.
        return Obj(name, parent, 0, 0).AddComponent<AudioSource>();
    }

    static AudioClip Clip(string name, float length = 1)
    {
        // A clip is named and given a length in seconds, 1 by default.
        return new AudioClip(name, length);
    }
}
