/*
 * Runs one battle scene. Awake reads the stage's wave table and the player's loadout from the
 * shared ProjectDataControl statics, sets up the HUD and starts the polling timers, and Start
 * copies the screen-scaling values and builds a pool of destruction markers. Enemies come from a
 * wave sequence (CreateEnemy schedules each row and Update spawns one enemy per frame), from the
 * self-rescheduling unlimited spawner, or from the practice spawner. Weapon changes are parked in
 * weaponQuantityReflash and applied by CheckStatus, which also runs the clock and the staged
 * game-over. Clearing or failing writes the results back to ProjectDataControl and loads the
 * result scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// GameManager.cs
/// Script for attacklog , destoryMarkUi instantiate.
/// Create enemy
/// </summary>
public class GameManager : MonoBehaviour {

    static Dictionary<string, int> userStatusMax;
    static Dictionary<string, int> userWeaponMax;
    static Dictionary<string, int> userSaveData;
    static Dictionary<string, int> dataListEnemy;
    /// <summary>
	/// gameScore
    /// </summary>
    int countHP = 100;
    /// <summary>
    /// Divisor for the HP gauge ratio; Awake sets it to the player's armor value.
    /// </summary>
    int startHP = 100;
    /// <summary>
    /// Starting score; every change is mirrored into ProjectDataControl.scoreSum.
    /// </summary>
    int scoreSum = 20000;
	/// <summary>
	/// Points that CountKillEnemy adds for each kill of enemy kind A to D.
	/// </summary>
	public int getScoreA = 1500;
	public int getScoreB = 83;
	public int getScoreC = 270;
	public int getScoreD = 4100;
	
    /// <summary>
    /// Screen-to-UI scaling values, copied in Start from what Awake stores in ProjectDataControl
    /// and used by DisplayDestoryMark.
    /// </summary>
    private float screenH;
    private float ratioWH;
    private float shiftW;
    private float shiftH;
	/// <summary>
	/// Size of the marker pool built in Start; while every marker is active, further markers are
	/// not shown.
	/// </summary>
	public int destoryMarkQ = 40;
	/// <summary>
	/// UI
	/// </summary>
    public UILabel userName;
    public GameObject playerObject;
	public UILabel labelHP;
	public UISlider gageHp;
	public GameObject dustObject;
	public GameObject effectHit;
	public UILabel labelScore;
	public GameObject getPoint;
	public UILabel getPointScore;
	public UILabel labelPlayTime;
	public UILabel labelMessage;
	
	/// <summary>
	/// createEnemy
	/// </summary>
	float createAngle;
	Vector3 tempCreatePosition;
	/// <summary>
	/// Set by CreateEnemy and cleared by Update once the current row's amount has been spawned.
	/// </summary>
	bool createEnemyOn;
	/// <summary>
	/// Enemies spawned so far for the current row; CreateEnemy resets it to 0.
	/// </summary>
	int createEnemyRepeat = 0;
	public GameObject enemyA;
	public GameObject enemyB;
	public GameObject enemyC;
	public GameObject enemyD;
	public GameObject enemyBoss;
	public GameObject enemyPractice;
	int createIndex = 0;//for stagePattern
	/// <summary>
	/// Per-row values from the stage CSV. An interval of 0 marks the end of the sequence, and the
	/// unlimited spawner reuses the amounts of rows 0 to 3 as batch caps.
	/// </summary>
	float[] createInterval;
	string[] enemyType;
	int[] enemyAmount;
	/// <summary>
	/// Incremented only by CreateEnemyZero and passed on by SendResult.
	/// </summary>
	int countAddEnemy;//for add for score
	
	int enemyKillA;
	int enemyKillB;
	int enemyKillC;
	int enemyKillD;
	public UILabel labelKillA;
	public UILabel labelKillB;
	public UILabel labelKillC;
	public UILabel labelKillD;
	
	/// <summary>
	/// Enemy destoryMarkUi
	/// </summary>
	public GameObject destoryMarkUi;
	/// <summary>
	/// Pool of inactive marker objects; DisplayDestoryMark reuses the first inactive entry.
	/// </summary>
	List<GameObject> destoryMark = null;
	public Transform parentMark;

	/// <summary>
	/// Set Weapon
	/// </summary>
	int bulletQuantity = 3000;
	int missileQuantity = 18;
 	/// <summary>
 	/// Special-weapon stocks loaded from weaponC to weaponF in Awake and written back by
 	/// SendResult, so unused stock carries over.
 	/// </summary>
 	int gMissileQuantity;
 	int laserQuantity;
 	int landmineQuantity;
	int eShockQuantity;
 	
 	public GameObject reloadEffect;
 	public UILabel labelBulletQ;
 	public UILabel labelMissileQ;
 	public UILabel labelSweaponAQ;
 	public UILabel labelSweaponBQ;
 	/// <summary>
 	/// Key of a pending weapon refresh, set by subtractQuantity and ReloadWeapon; CheckStatus
 	/// applies it and resets it to null.
 	/// </summary>
 	string weaponQuantityReflash = null;

	/// <summary>
	/// Drop Item capsul
	/// </summary>
	public GameObject parachuteObject;
	public GameObject rechargeBooster;	
	public GameObject reloadBullet;
	public GameObject reloadMissile;
	Vector3 reloadPos;
	/// <summary>
	/// Stock levels below which ReloadCheck drops a supply crate; Awake overrides them with 900 and
	/// 7.
	/// </summary>
	int reloadBulletAmount = 1000;
	int reloadMissileAmount = 10;
	float reloadBoosterAmount = 20;
	/// <summary>
	/// Allow only one pending crate per type; ReloadWeapon or DestoryReload clears them.
	/// </summary>
	bool reloadBulletExist;
	bool reloadMissileExist;
	bool reloadBoosterExist;
    public GameObject alertScreen;

    /// <summary>
    /// Game Control
    /// </summary>
    public GameObject[] buttonObject = new GameObject[10];
    public GameObject[] lampObject = new GameObject[5]; 
    public GameObject activePause;
    bool pauseSwitch = false;
    public GameObject popupMain;
    public GameObject popupResult;
    public UILabel resultTime;
    /// <summary>
    /// Staged game-over counter that CheckStatus advances; 0 means the player is still alive.
    /// </summary>
    private float gameOver = 0;
    public GameObject popupQuit;//quitPopup
    bool quitPopupToggle = false;//quitPopup
    public GameObject pauseButton;
    public GameObject gotoInfo;

    GameObject facebookObject;

	void Awake(){

        //init value set
        float screenW = Screen.width;
        float screenH = Screen.height;

        //Standard value for screen pixel
        ProjectDataControl.ratioWH = 720f * screenW / screenH / screenW;
        ProjectDataControl.screenH = 720f / screenH;
        ProjectDataControl.shiftW = screenW / 2f;
        ProjectDataControl.shiftH = screenH / 2f;
		
		userName.text = ProjectDataControl.userName;
		ProjectDataControl.scoreSum = scoreSum;
        countHP = ProjectDataControl.playerArmor;
        startHP = countHP;

        labelHP.text =  " " + countHP;
        // Integer division; with countHP equal to startHP at this point the result is 1.
        gageHp.GetComponent<UISlider>().value = countHP / startHP;
		// Resets the time scale, because PauseToogle and the game-over sequence leave it at 0 or
		// 0.08.
		Time.timeScale = 1;
		ProjectDataControl.playTime = 0;	//플레이 타임 초기화

        for (int i = 0; i < lampObject.Length; i++) {
            lampObject[i].SetActive(false);
        }
        //Load enemys attackLog from "attackSequence+stageNum"
        if (!ProjectDataControl.practiceMode){

            labelMessage.text = "DESTROY ALL ENEMIES";
            if (ProjectDataControl.currentStageNum == 7) {
                labelMessage.text = "CAUTION: HEAVY FOG";
            }
            // Each row needs interval, type and amount. The (int) casts are unboxing conversions,
            // so they hold only if the reader stores those fields as boxed ints.
            List<Dictionary<string, object>> data = CSVReader.Read("DataTable/attackSequence" + ProjectDataControl.currentStageNum);
            createInterval = new float[data.Count];
            enemyType = new string[data.Count];
            enemyAmount = new int[data.Count];

            for (int i = 0; i < data.Count; i++ )
            {
                createInterval[i] = (int)data[i]["interval"];
                enemyType[i] = data[i]["type"].ToString();
                enemyAmount[i] = (int)data[i]["amount"];
            }

            //초기값 초기화
			ProjectDataControl.killSumEnemyA = 0;
			ProjectDataControl.killSumEnemyB = 0;
			ProjectDataControl.killSumEnemyC = 0;
			ProjectDataControl.killSumEnemyD = 0;
			ProjectDataControl.countAddEnemy = 0;
			
			labelScore.text = scoreSum.ToString ();
			labelKillA.text = enemyKillA.ToString ();
			labelKillB.text = enemyKillB.ToString ();
			labelKillC.text = enemyKillC.ToString ();
			labelKillD.text = enemyKillD.ToString ();
			
			//EnemyCreate
            if (ProjectDataControl.currentStageNum < 11)
            {
                Invoke("CreateEnemy", createInterval[createIndex]);
                if (ProjectDataControl.currentStageNum == 10)
                {
                    CreateBoss();
                    buttonObject[2].GetComponent<UIButton>().isEnabled = false;
                }
            }
            else
            {
				labelMessage.text = "UNLIMITED BATTLE";
                // Stage 11 and above use the open-ended spawner, which still reads enemyAmount
                // from the table loaded above.
                CreateEnemyUnlimited();
            }
			
			//Reflash WeaponQuantity
            bulletQuantity = ProjectDataControl.gunCapacity;
			labelBulletQ.text = bulletQuantity.ToString();
			missileQuantity = ProjectDataControl.missileCapacity;
			labelMissileQ.text = missileQuantity.ToString();
            
			// A special weapon with no stock starts disabled with its lamp lit.
			if(ProjectDataControl.weaponC <= 0)
            {
                ButtonDisible(3);
            }
			if(ProjectDataControl.weaponD <= 0)
            {
                ButtonDisible(4);
            }
			if(ProjectDataControl.weaponE <= 0)
            {
                ButtonDisible(5);
            }
			if(ProjectDataControl.weaponF <= 0)
            {
                ButtonDisible(6);
            }
			
			gMissileQuantity = ProjectDataControl.weaponC;
			landmineQuantity = ProjectDataControl.weaponE;
			laserQuantity = ProjectDataControl.weaponD;
			eShockQuantity = ProjectDataControl.weaponF;
			
			// Slot A shows the guided missile when mountWeaponA is 1 and the landmine otherwise,
			// and slot B does the same for laser and eShock. The other button of each pair is
			// hidden, and the shared label shows the mounted weapon's count.
			if(ProjectDataControl.mountWeaponA == 1){
                buttonObject[5].SetActive(false);
				labelSweaponAQ.text = gMissileQuantity.ToString();
			}
			else{
                buttonObject[3].SetActive(false);
				labelSweaponAQ.text = landmineQuantity.ToString();
			}
			if(ProjectDataControl.mountWeaponB == 1){
                buttonObject[6].SetActive(false);
				labelSweaponBQ.text = laserQuantity.ToString();
			}
			else{
                buttonObject[4].SetActive(false);
				labelSweaponBQ.text = eShockQuantity.ToString();
			}
            pauseButton.SetActive(true);
            gotoInfo.SetActive(false);
        }
        else {
            // Practice mode reads no wave table and hides buttons 3 to 6. createEnemyOn stays
            // false, so Update never reads the null wave arrays.
            labelScore.text = "00000";
            labelMessage.text = "TUTORIAL";
            pauseButton.SetActive(false);
            for (int i = 3; i < 7; i++) {
                buttonObject[i].SetActive(false);
            }
        }

        ProjectDataControl.usedWeaponBullet = 0;
        ProjectDataControl.usedWeaponMissile = 0;
        ProjectDataControl.usedWeaponBooster = 0;

        //Create reload item
        reloadBulletAmount = 900;
        reloadMissileAmount = 7;
        // A booster crate drops once the value passed to CurrentBooster falls below a third of
        // playerBooster.
        reloadBoosterAmount = ProjectDataControl.playerBooster / 3f;

        //Set popup
        popupMain.transform.FindChild("Contents_Clear").active = false;
		popupMain.SetActive(false);
        activePause.SetActive(false);
        popupResult.SetActive(false);
        popupQuit.SetActive(false);
        effectHit.SetActive(false);
        alertScreen.SetActive(false);
		//Refalshing
        InvokeRepeating("ReloadCheck", 10, 3);
        InvokeRepeating("CheckStatus", 0.1f, 0.5f);
        InvokeRepeating("RefreshMessage", 10, 8);
	}
	
	// Use this for initialization
	void Start (){
        // Start runs after Awake, so these ProjectDataControl values are already set.
        shiftW = ProjectDataControl.shiftW;
        shiftH = ProjectDataControl.shiftH;
        screenH = ProjectDataControl.screenH;
        ratioWH = ProjectDataControl.ratioWH;
		
        //Destory ui create
        getPoint.SetActive(false);
		destoryMark = new List<GameObject>();
		for(int i = 0; i < destoryMarkQ; i++){
			// Setting transform.parent keeps the world transform, so localScale is reset to one
			// under the UI parent.
			GameObject obj = (GameObject)Instantiate(destoryMarkUi);
			obj.transform.parent = parentMark;
			obj.transform.localScale = Vector3.one;
			obj.SetActive(false);
			destoryMark.Add(obj);
		}
	}
	// Update is called once per frame
	void Update () {
        // Spawns one enemy per frame until the row's amount is reached. Type c is raised 8 to 10
        // units, and type d appears at distance 32 instead of 130.
        if (createEnemyOn){
			if(createEnemyRepeat < enemyAmount[createIndex]){
				createEnemyRepeat++;
                switch (enemyType[createIndex]) {
                    case "a":
			    		TempCreatePosition(130);
						Instantiate(enemyA, tempCreatePosition, Quaternion.identity);
						break;
					case "b":
						TempCreatePosition(130);
						Instantiate(enemyB, tempCreatePosition, Quaternion.identity);
						break;
                    case "c":
                        TempCreatePosition(130);
                        tempCreatePosition += new Vector3(0, Random.Range(8f, 10f), 0);
                        Instantiate(enemyC, tempCreatePosition, Quaternion.identity);
						break;
                    case "d":
                        TempCreatePosition(32);
                        Instantiate(enemyD, tempCreatePosition, Quaternion.identity);
						break;
				}
			}
			else{
				// If the next row's interval is 0, the sequence is over: the spawn timer is
				// cancelled and GameClearCheck starts polling.
				createIndex++;
				createEnemyOn = false;
				if(createInterval[createIndex] == 0){
					CancelInvoke("CreateEnemy");
					GameClearCheck();
				}
			}
		}
	}
	//Create Enemy Position
	void CreateEnemy(){
		// Starts Update's spawning for the current row and schedules the next call from the
		// following row's interval, plus an integer jitter of -5 to 5 made positive by Abs. An
		// interval of 10 gives 5 to 15 s, 4 with -5 gives 1 s, and 5 with -5 gives 0, which falls
		// back to 3 s. A following interval of 0 schedules nothing.
		createEnemyRepeat = 0;
		createEnemyOn = true;
        // Random heading in radians around the player, read by TempCreatePosition.
        createAngle = Random.Range(0f, 7.28f);

        if (createInterval[createIndex + 1] > 0) {
            float calInterval = Mathf.Abs(createInterval[createIndex + 1] + Random.Range(-5,6));
            if (calInterval > 0) {
                Invoke("CreateEnemy", calInterval);
            }
            else { 
                Invoke("CreateEnemy", 3);
            }
        }
	}
	
    void CreateBoss() {
        // Places the boss 27 units above and 180 units along z from the player.
        Vector3 bossPosition = playerObject.transform.position + new Vector3(0, 27, 180);
        Instantiate(enemyBoss, bossPosition, Quaternion.identity);
    }

    void DestoryEnemyAll() {
        // Sends 1000 damage only to Enemy-tagged objects named "EnemyB(Clone)", the name Unity
        // gives instantiated copies of an object named EnemyB.
        GameObject[] objects = GameObject.FindGameObjectsWithTag("Enemy");
        if (objects.Length > 0) {
            for (int i = 0; i < objects.Length; i++) {
                if (objects[i].name == "EnemyB(Clone)") {
                    objects[i].SendMessage("ApplyDamage", 1000);
                }
            }
            
        }
    }

    //Unlimited
    void CreateEnemyUnlimited(){
        // Picks a kind from 1 to 4 (the integer Random.Range excludes its max) and a delay, spawns
        // one batch, then reschedules itself.
        createAngle = Random.Range(0f, 7.28f);

        int randomKind = Random.Range(1, 5);
        int randomInv = Random.Range(4, 15);

        //Timer
        if (Time.timeSinceLevelLoad < 450) {
            randomInv = Random.Range(4, 40 - (int)(Time.timeSinceLevelLoad * 0.050f));
        }
		switch(randomKind){
			case 1:
				int randomA = Random.Range(1, enemyAmount[0]);
				for(int i = 0;i < randomA;i++){
					TempCreatePosition(130);
					Instantiate(enemyA, tempCreatePosition, Quaternion.identity);
				}
				break;
			case 2:
				// The B batch grows with time; at t=100 s its size is 14 to amount[1]+13.
				int randomB = Random.Range((int)(Time.timeSinceLevelLoad*0.14f), enemyAmount[1] + (int)(Time.timeSinceLevelLoad * 0.14f));
				for(int i = 0;i < randomB;i++){
					TempCreatePosition(130);
					Instantiate(enemyB, tempCreatePosition, Quaternion.identity);
				}
				break;
			case 3:
				int randomC = Random.Range(3, enemyAmount[2]);
				for(int i = 0;i < randomC;i++){
					TempCreatePosition(130);
					tempCreatePosition += new Vector3(0, Random.Range(8f,10f), 0);
					Instantiate(enemyC, tempCreatePosition, Quaternion.identity);
				}
				break;
			case 4:
                // Kind D spawns only after 200 s, at the closer distance of 40.
                if (Time.timeSinceLevelLoad > 200) {
                    int randomD = Random.Range(1, enemyAmount[3]);
                    for (int i = 0; i < randomD; i++) {
                        TempCreatePosition(40);
                        Instantiate(enemyD, tempCreatePosition, Quaternion.identity);
                    }
                }
				break;
			default:
				for(int i = 0; i < Random.Range(20, enemyAmount[1]);i++){
					TempCreatePosition(130);
					Instantiate(enemyB, tempCreatePosition, Quaternion.identity);
				}
				break;
		}
		Invoke("CreateEnemyUnlimited",randomInv);
	}
	//베이스 적 생성
	void CreateEnemyZero(){
        // From stage 7 on, while the current interval is above 0, it draws 0 to 3 and only 1 and 2
        // spawn. On stage 9 that is 1 to 2 A enemies, or 5 to 17 B plus optionDifficulty*3.
        if ((createInterval[createIndex] > 0) &&(ProjectDataControl.currentStageNum > 6))
        {
            createAngle = Random.Range(0f, 7.28f);
            int randomKind = Random.Range(0, 4);
            switch (randomKind)
            {
        		case 1:
					int randomA = Random.Range(1, ((ProjectDataControl.currentStageNum) / 3));
					for(int i = 0;i < randomA;i++){
						TempCreatePosition(130);
						Instantiate(enemyA, tempCreatePosition, Quaternion.identity);
						countAddEnemy++;
					}
					break;
        		case 2:
					int randomB = Random.Range(5, ProjectDataControl.currentStageNum * 2) + ProjectDataControl.optionDifficulty * 3;
					for(int i = 0;i < randomB;i++){
						TempCreatePosition(130);
						Instantiate(enemyB, tempCreatePosition, Quaternion.identity);
						countAddEnemy++;
					}
					break;
            }
        }
	}
	//PracticeMode
	void InvokeEnemyPractice() {
		// Spawns one practice enemy after a random 0.1 to 1 s delay.
		Invoke("CreateEnemyPractice", Random.Range(0.1f,1f));
	}
	
	void CreateEnemyPractice(){
        createAngle = Random.Range(0f, 7.28f);
		TempCreatePosition(60);
		Instantiate (enemyPractice, tempCreatePosition, Quaternion.identity);
	}
	
    void TempCreatePosition(float _range) {
        // Offsets the heading by up to half of createAngleRangeRad each way, draws separate
        // distances for X and Z in [_range, _range+createDepth], rotates the offset by createAngle
        // about Y and adds it to the player's position, keeping the player's height. Callers read
        // tempCreatePosition right after.
        float rangeRad = Random.Range(-(ProjectDataControl.createAngleRangeRad * 0.5f), ProjectDataControl.createAngleRangeRad * 0.5f);
        float createPositionX2 = Mathf.Cos(rangeRad) * Random.Range(_range, (_range + ProjectDataControl.createDepth));
        float createPositionZ2 = Mathf.Sin(rangeRad) * Random.Range(_range, (_range + ProjectDataControl.createDepth));
        tempCreatePosition = playerObject.transform.position +
            new Vector3((createPositionX2 * Mathf.Cos(createAngle)) - (createPositionZ2 * Mathf.Sin(createAngle)), 0,
                        (createPositionX2 * Mathf.Sin(createAngle)) + (createPositionZ2 * Mathf.Cos(createAngle)));
    }

    void CheckStatus() {

        //Refreash Time    
        float min = Mathf.Floor(Mathf.RoundToInt(Time.timeSinceLevelLoad) / 60);
        float sec = Mathf.RoundToInt(Time.timeSinceLevelLoad) % 60;
        labelPlayTime.text = string.Format("{0:00}", min) + ":" + string.Format("{0:00}", sec);

        //Check HP and stop game
        if (countHP <= 0) {
            if (gameOver == 0) {
                playerObject.SendMessage("AniPlayDeath");
                gameOver = 1;
            }
            else {
                gameOver += 0.5f;
                if (gameOver < 2) {
                    activePause.transform.FindChild("Button_resume").active = false;
                    activePause.transform.FindChild("Button_quit").active = false;
                    activePause.transform.FindChild("Button_GotoYoutube").active = false;
                }
                else if ((gameOver += 0.5f) < 4) {
                    activePause.SetActive(true);
                    popupResult.SetActive(true);
                    resultTime.text = "PLAY TIME: " + labelPlayTime.text;
                }
                else {
                    Time.timeScale = 0.08f;
                }
            }
        }

        //Refreash Weapon Quantity
        if (weaponQuantityReflash != null) {
            switch (weaponQuantityReflash) {
                case "bullet":
                    if (bulletQuantity <= 0) {
                        bulletQuantity = 0;
                        ButtonDisible(0);
                    }
                    else {
                        ButtonEnable(0);
                    }
                    break;
                case "missileA":
                    labelMissileQ.text = missileQuantity.ToString();
                    if (missileQuantity <= 0) {
                        missileQuantity = 0;
                        ButtonDisible(1);
                    }
                    else {
                        ButtonEnable(1);
                    }
                    break;
                case "gMissile":
                    labelSweaponAQ.text = gMissileQuantity.ToString();
                    if (gMissileQuantity <= 0) {
                        gMissileQuantity = 0;
                        ButtonDisible(3);
                    }
                    else {
                        ButtonDisibleSec(3);
                    }
                    break;
                case "laser":
                    labelSweaponBQ.text = laserQuantity.ToString();
                    if (laserQuantity <= 0) {
                        laserQuantity = 0;
                        ButtonDisible(4);
                    }
                    else {
                        ButtonDisibleSec(4);
                    }
                    break;
                case "landmine":
                    labelSweaponAQ.text = landmineQuantity.ToString();
                    if (landmineQuantity <= 0) {
                        landmineQuantity = 0;
                        ButtonDisible(5);
                    }
                    else {
                        ButtonDisibleSec(5);
                    }
                    break;
                case "eShock":
                    labelSweaponBQ.text = eShockQuantity.ToString();
                    if (eShockQuantity <= 0) {
                        eShockQuantity = 0;
                        ButtonDisible(6);
                    }
                    else {
                        ButtonDisibleSec(6);
                    }
                    break;
                // After a crate pickup: refreshes the missile label and re-enables each main
                // weapon that has stock.
                case "Reload":
                    labelMissileQ.text = missileQuantity.ToString();
                    if (bulletQuantity > 0) { ButtonEnable(0); }
                    if (missileQuantity > 0) { ButtonEnable(1); }
                    break;
                default:
                    break;
            }
            weaponQuantityReflash = null;
        }
    }

    void RefreshMessage() {
        labelMessage.text = " ";
    }
	
    void GameClearCheck() {
        // Polls every 2 s until no Enemy-tagged object remains. On stage 6, leftover EnemyWeapon
        // objects are destroyed. The Contents_Clear check keeps PopupClear from being scheduled
        // twice.
        GameObject[] objects = GameObject.FindGameObjectsWithTag("Enemy");
        if (objects.Length == 0) {

            if (ProjectDataControl.currentStageNum == 6) {
                GameObject[] objectWeapon = GameObject.FindGameObjectsWithTag("EnemyWeapon");
                for (int i = 0; i < objectWeapon.Length; i++) {
                    Destroy(objectWeapon[i]);
                }
            }

        if (!popupMain.transform.FindChild("Contents_Clear").active){
                Invoke("PopupClear",2f);
                CancelInvoke("GameClearCheck");
            }
        }
        else { 
            Invoke("GameClearCheck", 2f);
        }
    }

	//HP Pannel Changed
    void CountHP(int damage) {
        // Damage is subtracted. CountHP(0) only redraws the panel.
        countHP -= damage;
        // With startHP 100 and countHP 40, the gauge shows 0.4, dust alpha is 0.42 and the alert
        // stays off; at 25 the alert shows. At 0 or below only the label and gauge are set, and
        // CheckStatus runs the game-over.
        if (countHP <= 0) {
            labelHP.text = " 0";
            gageHp.GetComponent<UISlider>().value = 0;
        }
        else {
            labelHP.text = " " + countHP;
            float hpRatio = (float)countHP / (float)startHP;
            gageHp.GetComponent<UISlider>().value = hpRatio;
            AddDust((1 - hpRatio) * 0.7f);
            alertScreen.SetActive(hpRatio < 0.3f);
        }
        // The hit effect needs positive damage, so a redraw through CountHP(0) shows no hit.
        if (damage > 0) EffectHit();
    }
	
	//Score Pannel Changed
	void AddScore(int _score){
		// Besides the total, shows the gained points in the getPoint popup.
		scoreSum += _score;
		labelScore.text = scoreSum.ToString();
		getPointScore.text = _score.ToString ();
		getPoint.SetActive(true);
		ProjectDataControl.scoreSum = scoreSum;
	}
	void subtractScore(int _score){
        // In practice mode the score is never reduced.
        if(!ProjectDataControl.practiceMode){
		scoreSum -= _score;
		labelScore.text = scoreSum.ToString();
		ProjectDataControl.scoreSum = scoreSum;
		}
	}
	//Created destoryMarkUi
	void DisplayDestoryMark(Vector3 _pos){
        // Only points in front of the camera (z above 0) get a marker.
        Vector3 screenPos = Camera.main.WorldToScreenPoint(_pos);
        if (screenPos.z > 0)
        {
            for (int i = 0; i < destoryMark.Count; i++)
            {
                if (!destoryMark[i].activeInHierarchy)
                {
                    // Converts to UI units relative to the screen centre; on 1920x1080 the point
                    // (1440, 810) maps to about (320, 180). Marks at y of -100 or below stay
                    // hidden and the entry stays free.
                    destoryMark[i].transform.localPosition = new Vector3((screenPos.x - shiftW)* ratioWH, (screenPos.y-shiftH) * screenH, 0);
                    if (destoryMark[i].transform.localPosition.y > -100)
                    {
                        destoryMark[i].SetActive(true);
                    }
                    break;
                }
            }
        }
	}
	//회수량 증가 정수 repeat
	void CountKillEnemy(string _enemyType){
        // The kind string selects the counter, score and label; an unknown kind is only logged.
        switch (_enemyType) {
            case "enemyA":
				enemyKillA++;
				AddScore(getScoreA);
				labelKillA.text = enemyKillA.ToString ();
                break;
            case "enemyB":
				enemyKillB++;
				AddScore(getScoreB);
				labelKillB.text = enemyKillB.ToString ();
                break;
			case "enemyC":
				enemyKillC++;
				AddScore(getScoreC);
				labelKillC.text = enemyKillC.ToString ();
                break;
            case "enemyD":
				enemyKillD++;
				AddScore(getScoreD);
				labelKillD.text = enemyKillD.ToString ();
				break;
            default:
				Debug.Log("Destory enemy type error!");
				break;
        }
	}
	//Reload Create
	void ReloadCheck(){
		// Drops a bullet or missile crate while stock is below its threshold and none is pending.
		if(bulletQuantity < reloadBulletAmount && !reloadBulletExist){
			CreateParachute(1);
			reloadBulletExist = true;
		}
		if(missileQuantity < reloadMissileAmount && !reloadMissileExist){
			CreateParachute(2);
			reloadMissileExist = true;
		}
	}
    void CurrentBooster(float v) {
        // Same one-at-a-time rule for the booster crate, driven by the value passed in.
        if ((v < reloadBoosterAmount) && !reloadBoosterExist) {
            CreateParachute(3);
            reloadBoosterExist = true;
        }
    }
	void CreateParachute(int i){ //i: 1.Bullet 2.Missile 3.Booster
		// Drops within 40 units of the player on x and z at height 25, passes the type to the
		// parachute and counts the drop in ProjectDataControl.
		Vector3 createPos = new Vector3(playerObject.transform.position.x + Random.Range(-40f,40f),25,playerObject.transform.position.z + Random.Range(-40f,40f));

		GameObject go = (GameObject)Instantiate(parachuteObject, createPos, Quaternion.identity);
        go.SendMessage("ReloadWeaponType", i);
        switch(i){
            case 1:
	    	    ProjectDataControl.usedWeaponBullet++;
				break;
		    case 2:
		    	ProjectDataControl.usedWeaponMissile++;
		    	break;
            case 3:
                ProjectDataControl.usedWeaponBooster++;
                break;
            default:
                    Debug.Log("Didn't Create");
                break;
        }
	}
	void CreateReloadPos(Vector3 _pos){
		// Stored for CreateReload, so this must run first.
		reloadPos = _pos;
	}
	void CreateReload(int i){
        switch (i) {
            case 1:
                Instantiate(reloadBullet, reloadPos, Quaternion.identity);
				break;
            case 2:
				Instantiate(reloadMissile, reloadPos, Quaternion.identity);
				break;
			case 3:
				Instantiate(rechargeBooster, reloadPos, Quaternion.identity);
				break;
			default:
				Debug.Log("Didn't Create Reload");
				break;
        }
	}
	/// <summary>
	/// A pickup refills to full capacity, queues a "Reload" refresh and moves the effect onto the
	/// matching label; a booster pickup only clears its pending flag.
	/// </summary>
	void ReloadWeapon(int i){
        switch (i) {
            case 1:
                reloadBulletExist = false;
                GameObject.FindGameObjectWithTag("Player").SendMessage("ReloadBullet");
                ButtonEnable(0);
                bulletQuantity = ProjectDataControl.gunCapacity;
                weaponQuantityReflash = "Reload";
                labelMessage.text = "GOT BULLET: " + ProjectDataControl.gunCapacity.ToString();
                reloadEffect.SetActive(true);
                reloadEffect.transform.position = labelBulletQ.transform.position;
                break;
            case 2:
				reloadMissileExist = false;
				missileQuantity = ProjectDataControl.missileCapacity;
				weaponQuantityReflash = "Reload";
				labelMessage.text = "GOT MISSILE: " + ProjectDataControl.missileCapacity.ToString();
				reloadEffect.SetActive(true);
                reloadEffect.transform.position = labelMissileQ.transform.position;
				break;
			case 3:
				reloadBoosterExist = false;
				break;
			default:
				Debug.Log("Have No Weapon Type.");
				break;
        }
	}
	/// <summary>
	/// Clears the pending flag so ReloadCheck or CurrentBooster can drop another crate.
	/// </summary>
	void DestoryReload(int i){
        switch (i) {
		    case 1:
		    	reloadBulletExist = false;
		        break;
		    case 2:
		    	reloadMissileExist = false;
		        break;
			case 3:
				reloadBoosterExist = false;
				break;
			default:
		        Debug.Log("Reload Weapon Error.");
		        break;
        }
	}
	//Weapon Control	
	void subtractQuantity(string str){
        // Bullets are not decremented here; BulletCount sets their count directly.
        switch (str) {
            case "bullet":
				weaponQuantityReflash = str;
				break;
            case "missileA":
                    missileQuantity -= 1;
				weaponQuantityReflash = str;
				break;
            case "gMissile":
                    gMissileQuantity -= 1;
				weaponQuantityReflash = str;
				break;
            case "laser":
                    laserQuantity -= 1;
				labelMessage.text = "LASER ON";
				weaponQuantityReflash = str;
				break;
			case "landmine":
					landmineQuantity -= 1;
				labelMessage.text = "SET LANDMINES: 5";
				weaponQuantityReflash =str;
				break;
			case "eShock":
                    eShockQuantity -= 1;
				weaponQuantityReflash = str;
				break;
        }
		// Applies the refresh at once instead of waiting for the timer; this also updates the
		// clock and advances a running game-over sequence.
		CheckStatus();
	}
	//Player bullet
	void BulletCount(int n){
		bulletQuantity = n;
	}
	
	//리팩토리
	void ButtonDisible(int i){
        buttonObject[i].GetComponent<UIButton>().isEnabled = false;
        // Lights the lamp with the same index as the disabled button.
        if(lampObject[i] != null)lampObject[i].SetActive(true);
	}
	void ButtonEnable(int i){
		buttonObject[i].GetComponent<UIButton>().isEnabled = true;
        // Button 2's lamp is never turned off here.
        if (i != 2 && lampObject[i] != null) lampObject[i].SetActive(false);
	}
	void ButtonDisibleSec(int i){
        // Cooldown: re-enables after 17 s for button 2, 5 s for 3 to 6, and otherwise after i
        // seconds. WaitForSeconds uses scaled time, so a pause lengthens it.
        buttonObject[i].GetComponent<UIButton>().isEnabled = false;
        switch (i) { 
            case 2:
				StartCoroutine(WaitSecButton(i, 17));
				break;
			case 3:
				StartCoroutine(WaitSecButton(i, 5));
				break;
			case 4:
				StartCoroutine(WaitSecButton(i, 5));
				break;
			case 5:
				StartCoroutine(WaitSecButton(i, 5));
				break;
			case 6:
				StartCoroutine(WaitSecButton(i, 5));
				break;
			default:
				StartCoroutine(WaitSecButton(i, i));
				break;
        }
	}

	IEnumerator WaitSecButton(int i, int seconds){
		yield return new WaitForSeconds (seconds);
		ButtonEnable (i);
	}

    public void PauseToogle() {
        // Pause freezes scaled time, which also stops the Invoke timers.
        if (pauseSwitch){
            Time.timeScale = 1;
            activePause.SetActive(false);
        }
        else{
            Time.timeScale = 0;
            activePause.SetActive(true);
            
        }
        pauseSwitch = !pauseSwitch;
    }

    //QuitCommandFail//quitPopup
    public void QuitPopupToggle() {
        // Result values are stored on every toggle, whether opening or closing.
        SendResult();
        quitPopupToggle = !quitPopupToggle;
        popupQuit.SetActive(quitPopupToggle);
    }
	
	//pop Control
	void PopupClear(){
		// Shows the popup, reveals the clear contents 1.5 s later, and calls ConfirmClear after
		// another 4.3 s.
		popupMain.SetActive(true);
		StartCoroutine(popupWaitSec());
	}
	IEnumerator popupWaitSec(){
		yield return new WaitForSeconds(1.5f);
		popupMain.transform.FindChild("Contents_Clear").active = true;
		yield return new WaitForSeconds(4.3f);
		ConfirmClear();
	}
	void ConfirmClear(){
        // Marks the stage cleared and stores the results before loading the "refresh" scene and
        // then "6_result".
        ClearStage(1);
        SendResult();
        Application.LoadLevel("refresh");
        Application.LoadLevel("6_result");
	}
	
	public void ConfirmFail(){
        // Unlimited stages (11 and above) count as cleared even when they end this way.
        if (ProjectDataControl.currentStageNum < 11) {
            ClearStage(0);
        }
        else {
            ClearStage(1);
        }
		SendResult();
		Application.LoadLevel("refresh");
		Application.LoadLevel("6_result");
	}
	
	void ClearStage(int i){
		ProjectDataControl.clearStage = i;
	}
	void SendResult(){
		// Copies score, HP, play time, kills and remaining special stock into ProjectDataControl
		// for the result scene.
		ProjectDataControl.scoreSum = scoreSum;
        ProjectDataControl.currentHP = countHP;
        ProjectDataControl.playTime = Time.timeSinceLevelLoad;
		ProjectDataControl.killSumEnemyA = enemyKillA;
		ProjectDataControl.killSumEnemyB = enemyKillB;
		ProjectDataControl.killSumEnemyC = enemyKillC;
		ProjectDataControl.killSumEnemyD = enemyKillD;
		ProjectDataControl.countAddEnemy = countAddEnemy;
		ProjectDataControl.weaponC = gMissileQuantity;
		ProjectDataControl.weaponD = laserQuantity;
		ProjectDataControl.weaponE = landmineQuantity;
		ProjectDataControl.weaponF = eShockQuantity;

        if (facebookObject != null) {
            facebookObject.SetActive(true);
        }
	}
	
	void AddDust(float v) {
		// Black overlay whose alpha CountHP raises as HP falls.
		dustObject.renderer.material.color = new Color(0f,0f,0f,v);
	}
	
	void EffectHit() {
		effectHit.SetActive(true);
	}



    public void TimeScaleUp() {
        // Works only for one fixed user name; each call changes the time scale by 0.5.
        if (ProjectDataControl.userName == "tester01") {
            Time.timeScale = Time.timeScale + 0.5f;
        }
    }

    public void TimeScaleDown() {
        if (ProjectDataControl.userName == "tester01") {
            Time.timeScale = Time.timeScale - 0.5f;
        }
    }

    public void TempFullHp() {
        if (ProjectDataControl.userName == "tester01") {
            // Restores HP to the armor value and redraws the panel without a hit effect.
            countHP = ProjectDataControl.playerArmor;
            CountHP(0);
        }
    }
}
