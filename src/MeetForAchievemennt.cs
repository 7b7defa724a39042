/*
 * Marks the sun or UFO achievement as saved through the shared Achievements instance whenever this
 * object's renderer becomes visible to a camera.
 */
using UnityEngine;

public class MeetForAchievemennt : MonoBehaviour {
    [SerializeField]
    MeetType meetType;

    void OnBecameVisible()
    {
        if (meetType == MeetType.Sun)
            Achievements.instance.SaveAchievement("sun", true, false, null);
        else if (meetType == MeetType.UFO)
            Achievements.instance.SaveAchievement("ufo", true, false, null);
    }
}
