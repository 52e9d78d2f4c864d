/*
 * Drives the game through Program's text commands and checks scenes, shown objects, time scale,
 * saved preferences and console output. Each test begins with zeroed preferences and its own
 * captured output. It then calls Play to reset Program and jump to a build index, and Run for
 * further commands. Objects are looked up by name in the current scene, so an object that a later
 * scene load replaces must be fetched before that load.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests
{
	StringWriter output = new();

	/// <summary>
	/// xUnit makes a new instance for each test, so this zeroes the saved values, which persist in
	/// a file across tests, and captures the console for this test alone.
	/// </summary>
	public GameTests()
	{
		PlayerPrefs.SetInt("Vehicle", 0);
		PlayerPrefs.SetInt("unlockedLevels", 0);
		PlayerPrefs.SetInt("TotalEarning", 0);
		Console.SetOut(output);
	}

	static void Play(int scene, params string[] commands)
	{
		// Start resets the static state and loads MainMenu, then LoadScene swaps in the wanted
		// build index, where 0 is the menu and 2 is Level1.
		Program.Start();
		SceneManager.LoadScene(scene);
		Run(commands);
	}

	static void Run(params string[] commands)
	{
		foreach (string command in commands)
		{
			Program.Run(command);
		}
	}

	/// <summary>
	/// Finds the first object of that name, active or not; Shown reads activeSelf only, and On
	/// reads the first Behaviour on the object.
	/// </summary>
	static GameObject Get(string name) => SceneManager.objects.First(o => o.name == name);
	static bool Shown(string name) => Get(name).activeSelf;
	static bool On(string name) => Get(name).GetComponent<Behaviour>().enabled;
	static string Scene => SceneManager.GetActiveScene().name;

	[Fact]
	public void MenuShowsCashAndPlayOpensLevelSelection()
	{
		PlayerPrefs.SetInt("TotalEarning", 1234);
		Play(0, "show");
		Assert.Contains("cashText \"1234\"", output.ToString());
		// Fetched before the click, because loading LevelSelection replaces the object list and
		// this object could no longer be found.
		GameObject loading = Get("loading");
		Run("click Play");
		Assert.True(loading.activeSelf && Scene == "LevelSelection");
	}

	[Fact]
	public void StoreLinksAndExitDialog()
	{
		Play(0, "click moregames", "click rateus", "click exit");
		Assert.Matches("OpenURL .*developer\\?id=.*\nOpenURL .*details\\?id=", output.ToString());
		Assert.True(Shown("ExitDia"));
		Run("click exitNo");
		Assert.False(Shown("ExitDia") || Application.hasQuit);
		Run("click exit", "click exitYes");
		Assert.True(Application.hasQuit);
	}

	[Fact]
	public void LevelSelectionUnlocksSavedLevelsAndBackOpensMenu()
	{
		PlayerPrefs.SetInt("unlockedLevels", 2);
		Play(1, "click Level4");
		Assert.True(On("Level3") && !On("Level4"));
		Assert.Equal("Open", Get("Level3").GetComponent<UnityEngine.UI.Image>().sprite.name);
		PlayerPrefs.SetInt("unlockedLevels", 50);
		Play(1);
		Assert.True(On("Level10"));
		Run("click ButtonBack");
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void LevelButtonOpensLevelAndPagesSwap()
	{
		PlayerPrefs.SetInt("unlockedLevels", 10);
		Play(1, "click RightButton");
		Assert.True(Shown("Levelpage2") && !Shown("Levelpage1"));
		Run("click LeftButton");
		Assert.True(Shown("Levelpage1") && !Shown("Levelpage2"));
		GameObject loading = Get("loading");
		Run("click Level3");
		// Level3's button opens build index 4, the scene named Level3, and the test expects that
		// index stored under Level.
		Assert.True(loading.activeSelf && PlayerPrefs.GetInt("Level") == 4 && Scene == "Level3");
	}

	[Fact]
	public void LevelPicksVehicleSkyAndSnow()
	{
		PlayerPrefs.SetInt("Vehicle", 1);
		Play(5);
		Assert.True(Shown("Car2") && !Shown("Car1") && Shown("particlesSnow") && RenderSettings.skybox.name == "Snow");
		Play(6);
		Assert.True(RenderSettings.skybox.name == "City" && !Shown("particlesSnow"));
		Play(9);
		Assert.Equal("OldCity", RenderSettings.skybox.name);
	}

	[Fact]
	public void StuntSlowsTimeAndCameraCirclesCar()
	{
		Play(2, "touch Stunt");
		Assert.True(Time.timeScale == 0.3f && !Shown("MainCamera"));
		Vector3 start = Get("StuntCamera").transform.position;
		// At time scale 0.3, one second is 60 frames of 0.005 seconds each, in which the camera
		// must move about 1.2 units yet keep its distance from the origin, where the player
		// stands.
		Run("wait 1");
		Vector3 end = Get("StuntCamera").transform.position;
		Assert.InRange((end - start).magnitude, 1.1f, 1.3f);
		Assert.InRange(end.magnitude - start.magnitude, 0, 0.01f);
		Run("touch Ground");
		Assert.True(Time.timeScale == 1 && Shown("MainCamera") && !Shown("StuntCamera"));
	}

	[Fact]
	public void LandingCompletesLevelAfterFiveSecondsAndUnlocksNext()
	{
		// Completion is expected five seconds after landing, not yet at 4.9 seconds but by 5.1,
		// and a later fall must not turn it into a failure.
		Play(2, "touch Ground", "wait 4.9");
		Assert.False(Shown("LevelCompleteDia"));
		Run("wait 0.2", "touch LevelFailedCollider");
		Assert.True(Shown("LevelCompleteDia") && !Shown("LevelFailedDia") && !On("RCCCanvas"));
		Assert.InRange(PlayerPrefs.GetInt("TotalEarning"), 500, 799);
		Run("click HomeButton", "click Play");
		Assert.True(On("Level2") && !On("Level3"));
		PlayerPrefs.SetInt("unlockedLevels", 5);
		Play(2, "touch Ground", "wait 5.1");
		Assert.Equal(5, PlayerPrefs.GetInt("unlockedLevels"));
	}

	[Fact]
	public void FallingFailsLevel()
	{
		Play(2, "touch LevelFailedCollider");
		Assert.True(Shown("LevelFailedDia") && !On("RCCCanvas"));
	}

	[Fact]
	public void PauseResumeRestartNextAndHome()
	{
		Play(3, "click PauseButton");
		Assert.True(Time.timeScale == 0 && Shown("pauseDia"));
		Run("click Resume");
		Assert.True(Time.timeScale == 1 && !Shown("pauseDia") && On("RCCCanvas"));
		GameObject player = Get("Player");
		Run("click PauseButton", "click RestartButton");
		Assert.True(Scene == "Level2" && player != Get("Player") && Time.timeScale == 1);
		Run("touch Ground", "wait 5.1", "click NextButton");
		Assert.Equal("Level3", Scene);
		Run("click PauseButton", "click HomeButton");
		Assert.True(Scene == "MainMenu" && Time.timeScale == 1);
	}

	[Fact]
	public void MenuShowsBannerThenInterstitialThenVideo()
	{
		Play(0, "click exit");
		// Expects the banner destroyed, then a new banner, with the interstitial as the last
		// output so far.
		Assert.Matches("destroyed\nBanner .*\n(.*\n)*Interstitial .*\n$", output.ToString());
		Run("click exitNo");
		Assert.EndsWith("Unity Ads shows video\n", output.ToString());
	}
}
