/*
 * Runs one race for the player's car: Awake reads the level's time and distance and the chosen
 * car's handling and top speed from the game dictionary, and places the finish line; Start resets
 * the shared static flags and runs a countdown coroutine. When the countdown's camera tween
 * finishes, startGame clears isCountDown, which lets Update (speed and tilt steering), FixedUpdate
 * (forward motion) and LateUpdate (timer and HUD) begin to work. Tagged triggers drive the rest:
 * crashes start blinking and camera shake, pickups add points or time, and the finish line saves
 * the score and unlocks the next level. The static isGameOver, isLevelCleared and
 * gameplayUI.isGamePaused flags gate every per-frame method.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class carscript : MonoBehaviour {
	
	private float translation;
	private float carTurnAngle;
	/// <summary>
	/// Yaw limit used this frame: carTurnAngle on the road, 10 once the car is past roadBoundary.
	/// </summary>
	private float turnAngle;
	public static float carMaxSpeed;
	/// <summary>
	/// Static, so the value outlives a scene reload; Start sets it back to 20 before each race.
	/// </summary>
	public static float carSpeed = 0; 
	private Transform carTransform;	
	/// <summary>
	/// Never assigned here, so it stays 0 and accel1 stays at oldAccel1.
	/// </summary>
	private float biasFraction;
	private float roadBoundary;
	
	private Vector3 accel1;
	private Vector3 oldAccel1;
	private Vector3 accel2;
	private Vector3 oldAccel2;
	
	private GameObject goSnow;
	private float speedBooster;
	
	private bool isBlinking =false;
	private float BlinkingStartTime = 0.0f;
	private float BlinkingEndTime = 2f;
	/// <summary>
	/// Seconds of blinking so far; its remainder modulo 0.5 decides whether the renderers show.
	/// </summary>
	private float flickerReset = 0; //used for car flickering
	private Renderer[] carRenderers;
	private int carLifes ;
	public static bool isGameOver ;
	public static bool isLevelCleared;
	private bool isCameraShaking = false;
	/// <summary>
	/// LevelTime counts down by half of real time in LateUpdate, so 30 means about 60 real seconds.
	/// </summary>
	private float LevelTime, LevelDistance;
	private bool isCountDown = true;

	public static bool isLevelUnlocked;
	private int collectedPoints = 0;
	private TextMesh textTime,textSpeed,textPoints,textCountDown;
	private float countDown;

	//audio sources
	
	AudioSource auCarRun, auCollect, auCountDown, auBtnClick, auVroom, auBG;
	AudioSource auCarCrash, auAirPlane,auLevelCleared, auGameOver, auTimeOut;
	AudioSource auThree, auTwo, auOne, auGo;
	public gameplayUI objGamePlay;

	void Awake() {
		
		// The level's time limit is reduced by a global variation before the countdown starts.
		LevelTime = float.Parse(CommonFunctions.getGameDictionaryData(levelselection.selectedLevel + "_time")) - levelselection.globalTimerVariation;
		LevelDistance = float.Parse(CommonFunctions.getGameDictionaryData(levelselection.selectedLevel + "_distance"));
		
		// Handling is scaled to degrees, so handling 2 gives a 40 degree yaw at full sideways
		// tilt.
		carTurnAngle = float.Parse(CommonFunctions.getGameDictionaryData(carselection.selectedCar + "handling")) * 20;
		carMaxSpeed = float.Parse(CommonFunctions.getGameDictionaryData(carselection.selectedCar + "speed"));

		GameObject finishLine = Instantiate(Resources.Load("prefabs/finishline"),new Vector3(0,0.5f,LevelDistance), Quaternion.identity) as GameObject;
		finishLine.name = "finishline";

		// The "city" and "jungle" scenes keep the prefab's own scale.
		switch(carselection.selectedEnv) {
			case "bridge":
				finishLine.transform.localScale = new Vector3(12.25f,0.1f,6);
			break;
			case "dry":
				finishLine.transform.localScale = new Vector3(11,0.1f,6);
			break;
			case "snow":
				finishLine.transform.localScale = new Vector3(16.3f,0.1f,6);
			break;
			
		}
	}

	// Use this for initialization
	void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// The flags are static, so they must be reset here, or a previous game-over or clear would
		// freeze this race.
		isCountDown = true;
		countDown = 3f;
		isGameOver = false;
		isCameraShaking = false;
		isLevelCleared = false;
		gameplayUI.isGamePaused = false;

		speedBooster = float.Parse(CommonFunctions.getGameDictionaryData(carselection.selectedCar + "speedbuster"));

		textCountDown = GameObject.Find("countdown").GetComponent<TextMesh>();
		textTime = GameObject.Find("gameplayUI/disp/time").GetComponent<TextMesh>();
		textSpeed = GameObject.Find("gameplayUI/disp/speed").GetComponent<TextMesh>();
		textPoints = GameObject.Find("gameplayUI/disp/points").GetComponent<TextMesh>();

		auCarRun = GameObject.Find("scenesounds/snd_carrun").GetComponent<AudioSource>();
		auCollect = GameObject.Find("scenesounds/snd_collect").GetComponent<AudioSource>();
		auBtnClick = GameObject.Find("scenesounds/snd_btnclick").GetComponent<AudioSource>();
		// The integer Random.Range excludes its upper bound, so this picks snd_bg1 or snd_bg2.
		auBG = GameObject.Find("scenesounds/snd_bg" + Random.Range(1,3).ToString()).GetComponent<AudioSource>();
		auCarCrash = GameObject.Find("scenesounds/snd_carcrash").GetComponent<AudioSource>();
		auLevelCleared = GameObject.Find("scenesounds/snd_levelcleared").GetComponent<AudioSource>();
		auVroom = GameObject.Find("scenesounds/snd_vroom").GetComponent<AudioSource>();
		auGameOver = GameObject.Find("scenesounds/snd_gameover").GetComponent<AudioSource>();
		auTimeOut = GameObject.Find("scenesounds/snd_timeout").GetComponent<AudioSource>();
		auThree = GameObject.Find("scenesounds/snd_three").GetComponent<AudioSource>();
		auTwo = GameObject.Find("scenesounds/snd_two").GetComponent<AudioSource>();
		auOne = GameObject.Find("scenesounds/snd_one").GetComponent<AudioSource>();
		auGo = GameObject.Find("scenesounds/snd_go").GetComponent<AudioSource>();

		// Half-width of the drivable road for each scene; Update clamps the car's x to plus or
		// minus this value.
		switch(carselection.selectedEnv) {
			case "bridge":
				roadBoundary = 3.5f;
			break;
			case "city":
				roadBoundary = 7.6f;
			break;
			case "dry":
				roadBoundary = 4.5f;
			break;
			case "snow":
				roadBoundary = 5.6f;
			break;
			case "jungle":
				roadBoundary = 6.5f;
			break;
		}

		carSpeed = 20f;
		carTransform = gameObject.transform;
		
		if(carselection.selectedEnv == "snow")
			goSnow = GameObject.Find("Snow");
		else if(carselection.selectedEnv == "jungle")
			goSnow = GameObject.Find("Rain");
		
		carRenderers = gameObject.GetComponentsInChildren<Renderer> ();

		// One time bonus is placed three quarters of the way to the finish, at a random x between
		// -4.5 and 4.5.
		GameObject.Instantiate(Resources.Load("prefabs/collectibles/collectibles_timepower"),new Vector3(Random.Range(-4.5f,4.5f),0,LevelDistance * 0.75f), Quaternion.identity);		
		
		StartCoroutine("startCountDown");
		CommonFunctions.PlaySound(auCarRun);

		objGamePlay = GameObject.Find("scripts").GetComponent<gameplayUI>();
	}

	/// <summary>
	/// Each step tweens the label from zero width to full width in 0.4 s and holds it for 1 s. The
	/// sound for the next step plays before its label is reset and shown. After "GO" the camera
	/// moves and rotates, and only its oncomplete callback, startGame, starts the race.
	/// </summary>
	IEnumerator startCountDown() {
		GameObject objCountDown = GameObject.Find("countdown");
		
		iTween.ScaleTo (objCountDown, 
                          iTween.Hash ("x", 1, "time", 0.4f, "easetype", iTween.EaseType.linear ) );
		textCountDown.text = "Get Ready";
		objCountDown.GetComponent<Renderer>().material.color = Color.yellow;
		yield return new WaitForSeconds(1);
		CommonFunctions.PlaySound(auThree);
		objCountDown.transform.localScale = new Vector3(0,1,1);
		
		iTween.ScaleTo (objCountDown, 
                          iTween.Hash ("x", 1, "time", 0.4f, "easetype", iTween.EaseType.linear ) );
		textCountDown.text = "3";
		objCountDown.GetComponent<Renderer>().material.color = Color.red;
		yield return new WaitForSeconds(1);
		CommonFunctions.PlaySound(auTwo);
		objCountDown.transform.localScale = new Vector3(0,1,1);
		
		iTween.ScaleTo (objCountDown, 
                          iTween.Hash ("x", 1, "time", 0.4f, "easetype", iTween.EaseType.linear ) );
		textCountDown.text = "2";
		yield return new WaitForSeconds(1);
		CommonFunctions.PlaySound(auOne);
		objCountDown.transform.localScale = new Vector3(0,1,1);
		
		iTween.ScaleTo (objCountDown, 
                          iTween.Hash ("x", 1, "time", 0.4f, "easetype", iTween.EaseType.linear ) );
		textCountDown.text = "1";
		yield return new WaitForSeconds(1);
		CommonFunctions.PlaySound(auGo);
		objCountDown.transform.localScale = new Vector3(0,1,1);
		
		iTween.ScaleTo (objCountDown, 
                          iTween.Hash ("x", 1, "time", 0.4f, "easetype", iTween.EaseType.linear ) );
		textCountDown.text = "GO";
		objCountDown.GetComponent<Renderer>().material.color = Color.green;
		yield return new WaitForSeconds(1);
		CommonFunctions.PlaySound(auVroom);
		
		Destroy(objCountDown);

		iTween.MoveTo (Camera.main.gameObject, 
                          iTween.Hash ("y", 10, "z", 190, "time", 1f, "easetype",  iTween.EaseType.easeInQuint )  );
		iTween.RotateTo (Camera.main.gameObject, 
                          iTween.Hash ("x", 15f, "time", 1f, "easetype",  iTween.EaseType.easeInQuint, "oncomplete","startGame","oncompletetarget",gameObject )  );
	}

	/// <summary>
	/// Ends the countdown phase: the follow camera takes over and isCountDown goes false, so
	/// Update, FixedUpdate and LateUpdate stop returning early.
	/// </summary>
	void startGame() {
		Camera.main.GetComponent<Smoothfollow> ().enabled = true;
		isCountDown = false;
		CommonFunctions.PlaySound(auBG);
		GameObject.Find("gameplayUI/PauseButton1").SetActiveRecursively(true);
	}

	void setLevelDefaults(string level) {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// Pausing, the countdown and either end state all stop steering, acceleration and
		// blinking.
		if (isGameOver || isLevelCleared || gameplayUI.isGamePaused || isCountDown )
			return;

		if(isCameraShaking)
			CameraShake(Camera.main.gameObject);
		
		// Speed rises by speedBooster every frame, not every second, and is capped at carMaxSpeed.
		// With a booster of 0.1, going from 20 to 40 takes 200 frames.
		if (carSpeed <= carMaxSpeed)
		{
			carSpeed += speedBooster;
		
			if(carSpeed >= carMaxSpeed)
				carSpeed = carMaxSpeed;
		}
		
		// Outside the road the yaw is limited to 10 degrees, so the car cannot keep turning
		// outward at full handling.
		if(carTransform.position.x > roadBoundary ||carTransform.position.x < -roadBoundary) {
			turnAngle = 10;
		} else {
			turnAngle = carTurnAngle;
		}
		// Steering is a yaw set from sideways tilt. Because FixedUpdate moves the car along its
		// local z axis, this yaw turns into sideways drift. A tilt of 0.3 with carTurnAngle 40
		// gives 12 degrees.
		carTransform.eulerAngles = new Vector3(0, Input.acceleration.normalized.x * turnAngle, 0);
		accel1 = Vector3.Lerp (oldAccel1, Input.acceleration * -70, biasFraction);
		oldAccel1 = accel1;
		
		// Clamping after the rotation keeps the car inside the road even when the drift has pushed
		// it past the edge.
		if (carTransform.position.x > roadBoundary) {
			carTransform.position = new Vector3(roadBoundary, carTransform.position.y, carTransform.position.z);
		}
		if (carTransform.position.x < -roadBoundary) {
			carTransform.position = new Vector3(-roadBoundary, carTransform.position.y, carTransform.position.z);
		}
		
		// Tilt of 60% or more, or a slight tilt under 5%, cancels the yaw. So the car only turns
		// when the tilt is between 5% and 60% of the normalized vector.
		if(Input.acceleration.normalized.x * 100 >= 60 || (Input.acceleration.normalized.x * 100 > 0 && Input.acceleration.normalized.x * 100<5))
		{
			carTransform.eulerAngles = new Vector3(0, 0, 0);
		}
		
		if(Input.acceleration.normalized.x * 100 <= -60 || (Input.acceleration.normalized.x * 100 < 0 && Input.acceleration.normalized.x * 100>-5))
		{
			carTransform.eulerAngles = new Vector3(0, 0, 0);
		}

		if (Input.GetKey("left")) {
			carTransform.position = new Vector3(4f, carTransform.position.y, carTransform.position.z);
		}
		if (Input.GetKey("right")) {
			carTransform.position = new Vector3(-4f, carTransform.position.y, carTransform.position.z);
		}
		if (isBlinking) {
						flickerReset += Time.deltaTime;
						foreach (Renderer rend in carRenderers) {
								// Renderers are hidden during the first 0.125 s of each 0.5 s. At
								// 0.1 s, 0.1 - 0.125 floors to -1, so the car is hidden; at 0.3 s,
								// 0.175 floors to 0, so it is visible.
								rend.enabled = (Mathf.Floor (flickerReset % .5f - .125f) < 0) ? false : true;
						}
						BlinkingStartTime += Time.deltaTime;
				} 
		// After 2 s of blinking, the counters reset and every renderer is turned back on. This
		// ends the window in which car crashes are ignored.
		if (BlinkingStartTime >= BlinkingEndTime) {
						
			flickerReset = 0;
			BlinkingStartTime = 0.0f;
			isBlinking = false;
			StopBlinking (); 
		
				}
		
		
	}

	void StopBlinking() {
		foreach (Renderer rend in carRenderers) {
			rend.enabled = true;
			}

		}

	/// <summary>
	/// The shake lasts 1 s; Update calls CameraShake every frame until the Invoke clears the flag.
	/// </summary>
	void StartCameraShaking() {
		isCameraShaking = true;
		Invoke("StopCameraShaking",1f);
	}
	void StopCameraShaking() {
		isCameraShaking = false;
	}

	private void CameraShake(GameObject objCam) {
		Vector3 pos = objCam.transform.position;
		// This sets the camera's x to an absolute random value within 0.2 of zero, not an offset
		// from its current x.
		pos.x = Random.Range(-0.2f,0.2f);
		objCam.transform.position = pos;
	}

	/// <summary>
	/// This method does not check isLevelCleared, so the car keeps driving forward after it crosses
	/// the finish line.
	/// </summary>
	void FixedUpdate() {
		if(isGameOver || gameplayUI.isGamePaused || isCountDown)
			return;
		translation = Time.deltaTime * carSpeed;
		carTransform.Translate(0, 0, -translation);
	}

	void LateUpdate() {

		if(isGameOver || isLevelCleared || gameplayUI.isGamePaused || isCountDown) 
			return;

		// Above 60 the shown number is the remainder after dividing by 120; otherwise it is the
		// remainder after dividing by 60. A value of 75.4 shows "75".
		if(LevelTime > 60)
			textTime.text = Mathf.Floor(LevelTime - (Mathf.Floor(LevelTime / 120)*120)).ToString();
		else 
			textTime.text = Mathf.Floor(LevelTime - (Mathf.Floor(LevelTime / 60)*60)).ToString();
		
		// The HUD shows twice the internal speed, so 20 is displayed as 40.
		textSpeed.text = Mathf.Floor(carSpeed*2).ToString();

		LevelTime -= Time.deltaTime/2;

		// In the last ten units the label turns red, and a punch tween starts every frame. Each
		// tween plays the time-out sound through playtimeout when it completes.
		if(LevelTime < 11 && LevelTime > 1) {
			
			textTime.GetComponent<Renderer>().material.color = Color.red;

			iTween.PunchScale(GameObject.Find("gameplayUI/disp/time"), 
                              iTween.Hash("x", 0.5f, "y", 0.5f, "z", 0.5f, "time", 1f, "easetype", iTween.EaseType.linear, "oncomplete", "playtimeout", "oncompletetarget", gameObject));
		}

		
		// Setting isGameOver makes LateUpdate return early from the next frame on, so the failure
		// runs only once.
		if (LevelTime <= 0 && !isLevelCleared) {

			objGamePlay.showLevelFailed();
			gameObject.GetComponent<Collider>().enabled = false;
			isGameOver = true;
			CommonFunctions.PlaySound(auGameOver);

			StartCoroutine(showFullScreenAd());
		}
	}

	/// <summary>
	/// Delays the ad by 2 s so the result screen and sound come first.
	/// </summary>
	IEnumerator showFullScreenAd() {
		yield return new WaitForSeconds(2);
		CommonFunctions.showTurnAds();
	}

	void playtimeout() {
		CommonFunctions.PlaySound(auTimeOut);
	}

	/// <summary>
	/// int.Parse throws on any value that is not a number.
	/// </summary>
	void addPoints(string points){
		collectedPoints += int.Parse(points);
	}

	void OnTriggerEnter(Collider collision) { //THIS IS WHAT HAPPENS WHEN YOUR CAR COLLIDES WITH SOMETHING

		Transform playerTransform = collision.gameObject.transform;

		string tname = collision.gameObject.tag;

		// Crashes with cars on the track are ignored while blinking, which gives 2 s of immunity
		// after each hit.
		if( tname.Contains("carontrack") && !isBlinking) {
			float angleY = 0;

			CommonFunctions.PlaySound(auCarCrash);

			// The struck car is turned to 160 or 200 degrees depending on its lane tag. Any other
			// "carontrack" tag leaves it facing 0.
			if ( tname == "carontrack_left" )
				angleY = 160f;
			else if ( tname == "carontrack_right" )
				angleY = 200f;

			StartCameraShaking();
			// A crash drops the speed back to the starting 20, so the car must build up again at
			// speedBooster per frame.
			carSpeed = 20f;

			// The integer Random.Range gives 1 to 4, so exactly one of the four explosion prefabs
			// spawns.
			int iRan = Random.Range(1,5);

			if (iRan == 1) {
				Instantiate(Resources.Load("prefabs/explosions/carcollision"),
				            new Vector3(playerTransform.position.x,transform.position.y + 2,playerTransform.position.z - 4),
				            Quaternion.identity);
			} else if(iRan == 2) {
				Instantiate(Resources.Load("prefabs/explosions/carcollision1"),
				            new Vector3(playerTransform.position.x,transform.position.y + 2,playerTransform.position.z - 4),
				            Quaternion.identity);
			} else if(iRan == 3) {
				Instantiate(Resources.Load("prefabs/explosions/carcollision2"),
				            new Vector3(playerTransform.position.x,transform.position.y + 2,playerTransform.position.z - 4),
				            Quaternion.identity);
			} else if(iRan == 4) {
				Instantiate(Resources.Load("prefabs/explosions/carcollision3"),
				            new Vector3(playerTransform.position.x,transform.position.y + 2,playerTransform.position.z - 4),
				            Quaternion.identity);
			}
			playerTransform.eulerAngles = new Vector3 (0, angleY, 0);
			// The struck car is moved 20 units along its new heading.
			playerTransform.Translate(0, 0, 20);
			isBlinking = true;
			
				} else if (tname.Contains("collect") ) {
						
						// Any tag containing "collect" plays the sound and flies away, but only
						// collect_50 and collect_100 add points, read from per-level dictionary
						// keys.
						string points = string.Empty;
			
						CommonFunctions.PlaySound(auCollect);

						if( tname == "collect_50" ) {

							points = CommonFunctions.getGameDictionaryData(levelselection.selectedLevel + "_collectible1points");
							collectedPoints+=int.Parse( points );

							} else if( tname == "collect_100" ) {
						 
							points = CommonFunctions.getGameDictionaryData(levelselection.selectedLevel + "_collectible2points");
							collectedPoints+=int.Parse( points );
						 }

						iTween.MoveTo (collision.gameObject, 
                          iTween.Hash ("x", 0, "y", 20, "z", playerTransform.position.z - 20, "time", 0.5f, "easetype",  iTween.EaseType.linear )  );

						textPoints.text = collectedPoints.ToString();

						iTween.PunchScale(GameObject.Find("gameplayUI/disp/points"), 
                              iTween.Hash("x", 0.5f, "y", 0.5f, "z", 0.5f, "time", 1f, "easetype", iTween.EaseType.linear));

			} else if(tname == "timepower") {

				CommonFunctions.PlaySound(auCollect);

				// A time pickup adds 5 units, which is about 10 real seconds because the timer
				// runs at half speed.
				LevelTime += 5f;

				iTween.MoveTo (collision.gameObject, 
                          iTween.Hash ("x", 0, "y", 20, "z", playerTransform.position.z - 20, "time", 0.2f, "easetype",  iTween.EaseType.linear )  );

			} else if(tname == "finishline") {

				StartCoroutine(showFullScreenAd());

				isLevelCleared = true;

				CommonFunctions.PlaySound(auLevelCleared);
				
				// When the level number from getLevelNumber is below totalLevels, the next level
				// is unlocked. Otherwise the fixed level16 key is unlocked.
				if(CommonFunctions.getLevelNumber(levelselection.selectedLevel,5) < CommonFunctions.totalLevels) {
					
					CommonFunctions.changeGameDictionary("level" + (CommonFunctions.getLevelNumber(levelselection.selectedLevel,5) + 1) + "_locked","no");

				} else {

					CommonFunctions.changeGameDictionary("level16_locked","no");
				}
								
				// The saved total adds this run's points and the level's finish-line bonus. The
				// "Level Score" text shows collectedPoints alone, without the bonus.
				PlayerPrefs.SetInt("TotalScore",(PlayerPrefs.GetInt("TotalScore") +
				                                 collectedPoints + 
				                                 int.Parse(CommonFunctions.getGameDictionaryData(levelselection.selectedLevel + "_finishlinebonus"))) );



				GameObject.Find("levelcleared/levelscore").GetComponent<TextMesh>().text = "Level Score: " + collectedPoints.ToString();
				GameObject.Find("levelcleared/totalscore").GetComponent<TextMesh>().text = "Total Score: " + PlayerPrefs.GetInt("TotalScore").ToString();
				Camera.main.GetComponent<Smoothfollow> ().enabled = false;
				// Disabling the collider stops any further triggers once the level is cleared.
				gameObject.GetComponent<Collider>().enabled = false;
				 
				if (Application.platform == RuntimePlatform.Android) {
					
					// The leaderboard gets the running total from PlayerPrefs, not just this
					// level's score.
					GooglePlayManager.Instance.SubmitScoreById(CommonFunctions.LeaderBoardID , PlayerPrefs.GetInt("TotalScore"));
				}
				
				//Let's call the function defined in the other script
				objGamePlay.showLevelCleared();
			}
		}
}
