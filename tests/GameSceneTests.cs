/*
 * Plays the Game scene through the GameTest helpers: each test starts a level with a difficulty,
 * holds or presses named inputs on Host, steps frames or seconds, and then checks the text screen,
 * the lines in Host.log and the state of player objects. Console commands given through
 * Program.Command place rockets and bombers at chosen world points, so a kill can happen without
 * any aiming. Several checks depend on timing: a wheel switch is held back for a while, bomb drops
 * must land within a few hundredths of a second, and a scene change shows up only one frame later.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameSceneTests : GameTest {
	[Fact]
	public void BootcampRunsFromItsFirstMessageToTheDifficultyMenu() {
		Start("Game", "BOOTCAMP");
		Assert.True(Shows("Welcome to the Boot Camp!"));
		// The axes are set back to 0 after the single frame, so the walking step is passed without
		// leaving the player moving through the steps that follow.
		RunUntil("W, A, S, and D");
		Host.Hold("Vertical", 1);
		Host.Hold("Horizontal", -1);
		Host.Frame();
		Host.Hold("Vertical", 0);
		Host.Hold("Horizontal", 0);
		RunUntil("look around");
		Host.Hold("Mouse X", 1);
		RunUntil("explore a little");
		Host.Hold("Mouse X", 0);
		RunUntil("SPACEBAR");
		Host.Press("Jump");
		RunUntil("fire your pistol");
		Host.Press("Fire1");
		RunUntil("look over the shoulder");
		Host.Press("Fire2");
		RunUntil("reload your weapon");
		Host.Press("Reload");

		// The extra frame after the message is what lets the wave's spawn reach the log before it
		// is checked.
		RunUntil("Shoot him in the head");
		Host.Frame();
		Assert.Contains("spawned Wave1", Host.log);
		Assert.Equal(0, FLSystem.GetInstance().GetPlayerController().SwitchToWeapon(Weapons.PISTOL).bulletDamage);
		// The rocket is spawned by command at (60, 0, 60) instead of being fired, and the script
		// must then move on to the tent message.
		Program.Command("spawn rocket 60 0 60");
		RunUntil("Look for a tent icon");
		// Walking forward stays held across two waits, until the supplies message shows, and only
		// then is it released.
		Host.Hold("Vertical", 1);
		RunUntil("Walk through the tent");
		RunUntil("Supplies will now be dropped");
		Host.Hold("Vertical", 0);
		Assert.Contains("spawned AmmoPickup", Host.log);

		RunUntil("Stop him!");
		Host.Frame();
		Assert.Contains("spawned Wave2", Host.log);
		// The second wave is met with a rocket at the mirrored point (-60, 0, 60).
		Program.Command("spawn rocket -60 0 60");
		RunUntil("Mouse Wheel");
		Host.Hold("Mouse ScrollWheel", 1);
		Host.Frame();
		Host.Hold("Mouse ScrollWheel", 0);
		RunUntil("ready for the real deal");
		// Up to 1000 frames are allowed for the bootcamp to leave the Game level. The frame after
		// that lets the loaded scene draw its screen before "[BOOTCAMP]" is looked for.
		for (int i = 0; i < 1000 && Application.loadedLevelName == "Game"; i++)
			Host.Frame();
		Host.Frame();
		Assert.True(Shows("[BOOTCAMP]"));
		// The constructor already sets allowWeaponSwitch, so this checks that the bootcamp leaves
		// it true when it ends.
		Assert.True(FLSystem.allowWeaponSwitch);
		NoErrors();
	}

	[Fact]
	public void WeaponsSwitchByWheelPastThoseNotCollected() {
		Start("Game", "EASY");
		PlayerWeaponSystem weapons = GameObject.Find("Player").GetComponent<PlayerWeaponSystem>();
		Transform skeleton = GameObject.Find("Player").transform.Find("PlayerCharacterFBX/PlayerArmature");
		// Slots 0 to 4 must hold exactly these types, in this order.
		Assert.Equal(new[] { typeof(Weapon), typeof(AutomaticWeapon), typeof(RPG), typeof(Radio), typeof(Minigun) },
			Enumerable.Range(0, 5).Select(i => weapons.GetWeapon(i).GetType()));
		// Of the skeleton children named in weaponNames, only the first is shown at the start.
		Assert.Equal(new[] { true, false, false, false, false }, PlayerWeaponSystem.weaponNames.Select(n => skeleton.Find(n).gameObject.active));
		Assert.Equal(new[] { 1.2f, 1.5f, 0.1f }, new[] { weapons.GetWeapon(0).reloadtime, weapons.GetWeapon(1).reloadtime, weapons.GetWeapon(1).firetime });

		// Down from the pistol past the minigun, not yet collected, to the radio
		Host.Hold("Mouse ScrollWheel", -1);
		Host.Frame();
		// Scrolling down from slot 0 wraps past slot 4, which is not collected, and lands on 3.
		Assert.Equal(3, weapons.GetCurrentWeaponIndex());
		// The reverse scroll on the very next frame must not switch yet. Held for 0.5 s, it goes
		// up from 3, past the uncollected 4, and wraps around to 0.
		Host.Hold("Mouse ScrollWheel", 1);
		Host.Frame();
		Assert.Equal(3, weapons.GetCurrentWeaponIndex());
		Host.Run(0.5f);
		Assert.Equal(0, weapons.GetCurrentWeaponIndex());
		Host.Hold("Mouse ScrollWheel", 0);

		// Switching by index hands back the same object that GetWeapon gives, shows the RPG model
		// and hides the pistol.
		Assert.Same(weapons.GetWeapon(2), FLSystem.GetInstance().GetPlayerController().SwitchToWeapon(2));
		Assert.True(skeleton.Find("RPG").gameObject.active);
		Assert.False(skeleton.Find("Pistol").gameObject.active);
	}

	[Fact]
	public void MuchAmmoModeFillsAndCollectsEveryWeapon() {
		// Program.Start is called without the frame that GameTest.Start adds, so muchAmmoMode is
		// set before the first frame runs.
		Program.Start(new[] { "Game", "EASY" });
		FLSystem.GetInstance().muchAmmoMode = true;
		Host.Frame();
		PlayerWeaponSystem weapons = GameObject.Find("Player").GetComponent<PlayerWeaponSystem>();
		// The pistol keeps a maxAmmo of 0, while every other slot is raised to 1000 and filled.
		Assert.Equal(new[] { 0, 1000, 1000, 1000, 1000 }, Enumerable.Range(0, 5).Select(i => weapons.GetWeapon(i).maxAmmo));
		Assert.Equal(1000, weapons.GetWeapon(1).ammo);
		Assert.True(weapons.GetWeapon(4).collected);
	}

	[Fact]
	public void RocketAchievementNeedsTwoKills() {
		Start("Game", "EASY");
		Program.Command("spawn rocket -30 0 0");
		Host.Run(1);
		Assert.Equal(1, Count("destroyed Enemy"));
		// One kill is not enough: the explosion is logged, but the achievement is not.
		Assert.Contains("spawned RPGExplosion", Host.log);
		Assert.DoesNotContain("achievement ACH_RPG", Host.log);

		// The rocket at (30, 0, 1.5) hits the pair that RuleTests also finds there, which takes
		// the kill count from 1 to 3. Only this two-kill blast logs ACH_RPG.
		Program.Command("spawn rocket 30 0 1.5");
		Host.Run(1);
		Assert.Equal(3, Count("destroyed Enemy"));
		Assert.Contains("achievement ACH_RPG", Host.log);
	}

	[Fact]
	public void BomberDropsThreeBombsThenVanishes() {
		Start("Game", "EASY");
		Program.Command("spawn bomber 0 30 -40");
		float start = Time.time;
		var drops = new System.Collections.Generic.List<float>();
		// Each frame that adds a new AirraidExplosion line records how long after the spawn it
		// came.
		for (int i = 0; i < 200; i++) {
			Host.Frame();
			if (Count("spawned AirraidExplosion") > drops.Count)
				drops.Add(Time.time - start);
		}
		float length = 107 / 30f;
		Assert.Equal(3, drops.Count);
		// With length = 107 / 30 ≈ 3.567 s, the drops must come at about 3.467, 3.517 and 3.567 s,
		// each at most 0.04 s late and never early.
		Assert.All(drops.Zip(new[] { length - 0.1f, length - 0.05f, length }), d => Assert.InRange(d.First - d.Second, 0, 0.04f));
		Assert.Equal(5, Count("destroyed Enemy"));
		Assert.Contains("achievement Aerial_Bombarment", Host.log);
		Assert.Contains("destroyed Bomber", Host.log);

		// The next bomber shares the clip, and drops three bombs too
		Program.Command("spawn bomber 0 30 40");
		Host.Run(5);
		// Six explosions in total means the second bomber drops three more.
		Assert.Equal(6, Count("spawned AirraidExplosion"));
	}

	[Fact]
	public void ExplosionPushesAwayTheBodiesWithinItsRadius() {
		Start("Game", "EASY");
		// A sphere of radius 0.1 at each point picks out the crate body there. The first two sit 3
		// units on either side of the blast point, and the third is far away.
		Rigidbody[] crates = new[] { new Vector3(-3, 0.5f, -33), new Vector3(3, 0.5f, -33), new Vector3(-30, 0.5f, 30) }
			.Select(at => Physics.OverlapSphere(at, 0.1f).First(c => c.rigidbody).rigidbody).ToArray();
		FLSystem.GetInstance().SpawnRPGExplosion(new Vector3(0, 0.5f, -33), Quaternion.identity);
		Host.Frame();
		// Each of the near crates is pushed away from the blast along x, and the far one is not
		// moved at all.
		Assert.True(crates[0].velocity.x < 0 && crates[1].velocity.x > 0);
		Assert.Equal(0, crates[2].velocity.magnitude);
	}
}
