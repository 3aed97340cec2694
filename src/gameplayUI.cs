/*
 * Drives the in-game overlay menus. It subscribes to touch events from every collider in
 * allColliders, plays a click sound and a punch animation on press, and acts on release according
 * to the touched object's name. Menus are shown or hidden by tweening their y position, and the
 * shared disabled object is activated while a menu is up. Scene changes go through the loading
 * scene, after mainmenu.gameStatus is set to say where to land.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

public class gameplayUI : MonoBehaviour {

	/// <summary>
	/// Each entry's TouchDown and TouchUp events are wired to the handlers in Start.
	/// </summary>
	public ObserverCollider[] allColliders;

	private GameObject pauseMenu;
	private GameObject gameOverMenu;
	private GameObject levelClearedMenu;
	private GameObject gameCompleted;

	private GameObject disabled;

	private GameObject goDisp;
	private GameObject goPause;

	/// <summary>
	/// Added to carscript.carSpeed on each speed-up tap. It is read in Start from game data keyed
	/// by the selected car name plus a suffix, so a non-numeric value makes float.Parse throw.
	/// </summary>
	private float speedBooster;

	private AudioSource auBtnClick;

	/// <summary>
	/// Static so other scripts can read the pause state without a reference. It is set on pause and
	/// cleared by doResume or by a restart.
	/// </summary>
	public static bool isGamePaused = false;
	public static bool isToMenu = false;

	void Awake()
	{
	}

	// Use this for initialization
	void Start () {
		// Keeps the screen awake during play.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		for (int i = 0; i < allColliders.Length; i++)
		{
			allColliders[i].TouchDown += processButtonsDown;
			allColliders[i].TouchUp += processButtonsUp;
		}

		auBtnClick = GameObject.Find ("scenesounds/snd_btnclick").GetComponent<AudioSource> ();
		disabled = GameObject.Find ("disabled");
		goDisp = GameObject.Find ("gameplayUI/disp");
		goPause = GameObject.Find ("gameplayUI/PauseButton1");
		pauseMenu = GameObject.Find ("pausemenu");
		gameOverMenu = GameObject.Find ("gameover");
		levelClearedMenu = GameObject.Find ("levelcleared");
		gameCompleted = GameObject.Find ("gamecompleted");

		speedBooster = float.Parse (CommonFunctions.getGameDictionaryData (carselection.selectedCar + "speedbuster"));

		// Starts hidden and is shown whenever a menu slides in.
		disabled.SetActive(false);

	}

	public void processButtonsDown(ObserverTouch source)
	{
		string whichButton = source.TouchCollider.name;
		// Touches on the disabled object itself are ignored, so it gets no sound or animation.
		if (whichButton == "disabled") return;
		CommonFunctions.PlaySound (auBtnClick);
		iTween.PunchScale (source.TouchCollider.gameObject, iTween.Hash ("x", 1.5f, "y", 1.5f, "time", 1.5f, "easetype", iTween.EaseType.linear));
	}

	public void processButtonsUp(ObserverTouch source)
	{
		string whichButton = source.TouchCollider.name;
		if (whichButton == "disabled") return;
		switch (whichButton) {
		case "PauseButton":
			// Pausing is refused once the round has ended, so the pause menu cannot slide over the
			// result menus.
			if (carscript.isGameOver || carscript.isLevelCleared) return;
			isGamePaused = true;
			CommonFunctions.PauseAllSounds (true);
			disabled.SetActive (true);
			iTween.MoveTo (pauseMenu, iTween.Hash ("y", 50, "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic));
			break;
		case "PResume":
			CommonFunctions.PauseAllSounds (false);
			// The pause flag is cleared only when this slide-out tween finishes and calls doResume
			// on the scripts object, so play stays paused during the animation.
			iTween.MoveTo (pauseMenu, iTween.Hash ("y", 70f, "time", 0.5f, "easetype", iTween.EaseType.easeInElastic, "oncomplete", "doResume", "oncompletetarget", GameObject.Find ("scripts")));
			break;
		case "PRestart":
		case "GOPlayAgain":
		case "LCPlayAgain":
			isGamePaused = false;
			iTween.MoveTo (pauseMenu, iTween.Hash ("y", 70f, "time", 0.5f, "easetype", iTween.EaseType.easeInElastic, "oncomplete", "doResume", "oncompletetarget", GameObject.Find ("scripts")));
			mainmenu.gameStatus = mainmenu.GameStatus.gameplay;
			SceneManager.LoadScene ("loading");
			break;
		case "PMainMenu":
		case "GOMainMenu":
		case "LCMainMenu":
		case "GCMainMenu":
			isToMenu = true;
			iTween.MoveTo (pauseMenu, iTween.Hash ("y", 70f, "time", 0.5f, "easetype", iTween.EaseType.easeInElastic));
			levelselection.selectedLevel = String.Empty;
			mainmenu.gameStatus = mainmenu.GameStatus.menu;
			SceneManager.LoadScene ("loading");
			break;
		case "LCNextLevel":
			Debug.Log (levelselection.selectedLevel);

				// level16 is treated as the last level, so instead of loading another level it
				// shows the game-completed menu.
				if (levelselection.selectedLevel == "level16") {
					disabled.SetActive (true);
					levelClearedMenu.SetActive (false);
					iTween.MoveTo (gameCompleted, iTween.Hash ("y", 50, "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic));
				} else {
					// The number returned for the current name is incremented and appended to
					// "level" (a return of 3 gives level4), then saved to PlayerPrefs.
					levelselection.selectedLevel = "level" + (CommonFunctions.getLevelNumber (levelselection.selectedLevel, 5) + 1).ToString ();
					PlayerPrefs.SetString ("selectedlevel", levelselection.selectedLevel);
					mainmenu.gameStatus = mainmenu.GameStatus.levelsel;
					SceneManager.LoadScene ("loading");
				}
			break;
		case "speedupleft":
		case "speedupright":
			// With speed 9, maximum 10 and booster 2, speed becomes 11 and is then clamped to 10;
			// a speed already at the maximum still gets the boost and is clamped back.
			if (carscript.carSpeed <= carscript.carMaxSpeed) {
				carscript.carSpeed += speedBooster;
			}
			if (carscript.carSpeed > carscript.carMaxSpeed) {
				carscript.carSpeed = carscript.carMaxSpeed;
			}
			break;
		}
	}

	/// <summary>
	/// Runs as the oncomplete callback of the pause-menu tween and unblocks input.
	/// </summary>
	void doResume()
	{
		isGamePaused = false;
		disabled.SetActive (false);
	}

	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Both result screens block input and slide their menu to y 50, the same position the pause
	/// menu uses.
	/// </summary>
	public void showLevelCleared()
	{
		disabled.SetActive (true);
		iTween.MoveTo (levelClearedMenu, iTween.Hash ("y", 50, "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic));
	}

	public void showLevelFailed()
	{
		disabled.SetActive (true);
		iTween.MoveTo (gameOverMenu, iTween.Hash ("y", 50f, "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic));
	}


}
