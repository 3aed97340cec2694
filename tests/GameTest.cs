using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a new start of the player: an empty world and prefs, and the scripts'
/// statics as first loaded. Tests drive the game with the player's own commands.
/// </summary>
public abstract class GameTest : IDisposable {
	protected GameTest() {
		Engine.Reset();
		Engine.random = new System.Random(7);
		ResetScripts();
	}

	public void Dispose() {
		Assert.DoesNotContain(Engine.lines, line => line.StartsWith("exception"));
	}

	/// <summary>
	/// The scripts' statics as first loaded; the settings dictionary is copied, as the game changes it.
	/// </summary>
	static readonly List<(FieldInfo field, object value)> firstLoaded = typeof(CommonFunctions).Assembly.GetTypes()
		.Where(t => typeof(Component).IsAssignableFrom(t))
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral)
		.Select(f => (f, Copy(f.GetValue(null)))).ToList();

	static object Copy(object value) {
		return value is Dictionary<string, string> ? new Dictionary<string, string>((Dictionary<string, string>)value) : value;
	}

	static void ResetScripts() {
		foreach (var first in firstLoaded) {
			first.field.SetValue(null, Copy(first.value));
		}
	}

	/// <summary>
	/// A new start of the player that keeps the saved prefs.
	/// </summary>
	protected static void Restart(string scene) {
		var saved = PlayerPrefs.data.ToList();
		Engine.Reset();
		ResetScripts();
		foreach (var pref in saved) {
			PlayerPrefs.data[pref.Key] = pref.Value;
		}
		Program.Start(scene);
	}

	protected static void Start(string scene) {
		Program.Start(scene);
	}

	protected static void Run(params string[] commands) {
		foreach (string command in commands) {
			Program.Run(command);
		}
	}

	protected static GameObject Find(string path) {
		return GameObject.Find(path);
	}

	protected static string Text(string path) {
		return Find(path).GetComponent<TextMesh>().text;
	}

	protected static bool Printed(string start) {
		return Engine.lines.Any(line => line.StartsWith(start));
	}

	/// <summary>
	/// From the car browser, as the level browser leaves it, into the level's race; the countdown is
	/// over and the car drives when this returns.
	/// </summary>
	protected static void Race(string level, string car = "playercar00") {
		CommonFunctions.savePlayerData();
		levelselection.selectedLevel = level;
		PlayerPrefs.SetString("selectedCar", car);
		Start("carselection");
		Run("tap " + car + "/" + car, "wait 1.1", "wait 6.1");
	}

	/// <summary>
	/// Puts the car just short of the finish line and lets it cross.
	/// </summary>
	protected static void Finish() {
		Car.position = new Vector3(0, 0, float.Parse(CommonFunctions.getGameDictionaryData(levelselection.selectedLevel + "_distance")) + 5.5f);
		Run("wait 1");
	}

	protected static Transform Car {
		get { return Find("playercar").transform; }
	}

	/// <summary>
	/// Puts a pooled or prefab object in the car's path, ahead by the distance given.
	/// </summary>
	protected static GameObject Ahead(GameObject go, float distance, string tag = null) {
		go.SetActive(true);
		go.tag = tag ?? go.tag;
		go.transform.position = new Vector3(Car.position.x, 0, Car.position.z - distance);
		return go;
	}

	protected static GameObject Prefab(string path) {
		return (GameObject)UnityEngine.Object.Instantiate(Resources.Load(path), Vector3.zero, Quaternion.identity);
	}
}
