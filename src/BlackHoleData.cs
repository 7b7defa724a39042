using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Same pack fields as LevelData, so DataLoader can copy either into the Field the same way.
/// </summary>
[Serializable]
public class BlackHoleData
{
    //(левый верхний правый верхний | левый правый | левый нижний, правый нижний)
    [SerializeField]
    public List<TargetsPack> targetsPacks; // паки целей, который появляются на уровне

    [SerializeField]
    public List<GameObject> startPack; // пак целей, с которого начинается уровень
    
    [SerializeField]
    public int targetPackInterval; // интервал появления пака на секундах

    [SerializeField]
    public DropData dropData;  // дроп
}
