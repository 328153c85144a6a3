/*
 * Moves the ball along the tile list in AppController.path. StartMovement begins a settle-in that
 * eases the ball to the cell centre, scales it up and enlarges every occupied grid cell; when that
 * ends, startMovmentPost aims at path entry 1, adds a zero-gravity Rigidbody2D and reveals the
 * first two children of each path tile. FunMove then gives one push toward the current target.
 * Tile collisions advance the target and re-arm the push, Star collisions advance it and push
 * directly, and an END collision marks the ball home.
 */
using UnityEngine;
using System.Collections;

public class ballcontorllingScript : MonoBehaviour
{

    /// <summary>
    /// Index of the current target in AppController.path; movement starts at 1, skipping entry 0.
    /// </summary>
    public static int counter = 1;
    GameObject target;
    Rigidbody2D ballRb;
    Vector3 diff;
    public static bool canMove;
    public AudioClip starCollectsound;
    
    float timer = 0;
    int childCounter;
    GameObject grid;
    public static bool hasFoundPath;
	bool isPreMovementLerp;
	/// <summary>
	/// Progress of the settle-in, from 0 to just past 1 while isPreMovementLerp is set.
	/// </summary>
	float preMovementT;
	/* initializing objects */
	void Awake()
	{
		ballRb=GetComponent<Rigidbody2D>();
	}

	void Start()
	{
		/* Boolean variable flags */
		canMove = false;
		
		/* integers */
		childCounter = 0;
		AppController.path = new System.Collections.ArrayList();
		
		/* Game objects */
		grid = transform.parent.parent.parent.gameObject;
		}
	
    void Update()
    {
		FunMove();
			if(isPreMovementLerp == true)
			{
				preMovementSettingOfBall();
			}      
    }

	void BallMovement_withLerp()
	{
		if (canMove)
		{
			
			if (timer < 1)
			{
				transform.localPosition = new Vector3(Mathf.Lerp(this.transform.localPosition.x, target.transform.GetChild(childCounter).transform.localPosition.x, timer), Mathf.Lerp(this.transform.localPosition.y, target.transform.GetChild(childCounter).transform.localPosition.y, timer), 0);
				timer += 0.1f;
				
			}
			
			else if (childCounter < 3)
			{
				
				childCounter++;
				
			}
			else
			{
				if (counter < AppController.path.Count - 1)
				{
					counter++;
					target = (GameObject)AppController.path[counter];
					target = target.transform.GetChild(0).gameObject;
					transform.parent = target.transform;
					timer = 0;
					childCounter = 0;
					
				}
				else
				{
					// At the last path entry the ball stops and is marked home.
					canMove = false;
					GamContollerUI.isballReachedHome = true;
					print("ball reached" + GamContollerUI.isballReachedHome);
				}
				
			}
			
		}
	}

    void FunMove()
    {
        // Pushes once per re-arm: canMove is cleared right after, and the next Tile collision sets
        // it again.
        if (hasFoundPath && canMove)
        {
		TileMovementScript.check = true;
		
		Vector3 toTarget = target.transform.position - this.transform.position;
        // Force grows with distance, so a target twice as far gets twice the push.
        ballRb.AddForce(toTarget * 500);
        canMove = false;
        }
    }
	void preMovementSettingOfBall()
	{
		
		if(preMovementT<=1.0f)
		{
			// preMovementT grows by 0.45 per second, so the settle-in lasts about 2.2 s before
			// movement starts.
			preMovementT+=Time.deltaTime*0.45f;
			// Each frame lerps from the current value, so the ball eases toward local (0.024,
			// -0.010) and scale 1.2 rather than moving at a fixed rate.
			this.transform.localPosition=new Vector2(Mathf.Lerp(this.transform.localPosition.x,0.024f,preMovementT),Mathf.Lerp(this.transform.localPosition.y,-0.010f,preMovementT));
			this.transform.localScale=new Vector2(Mathf.Lerp(this.transform.localScale.x,1.2f,preMovementT),Mathf.Lerp(this.transform.localScale.y,1.2f,preMovementT));
			for(int i=0;i<grid.transform.childCount;i++)
		{
			GameObject t_obj=grid.transform.GetChild(i).gameObject;
			
			// Only cells holding a tile are enlarged.
			if(t_obj.transform.childCount>0)
			{
				t_obj.transform.localScale=new Vector2(Mathf.Lerp(t_obj.transform.localScale.x,1.23f,preMovementT),Mathf.Lerp(t_obj.transform.localScale.y,1.2f,preMovementT));
			}
		}
			
		}
		else
		{
			// Reset so a later StartMovement replays the whole settle-in.
			preMovementT =0.0f;
			isPreMovementLerp = false;
			startMovmentPost();
		}
	}
	public void StartMovement()
    {
        isPreMovementLerp = true;
    }
	void startMovmentPost()
	{
		counter = 1;
        canMove = true;
        hasFoundPath = true;
        target = (GameObject)AppController.path[counter];
        gameObject.AddComponent<Rigidbody2D>();
        ballRb = GetComponent<Rigidbody2D>();
        ballRb.gravityScale = 0;
        foreach (GameObject t_obj in AppController.path)
        {
            // Each path entry needs a first child with at least two children and a Collider2D, or
            // GetChild throws.
            t_obj.transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(true);
            t_obj.transform.GetChild(0).transform.GetChild(1).gameObject.SetActive(true);
            t_obj.transform.GetChild(0).GetComponent<Collider2D>().enabled = false;
        }
	}
    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Star")
        {
            // The last path entry stays the target.
            if (counter < AppController.path.Count - 1) counter++;
            target = (GameObject)AppController.path[counter];


            // Turning the star's collider off stops it from being counted twice.
            col.gameObject.GetComponent<Collider2D>().enabled = false;
            GamContollerUI.StarCollectFuntoin(1);
			Vector3 toTarget = target.transform.position - this.transform.position;
			print(toTarget + "Problemm" + target.name);
            ballRb.AddForce(toTarget * 200f);
		}
		// Each tile hit moves the target by at most one entry and turns its collider off so it is
		// not hit again.
		if (col.gameObject.tag == "Tile" && AppController.path.Count>0)
		{
			canMove = true;
			
			
			if (counter < AppController.path.Count - 1) counter++;
			
			target = (GameObject)AppController.path[counter];
			
			
			col.gameObject.GetComponent<Collider2D>().enabled = false;
			print("Helloooooo");
		}
        if (col.gameObject.tag == "END")
        {
            GamContollerUI.isballReachedHome = true;
        }


    }
	
	void funlol ()
	{
		
	}
    void ballReached()
    {
    }
	
	
}
