using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
	/// <summary>
	/// Coin and Controller look the coin up on each use, so after a reload they reach the new
	/// scene's coin.
	/// </summary>
	static Rigidbody Coin => Game.Get<Rigidbody>("Coin");
	static CoinControllerX Controller => Game.Get<CoinControllerX>("Coin");
	static GameManager Manager => Object.FindFirstObjectByType<GameManager>();

	static void StartAt(float x, float y)
	{
		Game.Start("Level_1");
		Game.Find("Coin").transform.position = new Vector3(x, y, 0);
	}

	[Fact]
	public void RollingPushesHarderAndJumpsOnlyFromTheGround()
	{
		StartAt(2, 0.5f);
		Game.Run("25 Horizontal=1");
		float half = Coin.linearVelocity.x;
		Game.Run("25 Horizontal=1");
		// Speed after 50 frames of push must be about twice that after 25: if half is 2, the check
		// wants 3.8 to 4.2.
		Assert.InRange(Coin.linearVelocity.x, 1.9f * half, 2.1f * half);
		Game.Run("1 Jump", "1");
		Assert.InRange(Coin.linearVelocity.y, 6.5f, 7f);
		Game.Run("20");
		float before = Coin.linearVelocity.y;
		Game.Run("1 Jump", "1");
		// A second jump 20 frames into the air must not lift the coin: its upward speed has to
		// keep falling.
		Assert.True(Coin.linearVelocity.y < before);
	}

	[Fact]
	public void FTurnsTheCoinToWalkAtExactlyWalkSpeedAndBack()
	{
		StartAt(2, 0.5f);
		Game.Run("1", "1 F");
		Assert.Contains("Coin plays swoosh", Game.Printed());
		Assert.True(Controller.IsFlipping);
		Game.Run("13");
		Assert.True(Controller.IsWalking);
		Assert.Equal(RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation, Coin.constraints);
		Game.Run("10 Horizontal=1");
		// Walking holds the x speed at exactly 4 while Horizontal is held, and two frames without
		// input bring it to exactly 0.
		Assert.Equal(4f, Coin.linearVelocity.x);
		Game.Run("2");
		Assert.Equal(0f, Coin.linearVelocity.x);
		Game.Run("1 F", "13");
		Assert.False(Controller.IsWalking);
		Assert.Contains("Coin plays swoosh", Game.Printed());
	}

	[Fact]
	public void RollLoopGrowsWithSpeedFadesInTheAirAndLandingPlaysAnImpact()
	{
		StartAt(2, 0.5f);
		AudioSource roll = Game.Get<CoinAudio>("Coin").rollSource;
		Game.Run("10 Horizontal=1");
		Assert.True(roll.isPlaying);
		(float volume, float pitch) = (roll.volume, roll.pitch);
		Game.Run("10 Horizontal=1");
		Assert.True(roll.volume > volume && roll.pitch > pitch);
		Game.Run("1 Jump", "10");
		Assert.True(roll.volume < volume);
		Game.Run("15");
		Assert.False(roll.isPlaying);
		Game.Printed();
		Game.Run("60");
		Assert.Contains("Coin plays impact", Game.Printed());
	}

	[Fact]
	public void ImpactsBelowTheThresholdOrInsideTheCooldownAreSilent()
	{
		StartAt(2, 0.5f);
		Game.Run("10");
		Assert.DoesNotContain("impact", Game.Printed());
		// Each call forces a fall of 5 down for one frame: the first plays an impact, a second at
		// once falls inside the cooldown, and after 6 more frames one plays again.
		string Hit() { Coin.linearVelocity = new Vector3(0, -5, 0); Game.Run("1"); return Game.Printed(); }
		Assert.Contains("Coin plays impact", Hit());
		Assert.DoesNotContain("impact", Hit());
		Game.Run("6");
		Assert.Contains("Coin plays impact", Hit());
	}

	[Fact]
	public void TouchingACollectibleCountsItOnceWithSoundAndEffect()
	{
		StartAt(8, 0.5f);
		Game.Run("1");
		Assert.Contains("plays pickupSfx", Game.Printed());
		Assert.NotNull(Game.Find("PickupVFX(Clone)"));
		Assert.Equal(2, Engine.objects.FindAll(o => o.name == "Collectible").Count);
		Game.Run("10");
		Assert.Equal("1/3", Game.Get<TMP_Text>("CollectiblesText").text);
	}

	[Fact]
	public void PlateLocksAndSpinsThenRaisesTheGateOnceThenFFlips()
	{
		StartAt(19, 0.5f);
		Game.Run("1", "1 F");
		Assert.True(Controller.InputLocked);
		Game.Run("30 Horizontal=1");
		// While input is locked the held push must leave the coin at x 19, to two decimals, and
		// the gate shut.
		Assert.Equal(19f, Coin.transform.position.x, 2);
		Assert.DoesNotContain("gateOpen", Game.Printed());
		Game.Run("50");
		Assert.Contains("Gate plays gateOpen", Game.Printed());
		Assert.False(Controller.InputLocked);
		Game.Run("50");
		Assert.Equal(4.5f, Game.Find("Gate").transform.position.y, 3);
		Game.Run("1 F");
		Assert.Contains("Coin plays swoosh", Game.Printed());
	}

	[Fact]
	public void RunningIntoTheLauncherThrowsTheCoinUp()
	{
		StartAt(29.05f, 0.5f);
		Game.Run("1");
		Assert.Contains("animator: Launcher trigger Launch", Game.Printed());
		Assert.Equal(15f, Coin.linearVelocity.y, 3);
	}

	[Fact]
	public void TrampolinePressesDownThenThrowsTheCoinAndComesBack()
	{
		StartAt(50, 1f);
		Transform pillow = Game.Find("Pillow").transform, spring = Game.Find("Spring").transform;
		Game.Run("5");
		Assert.Equal(0.25f, pillow.position.y, 2);
		Assert.Equal(0.5f, spring.localScale.x, 2);
		Game.Run("15");
		Assert.True(Coin.linearVelocity.y > 5);
		Assert.Equal(0.55f, pillow.position.y, 3);
		Assert.Equal(1f, spring.localScale.x);
	}

	[Fact]
	public void DeathFadesAndReloadsAndRReloadsAtOnce()
	{
		StartAt(8, 0.5f);
		Game.Run("1");
		GameObject coin = Game.Find("Coin");
		coin.transform.position = new Vector3(-5, -7, 0);
		Game.Run("1");
		Assert.Contains("GameManager plays deathSFX", Game.Printed());
		Game.Run("100");
		Assert.Equal(1f, Game.Get<Image>("Fade").color.a);
		Game.Run("2");
		// About 100 frames after death the fade is fully black and two more reload the scene: a
		// new Coin object and the count back at 0/3.
		Assert.NotSame(coin, Game.Find("Coin"));
		Assert.Equal("0/3", Game.Get<TMP_Text>("CollectiblesText").text);

		Game.Find("Coin").transform.position = new Vector3(8, 0.5f, 0);
		// R reloads without the fade: that frame the count still reads 1/3, and one frame later
		// the coin is back at x 2 with 0/3.
		Game.Run("2", "1 R");
		Assert.Equal("1/3", Game.Get<TMP_Text>("CollectiblesText").text);
		Game.Run("1");
		Assert.Equal(2f, Game.Find("Coin").transform.position.x);
		Assert.Equal("0/3", Game.Get<TMP_Text>("CollectiblesText").text);
		Manager.FadeOutToBlack();
		Game.Run("101");
		Assert.Equal(1f, Game.Get<Image>("Fade").color.a);
	}

	[Fact]
	public void GoalWithAllCollectiblesShowsLevelCompleteAndItsButtonLoadsTheMenu()
	{
		StartAt(58, 0.5f);
		Manager.AddCollectible(3);
		Game.Run("100");
		Assert.False(Game.Shown("LevelComplete"));
		Game.Run("2");
		Assert.True(Game.Shown("LevelComplete") && Game.Shown("MainMenuButton"));
		Assert.False(Game.Shown("NotEnough"));
		Game.Run("1 click=MainMenuButton", "1");
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
		Assert.False(Game.Shown("CollectiblesHUD"));
	}

	[Fact]
	public void GoalWithTooFewCollectiblesShowsNotEnough()
	{
		StartAt(2, 0.5f);
		Manager.AddCollectible(2);
		Game.Run("101");
		Game.Find("Coin").transform.position = new Vector3(58, 0.5f, 0);
		Game.Run("102");
		Assert.True(Game.Shown("NotEnough"));
		Assert.False(Game.Shown("LevelComplete") || Game.Shown("MainMenuButton"));
		Assert.Equal(0f, Game.Get<Image>("Fade").color.a);
	}

	[Fact]
	public void TipFadesInWhileTheCoinIsInItsTrigger()
	{
		StartAt(5, 0.5f);
		TMP_Text tip = Game.Get<TMP_Text>("TipText");
		Game.Run("1");
		// The tip starts near alpha 0 (checked to one decimal), reaches 1 within 25 frames in the
		// trigger, and is back at 0 after 26 frames outside it.
		Assert.Equal(0f, tip.color.a, 1);
		Game.Run("25");
		Assert.Equal(1f, tip.color.a);
		Game.Find("Coin").transform.position = new Vector3(2, 0.5f, 0);
		Game.Run("26");
		Assert.Equal(0f, tip.color.a);
	}
}
