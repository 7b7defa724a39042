using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level's shared state: its shields and boost buttons, and the time played, which the time
/// achievements read.
/// </summary>
public class GameState : MonoBehaviour
{
    private static GameState instance;
    public static GameState Instance { get { return instance; } }

    public Sprite lighterOn;
    [HideInInspector]
    public List<BaseShield> shields = new List<BaseShield>();
    [HideInInspector]
    public List<BoostButton> boostButtons = new List<BoostButton>();

    private float playedTime;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        // Scaled time, so a pause does not count.
        playedTime += Time.deltaTime;
        if (playedTime >= 1)
        {
            playedTime -= 1;
            UserData.Instance.totalPlayedTime++;
        }
    }

    public void ActivateAllShields()
    {
        foreach (BaseShield shield in shields)
            shield.Activate();
    }

    public void DeactivateAllShields()
    {
        foreach (BaseShield shield in shields)
            shield.Deactivate();
    }
}
