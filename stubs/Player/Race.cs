// Stand-in for the five race scenes and the prefabs a race loads (see Scenes.cs): one builder, with
// what differs by environment. Art is blank placeholders.
using System.Collections.Generic;
using UnityEngine;
using WelroNo.Modules.ColorSwitch;

public static partial class Scenes {
	static void Race(string env) {
		List<ObserverCollider> buttons = new List<ObserverCollider>();
		// Facing the car (which drives toward -z) until the countdown swings the camera behind it.
		GameObject camera = MainCamera(0, 3, 182);
		camera.transform.eulerAngles = new Vector3(5, 180, 0);
		camera.AddComponent<Smoothfollow>().enabled = false;
		camera.AddComponent<ShakeCamera>();
		Make("addcar", null).AddComponent<addcar>();
		Make("startpoint", null, 0, 0, 172);
		Make("progressbar", null).AddComponent<progressbar>();
		Shape("countdown", null, 0, 4, 165).AddComponent<TextMesh>().transform.localScale = new Vector3(0, 1, 1);
		Sounds(Make("scenesounds", null), "snd_carrun", "snd_collect", "snd_btnclick", "snd_bg1", "snd_bg2",
			"snd_carcrash", "snd_levelcleared", "snd_vroom", "snd_gameover", "snd_timeout", "snd_three", "snd_two",
			"snd_one", "snd_go", "snd_airplane", "snd_thunder");
		if (env == "snow") {
			Make("Snow", null);
		} else if (env == "jungle") {
			Make("Rain", null);
			GameObject lightning = Make("lightning", null, 0, 30, 0);
			lightning.AddComponent<Light>().intensity = 0.3f;
			lightning.AddComponent<lightflicker>();
		}

		GameObject scripts = Make("scripts", null);
		gameplayUI ui = scripts.AddComponent<gameplayUI>();
		createtrack track = scripts.AddComponent<createtrack>();
		GameObject[] patches = new GameObject[3];
		for (int i = 0; i < patches.Length; i++) {
			patches[i] = Shape("trackpatch" + i, null, 0, env == "bridge" ? -6.58f : 0, -516 * i);
			patches[i].AddComponent<removetrack>();
		}
		track.trackPatch = patches;
		GameObject[] traffic = new GameObject[12];
		for (int i = 0; i < traffic.Length; i++) {
			traffic[i] = Shape("traffic" + i, null, 0, 0, 0);
			traffic[i].AddComponent<BoxCollider>().size = new Vector3(2, 1.5f, 4);
			traffic[i].AddComponent<removeobjects>();
			traffic[i].SetActive(false);
		}
		track.trafficCars = traffic;
		GameObject[] props = new GameObject[4];
		for (int i = 0; i < props.Length; i++) {
			props[i] = Shape(env + "prop" + i, null, i % 2 == 0 ? 14 : -14, 0, 100 - 200 * i);
			props[i].tag = "envobjects";
			props[i].AddComponent<removeobjects>();
		}
		track.trackProps = props;
		track.airplane = Shape("airplane", null, 0, 10, 0);
		Shape("propeller", track.airplane, 0, 0, -2).AddComponent<propeller>();
		track.airplane.SetActive(false);

		// The HUD and the menus sit up at y 40 to 70; the menus are out of view at y 70.
		GameObject hud = Make("gameplayUI", null, 0, 40);
		GameObject disp = Make("disp", hud, 0, 8);
		Text("time", disp, -4, 0);
		Text("speed", disp, 0, 0);
		Text("points", disp, 4, 0);
		Button("PauseButton", Make("PauseButton1", hud, 10, 8), 0, 0, buttons).gameObject.SetActive(false);
		Button("speedupleft", hud, -10, -6, buttons);
		Button("speedupright", hud, 10, -6, buttons);
		Menu("pausemenu", buttons, "PResume", "PRestart", "PMainMenu");
		Menu("gameover", buttons, "GOPlayAgain", "GOMainMenu");
		GameObject cleared = Menu("levelcleared", buttons, "LCPlayAgain", "LCMainMenu", "LCNextLevel");
		Text("levelscore", cleared, 0, 2);
		Text("totalscore", cleared, 0, 1);
		Menu("gamecompleted", buttons, "GCMainMenu");
		Button("disabled", null, 0, 50, buttons).GetComponent<BoxCollider>().size = new Vector3(40, 30, 0.1f);
		ui.allColliders = buttons.ToArray();
	}

	static GameObject Menu(string name, List<ObserverCollider> buttons, params string[] names) {
		GameObject menu = Shape(name, null, 0, 70, -1);
		for (int i = 0; i < names.Length; i++) {
			Button(names[i], menu, -4 + 4 * i, -3, buttons);
		}
		return menu;
	}

	static Object Prefab(string path, string name) {
		GameObject go = Shape(name, null);
		if (path.StartsWith("prefabs/playercars/")) {
			go.AddComponent<BoxCollider>().size = new Vector3(2, 1.5f, 4);
			go.AddComponent<carscript>();
			for (int i = 0; i < 4; i++) {
				Shape("wheel" + i, go, i % 2 == 0 ? 1 : -1, 0, i < 2 ? -1.5f : 1.5f).AddComponent<rotatewheel>().rotationSide = "right";
			}
		} else if (path == "prefabs/finishline") {
			go.tag = "finishline";
			go.AddComponent<BoxCollider>();
			go.transform.localScale = new Vector3(16, 0.1f, 6);
		} else if (path.StartsWith("prefabs/collectibles/")) {
			go.tag = name == "collectibles_timepower" ? "timepower" : name.CompareTo("collectibles_coin4") < 0 ? "collect_50" : "collect_100";
			go.AddComponent<BoxCollider>().size = new Vector3(1.5f, 2, 1.5f);
			go.AddComponent<removeobjects>();
		} else if (path.StartsWith("prefabs/explosions/")) {
			go.AddComponent<removeobjects>();
		} else {
			return null;
		}
		return go;
	}
}
