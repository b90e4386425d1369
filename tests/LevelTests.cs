/*
 * Drives each level script on a scene that SceneTest has emptied, feeding collisions and triggers
 * through SendMessage rather than physics, and advancing scaled time with Engine.Frames or
 * Seconds. Each test checks what the script did to the scene, then whether GameController's
 * LevelComplete or LevelFailed came on. A pair of Seconds calls often brackets the moment
 * completion should arrive. Seconds becomes frames of 0.02 s, so 1.4 s is 70 frames and 0.2 s is
 * 10.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class LevelTests : SceneTest
{
	[Fact]
	public void GameOverMessageOneCompletesAndPaysOtherCodesFail()
	{
		PlayerPrefs.SetInt("Score", 500);
		controller.gameObject.SendMessage("GameOverMessage", 1);
		Assert.True(Complete);
		Assert.False(controller.LevelFailed.activeSelf);
		// With the default reward of 1000, a Score of 500 becomes 1500.
		Assert.Equal(500 + controller.reward, PlayerPrefs.GetInt("Score"));
		Assert.Equal(0, Time.timeScale);

		// GameOverMessage only ever turns the screens on, so LevelComplete is switched off by
		// hand. Code 3 must then leave it off and leave the score at 1500.
		controller.LevelComplete.SetActive(false);
		controller.gameObject.SendMessage("GameOverMessage", 3);
		Assert.True(controller.LevelFailed.activeSelf);
		Assert.False(Complete);
		Assert.Equal(500 + controller.reward, PlayerPrefs.GetInt("Score"));
	}

	[Fact]
	public void PloughPaintsEachPatchAndCompletesAfterTheLast()
	{
		Material ploughed = new Material();
		MeshRenderer[] patches = Enumerable.Range(0, 5).Select(i => Tagged<MeshRenderer>("Box")).ToArray();
		for (int i = 0; i < patches.Length; i++) {
			// Patches at x = 0, 2, 4, 6 and 8 with 1-unit boxes leave a gap between each pair.
			patches[i].transform.position = new Vector3(i * 2, 0, 0);
			patches[i].gameObject.AddComponent<BoxCollider>();
		}
		Plough plough = new GameObject("Tractor").AddComponent<Plough>();
		plough.mat = ploughed;
		plough.Rayheight = 1;

		// The tractor moves one unit a frame at height 1. The loop ends only once no active object
		// is still tagged "Box", whether the patches were retagged or removed.
		for (int x = 0; GameObject.FindGameObjectsWithTag("Box").Length > 0; x++) {
			plough.transform.position = new Vector3(x, 1, 0);
			Engine.Frames(1);
		}
		Assert.All(patches, p => Assert.Same(ploughed, p.material));
		// Seventy frames after the last patch is too early and ten more is enough, so completion
		// must land between 1.4 s and 1.6 s.
		Seconds(1.4f);
		Assert.False(Complete);
		Seconds(0.2f);
		Assert.True(Complete);
	}

	[Fact]
	public void HarvestingBalesEveryTwoHundredMaizeAndCompletes()
	{
		GameObject harvester = new GameObject("Harvester");
		Harvesting harvesting = harvester.AddComponent<Harvesting>();
		harvesting.bales = new[] { Inactive("Bale1"), Inactive("Bale2") };
		foreach (GameObject bale in harvesting.bales)
			bale.transform.parent = harvester.transform;
		// There are 400 maize colliders, 200 for each of the two bales.
		Collider[] maize = Enumerable.Range(0, 400).Select(i => Tagged<BoxCollider>("maize")).ToArray();
		Engine.Frames(1);

		for (int b = 0; b < 2; b++) {
			GameObject bale = harvesting.bales[b];
			for (int i = 0; i < 200; i++) {
				harvester.SendMessage("OnTriggerEnter", maize[b * 200 + i]);
				Assert.False(maize[b * 200 + i].gameObject.activeSelf);
				// Each bale shows on its 100th maize (i = 99) and stays shown for the rest of its
				// 200.
				Assert.Equal(i >= 99, bale.activeSelf);
			}
			Engine.Frames(5);
			// Five frames later the bale has slid below local x = -0.9 and is still parented. Ten
			// frames after that it is past world x = -2.4, detached and carrying a Rigidbody.
			Assert.True(bale.transform.localPosition.x < -0.9f && bale.transform.parent != null);
			Engine.Frames(10);
			Assert.True(bale.transform.position.x < -2.4f && bale.transform.parent == null);
			Assert.True(bale.GetComponent<Rigidbody>() != null);
		}
		// The last maize went 15 frames ago.
		Seconds(1.1f);
		// Adding the 15 frames already run, 1.1 s (55 frames) puts this check 70 frames, 1.4 s,
		// after the last maize. That is still short of completion, and 10 more frames complete the
		// level.
		Assert.False(Complete);
		Seconds(0.2f);
		Assert.True(Complete);
	}

	[Fact]
	public void LiftMovesTheForksAndCompletesWithThreeLoadedBales()
	{
		// Nothing else links these two transforms to the lift, so their names, "left_frok" as
		// spelled, are what ties them to it.
		Transform right = new GameObject("right_fork").transform, left = new GameObject("left_frok").transform;
		Lift lift = Tagged<Lift>("lift");
		lift.forks = new GameObject("Forks");
		BoxCollider forkCollider = lift.forks.AddComponent<BoxCollider>();
		lift.moveUp();
		Engine.Frames(100);
		// Two seconds of moving up leaves the forks between 1 and 1.03 in local y. Two seconds
		// down leaves them between -0.73 and -0.7.
		Assert.InRange(lift.forks.transform.localPosition.y, 1f, 1.03f);
		lift.moveDwon();
		Engine.Frames(100);
		Assert.InRange(lift.forks.transform.localPosition.y, -0.73f, -0.7f);
		lift.moveUp();
		Engine.Frames(10);
		// The height is sampled one frame after stop, and ten more frames must leave it exactly
		// unchanged.
		lift.stop();
		Engine.Frames(1);
		float held = lift.forks.transform.localPosition.y;
		Engine.Frames(10);
		Assert.Equal(held, lift.forks.transform.localPosition.y);

		lift.close();
		Engine.Frames(5);
		Assert.True(right.localPosition.x < 0.8f && left.localPosition.x > -0.8f);
		lift.open();
		Engine.Frames(5);
		Assert.True(right.localPosition.x > 0.94f && left.localPosition.x < -0.94f);

		Collider silage = Tagged<BoxCollider>("silage");
		// A contact between the lift's own collider and the silage is enough to retag the silage
		// "lift".
		ContactPoint contact = new ContactPoint { thisCollider = lift.gameObject.AddComponent<BoxCollider>(), otherCollider = silage };
		lift.gameObject.SendMessage("OnCollisionStay", new Collision { contacts = new[] { contact } });
		Assert.Equal("lift", silage.tag);
		Collider ground = new GameObject("Ground").AddComponent<BoxCollider>();
		// Ground alone leaves the fork collider on. It goes off only while silage is in the
		// trigger after the ground has left, and comes back when the silage leaves.
		lift.gameObject.SendMessage("OnTriggerStay", ground);
		Assert.True(forkCollider.enabled);
		lift.gameObject.SendMessage("OnTriggerStay", silage);
		lift.gameObject.SendMessage("OnTriggerExit", ground);
		Assert.False(forkCollider.enabled);
		lift.gameObject.SendMessage("OnTriggerExit", silage);
		Assert.True(forkCollider.enabled);

		// Three objects tagged "loaded", each with a Rigidbody: one frame does not complete the
		// level, but 1.6 s (80 frames) does.
		for (int i = 0; i < 3; i++)
			Tagged<Rigidbody>("loaded");
		Engine.Frames(1);
		Assert.False(Complete);
		Seconds(1.6f);
		Assert.True(Complete);
	}

	[Fact]
	public void BaleSettlesOnceOnTheTrolleySurface()
	{
		GameObject bale = new GameObject("Bale");
		bale.AddComponent<MeshCollider>();
		bale.AddComponent<Rigidbody>();
		Loaded loaded = bale.AddComponent<Loaded>();
		loaded.pos = new Vector3(1, 2, 3);
		Engine.Frames(1);

		// A collider named "wheel" leaves the bale untagged. One named "surface" tags it "loaded",
		// removes its Rigidbody, moves it to pos and turns it to y = 270.
		bale.SendMessage("OnCollisionEnter", new Collision { collider = new GameObject("wheel").AddComponent<BoxCollider>() });
		Assert.Equal("Untagged", bale.tag);
		Collision surface = new Collision { collider = new GameObject("surface").AddComponent<BoxCollider>() };
		bale.SendMessage("OnCollisionEnter", surface);
		Assert.Equal("loaded", bale.tag);
		Assert.True(bale.GetComponent<Rigidbody>() == null);
		Assert.Equal(new Vector3(1, 2, 3), bale.transform.position);
		Assert.Equal(270, bale.transform.localRotation.eulerAngles.y);

		// A second hit on the surface after pos changes must not move the bale, so settling
		// happens only once.
		loaded.pos = new Vector3(0, 0, 0);
		bale.SendMessage("OnCollisionEnter", surface);
		Assert.Equal(new Vector3(1, 2, 3), bale.transform.position);
	}

	[Fact]
	public void TrafficLightCyclesAndFailsATruckOnRedOnce()
	{
		PassCheck check = new GameObject("TrafficLight").AddComponent<PassCheck>();
		Collider truck = Tagged<BoxCollider>("Truck");
		Engine.Frames(1);
		// Counting the first frame, the checks fall about 0.1 s either side of each change. The
		// light is red until 8 s, yellow to 9.5 s, green to 22.5 s, then red again.
		string[] expected = { "red", "yellow", "yellow", "green", "green", "red" };
		float[] waits = { 7.9f, 0.2f, 1.3f, 0.2f, 12.8f, 0.2f };
		for (int i = 0; i < waits.Length; i++) {
			Seconds(waits[i]);
			Assert.Equal(expected[i], Light(check));
			// A truck entering on green (i = 3) must not fail the level.
			if (i == 3) {
				check.gameObject.SendMessage("OnTriggerEnter", truck);
				Assert.False(controller.LevelFailed.activeSelf);
			}
		}
		// On red the first truck fails the level. Once LevelFailed is hidden again, a second truck
		// must not show it.
		check.gameObject.SendMessage("OnTriggerEnter", truck);
		Assert.True(controller.LevelFailed.activeSelf);
		controller.LevelFailed.SetActive(false);
		check.gameObject.SendMessage("OnTriggerEnter", truck);
		Assert.False(controller.LevelFailed.activeSelf);
	}

	/// <summary>
	/// Reads the private bool fields red, yellow and green by reflection. Single also fails unless
	/// exactly one of them is true.
	/// </summary>
	static string Light(PassCheck check) =>
		new[] { "red", "yellow", "green" }.Single(f => (bool)typeof(PassCheck).GetField(f, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(check));

	[Fact]
	public void ScoopReachingTheDumperHandsOverAndGameOverStopsBothEngines()
	{
		// The GameManager shares the Main Camera with GameController, the object Scoob looks up by
		// name.
		GameManager manager = controller.gameObject.AddComponent<GameManager>();
		SmoothFollow follow = controller.gameObject.AddComponent<SmoothFollow>();
		manager.Excuvator = new GameObject("Excavator");
		manager.Dumper = new GameObject("Dumper");
		AudioSource excavatorSound = manager.Excuvator.AddComponent<AudioSource>(), dumperSound = manager.Dumper.AddComponent<AudioSource>();
		manager.ExcuvatorControls = new GameObject("ExcavatorControls");
		manager.excuvatorparking = new GameObject("ExcavatorParking");
		// The dumper's controls and parking start hidden and must swap places with the excavator's
		// on handover.
		manager.DumperControls = Inactive("DumperControls");
		manager.dumperparking = Inactive("DumperParking");
		manager.Targets = new[] { manager.Excuvator.transform, manager.Dumper.transform };
		manager.Dumper.transform.position = new Vector3(50, 0, 20);
		GameObject scoop = new GameObject("Scoop");
		scoop.AddComponent<Scoob>();
		Engine.Frames(1);

		scoop.SendMessage("OnTriggerEnter", Tagged<BoxCollider>("Dumper"));
		Assert.True(manager.DumperControls.activeSelf && manager.dumperparking.activeSelf);
		Assert.False(manager.ExcuvatorControls.activeSelf || manager.excuvatorparking.activeSelf);
		// With damping 3, each frame closes 6% of the gap. After 150 frames about 0.94^150 ≈
		// 0.0001 of the starting 51 units remain, so the camera is following the dumper.
		Engine.Frames(150);
		Assert.True((controller.transform.position - (manager.Dumper.transform.position + follow.offset)).magnitude < 0.1f);

		// A true message completes the level and stops the audio of both vehicles.
		manager.Receivemessage(true, null);
		Assert.True(Complete);
		Assert.False(excavatorSound.isPlaying || dumperSound.isPlaying);
	}

	[Fact]
	public void PropTurnsAQuarterOfItsSpeedEachFrame()
	{
		Rotatescript prop = new GameObject("Windmill").AddComponent<Rotatescript>();
		// 20 degrees after 10 frames at Speed 8 means 2 degrees a frame, a quarter of Speed.
		prop.Speed = 8;
		Engine.Frames(10);
		Assert.Equal(20, prop.transform.localRotation.eulerAngles.y);
	}
}
