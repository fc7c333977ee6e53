/*
 * Plays whole rounds through the Person and checks shelves and list set-up, goods taken into the
 * trolley, the trolley panel, speed, pause, the jump to the checkout, scanning and paying.
 * LeavingTests covers the full-trolley rule, restarting, leaving for the menu and ads. Each test
 * starts from the world Play builds, mostly through StartRound, reads state straight off the
 * PlaygroundController, TrolleyController and PayingController instances, and reads the log
 * through Heard.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class RoundTests : Play
{
    [Fact]
    public void ARoundSetsUpShelvesAndAListOfFiveThenATapStartsPlay()
    {
        // Eight seconds lets the menu buttons pop; four more after Play let the round set up.
        person.Wait(8);
        person.Tap("Play");
        person.Wait(4);
        Assert.Equal(20, Shop.shelves.Count);
        // Five distinct names, so the list holds no duplicates.
        Assert.Equal(5, Shop.taskGoodsList.Select(g => g.name).Distinct().Count());
        Assert.Contains("[sound] Speech: Sounds/English/We have 5 things on the list", Heard());
        Assert.Equal(PlaygroundController.GameStates.ShowingTask, Shop.gameState);
        // A bare tap ends ShowingTask, and the round reaches Playing within 0.6 seconds.
        person.Tap();
        person.Wait(0.6f);
        Assert.Equal(PlaygroundController.GameStates.Playing, Shop.gameState);
    }

    [Fact]
    public void ATappedListGoodFliesIntoTheTrolleyAndGeorgeTakesHisOwn()
    {
        StartRound();
        // The first list good that is on screen right now.
        string wanted = Shop.taskGoodsList.Select(g => g.name).First(n => person.Tappable().Contains(n));
        // Empties the log so the next check sees only what this tap caused.
        Heard();
        person.Tap(wanted);
        person.Wait(1);
        Assert.Contains(Trolley.goodsInTrolley, g => g.name == wanted);
        // The trolley hit comes first, followed on the very next line by the good's name spoken.
        Assert.Contains("[sound] Environment: trolley hit\n[sound] Speech: Sounds/English/" + wanted, Heard());
        // The dash for the caught good is found by its index in the list.
        Assert.Equal(Vector3.one, Shop.taskDashesList[Shop.taskGoodsList.FindIndex(g => g.name == wanted)].transform.localScale);
        // After 15 seconds a good of another name is in the trolley and the scalePeppa marker has
        // moved right of this point.
        float marker = Shop.scalePeppa.transform.localPosition.x;
        person.Wait(15);
        Assert.Contains(Trolley.goodsInTrolley, g => g.name != wanted);
        Assert.True(Shop.scalePeppa.transform.localPosition.x > marker);
    }

    [Fact]
    public void GeorgeTakesNothingOnTheListRoundAfterRound()
    {
        // Eight rounds in a row, each left with Back after 50 seconds, check five goods taken and
        // none of them on the list.
        for (int round = 0; round < 8; round++)
        {
            StartRound();
            person.Wait(50);
            Assert.Equal(5, Trolley.goodsInTrolley.Count);
            Assert.DoesNotContain(Trolley.goodsInTrolley, g => Shop.taskContainsItem(g));
            person.Back();
        }
    }

    [Fact]
    public void TheCheckoutButtonShowsWithFiveListGoodsAndGoesWhenOneLeaves()
    {
        StartRound();
        // Returns only once five list goods are in, nothing unwanted is left and the checkout
        // button shows.
        ShopTheList();
        Assert.Contains("GoToCheckOut [GoToCheckOut_up]", person.Tappable());
        person.Tap("Trolley");
        // With the panel open, tapping the first list good throws it back, dropping the count from
        // 5 to 4 and hiding the button.
        person.Tap(Shop.taskGoodsList[0].name);
        person.Wait(0.6f);
        Assert.Equal(4, Shop.taskGoodsInTrolleyCount);
        Assert.DoesNotContain("GoToCheckOut [GoToCheckOut_up]", person.Tappable());
    }

    [Fact]
    public void TheTrolleyPanelStopsTheShopAndThrowsATappedGoodBack()
    {
        StartRound();
        string wanted = Shop.taskGoodsList.Select(g => g.name).First(n => person.Tappable().Contains(n));
        person.Tap(wanted);
        person.Wait(1);
        person.Tap("Trolley");
        // The open panel sets PlayingOpenUi, during which the shop does not scroll, so x is
        // unchanged a second later.
        Assert.Equal(PlaygroundController.GameStates.PlayingOpenUi, Shop.gameState);
        float shop = Shop.shop.transform.position.x;
        person.Wait(1);
        Assert.Equal(shop, Shop.shop.transform.position.x);
        Heard();
        int count = Shop.taskGoodsInTrolleyCount;
        person.Tap(wanted);
        Assert.Contains("[sound] Environment: throw away", Heard());
        Assert.DoesNotContain(Trolley.goodsInTrolley, g => g.name == wanted);
        Assert.Equal(count - 1, Shop.taskGoodsInTrolleyCount);
        person.Tap("CloseTrolley");
        person.Wait(1);
        // Once the panel closes, the shop scrolls left again.
        Assert.True(Shop.shop.transform.position.x < shop);
    }

    [Fact]
    public void SpeedStepsBetweenOneAndNineAndTheCharactersFollow()
    {
        StartRound();
        // Nine taps in either direction pin the speed at its bound of 9 or 1, whatever it starts
        // at.
        for (int i = 0; i < 9; i++) person.Tap("SpeedUp");
        Assert.Equal(9, Shop.gameSpeed);
        // At speed 9 dadController runs at 1.7 and at speed 1 peppaController runs at 0.9, both
        // checked to three decimal places.
        Assert.Equal(1.7f, Shop.dadController.timeScale, 3);
        for (int i = 0; i < 9; i++) person.Tap("SpeedDown");
        Assert.Equal(1, Shop.gameSpeed);
        Assert.Equal(0.9f, Shop.peppaController.timeScale, 3);
    }

    [Fact]
    public void PauseFreezesTheWorldAndResumeSendsFlyingGoodsBack()
    {
        StartRound();
        // The rightmost tappable good, which is set flying by the tap.
        string name = Shop.allGoodsList.Where(g => person.Tappable().Contains(g.name)).OrderBy(g => g.transform.position.x).Last().name;
        person.Tap(name);
        // While in flight the good is held in animatedObjects.
        GoodController good = Shop.animatedObjects.Single(g => g.name == name);
        person.Tap("Pause");
        Vector3 flying = good.transform.position;
        person.Wait(1);
        // Pause freezes the flying good and sets timeScale to 0, and the Trolley and speed buttons
        // go.
        Assert.Equal(flying, good.transform.position);
        Assert.Equal(0, Shop.dadController.timeScale);
        Assert.DoesNotContain("Trolley", person.Tappable());
        Assert.False(Shop.speedUpButton.activeSelf);
        person.Tap("Resume");
        person.Wait(1);
        // Resume sends the good back under its originPlaceHolder instead of into the trolley.
        Assert.Equal(good.originPlaceHolder, good.transform.parent);
        Assert.DoesNotContain(good, Trolley.goodsInTrolley);
        Assert.Equal(1, Shop.dadController.timeScale);
        Assert.True(Shop.speedUpButton.activeSelf);
    }

    [Fact]
    public void GoToCheckoutJumpsTheShopNearTheCheckoutAndScrollingGoesOn()
    {
        StartRound();
        ShopTheList();
        person.Tap("GoToCheckOut");
        person.Wait(1.1f);
        // 1.1 seconds after the tap the checkout sits between 18 and 20 with play going on, and a
        // second later it has scrolled below 18.
        Assert.InRange(Shop.checkoutTranasform.position.x, 18, 20);
        Assert.Equal(PlaygroundController.GameStates.Playing, Shop.gameState);
        person.Wait(1);
        Assert.True(Shop.checkoutTranasform.position.x < 18);
    }

    [Fact]
    public void EachScanBeepsAndRaisesThePriceThenMoneyIsPaidOntoThePlate()
    {
        StartRound();
        GoToCheckout();
        person.Wait(15);
        int goods = Trolley.goodsInTrolley.Count;
        string heard = Heard();
        // One beep for each good scanned.
        Assert.Equal(goods, Regex.Matches(heard, "cash register beep").Count);
        // Each good adds between 3 and 9 to the price.
        Assert.InRange(Shop.price, 3 * goods, 9 * goods);
        Assert.Equal(Shop.price.ToString(), Shop.ScreenPriceMesh.text);
        Assert.Contains("[ads] ShowFullscreenBanner", heard);
        PayingController paying = PayingController.Instance;
        string coin = Shop.price % 10 == 1 ? "Coin2" : "Coin1";
        person.Drag(coin, "Plate");
        // A coin's value is its name after "Coin", and a sum below the price shows "<".
        Assert.Equal((coin.Substring(4), "<"), (paying.payingGUIPayedMesh.text, paying.payingSignMesh.text));
        // The coin plus 50 in bills exceeds the price, which is at most 45 with five goods, so the
        // sign turns ">" and the background red.
        foreach (string bill in new[] { "Bill10", "Bill10b", "Bill10c", "Bill10d", "Bill5", "Bill5b" }) person.Drag(bill, "Plate");
        Assert.Equal(">", paying.payingSignMesh.text);
        Assert.Equal(Color.red, paying.payingPayedAndPriceBG.color);
        // Seven drags off the plate, one for each piece placed, bring the paid sum back to 0.
        for (int i = 0; i < 7; i++) person.Drag("Plate", "Coin2b");
        Assert.Equal("0", paying.payingGUIPayedMesh.text);
        person.Wait(0.3f);
        Heard();
        // Paying the exact price gives "=", Well Done, then applause.
        Pay(Shop.price);
        Assert.Equal("=", paying.payingSignMesh.text);
        Assert.Contains("[sound] Speech: Sounds/English/Well Done\n[sound] Druzhok: applause", Heard());
        person.Wait(3.5f);
        // The result shows by 3.5 seconds, and the score of 100 with particles by 6.
        Assert.Equal(PlaygroundController.GameStates.ShowingResult, Shop.gameState);
        person.Wait(2.5f);
        Assert.Equal("100", Shop.PercentMesh.text);
        Assert.True(Shop.ResultPersentParticles.activeSelf);
        Assert.Contains("[sound] Environment: applause", Heard());
    }
}

public class LeavingTests : Play
{
    [Theory]
    [InlineData(PlaygroundController.fullTrolleyAction.PopOutFirst)]
    [InlineData(PlaygroundController.fullTrolleyAction.PutBack)]
    public void AFullTrolleyFollowsTrolleyControl(PlaygroundController.fullTrolleyAction rule)
    {
        StartRound();
        Shop.TrolleyControl = rule;
        // Seven distinct goods on screen, one more than the trolley holds.
        string[] names = person.Tappable().Where(n => Shop.allGoodsList.Exists(g => g.name == n)).Distinct().Take(7).ToArray();
        foreach (string name in names) person.Tap(name);
        person.Wait(1);
        Assert.Equal(6, Trolley.goodsInTrolley.Count);
        bool popped = rule == PlaygroundController.fullTrolleyAction.PopOutFirst;
        // PopOutFirst drops the first good to take the seventh, and PutBack keeps the first and
        // refuses the seventh.
        Assert.Equal(popped, Trolley.goodsInTrolley.Exists(g => g.name == names[6]));
        Assert.Equal(!popped, Trolley.goodsInTrolley.Exists(g => g.name == names[0]));
    }

    [Fact]
    public void RestartMenuAndBackLeaveTheRound()
    {
        StartRound();
        person.Tap("Pause");
        person.Wait(0.5f);
        // Restart sets the task up again with all 20 shelves filled.
        person.Tap("PauseRestart");
        person.Wait(1.5f);
        Assert.Equal(PlaygroundController.GameStates.ShowingTask, Shop.gameState);
        Assert.Equal(20, Shop.shelves.Count(s => s != null));
        // Back from the task goes to the menu: music by 0.6 seconds, then the Play button pops
        // with a bubble sound by 3.
        person.Back();
        person.Wait(0.6f);
        Assert.Contains("[sound] Music: menu music (loop)", Heard());
        person.Wait(2.4f);
        Assert.Contains("Play [Play_up]", person.Tappable());
        Assert.Contains("[sound] Environment: bubble pop", Heard());
        StartRound();
        person.Tap("Pause");
        person.Wait(0.5f);
        person.Tap("PauseMenu");
        person.Wait(1);
        // PauseMenu leaves the round by deactivating the shop object.
        Assert.False(Shop.gameObject.activeSelf);
    }

    [Fact]
    public void AdsAroundTheRoundAreAskedFor()
    {
        StartRound();
        string heard = Heard();
        // Starting a round asks for an interstitial and then a small banner, and leaving hides the
        // banner.
        Assert.Contains("[ads] LoadInterstitialAd\n[ads] ShowSmallBanner", heard);
        person.Back();
        person.Wait(1);
        Assert.Contains("[ads] HideSmallBanner", Heard());
    }
}
