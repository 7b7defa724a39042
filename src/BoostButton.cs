/*
 * Runs one boost button. A click with stock left spends one saved boost through Player.ApplyBoost,
 * empties the image fill and refills it over the boost's duration. With no stock it offers a
 * purchase for balance or, when the balance is too low, a reward after an advertisement.
 * LoadBoostCount reads the count for this boost type from UserData, shows it or the buy text at
 * zero, and saves. Start registers the button in GameState, so Player and HUD can disable, enable,
 * reset or refresh every button together.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class BoostButton : MonoBehaviour
{
    [SerializeField]
    private Boost boost;

	private Button button;
	private Image image;

	[SerializeField]
	private int boostCount;
    [SerializeField]
    private Text countText;

    void Awake()
    {
        button = GetComponent<Button>();
        image = GetComponent<Image>();

        if (button != null)
        {
            button.onClick.AddListener(OnBoostClick);
        }
        else
            Debug.LogError("Button is NULL. Please attach Button UI");
    }

    void Start()
    {
		LoadBoostCount();
		GameState.Instance.boostButtons.Add(this);
    }

	public void ResetButtonState()
	{
		Activate();
		image.fillAmount = 1;
	}

    void OnBoostClick()
    {
		// Repair is refused when health already equals the current ship's maximum, leaving the
		// stock untouched.
		if (boostCount > 0)
		{
			if (boost.type == BoostType.Repair)
				if (Player.Instance.health == UserData.Instance.GetCurrentShip().health)
				{
					DialogsManager.ShowAlertDialog(LocalizationManager.GetText("MaxLivesText"), null);
					return;
				}
			Player.Instance.ApplyBoost(boost);

			if (boost.type == BoostType.PlayerSpeedUp)
				UserData.Instance.speedBoostCount--;
			else if (boost.type == BoostType.Repair)
				UserData.Instance.repairBoostCount--;
			else if (boost.type == BoostType.ShieldsSpeedDown)
				UserData.Instance.slowShieldsBoostCount--;
			else if (boost.type == BoostType.SlowMotion)
				UserData.Instance.slowTimeBoostCount--;
			
			// Rereads the decremented count from UserData and saves it before the cooldown fill
			// starts.
			LoadBoostCount();
			image.fillAmount = 0;

			StartCoroutine(ShowReloading());
		}
		else
			if (boost.type == BoostType.Repair && UserData.Instance.Balance >= 2)
			{
				BoostBuyWindow.instance.ShowWindow(LocalizationManager.GetText("BuyBoostInGame", 2), () => {
				UserData.Instance.SubtractBalance(2);
				HUD.Instance.UpdateHUD();
				UserData.Instance.repairBoostCount++;
				LoadBoostCount();	}, 1, image.sprite);
			}
			else
				if (boost.type != BoostType.Repair && UserData.Instance.Balance >= 1)
				{
					BoostBuyWindow.instance.ShowWindow(LocalizationManager.GetText("BuyBoostInGame", 1), () => {
					UserData.Instance.SubtractBalance(1);
					HUD.Instance.UpdateHUD();
					if (boost.type == BoostType.PlayerSpeedUp)
						UserData.Instance.speedBoostCount++;
					else
						if (boost.type == BoostType.SlowMotion)
							UserData.Instance.slowTimeBoostCount++;
						else
							UserData.Instance.slowShieldsBoostCount++;
					LoadBoostCount();	}, 1, image.sprite);
				}
				else
				{
					// The advertisement reward grants 2 of a timed boost or 1 repair, and the
					// number passed to ShowWindow matches that amount.
					BoostBuyWindow.instance.ShowWindow(LocalizationManager.GetText("BuyBoostInGameFree"), () => {
					UnityAdsController.Instance.ShowAdvertisement(() => {
					if (boost.type == BoostType.PlayerSpeedUp)
						UserData.Instance.speedBoostCount += 2;
					else
						if (boost.type == BoostType.Repair)
							UserData.Instance.repairBoostCount ++;
						else
							if (boost.type == BoostType.ShieldsSpeedDown)
								UserData.Instance.slowShieldsBoostCount += 2;
							else
								if (boost.type == BoostType.SlowMotion)
									UserData.Instance.slowTimeBoostCount += 2;
					LoadBoostCount();								}, null);	},
					boost.type == BoostType.Repair ? 1 : 2, image.sprite);
				}
    }

	private IEnumerator ShowReloading()
	{
		float fillDelta = boost.duration;
		while (image.fillAmount < 1)
		{
			// Adds deltaTime divided by duration each frame, so the fill reaches 1 after about
			// duration seconds; for example, duration 5 at 0.02 s frames adds 0.004 per frame over
			// 250 frames.
			image.fillAmount += 1 / (fillDelta / Time.deltaTime);
			yield return null;
		}

		// Clamps the overshoot left by the last step.
		image.fillAmount = 1;
	}

	public void LoadBoostCount()
	{
		if (boost.type == BoostType.PlayerSpeedUp)
			boostCount = UserData.Instance.speedBoostCount;
		else
			if (boost.type == BoostType.Repair)
				boostCount = UserData.Instance.repairBoostCount;
			else
				if (boost.type == BoostType.ShieldsSpeedDown)
					boostCount = UserData.Instance.slowShieldsBoostCount;
				else
					if (boost.type == BoostType.SlowMotion)
						boostCount = UserData.Instance.slowTimeBoostCount;
		
		countText.text = boostCount.ToString();
		// At zero the localized buy prompt replaces the number.
		if (boostCount == 0)
		{
			countText.text = LocalizationManager.GetText("BuyText");
		}
		
		UserData.Instance.Save();
	}
		
	public void Deactivate()
	{
		button.interactable = false;
		image.color = new Color(image.color.r, image.color.g, image.color.b, 0.5f);
	}
	
	public void Activate()
	{
		button.interactable = true;
		image.color = new Color(image.color.r, image.color.g, image.color.b, 1);
	}
}
