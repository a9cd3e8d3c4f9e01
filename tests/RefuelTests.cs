/*
 * Tests the level where fuel barrels are carried to the truck and poured in, and checks the map
 * icons on objects. Each test starts a level through StartLevel. Barrels finds whichever numbered
 * barrels the level left in the scene, because the count changes from run to run. Pour chains the
 * pick-up, show-refill, pour, hold and stop commands, and the hold time decides whether a barrel
 * counts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RefuelTests : Play
{
    /// <summary>
    /// Only petrolBox1 to petrolBox14 are looked up, and missing ones are skipped, so the array can
    /// be shorter than 14.
    /// </summary>
    static GameObject[] Barrels() =>
        Enumerable.Range(1, 14).Select(i => GameObject.Find("petrolBox" + i)).Where(b => b != null).ToArray();

    string Pour(string barrel, float seconds) => Do("click " + barrel + " PickUpItem ourPlayer", "wait 0.02",
        "click oilFiller SetRefillButton True", "click oilFiller RefilCar", "wait " + seconds, "click oilFiller StopRefil", "wait 0.02");

    [Fact]
    public void BarrelsPouredIntoTheTruckRaiseTheCountAndTheLastOneWinsTheLevel()
    {
        StartLevel(1);
        Do("wait 0.02");
        var barrels = Barrels();
        // The level keeps between 8 and 14 of the 14 barrels.
        Assert.InRange(barrels.Length, 8, 14);
        Assert.Contains("BarelsCount \"0/" + barrels.Length + "\"", Show("oilDisplayer"));

        Do("click oilFiller SetRefillButton True");
        // The refill button stays hidden until a barrel is held.
        Assert.Contains("refillButton (inactive)", Show("refillButton"));
        Do("click " + barrels[0].name + " PickUpItem ourPlayer", "wait 0.02", "click oilFiller SetRefillButton True");
        Assert.DoesNotContain("inactive", Show("refillButton"));
        // Holding a barrel swaps the weapon mesh under the camera for the carry animation object,
        // and the weapon returns once the barrel is poured.
        Assert.Contains("animObject", Show("cameraControl"));
        Assert.DoesNotContain("weaponMesh", Show("cameraControl"));
        Do("click oilFiller RefilCar", "wait 0.1");
        // Pouring is partway done at 0.1 seconds, with fill at 0.6, and the barrel counts by 0.2
        // seconds.
        Assert.Contains("fill fill=0.6", Show("OilFillBar"));
        Do("wait 0.1");
        Assert.Contains("BarelsCount \"1/" + barrels.Length + "\"", Show("oilDisplayer"));
        Assert.Contains("weaponMesh", Show("cameraControl"));

        foreach (var barrel in barrels.Skip(1)) Pour(barrel.name, 0.3f);
        Assert.Contains("BarelsCount \"" + barrels.Length + "/" + barrels.Length + "\"", Show("oilDisplayer"));
        // The level complete dialog appears within 1.5 seconds of the last barrel.
        Do("wait 1.5");
        Assert.DoesNotContain("inactive", Show("levelCompleteDialog"));
    }

    [Fact]
    public void APourReleasedEarlyCountsNothingAndADroppedBarrelKeepsItsFill()
    {
        StartLevel(1);
        var barrels = Barrels();
        // Stopping at 0.1 seconds counts no barrel and hides the fill bar.
        Pour(barrels[0].name, 0.1f);
        Assert.Contains("BarelsCount \"0/", Show("oilDisplayer"));
        Assert.Contains("OilFillBar (inactive)", Show("OilFillBar"));

        Do("click oilFiller DropOilBox", "wait 0.02");
        Assert.Contains("dropButton (inactive)", Show("dropButton"));
        // A dropped barrel becomes an OilPrefab clone that keeps its partial fill. Pouring resumes
        // at 0.7, and 0.08 seconds more finishes it.
        Do("click OilPrefab(Clone) PickUpItem ourPlayer", "click oilFiller RefilCar");
        Assert.Contains("fill fill=0.7", Show("OilFillBar"));
        Do("wait 0.08");
        Assert.Contains("BarelsCount \"1/", Show("oilDisplayer"));
    }

    [Fact]
    public void AnyBarrelCanBeLeftOutOfTheShuffle()
    {
        StartLevel(1);
        // The shuffle is random, so the level is replayed up to 2000 times until a run keeps 13
        // barrels with petrolBox14 left out.
        for (int run = 0; run < 2000; run++)
        {
            Do("click _UIController OnCLickReplay", "wait 0.02", "click _levelController OnClickStart");
            var barrels = Barrels();
            if (barrels.Length == 13 && GameObject.Find("petrolBox14") == null) return;
        }
        Assert.Fail("the last barrel was never left out of 13");
    }

    [Fact]
    public void MapIconsAppearASecondAfterEnableAtAFixedHeightAndGoOnDisable()
    {
        StartLevel(2);
        // The icon is absent at 0.96 seconds and present at 1.02 seconds, placed at height -55.
        Do("wait 0.96");
        Assert.Null(GameObject.Find("mapiconPrefab(Clone)"));
        Do("wait 0.06");
        Assert.Contains("mapiconPrefab(Clone) position=(5, -55, 5)", Show("mapiconPrefab(Clone)"));
        // Disabling and enabling the object again still leaves just one icon.
        Do("click protectItem SetActive False", "click protectItem SetActive True", "wait 1.1");
        Assert.Single(EngineLoop.SceneObjects, g => g.name == "mapiconPrefab(Clone)");
        Do("click protectItem SetActive False", "wait 0.02");
        Assert.Null(GameObject.Find("mapiconPrefab(Clone)"));

        StartLevel(1);
        Do("wait 1.1");
        int barrels = Barrels().Length;
        // Each barrel has its own icon, and picking a barrel up removes that barrel's icon.
        Assert.Equal(barrels, EngineLoop.SceneObjects.Count(g => g.name == "mapiconPrefab(Clone)"));
        Do("click " + Barrels()[0].name + " PickUpItem ourPlayer", "wait 0.02");
        Assert.Equal(barrels - 1, EngineLoop.SceneObjects.Count(g => g.name == "mapiconPrefab(Clone)"));
    }
}
