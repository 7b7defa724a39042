/*
 * Checks the main menu, the shop, rewarded ads, Play Games, the boost grid and saved progress
 * through the GameTest driver. Many tests save Data and call Restart to see what a new start of
 * the program reads back from the same device store. Some set Advertisement.result or
 * Application.internetReachability to reach other branches. One reads back what PlayGamesPlatform
 * recorded.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>The main menu, achievements, rewarded ads, UIGrid, saved progress.</summary>
public class MenuTests : GameTest
{
    [Fact]
    public void CountsShowAndTheRatePromptComesOnceAfterTenGames()
    {
        // At nine games no rate prompt appears. At ten it comes on start, and yes opens the store
        // page. After that it is expected never to come back.
        Data.playedGames = 9;
        Data.bestResult = 7;
        Data.Save();
        Restart();
        Assert.DoesNotContain("rate it", log.ToString());
        Data.playedGames = 10;
        Data.Save();
        Restart();
        Assert.Equal("Best: 7", Text("bestResultText"));
        Assert.Equal("Games: 10", Text("gamesText"));
        Assert.Contains("confirm: Do you like the game? Please rate it!", log.ToString());
        Assert.Contains("open url: https://store.example", Do("yes"));
        Restart();
        Assert.DoesNotContain("rate it", log.ToString());
    }

    [Fact]
    public void SoundButtonFlipsSpriteAndVolumeAndIsKept()
    {
        // Turning the sound off should set AudioListener.volume to 0 and keep it, with the
        // soundOff sprite, across a Restart. A second click brings the volume back to 1.
        Do("click soundButtonSprite");
        Assert.Equal(0, AudioListener.volume);
        Restart();
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("soundOff", Object.FindObjectsOfType<Image>().Single(i => i.name == "soundButtonSprite").sprite.name);
        Do("click soundButtonSprite");
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void BoostsCostCoinsAndTooFewLeadToTheBank()
    {
        // 3 coins buy one repair boost and one speed boost and leave 0, so their two prices add up
        // to 3. With 1 coin, a further repair brings the bank prompt, and answering no keeps the
        // count at 1.
        Data.balance = 3;
        Do("click buyRepairButton", "click buySpeedButton");
        Assert.Equal(0, Data.balance);
        Assert.Equal("1", Text("repairBoosCount"));
        Assert.Equal("1", Text("speedBoostCount"));
        Data.balance = 1;
        Assert.Contains("confirm: Not enough coins. Open the bank?", Do("click buyRepairButton", "no"));
        Assert.Equal(1, Data.repairBoostCount);
        // The bank opened from the ship screen returns to the ship screen, and that screen's back
        // button returns to the main menu.
        Do("click shipButton", "click shipBankButton");
        Assert.Equal("$0.99", Text("pack1PriceText"));
        Do("click bankBackButton");
        Assert.True(Shown("shipBackButton"));
        Do("click shipBackButton");
        Assert.True(Shown("playButton"));
    }

    [Fact]
    public void ShipUpgradeNeedsTheStarsAndTheCoins()
    {
        // The upgrade button should stay hidden until three awards have been given. With them and
        // 99 coins it shows x 4 for the next ship but refuses the purchase. At 100 coins the
        // upgrade spends all 100 and hides the button.
        Do("click shipButton");
        Assert.False(Shown("upgradeBtn"));
        Data.givenAwards.AddRange(new[] { 1, 2, 3 });
        Data.balance = 99;
        Data.Save();
        Restart();
        Do("click shipButton");
        Assert.Equal("x 4", Text("nextShipHealth"));
        Assert.Contains("confirm: Not enough coins", Do("click upgradeBtn", "no"));
        Data.balance = 100;
        Assert.Contains("alert: Your ship is upgraded!", Do("click upgradeBtn"));
        Assert.Equal(0, Data.balance);
        Assert.Equal(4, Data.GetCurrentShip().health);
        Assert.False(Shown("upgradeBtn"));
    }

    [Fact]
    public void AdCoinsArePaidWhenTheAdEndsAndNeedTheInternet()
    {
        // A rewarded ad should pay 10 coins when Finished and also when Skipped, giving 20 in all.
        // It pays nothing when Failed or when the device is offline.
        Assert.Contains("alert: You got 10 coins for watching the ad.", Do("click adButton", "wait 0.1"));
        Advertisement.result = ShowResult.Skipped;
        Do("click adButton", "wait 0.1");
        Assert.Equal(20, Data.balance);
        Advertisement.result = ShowResult.Failed;
        Assert.Contains("Unity ad shown in zone defaultZone: Failed", Do("click adButton", "wait 0.1"));
        Assert.Equal(20, Data.balance);
        Application.internetReachability = NetworkReachability.NotReachable;
        Assert.Contains("alert: Ads need an internet connection.", Do("click adButton", "wait 0.1"));
        Assert.Equal(20, Data.balance);
        Do("click bankButton");
        Assert.Equal("20", Text("balanceText"));
    }

    [Fact]
    public void SocialLinksOpenAndExitAsksFirst()
    {
        // After the vk link opens, another click on the community button should leave the vk
        // button hidden.
        Assert.Contains("open url: https://social.example/vk/game-club", Do("click communityButton", "click vkButton"));
        Do("click communityButton");
        Assert.False(Shown("vkButton"));
        // Answering no at the exit prompt keeps the program going, so Host still answers a
        // command. Answering yes logs quit and sets Engine.quit.
        Assert.Contains("confirm: Do you really want to exit?", Do("click exitButton", "no"));
        Assert.True(Host.Do("show"));
        Assert.Contains("quit", Do("click exitButton", "yes"));
        Assert.True(Engine.quit);
    }

    [Fact]
    public void AchievementsAndLeaderboardSignInFirst()
    {
        // Each of the two buttons should sign in to Play Games before showing its screen. After
        // that, playServicesActive is set and Authorize calls back at once.
        string shown = Do("click achievementsButton", "click leaderboardButton");
        Assert.Contains("Play Games: signed in", shown);
        Assert.Contains("Play Games: achievements shown", shown);
        Assert.Contains("Play Games: leaderboard shown", shown);
        Assert.True(Data.playServicesActive);
        bool signedIn = false;
        Achievements.instance.Authorize(() => signedIn = true);
        Assert.True(signedIn);
    }

    [Fact]
    public void AchievementProgressIsReportedAndKeptAcrossAStart()
    {
        // ufo is saved but not yet reported. After Save and Restart with playServicesActive set,
        // the new start should report the progress values asserted below and reset totalPlayedTime
        // and totalPlanet to 0. A further start must not report ufo again.
        Achievements.instance.SaveAchievement("ufo");
        Assert.False(Achievements.instance.achievements["ufo"].reported);
        Data.totalHits = 30;
        Data.totalCrystalsFound = 50;
        Data.totalDistance = 1000;
        Data.totalPlanet = 30;
        Data.totalPlayedTime = 120;
        Data.playServicesActive = true;
        Data.Save();
        Restart();
        var progress = PlayGamesPlatform.Instance.progress;
        Assert.Equal(100, progress["YOUR_ACHIEVEMENT_ID_LIFE30"]);
        Assert.False(progress.ContainsKey("YOUR_ACHIEVEMENT_ID_LIFE60"));
        Assert.Equal(100, progress["YOUR_ACHIEVEMENT_ID_CRYSTALS50"]);
        Assert.Equal(100, progress["YOUR_ACHIEVEMENT_ID_KM1000"]);
        Assert.Equal(2, progress["YOUR_ACHIEVEMENT_ID_TIME3"]);
        Assert.Equal(30, progress["YOUR_ACHIEVEMENT_ID_INVADER1"]);
        Assert.Equal(30, progress["YOUR_ACHIEVEMENT_ID_INVADER4"]);
        Assert.Equal(100, progress["YOUR_ACHIEVEMENT_ID_UFO"]);
        Assert.Equal(0, Data.totalPlayedTime);
        Assert.Equal(0, Data.totalPlanet);
        Restart();
        Assert.True(Achievements.instance.achievements["ufo"].reported);
        Assert.DoesNotContain("ACHIEVEMENT_ID_UFO", log.ToString());
    }

    [Fact]
    public void UIGridLaysTheBoostCellsOutInRowsAndColumns()
    {
        // The four boost cells should sit two to a row at 10-unit steps: x 0 and 10, y 10, then y
        // 20.
        var cells = Object.FindObjectsOfType<Transform>().Where(t => t.name == "boostCell(Clone)").Select(t => t.localPosition).ToArray();
        Assert.Equal(new[] { new Vector3(0, 10), new Vector3(10, 10), new Vector3(0, 20), new Vector3(10, 20) }, cells);
    }

    [Fact]
    public void ProgressIsThereAfterTheProgramStartsAgain()
    {
        // Buying a speed boost from 3 coins should leave 2. This purchase, the sound setting, the
        // Play Games sign-in and the Data changes should all be read back after Restart.
        Data.balance = 3;
        Do("click buySpeedButton", "click soundButtonSprite", "click achievementsButton");
        Data.givenAwards.Add(4);
        Data.tutorialAvailable = false;
        Data.totalHits = 5;
        Data.Save();
        Restart();
        Assert.Equal(2, Data.balance);
        Assert.Equal("1", Text("speedBoostCount"));
        Assert.Equal(0, Data.isSoundOn);
        Assert.True(Data.IsAwardGiven(4));
        Assert.False(Data.tutorialAvailable);
        Assert.Equal(5, Data.totalHits);
        Assert.True(Data.playServicesActive);
    }
}
