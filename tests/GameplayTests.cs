/*
 * Plays whole levels from scripted command strings passed to Do: a click names an object, a method
 * and an optional argument, and a wait gives seconds of game time. Results are read back through
 * Show's text of an object's subtree, Object's transform, the LevelsController instance,
 * PrefsManager and the printed console text. Each test starts from StartLevel or the main menu.
 * The expected numbers follow only from the lengths of the waits, so changing a delay or speed in
 * the game means retracing these sums.
 */
using UnityEngine;
using Xunit;

public class GameplayTests : Play
{
    static LevelsController Levels => LevelsController.instence;

    [Fact]
    public void LevelSetUpUsesTheSavedLevelAndTheStartButtonActivatesIt()
    {
        Do("click MainUIController OnClickPlay 0", "wait 1");
        Assert.Contains("\"Survive the shrinking zone\"", Show("levelsStartDialog"));
        // The player is placed at one of two spawn points, so either printed position passes.
        Assert.Contains(Object("ourPlayer").position.ToString(), new[] { "(10, 0, 5)", "(-10, 0, 5)" });
        // The start button must hide the start dialog and turn on only the first level object,
        // leaving level2 inactive.
        Do("click _UIController OnCLickLevelStart", "click _levelController OnClickStart");
        Assert.Contains("levelsStartDialog (inactive)", Show("levelsStartDialog"));
        Assert.DoesNotContain("inactive", Show("level1"));
        Assert.Contains("level2 (inactive)", Show("level2"));
        Do("click _UIController OnCLickShowTask");
        Assert.Contains("taskText \"-Stay inside the zone\n-Survive until the zone stops\"", Show("taskText"));
    }

    [Fact]
    public void LevelClocksDropStarsAtTheirMarksAndFailAtZero()
    {
        StartLevel(2);
        // Worked case: with 5 seconds on the countdown and marks at 4 and 2, the clock is at 4 by
        // 1.5 s, dropping to 2 stars. By 3.5 s it has passed the 2-star mark, leaving 1 star. By
        // 5.5 s it has hit zero, and the out-of-time game-over message shows.
        Levels.levelsTime = 5;
        Levels.levelsMin3StarTime = 4;
        Levels.levelsMin2StarTime = 2;
        Do("click _levelController levelsCountDownTime", "wait 1.5");
        Assert.Equal(2, Levels.levelsStar);
        Do("wait 2");
        Assert.Equal(1, Levels.levelsStar);
        Assert.Contains("gameOverDialog (inactive)", Show("gameOverDialog"));
        Do("wait 2");
        Assert.Contains("\"You Need To Be More Fast\"", Show("gameOverDialog"));

        StartLevel(2);
        // Counting up with the default marks: 2 stars after 10.5 s, 1 star after 20.5 s, and the
        // clock reads 21 at that point.
        Do("click _levelController CountLevelsTime", "wait 10.5");
        Assert.Equal(2, Levels.levelsStar);
        Do("wait 10");
        Assert.Equal(1, Levels.levelsStar);
        Assert.Equal(21, Levels.levelsTime);

        StartLevel(2);
        // With no stars left, one countdown call must end the level at once with the friendly-fire
        // message, with no wait needed.
        Levels.levelsStar = 0;
        Do("click _levelController levelsCountDownTime");
        Assert.Contains("\"Try Not To Hit Freindly\"", Show("gameOverDialog"));
    }

