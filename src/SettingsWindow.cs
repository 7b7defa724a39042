/*
 * Settings menu: it loads the saved volume into the toggle and slider, wires navigation, rating,
 * exit and the remove-ads purchase, and listens to Unibiller purchase events from Awake until
 * OnDestroy. The localized remove-ads price is filled in once billing has initialised.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class SettingsWindow : Window
{
	[SerializeField]
	private Button closeButton;
	
	[SerializeField]
	private Button communtyButton;
	
	[SerializeField]
	private Button rateAppButton;
	
	[SerializeField]
	private Button exitButton;
	
	[SerializeField]
	private Slider soundSlider;
	
	[SerializeField]
	private Toggle soundToggle;
	
	[SerializeField]
	private Button deleteAdsButton;
	
	[SerializeField]
	private Text priceDeleteAd;
	
	PurchasableItem[] items;
	
	private void Awake()
	{
		// These values are set before the listeners below are added, so loading them does not fire
		// the save handlers.
		soundToggle.isOn = UserData.Instance.soundVolume > 0;
		soundSlider.value = UserData.Instance.soundVolume;
		items = BillingController.instance.items;
		Unibiller.onPurchaseCompleteEvent += onPurchased;
		StartCoroutine(LocalizeItems());
		if(UserData.Instance.isAdsDeleted)
		{
			deleteAdsButton.gameObject.SetActive(false);
		}
		closeButton.onClick.AddListener(()=>{
			if(MapUI.instance == null)
				WindowsController.instance.OpenPause();
			else
				Close();
		});
		
		communtyButton.onClick.AddListener(()=>{
			WindowsController.instance.OpenCommunity();
		});
		
		rateAppButton.onClick.AddListener(()=>{
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.spaceconflict.invasion");
		});
		
		exitButton.onClick.AddListener(()=>{
			DialogsManager.ShowConfirmationDialog(LocalizationManager.GetText("SureExit"), () => {Application.Quit();});
		});
		
		deleteAdsButton.onClick.AddListener(()=>{
			// Index 5 of the billing item list is the product whose localized price LocalizeItems
			// shows on this button.
			Unibiller.initiatePurchase(items[5], string.Empty);
		});
		
		soundSlider.onValueChanged.AddListener((float value)=>{
			UserData.Instance.soundVolume = value;
			UserData.Instance.Save();
			AudioListener.volume = UserData.Instance.soundVolume;
			// Turning the toggle on here fires its own handler if it was off, which copies the
			// slider value into the volume again.
			soundToggle.isOn = true;
		});
		
		soundToggle.onValueChanged.AddListener((bool value)=>{
			UserData.Instance.soundVolume = value ? soundSlider.value : 0;
			// Switching sound on with the slider below 0.1 moves the slider to 0.5, and that
			// change runs the slider handler, so a slider at 0.05 ends as a saved volume of 0.5.
			if(value && soundSlider.value < 0.1)
			{
				soundSlider.value = 0.5f;
			}
			UserData.Instance.Save();
			AudioListener.volume = UserData.Instance.soundVolume;
		});
	}
	
	private IEnumerator LocalizeItems()
	{
		while(!Unibiller.Initialised)
		{
			yield return new WaitForSeconds(0.05f);
		}
		if (items[0].localizedPriceString == null)
			yield break;
		
		priceDeleteAd.text = items[5].localizedPriceString.ToString();
	}
	
	private void onPurchased(PurchaseEvent e)
	{
		
		Debug.Log("Purchase OK: " + e.PurchasedItem.Id);
		Debug.Log ("Receipt: " + (string.IsNullOrEmpty(e.Receipt) ? "none" : "received"));
		Debug.Log(string.Format("{0} has now been purchased {1} times.", e.PurchasedItem.name, Unibiller.GetPurchaseCount(e.PurchasedItem)));
		
		// Only the DeleteAds product changes state here, and the flag is saved so the result
		// windows stop showing ads.
		if(e.PurchasedItem.name == "DeleteAds")
		{
			deleteAdsButton.gameObject.SetActive(false);
			UserData.Instance.isAdsDeleted = true;
			UserData.Instance.Save();
		}
	}
	
	public override void Update()
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			closeButton.onClick.Invoke();
		}
	}
	
	private void OnDestroy()
	{
		// Unsubscribing keeps the static purchase event from calling this window after it is
		// destroyed.
		Unibiller.onPurchaseCompleteEvent -= onPurchased;
	}
}
