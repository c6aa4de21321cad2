/*
 * Checks the static Order helpers on plain string lists. CreateOrder fills a list it is given.
 * ResetOrder clears two lists that an Order instance was built on. CheckOrder compares a target
 * list with an attempt.
 */
using System.Collections.Generic;
using Xunit;

// Order as CollisionDetection and CheckButton use it: the lists are changed in place.
public class OrderTests
{
    [Fact]
    public void CreatedOrderIsBunPattyToppingsInOrderThenBun()
    {
        // The shape is checked twenty times over, so output that can differ between calls is
        // sampled more than once.
        for (int i = 0; i < 20; i++)
        {
            var order = new List<string>();
            Order.CreateOrder(order);
            Assert.Equal(new[] { "bottombun", "patty" }, order.GetRange(0, 2));
            Assert.Equal("topbun", order[order.Count - 1]);
            // The toppings lie between the two-item head and the top bun, so Count - 3 drops those
            // three fixed items.
            List<string> toppings = order.GetRange(2, order.Count - 3);
            // FindAll keeps the order of Order.Toppings, so equality requires the chosen toppings
            // to follow that catalogue's order.
            Assert.Equal(Order.Toppings.FindAll(toppings.Contains), toppings);
        }
    }

    [Fact]
    public void ResetEmptiesBothGivenLists()
    {
        var current = new List<string> { "bottombun", "topbun" };
        var working = new List<string> { "cheese" };
        // The holder shares these same list objects, so clearing them in place must show through
        // its fields.
        var holder = new Order(current, working);
        Order.ResetOrder(current, working);
        Assert.Empty(holder.currentOrder);
        Assert.Empty(holder.workingOrder);
    }

    [Fact]
    public void CheckNeedsTheSameItemsInTheSameOrder()
    {
        var current = new List<string> { "bottombun", "patty", "cheese", "topbun" };
        Assert.True(Order.CheckOrder(current, new List<string>(current)));
        // A swapped pair fails and a missing item fails; two empty lists also fail, so an empty
        // order never counts as matched.
        Assert.False(Order.CheckOrder(current, new List<string> { "bottombun", "cheese", "patty", "topbun" }));
        Assert.False(Order.CheckOrder(current, new List<string> { "bottombun", "patty", "topbun" }));
        Assert.False(Order.CheckOrder(new List<string>(), new List<string>()));
    }
}
