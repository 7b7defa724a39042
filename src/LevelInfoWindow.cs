/*
 * Fills a level info popup for the last selected level with its label and award text, and wires
 * the close button and a play button that shows loading, sets the universe, reports analytics,
 * then loads the "Level" scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelInfoWindow : Window {
    [SerializeField]
    private Button closeButton;
    [SerializeField]
	private Button playButton;
    [SerializeField]
    private Text award;
    [SerializeField]
    private Text level;
    void Awake () {
        level.text = LocalizationManager.GetText("LevelText") + "   " + UserData.Instance.lastSelectedLevelID;      
        // A level whose award is already given shows a received message instead of its 3-star
        // amount.
        if (UserData.Instance.IsAwardGiven(UserData.Instance.lastSelectedLevelID))
        {
            award.text = LocalizationManager.GetText("AwardRecievedText");
        }
        else
        {            
            award.text = BridgeDB.instance.dataBase.GetLevelData(UserData.Instance.lastSelectedLevelID).awardFor3Stars.ToString();
        }
        closeButton.onClick.AddListener(() => { Close(); });
		playButton.onClick.AddListener(() =>
			                               {
                                               MapUI.instance.ShowLoading();
                                               UserData.Instance.SetUniverse();
                                               AnalitycsManager.ReportLevel();
					// The scene load comes after the loading screen, universe setup and analytics
					// report.
					Application.LoadLevel("Level");
			}
		);
	}
}
