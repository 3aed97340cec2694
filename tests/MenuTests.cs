/*
 * Covers the front of the game: the splash fade, the starter and loading scenes that route onward,
 * and the main menu's sound toggle, intro animation, outside services, leaderboard sign-in, exit
 * popup and music carried into the level browser. In gameplay status the loading scene picks the
 * race scene from the level; in any other status it picks a menu scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class MenuTests : GameTest {
	[Fact]
	public void SplashFadesOutAndInThenOpensTheMainMenu() {
		Start("splash");
		Run("wait 3.1");
		// By 3.1 s the fade quad is fully clear, by 6.1 s it is fully opaque again, and the menu
		// loads just after that.
		Assert.Equal(0f, Find("fadebg").GetComponent<Renderer>().material.color.a, 2);
		Run("wait 3");
		Assert.Equal(1f, Find("fadebg").GetComponent<Renderer>().material.color.a, 2);
		Run("wait 0.2");
		Assert.Equal("mainmenu", Engine.scene);
	}

	[Fact]
	public void StarterRoutesThroughLoadingToTheMainMenu() {
		Start("starter");
		Run("wait 1.2");
		// Only the scene-change lines are compared, so other printed lines do not disturb the
		// order.
		Assert.Equal(new[] { "scene starter", "scene loading", "scene mainmenu" }, Engine.lines.Where(l => l.StartsWith("scene")));
	}

	[Fact]
	public void SoundSettingIsToggledAndKept() {
		Start("mainmenu");
		Run("tap btnsound");
		// Each tap flips the setting, storing 0 or 1 under "sound" and swapping the button
		// material; a restart reads the stored 0 back.
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal("soundoff", Find("btnsound").GetComponent<Renderer>().material.name);
		Run("tap btnsound");
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.Equal("soundon", Find("btnsound").GetComponent<Renderer>().material.name);
		PlayerPrefs.SetInt("sound", 0);
		Restart("mainmenu");
		Run("wait 0.1");
		Assert.False(mainmenu.isSoundOn);
		Assert.Equal("soundoff", Find("btnsound").GetComponent<Renderer>().material.name);
	}

	[Fact]
	public void IntroAnimationGrowsTheButtons() {
		Start("mainmenu");
		Run("wait 2.5");
		Assert.Equal(4f, Find("btnrate").transform.localScale.x, 2);
		Assert.True(Find("btnplay").GetComponent<Animator>().enabled);
		Assert.True(Find("bgsound").GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void RateShareAndMoreGamesReachTheirServices() {
		Start("mainmenu");
		Run("tap btnrate", "tap btnshare", "tap btnmoregames");
		Assert.True(Printed("OpenURL https://play.google.com/store/apps/details?id="));
		Assert.True(Printed("Share Share To: Hey Guys"));
		Assert.False(Printed("UnityAds Show"));
		Advertisement.ready = true;
		Run("tap btnmoregames");
		Assert.True(Printed("UnityAds Show"));
	}

	[Fact]
	public void LeaderboardSignsInBeforeShowingTheBoard() {
		Start("mainmenu");
		Run("tap btnleaderboard");
		// Two connect lines are expected after a single tap, and no board is shown until sign-in
		// succeeds.
		Assert.Equal(2, Engine.lines.Count(l => l.StartsWith("PlayGames Connect")));
		Assert.False(Printed("PlayGames ShowLeaderBoardsUI"));
		GooglePlayConnection.signIn = true;
		Run("tap btnleaderboard", "tap btnleaderboard");
		Assert.True(Printed("PlayGames ShowLeaderBoardsUI"));
	}

	[Fact]
	public void BackOpensTheExitPopupWhichCancelsOrQuits() {
		Start("mainmenu");
		Run("hold escape", "wait 0.3", "release escape", "wait 0.3");
		// The popup sits at y 0 when open and at 50 when closed, and the menu buttons are removed
		// while it is open.
		Assert.Equal(0f, Find("exitpopup").transform.position.y, 2);
		Assert.Null(Find("menubuttons"));
		Run("tap btnexitcancel", "wait 0.3");
		Assert.Equal(50f, Find("exitpopup").transform.position.y, 2);
		Assert.NotNull(Find("menubuttons/btnplay"));
		Run("hold escape", "wait 0.3", "release escape", "tap btnexitok");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void PlayOpensTheLevelBrowserKeepingTheMusicButBackToTheMenuDoesNotDoubleIt() {
		Start("mainmenu");
		Run("wait 2", "tap btnplay", "wait 1.1");
		Assert.Equal("levelselection", Engine.scene);
		Assert.True(Find("bgsound").GetComponent<AudioSource>().isPlaying);
		Run("wait 1", "tap buttonback", "wait 1.1");
		Assert.Equal("mainmenu", Engine.scene);
		// The music object survives the scene change, and returning to the menu leaves exactly one
		// of it.
		Assert.Single(Engine.objects, go => go.name == "bgsound");
	}

	[Fact]
	public void LoadingRoutesByGameStatusAndLevel() {
		carselection.selectedCar = "playercar00";
		// The environment for each level is read at index level minus 1, so level 5 reads
		// scenes[4], jungle.
		string[] scenes = { "city", "jungle", "bridge", "snow", "jungle", "dry", "bridge", "city", "snow", "jungle", "dry", "city", "snow", "bridge", "jungle", "dry" };
		for (int level = 1; level <= 16; level++) {
			mainmenu.gameStatus = mainmenu.GameStatus.gameplay;
			levelselection.selectedLevel = "level" + level;
			Start("loading");
			Run("wait 1.1");
			Assert.Equal(scenes[level - 1], Engine.scene);
		}
		foreach (var route in new[] { (mainmenu.GameStatus.menu, "mainmenu"), (mainmenu.GameStatus.levelsel, "levelselection"), (mainmenu.GameStatus.carsel, "carselection") }) {
			mainmenu.gameStatus = route.Item1;
			Start("loading");
			Run("wait 1.1");
			Assert.Equal(route.Item2, Engine.scene);
		}
	}
}
