/*
 * Tests the scene's rats, the rat hole and the bullet by driving the scene with text commands
 * through Run (wait, move, turn, active) and reading state back by tag or object name. The first
 * rat is out by 5.5 seconds, and the tests time their moves against the rats' travel, pick-up and
 * drop delays. Destroyed objects are checked with Unity's == null, which is true for them, rather
 * than with a plain reference test.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

// Rats, the rat hole and the bullet.
public class RatTests : KitchenTest
{
    static GameObject[] Rats() => GameObject.FindGameObjectsWithTag("Rat");

    /// <summary>
    /// The invariant culture with three decimals keeps a dot as the decimal separator in the
    /// command, whatever the machine's locale.
    /// </summary>
    static string Move(string name, Vector3 p) =>
        Run(string.Format(CultureInfo.InvariantCulture, "move \"{0}\" {1:F3} {2:F3} {3:F3}", name, p.x, p.y, p.z));

    // The first rat, half a second out of its hole, carrying the station's raw patty put just ahead of it.
    static (GameObject rat, GameObject patty) RatWithPatty()
    {
        Run("wait 5.5");
        GameObject rat = Rats().Single();
        GameObject patty = Kitchen.Named("Patty(Clone)");
        // Placing the patty 1.2 units along the rat's heading puts it in the rat's path, so the
        // next tenth of a second is enough for the pick-up.
        Move("Patty(Clone)", rat.transform.position + rat.transform.forward * 1.2f);
        Run("wait 0.1");
        return (rat, patty);
    }

    [Fact]
    public void RatsComeUpToTheirNumberAndAKilledOneIsReplaced()
    {
        // By 15.1 seconds there are three rats, and five more seconds add none, so three is the
        // cap.
        Run("wait 15.1");
        Assert.Equal(3, Rats().Length);
        Run("wait 5");
        Assert.Equal(3, Rats().Length);

        // The knife dropped onto a rat kills it at once, and within 0.1 seconds a new rat restores
        // the count.
        Move("Knife(Clone)", Rats()[0].transform.position);
        Assert.Equal(2, Rats().Length);
        Run("wait 0.1");
        Assert.Equal(3, Rats().Length);
    }

    [Fact]
    public void RatCarriesFoodToItsHoleWhereItIsEaten()
    {
        var (rat, patty) = RatWithPatty();
        // While carried, the patty is parented to the rat, kinematic and without a live collider,
        // so physics leaves it alone.
        Assert.Same(rat.transform, patty.transform.parent);
        Assert.True(patty.GetComponent<Rigidbody>().isKinematic);
        Assert.False(patty.GetComponent<Collider>().enabled);

        // One second later the patty has been let go, and half a second after that it is
        // destroyed.
        Run("wait 1");
        Assert.Null(patty.transform.parent);
        Run("wait 0.5");
        Assert.True(patty == null);
    }

    [Fact]
    public void KilledRatDropsWhatItCarries()
    {
        var (rat, patty) = RatWithPatty();
        Move("Knife(Clone)", rat.transform.position);
        // The rat dies at once, and the patty is released with its collider and physics back on.
        Assert.True(rat == null);
        Assert.True(patty != null && patty.transform.parent == null);
        Assert.True(patty.GetComponent<Collider>().enabled && !patty.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void RatWhoseFoodIsSlicedAwayWalksOn()
    {
        Run("wait 5.5");
        GameObject rat = Rats().Single();
        GameObject tomato = Kitchen.Named("Tomato(Clone)");
        // The tomato is placed 2.8 units ahead and is sliced away before the rat reaches it. The
        // rat must keep moving with no exception logged.
        Move("Tomato(Clone)", rat.transform.position + rat.transform.forward * 2.8f);
        Move("Knife(Clone)", tomato.transform.position);
        Assert.True(tomato == null);
        Vector3 seen = rat.transform.position;
        Run("wait 0.1");
        Assert.NotEqual(seen, rat.transform.position);
        Assert.DoesNotContain(log, l => l.Contains("Exception"));
    }

    [Fact]
    public void BulletKillsTheRatItHits()
    {
        Run("wait 5.04");
        GameObject rat = Rats().Single();
        // This is a unit vector from the rat towards (10, 0, -10), and the bullet is set three
        // units from the rat in that direction.
        Vector3 toHole = (new Vector3(10, 0, -10) - rat.transform.position) / Vector3.Distance(new Vector3(10, 0, -10), rat.transform.position);
        Move("Bullet", rat.transform.position + toHole * 3);
        // Atan2(-x, -z) in degrees is the yaw whose forward is -toHole, so the bullet faces back
        // at the rat. For example, toHole (0, 0, 1) gives Atan2(0, -1) = 180°, whose forward is
        // (0, 0, -1).
        Run(string.Format(CultureInfo.InvariantCulture, "turn Bullet 0 {0:F2} 0", System.Math.Atan2(-toHole.x, -toHole.z) * 180 / System.Math.PI));
        Run("active Bullet true", "wait 0.2");
        Assert.True(rat == null);
        // The bullet is gone after the hit, so looking it up by name throws.
        Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => Kitchen.Named("Bullet"));
    }

    [Fact]
    public void BulletHittingAnythingElseGoesAlone()
    {
        // Fired from (-5, 0, -3), the bullet hits the Grill. It logs the hit and disappears, while
        // the grill stays.
        Run("move Bullet -5 0 -3", "active Bullet true", "wait 0.2");
        Assert.Contains("Hit: Grill", log);
        Assert.NotNull(Kitchen.Named("Grill"));
        Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => Kitchen.Named("Bullet"));
    }
}
