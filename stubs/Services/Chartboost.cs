// Stand-in for the Chartboost SDK: an interstitial is logged.
namespace ChartboostSDK
{
    public class CBLocation
    {
        public static CBLocation Default = new CBLocation("Default");
        string name;

        CBLocation(string name) { this.name = name; }

        public override string ToString() { return name; }
    }

    public static class Chartboost
    {
        /// <summary>
        /// Only logs the location; no interstitial is loaded or shown.
        /// </summary>
        public static void showInterstitial(CBLocation location) { UnityEngine.Debug.Log("Chartboost interstitial: " + location); }
    }
}
