/*
 * Runs the main menu screen: it switches between the main, ship, bank and social panels and shows
 * values from UserData.Instance. Those values are the best result, the game count, the balance,
 * the boost counts and the next ship's stats. Awake stores the component in a static field so
 * other code can reach it through Instance, and Start then fills the texts from saved data and
 * starts sign-in and achievement checks. Purchases change UserData first and then refresh the
 * matching display through UpdateBalance, UpdateBoostsGrid or UpdateNextShipInfo. Flags remember
 * where the bank was opened from, so OnBackBtn can return there instead of to the main panel.
 */
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
public class MenuUI : MonoBehaviour
{

    public GameObject mainPanel;
    public GameObject shipPanel;
    public GameObject bankPanel;
    public GameObject socialPanel;
    public Text bestResultText;
    public Text gamesText;
    public Text balanceText;
    public Text nextShipSpeed;
    public Text nextShipHealth;
    public Text nextShipPrice;
    public Image nextShipImage;
    public Image lifesCountImage;
    public Ship shipToUpgrade;
    /// <summary>
    /// Set in Awake; if several MenuUI objects wake, Instance returns the last one.
    /// </summary>
    private static MenuUI instance;


    public Text speedBoostCount;
    public Text slowTimeBoostCount;
    public Text repairBoosCount;
    public Text slowShieldBoostCount;
    public Text comingSoonText;

    public GameObject upgradeBtn;

    public Image soundButtonSprite;
    public Sprite[] soundSprites;

    /// <summary>
    /// Set by OnBankBtn when the ship panel was showing; OnBackBtn reads it and clears it so that
    /// Back returns to the ship panel once.
    /// </summary>
    private bool bankFromShipPanel = false;
    /// <summary>
    /// Checked by OnBackBtn after bankFromShipPanel; when it is set, Back only closes the bank and
    /// the ship panel, then clears the flag.
    /// </summary>
    private bool bankFromBoostsPanel = false;

    public static MenuUI Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {

        // Each text is the localized label, a space, then the stored number; for example, if
        // GetText returns "Best" and bestResult is 42, the text reads "Best 42".
        this.bestResultText.text = LocalizationManager.GetText("BestText") + " " + UserData.Instance.bestResult;
        this.gamesText.text = LocalizationManager.GetText("GamesText") + " " + UserData.Instance.playedGames;
        // Must be assigned before UpdateNextShipInfo, which reads it to choose between the stats
        // view and the coming-soon view.
        this.shipToUpgrade = UserData.Instance.GetNextShip();
        // isSoundOn is used as an index into soundSprites, so it must be 0 or 1 (OnSoundClick
        // writes only those values) and soundSprites needs at least two entries.
        this.soundButtonSprite.sprite = this.soundSprites[UserData.Instance.isSoundOn];
        this.UpdateNextShipInfo();
        this.UpdateBoostsGrid();
        this.UpdateBalance();
        this.CheckRateApp();
        this.SetSound();

        // Sign-in is started with no callback, and only when play services are switched on in
        // saved data.
        if (UserData.Instance.playServicesActive)
            Achievements.instance.Authorize(null);

        // Achievement loading and checks run only if a user is already signed in at the moment
        // this line is reached.
        if (Social.localUser.authenticated)
        {
            Achievements.instance.LoadAchievements();
            Achievements.instance.CheckAchievements();
            Achievements.instance.CheckAllPercentAchievements();
        }
    }

    private void CheckRateApp()
    {
        // The prompt appears after at least 10 played games, and isAppRated is set and saved right
        // after the dialog call whether or not the player confirms, so this check will not show it
        // again.
        if (!UserData.Instance.isAppRated &&
            UserData.Instance.playedGames >= 10)
        {
            DialogsManager.ShowConfirmationDialog(
                LocalizationManager.GetText("RateAppText"),
                delegate { Application.OpenURL("https://store.example/apps/details?id=com.example.game"); },
                null);
            UserData.Instance.isAppRated = true;
            UserData.Instance.Save();
        }
    }

    private void SetSound()
    {
        // AudioListener.volume is a 0..1 float, so the stored 0 or 1 means muted or full volume.
        AudioListener.volume = UserData.Instance.isSoundOn;
    }

    public void OnExitBtn()
    {
        DialogsManager.ShowConfirmationDialog(
            LocalizationManager.GetText("SureExit"),
            delegate
            {
                Application.Quit();
            },
            null);
    }

    public void OnPlayBtn()
    {
        // Loads the scene by build index 1, so the scene order in the build settings decides what
        // starts.
        Application.LoadLevel(1);
    }

