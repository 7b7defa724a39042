/*
 * Before the field starts, copies the selected level's or black hole's start pack, pack list, pack
 * interval and crystal drop chance into the field, then calls its Load.
 */
using UnityEngine;

public class DataLoader : MonoBehaviour {
    public enum DataType { BlackHoleData, LevelData}

    [SerializeField]
    private DataType dataType;

    [SerializeField]
    private Field field;

    void Awake()
    {
        if (dataType == DataType.LevelData)
        {
            // Needs BridgeDB.instance to be set by an earlier Awake; the id is one-based, because
            // GameDB subtracts one from it.
            var data = BridgeDB.instance.dataBase.GetLevelData(UserData.Instance.lastSelectedLevelID);
            field.targetKinds = data.startPack;
            field.newTargetPacks = data.targetsPack;
            field.newTargetInterval = data.targetPackInterval;
            
            field.chanceOfCrystal = data.dropData.dropChance;
        }
        else if(dataType == DataType.BlackHoleData)
        {
            // Same copy as the level branch, keyed by the last selected black hole.
            var data = BridgeDB.instance.dataBase.GetBlackHoleData(UserData.Instance.lastSelectedBlackHoleID);
            field.targetKinds = data.startPack;
            field.newTargetPacks = data.targetsPacks;
            field.newTargetInterval = data.targetPackInterval;

            field.chanceOfCrystal = data.dropData.dropChance;
        }

        // Load runs only after every value above is in place on the field.
        field.Load();
    }
}
