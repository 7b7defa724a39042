/*
 * Result screen for a numbered level: it freezes time, grades the score against the level's three
 * star thresholds, grants the three-star award once per level, then counts the finish, saves and
 * may show an ad. The restart, menu and next level buttons each load a scene and set time scale
 * back to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelResultWindow : Window
{
	[SerializeField]
	private Button restartButton;
	
	[SerializeField]
	private Button menuButton;
	
	[SerializeField]
	private Button nextLevelButton;
	
	[SerializeField]
	private Image[] stars;
	
	[SerializeField]
	private Text result;
	
	[SerializeField]
	private Text award;
	
	private void Awake()
	{
		Time.timeScale = 0;
		restartButton.onClick.AddListener(()=>{
			Application.LoadLevel(Application.loadedLevel);
			LevelUI.instance.ShowLoading();
			Time.timeScale = 1;
		});
		
		menuButton.onClick.AddListener(()=>{
			LevelUI.instance.ShowLoading();
			Application.LoadLevel("Map");
			Time.timeScale = 1;
		});
		
		nextLevelButton.onClick.AddListener(()=>{
			// Level IDs stop at 44: below that the next ID is selected, the universe and analytics
			// are updated and the level scene is reloaded for it, and at 44 the button returns to
			// the map instead.
			if(UserData.Instance.lastSelectedLevelID < 44)
			{
				UserData.Instance.lastSelectedLevelID++;
				UserData.Instance.SetUniverse();
				AnalitycsManager.ReportLevel();
				LevelUI.instance.ShowLoading();
				Application.LoadLevel(Application.loadedLevel);
				Time.timeScale = 1;
			}
			else
			{
				LevelUI.instance.ShowLoading();
				Application.LoadLevel("Map");
				Time.timeScale = 1;
			}
		});
		
		LevelData level = BridgeDB.instance.dataBase.GetLevelData(UserData.Instance.lastSelectedLevelID);
		// The thresholds are nested, so each star needs the one before it: with thresholds 10, 20
		// and 30, a score of 25 fills two stars and reveals the next level button.
		if(Player.Instance.Scores >= level.planetsToStars1)
		{
			nextLevelButton.gameObject.SetActive(true);
			stars[0].sprite = LevelUI.instance.completeStar;
			if(Player.Instance.Scores >= level.planetsToStars2)
			{
				stars[1].sprite = LevelUI.instance.completeStar;
				if(Player.Instance.Scores >= level.planetsToStars3)
				{
					stars[2].sprite = LevelUI.instance.completeStar;
					// The award is paid once per level, because MarkGivenAward makes later
					// three-star results skip it, and the Save below stores both the balance and
					// the mark.
					if(!UserData.Instance.IsAwardGiven(UserData.Instance.lastSelectedLevelID))
					{
						award.transform.parent.gameObject.SetActive(true);
						award.text = level.awardFor3Stars.ToString();
						UserData.Instance.AddBalance(level.awardFor3Stars);
						UserData.Instance.MarkGivenAward(UserData.Instance.lastSelectedLevelID);
					}
				}
			}
		}
		
		result.text = Player.Instance.Scores.ToString();
		UserData.Instance.finishes++;
		UserData.Instance.Save();
		if(!UserData.Instance.isAdsDeleted)
		{
			ShowAds();
		}
	}
	
	private void ShowAds()
	{
		if(UserData.Instance.finishes % 5 == 0)
		{
			UnityAdsController.Instance.ShowAdvertisement(()=>{
				UserData.Instance.AddBalance(10);
				DialogsManager.ShowAlertDialog(LocalizationManager.GetText("YourBuyAdDoneText", 10), null);
				MusicManager.Instance.Play("buyMoneyClip");
			}, null);
		}
		else
		{
			ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
		}
	}
	
	public override void Update()
	{
		// Escape on this screen restarts the level.
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			restartButton.onClick.Invoke();
		}
	}
}
