/*
 * Drives a weapon-mount selection screen with two slots, A (front and back parts) and B (bottom
 * part), each choosing between two weapons. Start moves each weapon's child parts onto shared
 * mount points and shows the choice already held in ProjectDataControl. The public Mount methods
 * change that choice, save it to PlayerPrefs and play the slot's animation backwards. The WaitSec
 * coroutine then swaps the visible parts and plays the animation forward. Update eases the camera
 * toward the view picked by selectPos, and eases each LED marker toward its target position.
 */
using UnityEngine;
using System.Collections;

public class MountWeaponsControl : MonoBehaviour {

	public GameObject cameraMain;
	public GameObject camPos1;
	public GameObject camPos2;
	public GameObject camPos3;
	public GameObject playerObject;
	public GameObject weaponA1;
	public GameObject weaponA2;
	public GameObject weaponB1;
	public GameObject weaponB2;
	/// <summary>
	/// Child parts found and reparented in Start; they keep these references after leaving their
	/// weapon's hierarchy.
	/// </summary>
	GameObject weaponA1Front;
	GameObject weaponA1Back;
	GameObject weaponA2Front;
	GameObject weaponA2Back;
	GameObject weaponB1Bottom;
	GameObject weaponB2Bottom;
	public Transform mountPosA1;
	public Transform mountPosA2;
	public Transform mountPosB;
	public GameObject ledA;
	public GameObject ledB;
	/// <summary>
	/// Where Update eases each LED toward; set by PosLedA/PosLedB and left unchanged for values
	/// other than 1 or 2.
	/// </summary>
	Vector3 targetPosLedA;
	Vector3 targetPosLedB;
	
	public AudioClip mountSound1;
	public AudioClip mountSound2;
	
	/// <summary>
	/// Camera view index: 1 is the base view, 2 the slot A view, 3 the slot B view; any other value
	/// falls back to view 1.
	/// </summary>
	int selectPos = 1;
	
	// Use this for initialization
	void Start () {
		// Snap rather than ease so the first frame already shows the base view.
		cameraMain.transform.localPosition = camPos1.transform.localPosition;
		cameraMain.transform.localRotation = camPos1.transform.localRotation;
		
		// Both weapons of a slot share the same mount points; only SelectWeaponA/B's SetActive
		// calls decide which parts are seen.
		weaponA1Front = weaponA1.transform.FindChild("front").gameObject;
		weaponA1Front.transform.parent = mountPosA1;
		weaponA1Back = weaponA1.transform.FindChild("back").gameObject;
		weaponA1Back.transform.parent = mountPosA2;
		
		weaponA2Front = weaponA2.transform.FindChild("front").gameObject;
		weaponA2Front.transform.parent = mountPosA1;
		weaponA2Back = weaponA2.transform.FindChild("back").gameObject;
		weaponA2Back.transform.parent = mountPosA2;
		
		weaponB1Bottom = weaponB1.transform.FindChild("bottom").gameObject;
		weaponB1Bottom.transform.parent = mountPosB;
		weaponB2Bottom = weaponB2.transform.FindChild("bottom").gameObject;
		weaponB2Bottom.transform.parent = mountPosB;
		
		// These read the saved choice, so they must run after the parts are found and reparented
		// above.
		GetMountedWeaponA();
		GetMountedWeaponB();
		
		BaseView();
		
		// Stops any clip that starts on load, since the Mount methods only act while no animation
		// is playing.
		playerObject.animation.Stop();
	}
	