    /// <summary>
    /// type picks the boost: 1 speed, 2 slow time, 3 repair, 4 slow shields; any other value adds
    /// no boost but still goes through the payment step below.
    /// </summary>
    public void OnBoostBuy(int type)
    {
        // Repair costs 2 in total, so it is turned away below a balance of 2 before the general
        // check, which needs only 1.
        if (UserData.Instance.Balance < 2 && type == 3)
        {
            DialogsManager.ShowConfirmationDialog(
                LocalizationManager.GetText("SmallBalanceText"),
                delegate { OnBankBtn(); },
                null);
            return;
        }

        if (UserData.Instance.Balance >= 1)
        {
            if (type == 1)
            {
                UserData.Instance.speedBoostCount++;

            }
            else if (type == 2)
            {
                UserData.Instance.slowTimeBoostCount++;
            }
            else if (type == 3)
            {
                // Extra unit taken for repair; with the shared charge below, a balance of 5
                // becomes 3.
                UserData.Instance.SubtractBalance(1);
                UserData.Instance.repairBoostCount++;
            }
            else if (type == 4)
            {
                UserData.Instance.slowShieldsBoostCount++;
            }

            // Shared charge of 1 for every type, taken after the type-specific step.
            UserData.Instance.SubtractBalance(1);
            this.UpdateBalance();

            MusicManager.Instance.Play("boostBuyClip");

            this.UpdateBoostsGrid();
        }
        else
        {
            // Balance below 1: offer the bank, and confirming calls OnBankBtn.
            DialogsManager.ShowConfirmationDialog(
                LocalizationManager.GetText("SmallBalanceText"),
                delegate { OnBankBtn(); },
                null);
        }
    }

    private void UpdateBoostsGrid()
    {
        this.speedBoostCount.text = UserData.Instance.speedBoostCount.ToString();
        this.slowTimeBoostCount.text = UserData.Instance.slowTimeBoostCount.ToString();
        this.repairBoosCount.text = UserData.Instance.repairBoostCount.ToString();
        this.slowShieldBoostCount.text = UserData.Instance.slowShieldsBoostCount.ToString();
    }

    public void OnShipBtn()
    {
        this.mainPanel.SetActive(false);
        this.shipPanel.SetActive(true);
        // The balance display's parent stays visible on every sub-panel and is hidden only when
        // OnBackBtn goes back to the main panel.
        this.balanceText.transform.parent.gameObject.SetActive(true);
    }

    public void UpdateBalance()
    {
        this.balanceText.text = UserData.Instance.Balance.ToString();
    }

    /// <summary>
    /// The upgrade button's active state doubles as the record of which view is showing: stats with
    /// the button, or coming soon.
    /// </summary>
    private void UpdateNextShipInfo()
    {
        // A next ship still locked by stars comes back as the current one: nothing to buy yet.
        if (this.shipToUpgrade != null && this.shipToUpgrade != UserData.Instance.GetCurrentShip())
        {
            // Re-enables the stats widgets only when the button is not active in the hierarchy;
            // this is also the case when a parent object is inactive, and then these calls just
            // set the same states again.
            if (!this.upgradeBtn.activeInHierarchy)
            {
                this.comingSoonText.gameObject.SetActive(false);
                this.nextShipSpeed.gameObject.SetActive(true);
                this.nextShipHealth.transform.parent.gameObject.SetActive(true);
                this.nextShipPrice.transform.parent.gameObject.SetActive(true);
                this.nextShipImage.gameObject.SetActive(true);
                this.upgradeBtn.SetActive(true);
            }

            this.nextShipSpeed.text = LocalizationManager.GetText("SpeedText") + "    " + this.shipToUpgrade.speed;
            this.nextShipHealth.text = "x " + this.shipToUpgrade.health;
            this.nextShipPrice.text = this.shipToUpgrade.price.ToString();
            this.nextShipImage.sprite = this.shipToUpgrade.sprite;
            this.lifesCountImage.sprite = this.shipToUpgrade.sprite;
            this.UpdateBalance();
        }
        else
        {
            // No next ship to upgrade to, or not yet: show the coming-soon text instead of the
            // stats.
            this.comingSoonText.gameObject.SetActive(true);
            this.nextShipSpeed.gameObject.SetActive(false);
            this.nextShipHealth.transform.parent.gameObject.SetActive(false);
            this.nextShipPrice.transform.parent.gameObject.SetActive(false);
            this.nextShipImage.gameObject.SetActive(false);
            this.upgradeBtn.SetActive(false);
        }
    }

    public void OnAchievementsBtn()
    {

        if (!Social.localUser.authenticated)
        {
            // When the player is not signed in, the achievements UI is opened from the Authorize
            // callback instead of straight away.
            Achievements.instance.Authorize(delegate { Social.ShowAchievementsUI(); });
        }
        else
        {
            Social.ShowAchievementsUI();
        }
    }

    public void OnLeaderboardsBtn()
    {
        if (!Social.localUser.authenticated)
        {
            Achievements.instance.Authorize(delegate { Social.ShowLeaderboardUI(); });
        }
        else
        {
            Social.ShowLeaderboardUI();
        }
    }

