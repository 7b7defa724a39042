/*
 * Player ship singleton, built from UserData's current ship in Awake and moved by Target. Each
 * shield trigger costs one health, and dropping below zero explodes the ship and shows the fail
 * panel half a second later. ApplyBoost scales the player or shield speeds, disables every boost
 * button, lists the boost in boosts and starts a coroutine. After the duration, that coroutine
 * calls CancelBoost, which undoes the scaling and re-enables the buttons. SavePosition on each
 * arrival and LoadPosition on a continue let a run resume from the last planet reached.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Player : MonoBehaviour 
{
    public float speed = 30f;
    public int health = 30;
    public bool isActive = true;
	public bool inMove;

    [HideInInspector]
    public List<Boost> boosts = new List<Boost>();

	/// <summary>
	/// Compared in AddScores to count repeats and matched against Field targets in GetLastTarget.
	/// </summary>
	private int lastTargetID;
	public int lastTargetNumber;
	private int scores;
	private int sameTargetsCount;
	[HideInInspector]
	public Animator animator;

	public float posYForBackReposition = 60f;
	[HideInInspector]
	public int flightCount = 1;
	private Ship ship;

	private bool armorActive;
	private SpriteRenderer sprite;
	private new AudioSource audio;
	public Transform sun;
	public AudioSource hitSource;
	public AudioSource bonusSource;
	public string curentAnimName = "FlyFire";

	private static Player instance;
	public static Player Instance { get { return instance; } }

	public int Scores { get { return scores; } }

	private Vector3 savedPosition;

	public void SavePosition()
	{
		savedPosition = transform.position;
	}
	public void LoadPosition()
	{
		transform.position = savedPosition;
		// flightCount starts at 1 and rises with each paid continue before this call, so the
		// achievement is saved from the third continue onward.
		if (flightCount > 3)
			Achievements.instance.SaveAchievement("irrepressible", true);
	}

	public Target GetLastTarget()
	{
		foreach (Target target in Field.Instance.targets)
		{
			if (target.ID == lastTargetID)
				return target;
		}

		return null;
	}

	public void SetMovingSprite()
	{
		sprite.sprite = ship.sprite;
		PlayAudio(MusicManager.Instance.movingClip);
	}
	public void SetOnPlanetSprite()
	{
		sprite.sprite = ship.spriteOnPlanet;
		PlayAudio(MusicManager.Instance.onPlanetClip);
	}
	public void PlayAudio(AudioClip clip)
	{
		audio.clip = clip;
		audio.Play();
	}
	
	private void Awake()
	{
		instance = this;
		sprite = GetComponent<SpriteRenderer>();
		animator = GetComponent<Animator>();
		audio = GetComponent<AudioSource>();
		ship = UserData.Instance.GetCurrentShip();
		health = ship.health;
		SetOnPlanetSprite();
		speed = ship.speed;
    }

    public void Deactivate()
    {
        isActive = false;
    }
    public void Activate()
    {
        isActive = true;
    }

	public void AddScores(int scoresCount, int targetID)
	{
		// Counts consecutive arrivals at the same target ID, resetting to 0 when the target
		// changes.
		if (lastTargetID == targetID)
			sameTargetsCount++;
		else
			sameTargetsCount = 0;

		lastTargetID = targetID;
		scores += scoresCount;
		HUD.Instance.ShowScores(scores);
	}

    private void DestroyPlayer()
    {
		HUD.Instance.ShowFailPanel();
		GameState.Instance.DeactivateAllShields();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
		if (other.tag == "Shield" && isActive)
        {
			health--;
			UserData.Instance.AddHits(1);
			hitSource.Play();
			HUD.Instance.shipsCount.transform.parent.GetComponent<Animator>().Play("PulseDown");
			GetComponent<Animator>().Play("PlayerHit");

			HUD.Instance.UpdateHUD();

            // Death needs health below zero, so health 3 survives three hits and dies on the
            // fourth.
            if (health < 0)
            {
				// No planet reached yet: the ship died at the start.
				if (scores == 0)
					Achievements.instance.SaveAchievement("deathOnStart", true);

				// Restores every button's fill and interactivity; boost coroutines already running
				// keep going and still call CancelBoost later.
				foreach (BoostButton button in GameState.Instance.boostButtons)
					button.ResetButtonState();

				PlayAudio(MusicManager.Instance.explosionClip);
				animator.Play("Explosion");
				sprite.sprite = null;
                Deactivate();
				// Invoked by name after 0.5 s, letting the explosion play before the fail panel
				// appears.
				Invoke("DestroyPlayer", 0.5f);
            }
        }
    }

    public void ApplyBoost(Boost boost)
    {
        switch (boost.type)
        {
		    case BoostType.PlayerSpeedUp:
                // CancelBoost undoes each case with the inverse operation, e.g. speed 30 with
                // value 2 becomes 60 and then returns to 30.
                speed = speed * boost.value;
				curentAnimName = "FlyFireBoost";
                break;
		    case BoostType.ShieldsSpeedDown:
				// Shields created while the boost runs are slowed in BaseShield.Start.
				foreach (BaseShield shield in GameState.Instance.shields)
                    shield.speed = shield.speed / boost.value;
                break;
            case BoostType.SlowMotion:
                speed = speed / boost.value;
				foreach (BaseShield shield in GameState.Instance.shields)
					shield.speed = shield.speed / boost.value;
                break;
			case BoostType.Repair:
				health++;
				animator.Play("RepairBoost");
				HUD.Instance.shipsCount.transform.parent.GetComponent<Animator>().Play("PulseUp");
				HUD.Instance.UpdateHUD();
				break;
        }

		// All buttons stay disabled until CancelBoost or a death reset enables them again.
		foreach (BoostButton button in GameState.Instance.boostButtons)
			button.Deactivate();

		MusicManager.Instance.Play("boostClip");
        BoostTimer(boost);
        // Listing the boost lets shields started while it runs slow themselves in
        // BaseShield.Start.
        boosts.Add(boost);
    }

    public void CancelBoost(Boost boost)
    {
        // Removed before the undo, so a shield started after this point no longer applies the
        // factor.
        boosts.Remove(boost);
        switch (boost.type)
        {
		    case BoostType.PlayerSpeedUp:
			    speed = speed / boost.value;
				curentAnimName = "FlyFire";
                break;
			case BoostType.ShieldsSpeedDown:
				foreach (BaseShield shield in GameState.Instance.shields)
					shield.speed = shield.speed * boost.value;
				break;
			case BoostType.SlowMotion:
                speed = speed * boost.value;
				foreach (BaseShield shield in GameState.Instance.shields)
					shield.speed = shield.speed * boost.value;
                break;
			case BoostType.Repair:
				armorActive = false;
				break;
        }

		foreach (BoostButton button in GameState.Instance.boostButtons)
			button.Activate();

		Debug.Log(string.Format("Cancel boost <{0}> (value = {1}, duration = {2})", boost.type, boost.value, boost.duration));
    }

    private void BoostTimer(Boost boost)
    {
        StartCoroutine(BoostTimerCoroutine(boost));
    }
    
    private IEnumerator BoostTimerCoroutine(Boost boost)
    {
        // WaitForSeconds runs on scaled time, so a pause that sets timeScale to 0 stretches the
        // boost.
        yield return new WaitForSeconds(boost.duration);
        CancelBoost(boost);
    }
}
