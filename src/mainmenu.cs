/*
 * Runs the title screen. Start caches scene objects, applies the saved sound setting, hooks touch
 * callbacks, starts the intro animation and may connect to Google Play. A press punches the
 * touched button. A release is dispatched by collider name to the play, sound, share, rate,
 * leaderboard, ad and exit actions. Play goes through the loading scene, which reads the static
 * gameStatus to decide what to load, and the menu music object is kept alive across that load. The
 * Escape key brings up an exit popup whose two buttons quit or close it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class mainmenu : MonoBehaviour {

	/// <summary>
	/// Destinations the loading scene switches on when it picks the next scene.
	/// </summary>
	public enum GameStatus {
		menu,
		levelsel,
		carsel,
		gameplay
	};

	public ObserverCollider[] allColliders;

	public static GameStatus gameStatus;

	private AudioSource buttonClick;

	private AudioSource bgsound;

	private AudioSource vroom;

	private AudioSource slick;

	/// <summary>
	/// Static and persisted under the sound key, so the mute state survives scene changes and
	/// restarts.
	/// </summary>
	public static bool isSoundOn = true;

	private GameObject goBoy;

	private GameObject goGirl;

	private GameObject goPlay;

	private GameObject goMG;

	private GameObject goGameTitle;

	private GameObject goHighScores;

	private GameObject goRate;

	private GameObject goWheelGlow;

	private GameObject goWheel;

	private GameObject goSound;

	private GameObject goShare;

	private GameObject goMainBg;

	private GameObject goLight;

	private GameObject goLight1;

	private float girlXPos;

	private float boyXPos;

	/// <summary>
	/// Final x and y scale of the secondary menu buttons at the end of the intro.
	/// </summary>
	private int xScale = 4;

	private int yScale = 4;

	public GameObject goExitPopup;

	public GameObject goMenuBtns;

	/// <summary>
	/// Ads are set up and the status reset to menu before any Start runs in this scene.
	/// </summary>
	void Awake() {
		CommonFunctions.initAds();
		gameStatus = GameStatus.menu;
    }

	// Use this for initialization
	void Start () {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
		buttonClick = GameObject.Find("sounds/buttonclick").GetComponent<AudioSource>();
		bgsound = GameObject.Find("bgsound").GetComponent<AudioSource>();
		vroom = GameObject.Find("sounds/vroom").GetComponent<AudioSource>();
		slick = GameObject.Find("sounds/slick").GetComponent<AudioSource>();

		goPlay = GameObject.Find("menubuttons/btnplay");
		goMG = GameObject.Find("menubuttons/btnmoregames");
		goSound = GameObject.Find("menubuttons/btnsound");
		goHighScores = GameObject.Find("menubuttons/btnleaderboard");
		goShare = GameObject.Find("menubuttons/btnshare");
		goRate = GameObject.Find("menubuttons/btnrate");

		goGameTitle = GameObject.Find("gameTitle");
		goMainBg = GameObject.Find("mainbg");
		goLight = GameObject.Find("lightflare");
		goLight1 = GameObject.Find("lightflare1");


		// A stored 1 means on, any other stored value means off, and a missing key means on.
		if(PlayerPrefs.HasKey("sound")) {
            isSoundOn = PlayerPrefs.GetInt("sound") == 1 ? true : false;
        } else {
            isSoundOn = true;
		}

		if(isSoundOn) {
			AudioListener.volume = 1f;
			// AudioListener.volume mutes or restores all audio at once, and the button material
			// mirrors the setting.
			GameObject.Find("btnsound").GetComponent<Renderer>().material = Resources.Load("mats/soundon") as Material;
		}else if(!isSoundOn) {
			AudioListener.volume = 0f;	
			GameObject.Find("btnsound").GetComponent<Renderer>().material = Resources.Load("mats/soundoff") as Material;
		}

		foreach (ObserverCollider o in allColliders) {
			o.TouchDown += processButtonsDown;
			o.TouchUp += processButtonsUp;
		}


		StartCoroutine ("MainMenuAnimation");
		CommonFunctions.ShowBannerAd ();

        // Subscribing before Connect lets the result reach the handler.
        GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
        // GetInt returns 0 for a missing key, so the first launch tries to connect; later launches
        // reconnect only if the last attempt succeeded.
        if (PlayerPrefs.GetInt("askedlogin") == 0) {
                SA_Singleton<GooglePlayConnection>.Instance.Connect();
            
        }else if (PlayerPrefs.GetInt("askedlogin") == 1 && PlayerPrefs.GetInt("playerloggedin") == 1) {
                SA_Singleton<GooglePlayConnection>.Instance.Connect();
        }
    }


    /// <summary>
    /// Either outcome records that the player was asked; a failure also clears playerloggedin, so
    /// Start stops connecting on its own until a later success.
    /// </summary>
    private void ActionConnectionResultReceived(GooglePlayConnectionResult result) {
        if (result.IsSuccess) {
            Debug.Log("Connected!");
            PlayerPrefs.SetInt("askedlogin", 1);
            PlayerPrefs.SetInt("playerloggedin", 1);
        }
        else {
            Debug.Log("Failed!");
            PlayerPrefs.SetInt("askedlogin", 1);
            PlayerPrefs.SetInt("playerloggedin", 0);
        }
    }

	
	// Update is called once per frame
	void Update () {
		// GetKey is true on every frame the key is held, so the tween restarts on each such frame;
		// ignoretimescale lets the popup slide to local y 0 even when time is scaled.
		if(Input.GetKey(KeyCode.Escape)) {
			goMenuBtns.SetActive(false);
			iTween.MoveTo(goExitPopup, iTween.Hash("y", 0, "easetype", iTween.EaseType.easeInOutBounce, "time", 0.1, "islocal", true, "ignoretimescale", true));
		}
	}

	public void processButtonsDown(ObserverTouch source) {

    	GameObject btnObj =  source.TouchCollider.gameObject;

    	// **
    	// DO BUTTON STUFF
    	// **

		CommonFunctions.PlaySound(buttonClick);
		iTween.PunchScale(btnObj, iTween.Hash("x", 1.5f, "y", 1.5f, "time", 0.25f, "easetype", iTween.EaseType.linear));

    }

    public void processButtonsUp(ObserverTouch source) {
    	string btnName = source.TouchCollider.name;

    	// **
    	// DO BUTTON STUFF
    	// **
    	switch(btnName) {
            case "btnplay":
                goMenuBtns.SetActive(false);
                // The music object is kept across scene loads so it keeps playing; the loading
                // scene removes it before a race or the main menu.
                DontDestroyOnLoad(bgsound);
                gameStatus = GameStatus.levelsel;  
                SceneManager.LoadScene ("loading");
                break;
            case "btnmoregames":
                CommonFunctions.UnityVideoAd();
                break;
            case "btnsound":
                if (isSoundOn) {
                    isSoundOn = false;
                    AudioListener.volume = 0;
                    // Written under the sound key, which Start reads on the next visit.
                    PlayerPrefs.SetInt("sound", 0);
                    GameObject.Find("btnsound").GetComponent<Renderer>().material = Resources.Load("mats/soundoff") as Material;
                } else if (!isSoundOn) {
                    isSoundOn = true;
                    AudioListener.volume = 1;
                    PlayerPrefs.SetInt("sound", 1);
                    GameObject.Find("btnsound").GetComponent<Renderer>().material = Resources.Load("mats/soundon") as Material;
                }
                break;
            case "btnshare":
                AndroidSocialGate.StartShareIntent("Share To", "Hey Guys Im playing Speed Night Sports Car Racing and Its Awesome! PLAY NOW\nhttps://play.google.com/store/apps/details?id=com.elnelia.gearracer", "");
                break;
            case "btnrate":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.elnelia.gearracer");
                break;
            case "btnleaderboard":
                // When not connected, the press only starts a connection; the leaderboard needs
                // another press after it succeeds.
                if(GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
                    SA_Singleton<GooglePlayManager>.Instance.ShowLeaderBoardsUI();
                } else {
                    SA_Singleton<GooglePlayConnection>.Instance.Connect();
                }
				break;
            case "btnexitok":
                Application.Quit();
                break;
            case "btnexitcancel":
                // Sends the popup back to local y 50 and brings the menu buttons back.
                iTween.MoveTo(goExitPopup, iTween.Hash("y", 50, "easetype", iTween.EaseType.easeOutBack, "time", 0.1, "islocal", true, "ignoretimescale", true));
                goMenuBtns.SetActive(true);
                break;
        }

    }

    /// <summary>
    /// Both light flares pulse to scale 16 on a 1.5 s loop. Then the play button tweens its x scale
    /// to 0, and after 0.3 s its Animator is switched on while the other buttons grow to 4.
    /// </summary>
    IEnumerator MainMenuAnimation() {
        CommonFunctions.PlaySound(vroom);
        iTween.ScaleTo(goLight, iTween.Hash("x", 16, "y", 16, "z", 16, "time", 1.5f, "looptype", iTween.LoopType.loop));
        iTween.ScaleTo(goLight1, iTween.Hash("x", 16, "y", 16, "z", 16, "time", 1.5f, "looptype", iTween.LoopType.loop));
        yield return new WaitForSeconds(1.5f);
        iTween.ScaleTo(goPlay, iTween.Hash("x", 0f, "time", 0.3f, "easetype", iTween.EaseType.easeInOutBack));
        yield return new WaitForSeconds(0.3f);
        goPlay.GetComponent<Animator>().enabled = true;
        iTween.ScaleTo(goSound, iTween.Hash("x", xScale, "y", yScale, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(goHighScores, iTween.Hash("x", xScale, "y", yScale, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(goShare, iTween.Hash("x", xScale, "y", yScale, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(goRate, iTween.Hash("x", xScale, "y", yScale, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(goMG, iTween.Hash("x", xScale, "y", yScale, "time", 0.5f, "easetype", iTween.EaseType.linear));
        // Checks first so music already playing is not restarted.
        if(!bgsound.isPlaying) {
				CommonFunctions.PlaySound(bgsound);
		}
		yield return new WaitForSeconds(1.2f);
    }

}
