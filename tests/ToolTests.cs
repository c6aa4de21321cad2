/*
 * Tests the kitchen's tools and food hazards by moving objects with Run commands and checking
 * constraints, positions, tags, sounds and the shared Holder's working order. Stands for the knife
 * and spatula hold a frozen tool, spawn a replacement when it is moved away, and rearm only after
 * a delay. SliceTomato supplies two tomato slices for the cutting and spoiling tests. The drill
 * and kill plane tests check how food is taken, released or removed over time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Knife, slicing and spoiling, spatula, squeeze bottle, drill and kill plane.
public class ToolTests : KitchenTest
{
    /// <summary>
    /// Slices are found by their exact clone name among all scene objects.
    /// </summary>
    static GameObject[] Slices() => Engine.SceneObjects().Where(go => go.name == "Tomato_Slice(Clone)").ToArray();

    // A tomato from its station cut by the knife at (8, 0, 0).
    static void SliceTomato() => Run("wait 1", "move \"Tomato(Clone)\" 8 0 0", "wait 0.6", "move \"Knife(Clone)\" 8 0 0");

    [Fact]
    public void KnifeStaysFrozenOnItsStandUntilGrabbedAndIsReplaced()
    {
        Run("wait 1");
        GameObject first = Kitchen.Named("Knife(Clone)");
        // A knife on its stand has position and rotation frozen. Moving it off the stand makes a
        // new knife appear at the stand.
        Assert.Equal(RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation, first.GetComponent<Rigidbody>().constraints);
        Run("move \"Knife(Clone)\" 3 0 0");
        GameObject second = Kitchen.Named("Knife(Clone)");
        Assert.NotSame(first, second);
        Assert.Equal("(3.00, 0.00, -2.00)", second.transform.position.ToString());
        // Setting isGrabbed clears all constraints within a tenth of a second.
        Run("set \"Knife(Clone)\" isGrabbed true", "wait 0.1");
        Assert.Equal(RigidbodyConstraints.None, second.GetComponent<Rigidbody>().constraints);

        // Taken before the stand rearms: it refills once it does.
        Run("move \"Knife(Clone)\" 3 0 1", "wait 0.5");
        // The refill appears at (3, 0, -2), the same spot where the second knife appeared.
        Assert.Equal("(3.00, 0.00, -2.00)", Kitchen.Named("Knife(Clone)").transform.position.ToString());
    }

    [Fact]
    public void KnifeCutsATomatoIntoTwoSlicesThatCountOnThePlate()
    {
        SliceTomato();
        // The cut at x = 8 leaves slices 0.5 units to either side, at 8.5 and 7.5, and no whole
        // tomato at x = 8.
        Assert.Equal(new[] { "(8.50, 0.00, 0.00)", "(7.50, 0.00, 0.00)" }, Slices().Select(s => s.transform.position.ToString()));
        Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("SliceableFood"), t => t.transform.position.x == 8);

        // The knife is taken away, then brought back onto a slice after 0.6 seconds. The count
        // stays at two, so slices are not cut again.
        Run("move \"Knife(Clone)\" 0 0 -8", "wait 0.6", "move \"Knife(Clone)\" 8.5 0 0", "wait 0.1");
        Assert.Equal(2, Slices().Length);
        Run("move \"Tomato_Slice(Clone)\" 0 0 0");
        // One slice moved to the origin adds a single tomato to the working order.
        Assert.Equal(new[] { "tomato" }, Holder.workingOrder);
    }

    [Fact]
    public void SlicesSpoilAndWholeTomatoesDoNot()
    {
        SliceTomato();
        // The other whole tomato is moved aside while sixty seconds pass.
        Run("move \"Tomato(Clone)\" 6 0 0", "wait 60.2");
        // The spoiled tag and gray color are read from the slice's first child, not the slice
        // root.
        GameObject slice = Slices()[1].transform.GetChild(0).gameObject;
        Assert.Equal(("SpoiledFood", Color.gray), (slice.tag, slice.GetComponent<Renderer>().material.color));
        // The whole tomato keeps its SliceableFood tag over the same time.
        Assert.Equal("SliceableFood", Kitchen.Named("Tomato(Clone)").tag);
        Run("move \"Tomato_Slice(Clone)\" 0 0 0", "wait 0.1");
        // A spoiled slice put on the plate adds nothing to the working order.
        Assert.Empty(Holder.workingOrder);
    }

    [Fact]
    public void SpatulaLiesTurnedAndFrozenOnItsStandUntilGrabbed()
    {
        Run("wait 1");
        GameObject first = Kitchen.Named("Spatula(Clone)");
        // An up axis with x above 0.99 means the spatula lies turned onto its side. Unlike the
        // knife, it is frozen on every axis.
        Assert.True(first.transform.up.x > 0.99f);
        Assert.Equal(RigidbodyConstraints.FreezeAll, first.GetComponent<Rigidbody>().constraints);
        Run("move \"Spatula(Clone)\" 5 0 0", "set \"Spatula(Clone)\" isGrabbed true", "wait 0.1");
        GameObject second = Kitchen.Named("Spatula(Clone)");
        Assert.NotSame(first, second);
        Assert.Equal(RigidbodyConstraints.None, second.GetComponent<Rigidbody>().constraints);

        // Taken before the stand rearms: it refills once it does.
        Run("move \"Spatula(Clone)\" 6 0 0", "wait 0.5");
        // The refill appears at (5, 0, -2).
        Assert.Equal("(5.00, 0.00, -2.00)", Kitchen.Named("Spatula(Clone)").transform.position.ToString());
    }

    [Fact]
    public void SqueezeBottleSpraysForASecondWithItsSound()
    {
        // Activate starts the nozzle particles and plays the squeeze sound once, and the particles
        // stop within a second.
        Run("call Bottle Activate");
        Assert.Contains("Nozzle particles playing", Run("show"));
        Assert.Contains("Bottle plays squeeze once", Run("show"));
        Run("wait 1");
        Assert.DoesNotContain("particles", Run("show"));
    }

    [Fact]
    public void DrillTakesFoodSpinsItAndLetsItGo()
    {
        Run("wait 1", "move \"Patty(Clone)\" -3 1 -5.05", "wait 0.1");
        // The patty held by the drill is found as the child of the object named Origin.
        GameObject patty = Engine.SceneObjects().First(go => go.transform.parent?.name == "Origin");
        Assert.True(patty.GetComponent<Rigidbody>().isKinematic);
        // Dropped at (-3, 1, -5.05), the patty is snapped to (-3, 2, -5.5) and made kinematic.
        Assert.Equal("(-3.00, 2.00, -5.50)", patty.transform.position.ToString());

        Run("call Drill Activate", "wait 0.5");
        Assert.Contains("Drill plays drill (loop)", Run("show"));
        // After half a second of spinning, the Origin's up axis has turned past -0.5 in x.
        Assert.True(Kitchen.Named("Origin").transform.up.x < -0.5f);
        Run("call Drill Deactivate");
        Assert.DoesNotContain("drill", Run("show"));
        // Deactivate stops the looping sound and releases the patty with physics back on.
        Assert.Null(patty.transform.parent);
        Assert.False(patty.GetComponent<Rigidbody>().isKinematic);

        // Letting go of an empty drill, then a turned drill taking food ahead of its tip.
        Run("call Drill Deactivate", "turn Drill 0 90 0");
        Assert.DoesNotContain(log, l => l.Contains("Exception"));
        // With the drill turned 90 degrees, a patty at (-2.05, 1, -6) is snapped to (-2.5, 2, -6).
        // The -0.45 offset has moved from z to x, so the grab point turns with the drill.
        patty.transform.position = new Vector3(-2.05f, 1, -6);
        Run("wait 0.1");
        Assert.Equal(("Origin", "(-2.50, 2.00, -6.00)"), (patty.transform.parent?.name, patty.transform.position.ToString()));
    }

    [Fact]
    public void KillPlaneDestroysFoodAndToolsAfterTwoSeconds()
    {
        Run("wait 1");
        GameObject patty = Kitchen.Named("Patty(Clone)");
        GameObject knife = Kitchen.Named("Knife(Clone)");
        // Patty, knife and TestPatty all go down to y = -10. The first two survive 1.9 seconds and
        // are gone by 2.1, while TestPatty remains.
        Run("move \"Patty(Clone)\" 0 -10 0", "move \"Knife(Clone)\" 1 -10 0", "move TestPatty 2 -10 0", "wait 1.9");
        Assert.True(patty != null && knife != null);
        Run("wait 0.2");
        Assert.True(patty == null && knife == null);
        Assert.NotNull(Kitchen.Named("TestPatty"));
    }
}
