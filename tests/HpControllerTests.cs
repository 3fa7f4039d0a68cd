/*
 * Checks the parking flow of HpController level by level: vehicles taking turns, the bar filling
 * while a vehicle is frozen, count advancing, the button's zone, bar switching, and the pooled
 * message. Start loads a level and runs one frame. Park drives into the zone, taps, and pins the
 * bar and count frame by frame. Level.Load resets the statics and the scene, so each test starts
 * from the same state as long as tests run one at a time. The private pooler list is read by
 * reflection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts' statics and the stand-in's scene are shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds its level through the example's Level and runs frames through the stand-in's
/// player loop, so HpController, FloatingDamage and Gameplay run as the program joins them.
/// </summary>
public class HpControllerTests {

    static HpController Start(int level)
    {
        HpController hp = Level.Load(level);
        Frames(1);
        return hp;
    }

    static void Frames(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            PlayerLoop.Frame();
        }
    }

    /// <summary>
    /// After a frame that picks up the current vehicle, drives it into its zone and taps the
    /// button; the bar gains rate a frame while the vehicle is frozen and the button hidden,
    /// passes 1.1 on the given frame after the tap, and count advances on the next.
    /// </summary>
    static void Park(HpController hp, float rate, int frames)
    {
        Frames(1);
        int count = HpController.count;
        Vector3 drop = hp.droppoint.transform.position;

        Assert.True(Level.Drive(hp, drop.x, drop.z - 0.2f));
        Assert.True(Level.Tap(hp));
        Frames(1);
        Assert.Equal(rate, hp.Temphealth, 5);
        Assert.Equal(RigidbodyConstraints.FreezeAll, hp.busplayer.GetComponent<Rigidbody>().constraints);
        Assert.False(hp.parking.activeSelf);
        // With rate .03 and 37 frames: the tap frame gives 1 step, and 35 more frames give 36
        // steps = 1.08, which is under 1.1. The next frame gives 37 steps = 1.11.
        Frames(frames - 2);
        Assert.True(hp.Temphealth < 1.1f);
        Frames(1);
        Assert.True(hp.Temphealth >= 1.1f);
        Assert.Equal(count, HpController.count);
        Frames(1);
        Assert.Equal(count + 1, HpController.count);
    }

    [Fact]
    public void ParkingFillsTheBarWhileFrozenThenAdvancesCount()
    {
        HpController hp = Start(2);
        // ADP is held here because the current vehicle changes once count advances.
        GameObject adp = hp.busplayer;

        Park(hp, .03f, 37);

        Assert.False(adp.GetComponent<RCC_CarControllerV3>().enabled);
        Assert.Equal(RigidbodyConstraints.FreezeAll, adp.GetComponent<Rigidbody>().constraints);
        Assert.False(GameObject.FindGameObjectWithTag("ADPHP").GetComponent<MeshRenderer>().enabled);
    }

    [Theory]
    [InlineData(2, "Image")]
    [InlineData(6, "Imagefuel")]
    [InlineData(11, "Imagecheck")]
    public void LevelStartsWithItsFirstBarEmptyAndTheButtonHidden(int level, string bar)
    {
        HpController hp = Start(level);

        Assert.Equal(bar, hp.Image.gameObject.name);
        Assert.Equal(0f, hp.Image.fillAmount);
        Assert.False(hp.parking.activeSelf);
    }

    /// <summary>
    /// Each step gives the expected current vehicle and the one waypoint then on. Level 7 shows
    /// that the waypoint follows the turn, not the vehicle, and that a vehicle can come back.
    /// </summary>
    [Theory]
    [InlineData(2, "ADP wayADP", "jugger wayjugger", "Bullet wayBullet")]
    [InlineData(4, "Bullet wayBullet", "jugger wayjugger", "ADP wayADP")]
    [InlineData(5, "ADP wayADP", "jugger wayjugger", "Bullet wayBullet", "police waypolice", "rhino wayrhino")]
    [InlineData(7, "rhino wayADP", "police wayjugger", "rhino wayBullet")]
    [InlineData(9, "rhino wayrhino", "Bullet wayBullet", "jugger wayjugger", "ADP wayADP")]
    public void EachLevelRunsItsVehiclesInTurnWithOnlyTheCurrentOnesOn(int level, params string[] steps)
    {
        HpController hp = Start(level);

        foreach (string step in steps)
        {
            Frames(1);
            string vehicle = step.Split(' ')[0];
            string arrow = "arrow" + (vehicle == "Bullet" ? "bullet" : vehicle);

            Assert.Equal(vehicle, hp.busplayer.tag);
            // Among the active vehicles, only the current one's controller is on. Vehicles outside
            // the cast are null here and skipped.
            Assert.Equal(new[] { vehicle }, Level.vehicles.Select(GameObject.FindGameObjectWithTag).Where(o => o != null && o.GetComponent<RCC_CarControllerV3>().enabled).Select(o => o.tag));
            Assert.Equal(new[] { arrow }, Level.arrows.Select(GameObject.FindGameObjectWithTag).Where(o => o != null && o.GetComponent<MeshRenderer>().enabled).Select(o => o.tag));
            Assert.Equal(new[] { step.Split(' ')[1] }, new[] { hp.wayADP, hp.wayjugger, hp.wayBullet, hp.waypolice, hp.wayrhino }.Where(o => o.activeSelf).Select(o => o.name));
            Park(hp, .03f, 37);
        }
    }

    [Fact]
    public void Level9SwitchesFromTheLowerCubeToTheUpperAtBullet()
    {
        HpController hp = Start(9);

        Assert.True(hp.lowercube.activeSelf && !hp.uppercube.activeSelf);
        Park(hp, .03f, 37);
        // This extra frame picks up the next vehicle, Bullet, and the cubes switch with it.
        Frames(1);
        Assert.True(hp.uppercube.activeSelf && !hp.lowercube.activeSelf);
    }

    [Fact]
    public void Level7ClearsTheRhinosFreezeAtItsSecondTurn()
    {
        HpController hp = Start(7);
        // The Rigidbody is held because rhino is both the first and the third vehicle of level 7.
        Rigidbody rhino = hp.busplayer.GetComponent<Rigidbody>();

        Park(hp, .03f, 37);
        Assert.Equal(RigidbodyConstraints.FreezeAll, rhino.constraints);
        Park(hp, .03f, 37);
        Frames(1);
        Assert.Equal(RigidbodyConstraints.None, rhino.constraints);
    }

    /// <summary>
    /// These cases pin the zone's edges: inside at 0.9 across and 0.4 back, outside at 0.5 back
    /// alone or at a full 1 across alone.
    /// </summary>
    [Theory]
    [InlineData(0.9f, 0.4f, true)]
    [InlineData(0f, 0.5f, false)]
    [InlineData(1f, 0f, false)]
    public void ParkButtonShowsOnlyInsideTheZone(float dx, float dz, bool shown)
    {
        HpController hp = Start(2);
        Vector3 drop = hp.droppoint.transform.position;

        // Only Drive's frame lets the scripts show or hide the button for the new position.
        Level.Drive(hp, drop.x - dx, drop.z - dz);

        Assert.Equal(shown, hp.parking.activeSelf);
    }

    [Fact]
    public void Level6ParksTheSameCarTwiceAndSwitchesToTheImageBar()
    {
        HpController hp = Start(6);
        Image fuel = hp.Image;

        // At .0301, 36 steps = 1.0836 and 37 steps = 1.1137. Later, on the Image bar, .06 gives 18
        // steps = 1.08 and 19 steps = 1.14.
        Park(hp, .0301f, 37);
        Frames(1);

        Assert.Equal(0f, fuel.fillAmount);
        Assert.Equal("Image", hp.Image.gameObject.name);
        // Park asserts that Drive moves the car, so the car must be unfrozen here.
        Assert.Equal(RigidbodyConstraints.None, hp.busplayer.GetComponent<Rigidbody>().constraints);
        Park(hp, .06f, 19);
    }

    [Fact]
    public void AfterTheLastParkATapNeverAdvancesCount()
    {
        HpController hp = Start(8);
        Park(hp, .03f, 37);

        // The button is still shown after the last park and the tap goes through, yet 100 frames
        // neither fill the bar nor advance count.
        Assert.True(Level.Tap(hp));
        Frames(100);

        Assert.Equal(1, HpController.count);
        Assert.True(hp.Temphealth < 1.1f);
    }

    [Fact]
    public void WellParkedShowsOnceAfterTheFirstParkAndHidesAgain()
    {
        HpController hp = Start(2);
        Park(hp, .03f, 37);
        Frames(1);

        GameObject message = GameObject.Find("FloatingDamage 1(Clone)");
        Assert.Same(GameObject.Find("RCCCanvas").transform, message.transform.parent);
        Assert.Equal("Well Parked!!", message.GetComponent<FloatingDamage>().TextDamage.text);
        Assert.False(Gameplay.clearedpoint || Gameplay.clearedpointflow);

        // 120 frames is 2 s at 60 frames a second, when the HideMe that ShowMe scheduled falls
        // due.
        Frames(120);
        Assert.False(message.activeSelf);
        Park(hp, .03f, 37);
        Frames(1);
        // Find sees only active objects, so null means the clone is hidden or gone.
        Assert.Null(GameObject.Find("FloatingDamage 1(Clone)"));
    }

    [Fact]
    public void PoolMakesAtMost20AndReusesAHiddenOne()
    {
        HpController hp = Start(2);
        List<FloatingDamage> pool = (List<FloatingDamage>)typeof(HpController).GetField("pooler", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(hp);

        // After 20 active objects, the 21st call neither makes a new one nor reuses one.
        for (int i = 0; i < 21; i++)
        {
            hp.CreateOrUseObj();
        }
        Assert.Equal(20, pool.Count);
        Assert.All(pool, f => Assert.True(f.gameObject.activeSelf));

        // The hides were scheduled at 1/60 + 2 s = 121/60, which is first reached on the 121st
        // frame.
        Frames(121);
        hp.CreateOrUseObj();

        Assert.Equal(20, pool.Count);
        Assert.Single(pool, f => f.gameObject.activeSelf);
    }
}
