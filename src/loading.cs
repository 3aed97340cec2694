/*
 * Bridges scene changes. After one second it reads the static mainmenu.gameStatus and loads the
 * matching scene. For gameplay, it first removes the music carried over from the menu, then maps
 * the static selected level name onto one of five environment scenes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class loading : MonoBehaviour {

	void Start() {
		StartCoroutine (LoadScene ());
	}

	IEnumerator LoadScene() {
		// The wait keeps this scene on screen for at least a second before the next load.
		yield return new WaitForSeconds (1f);
		if (mainmenu.gameStatus == mainmenu.GameStatus.gameplay) {
			Destroy (GameObject.Find ("bgsound"));
			// A level name outside level1 through level16 matches no branch, so nothing loads and
			// the game stays on this scene.
			if(levelselection.selectedLevel == "level1" || levelselection.selectedLevel == "level8" || levelselection.selectedLevel == "level12") {
				SceneManager.LoadScene ("city");
            } else if(levelselection.selectedLevel == "level2" || levelselection.selectedLevel == "level5" || levelselection.selectedLevel == "level10" || levelselection.selectedLevel == "level15") {
				SceneManager.LoadScene ("jungle");
            } else if(levelselection.selectedLevel == "level3" || levelselection.selectedLevel == "level7" || levelselection.selectedLevel == "level14") {
				SceneManager.LoadScene ("bridge");
            } else if(levelselection.selectedLevel == "level4" || levelselection.selectedLevel == "level9" || levelselection.selectedLevel == "level13") {
				SceneManager.LoadScene ("snow");
            } else if(levelselection.selectedLevel == "level6" || levelselection.selectedLevel == "level11" || levelselection.selectedLevel == "level16") {
				SceneManager.LoadScene ("dry");
            }
		} else if (mainmenu.gameStatus == mainmenu.GameStatus.menu) {
			// The main menu brings its own music, so the one carried over is removed here too.
			Destroy (GameObject.Find ("bgsound"));
			SceneManager.LoadScene ("mainmenu");
        } else if(mainmenu.gameStatus == mainmenu.GameStatus.levelsel) {
			SceneManager.LoadScene("levelselection");
		} else if(mainmenu.gameStatus == mainmenu.GameStatus.carsel) {
			SceneManager.LoadScene("carselection");
		}
	}
	// Update is called once per frame
	void Update () {
	}
}
