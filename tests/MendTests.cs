/*
 * Checks behaviour that spans restarts and scene changes: the remembered sign-in answer, the
 * picker scene starting a race, the next-level route after a finish, and unlock flags surviving a
 * restart.
 */
using UnityEngine;
using Xunit;

public class MendTests : GameTest {
	[Fact]
	public void SignInAnswerIsRememberedSoALaterStartDoesNotAskAgain() {
		Start("mainmenu");
		Run("wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt("askedlogin"));
		Assert.Equal(0, PlayerPrefs.GetInt("playerloggedin"));
		Restart("mainmenu");
		Run("wait 0.1");
		// askedlogin is saved on the first start, so the restarted menu makes no PlayGames connect
		// attempt.
		Assert.False(Printed("PlayGames Connect"));
	}

	[Fact]
	public void PickerStartsTheRaceWithTheChosenCarOnTheBrowsersLevel() {
		Start("selection");
		Run("click car1", "click snow", "wait 0.1");
		Assert.Equal("snow", Engine.scene);
		Assert.Equal("playercar01", Find("playercar").GetComponent<Renderer>().material.name);
		Assert.Equal(-5100f, Find("finishline").transform.position.z);
		Assert.Equal("Get Ready", Text("countdown"));
	}

	[Fact]
	public void NextLevelOpensTheLevelBrowserOnTheNextLevel() {
		PlayerPrefs.SetString("selectedlevel", "level1");
		Race("level1");
		Finish();
		Run("tap LCNextLevel", "wait 1.1", "wait 2");
		Assert.Equal("levelselection", Engine.scene);
		Assert.Equal("Target: 530m", Text("level2/tmdtarget"));
		// Finishing level1 unlocks level2, so its lock sits at 14, the same height shown for the
		// open level1.
		Assert.Equal(14f, Find("lock").transform.position.y, 2);
	}

	[Fact]
	public void LastCarAndLevelStayUnlockedAfterARestart() {
		Start("levelselection");
		CommonFunctions.changeGameDictionary("level16_locked", "no");
		CommonFunctions.changeGameDictionary("playercar09locked", "no");
		Restart("levelselection");
		Run("wait 0.1");
		Assert.Equal("no", CommonFunctions.getGameDictionaryData("level16_locked"));
		Assert.Equal("no", CommonFunctions.getGameDictionaryData("playercar09locked"));
	}
}
