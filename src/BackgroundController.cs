using UnityEngine;

/// <summary>
/// Moves the background up by step each time the ship passes the next height (see Target).
/// </summary>
public class BackgroundController : MonoBehaviour
{
    private static BackgroundController instance;
    public static BackgroundController Instance { get { return instance; } }

    public float step = 60f;

    void Awake()
    {
        instance = this;
    }

    public void RepositionBackground()
    {
        transform.position += Vector3.up * step;
    }
}
