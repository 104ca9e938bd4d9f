/*
 * Drives the MainMenu scene through Game and checks the fade and sounds the one GameManager
 * carries into Level_1, the logo and Play button popping in, the three menu cameras' priorities,
 * the blinking intro prompt, Return and Submit per menu state, mouse hover and selection of the
 * terminal, and the TV flicker and orbiter. Each test restarts the menu and reads objects by name.
 */
using System.Linq;
using TMPro;
using Unity.Cinemachine;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Each priority check expects 30 on one of the three cameras and 10 on the other two.
	/// </summary>
	static int Priority(string cam) => Game.Get<CinemachineCamera>(cam).Priority;

	[Fact]
	public void OneGameManagerFadesInEachSceneWithItsSoundAndHud()
	{
		Game.Start("MainMenu");
		Game.Run("1");
		Assert.Contains("GameManager plays mainMenuSFX", Game.Printed());
		Assert.True(Game.Get<Image>("Fade").color.a > 0.9f);
		Assert.False(Game.Shown("CollectiblesHUD"));
		Game.Run("100");
		Assert.Equal(0f, Game.Get<Image>("Fade").color.a);

		GameManager first = Object.FindFirstObjectByType<GameManager>();
		Game.Run("100", "1 click=Play", "2");
		Assert.Equal("Level_1", SceneManager.GetActiveScene().name);
		Assert.Contains("GameManager plays levelStartSFX", Game.Printed());
		// Loading Level_1 must keep the same GameManager as the only one and leave a single Fade,
		// with the HUD reset and the fade starting over.
		Assert.Same(first, Assert.Single(Object.FindObjectsByType<GameManager>(FindObjectsSortMode.None)));
		Assert.Single(Engine.objects, o => o.name == "Fade");
		Assert.Equal("0/3", Game.Get<TMP_Text>("CollectiblesText").text);
		Assert.True(Game.Get<Image>("Fade").color.a > 0.9f);
	}

	[Fact]
	public void LogoThenPlayButtonPopInAfterTheFade()
	{
		Game.Start("MainMenu");
		Game.Run("100");
		Assert.False(Game.Shown("Logo"));
		Game.Run("5");
		Assert.InRange(Game.Find("Logo").transform.localScale.x, 0.1f, 0.9f);
		Assert.False(Game.Shown("Play"));
		// Before Play is shown a click on it only prints a notice; Capture keeps just what that
		// one line printed.
		Assert.Contains("no active button Play", Capture("1 click=Play"));
		Game.Run("40");
		Assert.Equal(1f, Game.Find("Logo").transform.localScale.x);
		Assert.True(Game.Shown("Play"));
		Assert.NotEqual(1f, Game.Find("Play").transform.localScale.x);
		Game.Run("20");
		Assert.Equal(1f, Game.Find("Play").transform.localScale.x);
		Game.Run("1 click=Play", "1");
		Assert.Equal("Level_1", SceneManager.GetActiveScene().name);
	}

	static string Capture(string line)
	{
		Game.Printed();
		Game.Run(line);
		return Game.Printed();
	}

	[Fact]
	public void WideThenBlinkingIntroThenReturnSelects()
	{
		Game.Start("MainMenu");
		Game.Run("100");
		Assert.Equal((30, 10, 10), (Priority("WideCam"), Priority("IntroCam"), Priority("SelectCam")));
		Assert.False(Game.Shown("InsertCoin"));
		Game.Run("1");
		Assert.Equal((10, 30, 10), (Priority("WideCam"), Priority("IntroCam"), Priority("SelectCam")));
		TMP_Text prompt = Game.Get<TMP_Text>("InsertCoin");
		Assert.True(prompt.enabled);
		Game.Run("55");
		// The prompt blinks: on when the intro starts, off within 55 frames, on again within 50
		// more; level selection stays off until Return.
		Assert.False(prompt.enabled);
		Game.Run("50");
		Assert.True(prompt.enabled);
		Assert.False(Game.Get<LevelSelectRaycaster>("LevelSelect").enabled);

		Game.Run("1 Return");
		Assert.Equal((10, 10, 30), (Priority("WideCam"), Priority("IntroCam"), Priority("SelectCam")));
		Assert.False(Game.Shown("InsertCoin"));
		Assert.True(Game.Get<LevelSelectRaycaster>("LevelSelect").enabled);
	}

	[Fact]
	public void SubmitSelectsInIntroButReturnDoesNothingInWide()
	{
		Game.Start("MainMenu");
		// Return and Submit in the wide shot change nothing; Submit once the intro has begun
		// selects.
		Game.Run("1 Return", "1 Submit");
		Assert.Equal(MainMenuFlow.MenuState.Wide, Game.Get<MainMenuFlow>("MainMenuFlow").state);
		Assert.Equal(30, Priority("WideCam"));
		Game.Run("100", "1 Submit");
		Assert.Equal(MainMenuFlow.MenuState.Selecting, Game.Get<MainMenuFlow>("MainMenuFlow").state);
	}

	[Fact]
	public void TheMouseOnTheDisplayHoversAndClickSelectsTheTerminal()
	{
		Game.Start("MainMenu");
		Renderer screen = Game.Get<Renderer>("Terminal");
		Game.Run("101", "1 Return");
		Game.Printed();
		Game.Run("1 mouse=960,540", "5");
		Assert.Equal("hoverMat", screen.material.name);
		// Splitting on plays hoverSfx leaves one piece per occurrence after the first, so Single
		// means the hover sound played once over six frames, not each frame.
		Assert.Single(Game.Printed().Split("plays hoverSfx")[1..]);
		Game.Run("1 mouse=20,20");
		Assert.Equal("normalMat", screen.material.name);
		Game.Run("1 mouse=960,540", "1 click");
		Assert.Contains("Terminal plays selectSfx", Game.Printed());
		Game.Run("1");
		Assert.Equal("Level_1", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void NoHoverOrSelectBeforeSelecting()
	{
		Game.Start("MainMenu");
		// Hover and click before Return must leave the terminal's material, its sounds and the
		// scene unchanged.
		Game.Run("101 mouse=960,540", "1 click", "1");
		Assert.Equal("normalMat", Game.Get<Renderer>("Terminal").material.name);
		Assert.DoesNotContain("Terminal plays", Game.Printed());
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void TvFlickersWithinItsRangesAndTheOrbiterCircles()
	{
		Game.Start("MainMenu");
		Vector3 pivot = Game.Find("Pivot").transform.position;
		Transform orbiter = Game.Find("Orbiter").transform;
		float radius = Vector3.Distance(orbiter.position, pivot);
		Light light = Game.Get<Light>("TV");
		// Samples the light every 5 frames, 20 times: all must lie in 0 to 2.5 and more than 10
		// must differ.
		var seen = Enumerable.Range(0, 20).Select(_ => { Game.Run("5"); return light.intensity; }).ToList();
		Assert.All(seen, i => Assert.InRange(i, 0f, 2.5f));
		Assert.True(seen.Distinct().Count() > 10);
		Color emission = Game.Get<Renderer>("TV").material.colors.Values.Single();
		Assert.InRange(emission.r, 0.6f, 2.2f);
		Assert.Equal(radius, Vector3.Distance(orbiter.position, pivot), 3);
		Assert.True(Vector3.Distance(orbiter.position, new Vector3(-1, 1, 0)) > 1);
	}
}
