/*
 * Plays the game through the SceneTest helpers: each fact launches the scene with some saved
 * progress, then clicks buttons by name, drags tiles between slots, presses keys or runs the
 * player loop. It then checks the saved prefs, the lines Shows finds in the scene's printed state,
 * the sound and ad lines written to output, and fields of the scene's gamePlay and UI objects.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each screen's job, played on the example's scene.
/// </summary>
public class JobTests : SceneTest
{
    [Fact]
    public void TitleCountsTheLaunchAndShowsTheLevelsLeftAndTheNewStoryBadge()
    {
        Launch(solvedLevels: 3);

        Assert.Equal(1, Pref(ConstKey.ENTER_GAME_COUNT));
        Assert.Contains("[sound] bgmStart, volume 0.5", output.ToString());
        // 57 is the 60 levels less the 3 solved ones.
        Assert.True(Shows("button HideLevelBtn \"57\" (alpha 0.30)"));
        // Level 3 is solved and lies beyond story_max (1 until the story is read).
        Assert.True(Shows("button StoryBtn"));

        // Relaunch keeps the saved prefs, so the launch count goes from 1 to 2.
        Relaunch();
        Assert.Equal(2, Pref(ConstKey.ENTER_GAME_COUNT));

        // A launch with default progress expects the story button dimmed to alpha 0.80 rather than
        // the plain one seen with level 3 solved.
        Launch();
        Assert.True(Shows("button StoryBtn (alpha 0.80)"));
    }

    [Fact]
    public void PlayOpensThePickerWithSolvedLevelsMarkedAndBackPutsItAway()
    {
        Launch(solvedLevels: 2);
        Click("PlayBtn");

        // Only solved levels carry the check mark: Level1 has it, Level3 does not, and the list
        // runs to Level60.
        Assert.True(Shows("button Level1 \"1\" \"✓\""));
        Assert.True(Shows("button Level3 \"3\""));
        Assert.True(Shows("button Level60 \"60\""));

        Click("PickerBackBtn");
        // Back deactivates the picker, and its level buttons leave the printed scene.
        Assert.False(scene.levelSelectUI.gameObject.activeSelf);
        Assert.DoesNotContain("Level1", scene.Show());
    }

    [Fact]
    public void AClickedLevelStartsWithItsTilesAndIsWonWhenEveryTileIsInItsSlot()
    {
        Launch();
        StartLevel(4);

        Assert.Equal(4, scene.gamePlay.curLevel);
        Assert.True(Shows("slot Top1: tile 1 #FF0000"));
        Assert.True(Shows("slot Bottom1: empty"));
        // Level 4's hint slot holds its tile from the start.
        Assert.True(Shows("slot Bottom2: tile 6 #FFFFFF image tile6 #00FFFF"));
        Assert.Contains("[sound] bgm5 (loop), volume 0.5", output.ToString());

        Solve();

        Assert.Equal(1, Pref("level_4"));
        Assert.Contains("[sound] win, volume 1", output.ToString());
        Assert.False(Shows("slot Top1: empty"));
        Assert.True(Shows("button NextBtn"));
    }

    [Fact]
    public void AWrongPlacementIsNotAWinAndADropOnNoSlotPutsTheTileBack()
    {
        Launch();
        StartLevel(1);
        // Level 1 wants tiles 2, 3, 4 in Bottom1 to Bottom3; Top1 holds 4, Top2 3 and Top3 2.
        scene.Drag("Top1", "Bottom1");
        scene.Drag("Top2", "Bottom2");
        scene.Drag("Top3", "Bottom3");
        // win is read only after two seconds of frames, so a result set some time after the drop,
        // rather than during it, is still counted.
        PlayerLoop.Run(2f);

        // Bottom1 got 4 and Bottom3 got 2, the reverse of what level 1 wants, while Bottom2's 3 is
        // right, so the board is not won.
        Assert.False(scene.gamePlay.win);
        Assert.Equal(0, Pref("level_1"));

        // Dropping on no slot leaves tile 4 where it was, in Bottom1.
        scene.Drag("Bottom1", null);
        Assert.True(Shows("slot Bottom1: tile 4 #FFFF00"));
        // A drag swaps the two slots' tiles.
        scene.Drag("Bottom1", "Bottom3");
        // After the swap Bottom1 to Bottom3 hold 2, 3, 4, the order level 1 wants, so this wait
        // ends in a win.
        PlayerLoop.Run(2f);
        Assert.True(scene.gamePlay.win);
    }

    [Fact]
    public void AHintSlotRefusesDragsFromAndOntoIt()
    {
        Launch();
        StartLevel(4);

        // The first drag starts from the hint slot and the second ends on it; both are expected to
        // change nothing.
        scene.Drag("Bottom2", "Bottom1");
        scene.Drag("Top1", "Bottom2");

        Assert.True(Shows("slot Bottom2: tile 6 #FFFFFF image tile6 #00FFFF"));
        Assert.True(Shows("slot Top1: tile 1 #FF0000"));
        Assert.True(Shows("slot Bottom1: empty"));
    }

    [Fact]
    public void MusicFollowsTheLevelAndEveryFifthWinShowsAnAd()
    {
        Launch();
        StartLevel(28);
        Assert.Contains("[sound] bgm1 (loop)", output.ToString());
        Solve();
        // Only the second solve in this run is expected to show an ad.
        Assert.DoesNotContain("[ad]", output.ToString());

        Click("HomeBtn");
        StartLevel(45);
        Assert.Contains("[sound] bgm3 (loop)", output.ToString());
        Solve();
        Assert.Contains("[ad] interstitial shown", output.ToString());
    }

    [Fact]
    public void NextStartsTheNextLevelOnAnEmptyBoardAndReplayTheSameLevel()
    {
        Launch();
        StartLevel(1);
        Solve();
        Click("NextBtn");

        Assert.Equal(2, scene.gamePlay.curLevel);
        Assert.False(scene.gamePlay.win);
        Assert.True(Shows("slot Bottom1: empty"));
        Assert.True(Shows("slot Top4: tile 3 #0000FF"));
        Assert.False(Shows("button NextBtn"));

        Solve();
        // Replay keeps level 2 and empties its bottom slots again.
        Click("ReplayBtn");
        Assert.Equal(2, scene.gamePlay.curLevel);
        Assert.True(Shows("slot Bottom1: empty"));
    }

    [Fact]
    public void AfterTheLastLevelThereIsNoNext()
    {
        Launch();
        StartLevel(60);
        Solve();
        Click("NextBtn");

        // Level 60 is the last, so Next only logs that there is no next level and the level stays
        // 60.
        Assert.Contains("Next level is null", output.ToString());
        Assert.Equal(60, scene.gamePlay.curLevel);
    }

    [Fact]
    public void TheHintButtonSpendsAHintToShowTheLevelsHintsAndWithNoneLeftOpensTheShop()
    {
        Launch(tipCount: 1);
        StartLevel(4);
        Click("TipBtn");

        Assert.Equal(0, Pref(ConstKey.TIP_COUNT));
        Assert.True(Shows("slot Bottom1: empty, hint tile5"));
        Assert.True(Shows("slot Bottom2: empty, hint tile6"));
        Click("TipBackBtn");
        Assert.False(Shows("slot Bottom1: empty, hint tile5"));

        // With no hints left the same button opens the shop, whose first item is free.
        Click("TipBtn");
        Assert.True(Shows("button ShopItem1 \"+ 1\" \"Free\""));
    }

    [Fact]
    public void TheFreeShopItemGivesAHintWhenItsAdOpensAndAPaidOneDoesNothing()
    {
        Launch();
        Click("ShopBtn");
        Click("ShopItem2");
        Assert.DoesNotContain("[ad]", output.ToString());
        Assert.Equal(0, Pref(ConstKey.TIP_COUNT));

        // The free item shows an ad, and the hint and its +1 label come with it.
        Click("ShopItem1");
        Assert.Contains("[ad] interstitial shown", output.ToString());
        Assert.True(Shows("label +1"));
        Assert.Equal(1, Pref(ConstKey.TIP_COUNT));
        Assert.Equal("1", scene.constantUI.tipCountText.text);
    }

    [Fact]
    public void TheStoryHasALineForEachLevelSolvedFromLevel1AndClosingItRefreshesTheTitle()
    {
        Launch(solvedLevels: 2);
        Assert.True(Shows("button StoryBtn"));
        PlayerPrefs.SetInt("level_4", 1);
        // Levels 1 and 2 are solved and level 4 is marked directly; with level 3 unsolved, the
        // story is expected to stop at two lines and story_max 2.
        Click("StoryBtn");

        Assert.Equal(2, scene.storyUI.contentText.text.Split('\n').Count(line => line != ""));
        Assert.Equal(2, Pref("story_max"));

        Click("StoryBackBtn");
        // 57 is 60 less the 3 solved levels, level 4 now included, and level 4 lies beyond
        // story_max 2, so the badge stays.
        Assert.True(Shows("button HideLevelBtn \"57\" (alpha 0.30)"));
        Assert.True(Shows("button StoryBtn"));
    }

    [Fact]
    public void InfoComesInAndBackPutsItAway()
    {
        Launch();
        Click("InfoBtn");
        Assert.True(Shows("label info"));

        Click("InfoBackBtn");
        Assert.False(Shows("label info"));
    }

    [Fact]
    public void WithAllLevelsSolvedTheHiddenLevelOpens()
    {
        Launch(solvedLevels: 60);
        // With all 60 solved, the levels-left count gives way to ?, and the button opens level
        // 100.
        Assert.True(Shows("button HideLevelBtn \"?\""));

        Click("HideLevelBtn");
        Assert.Equal(100, scene.gamePlay.curLevel);
        Assert.True(Shows("label 100"));
    }

    [Fact]
    public void TheBarShowsLevelAndHintsAndHomeBringsBackTheTitle()
    {
        Launch(tipCount: 2);
        StartLevel(7);
        Assert.True(Shows("label 7"));
        Assert.True(Shows("button TipBtn \"2\""));
        Assert.False(Shows("button PlayBtn"));

        Click("HomeBtn");
        Assert.True(Shows("button PlayBtn"));
        Assert.False(Shows("button HomeBtn"));
        Assert.DoesNotContain("slot", scene.Show());
    }

    [Fact]
    public void KeysStartLevelsResetSlotsShowHintsAndScaleThePicker()
    {
        Launch();
        Key(KeyCode.Alpha2);
        Assert.Equal(2, scene.gamePlay.curLevel);
        // R is expected to clear the board and hand level 2's four tiles back to the pool.
        Key(KeyCode.R);
        Assert.DoesNotContain("slot", scene.Show());
        Assert.Equal(4, scene.gamePlay.imageItemPool.Count);
        Key(KeyCode.Alpha1);
        Assert.Equal(1, scene.gamePlay.curLevel);
        // Level 1 takes three tiles from the four pooled, leaving one.
        Assert.Single(scene.gamePlay.imageItemPool);

        Key(KeyCode.T);
        Assert.True(Shows("slot Bottom1: empty, hint tile4"));
        Key(KeyCode.Y);
        Assert.True(Shows("slot Bottom4: empty, hint tile6"));

        Click("PlayBtn");
        // Z is expected to drop the level buttons from the printed scene and O to bring them back.
        Key(KeyCode.Z);
        Assert.False(Shows("button Level1 \"1\""));
        Key(KeyCode.O);
        Assert.True(Shows("button Level1 \"1\""));
    }
}
