/*
 * Drives the game with scripted Do commands, then checks both the saved values on Data and what
 * the screens show through Text and Shown. Each test opens the map from the menu with OpenMap, and
 * any Data values a test depends on are set before that call. Clicking a buy button for a paid
 * item only produces a failed-purchase alert here. Coins, ships and ad removal change only when
 * Unibiller.CompletePurchase is called with the matching item.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Boost shop, ship upgrade, bank, settings and community, one window at a time.</summary>
public class WindowTests : GameTest
{
    /// <summary>
    /// Clears tutorialAvailable before clicking play, so the map opens without a tutorial step,
    /// then waits briefly for it to load.
    /// </summary>
    void OpenMap()
    {
        Data.tutorialAvailable = false;
        Do("click playButton", "wait 0.1");
    }

    [Fact]
    public void BoostShopSellsForCoinsAndRefusesTooFew()
    {
        // 45 coins is exactly the cost of the four boosts bought below, so the balance ends at
        // zero and the second asteroid boost is refused.
        Data.balance = 45;
        OpenMap();
        string log = Do("click boostShopButton", "click speedBoostButton", "click asteroidBoostButton", "click shieldBoostButton", "click fuelBoostButton");
        Assert.Contains("analytics: boost bought Fuel", log);
        Assert.Equal(0, Data.balance);
        Assert.Equal("0", Text("balanceText"));
        Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { Data.speedBoostCount, Data.slowShieldsBoostCount, Data.shieldsCount, Data.fuelBoostCount });
        // The asteroid boost is counted in slowShieldsBoostCount, as this check and the one on the
        // last line show.
        Assert.Equal("1", Text("asteroidBoostCount"));
        Assert.Contains("alert: Not enough coins. Open the bank?", Do("click asteroidBoostButton"));
        Assert.Equal(1, Data.slowShieldsBoostCount);
    }

    [Fact]
    public void ShipUpgradeShowsTheNextShipAndUpgradesOnceUnlocked()
    {
        Data.givenAwards.AddRange(new[] { 1, 2, 3 });
        // 100 coins matches the upgrade price shown, so the first upgrade leaves a zero balance.
        Data.balance = 100;
        OpenMap();
        Do("click shipUpgradeButton");
        Assert.Equal("Speed   +16%", Text("speedText"));
        Assert.Equal("100", Text("price"));
        Assert.Equal("9", Text("starsToUnlock"));
        Assert.Contains("analytics: ship upgraded to 2", Do("click upgradeButton"));
        Assert.Equal(0, Data.balance);
        Assert.Equal("0", Text("balanceText"));
        Assert.Equal("30", Text("starsToUnlockWhenBlock"));
        // The paid route fails on click alone, and currentShip moves to 2 only after item 4 is
        // completed.
        Assert.Contains("alert: The purchase failed.", Do("click buyUpgrade"));
        Assert.Equal(1, Data.currentShip);
        Unibiller.CompletePurchase(Unibiller.AllPurchasableItems[4]);
        Assert.Equal(2, Data.currentShip);
        // Range(4, 17) adds awards 4 through 20, making 20 in all; with 700 coins, the reopened
        // window upgrades to ship 3 and then offers no further ship.
        Data.givenAwards.AddRange(Enumerable.Range(4, 17));
        Data.balance = 700;
        Do("click closeButton", "click shipUpgradeButton", "click upgradeButton");
        Assert.Equal(3, Data.currentShip);
        Assert.True(Shown("comingSoon"));
        Assert.False(Shown("upgradeButton"));
    }

    [Fact]
    public void BankShowsPricesAndOnlyAPaidPurchaseAddsCoins()
    {
        OpenMap();
        Do("click bankButton");
        Assert.Equal("$6.99", Text("pack3PriceText"));
        Assert.Contains("alert: The purchase failed.", Do("click buyPack1"));
        Assert.Equal(0, Data.balance);
        // Only these two completed items change the balance, from 0 to 2400, while the earlier
        // failed click adds nothing.
        Unibiller.CompletePurchase(Unibiller.AllPurchasableItems[3]);
        Unibiller.CompletePurchase(Unibiller.AllPurchasableItems[0]);
        Assert.Equal(2400, Data.balance);
        Assert.Contains("alert: You bought 100 coins.", log.ToString());
    }

    [Fact]
    public void SettingsKeepTheSoundAndOpenTheirLinks()
    {
        OpenMap();
        Do("click settingsButton");
        Do("set soundSlider 0.3");
        Assert.Equal(0.3f, AudioListener.volume);
        // Muting sets the volume to 0, and toggling again restores the earlier 0.3 rather than a
        // default.
        Do("click soundToggle");
        Assert.Equal(0, Data.soundVolume);
        Do("click soundToggle");
        Assert.Equal(0.3f, Data.soundVolume);
        // After a restart, the stored 0.3 must reappear on the settings window's only slider.
        Restart();
        OpenMap();
        Do("click settingsButton");
        Assert.Equal(0.3f, Object.FindObjectsOfType<Slider>().Single().value);

        Assert.Contains("open url: https://play.google.com", Do("click rateAppButton"));
        Assert.Contains("billing: DeleteAds for $2.99 not paid", Do("click deleteAdsButton"));
        Assert.False(Data.isAdsDeleted);
        Assert.Contains("confirm: Do you really want to exit?", Do("click exitButton", "no"));
        Assert.Contains("open url: https://twitter.com", Do("click communtyButton", "click twitterButton"));
        Do("click closeButton");
        Assert.True(Shown("settingsWindow"));
        // Item 5 is the ad removal; completing it sets isAdsDeleted and hides its button while the
        // window is still open.
        Unibiller.CompletePurchase(Unibiller.AllPurchasableItems[5]);
        Assert.True(Data.isAdsDeleted);
        Assert.False(Shown("deleteAdsButton"));
    }

    [Fact]
    public void SettingsAndCommunityFromAPauseReturnToIt()
    {
        OpenMap();
        // Settings and community are opened from level 1's pause window, and closing community
        // returns to the pause window instead of settings.
        Do("click level1", "click playButton", "wait 0.1", "click pauseBtn", "click settingsButton", "click communtyButton", "click closeButton");
        Assert.True(Shown("pauseWindow"));
        Assert.False(Shown("settingsWindow"));
        Do("click settingsButton", "key escape");
        Assert.True(Shown("pauseWindow"));
        Assert.False(Shown("settingsWindow"));
    }

    [Fact]
    public void OneWindowIsOpenAtATimeAndEscapeClosesIt()
    {
        OpenMap();
        // A second window replaces the first rather than stacking on top of it.
        Do("click bankButton", "click boostShopButton");
        Assert.False(Shown("bankWindow"));
        Assert.True(Shown("boostShopWindow"));
        Do("key escape");
        Assert.False(Shown("boostShopWindow"));
        // Here, escape closes community opened from settings and leaves settings showing.
        Do("click settingsButton", "click communtyButton", "key escape");
        Assert.True(Shown("settingsWindow"));
        Assert.False(Shown("communityWindow"));
        Do("key escape");
        Assert.False(Shown("settingsWindow"));
    }
}
