/*
 * Planet the player flies to. A click that passes the movement and tutorial checks selects the
 * target and turns the ship toward it. Update then moves the player at player.speed until it sits
 * exactly on this target. Arrival marks the target used, adds scores, saves the player position,
 * repositions the background every 60 units of height, and past the fifth target removes one
 * target and creates more on the Field. The remaining methods set the direction or speed of this
 * target's shields.
 */
using UnityEngine;

public class Target : MonoBehaviour
{
    public int scores = 1;
    public int ID = 1;
	public int number = 1;
    public BaseShield[] shields;
    public bool isDubleSideShields = false;
	public SpriteRenderer planetSprite;
	public SpriteRenderer lighterSprite;

	private bool isUsed = false;
	private bool boostUsed = false;
    private Animator animator;
    
    public bool isTargetSelect;
    private Player player;

    void Start()
    {
        player = Player.Instance;
        animator = GetComponent<Animator>();
    }

    void Update()
    {
		// A dead player drops the selection, so movement stops.
		if (player.health < 0)
			isTargetSelect = false;

        if (isTargetSelect && player.isActive)
            player.transform.position = Vector3.MoveTowards(player.transform.position, transform.position, player.speed * Time.deltaTime);
        else return;

        // MoveTowards lands exactly on the target once within one step, so exact equality ends the
        // flight.
        if (player.transform.position == transform.position)
        {
            isTargetSelect = false;
			
			player.inMove = false;
			isUsed = true;
			lighterSprite.sprite = GameState.Instance.lighterOn;
			animator.Play("Take");
           
			player.AddScores(scores, ID);
			player.SetOnPlanetSprite();
			player.animator.Play("OnPlanet");
			UserData.Instance.AddPlanet(1);
			HUD.Instance.ScoresText.transform.parent.GetComponent<Animator>().Play("PulseUp");
            player.SavePosition();

            if (Player.Instance.transform.position.y >= Player.Instance.posYForBackReposition)
            {
                // Thresholds rise 60, 120, 180, one background move per band crossed on arrival.
                Player.Instance.posYForBackReposition += 60f;
                BackgroundController.Instance.RepositionBackground();
            }

            if (player.lastTargetNumber > 5)
            {
                // For example, moving from target number 6 to number 8 removes one target and
                // creates 2.
                int deltaTargets = number - player.lastTargetNumber;
                Field.Instance.RemoveTargets(1);
                Field.Instance.CreateTargets(deltaTargets);
            }

            player.lastTargetNumber = number;

            // The tutorial ends on the first planet reached.
            if (UserData.Instance.tutorialAvailable)
            {
                TutorialMap.step++;
                UserData.Instance.tutorialAvailable = false;
                UserData.Instance.Save();
            }
        }
        else
            player.inMove = true;
    }

    public void SetRandomTargetSettings()
    {
        if (isDubleSideShields)
        {
            for(int i = 1; i <= shields.Length; i++)
            {
                // With 1-based indices, even-numbered shields get true and are flipped, so
                // neighbours spin opposite ways.
                bool isRight = i % 2 == 0 ? true : false;
                shields[i-1].SetDirrection(isRight);
            }
        }
        else
        {
            // The int Range returns 1 to 19, and 10 of those 19 values are below 11, giving true.
            bool isRight = UnityEngine.Random.Range(1, 20) < 11 ? true : false;
            foreach(BaseShield shield in shields)
            {
                shield.SetDirrection(isRight);
            }
        }
               
    }

    public void SetSpeed(float speed)
    {
        foreach (BaseShield shield in shields)
        {
            shield.speed = speed;
        }
    }
	public void AddSpeed(float speed)
	{
		foreach (BaseShield shield in shields)
		{
			shield.speed += speed;
		}
	}

	public void LookPlayerToTarget()
	{
		// Angle in degrees from the +x axis, moved into 0 to 360; subtracting 90 points the ship's
		// up axis at the target, e.g. a target straight above gives 90 and rotation 0.
		float angle =  Mathf.Atan2(transform.position.y - player.transform.position.y, transform.position.x - player.transform.position.x) * 180 / Mathf.PI;
		if (0 > angle)
		{
			angle += 360;
		}	
		player.transform.rotation = Quaternion.Euler(0, 0, angle - 90);
	}

    void OnMouseUp()
    {
		// During the tutorial, clicks before step 7 are ignored, and at step 7 only target number
		// 1 responds.
		if (UserData.Instance.tutorialAvailable == true)
			if (TutorialMap.step < 7)
				return;
			else
				if (TutorialMap.step == 7 && !player.inMove && player.transform.position != transform.position && !isUsed && player.isActive && number == 1)
				{
					animator.Play("Click");
					isTargetSelect = true;
					LookPlayerToTarget();
					// The flight distance is truncated to an int before it is recorded.
					UserData.Instance.AddDistance((int)Vector2.Distance(player.transform.position, transform.position));
					player.SetMovingSprite();
					player.animator.Play(player.curentAnimName);
				}
			
	    // Step 7 is excluded here, so a tutorial click is not handled twice.
	    if (!player.inMove && player.transform.position != transform.position && !isUsed && player.isActive && TutorialMap.step != 7)
	    {
			animator.Play("Click");
            isTargetSelect = true;
			LookPlayerToTarget();
			UserData.Instance.AddDistance((int)Vector2.Distance(player.transform.position, transform.position));
			player.SetMovingSprite();
	    	player.animator.Play(player.curentAnimName);
        }
    }
}
