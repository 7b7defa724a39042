/*
 * Exposes the game database asset through a static instance set in Awake.
 */
using UnityEngine;

public class BridgeDB : MonoBehaviour
{
    public static BridgeDB instance;
    [SerializeField]
    public GameDB dataBase;


    void Awake()
    {
        instance = this;
    }
}
