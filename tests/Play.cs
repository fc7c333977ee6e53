using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh world for each test, started and played as the example program does.
/// </summary>
public abstract class Play
{
    protected readonly StringWriter output = new StringWriter();
    protected readonly Person person = new Person();

    protected Play()
    {
        Host.Reset();
        Host.Out = output;
        Scene.Build();
        person.Wait(0);
    }

    protected PlaygroundController Shop => PlaygroundController.Instance;
    protected TrolleyController Trolley => TrolleyController.Instance;

    /// <summary>
    /// What was written since the last call.
    /// </summary>
    protected string Heard()
    {
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    protected void StartRound()
    {
        person.Wait(8);
        person.Tap("Play");
        person.Wait(4);
        person.Tap(null);
        person.Wait(1);
    }

    /// <summary>
    /// Taps the list goods as they show, and throws back from the trolley what is not wanted;
    /// with checkout, goes on to the checkout and keeps the trolley clean until it starts.
    /// </summary>
    protected void ShopTheList(bool checkout = false)
    {
        for (int i = 0; i < 1000 && (checkout ? Shop.gameState <= PlaygroundController.GameStates.PlayingOpenUi : Shop.taskGoodsInTrolleyCount != 5); i++)
        {
            GoodController extra = Trolley.goodsInTrolley.Find(g => !Shop.taskContainsItem(g) || Trolley.goodsInTrolley.First(o => o.name == g.name) != g);
            if (extra != null)
            {
                person.Tap("Trolley");
                person.Wait(0.3f);
                person.Tap(extra.name);
                person.Tap("CloseTrolley");
            }
            string wanted = Shop.taskGoodsList.Select(g => g.name).FirstOrDefault(n => !Trolley.goodsInTrolley.Exists(g => g.name == n) && person.Tappable().Contains(n));
            if (wanted != null) person.Tap(wanted);
            if (checkout && extra == null && Shop.taskGoodsInTrolleyCount == 5 && person.Tappable().Contains("GoToCheckOut [GoToCheckOut_up]")) person.Tap("GoToCheckOut");
            person.Wait(0.1f);
        }
        Assert.Equal(5, Shop.taskGoodsInTrolleyCount);
    }

    /// <summary>
    /// Drags coins and bills onto the plate until they add up to the sum, largest first.
    /// </summary>
    protected void Pay(int sum)
    {
        foreach (MoneyController money in PayingController.Instance.allMoney.OrderByDescending(m => m.value).ToList())
        {
            if (money.value <= sum)
            {
                person.Drag(money.name, "Plate");
                sum -= money.value;
            }
        }
    }
}
