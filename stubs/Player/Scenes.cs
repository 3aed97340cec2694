// Stand-in for the game's Unity scenes and Resources: builds each scene's objects, with the names,
// components, tags, placements and public fields that the scripts look up. Art is blank placeholders.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes {
	static readonly string[] Environments = { "city", "jungle", "bridge", "snow", "dry" };

	public static void Build(string scene) {
		switch (scene) {
		case "splash":
			GameObject fade = Shape("fadebg", null);
			MainCamera(0, 0, -10).AddComponent<CompanySplash>().trFadeBg = fade.transform;
			break;
		case "starter":
			MainCamera(0, 0, -10).AddComponent<starter>();
			break;
		case "loading":
			MainCamera(0, 0, -10).AddComponent<loading>();
			Text("loadingtext", null, 0, 0).text = "Loading...";
			break;
		case "selection":
			MainCamera(0, 0, -10).AddComponent<selection>();
			break;
		case "mainmenu":
			MainMenu();
			break;
		case "levelselection":
			LevelSelection();
			break;
		case "carselection":
			CarSelection();
			break;
		default:
			if (Environments.Contains(scene)) {
				Race(scene);
			} else {
				Engine.Print("error: no scene " + scene);
			}
			break;
		}
	}

	static GameObject Make(string name, GameObject parent, float x = 0, float y = 0, float z = 0) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent == null ? null : parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static GameObject Shape(string name, GameObject parent, float x = 0, float y = 0, float z = 0) {
		GameObject go = Make(name, parent, x, y, z);
		go.AddComponent<Renderer>().material = new Material { name = name };
		return go;
	}

	static TextMesh Text(string name, GameObject parent, float x, float y) {
		return Shape(name, parent, x, y).AddComponent<TextMesh>();
	}

	static void Sounds(GameObject parent, params string[] names) {
		foreach (string name in names) {
			Make(name, parent).AddComponent<AudioSource>();
		}
	}

	static ObserverCollider Button(string name, GameObject parent, float x, float y, List<ObserverCollider> buttons) {
		GameObject go = Shape(name, parent, x, y);
		go.AddComponent<BoxCollider>();
		ObserverCollider button = go.AddComponent<ObserverCollider>();
		buttons.Add(button);
		return button;
	}

	static GameObject MainCamera(float x, float y, float z) {
		GameObject go = Make("Main Camera", null, x, y, z);
		go.tag = "MainCamera";
		go.AddComponent<Camera>();
		return go;
	}

	static void MainMenu() {
		List<ObserverCollider> buttons = new List<ObserverCollider>();
		mainmenu menu = MainCamera(0, 0, -10).AddComponent<mainmenu>();
		Sounds(Make("sounds", null), "buttonclick", "vroom", "slick");
		Make("bgsound", null).AddComponent<AudioSource>();
		GameObject menuButtons = Make("menubuttons", null);
		ObserverCollider play = Button("btnplay", menuButtons, 0, -2, buttons);
		play.transform.localScale = new Vector3(4, 4, 1);
		play.gameObject.AddComponent<Animator>().enabled = false;
		string[] names = { "btnmoregames", "btnsound", "btnleaderboard", "btnshare", "btnrate" };
		for (int i = 0; i < names.Length; i++) {
			Button(names[i], menuButtons, -8 + 4 * i, -6, buttons).transform.localScale = new Vector3(0, 0, 1);
		}
		Shape("gameTitle", null, 0, 4);
		Shape("mainbg", null, 0, 0, 5);
		Shape("lightflare", null, -6, 4);
		Shape("lightflare1", null, 6, 4);
		// Out of view at y 50 until Back is pressed.
		GameObject popup = Shape("exitpopup", null, 0, 50);
		Button("btnexitok", popup, -2, -2, buttons);
		Button("btnexitcancel", popup, 2, -2, buttons);
		menu.goExitPopup = popup;
		menu.goMenuBtns = menuButtons;
		menu.allColliders = buttons.ToArray();
	}

	static void LevelSelection() {
		List<ObserverCollider> buttons = new List<ObserverCollider>();
		levelselection browser = MainCamera(0, 0, -10).AddComponent<levelselection>();
		Sounds(Make("sounds", null), "buttonclick", "selection");
		GameObject btns = Make("btns", null);
		browser.trbtnNext = Button("buttonnext", btns, 10, 0, buttons).transform;
		browser.trbtnPrev = Button("buttonprev", btns, -10, 0, buttons).transform;
		Button("buttonback", btns, -10, 6, buttons);
		// Out of view at y 14 until a locked level shows.
		Shape("lock", null, 0, 14, -1);
		Shape("mainbg", null, 0, 0, 5);
		Text("tmtotal", Shape("totalpoints", null, 8, 6), 0, 0);
		List<GameObject> levels = new List<GameObject>();
		for (int i = 1; i <= CommonFunctions.totalLevels; i++) {
			ObserverCollider card = Button("level" + i, null, 0, 0, buttons);
			card.transform.localScale = new Vector3(0.001f, 0.001f, 1);
			Text("tmdtarget", card.gameObject, 0, 0.2f);
			Text("tmdtime", card.gameObject, 0, 0);
			Text("tmdbonus", card.gameObject, 0, -0.2f);
			levels.Add(card.gameObject);
		}
		browser.levels = levels.ToArray();
		browser.allColliders = buttons.ToArray();
	}

	static void CarSelection() {
		List<ObserverCollider> buttons = new List<ObserverCollider>();
		carselection browser = MainCamera(0, 0, -10).AddComponent<carselection>();
		Sounds(Make("sounds", null), "buttonclick", "selection");
		List<GameObject> cars = new List<GameObject>();
		for (int i = 0; i < CommonFunctions.totalPlayerCars; i++) {
			// Waiting off to the side, shrunk, until the browser brings it in.
			GameObject car = Shape("playercar0" + i, null, 25, 0);
			car.transform.localScale = new Vector3(0, 0, 1);
			Button(car.name, car, 0, 0, buttons).GetComponent<BoxCollider>().size = new Vector3(4, 2, 8);
			Text("tmhandlingvalue", car, 3, -3);
			Text("tmspeedvalue", car, 3, -4);
			Text("tmunlockvalue", car, 3, -5);
			Shape("imgpoints", car, 1, -5);
			cars.Add(car);
		}
		browser.cars = cars.ToArray();
		GameObject btns = Make("btns", null);
		browser.goBtns = btns;
		browser.trbtnNext = Button("buttonnext", btns, 10, 0, buttons).transform;
		browser.trbtnPrev = Button("buttonprev", btns, -10, 0, buttons).transform;
		Button("buttonback", btns, -10, 6, buttons);
		Button("btnFreePoints", btns, 8, 4, buttons);
		// Out of view (y 15 and -15) until a locked car shows.
		browser.carLocked = Shape("lock", null, 0, 15, -1);
		browser.btnUnlock = Button("btnunlock", null, 0, -15, buttons).gameObject;
		browser.goMainBg = Shape("mainbg", null, 0, 0, 5);
		Text("tmtotal", Shape("totalpoints", null, 8, 6), 0, 0);
		// The windows wait out of view at y 25.
		GameObject purchase = Shape("windowpurchase", null, 0, 25, -2);
		Text("tmTotalPoints", purchase, 0, 2);
		Text("tmunlockvalue", purchase, 0, 1);
		Text("tmpointsafterunlock", purchase, 0, 0);
		Button("btnok", purchase, -2, -2, buttons);
		Button("btncancel", purchase, 2, -2, buttons);
		GameObject message = Shape("windownpurchasemessage", null, 0, 25, -2);
		Button("messageok", message, 0, -2, buttons);
		Button("btnFreePoints2", message, 3, -2, buttons);
		GameObject noAds = Shape("windownoads", null, 0, 25, -2);
		Button("btnnoadscancel", noAds, 0, -2, buttons);
		browser.allColliders = buttons.ToArray();
	}

	public static Object Resource(string path) {
		string name = path.Substring(path.LastIndexOf('/') + 1);
		if (path.StartsWith("mats/")) {
			return new Material { name = name };
		}
		if (path.StartsWith("airplaneTex/")) {
			return new Texture { name = name };
		}
		return Prefab(path, name);
	}
}
