/*
 * Plays level one through the GameTest driver and checks what the game should show and save
 * afterwards: scores, UI texts, the player's position, totals in Data and achievements. Each test
 * enters the level with the tutorial off, then sends taps, hits, touches, clicks and waits. Planet
 * looks a planet up among the live Target objects, so a null answer means no live target carries
 * that number. Values set on Data before EnterLevel are in place when the level loads, because
 * EnterLevel does its clicks only after them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Flight, crashes and continue, pause, boosts and pick-ups.</summary>
public class LevelTests : GameTest
{
    /// <summary>
    /// The tutorial is switched off first so the level opens straight into play. The clicks open
    /// the map, choose level one and start it, and the short wait lets the load, queued for the
    /// next frame, take place.
    /// </summary>
    void EnterLevel()
    {
        Data.tutorialAvailable = false;
        Do("click playButton", "click level1", "click playButton", "wait 0.1");
    }

    /// <summary>
    /// FirstOrDefault gives null once no live target has the number, which the recycling check
    /// below relies on.
    /// </summary>
    static Target Planet(int number)
    {
        return Object.FindObjectsOfType<Target>().FirstOrDefault(t => t.number == number);
    }

    [Fact]
    public void TappedPlanetsAreReachedScoredAndRecycled()
    {
        EnterLevel();
        // Fourteen taps with two seconds after each make 14 × 2 = 28 seconds of flight, which the
        // 28 to 30 range for totalPlayedTime allows for.
        for (int n = 1; n <= 14; n++)
            Do("tap planet" + n, "wait 2");
        Assert.Equal("14", Text("ScoresText"));
        Assert.Equal(Planet(14).transform.position, Player.Instance.transform.position);
        // After fourteen landings the test expects planet 8 to be gone and planet 33 to exist.
        Assert.Null(Planet(8));
        Assert.NotNull(Planet(33));
        Assert.Equal(60, Object.FindObjectsOfType<BackgroundController>()[0].transform.position.y);
        Assert.Equal(14, Data.totalPlanet);
        // Each landing may add between 4 and 9 to the distance, so fourteen give 56 to 126.
        Assert.InRange(Data.totalDistance, 14 * 4, 14 * 9);
        Assert.InRange(Data.totalPlayedTime, 28, 30);
        Assert.True(Achievements.instance.achievements["sun"].saved);
    }

    [Fact]
    public void TapsWaitForTheLanding()
    {
        EnterLevel();
        // The tap on planet 3 comes while the ship is still flying to planet 2. The test expects
        // it to be ignored, so the ship ends on planet 2 and the sun achievement stays unsaved.
        Do("tap planet2", "tap planet3", "wait 3");
        Assert.False(Achievements.instance.achievements["sun"].saved);
        Assert.Equal(Planet(2).transform.position, Player.Instance.transform.position);
        // Tapping the planet the ship already stands on is expected to leave the score at 1.
        Do("tap planet2", "wait 1");
        Assert.Equal("1", Text("ScoresText"));
    }

    [Fact]
    public void CrashShowsTheFailPanelAndContinueCostsMoreEachTime()
    {
        EnterLevel();
        Do("tap planet1", "wait 2");
        // The first hit is expected to leave x 2 ships, and the next three hits bring the
        // explosion. The fail panel then shows a result of 1 and a continue price of 1, with
        // totalHits at 4.
        Assert.Contains("sound: hitSource", Do("hit"));
        Assert.Equal("x 2", Text("shipsCount"));
        Assert.Contains("sound: explosionClip", Do("hit", "hit", "hit", "wait 1"));
        Assert.Equal("1", Text("resultText"));
        Assert.Equal("1", Text("continuePriceText"));
        Assert.Equal(4, Data.totalHits);

        // With no coins the continue is refused. At 5 coins it costs 1, leaving 4, and it hides
        // the fail panel, shows x 3 ships and puts the ship back on planet 1, the last one
        // reached.
        Assert.Contains("alert: Not enough coins to continue.", Do("click continueButton"));
        Data.balance = 5;
        Do("click continueButton");
        Assert.Equal(4, Data.balance);
        Assert.False(Shown("failPanel"));
        Assert.Equal("x 3", Text("shipsCount"));
        Assert.Equal(Planet(1).transform.position, Player.Instance.transform.position);

        // A second crash in the same game is expected to raise the price to 2. deathOnStart stays
        // unsaved because a planet was reached first.
        Do("tap planet2", "wait 2", "hit", "hit", "hit", "hit", "wait 1");
        Assert.Equal("2", Text("continuePriceText"));
        Assert.False(Achievements.instance.achievements["deathOnStart"].saved);
    }

    [Fact]
    public void DyingBeforeTheFirstPlanetGivesDeathOnStart()
    {
        EnterLevel();
        // The test expects four hits before any landing to save deathOnStart.
        Do("hit", "hit", "hit", "hit");
        Assert.True(Achievements.instance.achievements["deathOnStart"].saved);
    }

    [Fact]
    public void PauseStopsTimeAndLeavingCountsTheGame()
    {
        EnterLevel();
        // While paused, timeScale is expected to be 0, so the tap and the wait must leave the ship
        // on planet 1. Closing the pause window sets timeScale back to 1, and the second landing
        // scores 2.
        Do("tap planet1", "wait 2", "click pauseBtn", "tap planet2", "wait 1");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("pauseWindow"));
        Assert.False(Shown("pauseBtn"));
        Assert.Equal(Planet(1).transform.position, Player.Instance.transform.position);
        Do("click closeButton", "tap planet2", "wait 2");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Shown("pauseBtn"));
        Assert.Equal("2", Text("ScoresText"));

        // Restarting from the pause window reloads the level at a score of 0. One landing and four
        // hits then give a result of 1. Going to the menu from the fail panel should report the
        // score and count one game with a best of 1.
        Do("click pauseBtn", "click restartButton", "wait 0.1");
        Assert.Equal("0", Text("ScoresText"));
        Do("tap planet1", "wait 2", "hit", "hit", "hit", "hit", "wait 1");
        Assert.Contains("score 1 reported", Do("click failMenuButton", "wait 0.1"));
        Assert.Equal(1, Data.playedGames);
        Assert.Equal(1, Data.bestResult);
        Assert.Equal("Games: 1", Text("gamesText"));
    }

    [Fact]
    public void BoostsAreUsedOrBoughtAgainAndAgain()
    {
        // With 3 coins, the three one-coin purchases below leave the balance at 0.
        Data.speedBoostCount = 1;
        Data.repairBoostCount = 1;
        Data.balance = 3;
        EnterLevel();
        // Using the speed boost takes one from its count and raises speed from 6 to 12. The repair
        // button is expected to be absent while the speed boost runs. The boost is cancelled just
        // after 5 seconds, which brings speed back to 6.
        Do("click speedBoost");
        Assert.Equal(0, Data.speedBoostCount);
        Assert.Equal(12, Player.Instance.speed);
        Assert.Contains("no button repairBoost", Do("click repairBoost"));
        Assert.Contains("Cancel boost <PlayerSpeedUp>", Do("wait 5.1"));
        Assert.Equal(6, Player.Instance.speed);

        // With no hit taken, the repair boost is refused and its count is kept.
        Assert.Contains("alert: Your lives are already full.", Do("click repairBoost"));
        Assert.Equal(1, Data.repairBoostCount);

        // Clicking a boost whose count is zero offers to buy it for 1 coin. The three yes answers
        // spend all 3 coins, giving one of each boost.
        Do("click speedBoost");
        Assert.Equal("Buy this boost for 1 coins?", Text("text"));
        Do("click yesButton", "click slowShieldBoost", "click yesButton", "click slowTimeBoost", "click yesButton");
        Assert.Equal(0, Data.balance);
        Assert.Equal(1, Data.speedBoostCount);
        Assert.Equal(1, Data.slowShieldsBoostCount);
        Assert.Equal(1, Data.slowTimeBoostCount);
        Assert.Equal("0", Text("balanceText"));

        // With the count at zero and no coins, the offer turns into a rewarded ad. Watching it
        // adds one to the count and closes the buy window.
        Do("click slowShieldBoost", "wait 5.1", "click slowShieldBoost");
        Assert.Equal("Watch an ad to get this boost for free?", Text("text"));
        Assert.Contains("Unity ad shown: Finished", Do("click yesButton", "wait 0.1"));
        Assert.Equal(2, Data.slowShieldsBoostCount);
        Assert.False(Shown("buyBoostWindow"));
        Do("click slowTimeBoost", "wait 5.1", "click slowTimeBoost", "click yesButton", "wait 0.1");
        Assert.Equal(2, Data.slowTimeBoostCount);

        Data.balance = 1;
        // The test expects the ad offer here even with 1 coin. The ad gives the repair boost back
        // without spending that coin.
        Do("hit", "click repairBoost", "wait 5.1", "click repairBoost");
        Assert.Equal("Watch an ad to get this boost for free?", Text("text"));
        Do("click yesButton", "wait 0.1");
        Assert.Equal(1, Data.repairBoostCount);
        Assert.Equal(1, Data.balance);
    }

    [Fact]
    public void TouchedDropsAddWhatTheyHoldAndEnemiesLeaveSome()
    {
        // A fixed seed makes the random choices of the level repeat on every run, so the enemy
        // count and the drops stay the same.
        Random.InitState(3);
        EnterLevel();
        int enemies = Object.FindObjectsOfType<Animator>().Count(a => a.name == "enemy");
        int before = Data.balance + Data.speedBoostCount + Data.slowTimeBoostCount + Data.slowShieldsBoostCount + Data.repairBoostCount;
        var drop = Object.FindObjectsOfType<Drop>().Last();
        // Touching the same drop twice must pay only once. The sum of the balance and the four
        // boost counts grows by exactly 1, and the bonus sound plays only the first time.
        Assert.Contains("sound: bonusSource", Do("touch drop"));
        Assert.DoesNotContain("sound: bonusSource", Do("touch drop"));
        Assert.Equal(before + 1, Data.balance + Data.speedBoostCount + Data.slowTimeBoostCount + Data.slowShieldsBoostCount + Data.repairBoostCount);
        Assert.Equal(Data.balance.ToString(), Text("balanceText"));
        Do("wait 0.5");
        // Assert.False relies on the object's bool conversion, which turns false once the drop is
        // destroyed.
        Assert.False(drop);

        // After 3.1 more seconds, no enemy or asteroid should remain. At least one drop should
        // come from a rocket, but no more than half the enemies counted at the start; with 7
        // enemies that allows 1 to 3.
        Do("wait 3.1");
        Assert.InRange(enemies, 5, 20);
        Assert.False(Shown("enemy") || Shown("asteroid"));
        Assert.InRange(Object.FindObjectsOfType<Drop>().Count(d => d.isFromRocket), 1, enemies / 2);
    }
}
