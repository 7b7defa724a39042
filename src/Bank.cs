/*
 * Sells four crystal packs through Unibill: Start initialises the biller, fills the price labels
 * once it reports initialised, and subscribes to purchase events, which OnDestroy removes again. A
 * completed purchase goes to OnMoneyBuy, which maps the item id to a crystal amount and credits
 * UserData; cancellations and failures only log and show an alert.
 */
using Unibill;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Bank : MonoBehaviour {

    [SerializeField]
    private Text pack1PriceText;
    [SerializeField]
    private Text pack2PriceText;
    [SerializeField]
    private Text pack3PriceText;
    [SerializeField]
    private Text pack4PriceText;

    /// <summary>
    /// BuyCrystals and LocalizeItems index this array by position, so the pack order in the
    /// inventory has to match the buttons and labels.
    /// </summary>
    private PurchasableItem[] items;

	void onBillerReady(UnibillState state) {
        Debug.Log("onBillerReady:" + state);
    }

	void onTransactionsRestored (bool success) {
        Debug.Log("Transactions restored.");
    }

	/// <summary>
	/// The item id is passed on to OnMoneyBuy, so only ids pack1 to pack4 credit any crystals.
	/// </summary>
	void onPurchased(PurchaseEvent e)
    {
        Debug.Log("Purchase OK: " + e.PurchasedItem.Id);
        Debug.Log("Receipt: " + e.Receipt);
		Debug.Log(string.Format("{0} has now been purchased {1} times.", e.PurchasedItem.name, Unibiller.GetPurchaseCount(e.PurchasedItem)));

        OnMoneyBuy(e.PurchasedItem.Id);
    }

	private void onCancelled(PurchasableItem item) {
		Debug.Log("Purchase cancelled: " + item.Id);
        DialogsManager.ShowAlertDialog(LocalizationManager.GetText("PurchaseCancelledText"));
    }

	void onDeferred(PurchasableItem item) {
        Debug.Log("Purchase deferred blud: " + item.Id);
    }

	void onFailed(PurchasableItem item) {
        Debug.Log("Purchase failed: " + item.Id);
        DialogsManager.ShowAlertDialog(LocalizationManager.GetText("PurchaseFailedText"));
    }

    /// <summary>
    /// Debug builds skip the store and credit the pack directly; itemIdx is zero-based, so 0 maps
    /// to pack1.
    /// </summary>
    public void BuyCrystals(int itemIdx)
    {
        if (Debug.isDebugBuild)
            OnMoneyBuy("pack" + (itemIdx + 1));
        else
            Unibiller.initiatePurchase(items[itemIdx], "");
    }

    void Start()
    {
        Unibiller.Initialise(null);

		items = Unibiller.AllPurchasableItems;
        StartCoroutine(LocalizeItems());

        if (Resources.Load("unibillInventory.json") == null) {
			Debug.LogError(
				"You must define your purchasable inventory within the inventory editor!");
			gameObject.SetActive(false);
			return;
		}

		// Hook up inventory event handlers
		Unibiller.onBillerReady += onBillerReady;
		Unibiller.onTransactionsRestored += onTransactionsRestored;
		Unibiller.onPurchaseCancelled += onCancelled;
		Unibiller.onPurchaseFailed += onFailed;
		Unibiller.onPurchaseCompleteEvent += onPurchased;
		Unibiller.onPurchaseDeferred += onDeferred;
	}

    /// <summary>
    /// Polls every 0.05 seconds until Unibill is initialised, then fills the four labels; if the
    /// first item has no localized price, none of the labels is changed.
    /// </summary>
    IEnumerator LocalizeItems()
    {
        while (!Unibiller.Initialised) { yield return new WaitForSeconds(0.05f); }

        if (items[0].localizedPriceString == null)
            yield break;

        pack1PriceText.text = items[0].localizedPriceString.ToString();
        pack2PriceText.text = items[1].localizedPriceString.ToString();
        pack3PriceText.text = items[2].localizedPriceString.ToString();
        pack4PriceText.text = items[3].localizedPriceString.ToString();
    }

    /// <summary>
    /// An unknown name leaves moneyCount at 0, so 0 is added while the sound and the dialog still
    /// play.
    /// </summary>
    public void OnMoneyBuy(string packName)
    {
        int moneyCount = 0;
        switch (packName)
        {
            case "pack1":
                moneyCount = 100;
                break;
            case "pack2":
                moneyCount = 350;
                break;
            case "pack3":
                moneyCount = 900;
                break;
            case "pack4":
                moneyCount = 2300;
                break;
            default:
                break;
        }
        UserData.Instance.AddBalance(moneyCount);
        MusicManager.Instance.Play("buyMoneyClip");
        DialogsManager.ShowAlertDialog(LocalizationManager.GetText("YourBuyDoneText", moneyCount));
    }

    void OnDestroy()
    {
        // Remove event handlers
        Unibiller.onBillerReady -= onBillerReady;
        Unibiller.onTransactionsRestored -= onTransactionsRestored;
        Unibiller.onPurchaseCancelled -= onCancelled;
        Unibiller.onPurchaseFailed -= onFailed;
        Unibiller.onPurchaseCompleteEvent -= onPurchased;
        Unibiller.onPurchaseDeferred -= onDeferred;
    }
}
