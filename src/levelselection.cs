/*
 * Runs a level picker in which each entry of levels is a panel that grows into view and shrinks
 * away with iTween. Touch callbacks from allColliders drive it. A press punches the touched
 * button. A release steps the static levelCount index, returns to the menu, or, for an unlocked
 * level panel, saves it and leaves for car selection through the loading scene. Stepping shrinks
 * the old panel; getNextLevel then fills the new panel's texts, grows it and updates the arrows.
 * isAnimationPlaying stays set while a panel animates, so arrow presses are ignored until
 * AnimationFinished clears it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class levelselection : MonoBehaviour {

    public GameObject[] levels;

    private int prevLevel;

    private int currentLevel;

    /// <summary>
    /// Static, so it outlives this scene; the loading scene reads it to choose which environment to
    /// load.
    /// </summary>
    public static string selectedLevel = string.Empty;

    /// <summary>
    /// Zero-based index of the panel on screen, also static; it is the panel the arrows step from.
    /// </summary>
    public static int levelCount;

    /// <summary>
    /// Seconds taken off each stored level time before it is shown; a stored 60 displays as 45sec.
    /// </summary>
    public static int globalTimerVariation = 15;

    private TextMesh levelTarget;

    private TextMesh levelTime;

    private TextMesh levelBonusPoints;

    public ObserverCollider[] allColliders;

    private GameObject levelLocked;

    private GameObject goBtns;

    private GameObject goMainBg;

    private bool isAnimationPlaying;

    private AudioSource auBtnClick;

    private AudioSource auSelection;

    public GameObject goLoading;

    public Transform trbtnNext;

    public Transform trbtnPrev;

    void Awake() {
        // The absence of this key marks a first run, so default player data is saved before Start
        // reads it back.
        if (!PlayerPrefs.HasKey("playercar00locked")) {
            CommonFunctions.savePlayerData();
        }
    }

    // Use this for initialization
    void Start()
    {
        prevLevel = currentLevel = 0;
        CommonFunctions.getPlayerData();
        foreach (ObserverCollider o in allColliders) {
            o.TouchDown += processButtonsDown;
            o.TouchUp += processButtonsUp;
        }

        auBtnClick = GameObject.Find("sounds/buttonclick").GetComponent<AudioSource>();
        auSelection = GameObject.Find("sounds/selection").GetComponent<AudioSource>();

        goBtns = GameObject.Find("btns");
        levelLocked = GameObject.Find("lock");
        goMainBg = GameObject.Find("mainbg");
        TextMesh totalPoints = GameObject.Find("totalpoints").GetComponentInChildren<TextMesh>();
        totalPoints.text = PlayerPrefs.GetInt("TotalScore").ToString();

        // A saved name becomes a zero-based index; with no saved level, level1 is stored and
        // levelCount keeps its current static value, which is 0 on a first launch.
        if (PlayerPrefs.HasKey("selectedlevel")) {
            selectedLevel = PlayerPrefs.GetString("selectedlevel");
            levelCount = CommonFunctions.getLevelNumber(selectedLevel, 5) - 1;
        } else {
            PlayerPrefs.SetString("selectedlevel", "level1");
            selectedLevel = "level1";
        }


        displayLevelInfo(selectedLevel);

        isAnimationPlaying = true;
        // iTween sends AnimationFinished to the main camera's object, so the handlers here run
        // only if this component lives on that object.
        iTween.ScaleTo(levels[CommonFunctions.getLevelNumber(selectedLevel, 5) - 1],
            iTween.Hash("x", 25f, "y", 15f, "z", 1f, "time", 1.5f, "easetype",
                iTween.EaseType.easeOutExpo, "oncomplete", "AnimationFinished",
                "oncompletetarget", Camera.main.gameObject));

        setNextPrevBtns(levelCount);
        // Only a level stored as locked drops the lock sign into view.
        if (CommonFunctions.getGameDictionaryData(selectedLevel + "_locked") == "yes") {
            iTween.MoveTo(levelLocked, iTween.Hash("y", -0.38f, "time", 1f, "easetype",
                iTween.EaseType.easeOutElastic));
        }
        Debug.Log(selectedLevel + " -> " + levelCount);
    }

    private void displayLevelInfo(string levelName) {
        levelTarget = GameObject.Find(levelName + "/tmdtarget").GetComponentInChildren<TextMesh>();
        levelTime = GameObject.Find(levelName + "/tmdtime").GetComponentInChildren<TextMesh>();
        levelBonusPoints = GameObject.Find(levelName + "/tmdbonus").GetComponentInChildren<TextMesh>();

        // Distance is stored negative and divided by ten with integer division: -5005 becomes 5005
        // / 10 = 500, shown as Target: 500m. int.Parse throws if the stored value is not a whole
        // number.
        levelTarget.text = "Target: " + (int.Parse(CommonFunctions.getGameDictionaryData(levelName + "_distance")) * -1) / 10 + "m";
        levelTime.text = "Time: " + (int.Parse(CommonFunctions.getGameDictionaryData(levelName + "_time")) - levelselection.globalTimerVariation) + "sec";
        levelBonusPoints.text = "Win Points: " + CommonFunctions.getGameDictionaryData(levelName + "_finishlinebonus");
    }

    public void processButtonsDown(ObserverTouch source) {

    	string btnName = source.TouchCollider.name;


    	// **
    	// DO BUTTON STUFF
    	// **
    	CommonFunctions.PlaySound(auBtnClick);
    	// All three branches apply the same punch, so every touched button reacts alike.
    	if(btnName == "buttonprev" || btnName == "buttonnext") {
    		iTween.PunchScale(source.TouchCollider.gameObject,
    			iTween.Hash("x", 1.5f, "y", 1.5f, "time", 1.5f, "easetype", iTween.EaseType.linear));
    	} else if(btnName == "buttonback") {
    		iTween.PunchScale(source.TouchCollider.gameObject,
    			iTween.Hash("x", 1.5f, "y", 1.5f, "time", 1.5f, "easetype", iTween.EaseType.linear));
    	}else {
    		iTween.PunchScale(source.TouchCollider.gameObject,
    			iTween.Hash("x", 1.5f, "y", 1.5f, "time", 1.5f, "easetype", iTween.EaseType.linear));
    	}
    }

    public void processButtonsUp(ObserverTouch source) {
    	string btnName = source.TouchCollider.name;
        // This takes the released collider's name for every button; after a panel tap it holds
        // that level's name.
        selectedLevel = source.TouchCollider.name;


    	// **
    	// DO BUTTON STUFF
    	// **
        Debug.Log(isAnimationPlaying);
        // Steps back only when nothing is animating and a lower level exists. prevLevel is the
        // panel being left: with levelCount 3, currentLevel becomes 2 and prevLevel 3, panel 3
        // shrinks, and getNextLevel then receives "2,3".
        if(btnName == "buttonprev" && !isAnimationPlaying && levelCount > 0) {
            iTween.MoveTo(levelLocked, iTween.Hash("y", 14f, "time", 1f, "easetype", iTween.EaseType.easeOutExpo));
            if(levelCount > 0) {
                levelCount--;
                currentLevel = levelCount;
                prevLevel = currentLevel + 1;
            }

            iTween.ScaleTo(levels[prevLevel],
                iTween.Hash("x", 0.001f, "y", 0.001f, "time", 0.7f, "easetype",
                    iTween.EaseType.easeInBack, "oncomplete", "getNextLevel",
                    "oncompleteparams", currentLevel + "," + prevLevel,
                    "oncompletetarget", Camera.main.gameObject));

            isAnimationPlaying = true;
    	} else if(btnName == "buttonnext" && !isAnimationPlaying && levelCount < CommonFunctions.totalLevels -1) {
            iTween.MoveTo(levelLocked, iTween.Hash("y", 14f, "time", 0.7f, "easetype", iTween.EaseType.easeOutExpo));
            Debug.Log(levelCount);
            if(levelCount < CommonFunctions.totalLevels - 1) {
                levelCount++;
                currentLevel = levelCount;
                prevLevel = currentLevel - 1;
            }

            isAnimationPlaying = true;
            iTween.ScaleTo(levels[prevLevel],
                iTween.Hash("x", 0.001f, "y", 0.001f, "time", 0.7f, "easetype",
                    iTween.EaseType.easeInBack, "oncomplete", "getNextLevel",
                    "oncompleteparams", currentLevel + "," + prevLevel,
                    "oncompletetarget", Camera.main.gameObject));
        } else if(btnName == "buttonback") {
    		mainmenu.gameStatus = mainmenu.GameStatus.menu;
    		SceneManager.LoadScene("loading");
    	} else if(btnName.Contains("level")) {
            // Only the exact value no counts as unlocked; anything else makes the tap do nothing.
            // Hiding the buttons stops input while the panel shrinks before showCarSelection loads
            // the next scene.
            if(CommonFunctions.getGameDictionaryData(btnName + "_locked") == "no") {
                PlayerPrefs.SetString("selectedlevel", btnName);
                goBtns.SetActive(false);
                iTween.ScaleTo(GameObject.Find(selectedLevel),
                    iTween.Hash("x", 0f, "y", 0f, "z", 0f, "time", 0.25f, "easetype",
                        iTween.EaseType.easeOutExpo, "oncomplete", "showCarSelection",
                        "oncompletetarget", Camera.main.gameObject));
            }
    	}

    }

    void showCarSelection() {
		mainmenu.gameStatus = mainmenu.GameStatus.carsel;
		SceneManager.LoadScene("loading");
    }

    void AnimationFinished() {
        isAnimationPlaying = false;
    }

    /// <summary>
    /// Receives the "current,previous" string built by the arrow handlers and uses its first value
    /// as the index of the panel to show.
    /// </summary>
    void getNextLevel(string vals) {
        string[] val = vals.Split(',');
        int cLevel = int.Parse(val[0]);

        string levelName = levels[cLevel].name;
        displayLevelInfo(levelName);
        iTween.ScaleTo(levels[cLevel],
            iTween.Hash("x", 25f, "y", 15f, "z", 1f, "time", 0.7f, "easetype",
                iTween.EaseType.easeOutExpo, "oncomplete", "AnimationFinished",
                "oncompletetarget", Camera.main.gameObject));

        if(CommonFunctions.getGameDictionaryData(levelName + "_locked") == "yes") {
            iTween.MoveTo(levelLocked, iTween.Hash("y", -0.38f, "time", 1f, "easetype",
                iTween.EaseType.easeOutElastic));
        }
        setNextPrevBtns(cLevel);
    }

    /// <summary>
    /// Hides the previous arrow on the first index and the next arrow on the last; with a single
    /// level the first test wins, so next stays visible.
    /// </summary>
    void setNextPrevBtns(int pgNo) {
        if(pgNo == 0) {
            trbtnPrev.gameObject.SetActive(false);
            trbtnNext.gameObject.SetActive(true);
        } else if(pgNo == CommonFunctions.totalLevels - 1) {
            trbtnPrev.gameObject.SetActive(true);
            trbtnNext.gameObject.SetActive(false);
        }else {
            trbtnPrev.gameObject.SetActive(true);
            trbtnNext.gameObject.SetActive(true);
        }
    }
}
