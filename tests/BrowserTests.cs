/*
 * Drives the level and car browsers with taps and waits, then checks what they show and store:
 * level targets, times and win points, car stats and prices, where the lock sits, which scene
 * follows a tap, and how points are spent or earned. Every test starts in the level browser scene,
 * directly or through BrowseCars, and each tap is followed by a wait before the screen is read.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class BrowserTests : GameTest {
	/// <summary>
	/// Through the level browser, as the game goes, into the car browser on level1.
	/// </summary>
	static void BrowseCars(int nextTaps = 0) {
		Start("levelselection");
		Run("wait 2", "tap level1", "wait 1.5", "wait 1");
		// nextTaps counts pages past the first car; with 2 the browser stands on playercar02, the
		// first car in these tests with a price.
		for (int i = 0; i < nextTaps; i++) {
			Run("tap buttonnext", "wait 1.5");
		}
	}

	[Fact]
	public void LevelBrowserPagesThroughLevelsAndShowsTheLock() {
		Start("levelselection");
		Run("wait 2");
		Assert.Equal("Target: 510m", Text("level1/tmdtarget"));
		Assert.Equal("Time: 43sec", Text("level1/tmdtime"));
		Assert.Equal("Win Points: 1000", Text("level1/tmdbonus"));
		// The lock rests at y 14 while the shown level is open and comes down to about -0.38 on
		// the locked level2.
		Assert.Equal(14f, Find("lock").transform.position.y, 2);
		Run("tap buttonnext", "wait 2");
		Assert.Equal("Target: 530m", Text("level2/tmdtarget"));
		Assert.Equal("Time: 44sec", Text("level2/tmdtime"));
		Assert.Equal("Win Points: 1600", Text("level2/tmdbonus"));
		Assert.Equal(-0.38f, Find("lock").transform.position.y, 2);
		// Tapping a locked level keeps the browser open and leaves selectedlevel on level1.
		Run("tap level2", "wait 1");
		Assert.Equal("levelselection", Engine.scene);
		Assert.Equal("level1", PlayerPrefs.GetString("selectedlevel"));
		Assert.NotNull(Find("btns"));
		Run("tap buttonprev", "wait 2", "tap level1", "wait 1.5");
		Assert.Equal("carselection", Engine.scene);
		Assert.Equal("level1", PlayerPrefs.GetString("selectedlevel"));
	}

	[Fact]
	public void LevelBrowserStopsAtTheFirstAndLastLevel() {
		Start("levelselection");
		Run("wait 2");
		Assert.Null(Find("buttonprev"));
		// selectedlevel is written before the restart, so the browser opens straight on level16
		// without paging.
		PlayerPrefs.SetString("selectedlevel", "level16");
		Restart("levelselection");
		Run("wait 2");
		Assert.Equal("Target: 1630m", Text("level16/tmdtarget"));
		Assert.Null(Find("buttonnext"));
		Run("tap buttonprev", "wait 2");
		Assert.Equal("Target: 730m", Text("level15/tmdtarget"));
	}

	[Fact]
	public void BackButtonsReturnThroughTheBrowsers() {
		BrowseCars();
		Run("tap buttonback", "wait 1.1");
		Assert.Equal("levelselection", Engine.scene);
		Run("wait 1", "tap buttonback", "wait 1.1");
		Assert.Equal("mainmenu", Engine.scene);
	}

	[Fact]
	public void CarBrowserPagesThroughCarsAndShowsPrices() {
		BrowseCars();
		Assert.Equal("1.25", Text("playercar00/tmhandlingvalue"));
		Assert.Equal("200", Text("playercar00/tmspeedvalue"));
		Assert.Equal("", Text("playercar00/tmunlockvalue"));
		Assert.Null(Find("buttonprev"));
		// Two pages on, playercar02 shows its 10000 price with the lock at y 0, and tapping it
		// only prints an error; eight further pages reach playercar09, the last car, where the
		// next button is gone.
		Run("tap buttonnext", "wait 1.5", "tap buttonnext", "wait 1.5");
		Assert.Equal("1.35", Text("playercar02/tmhandlingvalue"));
		Assert.Equal("230", Text("playercar02/tmspeedvalue"));
		Assert.Equal("10000", Text("playercar02/tmunlockvalue"));
		Assert.Equal(0f, Find("lock").transform.position.y, 2);
		Run("tap playercar02/playercar02");
		Assert.True(Printed("error: nothing to tap at playercar02"));
		for (int i = 0; i < 8; i++) {
			Run("tap buttonnext", "wait 1.5");
		}
		Assert.Equal("400", Text("playercar09/tmspeedvalue"));
		Assert.Null(Find("buttonnext"));
	}

	[Fact]
	public void UnlockWithTooFewPointsShowsTheMessage() {
		BrowseCars(2);
		Run("tap btnunlock", "wait 1");
		// The message window comes down to y 0 while the purchase window stays up at 25, since the
		// starting score of 0 is below the 10000 price.
		Assert.Equal(0f, Find("windownpurchasemessage").transform.position.y, 2);
		Assert.Equal(25f, Find("windowpurchase").transform.position.y, 2);
		Run("tap messageok", "wait 1");
		Assert.Equal(25f, Find("windownpurchasemessage").transform.position.y, 2);
		Assert.Equal("yes", CommonFunctions.getGameDictionaryData("playercar02locked"));
	}

	[Fact]
	public void PurchaseSpendsPointsOnlyOnOk() {
		PlayerPrefs.SetInt("TotalScore", 12000);
		BrowseCars(2);
		Run("tap btnunlock", "wait 1");
		Assert.Equal("Total Points: 12000", Text("windowpurchase/tmTotalPoints"));
		Assert.Equal("Unlock Points: 10000", Text("windowpurchase/tmunlockvalue"));
		// The 12000 total minus the 10000 price gives the 2000 shown; Cancel leaves both the score
		// and the lock alone, and only OK spends.
		Assert.Equal("Points after unlock: 2000", Text("windowpurchase/tmpointsafterunlock"));
		Run("tap btncancel", "wait 1");
		Assert.Equal(12000, PlayerPrefs.GetInt("TotalScore"));
		Assert.Equal("yes", CommonFunctions.getGameDictionaryData("playercar02locked"));
		Run("tap btnunlock", "wait 1", "tap btnok", "wait 1");
		Assert.Equal(2000, PlayerPrefs.GetInt("TotalScore"));
		Assert.Equal("2000", Text("totalpoints/tmtotal"));
		Assert.Equal("no", PlayerPrefs.GetString("playercar02locked"));
		Run("tap playercar02/playercar02", "wait 1.1");
		Assert.Equal("city", Engine.scene);
		Assert.Equal("playercar02", carselection.selectedCar);
	}

	[Fact]
	public void FreePointsNeedAWatchedAd() {
		BrowseCars();
		Run("tap btnFreePoints", "wait 1");
		Assert.Equal(0f, Find("windownoads").transform.position.y, 2);
		Run("tap btnnoadscancel", "wait 1");
		Assert.Equal(25f, Find("windownoads").transform.position.y, 2);
		// Until an ad is ready the no-ads window appears; once ready, a skipped ad pays nothing
		// and a finished one adds 100 points.
		Advertisement.ready = true;
		Advertisement.result = ShowResult.Skipped;
		Run("tap btnFreePoints");
		Assert.Equal(0, PlayerPrefs.GetInt("TotalScore"));
		Advertisement.result = ShowResult.Finished;
		Run("tap btnFreePoints");
		Assert.Equal(100, PlayerPrefs.GetInt("TotalScore"));
		Assert.Equal("100", Text("totalpoints/tmtotal"));
	}

	[Fact]
	public void UnlockedCarStartsTheRaceOfTheLevelsEnvironment() {
		BrowseCars();
		Run("tap playercar00/playercar00", "wait 1.1");
		Assert.Equal("city", carselection.selectedEnv);
		Assert.Equal("city", Engine.scene);
		// Leaving the menus for the race removes the menu music object.
		Assert.Null(Find("bgsound"));
	}
}
