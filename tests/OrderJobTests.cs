/*
 * Checks the order flow with the same text commands: N or the plate's button makes a new order, R
 * resets it, C logs a comparison, and Space makes the assembly area judge its own order. An order
 * is a list of item names that begins with bottombun and patty and ends with topbun, with toppings
 * between them. Foods moved to the origin join the working order under those names.
 */
using System.Linq;
using TMPro;
using Xunit;

// New order, reset, stacking on the plate, checking, the screens and the assembly area.
public class OrderJobTests : KitchenTest
{
    [Fact]
    public void NewOrderIsLoggedAndShownWithoutBunsAndPatty()
    {
        Run("wait 1", "key N");
        Assert.Equal(new[] { "bottombun", "patty" }, Holder.currentOrder.Take(2));
        Assert.Equal("topbun", Holder.currentOrder.Last());
        Assert.Contains("You need the following: " + string.Concat(Holder.currentOrder), log);
        string toppings = string.Concat(Holder.currentOrder.Skip(2).SkipLast(1).Select(t => "\n  " + t));
        // Each topping gets its own line, indented two spaces; with no toppings the line is
        // OrderScreen: followed by one space.
        Assert.Contains("OrderScreen:" + (toppings.Length > 0 ? toppings : " "), Run("show"));

        Run("call Plate CreateNewOrderByButton");
        // The button adds a second order, so two log lines start with the bottombun-patty prefix,
        // whatever toppings each order has.
        Assert.Equal(2, log.Count(l => l.StartsWith("You need the following: bottombunpatty")));
    }

    [Fact]
    public void ResetEmptiesTheOrderAndItsScreen()
    {
        Run("wait 1", "key N", "move \"Cheese(Clone)\" 0 0 0", "key R");
        Assert.Empty(Holder.currentOrder);
        Assert.Empty(Holder.workingOrder);
        Assert.Contains("Order reset!", log);
        Assert.Equal("", Script<TextMeshProUGUI>("OrderScreen").text);
    }

    [Fact]
    public void FoodOnThePlateCountsUnderItsOrderNameAndStationsRefill()
    {
        Run("wait 1");
        var cheese = Kitchen.Named("Cheese(Clone)");
        foreach (string food in new[] { "Bun_Bottom", "Bun_Top", "Cheese", "Lettuce", "Onion", "Pickle" })
        {
            Run($"move \"{food}(Clone)\" 0 0 0");
        }
        // Items are kept in arrival order under their order names, so Bun_Bottom counts as
        // bottombun and Bun_Top as topbun.
        Assert.Equal(new[] { "bottombun", "topbun", "cheese", "lettuce", "onion", "pickle" }, Holder.workingOrder);
        Assert.NotSame(cheese, Kitchen.Named("Cheese(Clone)"));
        Assert.Equal("(-1.50, 0.00, 3.00)", Kitchen.Named("Cheese(Clone)").transform.position.ToString());

        // The first cheese is moved through its transform rather than a command; after one 0.1 s
        // step only the cheese is gone, and the rest keep their order.
        cheese.transform.position = new UnityEngine.Vector3(0, 0, -2);
        Run("wait 0.1");
        Assert.Equal(new[] { "bottombun", "topbun", "lettuce", "onion", "pickle" }, Holder.workingOrder);

        // Taken before the station rearms: it refills once it does.
        Run("move \"Cheese(Clone)\" 0 0 -3", "wait 0.5");
        Assert.Equal("(-1.50, 0.00, 3.00)", Kitchen.Named("Cheese(Clone)").transform.position.ToString());
    }

    [Fact]
    public void CheckLogsTheComparisonOnlyWhenThereIsSomethingToCompare()
    {
        Run("wait 1", "key C");
        Assert.DoesNotContain(log, l => l.StartsWith("Current order string"));

        Run("key N", "move \"Bun_Bottom(Clone)\" 0 0 0", "key C");
        Assert.Contains("Current order string is : " + string.Concat(Holder.currentOrder), log);
        Assert.Contains("Working order string is : bottombun", log);
        // The entry after the working order line is the comparison's result: a lone bottom bun
        // gives False.
        Assert.Equal("False", log[log.IndexOf("Working order string is : bottombun") + 1]);
    }

    [Fact]
    public void GameScreenCountsDownAndShowsTheScore()
    {
        Run("wait 125");
        // 600 s less 125 s of float steps: 07:55 or just under it.
        Assert.Matches("Timer: 07:5[45]", Run("show"));
        Run("set GameManager score 3", "key T");
        Assert.Contains("Score: Score: 3", Run("show"));
        // With 0.1 s left, a 0.2 s wait runs the timer out.
        Run("set GameScreen time 0.1", "wait 0.2");
        Assert.Contains("TIMES UP", log);
        // The last step takes more than is left, and the timer stops at zero.
        Run("set GameScreen time 0.01", "wait 0.1");
        Assert.Contains("Timer: 00:00", Run("show"));
    }

    [Fact]
    public void PlayerCanvasShowsTheResult()
    {
        Run("call PlayerCanvas OrderResultsOnScreen Well done");
        Assert.Contains("PlayerCanvas: Well done", Run("show"));
    }

    [Fact]
    public void AssemblyAreaKeepsItsOwnOrder()
    {
        var area = Script<AssemblyCollisionDetection>("AssemblyArea");
        Run("wait 1");
        var cheese = Kitchen.Named("Cheese(Clone)");
        Run("key N", "move \"Cheese(Clone)\" 0 0 -4");
        Assert.Equal("topbun", area.currentOrder.Last());
        Assert.Equal(new[] { "cheese" }, area.workingOrder);
        Run("key Space");
        Assert.Contains("something wasn't right. try again.", log);
        // At (0, 0, -8) the cheese leaves the area, and the area's working order empties after one
        // step.
        cheese.transform.position = new UnityEngine.Vector3(0, 0, -8);
        Run("wait 0.1");
        Assert.Empty(area.workingOrder);
        Run("key N", "key R");
        Assert.Empty(area.currentOrder);
    }
}
