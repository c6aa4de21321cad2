/*
 * Drives the kitchen through text commands to check the grill, the check button and the test
 * patty. Each test sends commands such as wait, move, turn, key, hold and call through Run, then
 * checks scene objects, the log the base class collects and the text that show returns. A patty at
 * (-5, 0.2, 0) sizzles and cooks one side at a time, and burns if it is never turned. The burger
 * tests stack foods at the origin, press the check button, and expect the plate to be cleared a
 * second later.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The grill, the check button and the test patty.
public class GrillTests : KitchenTest
{
    [Fact]
    public void PattyCooksSideBySideAndSizzlesOnTheGrill()
    {
        Run("wait 1", "move \"Patty(Clone)\" -5 0.2 0", "wait 0.1");
        Assert.Contains("Patty(Clone) plays sizzle (loop)", Run("show"));
        // With the 0.1 s above, this side has had 5.1 s, the same time CookPatty gives each side.
        Run("wait 5");
        GameObject patty = Kitchen.Named("Patty Controller");
        Assert.Equal("Food", patty.tag);
        Assert.Contains("Bottom Side Cooked!", log);

        // A 180-degree turn about z puts the other side down; 5.1 s later the patty is renamed and
        // retagged.
        Run("turn \"Patty Controller\" 0 0 180", "wait 5.1");
        Assert.Contains("Patty Cooked!", log);
        Assert.Equal(("Patty Controller_patty_cooked", "PreparedFood"), (patty.name, patty.tag));
        // Children are read in index order and inactive ones are skipped, so exactly these two
        // active children must appear, in this order.
        Assert.Equal("SpawnPosition, CookedPatty(Clone)", string.Join(", ", Enumerable.Range(0, patty.transform.childCount)
            .Select(i => patty.transform.GetChild(i).gameObject).Where(c => c.activeSelf).Select(c => c.name)));

        // Lifting the cooked patty to y = 3 must take the sizzle line out of the show output.
        Run("move \"Patty Controller_patty_cooked\" -5 3 0", "wait 0.1");
        Assert.DoesNotContain("sizzle", Run("show"));
        Assert.Equal("(6.00, 0.00, 3.00)", Kitchen.Named("Patty(Clone)").transform.position.ToString());
    }

    [Fact]
    public void PattyLeftOnOneSideBurns()
    {
        Run("wait 1", "move \"Patty(Clone)\" -5 0.2 0", "wait 15.1");
        Assert.Contains("Patty Burnt!", log);
        Assert.Equal("SpoiledFood", Kitchen.Named("Patty Controller_patty_burnt").tag);
    }

    [Fact]
    public void RightBurgerScoresAndClearsThePlate()
    {
        CookPatty();
        Run("key N", "move \"Bun_Bottom(Clone)\" 0 0 0", "move \"Patty Controller_patty_cooked\" 0 0 0");
        // Skip(2) drops bottombun and patty, and SkipLast(1) drops topbun, which the test places
        // itself; for bottombun, patty, cheese, tomato, topbun only cheese and tomato are placed
        // here.
        foreach (string topping in Holder.currentOrder.Skip(2).SkipLast(1))
        {
            if (topping == "tomato")
            {
                // A tomato is sliced first: it goes to (8, 0, 0), the knife follows 0.6 s later,
                // and the slice is what goes to the origin.
                Run("move \"Tomato(Clone)\" 8 0 0", "wait 0.6", "move \"Knife(Clone)\" 8 0 0", "move \"Tomato_Slice(Clone)\" 0 0 0");
            }
            else
            {
                // The object name is the topping with its first letter upper-cased, so lettuce
                // becomes Lettuce(Clone).
                Run($"move \"{char.ToUpper(topping[0]) + topping.Substring(1)}(Clone)\" 0 0 0");
            }
        }
        Run("move \"Bun_Top(Clone)\" 0 0 0", "call CheckButton CheckOrderButton");

        Assert.Equal(1, Script<GameManager>("GameManager").score);
        Assert.Contains("Score: Score: 1", Run("show"));
        Text result = Script<Text>("ResultText");
        Assert.Equal(("Order was good! :)", Color.green, true), (result.text, result.color, result.enabled));
        Assert.Empty(Holder.currentOrder);
        // The appended newline lets the empty OrderScreen line match even when it is the last line
        // of the output.
        Assert.Contains("OrderScreen: \n", Run("show") + "\n");
        Run("wait 1");
        Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("PreparedFood"), f => Vector3.Distance(f.transform.position, new Vector3()) < 1);
        Run("wait 2");
        Assert.False(result.enabled);
    }

    [Fact]
    public void WrongBurgerKeepsTheOrderAndStillClearsThePlate()
    {
        Run("wait 1", "key N", "move \"Bun_Top(Clone)\" 0 0 0", "move \"Bun_Bottom(Clone)\" 0 0 0", "call CheckButton CheckOrderButton");
        Text result = Script<Text>("ResultText");
        Assert.Equal(("Order was not good :( try again.", Color.red), (result.text, result.color));
        Assert.Equal(0, Script<GameManager>("GameManager").score);
        Assert.Equal("topbun", Holder.currentOrder.Last());
        Run("wait 1");
        Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("PreparedFood"), f => Vector3.Distance(f.transform.position, new Vector3()) < 1);
        Assert.Empty(Holder.workingOrder);
    }

    [Fact]
    public void TestPattyLogsTheGrillTurnsAndChangesState()
    {
        Run("wait 1");
        // True must be followed directly by Enter; if True were missing, IndexOf gives -1, and
        // Skip(-1) would compare the first two log entries instead.
        Assert.Equal(new[] { "True", "Enter" }, log.Skip(log.IndexOf("True")).Take(2));
        Assert.Equal("State1(Clone)", Kitchen.Named("TestPatty").transform.parent.name);

        foreach (string state in new[] { "State2(Clone)", "State3(Clone)", "State1(Clone)" })
        {
            Run("wait 2");
            Assert.Equal(state, Kitchen.Named("TestPatty").transform.parent.name);
        }
        Assert.Single(Engine.SceneObjects(), go => go.name.StartsWith("State"));

        Run("hold UpArrow 1");
        Assert.Equal(new[] { "False", "Exit" }, log.Skip(log.IndexOf("False")).Take(2));
        Run("hold LeftArrow 1");
        // up is the rotation applied to (0, 1, 0); a 90-degree roll about z gives (-1, 0, 0), so x
        // below -0.99 means an almost full tip to the left.
        Assert.True(Kitchen.Named("TestPatty").transform.up.x < -0.99f);
    }
}
