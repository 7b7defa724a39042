/*
 * Plays levels to their end and checks the result screen, the level map, the map tutorial and the
 * black hole mode. FinishLevel switches the tutorial off and starts the chosen level. It then
 * lands on planets 1 to the given number, two seconds apart, finishes from the pause window and
 * returns what was printed, so callers can check which ad a finish shows. Restart checks what
 * survives a new start on the same device store.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Level result, level select and the map tutorial, the black hole.</summary>
public class MapTests : GameTest
{
    /// <summary>
    /// When planets is 0, the loop makes no landing and the finish gives a result of 0.
    /// </summary>
    string FinishLevel(int level, int planets)
    {
        Data.tutorialAvailable = false;
        Do("click playButton", "click level" + level, "click playButton", "wait 0.1");
        for (int n = 1; n <= planets; n++) Do("tap planet" + n, "wait 2");
        return Do("click pauseBtn", "click finishButton");
    }

    [Fact]
    public void ThreeStarsPayTheAwardOnce()
    {
        // Six landings on level one are expected to give all three stars and an award of 10 coins.
        // A second three-star finish pays nothing and hides the award panel, and the level info
        // then reads Award received.
        FinishLevel(1, 6);
        Assert.Equal("6", Text("result"));
        Assert.Equal("10", Text("award"));
        Assert.All(Object.FindObjectsOfType<Image>().Where(i => i.name.StartsWith("star")), star => Assert.Equal("completeStar", star.sprite.name));
        Assert.Equal(10, Data.balance);
        Do("click restartButton", "wait 0.1");
        for (int n = 1; n <= 6; n++) Do("tap planet" + n, "wait 2");
        Do("click pauseBtn", "click finishButton");
        Assert.Equal(10, Data.balance);
        Assert.False(Shown("awardPanel"));
        Do("click menuButton", "wait 0.1", "click level1");
        Assert.Equal("Award received", Text("award"));
    }

    [Fact]
    public void FewerPlanetsGiveFewerStarsAndNoNextLevel()
    {
        // Four landings on level two should fill only the first star; the other stars have no
        // sprite. The next level button still loads level 3, but finishing that level without a
        // landing hides the button.
        FinishLevel(2, 4);
        var stars = Object.FindObjectsOfType<Image>().Where(i => i.name.StartsWith("star")).Select(i => i.sprite != null).ToArray();
        Assert.Equal(new[] { true, false, false }, stars);
        Do("click nextLevelButton", "wait 0.1");
        Assert.Equal(3, Data.lastSelectedLevelID);
        Assert.Equal("0", Text("ScoresText"));
        Do("click pauseBtn", "click finishButton");
        Assert.False(Shown("nextLevelButton"));
    }

    [Fact]
    public void EveryFifthFinishShowsAUnityAdAndTheOthersAnInterstitial()
    {
        // finishes starts at 3, so this finish is the fourth and gets an interstitial. The count
        // is expected to carry over Restart, making the next finish the fifth, which shows a
        // rewarded ad paying 10 coins.
        Data.finishes = 3;
        Assert.Contains("Chartboost interstitial", FinishLevel(1, 0));
        Restart();
        string fifth = FinishLevel(1, 0) + Do("wait 0.1");
        Assert.Contains("Unity ad shown: Finished", fifth);
        Assert.Contains("alert: You got 10 coins for watching the ad.", fifth);
        Assert.Equal(10, Data.balance);
        // With ads removed, no ad of either kind should appear, even on what would be the tenth
        // finish.
        Data.isAdsDeleted = true;
        Data.finishes = 9;
        string none = Do("click restartButton", "wait 0.1", "click pauseBtn", "click finishButton", "wait 0.1");
        Assert.DoesNotContain("Unity ad", none);
        Assert.DoesNotContain("Chartboost", none);
    }

    [Fact]
    public void LevelButtonOpensItsInfoAndPlayLoadsIt()
    {
        Data.tutorialAvailable = false;
        // The info for level 5 shows its award of 30. Playing it logs analytics for level 5 and
        // loads the scene at index 2, which the test checks by comparing scene names.
        Do("click playButton", "click level5");
        Assert.Equal("Level   5", Text("level"));
        Assert.Equal("30", Text("award"));
        Assert.Contains("analytics: level 5", Do("click playButton", "wait 0.1"));
        Assert.Equal(Scenes.Names[2], Scenes.Names[Application.loadedLevel]);
    }

    [Fact]
    public void NewPlayerIsLedThroughLevelOneAndTheTutorialEnds()
    {
        // Here tutorialAvailable is left on, so the map tutorial leads the player. The test
        // expects a first tap on planet 2 to score nothing, and planet 1 then planet 2 to score 2.
        // After that the tutorial ends, and it stays off after Restart.
        Do("click playButton", "wait 0.1");
        Assert.Equal("Tap here to choose your first level", Text("textBoxUp"));
        Do("click level1", "wait 1");
        Assert.Equal("Level   1", Text("level"));
        Assert.Equal("Now press here to play it", Text("textBoxUp"));
        Do("click playButton", "wait 1", "tap planet2", "wait 2");
        Assert.Equal("0", Text("ScoresText"));
        Do("tap planet1", "wait 2", "tap planet2", "wait 2");
        Assert.Equal("2", Text("ScoresText"));
        Assert.False(Data.tutorialAvailable);
        Restart();
        Do("click playButton", "wait 1");
        Assert.False(Shown("tutorial"));
    }

    [Fact]
    public void BlackHoleRecordIsKeptWhenBeaten()
    {
        Data.tutorialAvailable = false;
        // The world record starts at 0 on the new store, and a game of 2 landings raises it to 2.
        // A later game of 1 leaves it at 2, on the result screen and on the black hole prompt.
        // After Restart, finishes counts both games.
        Do("click playButton", "click blackHoleButton", "wait 0.1");
        Assert.Equal("World record: 0", Text("worldRecord"));
        Do("click yesButton", "wait 0.1", "tap planet1", "wait 2", "tap planet2", "wait 2", "click pauseBtn", "click finishButton", "wait 0.5");
        Assert.Equal("2", Text("result"));
        Assert.Equal("World record: 2", Text("worldRecordText"));
        Do("click restartButton", "wait 0.1", "tap planet1", "wait 2", "click pauseBtn", "click finishButton", "wait 0.5");
        Assert.Equal("World record: 2", Text("worldRecordText"));
        Do("click menuButton", "wait 0.1", "click blackHoleButton", "wait 0.1");
        Assert.Equal("World record: 2", Text("worldRecord"));
        Restart();
        Assert.Equal(2, Data.finishes);
    }
}
