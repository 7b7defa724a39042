/*
 * Spawns a vertical chain of targets and keeps them in a list: Load creates the first
 * targetsMaxCount, CreateTargets appends more and RemoveTargets destroys from the front. Each new
 * target alternates sides, sits 4.5 units above the previous one and speeds up with its number,
 * and it gets a random planet sprite. Now and then a crystal is placed between it and the previous
 * target. One number from 95 to 120 becomes a UFO, and every newTargetInterval targets a further
 * pack of kinds joins the random pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Field : MonoBehaviour {

    public List<GameObject> targetKinds;
    public GameObject crystal;
    public int chanceOfCrystal = 5;

    [SerializeField]
    private Sprite[] planetSprites;

    public int targetsMaxCount = 25;
    [HideInInspector]
    public List<Target> targets = new List<Target>();
    [HideInInspector]
    public List<Target> targetsForRemove = new List<Target>();

    public GameObject targetUFO;

    public int newTargetInterval = 18;
    public List<TargetsPack> newTargetPacks;
    /// <summary>
    /// Index of the next pack in newTargetPacks to merge into targetKinds.
    /// </summary>
    int currentNewTargetIdx = 0;

    int currentTargetNumber = 1;
    int[] customTargetNumbers = new int[0];

    private Vector2 lastTargetPos = Vector2.zero;

    private static Field instance;
    private int ufoNumber = 100;
    private bool isFirstPlanet = true;
    public static Field Instance {
        get {
            return instance;
        }
    }
    #region Set Up
    public void Load() {
        instance = this;
        CreateTargets(targetsMaxCount);
        ufoNumber = UnityEngine.Random.Range(95, 121);
    }
    #endregion

    public void CreateTargets(int count) {
        for (int i = 0; i < count; i++) {
            targets.Add(CreateTarget());
        }
    }

    /// <summary>
    /// Removes the oldest, lowest targets first; a count larger than the list throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public void RemoveTargets(int count) {
        for (int i = 0; i < count; i++) {
            Destroy(targets[0].gameObject);
            targets.RemoveAt(0);
        }
    }

    Target CreateTarget() {
        Target target;
        // Odd numbers get x in 0 to 3.5 and even numbers x in -3.5 to 0; y is the number times
        // 4.5, e.g. target 3 sits at y 13.5.
        float xCenter = 3.5f;
        if(currentTargetNumber % 2 == 0)
            xCenter = -3.5f;
        Vector2 pos = new Vector2(UnityEngine.Random.Range(0f, xCenter), currentTargetNumber * 4.5f);
        // Only the very first target is centred at x 0, and only while the tutorial is available.
        if (isFirstPlanet && UserData.Instance.tutorialAvailable)
            pos = new Vector2(0f, currentTargetNumber * 4.5f);
        isFirstPlanet = false;

        if (currentTargetNumber == ufoNumber) {
            Debug.Log("Spawn UFO!");
            target = Instantiate(targetUFO, pos, Quaternion.identity).GetComponent<Target>();
        } else {
            target = Instantiate(targetKinds[UnityEngine.Random.Range(0, targetKinds.Count)], pos, Quaternion.identity).GetComponent<Target>();
        }
        
        // From target 11 on, 6 of the 100 rolls with the default 5 (0 to 5, since the test is <=)
        // place a crystal midway between this target and the previous one.
        if (currentTargetNumber > 10 && UnityEngine.Random.Range(0, 100) <= chanceOfCrystal && lastTargetPos != Vector2.zero)
            Instantiate(crystal, (lastTargetPos + pos) / 2, Quaternion.identity);

        lastTargetPos = pos;

        if (!CheckForCustom(target)) {
            SetCustomTargetSettings(target);
        }

        target.number = currentTargetNumber;
        SetRandomPlanetSprite(target);


        currentTargetNumber++;
        // Uses the already incremented number, e.g. target 1 gets its first shield's speed plus 2
        // * 0.33 = 0.66.
        target.SetSpeed(target.shields[0].speed + currentTargetNumber*0.33f);
        target.SetRandomTargetSettings();
        // With the default interval of 18, packs join when the counter reaches 18, 36 and so on,
        // until every pack has been added.
        if(currentNewTargetIdx < newTargetPacks.Count && currentTargetNumber%newTargetInterval == 0) {
            foreach(GameObject go in newTargetPacks[currentNewTargetIdx].targets) {
                targetKinds.Add(go);
            }
            currentNewTargetIdx++;
        }
        return target;
    }

    #region For Planets
    void SetRandomPlanetSprite(Target target)
    {
        target.planetSprite.sprite = planetSprites[UnityEngine.Random.Range(0, planetSprites.Length)];
    }

    void SetCustomTargetSettings(Target target)
    {
    }

    /// <summary>
    /// True only when the current number is in customTargetNumbers; that array starts empty, so by
    /// default every target takes the false path.
    /// </summary>
    bool CheckForCustom(Target target)
    {
        foreach (int i in customTargetNumbers)
        {
            if (currentTargetNumber == i)
            {
                SetCustomTargetSettings(target);
                return true;
            }
        }

        return false;
    }
    #endregion

}

[Serializable]
public class TargetsPack {
    public GameObject[] targets;
}
