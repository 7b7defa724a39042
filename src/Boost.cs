/*
 * Boost kind, the factor applied to speeds, and its duration in seconds.
 */
using UnityEngine;

[System.Serializable]
public class Boost
{
    public BoostType type;
    public float value = 2;
    public float duration = 5;
}
