/*
 * Ship upgrade window on the map: it shows the next ship's picture, fuel and speed gain, price and
 * the stars it needs, and lets the player upgrade either for balance or through the ShipUpgrade
 * in-app purchase. Both paths call UpgradeShip and then redraw the panel from UserData. Purchase
 * events are subscribed in Awake and removed in OnDestroy.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ShipUpgradeWindow : Window 
{
	[SerializeField]
	private GameObject nextShipAvailable;
	
	[SerializeField]
	private GameObject nextShipNotAvailable;
	
	[SerializeField]
	private GameObject comingSoon;

	[SerializeField]
	private Button closeButton;
	
	[SerializeField]
	private Button upgradeButton;
	
	[SerializeField]
	private Text fuelText;
	
	[SerializeField]
	private Text speedText;
	
	[SerializeField]
	private Image shipImage;
	
	[SerializeField]
	private Text price;
	
	[SerializeField]
	private Text starsToUnlock;
	
	[SerializeField]
	private Text starsToUnlockWhenBlock;
	
	[SerializeField]
	private Button buyUpgrade;
	
	[SerializeField]
	private Text priceReal;

	private Ship shipToUpgrade;
	
	PurchasableItem[] items;
	
	private void Awake ()
	{
		// UpdateNextShipInfo sets shipToUpgrade, so it runs before the upgrade handler can read
		// that ship's price.
		UpdateNextShipInfo();
		closeButton.onClick.AddListener(()=>{
			Close();
		});
		
		buyUpgrade.onClick.AddListener(()=>{
			Unibiller.initiatePurchase(items[4], string.Empty);
		});
		
		upgradeButton.onClick.AddListener(()=>{
			// A balance equal to the price is enough, and the top panel is refreshed because it
			// shows the balance.
			if(UserData.Instance.Balance >= shipToUpgrade.price)
			{
				UserData.Instance.SubtractBalance(shipToUpgrade.price);
				DialogsManager.ShowAlertDialog(LocalizationManager.GetText("ShipUpgradedText"), null);
				MusicManager.Instance.Play("upgradeClip");
				UserData.Instance.UpgradeShip();
				shipToUpgrade = UserData.Instance.GetNextShip();
				UpdateNextShipInfo();
				MapUI.instance.UpdateTopPanel();
				
				AnalitycsManager.ReportShipUpgrade();
			}
			else
			{
				DialogsManager.ShowAlertDialog(LocalizationManager.GetText("SmallBalanceText"), null);	
			}
		});
		
		items = BillingController.instance.items;
		Unibiller.onPurchaseCompleteEvent += onPurchased;
		StartCoroutine(LocalizeItems());
	}
	
	
	private IEnumerator LocalizeItems()
	{
		while(!Unibiller.Initialised)
		{
			yield return new WaitForSeconds(0.05f);
		}
		// Billing is polled every 0.05 seconds, and the real-money price is shown only when the
		// first item has a localized price string.
		if (items[0].localizedPriceString == null)
			yield break;
		
		priceReal.text = items[4].localizedPriceString.ToString();
	}
	
	private void onPurchased(PurchaseEvent e)
	{
		
		Debug.Log("Purchase OK: " + e.PurchasedItem.Id);
		Debug.Log ("Receipt: " + (string.IsNullOrEmpty(e.Receipt) ? "none" : "received"));
		Debug.Log(string.Format("{0} has now been purchased {1} times.", e.PurchasedItem.name, Unibiller.GetPurchaseCount(e.PurchasedItem)));
		
		// Only the ShipUpgrade product is handled here, and other purchases are ignored by this
		// window.
		if(e.PurchasedItem.name == "ShipUpgrade")
		{
			DialogsManager.ShowAlertDialog(LocalizationManager.GetText("ShipUpgradedText"), null);
			MusicManager.Instance.Play("upgradeClip");
			UserData.Instance.UpgradeShip();
			shipToUpgrade = UserData.Instance.GetNextShip();
			UpdateNextShipInfo();
		}
	}
	
	private void UpdateNextShipInfo()
	{
		shipToUpgrade = UserData.Instance.GetNextShip();
		starsToUnlockWhenBlock.text = UserData.Instance.GetStarsToUnlockNextShip().ToString();
		// When the current ship is the last one, the blocked panel and the coming soon label
		// appear, the stars counter is hidden and the stats are left as they were.
		if(UserData.Instance.IsCurrentShipLast())
		{
			nextShipNotAvailable.SetActive(true);
			nextShipAvailable.SetActive(false);
			starsToUnlockWhenBlock.transform.parent.gameObject.SetActive(false);
			comingSoon.SetActive(true);
			return;
		}
		else if(shipToUpgrade != UserData.Instance.GetCurrentShip())
		{
			nextShipAvailable.SetActive(true);
			nextShipNotAvailable.SetActive(false);
		}
		else
		{
			nextShipNotAvailable.SetActive(true);
			nextShipAvailable.SetActive(false);
		}
		if(shipToUpgrade == null)
			return;
		shipImage.sprite = shipToUpgrade.sprite;
		// Gains are relative to the current ship: a fuel difference of 3 shows 3 / 9 * 100 =
		// 33.33333% unrounded, while speed is cut to an int, so a speed difference of 4 shows 66%.
		fuelText.text = LocalizationManager.GetText("FuelText") + "   +" + ((shipToUpgrade.fuel - UserData.Instance.GetCurrentShip().fuel) / 9f * 100f) + "%";
		speedText.text = LocalizationManager.GetText("SpeedText") + "   +" + (int)((shipToUpgrade.speed - UserData.Instance.GetCurrentShip().speed) / 6f * 100f) + "%";
		price.text = shipToUpgrade.price.ToString();
		starsToUnlock.text = UserData.Instance.GetStarsToUnlockNextShip().ToString();
	}
	
	private void OnDestroy()
	{
		Unibiller.onPurchaseCompleteEvent -= onPurchased;
	}
}
