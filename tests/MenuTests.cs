/*
 * Opens MainMenu or Splash with chosen PlayerPrefs and calls the menu's button methods by name
 * through SendMessage, as a click would. After each call the tests check which panels are active,
 * which ad slots are on screen and what was saved to PlayerPrefs. AdsScript.OnScreen survives
 * LoadScene, so ads shown in one step stay until removed. The expected ad arrays are in
 * alphabetical order because OnScreen is a SortedSet.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest {
	static void Click (string method, object value = null) {
		// A value that is IConvertible, such as an int or a bool, is converted by Call to the
		// parameter type of the target method.
		Find("Menu").SendMessage(method, value);
	}

	static bool Ad (string slot) => AdsScript.OnScreen.Contains(slot);

	/// <summary>
	/// Transform.Find matches by parent, so this picks the Buy child of one gun lock, not any other
	/// object named Buy.
	/// </summary>
	static GameObject BuyButton (int gun) => Find("GunLock" + gun).transform.Find("Buy").gameObject;

	[Fact]
	public void SplashLoadsTheMenuAfterItsWaitAndNotBefore () {
		Open("Splash");
		Engine.Run(1.9f);
		Assert.Equal("Splash", Engine.SceneName);
		Engine.Run(0.2f);
		Assert.Equal("MainMenu", Engine.SceneName);
		Assert.True(On("Menu"));
	}

	[Fact]
	public void OpeningShowsRightAdsPricesAndHidesSavedLocksButLevelZeros () {
		// The saved flags are expected to hide LevelLock2 but not LevelLock0, and to hide GunLock1
		// because key "1" is "true".
		PlayerPrefs.SetString("0unlocked", "true");
		PlayerPrefs.SetString("2unlocked", "true");
		PlayerPrefs.SetString("1", "true");
		Open("MainMenu");
		Assert.Equal(new[] { "BottomRightNativeAd", "TopRightNativeAd" }, AdsScript.OnScreen);
		Assert.Equal(new[] { true, true, false }, Row("LevelLock", 3));
		Assert.Equal(new[] { true, false }, Row("GunLock", 2));
		Assert.Equal("1500", Find("GunPrice0").GetComponent<Text>().text);
		Assert.Equal("2500", Find("GunPrice1").GetComponent<Text>().text);
		Assert.True(On("MainPanel"));
	}

	[Fact]
	public void LevelSelectionFlagOpensTheSavedModeWithLeftAds_MainMenuFlagClosesIt () {
		PlayerPrefs.SetInt("ModeLevel", 1);
		// isLevelSelection and isMainMenu are static, so they keep their values across the
		// LoadScene inside Open.
		MainMenu.isLevelSelection = true;
		Open("MainMenu");
		Assert.Equal(new[] { "BottomLeftNativeAd", "TopLeftNativeAd" }, AdsScript.OnScreen);
		Assert.True(On("LevelSelectionPanel") && !On("MainPanel"));
		Assert.Equal(new[] { false, true }, Row("ModeScroll", 2));

		MainMenu.isLevelSelection = false;
		MainMenu.isMainMenu = true;
		Click("Start");
		Assert.False(On("LevelSelectionPanel") || On("ModeScroll1"));
		Assert.True(On("MainPanel"));
	}

	[Fact]
	public void ScoreLabelShowsTheSavedScoreEachFrame () {
		Open("MainMenu");
		// The score is saved after the scene opens, so the label can only show 1200 if it is read
		// again during a frame.
		PlayerPrefs.SetInt("totalscore", 1200);
		Engine.Run(Engine.Step);
		Assert.Equal("1200", Find("Score").GetComponent<Text>().text);
	}

	[Fact]
	public void GunSelectionOpensShowsOneGunAtATimeAndGoesBack () {
		Open("MainMenu");
		Click("MainToGunSelection");
		Assert.True(On("GunSelectionPanel") && Ad("SmartBanner"));
		Assert.False(On("MainPanel") || On("QuitButton") || Ad("TopRightNativeAd") || Ad("BottomRightNativeAd"));
		for (int gun = 0; gun < 3; gun++) {
			Click("GunSelection", gun);
			Assert.Equal(Enumerable.Range(0, 3).Select(i => i == gun), Row("GunSpec", 3));
		}
		Click("GunSelectionToMenu");
		Assert.True(On("MainPanel") && On("QuitButton") && Ad("StartApp") && Ad("TopRightNativeAd") && Ad("BottomRightNativeAd"));
		Assert.False(On("GunSelectionPanel") || Ad("SmartBanner"));
	}

	[Fact]
	public void BuyingAGunPaysItsPriceAndUnlocksIt_WithTooLittleNothingChanges () {
		// Gun 0 costs 1500, so 2000 leaves 500. Gun 1 costs 2500, which is more than 500, so the
		// score, the Buy button and key "1" all stay as they were; GetString gives "" for a key
		// that was never saved.
		PlayerPrefs.SetInt("totalscore", 2000);
		Open("MainMenu");
		Click("BuyGun", 0);
		Assert.Equal(500, PlayerPrefs.GetInt("totalscore"));
		Assert.False(BuyButton(0).activeSelf);
		Assert.Equal("true", PlayerPrefs.GetString("0"));

		Click("BuyGun", 1);
		Assert.Equal(500, PlayerPrefs.GetInt("totalscore"));
		Assert.True(BuyButton(1).activeSelf);
		Assert.Equal("", PlayerPrefs.GetString("1"));
	}

	[Fact]
	public void EnvironmentAndModeOpenAndGoBack () {
		Open("MainMenu");
		Click("MainToGunSelection");
		Click("GunSelectionPlay", 2);
		Assert.Equal(2, PlayerPrefs.GetInt("GunSelect"));
		Assert.True(On("EnvironmentPanel") && Ad("TopLeftNativeAd") && Ad("BottomLeftNativeAd"));
		Assert.False(On("GunSelectionPanel") || Ad("SmartBanner"));

		Click("SetMode", 1);
		Assert.Equal(1, PlayerPrefs.GetInt("ModeLevel"));
		Assert.True(On("ModeScroll1") && On("LevelSelectionPanel"));
		Click("LevelSelectionToEnviroment");
		Assert.False(On("ModeScroll1") || On("LevelSelectionPanel"));
		Assert.True(On("EnvironmentPanel"));

		Click("EnviromentToGunSelection");
		Assert.True(On("GunSelectionPanel") && Ad("SmartBanner"));
		Assert.False(On("EnvironmentPanel") || Ad("TopLeftNativeAd") || Ad("BottomLeftNativeAd"));
	}

	[Fact]
	public void SetLevelShowsLoadingAndAdsThenLoadsTheGameAfterItsTime () {
		Open("MainMenu");
		Click("GunSelectionPlay", 0);
		Click("SetLevel", 3);
		Assert.Equal(3, PlayerPrefs.GetInt("level"));
		Assert.True(On("LoadingPanel") && Ad("CenterNativeAd"));
		Assert.False(Ad("TopLeftNativeAd") || Ad("BottomLeftNativeAd") || Ad("Admob"));
		// Admob is expected by 0.6 s. At 1.4 s the scene is still MainMenu, and by 1.6 s it is
		// GameScene. Because OnScreen outlives the load, CenterNativeAd being gone means it was
		// removed.
		Engine.Run(0.6f);
		Assert.True(Ad("Admob"));
		Engine.Run(0.8f);
		Assert.Equal("MainMenu", Engine.SceneName);
		Engine.Run(0.2f);
		Assert.Equal("GameScene", Engine.SceneName);
		Assert.False(Ad("CenterNativeAd"));
	}

	[Fact]
	public void SettingsPanelOpensAndCloses () {
		Open("MainMenu");
		Click("SettingPanel", true);
		Assert.True(On("SettingPanel"));
		Click("SettingPanel", false);
		Assert.False(On("SettingPanel"));
	}

	[Fact]
	public void SoundAndMusicMuteAndUnmute () {
		Open("MainMenu");
		foreach (var button in new[] { "Sound", "Music" }) {
			Click(button, true);
			Assert.Equal(0, AudioListener.volume);
			Click(button, false);
			Assert.Equal(1, AudioListener.volume);
		}
	}

	[Fact]
	public void LockLevelScalesTheLockToOneOverTime () {
		Open("MainMenu");
		Click("LockLevel", 2);
		// The iTween stub eases with done*(2-done) over one second, so a lock scaled 0.8 reaches
		// 0.95 at 0.5 s, and the scale is held at exactly 1 once a full second has passed.
		Engine.Run(0.5f);
		Assert.InRange(Find("LevelLock2").transform.localScale.x, 0.81f, 0.99f);
		Engine.Run(0.6f);
		Assert.Equal("(1.0, 1.0, 1.0)", Find("LevelLock2").transform.localScale.ToString());
	}

	[Fact]
	public void LinksOpenTheirAddresses () {
		Open("MainMenu");
		Click("RateUs");
		Click("PrivacyPolicy");
		Click("MoreGames");
		// Each printed line starts with the 8 characters "OpenURL ", which are cut off here; the
		// links must appear in the order they were clicked.
		Assert.Equal(new[] { "market://details?id=com.example.helicoptershooter", "https://examplestudio.example/games/",
			"https://play.google.com/store/search?q=examplestudio&hl=en" },
			output.ToString().Split('\n').Where(l => l.StartsWith("OpenURL ")).Select(l => l.Substring(8).Trim()));
	}

	[Fact]
	public void QuitClosesTheApplication () {
		Open("MainMenu");
		Click("Quit");
		// The Application.Quit stub sets Engine.QuitRequested, which stops Engine.Run and the
		// example's input loop.
		Assert.True(Engine.QuitRequested);
	}
}
