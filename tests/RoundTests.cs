using UnityEngine;
using Xunit;

public class RoundTests : Play
{
    [Fact]
    public void AWholeRoundIsShoppedPaidAndScored()
    {
        StartRound();
        ShopTheList(true);
        person.Wait(20);
        Assert.Equal(PlaygroundController.GameStates.Paying, Shop.gameState);
        Pay(Shop.price);
        person.Wait(6);
        person.Show();
        Assert.Equal("100", Shop.PercentMesh.text);
    }
}
