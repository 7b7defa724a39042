using UnityEngine;
#if UNITY_ANDROID
using GooglePlayGames;
#endif

using UnityEngine.UI;

public class HUD : MonoBehaviour
{
    public Text ScoresText;
	public Text balanceText;
    public Text shipsCount;
	public Text continuePriceText;
	public Text resultText;
	public Image lifeImage;

	public GameObject failPanel;
    public GameObject pausePanel;
	public GameObject boostsPanel;
	public GameObject pauseBtn;

	int[] continuePrices = new int[]{1, 2, 6, 24, 120};

	private static HUD instance;
	public static HUD Instance { get { return instance; } }

    void Awake()
    {
		instance = this;
		UpdateHUD();
		ShowScores(0);
    }

    public void ShowFailPanel()
    {
		resultText.text = Player.Instance.Scores.ToString();

		int index = Player.Instance.flightCount <= continuePrices.Length ? Player.Instance.flightCount - 1 : continuePrices.Length - 1;
		continuePriceText.text = continuePrices[index].ToString();
		failPanel.SetActive(true);
		boostsPanel.SetActive(false);
		pauseBtn.SetActive(false);
    }

    public void HideFailPanel()
    {
        failPanel.SetActive(false);
		boostsPanel.SetActive(true);
    }

    public void OnMenuBtn()
    {
		EndGame();	
        Application.LoadLevel(0);
    }

    public void OnContinue()
    {
		int index = Player.Instance.flightCount <= continuePrices.Length ? Player.Instance.flightCount - 1 : continuePrices.Length - 1;
		if (continuePrices[index] <= UserData.Instance.Balance)
		{
			pauseBtn.SetActive(true);
			boostsPanel.SetActive(true);
			UserData.Instance.SubtractBalance(continuePrices[index]);
			
			boostsPanel.SetActive(true);
			Player.Instance.flightCount++;
			Player.Instance.health =  UserData.Instance.GetCurrentShip().health;
			Player.Instance.inMove = false;
			Player.Instance.LoadPosition();
			Player.Instance.Activate();
			GameState.Instance.ActivateAllShields();
			failPanel.SetActive(false);
			Player.Instance.SetOnPlanetSprite();
			balanceText.transform.parent.GetComponent<Animator>().Play("PulseDown");		
			UserData.Instance.Save();
			Player.Instance.GetLastTarget().isTargetSelect = false;
			UpdateHUD();
		}
		else
			DialogsManager.ShowAlertDialog(LocalizationManager.GetText("SmallBalanceTextInGame"), null);
    }
	
	public void OnFreeContinue()
	{
		boostsPanel.SetActive(true);
	}

    public void OnPause()
    {
        pauseBtn.SetActive(false);
		boostsPanel.SetActive(false);
        Time.timeScale = 0;
        pausePanel.SetActive(true);
		Player.Instance.Deactivate();
    }

    public void OnPauseOff()
    {
		pauseBtn.SetActive(true);

        Time.timeScale = 1;
        pausePanel.SetActive(false);
		Player.Instance.Activate();
		boostsPanel.SetActive(true);
    }

	private void EndGame()
	{
		UserData.Instance.playedGames ++;
		if (Player.Instance.Scores > UserData.Instance.bestResult)
		{
			UserData.Instance.bestResult = Player.Instance.Scores;
		}
		UserData.Instance.Save();
		Achievements.ReportLeaderboardScores(UserData.Instance.bestResult);
		
		Time.timeScale = 1;
	}

    public void Restart()
    {
		boostsPanel.SetActive(true);
		pauseBtn.SetActive(true);

		if (Time.timeScale == 1)
		{
			EndGame();
		}
        Application.LoadLevel(Application.loadedLevel);
        Time.timeScale = 1;
    }

    public void ShowScores(int scores)
    {
        ScoresText.text = scores.ToString();
    }

	public void UpdateHUD()
	{
		lifeImage.sprite = UserData.Instance.GetCurrentShip().sprite;
		balanceText.text = UserData.Instance.Balance.ToString();

		foreach (BoostButton button in GameState.Instance.boostButtons)
			button.LoadBoostCount();

		if (Player.Instance.health < 0)
			shipsCount.text = "XX";
		else
			shipsCount.text = "x " + Player.Instance.health;
	}
}