    public void OnBankBtn()
    {
        // Must be read before the panels are switched off below, since the ship panel is inactive
        // afterwards.
        if (shipPanel.activeInHierarchy)
        {
            bankFromShipPanel = true;
        }

        mainPanel.SetActive(false);
        shipPanel.SetActive(false);
        bankPanel.SetActive(true);
        this.balanceText.transform.parent.gameObject.SetActive(true);
    }

    public void OnBuyBtn()
    {
        // The charge and UpgradeShip come first, then shipToUpgrade is re-read so the panel shows
        // the following ship or coming soon; for example, a balance of 120 and a price of 100
        // leave 20.
        if (UserData.Instance.Balance >= this.shipToUpgrade.price)
        {
            UserData.Instance.SubtractBalance(this.shipToUpgrade.price);
            DialogsManager.ShowAlertDialog(LocalizationManager.GetText("ShipUpgradedText"), null);
            MusicManager.Instance.Play("upgradeClip");
            UserData.Instance.UpgradeShip();
            this.shipToUpgrade = UserData.Instance.GetNextShip();
            this.UpdateNextShipInfo();
            this.UpdateBalance();
        }
        else
        {
            DialogsManager.ShowConfirmationDialog(
                LocalizationManager.GetText("SmallBalanceText"),
                delegate { OnBankBtn(); },
                null);
        }
    }

    public void OnSoundClick()
    {
        // Any positive stored value counts as on and becomes 0; otherwise the value becomes 1.
        if (UserData.Instance.isSoundOn > 0)
        {
            UserData.Instance.isSoundOn = 0;
        }
        else
        {
            UserData.Instance.isSoundOn = 1;
        }

        this.SetSound();
        this.soundButtonSprite.sprite = this.soundSprites[UserData.Instance.isSoundOn];

        // Saved right away, so the choice persists without waiting for any other save.
        UserData.Instance.Save();
    }

    public void OnMoneyBuyForAd(int count)
    {
        // The reward runs inside the first delegate handed to ShowAdvertisement, which captures
        // count; the second argument is null.
        UnityAdsController.Instance.ShowAdvertisement(
            delegate
            {
                UserData.Instance.AddBalance(count);
                this.UpdateBalance();
                DialogsManager.ShowAlertDialog(LocalizationManager.GetText("YourBuyAdDoneText", count), null);
                MusicManager.Instance.Play("buyMoneyClip");
            },
            null);
    }

    /// <summary>
    /// Hides only the main panel and shows the balance; this method switches no other panel on.
    /// </summary>
    public void OnBoostsBtn()
    {
        mainPanel.SetActive(false);

        this.balanceText.transform.parent.gameObject.SetActive(true);
    }

    public void OnCommunityBtn()
    {
        
        if (socialPanel.activeInHierarchy)
        {
            socialPanel.SetActive(false);
        }
        else
        {
            socialPanel.SetActive(true);
        }
    }

    public void OnSocialNetworkBtn(string socialNetwork)
    {
        // Keys not listed here fall through the switch and open nothing.
        switch (socialNetwork)
        {
            case "fb":
                Application.OpenURL("https://social.example/fb/game-page");
                break;
            case "ok":
                Application.OpenURL("https://social.example/ok/game-group");
                break;
            case "vk":
                Application.OpenURL("https://social.example/vk/game-club");
                break;
            case "gplus":
                Application.OpenURL("https://social.example/gplus/game-community");
                break;
        }
    }

    /// <summary>
    /// The origin flags are checked in order, ship panel first, and each one is cleared once used,
    /// so the next Back goes to the main panel.
    /// </summary>
    public void OnBackBtn()
    {
        if (bankFromShipPanel)
        {
            mainPanel.SetActive(false);
            bankPanel.SetActive(false);
            shipPanel.SetActive(true);
            this.balanceText.transform.parent.gameObject.SetActive(true);
            bankFromShipPanel = false;
            return;
        }
        if (bankFromBoostsPanel)
        {
            mainPanel.SetActive(false);
            bankPanel.SetActive(false);
            shipPanel.SetActive(false);
            this.balanceText.transform.parent.gameObject.SetActive(true);
            bankFromBoostsPanel = false;
            return;
        }


        // Default path: back to the main panel, with the other panels and the balance display
        // hidden.
        mainPanel.SetActive(true);
        shipPanel.SetActive(false);
        bankPanel.SetActive(false);
        this.balanceText.transform.parent.gameObject.SetActive(false);
    }
}

/// <summary>
/// Boost kinds numbered 0 to 5 by default; OnBoostBuy uses its own literal numbers 1 to 4 rather
/// than these values.
/// </summary>
public enum BoostType
{
    PlayerSpeedUp,
    SlowMotion,
    ShieldsSpeedDown,
    Repair,
    Sheld,
    Fuel
}
