/*
 * Plays the game through Program.Do in xUnit tests and checks both the scene objects and the
 * printed log. Each test gets a freshly built scene, and Console output is captured so that Said
 * can search it, including the time stamps Engine.Show prints. Play waits 2.1 seconds, clicks, and
 * waits another half second, which the first test shows is enough for Dewey to take input before
 * the given commands run. Lost bundles every sign of a lost game that the hazard tests share.
 */
using UnityEngine;
using Xunit;
using static Program;

public class JobTests {
	StringWriter output = new();
	bool Said(string text) => output.ToString().Contains(text);
	void Do(params string[] lines){ foreach(string line in lines) Program.Do(line); }
	void Play(params string[] lines) => Do(["wait 2.1", "click 0 0", "wait 0.5", .. lines]);
	Transform Lace => lace.transform;
	HingeJoint2D Hinge => dewey.GetComponent<HingeJoint2D>();
	/// <summary>
	/// A lost game means the lose panel is shown, input is off, only the base hinge is left under
	/// the lace, and the hinge is off.
	/// </summary>
	bool Lost => Said("lose panel shown") && !dewey.activeInput && Lace.children.Count == 1 && !Hinge.enabled;

	public JobTests(){
		Build();
		// Build runs before the swap, so lines printed while building, such as the title music
		// starting, never reach Said.
		Console.SetOut(output);
	}

	[Fact]
	public void StartScreenTakesAClickAfterTwoSeconds(){
		Do("wait 1", "click 0 0", "wait 1.1", "click 0 0");
		// Tracing the times: wait 1 runs 50 frames, so the first click lands at 1.00 and has no
		// effect. wait 1.1 then runs 55 more frames, so the second click lands at 2.12, and the
		// music changes half a second later at 2.62.
		Assert.True(Said("[2.00] click text shown") && Said("[2.00] instructions shown") && !Said("[1.00] logo") && !dewey.activeInput);
		Do("wait 0.5");
		Assert.True(dewey.activeInput && Said("[2.12] logo hidden") && Said("[2.12] click text hidden") && Said("[2.12] instructions hidden")
			&& Said("[2.62] music stopped: title") && Said("[2.62] music started: gameplay"));
	}

	[Fact]
	public void ClickOnAHookShootsTheShoelace(){
		Do("click -3 3");
		Play("click 5 3", "click 0 -1.5");
		Assert.False(lace.shoelaceOut);
		Do("click -3 3", "wait 0.5");
		Assert.Equal(14, Lace.children.Count); //The base hinge, and one a frame of 0.32 of 4.24 units
		Assert.True(Hinge.enabled && Hinge.connectedBody == Lace.children[13].rigidbody2D && Lace.position == new Vector3(-3, 5, 0));
		Assert.True(dewey.transform.rotation.y == 180 && Said("sound: lace throw"));
		dewey.shootSpeed = 10;
		dewey.maxShootLength = 3;
		Do("rightclick", "click 3 3", "wait 0.5");
		Assert.True(Lace.children.Count == 8 && Lace.position.y < 4.5); //Stops at 3.2 units, one each 0.4
	}

	[Fact]
	public void RightClickTakesTheShoelaceIn(){
		Play("click 3 3", "wait 0.5", "rightclick", "click 3 3", "rightclick", "wait 0.1");
		Assert.True(Lace.children.Count == 1 && Lace.position == lace.shoelaceTarget.position && !Hinge.enabled);
	}

	[Fact]
	public void SpaceJumpsOffTheBedAndBack(){
		Play("space");
		Assert.True(Said("sound: jump") && dewey.rigidbody2D.velocity.y > 5);
		Do("wait 2");
		// Dewey's 1-unit box centred at 1.5 rests on the bed's top at 1.0, so this shows he landed
		// back on it.
		Assert.Equal(1.5f, dewey.transform.position.y, 3);
	}

	[Fact]
	public void SpaceWithTheShoelaceOutRocksUntilReleased(){
		Play("click 3 3", "wait 0.5", "space", "wait 0.2", "release");
		float speed = dewey.rigidbody2D.velocity.x;
		Do("wait 0.2");
		// An x speed unchanged over the extra 0.2 s shows that rocking stopped adding force once
		// space was released.
		Assert.True(speed > 2 && speed == dewey.rigidbody2D.velocity.x && !Said("sound: jump"));
	}

	[Fact]
	public void SpikesRiseAndSinkOnTheirTimer(){
		Do("wait 2.6");
		// The spikes start rising at 2.00 and are fully up by 2.6, then go back in at 3.50.
		Assert.True(spikes.spikes.position == spikes.upPosition.position && Said("[2.00] sound: spikes out") && !Said("spikes in"));
		Do("wait 1.5");
		Assert.True(spikes.spikes.position == spikes.downPosition.position && Said("[3.50] sound: spikes in"));
	}

	[Fact]
	public void RockingIntoRaisedSpikesLoses(){
		Play("click 3 3", "wait 2.5", "space", "wait 0.5", "release", "wait 1.1");
		Assert.True(Lost && Said("sound: lose"));
	}

	[Fact]
	public void RockingIntoTheAcidLoses(){
		Play("click -3 3", "wait 0.5", "space", "wait 1.5");
		float speed = dewey.rigidbody2D.velocity.x;
		Do("wait 0.2");
		Assert.True(Lost && Said("sound: acid") && Said("sound: lose") && speed == dewey.rigidbody2D.velocity.x);
	}

	[Fact]
	public void TheBedSoundsOnceDeweyIsOnIt(){
		Do("wait 1");
		// Splitting the log gives two parts only when the sound occurred exactly once.
		Assert.Equal(2, output.ToString().Split("sound: bed jump").Length);
	}

	[Fact]
	public void RockingPastLoweredSpikesWins(){
		Play("click 3 3", "wait 0.5", "space", "wait 0.5", "release", "wait 2.5");
		Assert.True(end.floorTile1.sortingOrder == 4 && end.floorTile2.sortingOrder == 4 && !end.floor.enabled && !dewey.activeInput && !end.winText.activeSelf);
		Do("wait 1");
		Assert.True(end.winText.activeSelf && Said("music stopped: gameplay") && Said("sound: win") && !Said("sound: lose"));
	}

	[Fact]
	public void HazardsAndTheEndIgnoreOtherBodies(){
		// The boxes drop over the acid at x -8, the spikes at x 8 and the end at x 14.
		foreach(float x in new[]{ -8f, 8f, 14f }) Make("box", x, 1, null, 1, 1).AddComponent<Rigidbody2D>();
		Do("wait 3");
		Assert.False(Said("sound: lose") || !end.floor.enabled);
	}

	[Fact]
	public void CameraEasesTowardDeweyWithinItsBox(){
		dewey.transform.position = new Vector3(25, 0.5f, 0);
		Do("wait 0.02");
		// Dewey at x 25 is past the box's maximum x of 10, and his y of 0.5 is below the minimum
		// of 2. The camera aims at (10, 2), covers half the way in one frame, and reaches the
		// target within three seconds.
		Assert.Equal(5, Camera.main.transform.position.x, 3);
		Do("wait 3");
		Assert.True(Camera.main.transform.position == new Vector3(10, 2, 0));
	}
}
