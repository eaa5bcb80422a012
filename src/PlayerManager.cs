/*
 * Holds the game's shared settings, upgrade levels and per-stage statistics in static fields, and
 * drives the player vehicle from them. PlayerManager reads the upgrade values once in Start to set
 * move speed, turn speed, fire rate, booster capacity and ammunition. Public methods called from
 * the UI (booster, dodge, turn-back and fire buttons) only set flags, spend booster fuel or start
 * cooldown coroutines. Update then applies those flags each frame to the joystick movement,
 * booster gauge, animations, HUD and pooled bullets. Results go to the object tagged
 * GameController as SendMessage calls: CurrentBooster, BulletCount, subtractQuantity and CountHP.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Static fields outlive any single scene, so every value written here stays visible to later
/// scenes until something overwrites it.
/// </summary>
public static class ProjectDataControl
{
	public static float 	shiftW = 0;
	public static float 	shiftH = 0;
	public static float 	screenH = 0;
	public static float		ratioWH = 0;
	
	public static string 	userName = string.Empty;
	public static int 		optionDifficulty = 1;		//default - 1
	public static int		optionVibration = 1;		//default - 1
	public static int		optionIntro = 0;			//default - 0
	public static int		guideMessage = 0;			//default - 0
	
	/// <summary>
	/// Upgrade stats are read by PlayerManager.Start; 150 for speed and booster and 100 for gun
	/// power give the base values derived there.
	/// </summary>
	public static int 		playerArmor = 150;
	public static int 		playerSpeed = 150;
	public static int 		playerBooster = 150;
	public static int		gunPower = 100;
	public static int		gunCapacity = 2400;
	public static int		missilePower = 100;
	public static int		missileCapacity = 18;
	public static int		weaponC = 0;		//현재 구매한 무기 레벨
	public static int		weaponD = 0;
	public static int		weaponE = 0;
	public static int		weaponF = 0;
	public static int		mountWeaponA = 1;	//현재 마운트한 무기레벨(칸 C에 장착한무기)
	public static int		mountWeaponB = 1;	//현재 마운트한 무기레벨(칸 F에 장착한무기)

	public static bool 		practiceMode = true;		// 연습모드:true , 본게임:false
	public static int 		maxStageNum = 1;
	public static int 		currentStageNum = 1;
	public static int		clearStage = 0;
	public static bool 		nightMode = false;			//스테이지 환경 Night Mode에서 player가 광원을 인식하는 광원 On Off
	public static float 	createDepth = 30;			//적 소환될때 생성위치의 플레이어로부터의 거리
	public static float 	createAngleRangeRad = 1;	//적 소환될 때 플레이어와 이루는 각도
	
	/// <summary>
	/// Per-stage results, reset by whoever starts a stage; the *All fields below keep the running
	/// totals.
	/// </summary>
	public static int 		scoreSum = 2000;			//계산된 클리어 스코어
	public static int 		currentHP = 0;				//현재 캐릭터의 HP
	public static float 	playTime = 0f; 				//스테이지 클리어까지 소요된 시간
	public static int 		killSumEnemyA = 0;			//스테이지 몬스터 A,B,C,D 킬횟수
	public static int 		killSumEnemyB = 0;
	public static int 		killSumEnemyC = 0;
	public static int 		killSumEnemyD = 0;
	public static int 		countAddEnemy = 0;			//현재 생성되었있는 몬스터 수
	public static int 		usedWeaponBullet;			//사용된 무기 횟수
	public static int 		usedWeaponMissile;
	public static int 		usedWeaponBooster;
	
	public static int 		scoreSumAll = 0;			//게임 누적 정보
	public static int 		playTimeSum = 0;
	public static int 		killSumEnemyAAll = 0;
	public static int 		killSumEnemyBAll = 0;
	public static int 		killSumEnemyCAll = 0;
	public static int 		killSumEnemyDAll = 0;
	
	public static int		unityAdsResult = 0;
	public static string[]	_bTime = new string[11];
	public static float		meleeMarkZ = 0;			//destroy marks' shared depth
}
public class PlayerManager : MonoBehaviour {
	//플레이어 게임오브젝트의 트랜스폼
	private Transform thisTransform;
	//게임매니저 게임오브젝트
	public GameObject gameManager;
	public UILabel labelMessage;

	//플레이어 자동차 이동, 회전 관련 스크립트
	public Player_Movement_Control movementControl = new Player_Movement_Control();
	//플레이어 기관총 관련 스크립트
	public Player_MachingGun_Control machineGun = new Player_MachingGun_Control();
	//플레이어 Missile A 관련 스크립트
	public Player_Missile_A_Control missileAControl = new Player_Missile_A_Control();

	public GameObject avoidButtonL;		//좌회피
	public GameObject avoidButtonR;		//우회피
	bool avoidL;
	bool avoidR;
	Vector3 currentPos;
	public GameObject turnBackButton;
	/////////////////////////////////////////////////////
	//180도 회전관련
	public float speedTrunback = 150.0f;
	Quaternion targetRotation= Quaternion.identity;
	bool turnBack;
	
	//부스터 범위 1-2 1은 기본 2는 최대, 초기값은 1
	float boostMultiplier = 1;
	//boolean 부스터
	bool booster;
	//부스터 라벨, 게이지
	public UILabel boosterLabel;
	public UISlider boosterGage;
	public GameObject boosterOn;
	//부스터 초깃값
	float boosterTime = 100;
	float boosterMax = 100;
	float boosterRatio = 1;

	//속도계 게이지 나침반
	public GameObject speedGageNeedle;
	//플레이어 속도계 라벨
	public UILabel PlayerSpeed;	

	//부스터 On Effect
	public GameObject boosterEffect;
	
	/// <summary>
	/// Last frame's forward speed and turn speed, also used for the animation rate and the HUD
	/// strips.
	/// </summary>
	float _tempSpeedY;
	float _tempSpeedX;

	float gunAngleX = 0.0f;
	float gunAngleY= 0.0f;
	bool openFire;
	//가속용 변수
	float _accX;
	float _accY;
	/// <summary>
	/// Starts at 3000 in practice mode; other modes replace it with gunCapacity in Start.
	/// </summary>
	int bulletCount = 3000;	//총알 수
	public UILabel labelBulletQ;
	public int BulletAmount = 40;
	List<GameObject> bullets;
	/// <summary>
	/// Chance out of 15 per frame that a bullet leaves while firing; set from gunPower in Start.
	/// </summary>
	int ratioBullet = 5;

	readonly string gunStopClip = "gun_stop";
	readonly string gunShotClip = "gun_shot";
	
	//플레이어 캐릭터 애니메이션 변수...
	//Clip 1:idle, 2:forward, 3:avoidL, 4:avoidR, 5:trunback
	int aniPlayingClip = 1;
	readonly string idleClip = "player_idle";
	readonly string forwardClip = "player_forward";
	readonly string avoidLClip = "player_avoidL";
	readonly string avoidRClip = "player_avoidR";
	readonly string trunbackClip = "player_trunback";
	readonly string deathClip = "player_death";
	//////////////////////////////////////////////////////////////////////
////////////////////////////////////////////////////////////////////미사일 A 관련
	bool missileCreateR;

	////////////////////////////////
	public GameObject player_ani;
	public GameObject eyeObj;
	Vector3 eyeObjPos;
	Quaternion eyeObjRot;
	bool cameraShaking;

	public GameObject noiseUi;
	Vector3 noiseUiPos;

	public GameObject HudRuller;
	float tempLjoystickY;
	float tempLjoystickX;
	public GameObject HudSpeedL;
	public GameObject HudSpeedR;

	bool vibOn = true;

	public GameObject reloadEffect;
	public GameObject lampEmptyBooster;

	public AudioClip soundHit;
	public AudioClip soundHitSmall;
	
	///////////////////////////////////////////////////////////////////////
	///////////////////////////////////////////////////////////////////////
	
	//초기화 부분--------------------------
	void Awake () {
		thisTransform = transform;
	}
	
	// Use this for initialization
	void Start () {
		gameManager = GameObject.FindGameObjectWithTag("GameController"); 
		// Float division keeps fractions: the default playerSpeed of 150 gives 50/50 + 5.5 = 6.5
		// for movement and 50/40 + 24.5 = 25.75 for rotation.
		movementControl._speed = (float)(ProjectDataControl.playerSpeed - 100) / 50 + 5.5f;
		movementControl._rotationSpeed = (float)(ProjectDataControl.playerSpeed - 100) / 40 + 24.5f;

		// Integer division rounds down, so gunPower 100 to 149 all give 5, and 150 gives 6.
		ratioBullet = (ProjectDataControl.gunPower - 100) / 50 + 5;

		boosterTime = ProjectDataControl.playerBooster;
		boosterMax = boosterTime;
		// Converts booster units into percent for the label and gauge: with playerBooster 150 the
		// ratio is 0.667, so a full tank of 150 shows 100.0 % and the slider value is 1.
		boosterRatio = 100/boosterMax;
		
		movementControl.lampL.SetActive(false);
		movementControl.lampR.SetActive(false);
		
		boosterOn.SetActive(false);
		boosterEffect.SetActive(false);
		
		boosterLabel.text = (boosterTime*boosterRatio).ToString ("00.0") + " %";
		boosterGage.GetComponent<UISlider>().value = boosterTime*boosterRatio*0.01f;
		
		//기관총 활성화 비활성화
		machineGun.bulletStartPosL.SetActive(false);
		machineGun.bulletStartPosR.SetActive(false);
		
		// Fixed pool of BulletAmount inactive bullets; firing reuses them rather than
		// instantiating new ones each shot.
		bullets = new List<GameObject>();
		for(int i = 0; i < BulletAmount; i++)
		{
			GameObject bullet = (GameObject)Instantiate(machineGun.aBullet);
			bullet.SetActive(false);
			bullets.Add(bullet);
		}
		if(!ProjectDataControl.practiceMode)
		{
			labelBulletQ.text = (bulletCount = ProjectDataControl.gunCapacity).ToString();
		}
		player_ani.animation[idleClip].wrapMode = WrapMode.Loop;
		player_ani.animation[forwardClip].wrapMode = WrapMode.Loop;
		player_ani.animation[avoidLClip].wrapMode = WrapMode.Once;
		player_ani.animation[avoidRClip].wrapMode = WrapMode.Once;
		player_ani.animation[trunbackClip].wrapMode = WrapMode.Once;
		player_ani.animation[deathClip].wrapMode = WrapMode.Once;
		// Idle animation speed follows the derived move speed, e.g. 6.5 / 5 = 1.3.
		player_ani.animation[idleClip].speed = movementControl._speed/5f;
		player_ani.animation.Play(idleClip);
		
		machineGun.machinGunRy.animation[gunStopClip].wrapMode = WrapMode.Loop;
		machineGun.machinGunRy.animation[gunShotClip].wrapMode = WrapMode.Loop;
		machineGun.machinGunRy.animation.Play(gunStopClip);
		machineGun.machinGunLy.animation[gunStopClip].wrapMode = WrapMode.Loop;
		machineGun.machinGunLy.animation[gunShotClip].wrapMode = WrapMode.Loop;
		machineGun.machinGunLy.animation.Play(gunStopClip);
		
		////////////////////////////////
		eyeObjPos = eyeObj.transform.localPosition;
		eyeObjRot = eyeObj.transform.localRotation;
		audio.clip = soundHit;
		
		lampEmptyBooster.SetActive(false);
		
		noiseUiPos = noiseUi.transform.localPosition;
		
		// Reports fuel to the game manager every 3 seconds, starting 10 seconds after Start.
		InvokeRepeating("SendCurrentBooster", 10.0f, 3.0f);
	}
	
	void Update(){
		//부스터 작동, boolean 값 확인
		if(booster){
			if(boosterTime > 0){
				if(boostMultiplier < 2){
					boostMultiplier = boostMultiplier + 0.04f;
				} 
				boosterTime = boosterTime - Time.deltaTime*3;
			}else{
				boosterTime = 0;
				booster = false;
			}
			boosterLabel.text = (boosterTime*boosterRatio).ToString ("00.0") + " %";
			boosterGage.GetComponent<UISlider>().value = boosterTime*boosterRatio*0.01f;
			
		}else{
			// Not boosting, fuel refills 1 unit per second (150 units take 150 s) and the
			// multiplier falls back 0.04 per frame.
			if(boosterTime < boosterMax){
				if(boostMultiplier > 1){
					boostMultiplier = boostMultiplier - 0.04f;
				}
				boosterTime = boosterTime + Time.deltaTime;
			}else{
				boosterTime = boosterMax;
			}
			boosterLabel.text = (boosterTime*boosterRatio).ToString ("00.0") + " %";
			boosterGage.GetComponent<UISlider>().value = boosterTime*boosterRatio*0.01f;
		}
		
		if (movementControl.joystickL.position.y != 0){
			// The smoothed stick value follows the raw value times the booster multiplier at rate
			// 5, so speed ramps up instead of jumping. At full stick with speed 6.5 the label
			// shows 19.5 × 3 → 20 (Convert.ToInt16 rounds) and the needle turns 32.5 degrees.
			tempLjoystickY = Mathf.Lerp(tempLjoystickY, movementControl.joystickL.position.y*boostMultiplier,Time.deltaTime*5.0f); 
			_tempSpeedY = tempLjoystickY*movementControl._speed;
			thisTransform.Translate(Vector3.forward*_tempSpeedY*Time.deltaTime);
			PlayerSpeed.text = (System.Convert.ToInt16(Mathf.Abs(tempLjoystickY*movementControl._speed*3))).ToString();
			SpeedGage(Mathf.Abs(tempLjoystickY*movementControl._speed)*5);
		}else {
			// With the stick released the value eases toward zero at the slower rate 3, so the
			// vehicle coasts while it decays.
			tempLjoystickY = Mathf.Lerp(tempLjoystickY, 0 ,Time.deltaTime*3.0f);
			_tempSpeedY = tempLjoystickY*movementControl._speed;
			if(tempLjoystickY != 0){
				thisTransform.Translate(Vector3.forward*_tempSpeedY*Time.deltaTime);
				PlayerSpeed.text = ( System.Convert.ToInt16(Mathf.Abs(tempLjoystickY*movementControl._speed*3))).ToString();
				SpeedGage(Mathf.Abs(tempLjoystickY*movementControl._speed)*5);
			}
		}
		if(movementControl.joystickL.position.x != 0){
			tempLjoystickX = Mathf.Lerp(tempLjoystickX, movementControl.joystickL.position.x*boostMultiplier,Time.deltaTime*5.0f);
			_tempSpeedX = movementControl._rotationSpeed*tempLjoystickX;
			// Rotates about the world up axis so yaw is unaffected by any tilt of the vehicle.
			thisTransform.Rotate(Vector3.up*_tempSpeedX*Time.deltaTime, Space.World);

		}else {
			tempLjoystickX = Mathf.Lerp(tempLjoystickX, 0 ,Time.deltaTime*5.0f);
			_tempSpeedX = tempLjoystickX*movementControl._rotationSpeed;
			if(tempLjoystickX != 0){
				thisTransform.Rotate(Vector3.up*_tempSpeedX*Time.deltaTime, Space.World);
			}
		}
		
		//플레이어 회피 모드 확인
		if(avoidL){
			//회피동안 지속적으로 이동한 위치와 회피 이동 거리를 대조 분석
			if(Vector3.Distance(currentPos, transform.position) > movementControl.avoidDistance){
				//회피 이동 거리에 도달하면 종료 
				avoidL = false;
				avoidR = false;
				movementControl.lampL.SetActive(false);
			}
			thisTransform.Translate(Vector3.left*movementControl.avoidSpeed*Time.deltaTime);
			// Remembering the current clip stops CrossFade from restarting the same animation
			// every frame.
			if(aniPlayingClip != 3){
				aniPlayingClip = 3;
				player_ani.animation.CrossFade(avoidLClip, 0.2f);
				player_ani.SendMessage("SoundOn", true);
			}
		}
		if(avoidR){
			//회피동안 지속적으로 이동한 위치와 회피 이동 거리를 대조 분석
			if(Vector3.Distance(currentPos, transform.position) > movementControl.avoidDistance){
				//회피 이동 거리에 도달하면 종료 
				avoidL = false;
				avoidR = false;
				movementControl.lampR.SetActive(false);
			}
			thisTransform.Translate(Vector3.right*movementControl.avoidSpeed*Time.deltaTime);
			if(aniPlayingClip != 4){
				aniPlayingClip = 4;
				player_ani.animation.CrossFade(avoidRClip, 0.2f);
				player_ani.SendMessage("SoundOn", true);
			}
		}
		
		/////////////////////////////////////////////////
		if(movementControl.joystickL.position.x == 0 && movementControl.joystickL.position.y == 0) {
			// Idle only takes over when no dodge or turn-back is running, so those clips are not
			// cut short when the stick is released.
			if(aniPlayingClip != 1 && !avoidL && !avoidR && !turnBack){
				aniPlayingClip = 1;
				player_ani.SendMessage("SoundOn", false);
				player_ani.animation.CrossFade(idleClip, 0.5f);
			}
		}else{
			// The walk cycle rate follows whichever stick axis dominates: a forward speed of 6.5
			// gives 6.5 × 0.08 + 0.35 = 0.87.
			if(Mathf.Abs(movementControl.joystickL.position.y) > Mathf.Abs(movementControl.joystickL.position.x)){
				player_ani.animation[forwardClip].speed = Mathf.Abs(_tempSpeedY)*0.08f + 0.35f;
			}else {
				player_ani.animation[forwardClip].speed = Mathf.Abs(_tempSpeedX)*0.015f + 0.3f;
			}
			
			if(aniPlayingClip != 2 && !avoidL && !avoidR && !turnBack){
				aniPlayingClip = 2;
				player_ani.SendMessage("SoundOn", true);
				player_ani.animation.CrossFade(forwardClip, 0.5f);
			}
		}
		if(turnBack){
			// Slerp clamps its factor to 1; with speedTrunback 150 any frame longer than 1/150 s
			// reaches the target at once. turnBack stays set until ButtonEnable(3) clears it.
			transform.rotation = Quaternion.Slerp (transform.rotation, targetRotation, Time.deltaTime*speedTrunback);
			if(aniPlayingClip != 5){
				aniPlayingClip = 5;
				player_ani.animation.CrossFade(trunbackClip, 0.2f);
				player_ani.SendMessage("SoundOn", true);
			}
		}
		/////////////////////////////////////////////
		
		HudSpeedL.transform.localPosition = HudSpeedL.transform.localPosition + new Vector3(0, ((_tempSpeedY*12 + _tempSpeedX*3)*Time.deltaTime), 0);
		HudSpeedR.transform.localPosition = HudSpeedR.transform.localPosition + new Vector3(0, ((_tempSpeedY*12 - _tempSpeedX*3)*Time.deltaTime), 0);
	
		// Yaw in degrees is scaled by 2.66, so a full 0–360 turn spans 0–957.6 local units.
		HudRuller.transform.localPosition = new Vector3((thisTransform.eulerAngles.y)*2.66f,Mathf.Abs(Mathf.Sin(thisTransform.rotation.y))*30,0);

		////////////////////////////////////////////////////////////
		if(openFire){
			if(bulletCount > 0)
			{
				eyeObj.transform.localPosition = eyeObjPos+new Vector3(Random.Range(-0.003f,0.003f), Random.Range(-0.003f,0.003f), Random.Range(-0.003f,0.003f));
				eyeObj.transform.localRotation = eyeObjRot*Quaternion.Euler(eyeObjRot.x+Random.Range(-0.2f,0.2f), eyeObjRot.y+Random.Range(-0.2f,0.2f), eyeObjRot.z + Random.Range(-0.2f,0.2f));
				noiseUi.transform.localPosition = noiseUiPos + new Vector3(Random.Range(-1.0f,1.0f),Random.Range(-1.0f,1.0f),0);
				
				// Aim eases toward the right stick at accelationValue, then is clamped to the
				// up/down and left/right limits. The left barrels copy the right barrels' world
				// rotation so both point the same way.
				_accY = Mathf.Lerp(_accY, machineGun.joystickR.position.y, Time.deltaTime*machineGun.accelationValue);
				_accX = Mathf.Lerp(_accX, machineGun.joystickR.position.x, Time.deltaTime*machineGun.accelationValue);
				gunAngleX = _accY*machineGun.machineGunSpeed;
				gunAngleX = Mathf.Clamp(gunAngleX, -machineGun.limitUD, machineGun.limitUD);
				machineGun.machinGunRx.transform.localRotation = Quaternion.Euler(Vector3.left*gunAngleX);
				machineGun.machinGunLx.transform.rotation = machineGun.machinGunRx.transform.rotation;
				
				gunAngleY = _accX*machineGun.machineGunSpeed;
				gunAngleY = Mathf.Clamp(gunAngleY, -machineGun.limitLR, machineGun.limitLR);
				machineGun.machinGunRy.transform.localRotation = Quaternion.Euler(Vector3.forward*gunAngleY);
				machineGun.machinGunLy.transform.rotation = machineGun.machinGunRy.transform.rotation;
				
				// Random.Range with ints excludes the top value, giving 0–14, so a ratioBullet of
				// 5 spawns on about one frame in three.
				if(Random.Range(0, 15) < ratioBullet){
					for(int i = 0; i < bullets.Count; i++){
						// Takes the first inactive pooled bullet. If all are in flight nothing
						// spawns, but the count below still drops by 3.
						if(!bullets[i].activeInHierarchy){
							
							// Values 6–10 (5 of 11) use the left muzzle, 0–5 (6 of 11) the right.
							if(Random.Range(0,11) >5){
								bullets[i].transform.position = machineGun.bulletStartPosL.transform.position;
								bullets[i].transform.rotation = machineGun.bulletStartPosL.transform.rotation;
							}else {
								bullets[i].transform.position = machineGun.bulletStartPosR.transform.position;
								bullets[i].transform.rotation = machineGun.bulletStartPosR.transform.rotation;
							}
							bullets[i].SetActive(true);
							break;
						}
					}
					labelBulletQ.text = (bulletCount -= 3).ToString();
				}
			}else {
				// Running out of ammunition ends firing through the same path as releasing the
				// button, which also reports the count.
				CloseFire();
			}
		}
	}
	void LateUpdate(){
		// LateUpdate runs after Update, so this hit shake is applied on top of that frame's camera
		// pose. It lasts until CameraShake clears the flag.
		if(cameraShaking){
			eyeObj.transform.Rotate(Random.Range(-1.0f,1.0f),Random.Range(-1.0f,1.0f),Random.Range(-1.0f,1.0f), Space.Self);
			eyeObj.transform.localRotation = eyeObjRot*Quaternion.Euler(eyeObjRot.x+Random.Range(-5f,5f), eyeObjRot.y+Random.Range(-5f,5f), eyeObjRot.z + Random.Range(-5f,5f));
		}
	}
	//플레이어 부스터 boolean 활성화
	public void boosterUp(){
		booster = true;
		boosterEffect.SetActive(true);
		boosterOn.SetActive(true);
	}
	//플레이어 부스터 boolean 비활성화
	public void boosterDown(){
		booster = false;
		boosterEffect.SetActive(false);
		boosterOn.SetActive(false);
	}
	//플레이어 속도 정보 업데이트
	public void SpeedGage(float v){
		speedGageNeedle.transform.rotation = Quaternion.Euler(0, 0, -(v));
	}
	//플레이어 보스터를 가동 좌회피
	public void AvoidL(){
		// A dodge costs 12 fuel units and needs strictly more than 12. It records the start point
		// that Update measures against and disables the button for 1 second.
		if(boosterTime > 12){
			avoidL = true;
			avoidR = false;
			turnBack = false;
			currentPos = transform.position;
			boosterTime = boosterTime - 12;
			boosterLabel.text = (boosterTime*boosterRatio).ToString ("00.0") + " %";
			boosterGage.GetComponent<UISlider>().value = boosterTime*boosterRatio*0.01f;
			
			avoidButtonL.GetComponent<UIButton>().isEnabled = false;
			StartCoroutine(ButtonEnable(1));
			movementControl.lampL.SetActive(true);
			movementControl.lampR.SetActive(false);
		}else{
			lampEmptyBooster.SetActive(true);
			labelMessage.text = "LOW ON BOOSTER FUEL";
		}
	}
	//플레이어 보스터를 가동 우회피
	public void AvoidR(){
		if(boosterTime > 12){
			avoidR = true;
			avoidL = false;
			turnBack = false;
			currentPos = transform.position;
			boosterTime = boosterTime - 12;
			boosterLabel.text = (boosterTime*boosterRatio).ToString ("00.0") + " %";
			boosterGage.GetComponent<UISlider>().value = boosterTime*boosterRatio*0.01f;
			
			avoidButtonR.GetComponent<UIButton>().isEnabled = false;
			StartCoroutine(ButtonEnable(2));
			movementControl.lampR.SetActive(true);
			movementControl.lampL.SetActive(false);
		}else{
			lampEmptyBooster.SetActive(true);
			labelMessage.text = "LOW ON BOOSTER FUEL";
		}
	}
	//플레이어 보스터를 가동 점프호전
	public void TurnBack(){
		// The turn-back costs 19 units. Its target is the current yaw plus 180 degrees, and it
		// cancels any dodge in progress.
		if(boosterTime > 19){
			targetRotation = Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y+180, transform.eulerAngles.z);
			
			avoidR = false;
			avoidL = false;
			turnBack = true;
			boosterTime = boosterTime - 19;
			boosterLabel.text = (boosterTime*boosterRatio).ToString ("00.0") + " %";
			boosterGage.GetComponent<UISlider>().value = boosterTime*boosterRatio*0.01f;
			turnBackButton.GetComponent<UIButton>().isEnabled = false;
			StartCoroutine(ButtonEnable(3));
			movementControl.lampL.SetActive(true);
			movementControl.lampR.SetActive(true);
		}else{
			lampEmptyBooster.SetActive(true);
			labelMessage.text = "LOW ON BOOSTER FUEL";
		}
	}
	//부스터 동작에 의한 쿨 다운 (Recharge Cool Time)
	IEnumerator ButtonEnable(int i){
		if(i == 1){
			yield return new WaitForSeconds(1f);
			avoidButtonL.GetComponent<UIButton>().isEnabled = true;
		}else 	if(i == 2){
			yield return new WaitForSeconds(1f);
			avoidButtonR.GetComponent<UIButton>().isEnabled = true;
		}else {
			yield return new WaitForSeconds(1.5f);
			turnBackButton.GetComponent<UIButton>().isEnabled = true;
			turnBack = false;
			movementControl.lampL.SetActive(false);
			movementControl.lampR.SetActive(false);
		}
		StopCoroutine("ButtonEnable");
	}
	//부스터의 량에 따라 비상 램프 on off
	void SendCurrentBooster(){
		// The warning lamp comes on below 20 % fuel, e.g. under 30 units when the maximum is 150.
		if(boosterTime/boosterMax < 0.2f){
			lampEmptyBooster.SetActive(true);
		}else{
			lampEmptyBooster.SetActive(false);
		}
		gameManager.SendMessage("CurrentBooster", boosterTime);
	}
	//기관총 발포
	public void OpenFire(){
		machineGun.machinGunRy.animation.CrossFade(gunShotClip, 0.5f);
		machineGun.machinGunLy.animation.CrossFade(gunShotClip, 0.5f);
		// The flag is set even with no bullets, so the next Update finds the count at zero and
		// calls CloseFire.
		openFire = true;
		
		if(bulletCount > 0){
			machineGun.bulletStartPosL.SetActive(true);
			machineGun.bulletStartPosR.SetActive(true);
		}
	}
	//기관총 Off
	public void CloseFire(){
		machineGun.machinGunRy.animation.CrossFade(gunStopClip, 0.7f);
		machineGun.machinGunLy.animation.CrossFade(gunStopClip, 0.7f);
		machineGun.bulletStartPosL.SetActive(false);
		machineGun.bulletStartPosR.SetActive(false);
		openFire = false;
		
		// Restores the camera and overlay poses saved in Start, undoing the firing jitter.
		eyeObj.transform.localPosition = eyeObjPos;
		eyeObj.transform.localRotation = eyeObjRot;
		noiseUi.transform.localPosition = noiseUiPos;
		////////////////////////////////////////////
		gameManager.SendMessage("BulletCount", bulletCount);
		gameManager.SendMessage("subtractQuantity", "bullet");
	}
	////// 미사일 A 발포
	public void FireMissileA()
	{
		// Alternates launch sides; missileCreateR starts false, so the first missile leaves from
		// the left.
		if(missileCreateR){
			Object.Instantiate(missileAControl.missileA, missileAControl.missileStartPosR.position,missileAControl.missileStartPosR.rotation);
			
			missileCreateR = !missileCreateR; 
		}else {
			Object.Instantiate(missileAControl.missileA, missileAControl.missileStartPosL.position,missileAControl.missileStartPosL.rotation);
			missileCreateR = !missileCreateR;
		}
		
		gameManager.SendMessage("subtractQuantity", "missileA");
	}
	////// 총알 재충전 
	void ReloadBullet(){
		// Refills to gunCapacity, also in practice mode where the starting count was 3000.
		bulletCount = ProjectDataControl.gunCapacity;
		labelBulletQ.text = bulletCount.ToString();
	}	
	void RechargeBooster(){
		boosterTime = boosterMax;
		reloadEffect.SetActive(true);
		reloadEffect.transform.localPosition = new Vector3(-332,222,0);
		
		labelMessage.text = "GOT BOOSTER: 100%";
	}
	/////// 
	/**
	플레이어의 데미지
	*/
	void PlayerApplyDamage(int damage){
		// Hits of 3 or more play the heavy sound and vibrate. vibOn blocks further vibration until
		// VibrationOn runs 0.7 s later, so rapid hits vibrate at most once per 0.7 s.
		labelMessage.text = "WARNING";
		gameManager.SendMessage("CountHP", damage);
		cameraShaking = true;
		StartCoroutine(CameraShake(0.3f));
		if(damage >= 3){
			audio.clip = soundHit;
			if(ProjectDataControl.optionVibration == 1 && vibOn){
				Handheld.Vibrate();
				vibOn = false;
				Invoke("VibrationOn", 0.7f);
			}
		}else {
			audio.clip = soundHitSmall;
		}
		audio.Play();
	}
	IEnumerator CameraShake(float seconds){
		yield return new WaitForSeconds(seconds);
		cameraShaking = false;
		eyeObj.transform.localRotation = eyeObjRot;
	}
	void VibrationOn(){
		vibOn = true;
	}
	public void AniPlayDeath(){
		// Moves the Eye_Position child under the animated model so the view follows the death
		// animation.
		thisTransform.FindChild("Eye_Position").transform.parent = player_ani.transform;
		player_ani.animation.CrossFade(deathClip, 0.2f);
	}
}
