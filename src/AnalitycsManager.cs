/*
 * Writes one log line for each player choice: a level or black hole entered, a boost bought, or a
 * ship upgrade. Each report reads the current ids from UserData.
 */
using UnityEngine;

/// <summary>
/// Reports of the player's choices, written to the log.
/// </summary>
public static class AnalitycsManager
{
    public static void ReportLevel()
    {
        Debug.Log("analytics: level " + UserData.Instance.lastSelectedLevelID);
    }

    public static void ReportBlackHoleEnter()
    {
        Debug.Log("analytics: black hole " + UserData.Instance.lastSelectedBlackHoleID);
    }

    public static void ReportBoostBuy(BoostType type)
    {
        Debug.Log("analytics: boost bought " + type);
    }

    public static void ReportShipUpgrade()
    {
        // currentShip counts from 0, so the log shows ships counted from 1.
        Debug.Log("analytics: ship upgraded to " + (UserData.Instance.currentShip + 1));
    }
}
