/*
 * Serialized asset holding the level and black hole settings lists, each read by a one-based id.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class GameDB : ScriptableObject
{
    [SerializeField]
	private List<LevelData> levelsData = new List<LevelData> ();

    [SerializeField]
    private List<BlackHoleData> blackHolesData = new List<BlackHoleData>();

    /// <summary>
    /// Id 1 maps to index 0; an id of 0, or one above the count, throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public LevelData GetLevelData (int id) {
        return levelsData[id - 1];
    }

    public int GetLevelsCount() {
        return levelsData.Count;
    }
    public BlackHoleData GetBlackHoleData(int id)
    {
        return blackHolesData[id - 1];
    }
}
