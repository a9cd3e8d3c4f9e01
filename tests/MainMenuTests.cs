/*
 * Drives the main menu through the test host and checks the saved state, screens, dialogs,
 * animations and platform calls it produces. Each test starts on a fresh save folder, so it begins
 * as a first run with 5000 cash. Commands go in as text, and the results are read back from the
 * shown object tree, from what the game printed and from the stored prefs. Restart reuses the same
 * folder, which is how persistence between runs is tested.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MainMenuTests : Play
{
    [Fact]
    public void FirstRunUnlocksAndSelectsTheStartingGunsAndLevelAndGivesCashOnce()
    {
        // Nothing has been set yet, so these values come from the first-run setup: gun 1,
        // secondary 0 and level 0 unlocked and selected.
        Assert.Equal(PrefsManager.unLocked, PrefsManager.getGunStatus(1));
        Assert.Equal(PrefsManager.unLocked, PrefsManager.getSecondaryStatus(0));
        Assert.Equal(PrefsManager.unLocked, PrefsManager.getCurrentLevelStatus(0));
        Assert.Equal(1, PrefsManager.getSelectedGun());
        Assert.Equal(0, PrefsManager.getSelectedSecondary());
        Assert.Equal(5000, PrefsManager.getTotalCash());
        // Restart starts the host again on the same save folder, so cash still being 5000 shows
        // the first-run grant is not added a second time.
        Restart();
        Assert.Equal(5000, PrefsManager.getTotalCash());
    }

    [Fact]
    public void MenuScreensOpenAndClose()
    {
        Do("click MainUIController OnClickStore");
        Assert.DoesNotContain("inactive", Show("store"));
        Do("click MainUIController OnClickStoreBack");
        Assert.Contains("store (inactive)", Show("store"));

        // The gun selection screen is activated first because the test then checks that
        // OnClickGunSelectionPlay deactivates it.
        Do("click gunSelection SetActive True", "click MainUIController OnClickGunSelectionPlay");
        Assert.Contains("gunSelection (inactive)", Show("gunSelection"));
        Assert.Contains("levelButton1", Show("levelsSelection"));
        // The heading in canvasMessage follows the current screen, so it is checked again after
        // going back.
        Assert.Contains("\"LEVEL SELECTION\"", Show("canvasMessage"));
        Do("click MainUIController OnClickBack");
        Assert.Contains("levelsSelection (inactive)", Show("levelsSelection"));
        Assert.Contains("\"GUN SELECTION\"", Show("canvasMessage"));
        Do("click gunSelection SetActive True", "click MainUIController OnClickGunSelectionBack");
        Assert.Contains("gunSelection (inactive)", Show("gunSelection"));

        Do("click MainUIController OnClickExit");
        // Opening the quit dialog makes the main canvas non-interactable, and OnClickNo restores
        // it.
        Assert.Contains("mainCanvas not interactable", Show("mainCanvas"));
        Do("click MainUIController OnClickNo");
        Assert.Contains("quitDialog (inactive)", Show("quitDialog"));
        Assert.DoesNotContain("not interactable", Show("mainCanvas"));
        Do("click MainUIController OnClickYes");
        // Quitting is seen only through the line the host prints.
        Assert.Contains("quit", printed.ToString());

        Do("click MainUIController OnClickRateUs", "click MainUIController OnRateUs");
        Assert.DoesNotContain("inactive", Show("rateUsDialog"));
        // The rate-us link includes the running app's identifier.
        Assert.Contains("open url: https://play.google.com/store/apps/details?id=" + Application.identifier, printed.ToString());
        Do("click MainUIController objectDeactive rateUsDialog");
        Assert.Contains("rateUsDialog (inactive)", Show("rateUsDialog"));
        // More games ends with its dialog inactive, while both the developer page and the privacy
        // policy were opened through printed URLs.
        Do("click MainUIController OnClickMoreGames", "click MainUIController OnMoreGames", "click MainUIController OnClickPrivacyPolicy");
        Assert.Contains("moreGamesDialog (inactive)", Show("moreGamesDialog"));
        Assert.Contains("open url: https://play.google.com/store/apps/developer?id=", printed.ToString());
        Assert.Contains("privacy-policy", printed.ToString());
    }

    [Fact]
    public void LevelButtonsShowSavedProgressAndOnlyUnlockedOnesLoadTheirLevel()
    {
        // The saved progress is level 0 completed with 2 stars and a 42 second best time, plus
        // level 1 unlocked. Restart makes the menu build its level buttons from these values.
        PrefsManager.setLevelCompleteStatus(0, PrefsManager.completed);
        PrefsManager.setLevelsStars(0, 2);
        PrefsManager.setLevelBestTime(0, 42);
        PrefsManager.setCurrentLevelStatus(1, PrefsManager.unLocked);
        Restart();
        // The short wait gives the level buttons time to fill in their text before they are read.
        Do("click gunSelection SetActive True", "click MainUIController OnClickGunSelectionPlay", "wait 0.1");
        string buttons = Show("levelsSelection");
        Assert.Contains("levelTimeText \"42 sec\"", buttons);
        // Count counts lines whose trimmed text is exactly "star", so only level 0's two earned
        // stars are shown.
        Assert.Equal(2, Count(buttons, "star"));
        // An unlocked level with no saved best time shows this placeholder instead of a time.
        Assert.Contains("levelTimeText \"--:--\"", buttons);
        // A locked level's button is non-interactable and has a levelLock child directly under it.
        Assert.Contains("levelButton3 not interactable\n    levelLock", buttons);

        // Do returns the host's answer, so the click is refused with this message and the scene
        // stays "Main".
        Assert.Equal("levelButton3 is not interactable", Do("click levelButton3 loadLevel", "wait 0.1"));
        Assert.Equal("Main", EngineLoop.SceneName);
        Do("click levelButton2 loadLevel", "wait 0.1");
        Assert.Contains("\"Refuel the truck\"", Show("startLevelText"));
    }

    [Fact]
    public void PlayShowsTheLoadingScreenThenLoadsTheChosenLevel()
    {
        // The level number is passed to OnClickPlay as an argument.
        Do("click MainUIController OnClickPlay 2", "wait 0.5");
        Assert.DoesNotContain("inactive", Show("loading"));
        // Half a second in, the loading screen is showing but the scene has not changed. The
        // level's start text appears only after a further half second.
        Assert.Equal("Main", EngineLoop.SceneName);
        Do("wait 0.5");
        Assert.Contains("\"Protect the supply crate\"", Show("startLevelText"));
    }

    [Fact]
    public void StoreBundleIsNotPaidGrantsNothingAndClosesTheStore()
    {
        // The bundle purchase is reported as not paid, so cash stays 5000, yet the store still
        // closes.
        Do("click MainUIController OnClickStore", "click MainUIController OnClickBundle bundle_all_guns");
        Assert.Contains("billing: bundle_all_guns not paid", printed.ToString());
        Assert.Equal(5000, PrefsManager.getTotalCash());
        Assert.Contains("store (inactive)", Show("store"));
    }

    [Fact]
    public void FreeCashAsksForAVideoThatCannotBeServed()
    {
        // Accepting the free-cash offer closes its dialog and shows the "video not available"
        // dialog, and the offer grants no cash.
        Do("click MainUIController FreeCash", "click MainUIController FreeCashYes");
        Assert.Contains("FreeCashDialoge (inactive)", Show("FreeCashDialoge"));
        Assert.Contains("\"Video not available\"", Show("videoNotAvailble"));
        Do("click MainUIController Ok");
        Assert.Contains("videoNotAvailble (inactive)", Show("videoNotAvailble"));
        Do("click MainUIController FreeCash", "click MainUIController FreeCashNo");
        Assert.Contains("FreeCashDialoge (inactive)", Show("FreeCashDialoge"));
        Assert.Equal(5000, PrefsManager.getTotalCash());
    }

    [Fact]
    public void DialogsAnimateWhenEnabled()
    {
        Do("click MainUIController OnClickStore", "wait 0.2");
        // At 0.2 seconds the store is still offset 720 units down. By 0.7 seconds it no longer
        // shows any position offset.
        Assert.Contains("position=(0, -720, 0)", Show("store"));
        Do("wait 0.5");
        Assert.DoesNotContain("position", Show("store"));
        // Closing and reopening the store restarts the slide from the offset position at once.
        Do("click MainUIController OnClickStoreBack", "click MainUIController OnClickStore");
        Assert.Contains("position=(0, -720, 0)", Show("store"));

        Do("click MainUIController FreeCash", "wait 0.26");
        // The free-cash dialog fades in, with alpha 0.52 at 0.26 seconds.
        Assert.Contains("color=RGBA(1, 1, 1, 0.52)", Show("FreeCashDialoge"));
        Do("click MainUIController OnClickRateUs", "wait 0.5");
        Assert.Contains("scale=(1.2, 1.2, 1)", Show("rateUsDialog"));
        Do("click MainUIController OnClickMoreGames", "wait 2");
        // At 2 seconds the dialog is turned, with forward.x above 0.3. By 4 seconds it has turned
        // back, with forward.x under 0.01.
        float turned = Object("moreGamesDialog").forward.x;
        Do("wait 2");
        Assert.True(turned > 0.3f && Object("moreGamesDialog").forward.x < 0.01f);
    }

    [Fact]
    public void StoryTextIsTypedOneCharacterAtATime()
    {
        // The story text starts with its first character already showing, and three more
        // characters appear within 0.18 seconds.
        Assert.Contains("storyText \"H\"", Show("storyText"));
        Do("wait 0.18");
        Assert.Contains("storyText \"Hold\"", Show("storyText"));
        Do("wait 3");
        Assert.Contains("storyText \"Hold the zone. Refuel the truck.\"", Show("storyText"));
    }

    [Fact]
    public void ShareWritesAScreenshotAndSendsItOncePerRun()
    {
        // Two share clicks still produce a single screenshot file and a single "shareCall" line,
        // so sharing runs once per run.
        Do("click ShareChanged Clicked", "click ShareChanged Clicked", "wait 0.02");
        var png = Assert.Single(Directory.GetFiles(SaveFolder, "*.png"));
        // The file's first four bytes must match a fixed header.
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(png).Take(4));
        string output = printed.ToString();
        Assert.Single(output.Split('\n'), line => line == "shareCall");
        Assert.Contains("putExtra(null, Download the most amazing game", output);
        // The file URI handed to the share intent is built from the screenshot's own path.
        Assert.Contains("android.net.Uri.parse(file://" + png + ")", output);
        Assert.Contains("currentActivity.startActivity(android.content.Intent)", output);
    }

    [Fact]
    public void NativeSoundIsCreatedAndInitialisedThroughTheAndroidBridge()
    {
        // No commands are run, so the native sound object is created and initialised with the
        // current activity during startup.
        string output = printed.ToString();
        Assert.Contains("android: com.garvavex.soundpool.SoundPoool.new()", output);
        Assert.Contains("android: com.garvavex.soundpool.SoundPoool.initSound(currentActivity)", output);
    }
}
