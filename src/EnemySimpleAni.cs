/*
 * EnemyType stores the chosen type, resets the faces, bullet and enemy icon, and places the enemy
 * at that type's start; Update then plays that type's scripted motion each frame while aniRunning
 * holds. In types 0 to 2 a hit calls Hit, which swaps in the sad face and schedules
 * ReturnPlayerFace. Type 0 also stops the run and restarts it half a second later through
 * RepeatFunction. Type 3 spawns homing copies of bulletEnemyD, and types 2 and 4 send DestorySelf
 * to a direct child named enemyDBullet(Clone). directionX and directionY keep the bounce direction
 * between frames, and EnemyType does not reset them.
 */
using UnityEngine;

/// <summary>
/// Small 2D demo for the selected enemy type, started by the EnemyType message; aniRunning is
/// true while the demo is running.
/// </summary>
public class EnemySimpleAni : MonoBehaviour {

	public GameObject playerIcon;
	public GameObject playerSadIcon;
	public GameObject enemyIcon;
	public GameObject bulletIcon;
	public GameObject bulletEnemyD;
	public GameObject explosionIcon;
	public GameObject questionMark;
	/// <summary>
	/// Last type passed to EnemyType; it picks the Update branch, and RepeatFunction replays it.
	/// </summary>
	int enemyType;
	bool aniRunning;
	/// <summary>
	/// Sign of the bounce step: type 1 moves x by -directionX*20 per second and type 2 moves y by
	/// -directionY*20 per second, each flipped at the edges of its range.
	/// </summary>
	int directionX = 1;
	int directionY = 1;

	void Start () {
		playerSadIcon.SetActive(false);
		enemyIcon.SetActive(false);
		bulletIcon.SetActive(false);
		explosionIcon.SetActive(false);
		questionMark.SetActive(false);
		// Until an EnemyType message arrives, only the normal player face is visible.
		ReturnPlayerFace();
	}
	
