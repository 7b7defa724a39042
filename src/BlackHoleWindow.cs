/*
 * Prompt shown before entering the black hole mode: confirming stores BlackHole as the current
 * universe, reports it and loads that scene, and declining closes the prompt. The world record is
 * requested at once and revealed when the callback returns.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlackHoleWindow : Window
{

	[SerializeField]
	private Button yesButton;
	
	[SerializeField]
	private Button noButton;
	
	[SerializeField]
	private Text worldRecord;
	
	private void Awake()
	{
		yesButton.onClick.AddListener(()=>{
			MapUI.instance.ShowLoading();
			UserData.Instance.currentUniverse = Universe.BlackHole;
			Application.LoadLevel("BlackHole");
			AnalitycsManager.ReportBlackHoleEnter();
		});
		
		noButton.onClick.AddListener(()=>{
			Close();
		});
		
		Record.instance.DownloadRecord((int score)=>{
			worldRecord.text = LocalizationManager.GetText("WorldRecordText") + ": " + score;
			worldRecord.gameObject.SetActive(true);
		});
	}
}
