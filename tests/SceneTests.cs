/*
 * Tests the background music, the debug display, the customer's walk and the burger fuser through
 * Run commands and the scene's components. The music test samples the playing clip every 0.02
 * seconds and groups the samples into runs, checking both shuffle order and length per track. The
 * fuser test stacks pieces at the origin and inspects the resulting Burger's children and the log.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Music, the debug display, the customer and the burger fuse.
public class SceneTests : KitchenTest
{
    [Fact]
    public void MusicPlaysTheShuffledTracksToTheirEndAndAgain()
    {
        AudioSource music = Script<AudioSource>("BGM");
        var runs = new List<(string clip, int frames)>();
        // 1100 samples of 0.02 seconds cover 22 seconds, more than two rounds of the three tracks,
        // whose expected lengths sum to nine seconds.
        for (int i = 0; i < 1100; i++)
        {
            Run("wait 0.02");
            // A new run starts whenever the clip name changes, so each run counts consecutive
            // samples of one clip.
            if (runs.Count == 0 || runs[^1].clip != music.clip.name)
            {
                runs.Add((music.clip.name, 0));
            }
            runs[^1] = (runs[^1].clip, runs[^1].frames + 1);
        }
        string[] order = runs.Take(3).Select(r => r.clip).ToArray();
        // The first three runs hold each track once, in any order, and the next three repeat that
        // same order.
        Assert.Equal(new[] { "Track1", "Track2", "Track3" }, order.OrderBy(c => c));
        Assert.Equal(order, runs.Skip(3).Take(3).Select(r => r.clip));
        // The first and last runs may be cut off by the sampling window, so they are skipped.
        // Track n must last 50n+50 or 50n+51 samples; Track2, for example, gives 150 to 151
        // samples, about three seconds.
        Assert.All(runs.Skip(1).SkipLast(1), r => Assert.InRange(r.frames, 50 * (r.clip[^1] - '0') + 50, 50 * (r.clip[^1] - '0') + 51));
    }

    [Fact]
    public void DebugDisplayShowsEachCategoryOnceWhileSwitchedOn()
    {
        Run("active DebugDisplay true", "wait 1");
        Text display = Script<Text>("DebugDisplay");
        // Exactly one line starts with the time label, so each category shows once rather than
        // being appended every frame.
        Assert.Single(display.text.Split('\n'), l => l.StartsWith("time: "));
        Assert.Contains("time: " + Time.time.ToString(), display.text);
        Assert.Contains("\nDebugDisplay\n", display.text);

        // Once the display is switched off, pressing N must add no order text to it.
        Run("active DebugDisplay false", "key N");
        Assert.DoesNotContain("You need the following", display.text);
    }

    [Fact]
    public void CustomerWalksThroughThePosesAndBack()
    {
        // These are the poses expected at half a second and then every second after, ending back
        // where the walk began.
        Vector3[] expected = { new(-9, 0, 10), new(-8, 0, 10), new(-8, 0, 11), new(-8, 0, 12), new(-9, 0, 11), new(-10, 0, 10), new(-9, 0, 10) };
        for (int i = 0; i < expected.Length; i++)
        {
            Run(i == 0 ? "wait 0.5" : "wait 1");
            Assert.True(Vector3.Distance(expected[i], Kitchen.Named("Customer").transform.position) < 0.15f);
        }
    }

    [Fact]
    public void FuserPutsTheStackedIngredientsUnderOneBurger()
    {
        CookPatty();
        // Bottom bun, cooked patty, cheese and top bun are all stacked at the origin before the
        // fuser is switched on.
        Run("move \"Bun_Bottom(Clone)\" 0 0 0", "move \"Patty Controller_patty_cooked\" 0 0 0", "move \"Cheese(Clone)\" 0 0 0",
            "move \"Bun_Top(Clone)\" 0 0 0", "active Fuser true", "wait 0.1");
        Transform burger = Kitchen.Named("Burger").transform;
        // The fuser finds no transform for the patty, so it logs that and leaves the patty out.
        // The other three pieces become the burger's children in stack order.
        Assert.Equal(new[] { "bottombun", "cheese", "topbun" }, Enumerable.Range(0, burger.childCount).Select(i => burger.GetChild(i).name));
        // The cheese keeps its world position at the origin after being reparented.
        Assert.Equal("(0.00, 0.00, 0.00)", burger.GetChild(1).position.ToString());
        Assert.Contains("Could not find transform for ingredient: patty", log);
    }
}
