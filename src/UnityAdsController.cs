/*
 * Keeps one ad controller and shows Unity Ads: ShowAdvertisement only alerts when offline,
 * otherwise a coroutine initialises the SDK if needed, waits for it and shows the ad. The callback
 * runs when the ad finishes or is skipped, and a failed show without a zone tries again once with
 * a named zone.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;
using System;

public class UnityAdsController : MonoBehaviour {

    private static UnityAdsController instance;

    public static UnityAdsController Instance {
        get { return instance; }
    }

    void Start() {
        // A later copy destroys its own GameObject so that the first one stays the instance.
        if (instance != null) {
            Destroy(gameObject);
            return;
        }
        instance = this;
    }

    public void ShowAdvertisement(Action successCallback, string zone = null)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            DialogsManager.ShowAlertDialog(LocalizationManager.GetText("AdWithoutInternetAlert"));
        }
        else
            StartCoroutine(ShowingAdvertisement(successCallback, zone));
    }

    IEnumerator ShowingAdvertisement(Action successCallback, string zone = null) {
        if (!Advertisement.isInitialized) {
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
        }
        // Checks once per frame until initialisation completes.
        while (!Advertisement.isInitialized) {
            yield return null;
        }

        ShowOptions options = new ShowOptions();
        if (string.IsNullOrEmpty(zone))
        {
            // On Failed this retries through ShowAdvertisement with "defaultZone"; that call takes
            // the zoned branch, whose callback has no fallback, so at most one retry happens.
            options.resultCallback = (result) =>
            {
                if (successCallback != null && (result == ShowResult.Finished || result == ShowResult.Skipped))
                    successCallback();
                else if (result == ShowResult.Failed)
                    ShowAdvertisement(successCallback, "defaultZone");
            };
        }
        else
        {
            options.resultCallback = (result) =>
            {
                if (successCallback != null && (result == ShowResult.Finished || result == ShowResult.Skipped))
                    successCallback();
            };
        }

        if (string.IsNullOrEmpty(zone))
            Advertisement.Show(null, options);
        else
            Advertisement.Show(zone, options);
    }
}
