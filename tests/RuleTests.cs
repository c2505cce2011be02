/*
 * Calls game rules directly, with no input: Utils helpers, the clamping done by Settings, and
 * FLSystem.ApplySplashDamage, which returns how many enemies the blast killed.
 */
using UnityEngine;
using Xunit;

public class RuleTests : GameTest {
	[Fact]
	public void UtilsCountBitsScaleRectsAndMeasureOnTheGround() {
		// CountBits counts every bit of the int, so -1 gives 32.
		Assert.Equal(new[] { 0, 1, 2, 32 }, new[] { Utils.CountBits(0), Utils.CountBits(8), Utils.CountBits(5), Utils.CountBits(-1) });
		Rect r = Utils.UVRect1024(512, 256, 1024, 128);
		// UVRect1024 divides each value by 1024: for example 512 becomes 0.5 and 128 becomes
		// 0.125.
		Assert.Equal(new[] { 0.5f, 0.25f, 1f, 0.125f }, new[] { r.x, r.y, r.width, r.height });
		Transform a = new GameObject("a").transform, b = new GameObject("b").transform;
		a.position = new Vector3(3, 50, 0);
		b.position = new Vector3(0, -7, 4);
		// The y values 50 and -7 are ignored: only the ground offset (3, 0) to (0, 4) counts,
		// which gives 5.
		Assert.Equal(5, Utils.GetAtlasDistance(a, b), 4);
	}

	[Fact]
	public void SettingsClampToTheSlidersAndApplyTheVolumes() {
		Persistent.ingameMenu = Persistent.MENUSTART_MAINMENU;
		Start("Menu");
		Settings s = new Settings { sfxVolume = 0, musicVolume = 2, mouseSensX = 0.1f, mouseSensY = 3, mouseInvertedY = true };
		s.Validate();
		// Validate clamps sfx from 0 up to 0.01, music from 2 down to 1, sensitivity on x from 0.1
		// up to 0.3 and on y from 3 down to 1, and applies both volumes.
		Assert.Equal(new[] { 0.01f, 1f, 0.3f, 1f }, new[] { s.sfxVolume, s.musicVolume, s.mouseSensX, s.mouseSensY });
		Assert.Equal(0.01f, AudioListener.volume);
		Assert.Equal(1f, MusicScript.GetInstance().audio.volume);
		s.musicVolume = -1;
		// Music may go down to 0, unlike sfx, whose floor is 0.01.
		s.ValidateMusicVolume();
		Assert.Equal(0f, MusicScript.GetInstance().audio.volume);
	}

	[Fact]
	public void SplashDamageCountsTheDeadAndHurtsThePlayerWithin() {
		Start("Game", "EASY");
		Vector3 pair = new Vector3(30, 0, 1.5f);
		// The first blast hurts the pair without killing them, the second kills both, and the
		// third finds no one left to kill.
		Assert.Equal(0, FLSystem.ApplySplashDamage(pair, 10, 60, 30, FLSystem.DMG_SPLASH_RPG));
		Assert.Equal(2, FLSystem.ApplySplashDamage(pair, 10, 60, 30, FLSystem.DMG_SPLASH_RPG));
		Assert.Equal(0, FLSystem.ApplySplashDamage(pair, 10, 60, 30, FLSystem.DMG_SPLASH_RPG));
		ThirdPersonController player = FLSystem.GetInstance().GetPlayerController();
		Assert.Equal(100, player.health);
		FLSystem.ApplySplashDamage(new Vector3(0, 0, 4), 5, 60, 30, FLSystem.DMG_SPLASH_RADIO);
		// The player is hurt only by the radio blast at (0, 0, 4), whose radius of 5 reaches him,
		// and goes from 100 to 70.
		Assert.Equal(70, player.health);
	}
}
