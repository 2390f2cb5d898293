// The start: builds the scene in code and runs frames on typed commands.
using UnityEngine;

public static class Program {
	public static DeweyController dewey;
	public static Shoelace lace;
	public static Spikes spikes;
	public static EndGame end;

	static void Main(){
		Build();
		// Each input line is one command, and the loop ends when input runs out.
		for(string line; (line = Console.ReadLine()) != null;) Do(line);
	}

	/// <summary>
	/// Only a positive width adds a BoxCollider2D, so height and trigger matter only then. The
	/// position is local to parent, which stays null for a root object.
	/// </summary>
	public static GameObject Make(string name, float x, float y, Transform parent = null, float width = 0, float height = 0, bool trigger = false){
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, 0);
		if(width > 0){
			BoxCollider2D box = g.AddComponent<BoxCollider2D>();
			box.size = new Vector2(width, height);
			box.isTrigger = trigger;
		}
		return g;
	}

	/// <summary>
	/// The object is made active and then switched off, so other objects can hold a reference to it
	/// while frames leave it out until it is shown.
	/// </summary>
	static GameObject Hidden(string name){ GameObject g = Make(name, 0, 0); g.SetActive(false); return g; }

	static AudioClip Clip(string name) => new AudioClip { name = name };

	public static void Build(){
		// Clearing the engine first lets each call start a new scene, as each test's constructor
		// relies on.
		Engine.Reset();
		GameObject camera = Make("camera", 0, 2), d = Make("Dewey", 0, 1.5f, null, 1, 1), lose = Hidden("lose panel");
		Camera.main = camera.AddComponent<Camera>();
		foreach(string music in new[]{ "title", "gameplay" }) Make(music, 0, 0, camera.transform).AddComponent<AudioSource>().clip = Clip(music);
		SmoothCamera follow = camera.AddComponent<SmoothCamera>();
		// The camera has no AudioSource of its own, so index 0 is the first child made. That is
		// the title music, which plays from the start.
		follow.GetComponentsInChildren<AudioSource>()[0].Play();
		follow.minXAndY = new Vector2(-6, 2);
		follow.maxXAndY = new Vector2(10, 4);
		follow.cameraTarget = d.transform;

		d.AddComponent<Rigidbody2D>();
		// The hinge is off at first. The tests show it on, with connectedBody set to the last
		// fragment, once the lace catches a hook.
		d.AddComponent<HingeJoint2D>().enabled = false;
		// SetTrigger("jump") is routed by SendMessage to a method named Jump on Dewey's
		// behaviours.
		d.AddComponent<Animator>().events["jump"] = "Jump";
		dewey = d.AddComponent<DeweyController>();
		dewey.shootSpeed = 16;
		dewey.maxShootLength = 10;
		dewey.jumpForce = 300;
		dewey.rockForce = 10;
		dewey.laceThrow = Clip("lace throw");
		dewey.jump = Clip("jump");

		lace = Make("shoelace", 0, 0).AddComponent<Shoelace>();
		lace.gameObject.tag = "shoelaceContainer";
		lace.shoelaceTarget = Make("hand", 0, 0.5f, d.transform).transform;
		// Being kinematic keeps gravity off this first child. It is the one child that Do
		// subtracts when counting fragments.
		Make("base hinge", 0, 0, lace.transform).AddComponent<Rigidbody2D>().isKinematic = true;
		GameObject fragment = Make("fragment", 0, 0, null, 0.3f, 0.1f);
		// Out of the scene list, the fragment gets no frames or physics and is only copied from.
		Engine.scene.Remove(fragment); //A prefab
		fragment.AddComponent<Rigidbody2D>().isKinematic = true;
		fragment.AddComponent<HingeJoint2D>();
		lace.shoelaceMiddleFragment = fragment.AddComponent<ShoelaceMiddleFragment>();
		Make("left hook", -3, 5, null, 1, 1).AddComponent<Attachable>();
		Make("right hook", 3, 5, null, 1, 1).AddComponent<Attachable>();

		StartScreen start = Make("start screen", 0, 0).AddComponent<StartScreen>();
		start.logo = Make("logo", 0, 0).transform;
		start.clickText = Hidden("click text").transform;
		start.instructions = Hidden("instructions").transform;
		start.dewey = dewey;

		// The bed's top is at y 1.0, so Dewey's 1-unit box centred at 1.5 starts resting on it.
		Bed bed = Make("bed", 0, 0.5f, null, 3, 1).AddComponent<Bed>();
		bed.dewey = dewey;
		bed.bedJump = Clip("bed jump");

		AcidBowl acid = Make("acid bowl", -8, 0.5f, null, 2, 1, true).AddComponent<AcidBowl>();
		acid.endGame = lose;
		acid.dewey = dewey;
		acid.loseSound = Clip("lose");
		acid.acid = Clip("acid");

		spikes = Make("spikes", 8, 0).AddComponent<Spikes>();
		spikes.moveSpeed = 4;
		spikes.spikesIn = Clip("spikes in");
		spikes.spikesOut = Clip("spikes out");
		spikes.upPosition = Make("up", 0, 0.5f, spikes.transform).transform;
		spikes.downPosition = Make("down", 0, -1.5f, spikes.transform).transform;
		// The moving trigger box starts at the same local height as the down marker, 1.5 below the
		// spikes' origin.
		SpikeHitBox hitBox = Make("moving spikes", 0, -1.5f, spikes.transform, 1, 1, true).AddComponent<SpikeHitBox>();
		spikes.spikes = hitBox.transform;
		hitBox.loseSound = acid.loseSound;
		hitBox.endGame = lose;
		hitBox.dewey = dewey;

		end = Make("end", 14, 1, null, 1, 4, true).AddComponent<EndGame>();
		end.dewey = dewey;
		end.winSound = Clip("win");
		end.winText = Hidden("win text");
		// A 60-unit floor centred at x 0 has its top at y 0. GetComponent returns its
		// BoxCollider2D as a Collider2D.
		end.floor = Make("floor", 0, -0.5f, null, 60, 1).GetComponent<Collider2D>();
		end.floorTile1 = Make("floor tile 1", 0, 0).AddComponent<SpriteRenderer>();
		end.floorTile2 = Make("floor tile 2", 0, 0).AddComponent<SpriteRenderer>();
	}

	public static void Do(string line){
		int frames = 1;
		switch(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)){
			// The two numbers are screen coordinates. The stub camera adds its own position to
			// turn them into world points.
			case ["click", var x, var y] when float.TryParse(x, out float screenX) && float.TryParse(y, out float screenY):
				Input.mousePosition = new Vector3(screenX, screenY, 0);
				// Input.down is cleared after every frame, so a press lasts only the single frame
				// this command runs.
				Input.down.Add("mouse 0");
				break;
			case ["rightclick"]: Input.down.Add("mouse 1"); break;
			case ["space"]: Input.down.Add("space"); break;
			case ["release"]: Input.up.Add("space"); break;
			// Seconds become frames of 0.02 s each. For example, wait 0.5 gives 25 frames, and
			// anything under 0.01 rounds to 0 and runs no frame.
			case ["wait", var s] when float.TryParse(s, out float seconds): frames = (int)MathF.Round(seconds / Time.deltaTime); break;
			// An unknown line runs no frame and prints no state.
			default: Console.WriteLine("not a command: " + line); return;
		}
		for(; frames > 0; frames--) Engine.Frame();
		// The fragments count leaves out the base hinge, so it reads 0 while the lace is in.
		Engine.Show($"Dewey {Show(dewey.transform.position)} camera {Show(Camera.main.transform.position)}"
			+ $" spikes {Show(spikes.spikes.position)} fragments {lace.transform.children.Count - 1} hinge {dewey.GetComponent<HingeJoint2D>().enabled}");
	}

	static string Show(Vector3 v) => $"({v.x:0.00}, {v.y:0.00})";
}
