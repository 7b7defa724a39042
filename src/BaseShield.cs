/*
 * Shield that registers itself in GameState on Start, divides its speed by each listed
 * shield-slowing or slow-motion boost, then activates; while active, Update calls Protect every
 * frame, and subclasses supply that motion.
 */
using UnityEngine;

public class BaseShield : MonoBehaviour
{
    public bool isActive = false;
    public float speed = 250;

    public virtual void Protect()
    {
    }

    public void SetDirrection(bool isRight)
    {
        // Only negates the sign, so two calls with true restore the original direction.
        if (isRight)
            speed = -speed;
    }

    public virtual void Update()
    {
        if(isActive)
            Protect();
    }

    public virtual void Activate()
    {
        isActive = true;
    }

    public virtual void Deactivate()
    {
        isActive = false;
    }
    
    public virtual void Start()
    {
        GameState.Instance.shields.Add(this);
        foreach (Boost boost in Player.Instance.boosts)
            if (boost.type == BoostType.ShieldsSpeedDown || boost.type == BoostType.SlowMotion)
                speed = speed / boost.value;
        Activate();
    }
}
