/*
 * Runs the car-selection screen. Start reads the saved car name from PlayerPrefs and turns it into
 * an index into cars. It fills that car's handling, speed and unlock text meshes and tweens the
 * car into view. Every ObserverCollider reports touches to processButtonsDown, which gives click
 * and punch feedback, and to processButtonsUp, which performs the action. Prev and next slide the
 * shown car out; iTween's oncomplete then calls getNextCar to bring the new one in, and
 * AnimationFinished re-enables navigation. Purchase, message and ad windows set isDisabled while
 * open. Picking an unlocked car sets selectedEnv from the selected level and loads the loading
 * scene.
 */
using UnityEngine;
using System.Xml.Serialization;
using System;
using UnityEngine.Advertisements;
public class carselection : MonoBehaviour
{
	/// <summary>
	/// Assigned the touched collider's name on every touch-up, including non-car buttons. It is
	/// written to PlayerPrefs only when an unlocked car is tapped.
	/// </summary>
	public static string selectedCar;
	/// <summary>
	/// Filled by goToGamePlay from levelselection.selectedLevel; createtrack reads it to choose
	/// boundaries, scenery, traffic and lane counts.
	/// </summary>
	public static string selectedEnv;
	/// <summary>
	/// Indexed by car number. Each car's GameObject name is the prefix both for its child text-mesh
	/// paths and for its game-dictionary keys.
	/// </summary>
	public GameObject[] cars; 
	/// <summary>
	/// The car that slides out during a prev or next move; it sits one index beside currentCar.
	/// </summary>
	int prevCar;
	int currentCar;
	/// <summary>
	/// Moves in step with currentCar and is the value checked against 0 and totalPlayerCars - 1
	/// when deciding whether prev or next may run.
	/// </summary>
	int carCount;
	TextMesh handlingValue,speedValue, unlockValue;
	public ObserverCollider []allColliders;
	public GameObject carLocked;
	public GameObject btnUnlock;
	public GameObject goBtns;
	public GameObject goMainBg;
	/// <summary>
	/// Set in Start and on each slide. AnimationFinished clears it when the incoming car's tween
	/// ends, so prev and next are ignored while a car is moving.
	/// </summary>
	bool isAnimationPlaying;
	/// <summary>
	/// True while a purchase, message, no-ads or ad window is open. It stops navigation and car
	/// picks in processButtonsUp and the punch effect in processButtonsDown.
	/// </summary>
	bool isDisabled;
	AudioSource auBtnClick,auSelection;
	public GameObject goLoading;
	bool videoDone;
	public Transform trbtnNext;
	public Transform trbtnPrev;
	void Awake(){
	}
	void Start ()
	{
		string sCarName = "";
		CommonFunctions.getPlayerData();
		prevCar = currentCar = carCount = 0;
		isDisabled = false;
		TextMesh tmTotalPointsText = GameObject.Find("totalpoints").GetComponentInChildren<TextMesh>();
		int totalPoints = PlayerPrefs.GetInt("TotalScore");
		tmTotalPointsText.text = totalPoints.ToString();
		foreach (ObserverCollider o in allColliders)
		{
			o.TouchDown += processButtonsDown;
			o.TouchUp += processButtonsUp;
		}
		auBtnClick = GameObject.Find("sounds/buttonclick").GetComponent<AudioSource>();
		auSelection = GameObject.Find("sounds/selection").GetComponent<AudioSource>();
		isAnimationPlaying = true;
		// With no saved car, "playercar00" is stored first, so both branches derive the index the
		// same way from the stored name.
		if (PlayerPrefs.HasKey("selectedCar")) {
			sCarName = PlayerPrefs.GetString("selectedCar");
			currentCar = carCount = CommonFunctions.getLevelNumber(sCarName,9);
			
		}
		else {
			PlayerPrefs.SetString("selectedCar","playercar00");
			sCarName = PlayerPrefs.GetString("selectedCar");
			currentCar = carCount = CommonFunctions.getLevelNumber(sCarName,9);
			
		}
		handlingValue = GameObject.Find(cars[currentCar].name +"/tmhandlingvalue").GetComponentInChildren<TextMesh>();
		speedValue = GameObject.Find(cars[currentCar].name +"/tmspeedvalue").GetComponentInChildren<TextMesh>();
		unlockValue = GameObject.Find(cars[currentCar].name +"/tmunlockvalue").GetComponentInChildren<TextMesh>();
		handlingValue.text = CommonFunctions.getGameDictionaryData(cars[currentCar].name + "handling");
		// The stored speed is shown doubled, so a dictionary value of "40" displays as "80";
		// int.Parse throws if the value is not numeric.
		speedValue.text = (int.Parse(CommonFunctions.getGameDictionaryData(cars[currentCar].name + "speed")) * 2).ToString();
		unlockValue.text = CommonFunctions.getGameDictionaryData(cars[currentCar].name + "unlockvalue");
		// iTween sends the oncomplete message to Camera.main's GameObject, which is how
		// AnimationFinished (and getNextCar and windowCancel below) get called.
		iTween.MoveTo(cars[currentCar],iTween.Hash("x",0,"time",0.5f,"easetype",iTween.EaseType.easeOutBack,"oncomplete","AnimationFinished","oncompletetarget",Camera.main.gameObject));
		iTween.ScaleTo(cars[currentCar], iTween.Hash("x",1,"y",1,"z",1,"time",0.5f,"easetype",iTween.EaseType.linear));
		Debug.Log(sCarName + "locked");
		// An unlocked car hides its points image and clears the unlock text, so only locked cars
		// show a price.
		if (CommonFunctions.getGameDictionaryData(sCarName + "locked") == "no") {
				GameObject.Find(sCarName +"/imgpoints").GetComponent<Renderer>().enabled = false;
				unlockValue.text = string.Empty;
		}
		setNextPrevBtns(currentCar);
	}

