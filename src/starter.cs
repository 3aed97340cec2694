using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Entry scene: routes through loading into the main menu.
/// </summary>
public class starter : MonoBehaviour {

	void Start() {
        mainmenu.gameStatus = mainmenu.GameStatus.menu;
        SceneManager.LoadScene("loading");	
    }

	// Update is called once per frame
	void Update () {
	
	}
}
