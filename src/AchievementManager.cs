/*
 * Tracks a fixed set of Play Games achievements by short names and keeps each entry's saved,
 * reported and progress state in local prefs. Start loads every entry and activates the platform,
 * and Authorize signs in and then reloads and rechecks the entries. Gameplay marks an entry
 * through SaveAchievement, which stores it and, when signed in, reports it through
 * InvasionAchievement.Check. The Check*Achievements methods instead read running totals from
 * UserData and report or increment counter-based achievements directly, zeroing some totals after
 * a successful increment.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using GooglePlayGames;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class Achievements : MonoBehaviour
{
    /// <summary>
    /// Maps the names used by gameplay code to entries; every lookup below indexes this dictionary
    /// directly, so an unknown name throws KeyNotFoundException.
    /// </summary>
    public Dictionary<string, InvasionAchievement> achievements = new Dictionary<string, InvasionAchievement>()
    {
        { "sun", new InvasionAchievement("YOUR_ACHIEVEMENT_ID_SUN")},

        { "time1", new InvasionAchievement("YOUR_ACHIEVEMENT_ID_TIME1")},
        { "time2", new InvasionAchievement("YOUR_ACHIEVEMENT_ID_TIME2")},
        { "time3", new InvasionAchievement("YOUR_ACHIEVEMENT_ID_TIME3")},

        { "deathOnStart", new InvasionAchievement("YOUR_ACHIEVEMENT_ID_DEATH_ON_START")},
        { "ufo", new InvasionAchievement("YOUR_ACHIEVEMENT_ID_UFO")},


        { "crystals20", new InvasionAchievement("YOUR_ACHIEVEMENT_ID_CRYSTALS20")},
        { "crystals50", new InvasionAchievement("YOUR_ACHIEVEMENT_ID_CRYSTALS50")},
        { "crystals100", new InvasionAchievement("YOUR_ACHIEVEMENT_ID_CRYSTALS100")},
        { "crystals500", new InvasionAchievement("YOUR_ACHIEVEMENT_ID_CRYSTALS500")},

        { "life30", new InvasionAchievement("YOUR_ACHIEVEMENT_ID_LIFE30")},
        { "life60", new InvasionAchievement("YOUR_ACHIEVEMENT_ID_LIFE60")},
        { "life100", new InvasionAchievement("YOUR_ACHIEVEMENT_ID_LIFE100")},

        { "km1000", new InvasionAchievement("YOUR_ACHIEVEMENT_ID_KM1000")},
        { "km10000", new InvasionAchievement("YOUR_ACHIEVEMENT_ID_KM10000")},
        { "km100000", new InvasionAchievement("YOUR_ACHIEVEMENT_ID_KM100000")},

        { "invader1", new InvasionAchievement("YOUR_ACHIEVEMENT_ID_INVADER1")},
        { "invader2", new InvasionAchievement("YOUR_ACHIEVEMENT_ID_INVADER2")},
        { "invader3", new InvasionAchievement("YOUR_ACHIEVEMENT_ID_INVADER3")},
        { "invader4", new InvasionAchievement("YOUR_ACHIEVEMENT_ID_INVADER4")},

        { "irrepressible", new InvasionAchievement("YOUR_ACHIEVEMENT_ID_IRREPRESSIBLE")}
    };

    /// <summary>
    /// Assigned in Start, so MeetForAchievemennt and other users find it null until this component
    /// has started.
    /// </summary>
    public static Achievements instance;

    /// <summary>
    /// Holds string.Empty until Start assigns the real id, so a static ReportLeaderboardScores call
    /// before any instance starts does not get that id.
    /// </summary>
    private static string LEADERBOARD_ID = string.Empty;

    private void Start()
    {
        instance = this;
        LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";
        // Load achievements from local storage
        LoadAchievements();
        PlayGamesPlatform.Activate();
    }

    /// <summary>
    /// Signs in only when not already authenticated; the optional callback runs after the sign-in
    /// attempt completes whatever its result, or at once when already signed in.
    /// </summary>
    public void Authorize(Action callback = null)
    {
        if (!Social.localUser.authenticated)
            Social.localUser.Authenticate(delegate (bool success)
            {
                // handle success or failure
                if (success)
                {
                    UserData.Instance.playServicesActive = true;
                }
                else
                {
                    UserData.Instance.playServicesActive = false;
                }
                // The sign-in result is persisted before entries are reloaded and any that are
                // saved but not yet reported are sent.
                UserData.Instance.Save();
                // загружаем все ачиевы
                LoadAchievements();
                // проверяем их статус
                CheckAchievements();
                if (callback != null)
                    callback();
                CheckAchievements();
            });
        else if (callback != null)
            callback();
    }

    /// <summary>
    /// Overwrites all three fields of one entry, so the defaults reset reported to false and
    /// progress to null; Save then writes it and reports it if signed in. Example:
    /// SaveAchievement("ufo") stores "True,False,null", and Check reports 100.
    /// </summary>
    public void SaveAchievement(string achievementName, bool isSaved = true, bool isReported = false, double? aProgress = null)
    {
        achievements[achievementName].saved = isSaved;
        achievements[achievementName].reported = isReported;
        achievements[achievementName].progress = aProgress;

        achievements[achievementName].Save();
    }


    /// <summary>
    /// Runs every totals-based check in turn; none of them consults the saved or reported flags of
    /// the entries.
    /// </summary>
    public void CheckAllPercentAchievements()
    {
        CheckTimeAchievements();
        CheckHitAchievements();
        CheckPlanetAchievements();
        CheckDistanceAchievements();
        CheckCrystalAchievements();
    }

    /// <summary>
    /// Sends played time divided by 60 as the increment to all three time achievements, e.g. a
    /// total of 3600 gives 60 steps. The callbacks arrive asynchronously, so the log line below may
    /// still show the value before the reset.
    /// </summary>
    public void CheckTimeAchievements()
    {
        PlayGamesPlatform.Instance.IncrementAchievement(achievements["time1"].ID, UserData.Instance.totalPlayedTime / 60, (bool success) =>
        {
        });

        PlayGamesPlatform.Instance.IncrementAchievement(achievements["time2"].ID, UserData.Instance.totalPlayedTime / 60, (bool success) =>
        {
        });

        PlayGamesPlatform.Instance.IncrementAchievement(achievements["time3"].ID, UserData.Instance.totalPlayedTime / 60, (bool success) =>
        {
            if (success)
            {
                // Zeroing after a successful increment means the next check sends only the time
                // accumulated since then.
                UserData.Instance.totalPlayedTime = 0;
                UserData.Instance.Save();
            }
        });
        Debug.Log("TotalPlayedTime = " + UserData.Instance.totalPlayedTime);
    }

    /// <summary>
    /// Unlocks each threshold outright by reporting 100 once totalHits reaches it; e.g. 65 hits
    /// reports life30 and life60 but not life100. The ifs are independent, so a higher total
    /// re-reports the lower ones too.
    /// </summary>
    public void CheckHitAchievements()
    {
        if (UserData.Instance.totalHits >= 30)
        {
            PlayGamesPlatform.Instance.ReportProgress(achievements["life30"].ID, 100.0f, (bool success) =>
            {
            });
        }
        if (UserData.Instance.totalHits >= 60)
        {
            PlayGamesPlatform.Instance.ReportProgress(achievements["life60"].ID, 100.0f, (bool success) =>
            {
            });
        }
        if (UserData.Instance.totalHits >= 100)
        {
            PlayGamesPlatform.Instance.ReportProgress(achievements["life100"].ID, 100.0f, (bool success) =>
            {
            });
        }
        Debug.Log("TotalHits = " + UserData.Instance.totalHits);
    }

    /// <summary>
    /// Same threshold pattern for crystals found: 120 crystals reports crystals20, crystals50 and
    /// crystals100.
    /// </summary>
    public void CheckCrystalAchievements()
    {
        if (UserData.Instance.totalCrystalsFound >= 20)
        {
            PlayGamesPlatform.Instance.ReportProgress(achievements["crystals20"].ID, 100.0f, (bool success) =>
            {
            });
        }
        if (UserData.Instance.totalCrystalsFound >= 50)
        {
            PlayGamesPlatform.Instance.ReportProgress(achievements["crystals50"].ID, 100.0f, (bool success) =>
            {
            });
        }
        if (UserData.Instance.totalCrystalsFound >= 100)
        {
            PlayGamesPlatform.Instance.ReportProgress(achievements["crystals100"].ID, 100.0f, (bool success) =>
            {
            });
        }

        if (UserData.Instance.totalCrystalsFound >= 500)
        {
            PlayGamesPlatform.Instance.ReportProgress(achievements["crystals500"].ID, 100.0f, (bool success) =>
            {
            });
        }
        Debug.Log("TotalCrystalsFound = " + UserData.Instance.totalCrystalsFound);
    }

    public void CheckPlanetAchievements()
    {
        // With nothing pending the calls are skipped, since a zero increment would add nothing.
        if (UserData.Instance.totalPlanet == 0)
            return;

        PlayGamesPlatform.Instance.IncrementAchievement(achievements["invader1"].ID, UserData.Instance.totalPlanet, (bool success) =>
        {
        });
        PlayGamesPlatform.Instance.IncrementAchievement(achievements["invader2"].ID, UserData.Instance.totalPlanet, (bool success) =>
        {
        });
        PlayGamesPlatform.Instance.IncrementAchievement(achievements["invader3"].ID, UserData.Instance.totalPlanet, (bool success) =>
        {
        });
        PlayGamesPlatform.Instance.IncrementAchievement(achievements["invader4"].ID, UserData.Instance.totalPlanet, (bool success) =>
        {
            if (success)
            {
                // As with played time, the total is cleared so the same planets are not sent
                // again.
                UserData.Instance.totalPlanet = 0;
                UserData.Instance.Save();
            }
        });
    }

    /// <summary>
    /// Same threshold pattern for distance: 15000 reports km1000 and km10000.
    /// </summary>
    public void CheckDistanceAchievements()
    {
        if (UserData.Instance.totalDistance >= 1000)
        {
            PlayGamesPlatform.Instance.ReportProgress(achievements["km1000"].ID, 100.0f, (bool success) =>
            {
            });
        }
        if (UserData.Instance.totalDistance >= 10000)
        {
            PlayGamesPlatform.Instance.ReportProgress(achievements["km10000"].ID, 100.0f, (bool success) =>
            {
            });
        }
        if (UserData.Instance.totalDistance >= 100000)
        {
            PlayGamesPlatform.Instance.ReportProgress(achievements["km100000"].ID, 100.0f, (bool success) =>
            {
            });
        }
        Debug.Log("TotalDistance = " + UserData.Instance.totalDistance);
    }



    /// <summary>
    /// Static so it needs no instance; posts the score through Social to the leaderboard id set in
    /// Start and only logs success.
    /// </summary>
    public static void ReportLeaderboardScores(int scores)
    {
        Social.ReportScore(scores, LEADERBOARD_ID, (bool success) =>
        {
            // handle success or failure
            if (success)
            {
                Debug.Log("Scores reported");
            }
        });
    }

    /// <summary>
    /// Each Save also reports its entry when the user is signed in.
    /// </summary>
    public void SaveAchivements()
    {
        foreach (KeyValuePair<string, InvasionAchievement> kvp in achievements)
        {
            kvp.Value.Save();
        }
    }

    public void LoadAchievements()
    {
        foreach (KeyValuePair<string, InvasionAchievement> kvp in achievements)
        {
            kvp.Value.Load();
        }
    }

    /// <summary>
    /// Check skips entries that are unsaved or already reported, so this sends only pending ones.
    /// </summary>
    public void CheckAchievements()
    {
        foreach (KeyValuePair<string, InvasionAchievement> kvp in achievements)
        {
            kvp.Value.Check();
        }
    }
}

/// <summary>
/// ID is both the Play Games achievement id and the prefs key under which this entry's state is
/// stored.
/// </summary>
public class InvasionAchievement
{
    public string ID;
    public bool saved;
    public bool reported;
    /// <summary>
    /// Null means no explicit progress; Check then reports 100.
    /// </summary>
    public double? progress;

    public InvasionAchievement(string achievementID, bool isSaved = false, bool isReported = false, double? aProgress = null)
    {
        ID = achievementID;
        saved = isSaved;
        reported = isReported;
        progress = aProgress;
    }

    public void Save()
    {
        // Serialises as saved,reported,progress, e.g. "True,False,42.5"; the invariant culture
        // keeps a comma decimal separator out of the number, which would break the split in Load.
        string data = saved + "," + reported + "," + (progress == null ? "null" : progress.Value.ToString(CultureInfo.InvariantCulture));
        ObscuredPrefs.SetString(ID, data);

        if (Social.localUser.authenticated)
            Check();
    }

    public void Load()
    {
        // With no stored key the in-memory values stay as constructed.
        if (!ObscuredPrefs.HasKey(ID))
            return;

        string data = ObscuredPrefs.GetString(ID);
        string[] splitData = data.Split(','); //разбиваем своеобразную строку на части, каждая из который является членом массива

        if (splitData.Length > 2 && splitData != null)
        {
            saved = Boolean.Parse(splitData[0]);
            reported = Boolean.Parse(splitData[1]);
            // A stored "null" leaves the current progress unchanged rather than clearing it.
            if (splitData[2] != "null")
                progress = Double.Parse(splitData[2], CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// On a successful report the entry is marked reported and saved again; that Save calls Check
    /// once more, which then does nothing because reported is true.
    /// </summary>
    public void Check()
    {
        if (saved && !reported)
        {
            double p = progress != null ? progress.Value : 100f;
            PlayGamesPlatform.Instance.ReportProgress(ID, p, (bool success) =>
            {
                if (success)
                {
                    reported = true;
                    Save();
                }
            });
        }
    }
}
