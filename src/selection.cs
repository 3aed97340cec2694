/*
 * Provides an immediate-mode test menu. The left column loads an environment scene directly, and
 * the other columns record which player car to use, both through carselection's static fields.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class selection : MonoBehaviour {

	public static string selectedEnv;

	public static string selectedCar;

	
	// Use this for initialization
	void Start () {
		// Copies the saved level name into the shared static, defaulting to level1, so code that
		// reads it after a direct scene load still finds a value.
		levelselection.selectedLevel = PlayerPrefs.HasKey("selectedlevel") ? PlayerPrefs.GetString("selectedlevel") : "level1";
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnGUI() {
		// GUI.Button returns true only on the event where a click is released over it, so each
		// branch runs once per click even though OnGUI runs several times a frame.
		if(GUI.Button(new Rect(10,10,100,50), "snow")) {
			carselection.selectedEnv = "snow";
			SceneManager.LoadScene("snow");
		}

		if(GUI.Button(new Rect(10,70,100,50), "bridge")) {
			carselection.selectedEnv = "bridge";
			SceneManager.LoadScene("bridge");
		}

		if(GUI.Button(new Rect(10,120,100,50), "dry")) {
			carselection.selectedEnv = "dry";
			SceneManager.LoadScene("dry");
		}

		if(GUI.Button(new Rect(10,180,100,50), "city")) {
			carselection.selectedEnv = "city";
			SceneManager.LoadScene("city");
		}

		if(GUI.Button(new Rect(10,220,100,50), "jungle")) {
			carselection.selectedEnv = "jungle";
			SceneManager.LoadScene("jungle");
		}

		// Car buttons only store a name, so pick a car before an environment, because environment
		// buttons load the scene in the same click.
		if(GUI.Button(new Rect(110,10,100,50), "car0")) {
			carselection.selectedCar = "playercar00";
		}

		if(GUI.Button(new Rect(110,70,100,50), "car1")) {
			carselection.selectedCar = "playercar01";
		}

		if(GUI.Button(new Rect(110,120,100,50), "car2")) {
			carselection.selectedCar = "playercar02";
		}

		if(GUI.Button(new Rect(110,180,100,50), "car3")) {
			carselection.selectedCar = "playercar03";
		}

		if(GUI.Button(new Rect(110,220,100,50), "car4")) {
			carselection.selectedCar = "playercar04";
		}

		if(GUI.Button(new Rect(110,270,100,50), "car5")) {
			carselection.selectedCar = "playercar05";
		}

		if(GUI.Button(new Rect(330,270,100,50), "car6")) {
			carselection.selectedCar = "playercar06";
		}

		if(GUI.Button(new Rect(230,10,100,50), "car7")) {
			carselection.selectedCar = "playercar07";
		}

		if(GUI.Button(new Rect(230,70,100,50),"car8")) {
			carselection.selectedCar = "playercar08";
		}

		if(GUI.Button(new Rect(230,120,100,50),"car9")) {
			carselection.selectedCar = "playercar09";
		}

	}
}
