/*
 * Calls the shared helper functions directly and checks lane positions per environment, level
 * number parsing, the saved key-value store, the turn-based ads and the sound volume.
 */
using UnityEngine;
using Xunit;

public class CommonFunctionsTests : GameTest {
	[Theory]
	[InlineData("bridge", 0, 2.2f)]
	[InlineData("bridge", 1, -2.2f)]
	[InlineData("city", 0, 2.5f)]
	[InlineData("city", 1, 6.74f)]
	[InlineData("city", 2, -2.5f)]
	[InlineData("city", 3, -6.74f)]
	[InlineData("dry", 0, 2.78f)]
	[InlineData("dry", 1, -2.78f)]
	[InlineData("snow", 0, 5.2f)]
	[InlineData("snow", 1, 0f)]
	[InlineData("snow", 2, -5.2f)]
	[InlineData("jungle", 0, 5.2f)]
	[InlineData("jungle", 2, -5.2f)]
	[InlineData("city", 4, 0f)]
	[InlineData("bridge", 2, 0f)]
	[InlineData("moon", 0, 0f)]
	public void VehiclePositionFollowsEnvironmentAndLane(string env, int lane, float x) {
		// City has four lanes at ±2.5 and ±6.74, bridge and dry have two, and snow and jungle have
		// three with the middle one at 0; a lane past the last one, or an unknown environment,
		// gives 0.
		carselection.selectedEnv = env;
		Assert.Equal(x, CommonFunctions.getVehiclePos(lane));
	}

	[Fact]
	public void LevelNumberIsReadAfterThePrefix() {
		// The second argument is the index where the digits begin: 5 skips "level" and 9 skips
		// "playercar".
		Assert.Equal(12, CommonFunctions.getLevelNumber("level12", 5));
		Assert.Equal(7, CommonFunctions.getLevelNumber("playercar07", 9));
	}

	[Fact]
	public void ChangeGameDictionaryAddsReplacesAndSaves() {
		CommonFunctions.changeGameDictionary("level3_locked", "no");
		CommonFunctions.changeGameDictionary("newkey", "1");
		Assert.Equal("no", CommonFunctions.getGameDictionaryData("level3_locked"));
		Assert.Equal("1", CommonFunctions.getGameDictionaryData("newkey"));
		Assert.Equal("no", PlayerPrefs.GetString("level3_locked"));
		Assert.Equal("1", PlayerPrefs.GetString("newkey"));
	}

	[Fact]
	public void TurnAdsAlternateBetweenTheTwoNetworks() {
		// The first turn only loads the AdMob interstitial, the second shows it, and the third
		// goes to Unity Ads once they are ready.
		CommonFunctions.showTurnAds();
		Assert.True(Printed("AdMob LoadInterstitialAd"));
		Assert.False(Printed("AdMob ShowInterstitialAd"));
		Assert.False(Printed("UnityAds Show"));
		CommonFunctions.showTurnAds();
		Assert.True(Printed("AdMob ShowInterstitialAd"));
		UnityEngine.Advertisements.Advertisement.ready = true;
		CommonFunctions.showTurnAds();
		Assert.True(Printed("UnityAds Show"));
	}

	[Fact]
	public void SoundVolumeFollowsTheSoundSetting() {
		AudioSource sound = new GameObject("sound").AddComponent<AudioSource>();
		mainmenu.isSoundOn = false;
		// With sound off the clip still starts, only at volume 0.
		CommonFunctions.PlaySound(sound);
		Assert.Equal(0f, sound.volume);
		Assert.True(sound.isPlaying);
		mainmenu.isSoundOn = true;
		CommonFunctions.PlaySound(sound);
		Assert.Equal(1f, sound.volume);
	}
}
