/*
 * Boost shop on the map: each button calls BuyBoost with a type code and a price, and the counters
 * are redrawn from UserData when the window opens and after each purchase.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoostShopWindow : Window 
{
	[SerializeField]
	private Button closeButton;

	[SerializeField]
	private Button speedBoostButton;
	
	[SerializeField]
	private Button asteroidBoostButton;

	[SerializeField]
	private Button shieldBoostButton;
	
	[SerializeField]
	private Button fuelBoostButton;

	[SerializeField]
	private Text speedBoostCount;
	
	[SerializeField]
	private Text shieldBoostCount;
	
	[SerializeField]
	private Text fuelBoostCount;
	
	[SerializeField]
	private Text asteroidBoostCount;

	private void Awake()
	{
		closeButton.onClick.AddListener (()=>
		{
			Close();
		}
		);
		
		speedBoostButton.onClick.AddListener (()=>
		                               {
			BuyBoost(1, 10);
		}
		);
		asteroidBoostButton.onClick.AddListener (()=>
		                               {
			BuyBoost(4, 5);
		}
		);
		shieldBoostButton.onClick.AddListener (()=>
		                                     {
			BuyBoost(2, 15);
		}
		);
		fuelBoostButton.onClick.AddListener (()=>
		                                      {
			BuyBoost(3, 15);
		}
		);
		UpdateBoostsCount();
	}
	
	/// <summary>
	/// type selects the counter: 1 is speed, 2 shield, 3 fuel and 4 slow shields, and the buttons
	/// pass prices 10, 15, 15 and 5. A balance equal to the price is enough, so a balance of 10
	/// buys the speed boost and leaves 0.
	/// </summary>
	public void BuyBoost(int type, int price)
	{
		// With too little balance it only shows an alert and returns before any counter or the
		// balance changes.
		if(UserData.Instance.Balance < price)
		{
			DialogsManager.ShowAlertDialog(LocalizationManager.GetText("SmallBalanceText"), null);
			return;
		}
		else if(type == 1)
		{
			UserData.Instance.speedBoostCount++;
			AnalitycsManager.ReportBoostBuy(BoostType.PlayerSpeedUp);
		}
		else if(type == 2)
		{
			UserData.Instance.shieldsCount++;
			AnalitycsManager.ReportBoostBuy(BoostType.Sheld);
		}
		else if(type == 3)
		{
			UserData.Instance.fuelBoostCount++;
			AnalitycsManager.ReportBoostBuy(BoostType.Fuel);
		}
		else if(type == 4)
		{
			UserData.Instance.slowShieldsBoostCount++;
			AnalitycsManager.ReportBoostBuy(BoostType.ShieldsSpeedDown);
		}
		// The price is taken after the counter rises, and the top panel is refreshed because it
		// shows the balance outside this window.
		UserData.Instance.SubtractBalance(price);
		MapUI.instance.UpdateTopPanel();
		MusicManager.Instance.Play("boostBuyClip");
		UpdateBoostsCount();
	}
	
	private void UpdateBoostsCount()
	{
		speedBoostCount.text = UserData.Instance.speedBoostCount.ToString();
		shieldBoostCount.text = UserData.Instance.shieldsCount.ToString();
		fuelBoostCount.text = UserData.Instance.fuelBoostCount.ToString();
		asteroidBoostCount.text = UserData.Instance.slowShieldsBoostCount.ToString();
	}
}
