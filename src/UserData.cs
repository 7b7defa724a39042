/*
 * Holds one shared UserData, loaded lazily from PlayerPrefs or created with defaults, and a ship
 * list read once from a resource. Balance and award changes save at once; the statistic adders
 * only change memory until the next Save. Ship progress is an index into the ship list, gated by
 * stars earned from paid three-star awards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's progress, statistics and settings, kept in PlayerPrefs as JSON by Save.
/// </summary>
[Serializable]
public class UserData
{
    private static UserData instance;
    private static List<Ship> ships;

    public int balance;
    public int speedBoostCount;
    public int slowTimeBoostCount;
    public int repairBoostCount;
    public int slowShieldsBoostCount;
    public int shieldsCount;
    public int fuelBoostCount;

    public int bestResult;
    public int playedGames;
    public int finishes;
    public bool isAppRated;
    public bool isAdsDeleted;
    public bool playServicesActive;
    public bool tutorialAvailable = true;
    public int isSoundOn = 1;
    public float soundVolume = 1;

    public int totalHits;
    public int totalCrystalsFound;
    public int totalPlanet;
    public int totalDistance;
    public int totalPlayedTime;

    public int currentShip;
    public List<int> givenAwards = new List<int>();
    public int lastSelectedLevelID = 1;
    public int lastSelectedBlackHoleID = 1;
    public Universe currentUniverse;

    [Serializable]
    private class ShipList
    {
        public List<Ship> ships;
    }

    public static UserData Instance
    {
        get
        {
            // The first access loads saved JSON if any; otherwise field initializers give the
            // defaults, such as level 1 selected and sound on.
            if (instance == null)
                instance = PlayerPrefs.HasKey("UserData") ? JsonUtility.FromJson<UserData>(PlayerPrefs.GetString("UserData")) : new UserData();
            return instance;
        }
    }

    private static List<Ship> Ships
    {
        get
        {
            if (ships == null)
            {
                ships = JsonUtility.FromJson<ShipList>(Resources.Load<TextAsset>("Ships").text).ships;
                for (int i = 0; i < ships.Count; i++)
                {
                    // Sprites are named by the ship's position counted from 1: the first ship uses
                    // Ship1 and Ship1OnPlanet.
                    ships[i].sprite = Resources.Load<Sprite>("Ship" + (i + 1));
                    ships[i].spriteOnPlanet = Resources.Load<Sprite>("Ship" + (i + 1) + "OnPlanet");
                }
            }
            return ships;
        }
    }

    public int Balance { get { return balance; } }

    /// <summary>Three stars for each level whose three-star award was paid.</summary>
    public int Stars { get { return givenAwards.Count * 3; } }

    public void Save()
    {
        // The whole object is serialized; static fields are left out.
        PlayerPrefs.SetString("UserData", JsonUtility.ToJson(this));
    }

    public void AddBalance(int count)
    {
        balance += count;
        Save();
    }

    public void SubtractBalance(int count)
    {
        balance -= count;
        Save();
    }

    public void AddHits(int count) { totalHits += count; }
    public void AddCrystalsFound(int count) { totalCrystalsFound += count; }
    /// <summary>
    /// These totals are not saved here; they persist on the next Save.
    /// </summary>
    public void AddPlanet(int count) { totalPlanet += count; }
    public void AddDistance(int count) { totalDistance += count; }

    public bool IsAwardGiven(int levelID)
    {
        return givenAwards.Contains(levelID);
    }

    public void MarkGivenAward(int levelID)
    {
        // Callers check IsAwardGiven first, since a repeated level id would count its stars again.
        givenAwards.Add(levelID);
        Save();
    }

    /// <summary>The selected level's world, whose black hole the map offers.</summary>
    public void SetUniverse()
    {
        // Each world holds eleven levels: level 12 gives (12 - 1) / 11 = 1, the Second world and
        // black hole 2; level 44 gives the Fourth world and black hole 4.
        currentUniverse = (Universe)((lastSelectedLevelID - 1) / 11);
        lastSelectedBlackHoleID = (int)currentUniverse + 1;
    }

    public Ship GetCurrentShip()
    {
        return Ships[currentShip];
    }

    public bool IsCurrentShipLast()
    {
        return currentShip == Ships.Count - 1;
    }

    /// <summary>The next ship once enough stars unlock it, the current one before; null after the last.</summary>
    public Ship GetNextShip()
    {
        if (IsCurrentShipLast())
            return null;
        Ship next = Ships[currentShip + 1];
        // With 5 stars and a next ship needing 6, the current ship comes back.
        return Stars >= next.stars ? next : GetCurrentShip();
    }

    public int GetStarsToUnlockNextShip()
    {
        // On the last ship, no more stars are needed, so it returns 0.
        return IsCurrentShipLast() ? 0 : Ships[currentShip + 1].stars;
    }

    /// <summary>Moves to the next ship; the stars are checked where coins buy it, a real-money upgrade skips them.</summary>
    public void UpgradeShip()
    {
        // On the last ship the index stays, but the data is still saved.
        if (!IsCurrentShipLast())
            currentShip++;
        Save();
    }
}
