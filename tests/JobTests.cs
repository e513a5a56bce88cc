/*
 * Drives the player through scripted sessions and checks the text it prints, one test per job.
 * Each test may seed saved keys with Saved, then builds a script from the ToTitle, ToLevelSelect
 * and ToGameplay prefixes plus its own steps, runs it with Play, and cuts the output into per-show
 * snapshots with Shows. A snapshot s[n] holds what the n-th show printed, so assertions on it
 * check the state at that moment, while assertions on the whole output cover log lines such as
 * scene changes. Tests that call Play more than once share one data folder, so later runs see what
 * earlier ones saved.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>One short test for each job of shared/JOBS.md, through the player's own scenes.</summary>
public class JobTests : PlayerTest
{
    /// <summary>
    /// The key pressed right after the first show is expected not to skip the opening message,
    /// since s[0] still lacks the prompt; only the key given after wait 3, on the first screen,
    /// starts the transition that ends in Title.
    /// </summary>
    [Fact]
    public void J1_LaunchSetsUpTheSaveRestoresTheLanguageAndWaitsForAKey()
    {
        Saved(("selectedLanguage", "german"));
        string o = Play("show\nkey\nwait 3\nshow\nkey\nshow\nwait 2\n");
        string[] s = Shows(o);
        // Single fails unless exactly one user folder was made under SavesDir, and its name must
        // be digits only.
        string user = Path.GetFileName(Directory.GetDirectories(Path.Combine(data, "SavesDir")).Single());
        Assert.Matches("^[0-9]+$", user);
        Assert.True(File.Exists(Path.Combine(data, "SavesDir", user, "save.sav")));
        Assert.Contains("text Message: Finde alle Katzen", s[0]);
        Assert.DoesNotContain("PressAnyKey", s[0]);
        Assert.Contains("music Music0 volume 1.00 playing", s[0]);
        Assert.StartsWith("FirstScreen", s[1]);
        Assert.Contains("text PressAnyKey: Beliebige Taste drücken", s[1]);
        Assert.Contains("anim Transition: start", s[2]);
        Assert.EndsWith("[scene] Title\n", o);
    }

    [Fact]
    public void J2_TitleMenuIsTranslatedPlayGoesToLevelSelectQuitQuits()
    {
        string o = Play(ToTitle + "show\nclick PlayButton\nwait 2\n");
        // The trailing newline in the expected text rules out a hover style suffix, such as the
        // one J17 checks, after the label.
        Assert.Contains("text OptionsText: Options\n", Shows(o)[0]);
        Assert.Contains("text PlayText: Play\n", o);
        Assert.Contains("text QuitText: Quit\n", o);
        Assert.Contains("text CreditsText: Credits", o);
        Assert.Contains("[scene] LevelSelect", o);
        o = Play(ToTitle + "click QuitButton\nshow\n");
        Assert.Contains("[quit]", o);
        // After QuitButton the show prints no scene header, so Shows returns an empty array; that
        // is how the test sees that the player stopped.
        Assert.Empty(Shows(o));
    }

    [Fact]
    public void J3_OptionsAndCreditsPanelsOpenAndClose()
    {
        // s[2] is taken 0.6 s after closing, so the hide animation must have finished and dropped
        // the title by then; the last show follows one NextLanguageButton click, so the credit
        // roles must read in the next language.
        string[] s = Shows(Play(ToTitle + "click OptionsButton\nshow\nclick CloseOptionsButton\nshow\nwait 0.6\nshow\nclick CreditsButton\nshow\n"
            + "click CloseCreditsButton\nwait 0.6\nclick OptionsButton\nclick NextLanguageButton\nclick CreditsButton\nshow\n"));
        Assert.Contains("anim OptionsPanel: show", s[0]);
        Assert.Contains("text OptionsTitle: Options", s[0]);
        Assert.Contains("anim OptionsPanel: hide", s[1]);
        Assert.DoesNotContain("OptionsTitle", s[2]);
        Assert.Contains("anim CreditsPanel: show", s[3]);
        Assert.Contains("text Role1: Production", s[3]);
        Assert.Contains("text Role4: Soundtrack", s[3]);
        Assert.Contains("text Role1: Produção", s[4]);
    }

    /// <summary>
    /// The second Play reuses the data folder, so its s[0] checks every setting restored; the third
    /// checks that the language saved from the options is used in the pause menu and can be changed
    /// there.
    /// </summary>
    [Fact]
    public void J4_OptionsApplyAndAreRestoredOnTheNextStart()
    {
        string[] s = Shows(Play(ToTitle + "click OptionsButton\nshow\nslide MusicSlider 0.3\nslide FxSlider 0.2\nclick EdgeScrollingButton\n"
            + "click NextLanguageButton\nclick NextMapButton\nshow\nclick FullScreenButton\nshow\n"));
        // 0.50 is the expected default for both the music and the effects volume on a fresh save.
        Assert.Contains("slider FxSlider: 0.50", s[0]);
        Assert.Contains("music Music0 volume 0.50 playing", s[0]);
        Assert.Contains("music Music0 volume 0.30", s[1]);
        // The clicks on later buttons must already play at the effects volume of 0.20 set just
        // before.
        Assert.Matches("sound cliqueUI: .* volume 0.20", s[1]);
        Assert.Contains("button EdgeScrollingButton: On", s[1]);
        Assert.Contains("text SelectedLanguage: Português", s[1]);
        Assert.Contains("text OptionsTitle: Opções", s[1]);
        Assert.Contains("window 1632x918 Windowed", s[2]);
        s = Shows(Play(ToTitle + "click OptionsButton\nshow\nclick FullScreenButton\nshow\n"));
        Assert.Contains("slider MusicSlider: 0.30", s[0]);
        Assert.Contains("slider FxSlider: 0.20", s[0]);
        Assert.Contains("button FullScreenButton: Off", s[0]);
        Assert.Contains("button EdgeScrollingButton: On", s[0]);
        Assert.Contains("text SelectedLanguage: Português", s[0]);
        Assert.Contains("window 1632x918 Windowed", s[0]);
        // Toggling full screen from the restored windowed state must give 1920x1080 in exclusive
        // mode, the reverse of the first run.
        Assert.Contains("window 1920x1080 ExclusiveFullScreen", s[1]);
        s = Shows(Play(ToGameplay + "key escape\nshow\nclick PauseOptionsButton\nclick PreviousLanguageButton\nshow\n"));
        Assert.Contains("text ResumeText: Continuar", s[0]);
        Assert.Contains("text ResumeText: Resume", s[1]);
        Assert.Contains("text SelectedLanguage: English", s[1]);
    }

    [Fact]
    public void J5_MapPickerShowsTheMapAndCatsToRescueAndKeepsTheChoice()
    {
        // The saved map index of 4 must open the picker on MapFeira; two Next clicks reach
        // MapCentro, and the third Play, on the same folder, expects that choice kept.
        Saved(("idCenario", 4), ("FeiraCatsCounter", 37));
        string[] s = Shows(Play(ToTitle + "show\nclick NextMapButton\nclick NextMapButton\nshow\n"));
        Assert.Contains("image MapImage: MapFeira", s[0]);
        Assert.Contains("text MapName: Street market", s[0]);
        Assert.Contains("text MapDescription: Cats to rescue: 64", s[0]);
        Assert.Contains("image MapImage: MapCentro", s[1]);
        Assert.Contains("text MapDescription: Cats to rescue: 101", s[1]);
        Assert.Contains("image MapImage: MapCentro", Play(ToTitle + "show\n"));
    }

    [Fact]
    public void J6_GalleryOpensOnlyRescuedCats()
    {
        // Only the second gallery cat is saved as rescued, so CatButton0 must be locked, log a
        // refusal when clicked and leave the photo empty.
        Saved(("RescuedSpecialCatCentro", true));
        string o = Play(ToTitle + "show\nclick CatButton0\nclick CatButton1\nwait 1\nshow\n");
        string[] s = Shows(o);
        Assert.Contains("button CatButton0 (not interactable)", s[0]);
        Assert.Contains("button CatButton1\n", s[0]);
        Assert.Contains("image CatPhoto: none", s[0]);
        Assert.Contains("[not interactable] CatButton0", o);
        Assert.Contains("text CatName: Frajola", s[1]);
        Assert.Contains("text CatDescription: This cat rode the bus around downtown every day.", s[1]);
        Assert.Contains("image CatPhoto: PhotoFrajola", s[1]);
    }

    [Fact]
    public void J7_LevelSelectShowsThreePaintingsAndWalksToTheNext()
    {
        // Painting 0 with 12 found must show 38 left, which is 50 − 12; painting 1, saved complete
        // with 50 found, shows 0 and carries the download icon, while painting 0 has none.
        Saved(("FoundAllCatsPaint1", true), ("Paint1CatsCounter", 50), ("Paint0CatsCounter", 12));
        string[] s = Shows(Play(ToLevelSelect + "show\nclick PaintingNext\nwait 0.5\nshow\nwait 1.5\nshow\n"));
        Assert.Contains("button PaintingPrevious: Painting9\n", s[0]);
        Assert.Contains("text PaintingNamePrevious: Impression, Sunrise", s[0]);
        Assert.Contains("text PaintingPainterCurrent: Vincent van Gogh, 1889", s[0]);
        Assert.Contains("text CatsLeftCurrent: 38", s[0]);
        Assert.Contains("text CatsLeftNext: 0", s[0]);
        Assert.Contains("image DownloadIconNext", s[0]);
        Assert.DoesNotContain("DownloadIconCurrent", s[0]);
        Assert.Contains("sound passo", s[1]);
        // After 0.5 s of walking the camera x must pass 5, and the wall must sit between camera/2
        // − 0.2 and camera/2; for example a camera at 6.0 allows a wall from 2.8 to 3.0.
        float camera = float.Parse(Regex.Match(s[1], @"camera \(([0-9.]+),").Groups[1].Value);
        Assert.True(camera > 5);
        float wall = float.Parse(Regex.Match(s[1], @"sprite Wall: Wall at \(([0-9.]+),").Groups[1].Value);
        Assert.InRange(wall, camera / 2 - 0.2f, camera / 2);
        Assert.Contains("text PaintingNameCurrent: Mona Lisa", s[2]);
        // Visitor placement is read back from the saved keys after the run, so each of the four
        // visitors must appear in exactly the snapshot and slot matching its painting: 0 is
        // current before the walk, 1 is current and 2 is next after it.
        for (int i = 0; i < 4; i++)
        {
            int painting = FBPP.GetInt("Visitor" + i + "IdPainting");
            Assert.Equal(painting == 0, s[0].Contains($"image VisitorCurrent{i}:"));
            Assert.Equal(painting == 1, s[2].Contains($"image VisitorCurrent{i}:"));
            Assert.Equal(painting == 2, s[2].Contains($"image VisitorNext{i}:"));
        }
    }

    [Fact]
    public void J8_CurrentPaintingOpensGameplayThroughTheTransition()
    {
        // The transition must start within 2 s of the click, the scene must still be LevelSelect
        // 3.4 s after it and must be Gameplay 3.6 s after it, which bounds when the scene
        // switches.
        string[] s = Shows(Play(ToLevelSelect + "click PaintingCurrent\nshow\nwait 2\nshow\nwait 1.4\nshow\nwait 0.2\nshow\n"));
        Assert.Contains("anim OpenLevel: start", s[0]);
        Assert.DoesNotContain("anim Transition: start", s[0]);
        Assert.Contains("anim Transition: start", s[1]);
        Assert.StartsWith("LevelSelect", s[2]);
        Assert.StartsWith("Gameplay", s[3]);
        Assert.Contains("sprite Background: Painting0", s[3]);
    }

    [Fact]
    public void J9_WallpaperIsCopiedToDownloadsWithAMessage()
    {
        Saved(("FoundAllCatsPaint0", true));
        string[] s = Shows(Play(ToLevelSelect + "click DownloadIconCurrent\nshow\nclick CloseDownloadButton\nshow\nwait 1\nshow\n"));
        // The search covers every subfolder of Downloads in the test home, and Single requires
        // exactly one png to have been written.
        string file = Directory.GetFiles(Path.Combine(home, "Downloads"), "*.png", SearchOption.AllDirectories).Single();
        Assert.Equal("The Starry Night - Vincent van Gogh.png", Path.GetFileName(file));
        Assert.Equal("Wallpapers", Path.GetFileName(Path.GetDirectoryName(file)));
        Assert.Contains("text DownloadMessage: Wallpaper saved in your Downloads folder", s[0]);
        Assert.Contains("anim DownloadPanel: hide", s[1]);
        Assert.DoesNotContain("DownloadMessage", s[2]);
        // Overwriting the file with other content and downloading again checks that an existing
        // file is replaced by the bytes of the streaming asset, not kept.
        File.WriteAllText(file, "old");
        Play(ToLevelSelect + "click DownloadIconCurrent\n");
        Assert.Equal(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "Wallpapers", "1.png")), File.ReadAllBytes(file));
    }

    [Fact]
    public void J10_AClickedCatIsPaintedCountedAndSaved()
    {
        // Right after the click the sprite must still read Cat; only after 0.7 s does it read
        // CatFound at the given position. The second Play, on the same folder, expects the count
        // of 49 and the found sprite to be restored.
        string[] s = Shows(Play(ToGameplay + "click Cat7\nshow\nwait 0.7\nshow\n"));
        Assert.Contains("sound pincel", s[0]);
        Assert.Contains("sprite Cat7: Cat at", s[0]);
        Assert.Contains("sprite Cat7: CatFound at (15.00, -14.00)", s[1]);
        Assert.DoesNotContain("sprite Cat7: Cat at", s[1]);
        Assert.Contains("text CatsLeft: 49", s[1]);
        s = Shows(Play(ToLevelSelect + "show\nclick PaintingCurrent\nwait 4\nshow\n"));
        Assert.Contains("text CatsLeftCurrent: 49", s[0]);
        Assert.Contains("sprite Cat7: CatFound", s[1]);
        Assert.DoesNotContain("sprite Cat7: Cat at", s[1]);
    }

    [Fact]
    public void J11_HintCentresOnTheNearestCatWithSparksThenRecharges()
    {
        // The first hint must centre the camera at (9, 7) with sparks at (9, 8.70); the second
        // click comes at once while the hint recharges, so s[1] must hold a single sparks object
        // and an unmoved camera; after wait 30 a third hint moves to (9, 10) with flipped sparks.
        string[] s = Shows(Play(ToGameplay + "mouse 1900 1000\nclick SearchButton\nshow\nmouse 960 1079\nclick SearchButton\nshow\nwait 30\nclick SearchButton\nshow\n"));
        Assert.Contains("sound dica", s[0]);
        Assert.Contains("camera (9.00, 7.00)", s[0]);
        Assert.Contains("sprite Sparks(Clone): Sparks at (9.00, 8.70)\n", s[0]);
        Assert.Contains("button SearchButton fill 0.0", s[0]);
        Assert.Single(Regex.Matches(s[1], "sprite Sparks"));
        Assert.Contains("camera (9.00, 7.00)", s[1]);
        Assert.Contains("camera (9.00, 10.00)", s[2]);
        Assert.Contains("sprite Sparks(Clone): Sparks at (9.00, 12.30) flipped", s[2]);
    }

    [Fact]
    public void J12_CameraDragsZoomsScrollsAtTheEdgesAndShakes()
    {
        // Scroll −1 from the starting size of 6 must give 10.5, and scroll 2 then gives 4; a drag
        // of 100 pixels left and up from the centre moves the camera to (0.74, 0.74), and a click
        // on the background shakes it.
        string[] s = Shows(Play(ToGameplay + "scroll -1\nshow\nscroll 2\nmouse 960 540\ndrag 860 440\nshow\nclick Background\nshow\n"));
        Assert.Contains("camera (0.00, 0.00) size 10.50", s[0]);
        Assert.Contains("camera (0.74, 0.74) size 4.00", s[1]);
        Assert.Contains("anim Main Camera: shake", s[2]);
        Saved(("edgeScrolling", true));
        // The pointer is put at the centre before the route so that edge scrolling, now saved on,
        // does not move the camera on the way; holding it at the right edge for 1 s must move x
        // from 0 to 5.08.
        s = Shows(Play("mouse 960 540\n" + ToGameplay + "show\nmouse 1919 540\nwait 1\nshow\n"));
        Assert.Contains("camera (0.00, 0.00) size 6.00", s[0]);
        Assert.Contains("camera (5.08, 0.00)", s[1]);
    }

    [Fact]
    public void J13_PauseShowsCatsLeftAndTheSavedInventory()
    {
        // The two saved item keys must yield the inventory buttons Item1 and Item4 and no Item0,
        // and one right-click must close both the pause menu and the options panel opened from it.
        Saved(("GotItemCentro", true), ("GotItemFeira", true));
        string[] s = Shows(Play(ToGameplay + "key escape\nshow\nclick Item1(Clone)\nshow\nclick PauseOptionsButton\nshow\nrightclick\nshow\nwait 1\nshow\n"));
        Assert.Contains("anim PauseMenu: show", s[0]);
        Assert.Contains("text PauseCatsLeft: 50", s[0]);
        Assert.Contains("text InventoryTitle: Inventory", s[0]);
        Assert.Contains("button Item1(Clone)", s[0]);
        Assert.Contains("button Item4(Clone)", s[0]);
        Assert.DoesNotContain("Item0", s[0]);
        Assert.Contains("text InventoryDescription: Bus ticket: An old bus ticket from downtown.", s[1]);
        Assert.Contains("anim OptionsPanel: show", s[2]);
        Assert.Contains("anim PauseMenu: hide", s[3]);
        Assert.Contains("anim OptionsPanel: hide", s[3]);
        Assert.DoesNotContain("InventoryDescription", s[3]);
        Assert.DoesNotContain("OptionsTitle", s[4]);
    }

    [Fact]
    public void J14_FinalMessageShowsOncePerLaunchWithTheStoreLinks()
    {
        // With all ten paintings saved complete, the 60 characters after each open line,
        // deduplicated, must give two distinct links, one for each page button; going back to
        // Title and pressing Play again in the same launch must not reopen the message.
        Saved(Enumerable.Range(0, 10).Select(i => ("FoundAllCatsPaint" + i, (object)true)).ToArray());
        string o = Play(ToLevelSelect + "show\nclick GamePageButton\nclick DeveloperPageButton\nclick CloseFinalMessageButton\nwait 1\nshow\n"
            + "click BackButton\nwait 2\nclick PlayButton\nwait 2\nshow\n");
        string[] s = Shows(o);
        Assert.Contains("text FinalMessage: Congratulations! You found every cat in every painting!", s[0]);
        Assert.Contains("sound FaseCompleta", s[0]);
        Assert.Contains("music Music0 volume 0.50 stopped", s[0]);
        Assert.Equal(2, Regex.Matches(o, @"\[open\] https://").Select(m => o.Substring(m.Index, 60)).Distinct().Count());
        Assert.DoesNotContain("FinalMessage", s[1]);
        Assert.Contains("music Music0 volume 0.50 playing", s[1]);
        Assert.DoesNotContain("FinalMessage", s[2]);
    }

    [Fact]
    public void J15_LastPaintingLeadsToTheVictoryScreen()
    {
        // With paintings 0 to 8 saved complete and idLevel 9, finding all 50 cats in the last
        // painting must lead to Victory without the level-complete sound, log the final
        // achievement, open a link and let Menu return to Title.
        Saved(Enumerable.Range(0, 9).Select(i => ("FoundAllCatsPaint" + i, (object)true)).Append(("idLevel", 9)).ToArray());
        string o = Play(ToGameplay + Cats(50) + "wait 2.5\nshow\nwait 3\nshow\nclick FollowPageButton\nclick MenuButton\nwait 2\n");
        string[] s = Shows(o);
        Assert.StartsWith("Gameplay", s[0]);
        Assert.DoesNotContain("FaseCompleta", s[0]);
        Assert.StartsWith("Victory", s[1]);
        Assert.Contains("text VictoryMessage: Congratulations!", s[1]);
        Assert.Contains("text FollowPageText: Follow our page", s[1]);
        Assert.Contains("text MenuText: Menu", s[1]);
        Assert.Contains("[achievement] MEOWSTERPIECE", o);
        Assert.Contains("[open] https://", s[1]);
        Assert.EndsWith("[scene] Title\n", o);
    }

    [Fact]
    public void J16_AchievementsFollowTheCompletedPaintings()
    {
        // With paintings 3 and 5 saved complete, the run must report SALVADOR_PAWLI once even
        // though SpecialItem is clicked twice.
        Saved(("FoundAllCatsPaint3", true), ("FoundAllCatsPaint5", true));
        string o = Play(ToGameplay + "click SpecialCat\nclick SpecialItem\nclick SpecialItem\n");
        Assert.Single(Regex.Matches(o, @"\[achievement\] SALVADOR_PAWLI"));
        Assert.Contains("[achievement] GEORGES_SIAMAT", o);
        Assert.DoesNotContain("VINCENT_VAN_GATO", o);
        Assert.DoesNotContain("MEOWSTERPIECE", o);
    }

    [Fact]
    public void J17_CursorHoverCanvasCutoutTransitionAndEffects()
    {
        // Six map clicks and twelve language clicks, each followed by show, give enough click
        // sounds for the checks that the pitch varies within 0.9 to 1.3 and that more than one of
        // the clips Click0 to Click2 is used.
        string clicks = string.Concat(Enumerable.Repeat("click NextMapButton\nshow\n", 6)) + "click OptionsButton\n"
            + string.Concat(Enumerable.Repeat("click NextLanguageButton\nshow\n", 12));
        // Hovering must switch the cursor and grow PlayText to 38 with an arrow and CreditsText to
        // 36.5 without one; after leaving, PlayText drops its suffix and CreditsText reports 34.5
        // Normal.
        string o = Play(ToTitle + "hover PlayButton\nhover CreditsButton\nshow\nleave PlayButton\nleave CreditsButton\nshow\n" + clicks
            + "resize 1000 800\nclick TransitionTestButton\nwait 1.1\n");
        string[] s = Shows(o);
        Assert.Contains("[cursor] MouseClose\n[cursor] MouseOpen", o);
        Assert.Contains("text PlayText: Play (38 Underline)", s[0]);
        Assert.Contains("image PlayArrow: GoldenArrow", s[0]);
        Assert.Contains("text CreditsText: Credits (36.5 Underline)", s[0]);
        Assert.DoesNotContain("CreditsArrow", s[0]);
        Assert.Contains("text PlayText: Play\n", s[1]);
        Assert.DoesNotContain("PlayArrow", s[1]);
        Assert.Contains("text CreditsText: Credits (34.5 Normal)", s[1]);
        Assert.Contains("image Cutout: Cutout stencil NotEqual", s[0]);
        Assert.Contains("image CanvasDefault: Layout", s[0]);
        Assert.DoesNotContain("CanvasWide", s[0]);
        var pitches = Regex.Matches(o, @"sound cliqueUI: cliqueUI pitch ([0-9.]+)").Select(m => float.Parse(m.Groups[1].Value)).ToList();
        Assert.True(pitches.Distinct().Count() > 1 && pitches.All(p => p >= 0.9f && p <= 1.3f));
        Assert.True(Regex.Matches(o, @"sound cliqueUI: (Click[0-2]) ").Select(m => m.Groups[1].Value).Distinct().Count() > 1);
        // TransitionTestButton, pressed after the resize, must reach LevelSelect within 1.1 s, and
        // the log holds two Title scene lines.
        Assert.Equal(2, Regex.Matches(o, @"\[scene\] Title").Count);
        Assert.EndsWith("[scene] LevelSelect\n", o);
        // The --desktop size chooses the canvas: the default run shows Layout, 2560x1080 shows
        // LayoutWide and 1920x1200 shows Layout1910.
        Assert.Contains("image CanvasWide: LayoutWide", Play(ToTitle + "show\n", "--desktop", "2560x1080"));
        Assert.Contains("image Canvas1910: Layout1910", Play(ToTitle + "show\n", "--desktop", "1920x1200"));
    }
}
