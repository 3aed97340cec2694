/*
 * Plays races through taps, tilts, key holds and waits, then checks the car, the camera, the HUD
 * texts and saved data: countdown, steering limits, traffic, crashes, pickups, finish, game over,
 * pause, speed-up buttons and the moving track. The car drives toward negative z, so anything it
 * has passed ends up at a larger z.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : GameTest {
	static float Y(string path) {
		return Find(path).transform.position.y;
	}

	/// <summary>
	/// Returns the car at that index in the traffic pool that createtrack holds on the scripts
	/// object.
	/// </summary>
	static GameObject Traffic(int index) {
		return Find("scripts").GetComponent<createtrack>().trafficCars[index];
	}

	[Fact]
	public void CountdownThenTheCameraFollowsTheCar() {
		CommonFunctions.savePlayerData();
		levelselection.selectedLevel = "level1";
		PlayerPrefs.SetString("selectedCar", "playercar00");
		Start("carselection");
		Run("tap playercar00/playercar00", "wait 1.1", "wait 0.1");
		Assert.Equal("city", Engine.scene);
		Assert.Equal("Get Ready", Text("countdown"));
		foreach (string step in new[] { "3", "2", "1", "GO" }) {
			Run("wait 1");
			Assert.Equal(step, Text("countdown"));
		}
		// Through the whole countdown the car holds its start position at z 172.
		Assert.Equal(172f, Car.position.z);
		Run("wait 2");
		Assert.Null(Find("countdown"));
		Assert.True(Camera.main.GetComponent<Smoothfollow>().enabled);
		Assert.NotNull(Find("gameplayUI/PauseButton1/PauseButton"));
		Run("wait 7");
		Assert.Equal("200", Text("gameplayUI/disp/speed"));
		Assert.Equal("39", Text("gameplayUI/disp/time"));
		// Once it follows, the camera rides 18 units behind the car, at the larger z, and 10 units
		// up.
		Assert.Equal(18f, Camera.main.transform.position.z - Car.position.z, 2);
		Assert.Equal(10f, Camera.main.transform.position.y, 2);
	}

	[Fact]
	public void TiltAndKeysSteerWithinTheRoad() {
		Race("level1");
		Run("tilt 0.3", "wait 0.5");
		// Positive tilt yaws the car and moves it toward negative x; the arrow keys put it at x 4
		// or -4, and a held tilt stops at the road edge near -7.6.
		Assert.True(Car.eulerAngles.y > 0);
		Assert.True(Car.position.x < 0);
		Run("tilt 0", "hold left", "wait 0.1");
		Assert.Equal(4f, Car.position.x);
		Run("release left", "hold right", "wait 0.1");
		Assert.Equal(-4f, Car.position.x);
		Run("release right", "tilt 0.5", "wait 3");
		Assert.Equal(-7.6f, Car.position.x, 1);
	}

	[Fact]
	public void TrafficAppearsAheadOnceTheCarRunsAtHalfSpeed() {
		Race("level1");
		Run("wait 3.6");
		carscript.carSpeed = 20;
		Run("wait 0.4");
		Assert.DoesNotContain(Find("scripts").GetComponent<createtrack>().trafficCars, car => car.activeSelf);
		Run("wait 3");
		GameObject[] traffic = Find("scripts").GetComponent<createtrack>().trafficCars.Where(car => car.activeSelf).ToArray();
		Assert.NotEmpty(traffic);
		// Forward is negative z, so cars more than 300 units ahead have z below Car.position.z
		// minus 300.
		Assert.All(traffic, car => Assert.True(car.transform.position.z < Car.position.z - 300));
		Assert.All(traffic, car => Assert.StartsWith("carontrack_", car.tag));
	}

	[Fact]
	public void CrashSlowsBlinksShakesAndExplodesButNotTwiceWhileBlinking() {
		Race("level1");
		Run("wait 6");
		Ahead(Traffic(0), 5, "carontrack_left");
		Run("wait 0.02");
		Assert.Equal("40", Text("gameplayUI/disp/speed"));
		Assert.False(Find("playercar").GetComponent<Renderer>().enabled);
		Assert.NotEqual(0f, Camera.main.transform.position.x);
		// One crash leaves one collision effect; a second hit while the car still blinks neither
		// adds another effect nor cuts the speed again, and the car shows again after 2 s.
		Assert.Single(Engine.objects, o => o.name.StartsWith("carcollision"));
		Ahead(Traffic(1), 4.5f, "carontrack_right");
		Run("wait 0.1");
		Assert.True(carscript.carSpeed > 21.5f);
		Assert.Single(Engine.objects, o => o.name.StartsWith("carcollision"));
		Run("wait 2");
		Assert.True(Find("playercar").GetComponent<Renderer>().enabled);
	}

	[Fact]
	public void CoinsAddTheLevelsPointsAndThePickupAddsTime() {
		Race("level6");
		Ahead(Prefab("prefabs/collectibles/collectibles_coin1"), 5);
		Run("wait 0.2");
		Assert.Equal("100", Text("gameplayUI/disp/points"));
		Ahead(Prefab("prefabs/collectibles/collectibles_coin5"), 5);
		Run("wait 0.2");
		// On level6, coin1 gives 100 and coin5 adds 200 more; the time pickup adds 4 to 5 seconds,
		// since the clock keeps ticking during the wait.
		Assert.Equal("300", Text("gameplayUI/disp/points"));
		int before = int.Parse(Text("gameplayUI/disp/time"));
		Ahead(Prefab("prefabs/collectibles/collectibles_timepower"), 5);
		Run("wait 0.2");
		Assert.InRange(int.Parse(Text("gameplayUI/disp/time")) - before, 4, 5);
	}

	[Fact]
	public void FinishLineClearsTheLevelAndUnlocksTheNext() {
		Race("level1");
		Ahead(Prefab("prefabs/collectibles/collectibles_coin1"), 5);
		Run("wait 0.2");
		Finish();
		Assert.Equal(50f, Y("levelcleared"), 2);
		Assert.Equal("Level Score: 50", Text("levelcleared/levelscore"));
		// The level score of 50 is the single coin, and the total of 1050 adds level1's 1000 win
		// points to it, starting from no saved score.
		Assert.Equal("Total Score: 1050", Text("levelcleared/totalscore"));
		Assert.Equal(1050, PlayerPrefs.GetInt("TotalScore"));
		Assert.Equal("no", PlayerPrefs.GetString("level2_locked"));
		Assert.True(Printed("PlayGames SubmitScoreById YOUR_LEADERBOARD_ID 1050"));
		Assert.False(Camera.main.GetComponent<Smoothfollow>().enabled);
		Run("wait 1.5");
		Assert.True(Printed("AdMob LoadInterstitialAd"));
		Run("tap LCPlayAgain", "wait 1.1");
		Assert.Equal("city", Engine.scene);
		Run("wait 7");
		Finish();
		Run("tap LCMainMenu", "wait 1.1");
		Assert.Equal("mainmenu", Engine.scene);
	}

	[Fact]
	public void AfterTheLastLevelTheGameIsCompleted() {
		Race("level16");
		Finish();
		// No coin is picked up, so the 11000 total on level16 comes from finishing alone.
		Assert.Equal(11000, PlayerPrefs.GetInt("TotalScore"));
		Assert.Equal("no", PlayerPrefs.GetString("level16_locked"));
		Run("tap LCNextLevel", "wait 1");
		Assert.Equal(50f, Y("gamecompleted"), 2);
		Assert.Null(Find("levelcleared"));
		Run("tap GCMainMenu", "wait 1.1");
		Assert.Equal("mainmenu", Engine.scene);
	}

	[Fact]
	public void TimeOutEndsTheRaceInGameOver() {
		Race("level11");
		Run("wait 33");
		// Game over on level11 arrives within 33 s of racing, and from then on the car does not
		// move.
		Assert.Equal(50f, Y("gameover"), 2);
		Assert.True(carscript.isGameOver);
		Assert.False(Find("playercar").GetComponent<Collider>().enabled);
		float z = Car.position.z;
		Run("wait 1");
		Assert.Equal(z, Car.position.z);
		Run("tap GOPlayAgain", "wait 1.1");
		Assert.Equal("dry", Engine.scene);
	}

	[Fact]
	public void PauseStopsTheRaceUntilResumed() {
		Race("level1");
		Run("tap PauseButton");
		float z = Car.position.z;
		string time = Text("gameplayUI/disp/time");
		Run("wait 1");
		Assert.Equal(z, Car.position.z);
		Assert.Equal(time, Text("gameplayUI/disp/time"));
		Assert.True(Find("scenesounds/snd_carrun").GetComponent<AudioSource>().mute);
		Assert.Equal(50f, Y("pausemenu"), 2);
		Run("tap PResume", "wait 1");
		Assert.False(gameplayUI.isGamePaused);
		Assert.False(Find("scenesounds/snd_carrun").GetComponent<AudioSource>().mute);
		// Resuming lets the car move on, to a smaller z.
		Assert.True(Car.position.z < z);
		Run("tap PauseButton", "tap PMainMenu", "wait 1.1");
		Assert.Equal("mainmenu", Engine.scene);
	}

	[Fact]
	public void PauseIsRefusedAfterTheFinish() {
		Race("level1");
		Finish();
		Run("tap PauseButton");
		Assert.False(gameplayUI.isGamePaused);
	}

	[Fact]
	public void SpeedUpButtonsAddTheBoostUpToTopSpeed() {
		Race("level1");
		Run("tap PauseButton");
		carscript.carSpeed = 50;
		Run("tap speedupleft");
		// A tap adds 0.26, taking 50 to 50.26, and the cap clamps 99.9 plus 0.26 to 100.
		Assert.Equal(50.26f, carscript.carSpeed, 3);
		carscript.carSpeed = 99.9f;
		Run("tap speedupright");
		Assert.Equal(100f, carscript.carSpeed);
	}

	[Fact]
	public void TimeAboveSixtyIsShownWhole() {
		Race("level7");
		Assert.Equal("70", Text("gameplayUI/disp/time"));
	}

	[Fact]
	public void ProgressBarTrackAndLeftBehindObjectsKeepPace() {
		Race("level1");
		float icon = GUI.controls.Last(c => c.kind == "Label").rect.y;
		GameObject passedTraffic = Ahead(Traffic(11), 30, "carontrack_left");
		passedTraffic.transform.position += new Vector3(12, 0, 0);
		GameObject coin = Ahead(Prefab("prefabs/collectibles/collectibles_coin1"), 30);
		coin.transform.position += new Vector3(12, 0, 0);
		Run("wait 9");
		// The progress label moves up the screen as the car advances, and track patch 0 has moved
		// on to z -1548; the passed traffic car and coin, set 12 units to the side of the car's
		// line, end up hidden or removed.
		Assert.True(GUI.controls.Last(c => c.kind == "Label").rect.y < icon);
		Assert.Equal(-1548f, Find("trackpatch0").transform.position.z);
		Assert.False(passedTraffic.activeSelf);
		Assert.DoesNotContain(coin, Engine.objects);
		Assert.NotEqual(0f, Find("playercar/wheel0").transform.eulerAngles.x);
	}

	[Fact]
	public void PatchLeftBehindCountsOnceUntilItIsPlacedAhead() {
		Race("level1");
		Ahead(Find("trackpatch2"), -400);
		Run("wait 0.5");
		// Leaving a patch behind lowers cntRoadPatch only once; only after the patch is put ahead
		// again does the next pass lower it to -2.
		Assert.Equal(-1, createtrack.cntRoadPatch);
		Ahead(Find("trackpatch2"), 100);
		Run("wait 0.1");
		Ahead(Find("trackpatch2"), -400);
		Run("wait 0.5");
		Assert.Equal(-2, createtrack.cntRoadPatch);
	}

	[Fact]
	public void AirplaneComesByAndTheJungleLightFlickers() {
		Race("level2");
		Run("wait 13.9");
		// At 13.9 s the jungle light is flashing away from its resting 0.3 with thunder playing,
		// and a second later it is back at 0.3.
		Assert.NotEqual(0.3f, Find("lightning").GetComponent<Light>().intensity);
		Assert.True(Find("scenesounds/snd_thunder").GetComponent<AudioSource>().isPlaying);
		Run("wait 1");
		Assert.Equal(0.3f, Find("lightning").GetComponent<Light>().intensity);
		Run("wait 5");
		// By 18.9 s the airplane carries an airplane texture and its propeller has turned.
		Assert.StartsWith("airplane_", Find("airplane").GetComponent<Renderer>().material.mainTexture.name);
		Assert.NotEqual(0f, Find("airplane/propeller").transform.eulerAngles.z);
	}
}
