/*
 * Initialises the billing library on start and caches its purchasable items and a static instance.
 * It shows a localized alert when a purchase is cancelled or fails. If the inventory resource
 * cannot be loaded, it logs an error and deactivates itself before subscribing, so no alerts
 * appear.
 */
using UnityEngine;

public class BillingController : MonoBehaviour
{
	public static BillingController instance;

	public PurchasableItem[] items;

	// Use this for initialization
	void Start ()
	{
		Unibiller.Initialise (null);
		items = Unibiller.AllPurchasableItems;

		instance = this;

		if(Resources.Load("unibillInventory.json") == null)
		{
			Debug.LogError("You must define your purchasable inventory within the inventory editor!");
			gameObject.SetActive(false);
			return;
		}

		//register callbacks
		Unibiller.onPurchaseCancelled += onCancelled;
		Unibiller.onPurchaseFailed += onFailed;
	}
	
	private void onCancelled(PurchasableItem item)
	{
        Debug.Log("Purchase cancelled: " + item.Id);
        DialogsManager.ShowAlertDialog(LocalizationManager.GetText("PurchaseCancelledText"));
    }
	
	private void onFailed(PurchasableItem item)
	{
		Debug.Log("Purchase failed: " + item.Id);
        DialogsManager.ShowAlertDialog(LocalizationManager.GetText("PurchaseFailedText"));
    }
}
