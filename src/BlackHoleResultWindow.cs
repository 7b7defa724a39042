/*
 * Result screen for a black hole run: opening it freezes game time, shows the score, counts and
 * saves the finish and, unless ads were removed, shows an ad. Both buttons reload a scene and set
 * time scale back to 1, because time scale is global and would otherwise stay at 0 in the next
 * scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BlackHoleResultWindow : Window
{
	[SerializeField]
	private Button restartButton;
	
	[SerializeField]
	private Button menuButton;
	
	[SerializeField]
	private Text result;
	
	[SerializeField]
	private Text worldRecordText;
	
	private void Awake()
	{
		Time.timeScale = 0;
		restartButton.onClick.AddListener(()=>{
			Application.LoadLevel(Application.loadedLevel);
			BlackHoleUI.instance.ShowLoading();
			Time.timeScale = 1;
		});
		
		menuButton.onClick.AddListener(()=>{
			BlackHoleUI.instance.ShowLoading();
			Application.LoadLevel("Map");
			Time.timeScale = 1;
		});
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
		// finishes already includes this run, so the 5th, 10th and so on play a Unity ad that pays
		// 10 balance when it completes, and every other finish gets an interstitial.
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
	
	void Start()
	{
		StartCoroutine(ShowRecord());
	}
	
	IEnumerator ShowRecord()
	{
		int frame = 0;
		// WaitForEndOfFrame ignores timeScale, so this 15-frame delay still runs while Awake holds
		// time at 0.
		while(frame < 15)
		{
			yield return new WaitForEndOfFrame();
			frame++;
		}
		Record.instance.DownloadRecord((int score)=>{
			worldRecordText.text = LocalizationManager.GetText("WorldRecordText") + ": " + score;
			worldRecordText.gameObject.SetActive(true);
		});
	}
}
