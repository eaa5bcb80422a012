/*
 * Runs a preview of the player model for UI buttons: walk/stand toggle, door open/close,
 * machine-gun fire and alternating missile launches. Flags stop actions from overlapping. While
 * the door is open, walking is ignored. While firing, the gun can't restart. Timed coroutines
 * clear these flags and turn the door button back on after each animation's fixed length.
 */
using UnityEngine;
using System.Collections;

public class PlayerUiAniManager : MonoBehaviour {
	
	bool doWalk = false;
	bool openFire = false;
	public GameObject playerObject;
	
	public GameObject gunL;
	public GameObject gunR;
	
	public GameObject bulletCaseL;
	public GameObject bulletCaseR;
	
	public GameObject missilePivotL;
	public GameObject missilePivotR;
	public GameObject missile;
	
	bool firePosL = true;

	/// <summary>
	/// True from the start of opening until the 2.6 s close finishes; while true, PlayWalkStand
	/// does nothing.
	/// </summary>
	bool opendDoor = false;
	
	public UIButton buttonOpenClose;

	// Use this for initialization
	void Start () {
		playerObject.animation.Play("stand");
		EffectBullet(false);
	}
	
	public void PlayWalkStand()
	{
		if(!opendDoor)
		{
			if(!doWalk)
			{
				doWalk = !doWalk;
				playerObject.animation.CrossFade("walk");
			}
			else
			{
				doWalk = !doWalk;
				playerObject.animation.CrossFade("stand");
			}
		}
	}
	
	public void PlayDoorOpenClose()
	{
		// The button stays off for the 2.6 s the door animation takes, which stops reversal in
		// mid-motion.
		buttonOpenClose.enabled = false;
		if(!opendDoor)
		{
			opendDoor = true;
			playerObject.animation["open"].normalizedTime = 0f;
			playerObject.animation["open"].speed = 1f;
			playerObject.animation.CrossFade("open");
			StartCoroutine(DoorOpen(2.6f));
		}
		else
		{
			// Closing plays the open clip backwards from its end.
			playerObject.animation["open"].normalizedTime = 1f;
			playerObject.animation["open"].speed = -1f;
			playerObject.animation.Play("open");
			StartCoroutine(DoorClose(2.6f));
			// Both coroutines fire after the same 2.6 s; PlayAniStand also clears walking and the
			// gun effects, then returns to the stand pose.
			StartCoroutine(PlayAniStand(2.6f));
		}
	}
	
	public void PlayGun()
	{
		if(!openFire)
		{
			openFire = true;
			// Layer 1, limited by mixing transforms to the gun parts, lets the gun animation run
			// over the body's walk or stand clip.
			playerObject.animation["machineGun"].layer = 1;
			playerObject.animation["machineGun"].blendMode = AnimationBlendMode.Blend;
			// Each path must exist under the player object; a path that doesn't match makes
			// FindChild return null and this line throws.
			playerObject.animation["machineGun"].AddMixingTransform(playerObject.transform.FindChild("Body/Weapon_Gun").transform);
			playerObject.animation["machineGun"].AddMixingTransform(playerObject.transform.FindChild("Body/Weapon_Gun/gun_bodyL").transform);
			playerObject.animation["machineGun"].AddMixingTransform(playerObject.transform.FindChild("Body/Weapon_Gun/Cylinder515").transform);
			playerObject.animation["machineGun"].AddMixingTransform(playerObject.transform.FindChild("Body/Weapon_Gun/gun_bodyL/Cylinder514").transform);
			playerObject.animation["machineGun"].AddMixingTransform(playerObject.transform.FindChild("Body/Weapon_Gun/gun_bodyL/gunL").transform);
			
			playerObject.animation["machineGun"].AddMixingTransform(playerObject.transform.FindChild("Body/Object001").transform);
			playerObject.animation["machineGun"].AddMixingTransform(playerObject.transform.FindChild("Body/Object001/gun_bodyR").transform);
			playerObject.animation["machineGun"].AddMixingTransform(playerObject.transform.FindChild("Body/Object001/Cylinder516").transform);
			playerObject.animation["machineGun"].AddMixingTransform(playerObject.transform.FindChild("Body/Object001/gun_bodyR/Cylinder517").transform);
			playerObject.animation["machineGun"].AddMixingTransform(playerObject.transform.FindChild("Body/Object001/gun_bodyR/gunR").transform);
			
			playerObject.animation["machineGun"].enabled = true;
			playerObject.animation.CrossFade("machineGun");
			EffectBullet(true);
			// After 4 s the muzzle and case effects are hidden and firing is allowed again.
			StartCoroutine(DoneGun(4f));
		}
	}
	
	void EffectBullet(bool b)
	{
		gunL.SetActive(b);
		gunR.SetActive(b);
		
		bulletCaseL.SetActive(b);
		bulletCaseR.SetActive(b);
	}
	
	public void PlayMissile()
	{
		
		// Launches alternate between the left and right pivots, starting from the left.
		if(firePosL)
		{
			firePosL = !firePosL;
			Instantiate(missile, missilePivotL.transform.position, missilePivotL.transform.rotation);
		}
		else
		{
			firePosL = !firePosL;
			Instantiate(missile, missilePivotR.transform.position, missilePivotR.transform.rotation);
		}
	}
	
	IEnumerator DoneGun(float _sec)
	{
		yield return new WaitForSeconds(_sec);
		EffectBullet(false);
		openFire = false;
	}
	
	IEnumerator DoorOpen(float _sec)
	{
		yield return new WaitForSeconds(_sec);
		buttonOpenClose.enabled = true;
	}
	
	IEnumerator DoorClose(float _sec)
	{
		yield return new WaitForSeconds(_sec);
		opendDoor = false;
		buttonOpenClose.enabled = true;
	}
	
	IEnumerator PlayAniStand(float _sec)
	{
		yield return new WaitForSeconds(_sec);
		opendDoor = false;
		doWalk = false;
		EffectBullet(false);
		playerObject.animation.CrossFade("stand");
	}
}
