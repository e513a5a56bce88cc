/*
 * Checks the edge cases behind the jobs, using the same script, save and snapshot helpers:
 * wrap-around, repeated or paused clicks, the hint recharge, camera limits, the demo mode, save
 * deletion and the default save folder. Several tests read saved keys through FBPP after Play
 * returns, so they check what was persisted and not only what was printed.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : PlayerTest
{
    /// <summary>
    /// Starting in English on idLevel 9, Previous language must wrap to Italiano and Next back to
    /// English, Previous map must wrap to MapFeira, and Next painting must go from 9 to 0.
    /// </summary>
    [Fact]
    public void LanguagesMapsAndPaintingsWrapAroundBothWays()
    {
        Saved(("idLevel", 9));
        string[] s = Shows(Play(ToTitle + "click OptionsButton\nclick PreviousLanguageButton\nshow\nclick NextLanguageButton\nshow\n"
            + "click PreviousMapButton\nshow\nclick PlayButton\nwait 2\nshow\nclick PaintingNext\nwait 2\nshow\nclick PaintingPrevious\nwait 2\nshow\n"));
        Assert.Contains("text SelectedLanguage: Italiano", s[0]);
        Assert.Contains("text SelectedLanguage: English", s[1]);
        Assert.Contains("image MapImage: MapFeira", s[2]);
        Assert.Contains("button PaintingCurrent: Painting9", s[3]);
        Assert.Contains("button PaintingNext: Painting0", s[3]);
        Assert.Contains("button PaintingCurrent: Painting0", s[4]);
        Assert.Contains("button PaintingPrevious: Painting9", s[4]);
        Assert.Contains("button PaintingCurrent: Painting9", s[5]);
    }

    [Fact]
    public void ACatCountsOnceAndNotWhilePaused()
    {
        // The second click on Cat0 must not count again; the first right-click pauses, so the Cat1
        // click before the second right-click is ignored and the saved counter ends at 1.
        string[] s = Shows(Play(ToGameplay + "click Cat0\nclick Cat0\nwait 1\nrightclick\nclick Cat1\nwait 1\nrightclick\nshow\n"));
        Assert.Contains("text CatsLeft: 49", s[0]);
        Assert.Contains("sprite Cat1: Cat at", s[0]);
        Assert.Equal(1, FBPP.GetInt("Paint0CatsCounter"));
    }

    [Fact]
    public void TheLastCatSavesCompletionHidesTheHintAndReturnsToLevelSelect()
    {
        // 0.8 s after the 50th cat the hint button must be gone and the music stopped; 3 s later
        // the camera has zoomed out past 7; 7 s after that the scene is LevelSelect with
        // completion saved.
        string[] s = Shows(Play(ToGameplay + Cats(50) + "wait 0.8\nshow\nwait 3\nshow\nwait 7\nshow\n"));
        Assert.DoesNotContain("SearchButton", s[0]);
        Assert.Contains("text CatsLeft: 0", s[0]);
        Assert.Contains("sound FaseCompleta", s[0]);
        Assert.Contains("music Music0 volume 0.50 stopped", s[0]);
        Assert.True(float.Parse(Regex.Match(s[1], @"size ([0-9.]+)").Groups[1].Value) > 7);
        Assert.StartsWith("LevelSelect", s[2]);
        Assert.Contains("button DownloadIconCurrent", s[2]);
        Assert.Contains("text CatsLeftCurrent: 0", s[2]);
        Assert.Contains("music Music0 volume 0.50 playing", s[2]);
        Assert.True(FBPP.GetBool("FoundAllCatsPaint0"));
    }

    [Fact]
    public void TheHintWaitsForItsRechargeWhichIsSavedOnLeaving()
    {
        // Fill 0.3 after 9 s of recharge means 9 of 30 s, so the 6 s spent outside Gameplay must
        // not be added; the hint is then refused until 21 more seconds, 9 + 21 = 30, complete it.
        string[] s = Shows(Play(ToGameplay + "click SearchButton\nwait 9\nclick MenuButton\nwait 2\nclick PaintingCurrent\nwait 4\nshow\n"
            + "click SearchButton\nshow\nwait 21\nshow\nclick SearchButton\nshow\n"));
        Assert.Contains("button SearchButton fill 0.3", s[0]);
        Assert.DoesNotContain("sprite Sparks", s[1]);
        Assert.Contains("button SearchButton\n", s[2]);
        Assert.Contains("sprite Sparks", s[3]);
    }

    [Fact]
    public void TheCameraStaysInsideTheBackgroundAndHoldsStillWhilePaused()
    {
        // The clamped figures fit a background reaching 32 by 16 units from its centre in a 16:9
        // view: 32 − 6·16/9 = 21.33 and 16 − 6 = 10, then 32 − 10.5·16/9 = 13.33 and 16 − 10.5 =
        // 5.5; while paused, zooming and dragging must change nothing.
        string[] s = Shows(Play(ToGameplay + "mouse 1900 1000\ndrag 0 0\nmouse 1900 1000\ndrag 0 0\nshow\nscroll -1\nshow\n"
            + "rightclick\nscroll 1\nmouse 0 0\ndrag 1900 1000\nshow\n"));
        Assert.Contains("camera (21.33, 10.00) size 6.00", s[0]);
        Assert.Contains("camera (13.33, 5.50) size 10.50", s[1]);
        Assert.Contains("camera (13.33, 5.50) size 10.50", s[2]);
    }

    [Fact]
    public void TheFinalMessageCountsTheDemosTwoPaintingsAndShowsAgainNextLaunch()
    {
        // With paintings 0 and 1 complete, only --demo must count the game as finished, and it
        // must show the message again on a new launch.
        Saved(("FoundAllCatsPaint0", true), ("FoundAllCatsPaint1", true));
        Assert.DoesNotContain("FinalMessage", Play(ToLevelSelect + "show\n"));
        Assert.Contains("text FinalMessage", Play(ToLevelSelect + "show\n", "--demo"));
        Assert.Contains("text FinalMessage", Play(ToLevelSelect + "show\n", "--demo"));
    }

    [Fact]
    public void TheDemoLocksEveryPaintingButTheFirstTwo()
    {
        // In demo mode painting 2 must be locked with a warning, and moving back to painting 0
        // must show the locked painting 9 as previous.
        Saved(("idLevel", 1));
        string o = Play(ToLevelSelect + "show\nclick PaintingNext\nclick PaintingPrevious\nwait 2\nshow\n", "--demo");
        string[] s = Shows(o);
        Assert.Contains("button PaintingNext: Painting2 (not interactable)", s[0]);
        Assert.Contains("image FullVersionWarningNext", s[0]);
        Assert.Contains("button PaintingCurrent: Painting1\n", s[0]);
        Assert.DoesNotContain("FullVersionWarningCurrent", s[0]);
        Assert.DoesNotContain("FullVersionWarningPrevious", s[0]);
        Assert.Contains("[not interactable] PaintingNext", o);
        Assert.Contains("button PaintingCurrent: Painting0\n", s[1]);
        Assert.Contains("button PaintingPrevious: Painting9 (not interactable)", s[1]);
    }

    [Fact]
    public void DeletingTheSaveAsksFirst()
    {
        // The saved map index of 2 must show MapParque. After No, nothing changes; after Yes,
        // Title reloads with MapPraia, English and the counter key removed, even though the
        // language was changed just before.
        Saved(("Paint0CatsCounter", 12), ("idCenario", 2));
        string o = Play(ToTitle + "click OptionsButton\nclick DeleteSaveButton\nshow\nclick NoButton\nwait 1\nshow\nclick NextLanguageButton\nclick DeleteSaveButton\nclick YesButton\nwait 0.1\nclick OptionsButton\nshow\n");
        string[] s = Shows(o);
        Assert.Contains("text ConfirmTitle: Delete save", s[0]);
        Assert.Contains("text ConfirmMessage: Delete all your progress? This cannot be undone.", s[0]);
        Assert.Contains("text YesText: Yes", s[0]);
        Assert.Contains("image MapImage: MapParque", s[0]);
        Assert.DoesNotContain("ConfirmTitle", s[1]);
        Assert.Contains("image MapImage: MapParque", s[1]);
        Assert.Equal(2, Regex.Matches(o, @"\[scene\] Title").Count);
        Assert.Contains("image MapImage: MapPraia", s[2]);
        Assert.Contains("text SelectedLanguage: English", s[2]);
        Assert.Contains("text PlayText: Play\n", s[2]);
        Assert.False(FBPP.HasKey("Paint0CatsCounter"));
    }

    [Fact]
    public void WithoutSteamTheSaveGoesToTheNoneFolder()
    {
        // Starting only the save setup object, outside Player.Run, must place the save in a folder
        // named none under the data path.
        Application.persistentDataPath = data;
        Host.scenes["Bare"] = () => new GameObject("FBPPInit").AddComponent<FBPPInit>();
        Host.Start("Bare");
        FBPP.SetInt("idLevel", 3);
        Assert.True(File.Exists(Path.Combine(data, "SavesDir", "none", "save.sav")));
    }
}
