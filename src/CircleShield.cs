/*
 * Spins around z at speed degrees per second while active.
 */
using UnityEngine;

public class CircleShield : BaseShield
{
    public override void Protect()
    {
        transform.Rotate(0, 0, speed * Time.deltaTime);
    }
}