	// Update is called once per frame
	void Update () {
		switch (selectPos)
		{
		case 1:
			// Moves a fraction deltaTime*5 of the remaining gap each frame, e.g. about 0.083 at 60
			// fps, so the camera slows as it nears the target.
			cameraMain.transform.localPosition = Vector3.Lerp(cameraMain.transform.localPosition, camPos1.transform.localPosition, Time.deltaTime*5f);
			cameraMain.transform.localRotation = Quaternion.Lerp(cameraMain.transform.localRotation, camPos1.transform.localRotation, Time.deltaTime*5f);
			break;
		case 2:
			cameraMain.transform.localPosition = Vector3.Lerp(cameraMain.transform.localPosition, camPos2.transform.localPosition, Time.deltaTime*5f);
			cameraMain.transform.localRotation = Quaternion.Lerp(cameraMain.transform.localRotation, camPos2.transform.localRotation, Time.deltaTime*5f);
			break;
		case 3:
			cameraMain.transform.localPosition = Vector3.Lerp(cameraMain.transform.localPosition, camPos3.transform.localPosition, Time.deltaTime*5f);
			cameraMain.transform.localRotation = Quaternion.Lerp(cameraMain.transform.localRotation, camPos3.transform.localRotation, Time.deltaTime*5f);
			break;
		default:
			cameraMain.transform.localPosition = Vector3.Lerp(cameraMain.transform.localPosition, camPos1.transform.localPosition, Time.deltaTime*5f);
			cameraMain.transform.localRotation = Quaternion.Lerp(cameraMain.transform.localRotation, camPos1.transform.localRotation, Time.deltaTime*5f);
			break;
		}
		ledA.transform.localPosition = Vector3.Lerp(ledA.transform.localPosition, targetPosLedA, Time.deltaTime*3f);
		ledB.transform.localPosition = Vector3.Lerp(ledB.transform.localPosition, targetPosLedB, Time.deltaTime*3f);
	}
	
	void GetMountedWeaponA()
	{
		SelectWeaponA(ProjectDataControl.mountWeaponA);
		PosLedA(ProjectDataControl.mountWeaponA);
		// Snapping the LED here keeps it from sliding across the screen on load.
		ledA.transform.localPosition = targetPosLedA;
	}
	
	void GetMountedWeaponB()
	{
		SelectWeaponB(ProjectDataControl.mountWeaponB);
		PosLedB(ProjectDataControl.mountWeaponB);
		ledB.transform.localPosition = targetPosLedB;
	}
	
	/// <summary>
	/// Any value other than 1 shows weapon 2.
	/// </summary>
	void SelectWeaponA(int i)
	{
		if(i == 1)
		{
			weaponA1Front.SetActive(true);
			weaponA1Back.SetActive(true);
			weaponA2Front.SetActive(false);
			weaponA2Back.SetActive(false);
		}
		else // 2
		{
			weaponA1Front.SetActive(false);
			weaponA1Back.SetActive(false);
			weaponA2Front.SetActive(true);
			weaponA2Back.SetActive(true);
		}
	}
	
	void SelectWeaponB(int i)
	{
		if(i == 1)
		{
			weaponB1Bottom.SetActive(true);
			weaponB2Bottom.SetActive(false);
		}
		else // 2
		{
			weaponB1Bottom.SetActive(false);
			weaponB2Bottom.SetActive(true);
		}
	}
	
	void PosLedA(int i)
	{
		switch (i)
		{
		case 1:
			targetPosLedA = new Vector3(0f, 0f, 0f);
			break;
		case 2:
			targetPosLedA = new Vector3(243f, 0f, 0f);
			break;
		}
	}
	
	void PosLedB(int i)
	{
		switch (i)
		{
		case 1:
			targetPosLedB = new Vector3(0f, 0f, 0f);
			break;
		case 2:
			targetPosLedB = new Vector3(243f, 0f, 0f);
			break;
		}
	}
	
	public void BaseView()
	{
		selectPos = 1;
	}
	