    [Fact]
    public void LevelCompleteShowsStarsSavesProgressAndStopsTime()
    {
        StartLevel(2);
        // After 12 s of counting, the complete dialog must appear between 1.4 and 1.6 s after the
        // check. It records 2 stars and a best time of 13. Time keeps running until between 2.4
        // and 2.6 s, then stops.
        Do("click _levelController CountLevelsTime", "wait 12", "click _levelController checkIsLevelComplete False", "wait 1.4");
        Assert.Contains("levelCompleteDialog (inactive)", Show("levelCompleteDialog"));
        Do("wait 0.2");
        Assert.Equal(2, Count(Show("levelCompleteDialog"), "playerLevelStar"));
        Assert.DoesNotContain("inactive", Show("rateUsDialog"));
        Assert.Equal(PrefsManager.completed, PrefsManager.getLevelCompleteStatus(2));
        Assert.Equal(2, PrefsManager.getLevelsStars(2));
        Assert.Equal(13, PrefsManager.getLevelBestTime(2));
        Do("wait 0.8");
        Assert.Equal(1, Time.timeScale);
        Do("wait 0.2");
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void LevelFailedShowsGameOverAfterTheDelayAndStopsTime()
    {
        StartLevel(0);
        // The default failure delay puts the dialog between 0.4 and 0.6 s, and time stops within
        // 1.6 s. Dismissing it through the video callback must hide it and restore time.
        Do("click _levelController LevelFaild", "wait 0.4");
        Assert.Contains("gameOverDialog (inactive)", Show("gameOverDialog"));
        Do("wait 0.2");
        Assert.Contains("gameOverMessage \"Next Time Be Ready\"", Show("gameOverDialog"));
        Do("wait 1");
        Assert.Equal(0, Time.timeScale);
        Do("click _UIController OnVideoComplete");
        Assert.Contains("gameOverDialog (inactive)", Show("gameOverDialog"));
        Assert.Equal(1, Time.timeScale);

        StartLevel(0);
        // Passing 2 moves the dialog to between 1.9 and 2.1 s.
        Do("click _levelController LevelFaild 2", "wait 1.9");
        Assert.Contains("gameOverDialog (inactive)", Show("gameOverDialog"));
        Do("wait 0.2");
        Assert.Contains("\"Next Time Be Ready\"", Show("gameOverDialog"));
    }

    [Fact]
    public void PauseTasksAndItemDialogsStopTimeUntilClosed()
    {
        StartLevel(0);
        // Pausing must stop time within 0.1 s and freeze the level clock for the 3 s wait. One
        // second after unpausing, the clock has advanced by exactly 1.
        Do("click _levelController CountLevelsTime", "click _UIController OnCLickPause");
        Assert.Contains("sensitivitySlider value=0.5", Show("pauseDialog"));
        Do("wait 0.1");
        Assert.Equal(0, Time.timeScale);
        int levelTime = Levels.levelsTime;
        Do("wait 3");
        Assert.Equal(levelTime, Levels.levelsTime);
        Do("click _UIController OnCLickUnPause", "wait 1");
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("pauseDialog (inactive)", Show("pauseDialog"));
        Assert.Equal(levelTime + 1, Levels.levelsTime);

        // The task dialog stops time while open and restores it on hide.
        Do("click _UIController OnCLickShowTask", "wait 0.1");
        Assert.Contains("Stay inside the zone", Show("taskDialog"));
        Assert.Equal(0, Time.timeScale);
        Do("click _UIController OnCLickHideTask");
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("taskDialog (inactive)", Show("taskDialog"));

        // The tasks list keeps time running for 0.9 s and has stopped it by 1.0 s. Closing the
        // items dialog restarts it.
        Do("click _UIController TasksList", "wait 0.9");
        Assert.Equal(1, Time.timeScale);
        Do("wait 0.1");
        Assert.Equal(0, Time.timeScale);
        Do("click _UIController ItemsDialogueClose ItemsList");
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("ItemsList (inactive)", Show("ItemsList"));
    }

    [Fact]
    public void AfterALevelReplayNextLevelAndHomeLoadTheirScenes()
    {
        StartLevel(0);
        Do("click _UIController OnCLickReplay", "wait 0.04");
        Assert.Contains("\"Survive the shrinking zone\"", Show("startLevelText"));
        Do("click _UIController OnCLickNextLevel", "wait 0.04");
        Assert.Contains("\"Refuel the truck\"", Show("startLevelText"));
        Assert.Equal(PrefsManager.unLocked, PrefsManager.getCurrentLevelStatus(1));
        Assert.Equal(1, PrefsManager.getCurrentLevel());
        Do("click _UIController OnCLickHome", "wait 0.04");
        Assert.Equal("Main", EngineLoop.SceneName);
        Do("click gunSelection SetActive True", "click MainUIController OnClickGunSelectionPlay");
        Assert.DoesNotContain("levelButton2 not interactable", Show("levelsSelection"));
    }

    [Fact]
    public void HudShowsWaveHealthAmmoAndHeadshot()
    {
        StartLevel(0);
        Levels.CurrentWaveNumber = 3;
        // With 25 hit points the health fill is expected to be 0.25. The ammo text pairs the
        // bullets left with 90.
        GameObject.Find("ourPlayer").GetComponent<FPSPlayer>().hitPoints = 25;
        GameObject.Find("weapon").GetComponent<WeaponBehavior>().bulletsLeft = 12;
        Do("click _UIController enableHeadShotEffect", "wait 0.02");
        string hud = Show("hud");
        Assert.Contains("hudWaveText \"3\"", hud);
        Assert.Contains("playerHealthText fill=0.25", hud);
        Assert.Contains("ammoText \"12/90\"", hud);
        Assert.Contains("  headShotEffect\n", hud);
    }

    [Fact]
    public void ItemsListCountsItemsUpAndDown()
    {
        StartLevel(0);
        // Two PetrolBox adds and one Ammo add give counts 2 and 1, listed in first-added order.
        // Each ItemDestroyed subtracts one, and at zero the name turns green.
        Do("click _UIController InitialiseItem PetrolBox", "click _UIController InitialiseItem Ammo",
            "click _UIController InitialiseItem PetrolBox", "click ItemsList SetActive True");
        Assert.Contains("itemName \"Petrol Box\"\n      itemCount \"2\"\n    itemsListPrefab(Clone)\n      itemName \"Ammo\"\n      itemCount \"1\"", Show("ItemsList"));
        Do("click _UIController ItemDestroyed PetrolBox");
        Assert.Contains("itemName \"Petrol Box\"\n      itemCount \"1\"", Show("ItemsList"));
        Do("click _UIController ItemDestroyed PetrolBox");
        Assert.Contains("itemName \"Petrol Box\" color=RGBA(0, 1, 0, 1)\n      itemCount \"0\"", Show("ItemsList"));
    }

    [Fact]
    public void ZoneStagesCountDownShrinkAndTheLastOneWinsTheLevel()
    {
        StartLevel(0);
        // The zone timer shows 0 : 02 at 0.04 s. The first stage has shrunk to about scale 2 by
        // 3.54 s and is gone by 4.14 s. The second stage is then at one of two positions.
        Do("wait 0.04");
        Assert.Contains("hudTimeText \"0 : 02\"", Show("hudTimeText"));
        Do("wait 3.5");
        Assert.InRange(Object("zoneStage1").localScale.x, 1.8f, 2.2f);
        Do("wait 0.6");
        Assert.Contains("zoneStage1 (inactive)", Show("zoneStage1"));
        Assert.Contains("hudTimeText \"0 : 01\"", Show("hudTimeText"));
        Assert.Contains(Object("zoneStage2").position.ToString(), new[] { "(5, 0, 0)", "(0, 0, 5)" });
        Do("wait 2");
        // By 6.14 s the last stage has printed its survive message; the complete dialog is up by
        // 7.64 s, and no exception is printed by 8.64 s.
        Assert.Contains("You have Survive The WAve", printed.ToString());
        Assert.Contains("hudTimeText \"0 : 01\"", Show("hudTimeText"));
        Do("wait 1.5");
        Assert.DoesNotContain("inactive", Show("levelCompleteDialog"));
        Do("wait 1");
        Assert.DoesNotContain("Exception", printed.ToString());
    }

    [Fact]
    public void SlowDownsHalveTheZoneSpeedsForFiveSecondsAndRestartOnRepeat()
    {
        StartLevel(0);
        // A pickup at 0.5 s halves the speeds. The timer still reads 0 : 01 at 1.5 s and stage one
        // is only near scale 2.5 at 3.5 s, compared with about 2 by 3.54 s unslowed. The pickup
        // object is removed. By 5.6 s, 5.1 s after the pickup, the shrinking speed is back to 1.
        Do("wait 0.5", "click slowShirinkingPickup PickUpItem ourPlayer", "wait 1");
        Assert.Contains("\"0 : 01\"", Show("hudTimeText"));
        Do("wait 2");
        Assert.InRange(Object("zoneStage1").localScale.x, 2.4f, 2.6f);
        Assert.Null(GameObject.Find("slowShirinkingPickup"));

        Do("wait 2.1");
        Assert.Equal(1, ChangeCircle.timeSpeedForShirinking);

        StartLevel(0);
        // A second SetTimeSpeed at 4 s restarts the five seconds. So the speed is still halved at
        // 5.5 s, past when the first would have ended, and back to 1 by 9.1 s.
        Do("click CircleSetting SetTimeSpeed", "wait 1.5");
        Assert.Contains("\"0 : 02\"", Show("hudTimeText"));
        Do("wait 2.5", "click CircleSetting SetTimeSpeed", "wait 1.5");
        Assert.Equal(0.5f, ChangeCircle.timeSpeedForTimePassing);
        Do("wait 3.6");
        Assert.Equal(1, ChangeCircle.timeSpeedForTimePassing);
    }
}