	public void processButtonsDown(ObserverTouch source)
	{
		string sButtonName = source.TouchCollider.name;
		// The click sound plays before the isDisabled check, so buttons still sound while a window
		// blocks them.
		CommonFunctions.PlaySound(auBtnClick);
		if(isDisabled)
			return;
		if(sButtonName == "buttonprev" || sButtonName == "buttonnext")
		{
			iTween.PunchScale(source.TouchCollider.gameObject, iTween.Hash("x",1.5f,"y",1.5f,"time",1f,"easetype",iTween.EaseType.linear));
		}
		else if(sButtonName == "buttonback")
		{
			iTween.PunchScale(source.TouchCollider.gameObject, iTween.Hash("x",1.5f,"y",1.5f,"z",0.45f,"time",1f,"easetype",iTween.EaseType.linear));
		}
		else if(sButtonName == "btnok" || sButtonName == "btncancel" )
		{	
			
		}
		else {
			iTween.PunchScale(source.TouchCollider.gameObject, iTween.Hash("x",1.5f,"y",1.5f,"time",1f,"easetype",iTween.EaseType.linear));
		}
	}
	/// <summary>
	/// Runs as the oncomplete of the purchase and message windows' closing tween. It re-shows the
	/// car that btnunlock hid. If the car is now unlocked (after btnok), it clears the price and
	/// enables the car's BoxCollider so a tap on the car can select it.
	/// </summary>
	void windowCancel()
	{
		cars[currentCar].SetActive(true);
		if(CommonFunctions.getGameDictionaryData(cars[currentCar].name + "locked") == "no")
		{
			GameObject.Find(cars[currentCar].name +"/imgpoints").GetComponent<Renderer>().enabled = false;
			unlockValue.text = string.Empty;
			GameObject.Find(cars[currentCar].name +"/" + cars[currentCar].name).GetComponent<BoxCollider>().enabled = true;	
		}
	}
	public void processButtonsUp(ObserverTouch source)
	{
		string sButtonName = source.TouchCollider.name;
		selectedCar = source.TouchCollider.name;
		int totalPoints;
		ShowOptions options;
		// Deducts the unlock cost without rechecking the balance; btnunlock opens this window only
		// when TotalScore covers the cost. For example, 500 points and a cost of 300 leave 200.
		if(sButtonName == "btnok")
		{
			totalPoints = PlayerPrefs.GetInt("TotalScore");
			totalPoints -= int.Parse(CommonFunctions.getGameDictionaryData(cars[currentCar].name + "unlockvalue"));
			PlayerPrefs.SetInt("TotalScore",totalPoints);
			GameObject.Find("totalpoints").GetComponentInChildren<TextMesh>().text = totalPoints.ToString();
			CommonFunctions.changeGameDictionary(cars[currentCar].name + "locked","no");
			isDisabled = false;
			iTween.MoveTo(GameObject.Find("windowpurchase"),iTween.Hash("y",25,"time",0.5f,"easetype",iTween.EaseType.linear,"oncomplete","windowCancel","oncompletetarget",Camera.main.gameObject));
		}
		else if(sButtonName == "btncancel")
		{
			isDisabled = false;
			iTween.MoveTo(GameObject.Find("windowpurchase"),iTween.Hash("y",25,"time",0.5f,"easetype",iTween.EaseType.linear,"oncomplete","windowCancel","oncompletetarget",Camera.main.gameObject));
			// y 0 and y -5.5 are the lock overlay's and unlock button's shown positions; btnunlock
			// and the slides move them to 15 and -15.
			iTween.MoveTo(carLocked,iTween.Hash("y",0,"time",0.7f,"easetype",iTween.EaseType.linear));
			iTween.MoveTo(btnUnlock,iTween.Hash("y",-5.5f,"time",0.7f,"easetype",iTween.EaseType.linear));
		}
		else if(sButtonName == "messageok")
		{
			isDisabled = false;
			iTween.MoveTo(GameObject.Find("windownpurchasemessage"),iTween.Hash("y",25,"time",0.5f,"easetype",iTween.EaseType.linear,"oncomplete","windowCancel","oncompletetarget",Camera.main.gameObject));
			iTween.MoveTo(carLocked,iTween.Hash("y",0,"time",0.7f,"easetype",iTween.EaseType.linear));
			iTween.MoveTo(btnUnlock,iTween.Hash("y",-5.5f,"time",0.7f,"easetype",iTween.EaseType.linear));
		}
		else if(sButtonName == "btnnoadscancel"){
			isDisabled = false;
			cars[currentCar].SetActive(true);
			btnUnlock.SetActive(true);
			carLocked.SetActive(true);
			iTween.MoveTo(GameObject.Find("windownoads"),iTween.Hash("y",25,"time",0.5f,"easetype",iTween.EaseType.easeOutBack));
		}

				else if (sButtonName == "btnFreePoints2") {
						// isDisabled stays true until HandleShowResult runs or, when no ad is
						// ready, until btnnoadscancel closes the no-ads window.
						isDisabled = true;
						if (Advertisement.IsReady ()) {
								options = new ShowOptions { resultCallback = HandleShowResult };
								Advertisement.Show (null, options);
						} else {
								iTween.MoveTo (GameObject.Find ("windownpurchasemessage"), iTween.Hash ("y", 25, "time", 0.5f, "easetype", iTween.EaseType.linear));
								iTween.MoveTo (GameObject.Find ("windownoads"), iTween.Hash ("y", 0, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
								iTween.MoveTo (carLocked, iTween.Hash ("y", 0, "time", 0.7f, "easetype", iTween.EaseType.linear));
								iTween.MoveTo (btnUnlock, iTween.Hash ("y", -5.5f, "time", 0.7f, "easetype", iTween.EaseType.linear));
						}
				}

		// The chain above handles window buttons even while disabled; everything below runs only
		// with no window open.
		if(isDisabled)
			return;
		if(sButtonName == "buttonback")
		{
			mainmenu.gameStatus = mainmenu.GameStatus.levelsel;
						UnityEngine.SceneManagement.SceneManager.LoadScene("loading");
		}
		else if(sButtonName == "buttonprev" && !isAnimationPlaying && carCount >0 )
		{
			iTween.MoveTo(carLocked,iTween.Hash("y",15,"time",0.3f,"easetype",iTween.EaseType.linear));
			iTween.MoveTo(btnUnlock,iTween.Hash("y",-15,"time",0.3f,"easetype",iTween.EaseType.linear));
			if(carCount > 0)
			{
				carCount--;
				currentCar = carCount;
				prevCar = currentCar + 1;
			}
			iTween.MoveTo(cars[prevCar],iTween.Hash("x",25,"time",0.5f,"easetype",iTween.EaseType.easeInBack,"oncomplete","getNextCar","oncompleteparams",currentCar,"oncompletetarget",Camera.main.gameObject));
			iTween.ScaleTo(cars[prevCar],iTween.Hash("x",0,"y",0,"time",0.5f,"easetype",iTween.EaseType.linear));
			isAnimationPlaying = true;
		}
		else if(sButtonName == "buttonnext" && !isAnimationPlaying && carCount < CommonFunctions.totalPlayerCars - 1)
		{
			iTween.MoveTo(carLocked,iTween.Hash("y",15,"time",0.3f,"easetype",iTween.EaseType.linear));
			iTween.MoveTo(btnUnlock,iTween.Hash("y",-15,"time",0.3f,"easetype",iTween.EaseType.linear));
			if(carCount < CommonFunctions.totalPlayerCars - 1)
			{
				carCount++;
				currentCar = carCount;
				prevCar = currentCar - 1;
			}
			iTween.MoveTo(cars[prevCar],iTween.Hash("x",-25,"time",0.5f,"easetype",iTween.EaseType.easeInBack,"oncomplete","getNextCar","oncompleteparams",currentCar,"oncompletetarget",Camera.main.gameObject));
			iTween.ScaleTo(cars[prevCar],iTween.Hash("x",0,"y",0,"time",0.5f,"easetype",iTween.EaseType.linear));
			isAnimationPlaying = true;
		}
		else if(sButtonName == "btnunlock"){
			// The car is hidden while either window shows. The message window opens when points
			// fall short. Otherwise the purchase window shows the totals, for example 500 and 300
			// giving "Points after unlock: 200".
			isDisabled = true;
			cars[currentCar].SetActive(false);
			if(PlayerPrefs.GetInt("TotalScore") < int.Parse(CommonFunctions.getGameDictionaryData(cars[currentCar].name + "unlockvalue")))
			{
				iTween.MoveTo(GameObject.Find("windownpurchasemessage"),iTween.Hash("y",0,"time",0.5f,"easetype",iTween.EaseType.easeOutBack));
			}
			else
			{
				GameObject.Find("windowpurchase/tmTotalPoints").GetComponentInChildren<TextMesh>().text = "Total Points: " + PlayerPrefs.GetInt("TotalScore");
				GameObject.Find("windowpurchase/tmunlockvalue").GetComponentInChildren<TextMesh>().text = "Unlock Points: " + CommonFunctions.getGameDictionaryData(cars[currentCar].name + "unlockvalue");
				GameObject.Find("windowpurchase/tmpointsafterunlock").GetComponentInChildren<TextMesh>().text = "Points after unlock: " + (PlayerPrefs.GetInt("TotalScore")-int.Parse(CommonFunctions.getGameDictionaryData(cars[currentCar].name + "unlockvalue")));
				iTween.MoveTo(GameObject.Find("windowpurchase"),iTween.Hash("y",0,"time",0.5f,"easetype",iTween.EaseType.easeOutBack));
			}
			iTween.MoveTo(carLocked,iTween.Hash("y",15,"time",0.3f,"easetype",iTween.EaseType.linear));
			iTween.MoveTo(btnUnlock,iTween.Hash("y",-15,"time",0.3f,"easetype",iTween.EaseType.linear));
		}
		else if(sButtonName == "btnFreePoints")
		{
			// With an ad ready, HandleShowResult re-enables input after it plays. Otherwise the
			// car, lock overlay and unlock button are hidden behind the no-ads window.
			isDisabled = true;
			if(Advertisement.IsReady())
			{
				options = new ShowOptions { resultCallback = HandleShowResult };
				Advertisement.Show(null, options);
			}
			else{
				cars[currentCar].SetActive(false);
				btnUnlock.SetActive(false);
				carLocked.SetActive(false);
				iTween.MoveTo(GameObject.Find("windownoads"),iTween.Hash("y",0,"time",0.5f,"easetype",iTween.EaseType.easeOutBack));
			}
			
		}
		else if(sButtonName.Contains("playercar") && CommonFunctions.getGameDictionaryData(sButtonName + "locked") == "no")
		{
			goBtns.SetActive (false);
			PlayerPrefs.SetString("selectedCar",selectedCar);
			goToGamePlay();
		}
	}

	void Update ()
	{
	}
	/// <summary>
	/// Adds to the TotalScore PlayerPrefs value and refreshes the on-screen total.
	/// </summary>
	public void AddPoints(int amount)
	{
		int totalPoints = PlayerPrefs.GetInt("TotalScore") + amount;	
		PlayerPrefs.SetInt("TotalScore",totalPoints);
		GameObject.Find("totalpoints").GetComponentInChildren<TextMesh>().text = totalPoints.ToString();
	}
	void AnimationFinished(){
		isAnimationPlaying = false;
	}
	/// <summary>
	/// Called by iTween with the new index. The points image is hidden and the price cleared first,
	/// then shown again for a locked car along with the lock overlay. currentCar equals carNumber
	/// here, because navigation is blocked until this car's tween finishes.
	/// </summary>
	void getNextCar(int carNumber){
		string vehicleName = cars[carNumber].name;
		iTween.MoveTo(cars[carNumber],iTween.Hash("x",0,"time",0.5f,"easetype",iTween.EaseType.easeOutBack,"oncomplete","AnimationFinished","oncompletetarget",Camera.main.gameObject));
		iTween.ScaleTo(cars[carNumber], iTween.Hash("x",1,"y",1,"time",0.5f,"easetype",iTween.EaseType.linear));
		handlingValue = GameObject.Find(vehicleName +"/tmhandlingvalue").GetComponentInChildren<TextMesh>();
		speedValue = GameObject.Find(vehicleName +"/tmspeedvalue").GetComponentInChildren<TextMesh>();
		unlockValue = GameObject.Find(cars[currentCar].name +"/tmunlockvalue").GetComponentInChildren<TextMesh>();
		GameObject.Find(vehicleName +"/imgpoints").GetComponent<Renderer>().enabled = false;
		unlockValue.text = string.Empty;
		if(CommonFunctions.getGameDictionaryData(vehicleName + "locked") == "yes")
		{
			iTween.MoveTo(carLocked,iTween.Hash("y",0,"time",0.7f,"easetype",iTween.EaseType.linear));
			iTween.MoveTo(btnUnlock,iTween.Hash("y",-5.5f,"time",0.7f,"easetype",iTween.EaseType.linear));
			GameObject.Find(vehicleName +"/" + vehicleName).GetComponent<BoxCollider>().enabled = false;	
			unlockValue.text = CommonFunctions.getGameDictionaryData(vehicleName + "unlockvalue");
			GameObject.Find(vehicleName +"/imgpoints").GetComponent<Renderer>().enabled = true;
		}

		handlingValue.text = CommonFunctions.getGameDictionaryData(vehicleName + "handling");
		speedValue.text = (int.Parse(CommonFunctions.getGameDictionaryData(cars[currentCar].name + "speed")) * 2).ToString();
		setNextPrevBtns(currentCar);
	}
	/// <summary>
	/// Level names not listed leave selectedEnv at its previous value.
	/// </summary>
	void goToGamePlay() {
		if(levelselection.selectedLevel == "level1" || levelselection.selectedLevel == "level8" || levelselection.selectedLevel == "level12")
		{
			selectedEnv = "city";
		}	
		else if(levelselection.selectedLevel == "level2" || levelselection.selectedLevel == "level5" || levelselection.selectedLevel == "level10" || levelselection.selectedLevel == "level15")
		{
			selectedEnv = "jungle";
		}
		else if(levelselection.selectedLevel == "level3" || levelselection.selectedLevel == "level7"|| levelselection.selectedLevel == "level14")
		{
			selectedEnv = "bridge";
		}
		else if(levelselection.selectedLevel == "level4" || levelselection.selectedLevel == "level9"|| levelselection.selectedLevel == "level13")
		{
			selectedEnv = "snow";
		}
		else if(levelselection.selectedLevel == "level6" || levelselection.selectedLevel == "level11" || levelselection.selectedLevel == "level16")
		{
			selectedEnv = "dry";
		}
		mainmenu.gameStatus = mainmenu.GameStatus.gameplay;
				UnityEngine.SceneManagement.SceneManager.LoadScene("loading");
	}

	/// <summary>
	/// Hides prev on the first car and next on the last; for example, with totalPlayerCars 5, index
	/// 4 hides next.
	/// </summary>
	void setNextPrevBtns(int pgNo)
	{
		if(pgNo == 0)
		{
			trbtnPrev.gameObject.SetActive(false);
			trbtnNext.gameObject.SetActive(true);
		}
		else if(pgNo == CommonFunctions.totalPlayerCars-1)
		{
			trbtnPrev.gameObject.SetActive(true);
			trbtnNext.gameObject.SetActive(false);
		}
		else
		{
			trbtnPrev.gameObject.SetActive(true);
			trbtnNext.gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Only a finished ad adds 100 points; skipped or failed ads just re-enable input.
	/// </summary>
	void HandleShowResult (ShowResult result)
	{
		Debug.Log ("Done : " + result);
		if (result == ShowResult.Finished) {
			AddPoints (100);
		}
		isDisabled = false;
	}
}
