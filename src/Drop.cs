/*
 * A pickup that rolls on Awake whether it is a crystal or one of four boosts and shows the
 * matching sprite. The first trigger contact credits UserData, plays the bonus sound and the
 * pickup animation and marks the drop as picked up. Update then destroys the object once the
 * sprite alpha has fallen to 0.1 or below.
 */
using UnityEngine;
using System;

public class Drop : MonoBehaviour {

    /// <summary>
    /// Chance in percent of a boost; the rest of the range gives a crystal.
    /// </summary>
    [Range(0,100)]
    public int BoostOrCrystalChance = 50;

    public Sprite crystal;
    public Sprite speedUp;
    public Sprite slowTime;
    public Sprite slowShield;
    public Sprite repair;

    /// <summary>
    /// Stops a second trigger contact from crediting again while the pickup animation plays.
    /// </summary>
    private bool isPickedUp;
    [HideInInspector]
    public bool isFromRocket;

    private Animator animator;
    private DropType type;

    private SpriteRenderer sprite;

    private enum DropType
    {
        SpeedUp,
        SlowTime,
        SlowShield,
        Repair,
        Crystal
    }

    void Awake()
    {
        animator = GetComponent<Animator>();
        sprite = GetComponent<SpriteRenderer>();
        SetRandomDrop();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (!isPickedUp)
            PickUp();
    }

    void PickUp()
    {
        switch (type)
        {
            case DropType.Crystal:
                UserData.Instance.AddBalance(1);
                UserData.Instance.AddCrystalsFound(1);
                break;
            case DropType.Repair:
                UserData.Instance.repairBoostCount++;
                break;
            case DropType.SlowShield:
                UserData.Instance.slowShieldsBoostCount++;
                break;
            case DropType.SlowTime:
                UserData.Instance.slowTimeBoostCount++;
                break;
            case DropType.SpeedUp:
                UserData.Instance.speedBoostCount++;
                break;
            default:
                break;
        }
        Player.Instance.bonusSource.Play();
        HUD.Instance.UpdateHUD();
        animator.Play("PickUp");
        isPickedUp = true;
    }

    void SetRandomDrop()
    {
        int rn = UnityEngine.Random.Range(0, 100);

        // rn is 0 to 99, so with the default 50 the values 0 to 49 give a boost and 50 to 99 a
        // crystal.
        bool shouldBeBoostOrCrystal = BoostOrCrystalChance > rn;

        if (shouldBeBoostOrCrystal)
        {
            // The same roll picks the boost by its remainder mod 4, e.g. rn 13 gives 1 and so a
            // slow shield; the four boosts get equal shares only when the chance is a multiple of
            // 4 (at 50, remainders 0 and 1 get 13 values each, 2 and 3 get 12).
            if (rn % 4 == 0)
            {
                sprite.sprite = speedUp;
                type = DropType.SpeedUp;
            }
            else if (rn % 4 == 1)
            {
                sprite.sprite = slowShield;
                type = DropType.SlowShield;
            }
            else if (rn % 4 == 2)
            {
                sprite.sprite = repair;
                type = DropType.Repair;
            }
            else if (rn % 4 == 3)
            {
                sprite.sprite = slowTime;
                type = DropType.SlowTime;
            }
        }
        else
        {
            sprite.sprite = crystal;
            type = DropType.Crystal;
        }

    }

    void Update()
    {
        // Destruction depends on the animation lowering the sprite alpha; without that fade the
        // object stays.
        if (isPickedUp)
        {
            if (sprite.color.a <= 0.1f)
                Destroy(gameObject);
        }
    }
}
