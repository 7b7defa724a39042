using System;
using UnityEngine;

/// <summary>
/// One ship of the upgrade line, as Resources/Ships.json lists it; stars is the count needed to
/// unlock it.
/// </summary>
[Serializable]
public class Ship
{
    public int health;
    public float speed;
    public float fuel;
    public int price;
    public int stars;
    public Sprite sprite;
    public Sprite spriteOnPlanet;
}
