/*
 * Checks the score at the end of a round, once with one good that is not on the list kept through
 * the checkout and once with a trolley emptied until the checkout.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ResultTests : Play
{
    [Fact]
    public void OneExtraGoodGetsACrossAndCostsTen()
    {
        StartRound();
        // Under PutBack a full trolley keeps its earlier goods, as LeavingTests shows, so the
        // extra good tapped first stays in.
        Shop.TrolleyControl = PlaygroundController.fullTrolleyAction.PutBack;
        person.Tap(Shop.allGoodsList.First(g => !Shop.taskContainsItem(g) && person.Tappable().Contains(g.name)).name);
        person.Wait(1);
        // keep 1 spares exactly one unwanted good from tidying.
        GoToCheckout(1);
        person.Wait(15);
        Pay(Shop.price);
        person.Wait(6);
        // The extra good is added as a sixth list entry and crossed at scale 2; one extra takes
        // 100 down to 90.
        Assert.Equal(6, Shop.taskGoodsList.Count);
        Assert.Equal(new Vector3(2, 2, 2), Shop.taskPapreListCrosses[5].transform.localScale);
        Assert.Equal("90", Shop.PercentMesh.text);
        Assert.False(Shop.ResultPersentParticles.activeSelf);
        Assert.Contains("[sound] Environment: applause", Heard());
    }

    [Fact]
    public void AnEmptyTrolleyGoesFromTheCheckoutStraightToAScoreShownAsTen()
    {
        StartRound();
        person.Wait(3);
        Assert.DoesNotContain("checkout beep", Heard());
        while (Shop.gameState <= PlaygroundController.GameStates.PlayingOpenUi)
        {
            // Throws back every good as soon as it lands, until the checkout begins.
            if (Trolley.goodsInTrolley.Count > 0) ThrowBack(Trolley.goodsInTrolley.Select(g => g.name).ToArray());
            person.Wait(0.1f);
        }
        Assert.Contains("[sound] Environment: checkout beep", Heard());
        Assert.Equal(PlaygroundController.GameStates.ShowingResult, Shop.gameState);
        person.Wait(4);
        Assert.Equal(PlaygroundController.GameStates.GameOver, Shop.gameState);
        // An empty trolley still scores 10, with no applause.
        Assert.Equal("10", Shop.PercentMesh.text);
        Assert.DoesNotContain("applause", Heard());
    }
}
