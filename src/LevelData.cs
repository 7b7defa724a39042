using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class LevelData {
    [SerializeField]
    public List<TargetsPack> targetsPack; // паки целей, который появляются на уровне
                                    //(левый верхний правый верхний | левый правый | левый нижний, правый нижний)

    [SerializeField]
    public List<GameObject> startPack; // пак целей, с которого начинается уровень

    [SerializeField]
    public float asteroidSpeed;  // скорость астероидов, если бонус замедления есть, то (0.5f)

    [SerializeField]
    public int planetsToStars1;  // количество планет за которое пользователю будет присвоена 1 звезда
    [SerializeField]
    public int planetsToStars2;  // количество планет за которое пользователю будет присвоена 2 звезды
    [SerializeField]
    public int planetsToStars3;  // количество планет за которое пользователю будет присвоена 3 звезды

    [SerializeField]
    public int awardFor3Stars;    // награда за уровень

    [SerializeField]
    public bool withRockets = true; // показывать ли планеты-ракеты на уровне

    /// <summary>
    /// Defaults to one second between packs. BlackHoleData has no such default and starts at 0.
    /// </summary>
    [SerializeField]
    public int targetPackInterval = 1; // интервал появления пака на секундах

    [SerializeField]
    public DropData dropData;  // дроп
}

/// <summary>
/// DataLoader copies only dropChance into Field.chanceOfCrystal. The min and max crystal counts are
/// not read there.
/// </summary>
[Serializable]
public class DropData
{
    [SerializeField]
    public int dropChance;
    [SerializeField]
    public int minCrystalsDrop;
    [SerializeField]
    public int maxCrystalsDrop;
}