	void Update () 
	{
		if(aniRunning)
		{
			switch(enemyType)
			{
			////// Type 0 ///////
			case 0:

				// The enemy moves left at 100 units per second and hits once the x gap is under
				// 30; with the player at x=-100 that happens near x=-70, about 0.7 s after the
				// start at x=0.
				enemyIcon.transform.localPosition -= new Vector3(Time.deltaTime * 100, 0, 0);
				float enemyOffsetX = enemyIcon.transform.localPosition.x - playerIcon.transform.localPosition.x;
				if(Mathf.Abs(enemyOffsetX) < 30)
				{
					aniRunning = false;
					enemyIcon.SetActive(false);
					// The explosion appears where the enemy vanished, because the icon keeps its
					// position while inactive.
					explosionIcon.transform.localPosition = enemyIcon.transform.localPosition;
					explosionIcon.SetActive(true);
					Hit();
					// The charge replays: RepeatFunction calls EnemyType(0), which moves the icon
					// back to x=0 and sets aniRunning again.
					Invoke ("RepeatFunction", 0.5f);
				}
				break;

				////// Type 1 ///////
			case 1:

				// With directionX=1 the enemy moves left at 20 units per second; the checks below
				// flip it, so x stays near -50..0 and overshoots by at most one frame's step.
				enemyIcon.transform.localPosition -= new Vector3(Time.deltaTime * directionX * 20, 0, 0);
				if(enemyIcon.transform.localPosition.x > 0)
				{
					directionX *= -1;
				}
				else if(enemyIcon.transform.localPosition.x < -50)
				{
					directionX *= -1;
				}
				if(!bulletIcon.activeSelf)
				{
					// Each frame without a bullet in flight has a 4% chance to fire, so how often
					// it fires depends on the frame rate.
					if(Random.Range(0, 100) < 4)
					{
						// The bullet starts 25 units left of the enemy on the y=0 line, rotated
						// -90 degrees about z.
						bulletIcon.transform.localPosition = new Vector3(enemyIcon.transform.localPosition.x - 25, 0, 0);
						bulletIcon.transform.localRotation = Quaternion.Euler(0, 0, -90);
						bulletIcon.SetActive(true);
					}
				}
				else
				{
					// The bullet flies left at 150 units per second and is used up within 20 units
					// of the player; only x is compared.
					bulletIcon.transform.localPosition -= new Vector3(Time.deltaTime * 150, 0, 0);
					float bulletOffsetX = bulletIcon.transform.localPosition.x - playerIcon.transform.localPosition.x;
					if(Mathf.Abs(bulletOffsetX) < 20)
					{
						bulletIcon.SetActive(false);
						explosionIcon.transform.localPosition = bulletIcon.transform.localPosition;
						explosionIcon.SetActive(true);
						Hit();
					}
				}
		
				break;

				////// Type 2 ///////
			case 2:

				// Each frame, a direct child with this exact name is found and sent DestorySelf,
				// with no error if nothing handles it.
				if(gameObject.transform.FindChild("enemyDBullet(Clone)"))
				{
					gameObject.transform.FindChild("enemyDBullet(Clone)").SendMessage("DestorySelf", SendMessageOptions.DontRequireReceiver);
				}

				// Vertical bounce between y=40 and y=60 at 20 units per second; EnemyType(2)
				// starts it at y=50, and with directionY=1 it first moves down.
				enemyIcon.transform.localPosition -= new Vector3(0, Time.deltaTime * directionY * 20, 0);

				if(enemyIcon.transform.localPosition.y > 60)
				{
					directionY *= -1;
				}
				else if(enemyIcon.transform.localPosition.y < 40)
				{
					directionY *= -1;
				}
		
				if(!bulletIcon.activeSelf)
				{
					if(Random.Range(0, 100) < 4)
					{
						// The bullet starts 25 units left of the enemy, at the enemy's current
						// height.
						bulletIcon.transform.localPosition = new Vector3(enemyIcon.transform.localPosition.x - 25, enemyIcon.transform.localPosition.y, 0);
						bulletIcon.transform.localRotation = Quaternion.Euler(0, 0, -70);
						bulletIcon.SetActive(true);
					}
				}
				else
				{
					// The bullet moves left 200 and down 60 units per second, a slope of 0.3; only
					// the x gap to the player ends it.
					bulletIcon.transform.localPosition -= new Vector3(Time.deltaTime * 200, Time.deltaTime * 60, 0);
					float bulletOffsetX = bulletIcon.transform.localPosition.x - playerIcon.transform.localPosition.x;
					if(Mathf.Abs(bulletOffsetX) < 20)
					{
						bulletIcon.SetActive(false);
						explosionIcon.transform.localPosition = bulletIcon.transform.localPosition;
						explosionIcon.SetActive(true);
						Hit();
					}
				}
	
				break;

			////// Type 3 ///////
			case 3:

				// Each frame has about a 3% chance to launch a homing copy of bulletEnemyD.
				if(Random.Range(0,100) < 3)
				{
					// The x tilt is random between -100 and -10 degrees, so each copy leaves at a
					// different angle.
					GameObject drone = Instantiate(bulletEnemyD, enemyIcon.transform.position, 
					                               Quaternion.Euler(Random.Range(-10f,-100f), -90, 0)) as GameObject;
					if (drone != null) 
					{
						// Parenting to enemyIcon first makes the unit scale and zero position
						// relative to the enemy. Assigning the parent again afterwards keeps that
						// world placement, so the copy no longer follows enemyIcon's later moves.
						drone.transform.parent = enemyIcon.transform;
						drone.transform.localScale = Vector3.one;
						drone.transform.localPosition = Vector3.zero;
						drone.transform.parent = enemyIcon.transform.parent;
						drone.SetActive(true);
						// playerIcon is passed as the tracking target; without
						// DontRequireReceiver, Unity logs an error if nothing on the copy handles
						// TrackingOn.
						drone.SendMessage("TrackingOn", playerIcon);
					}
				}

				break;

				////// Type 4 ///////
			case 4:

				// Type 4 shows only the question mark; it sends DestorySelf while such a child
				// exists and stops running once none is found.
				if(gameObject.transform.FindChild("enemyDBullet(Clone)"))
				{
					gameObject.transform.FindChild("enemyDBullet(Clone)").SendMessage("DestorySelf", SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					aniRunning = false;
				}

				break;
			}
		}
	}

	void Hit()
	{
		// Hits that land while the sad face is already showing are ignored, so they don't stack
		// more ReturnPlayerFace timers.
		if(playerIcon.activeSelf)
		{
			playerSadIcon.SetActive(true);
			playerIcon.SetActive(false);
			Invoke ("ReturnPlayerFace", 0.4f);
		}
	}

	void ReturnPlayerFace()
	{
		playerSadIcon.SetActive(false);
		playerIcon.SetActive(true);
		// Because this cancels any pending timed call, Start or EnemyType can call it directly and
		// no earlier scheduled call fires later.
		CancelInvoke("ReturnPlayerFace");
	}

	/// <summary>
	/// Invoke target for type 0: it restarts the same type.
	/// </summary>
	void RepeatFunction()
	{
		EnemyType(enemyType);
	}

	/// <summary>
	/// Message entry point. Types outside 0 to 4 only store enemyType, and Update then matches no
	/// branch.
	/// </summary>
	void EnemyType(int type)
	{
		enemyType = type;

		switch(type)
		{
		case 0:
			ReturnPlayerFace();
			aniRunning = true;
			bulletIcon.SetActive(false);
			enemyIcon.SetActive(true);
			questionMark.SetActive(false);
			enemyIcon.transform.localPosition = new Vector3(0, 0, 0);
			break;
		case 1:
			ReturnPlayerFace();
			aniRunning = true;
			bulletIcon.SetActive(false);
			enemyIcon.SetActive(true);
			questionMark.SetActive(false);
			enemyIcon.transform.localPosition = new Vector3(-10, 0, 0);
			break;
		case 2:
			ReturnPlayerFace();
			aniRunning = true;
			bulletIcon.SetActive(false);
			enemyIcon.SetActive(true);
			questionMark.SetActive(false);
			enemyIcon.transform.localPosition = new Vector3(-15, 50, 0);
			break;
		case 3:
			ReturnPlayerFace();
			aniRunning = true;
			bulletIcon.SetActive(false);
			enemyIcon.SetActive(true);
			questionMark.SetActive(false);
			enemyIcon.transform.localPosition = new Vector3(0, -12, 0);
			break;
		case 4:
			ReturnPlayerFace();
			aniRunning = true;
			bulletIcon.SetActive(false);
			// Type 4 hides the enemy icon and shows questionMark instead.
			enemyIcon.SetActive(false);
			questionMark.SetActive(true);
			enemyIcon.transform.localPosition = new Vector3(0, 52, 0);
			break;
		}
	}
}