	public void MountA1()
	{
		// Ignored while a mount animation runs or when the weapon is already mounted; the camera
		// still moves to the slot A view below.
		if(!playerObject.animation.isPlaying && ProjectDataControl.mountWeaponA != 1)
		{
			ProjectDataControl.mountWeaponA = 1;
			// Saves the choice right away, before the part swap that WaitSec makes after 1.1 s.
			SetMountWeaponA(ProjectDataControl.mountWeaponA);
			
			// Starts at the clip's end with negative speed, so the clip plays backwards before the
			// swap.
			playerObject.animation["mountWeaponA"].normalizedTime = 1f;
			playerObject.animation["mountWeaponA"].speed = -1f;
			playerObject.animation.Play("mountWeaponA");
			StartCoroutine(WaitSec(1,1.1f));
			audio.clip = mountSound1;
			audio.Play();
		}
		selectPos = 2;
	}
	
	public void MountA2()
	{
		if(!playerObject.animation.isPlaying && ProjectDataControl.mountWeaponA != 2)
		{
			ProjectDataControl.mountWeaponA = 2;
			SetMountWeaponA(ProjectDataControl.mountWeaponA);
			
			playerObject.animation["mountWeaponA"].normalizedTime = 1f;
			playerObject.animation["mountWeaponA"].speed = -1f;
			playerObject.animation.Play("mountWeaponA");
			StartCoroutine(WaitSec(1,1.1f));
			audio.clip = mountSound1;
			audio.Play();
		}
		selectPos = 2;
	}
	
	public void MountB1()
	{
		if(!playerObject.animation.isPlaying && ProjectDataControl.mountWeaponB != 1)
		{
			ProjectDataControl.mountWeaponB = 1;
			SetMountWeaponB(ProjectDataControl.mountWeaponB);
			
			playerObject.animation["mountWeaponB"].normalizedTime = 1f;
			playerObject.animation["mountWeaponB"].speed = -1f;
			playerObject.animation.Play("mountWeaponB");
			StartCoroutine(WaitSec(2,1.15f));
			audio.clip = mountSound2;
			audio.Play();
		}
		selectPos = 3;
	}
	
	public void MountB2()
	{
		if(!playerObject.animation.isPlaying && ProjectDataControl.mountWeaponB != 2)
		{
			ProjectDataControl.mountWeaponB = 2;
			SetMountWeaponB(ProjectDataControl.mountWeaponB);
			
			playerObject.animation["mountWeaponB"].normalizedTime = 1f;
			playerObject.animation["mountWeaponB"].speed = -1f;
			playerObject.animation.Play("mountWeaponB");
			StartCoroutine(WaitSec(2,1.15f));
			audio.clip = mountSound2;
			audio.Play();
		}
		selectPos = 3;
	}
	
	void SetMountWeaponA(int i)
	{
		ProjectDataControl.mountWeaponA = i;
		// Stored as a string under a fixed key; the LED then slides to its new target in Update.
		PlayerPrefs.SetString("81", i.ToString()); 
		PosLedA(i);
	}
	
	void SetMountWeaponB(int i)
	{
		ProjectDataControl.mountWeaponB = i;
		PlayerPrefs.SetString("82", i.ToString()); 
		PosLedB(i);
	}
	
	/// <summary>
	/// _type 1 handles slot A and 2 handles slot B; any other value does nothing. The part swap
	/// reads the stored choice after the wait, and the clip then plays forward from its start.
	/// </summary>
	IEnumerator WaitSec(int _type, float _sec)
	{
		if(_type == 1)
		{
			yield return new WaitForSeconds(_sec);
			SelectWeaponA(ProjectDataControl.mountWeaponA);
			playerObject.animation["mountWeaponA"].normalizedTime = 0f;
			playerObject.animation["mountWeaponA"].speed = 1f;
			playerObject.animation.Play("mountWeaponA");
		}
		else if(_type == 2)
		{
			yield return new WaitForSeconds(_sec);
			SelectWeaponB(ProjectDataControl.mountWeaponB);
			playerObject.animation["mountWeaponB"].normalizedTime = 0f;
			playerObject.animation["mountWeaponB"].speed = 1f;
			playerObject.animation.Play("mountWeaponB");
		}
	}
}
