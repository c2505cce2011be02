/*
 * Loads single scenes and follows them over time: an explosion that fades and then goes away, a
 * cutscene camera whose scripts run one after another, and a bone test that writes offsets to
 * debug text and logs the ones out of bounds.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneTests : GameTest {
	[Fact]
	public void ExplosionFadesOutThenGoes() {
		Start("Game", "EASY");
		FLSystem.GetInstance().SpawnRPGExplosion(new Vector3(100, 0, 100), Quaternion.identity);
		GameObject explosion = GameObject.Find("RPGExplosion");
		MeshRenderer renderer = explosion.GetComponent<MeshRenderer>();
		// Alpha stays at 1 through 2.9 s and is about half by 3.5 s. The fade is applied to the
		// renderer's own material only, so sharedMaterial stays opaque.
		Host.Run(2.9f);
		Assert.Equal(1, renderer.material.color.a);
		Host.Run(0.6f);
		Assert.InRange(renderer.material.color.a, 0.45f, 0.55f);
		Assert.Equal(1, renderer.sharedMaterial.color.a);
		Host.Run(0.6f);
		// By 4.1 s the explosion is destroyed, and a destroyed GameObject converts to false.
		Assert.False(explosion);
	}

	[Fact]
	public void CutsceneRunsEachCameraScriptInTurn() {
		Start("Cutscene");
		Transform cam = Camera.main.transform, target = GameObject.Find("Target").transform;
		Func<Vector3> forward = () => cam.rotation * Vector3.forward;
		// The actions are taken in enum order. For each one, the first CameraScript on the camera
		// must be the one for that action and the only one enabled. It runs until it removes
		// itself, and one more frame lets the next one start.
		foreach (CameraAction action in Enum.GetValues(typeof(CameraAction))) {
			CameraScript[] shots = cam.GetComponents(typeof(CameraScript)).Cast<CameraScript>().ToArray();
			Assert.Equal(action, shots[0].action);
			Assert.True(shots[0].enabled && shots.Skip(1).All(s => !s.enabled));
			Vector3 position = cam.position, facing = forward();
			while (shots[0])
				Host.Frame();
			Host.Frame();
			if (action == CameraAction.LookAtTarget)
				Assert.True(Vector3.Distance(forward(), (target.position - cam.position).normalized) < 0.01f);
			else if (action == CameraAction.MoveToTarget)
				Assert.True(Vector3.Distance(cam.position, target.position) < Vector3.Distance(position, target.position) - 9.5f);
			else if (action == CameraAction.Translate)
				Assert.True(Vector3.Distance(cam.position, position + facing * 10) < 0.3f);
			else if (action == CameraAction.Rotate)
				Assert.InRange(Vector3.Distance(forward(), facing), 1.35f, 1.48f);
			else
				Assert.True(Vector3.Distance(cam.position, new Vector3(0, 10, 0)) < Vector3.Distance(position, new Vector3(0, 10, 0)) - 9.5f);
		}
		// Every script has removed itself by the end.
		Assert.Empty(cam.GetComponents(typeof(CameraScript)));
	}

	[Fact]
	public void BonesWriteTheirOffsetsAndLogThoseOutOfBounds() {
		Start("Bones");
		Assert.Equal("\nLeftLeg: -5\nRightLeg: -12", GameObject.Find("/DebugText").guiText.text);
		Host.Frame();
		// After two frames, the one in Start and this one, the RightLeg line is logged twice.
		// LeftLeg's -5 is never logged.
		Assert.Equal(2, Count("out of bound: RightLeg -> -12"));
		Assert.DoesNotContain(Host.log, line => line.Contains("LeftLeg"));
	}
}
