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
    /// Taps the list goods as they show, throwing back what is not wanted but the first keep
    /// goods, until the five are in and the checkout button shows.
    /// </summary>
    protected void ShopTheList(int keep = 0)
    {
        for (int i = 0; Shop.taskGoodsInTrolleyCount != 5 || Unwanted(keep) != null || !person.Tappable().Contains("GoToCheckOut [GoToCheckOut_up]"); i++)
        {
            Assert.True(i < 1000);
            Tidy(keep);
            string wanted = Shop.taskGoodsList.Select(g => g.name).FirstOrDefault(n => !Trolley.goodsInTrolley.Exists(g => g.name == n) && person.Tappable().Contains(n));
            if (wanted != null) person.Tap(wanted);
            person.Wait(0.1f);
        }
    }

    /// <summary>
    /// Shops the list, goes to the checkout and keeps the trolley tidy until the checkout starts.
    /// </summary>
    protected void GoToCheckout(int keep = 0)
    {
        ShopTheList(keep);
        person.Tap("GoToCheckOut");
        while (Shop.gameState <= PlaygroundController.GameStates.PlayingOpenUi)
        {
            Tidy(keep);
            person.Wait(0.1f);
        }
    }

    GoodController Unwanted(int keep)
    {
        return Trolley.goodsInTrolley.Where(g => !Shop.taskContainsItem(g) || Trolley.goodsInTrolley.First(o => o.name == g.name) != g).Skip(keep).FirstOrDefault();
    }

    void Tidy(int keep)
    {
        GoodController extra = Unwanted(keep);
        if (extra != null) ThrowBack(extra.name);
    }

    /// <summary>
    /// Opens the trolley's panel, taps the named goods back to their shelves and closes it.
    /// </summary>
    protected void ThrowBack(params string[] names)
    {
        person.Tap("Trolley");
        person.Wait(0.3f);
        foreach (string name in names) person.Tap(name);
        person.Tap("CloseTrolley");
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
