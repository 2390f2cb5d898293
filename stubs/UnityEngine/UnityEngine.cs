// A plain stand-in for Unity for these scripts; it prints what a player sees and hears. Joints are data only.
using System.Collections;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// Unity copies the whole object, with its children and position. This stub copies only the
		/// components after the Transform, shallowly, so the copy starts at the origin with no
		/// parent and no children.
		/// </summary>
		public static Object Instantiate(Object original){
			GameObject prefab = ((Component)original).gameObject, copy = new GameObject(prefab.name + "(Clone)");
			copy.components.AddRange(prefab.components.Skip(1).Select(c => (Component)c.MemberwiseClone()));
			copy.components.ForEach(c => c.gameObject = copy);
			Engine.Awake();
			return copy.components[prefab.components.IndexOf((Component)original)];
		}

		public static void Destroy(Object obj) => Engine.scene.Remove((GameObject)obj);
	}

	public class GameObject : Object {
		public string tag;
		public bool activeSelf = true;
		public List<Component> components = new();
		public GameObject(string name){ this.name = name; AddComponent<Transform>(); Engine.scene.Add(this); }
		public Transform transform => (Transform)components[0];
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		/// <summary>
		/// Unity returns only an active object here; this stub also finds inactive ones.
		/// </summary>
		public static GameObject FindWithTag(string tag) => Engine.scene.Find(g => g.tag == tag);

		public T AddComponent<T>() where T : Component, new(){ T c = new T { gameObject = this }; components.Add(c); return c; }
		public void SetActive(bool value) => Engine.Show(name + ((activeSelf = value) ? " shown" : " hidden"));
		/// <summary>
		/// Unity also reaches public methods, while this stub, through Engine.Call, finds only
		/// non-public instance methods.
		/// </summary>
		public void SendMessage(string method, params object[] args) => components.OfType<MonoBehaviour>().ToList().ForEach(b => Engine.Call(b, method, args));
	}

	public class Component : Object {
		public GameObject gameObject;
		public bool enabled = true;
		public Transform transform => gameObject.transform;
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>() => gameObject.components.OfType<T>().Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
	}

	public class MonoBehaviour : Component {
		internal bool awoke;
		public void StartCoroutine(IEnumerator routine) => Engine.Run(routine, this);
		public void StopAllCoroutines() => Engine.coroutines.RemoveAll(c => c.owner == this);
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion rotation;
		public Transform parent;
		public List<Transform> children => Engine.scene.Select(g => g.transform).Where(t => t.parent == this).ToList();

		/// <summary>
		/// Unity applies the parent's rotation and scale here; this stub only adds positions.
		/// </summary>
		public Vector3 position {
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}
	}

	public class Camera : Component {
		public static Camera main;
		/// <summary>
		/// Unity projects the point through the camera; this stub only adds the camera's position.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 point) => transform.position + point;
	}

	public struct Bounds { public Vector3 center, size; }
	public class Collision2D { public GameObject gameObject; }
	public struct RaycastHit2D { public Collider2D collider; }
	public class BoxCollider2D : Collider2D {}

	public class Collider2D : Component {
		public bool isTrigger;
		public Vector2 size;
		public Bounds bounds => new Bounds { center = transform.position, size = size };
	}

	public class Rigidbody2D : Component {
		public bool isKinematic;
		public Vector2 velocity;
		public void AddForce(Vector2 force){ velocity.x += force.x * Time.deltaTime; velocity.y += force.y * Time.deltaTime; }
	}

	public class HingeJoint2D : Component { public Rigidbody2D connectedBody; public bool collideConnected; }

	public class Animator : Component {
		public Dictionary<string, string> events = new();
		public void SetTrigger(string trigger){ if(events.TryGetValue(trigger, out string method)) gameObject.SendMessage(method); }
	}

	public class AudioClip : Object {}

	public class AudioSource : Component {
		public AudioClip clip;
		public void Play() => Engine.Show("music started: " + clip.name);
		public void Stop() => Engine.Show("music stopped: " + clip.name);
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Engine.Show("sound: " + clip.name);
	}

	public class SpriteRenderer : Component { public int sortingOrder; }

	public class WaitForSeconds(float seconds){ public float seconds = seconds; }

	public static class Time { public static float deltaTime = 0.02f, time; }

	public static class Debug { public static void Log(object message) => Engine.Show("log: " + message); }

	public static class Input {
		public static Vector3 mousePosition;
		public static HashSet<string> down = new(), up = new();
		public static bool GetMouseButtonDown(int button) => down.Contains("mouse " + button);
		public static bool GetKeyDown(string key) => down.Contains(key);
		public static bool GetKeyUp(string key) => up.Contains(key);
	}

	public static class Physics2D {
		/// <summary>
		/// Unity casts along the direction given. This stub ignores the direction and only tests
		/// whether the origin point falls inside an enabled collider.
		/// </summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) =>
			new RaycastHit2D { collider = Engine.Live<Collider2D>().Find(c => c.enabled && Engine.Overlap(c.bounds, new Bounds { center = origin })) };
	}

	public static class Mathf {
		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y){ this.x = x; this.y = y; }
		public static Vector2 zero => new();
		public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
		public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z){ this.x = x; this.y = y; this.z = z; }
		public static Vector3 right => new(1, 0, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
		public static bool operator ==(Vector3 a, Vector3 b) => Magnitude(a - b) < 1e-5f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public static float Magnitude(Vector3 v) => MathF.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);
		public static float Angle(Vector3 a, Vector3 b) => MathF.Acos(Math.Clamp((a.x * b.x + a.y * b.y + a.z * b.z) / Magnitude(a) / Magnitude(b), -1, 1)) * 180 / MathF.PI;

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) =>
			Magnitude(target - current) <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / Magnitude(target - current));
	}

	public struct Quaternion {
		public float x, y, z;
		public static Quaternion Euler(Vector3 angles) => Euler(angles.x, angles.y, angles.z);
		/// <summary>
		/// Unity builds a rotation from these angles; this stub keeps the degrees as given.
		/// </summary>
		public static Quaternion Euler(float x, float y, float z) => new Quaternion { x = x, y = y, z = z };
	}

	public static class Engine {
		public static List<GameObject> scene = new();
		internal static List<(IEnumerator routine, float at, object owner)> coroutines = new();
		static HashSet<(Collider2D, Collider2D)> contacts = new();

		public static void Reset(){ scene.Clear(); coroutines.Clear(); contacts.Clear(); Time.time = 0; }
		public static void Show(string text) => Console.WriteLine($"[{Time.time:0.00}] {text}");
		internal static void Call(object target, string method, params object[] args) => target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(target, args);
		internal static List<T> Live<T>() => scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<T>()).ToList();

		internal static void Awake(){
			List<MonoBehaviour> woken = Live<MonoBehaviour>().Where(b => !b.awoke).ToList();
			foreach(MonoBehaviour b in woken){ b.awoke = true; Call(b, "Awake"); }
			foreach(MonoBehaviour b in woken) Call(b, "Start");
		}

		internal static bool Overlap(Bounds a, Bounds b) =>
			Math.Abs(a.center.x - b.center.x) <= (a.size.x + b.size.x) / 2 + 1e-3f && Math.Abs(a.center.y - b.center.y) <= (a.size.y + b.size.y) / 2 + 1e-3f;

		internal static void Run(IEnumerator routine, object owner){
			if(routine.MoveNext()) coroutines.Add((routine, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : Time.deltaTime), owner));
		}

		public static void Frame(){
			Awake();
			foreach(MonoBehaviour b in Live<MonoBehaviour>()) Call(b, "FixedUpdate");
			Step();
			foreach(MonoBehaviour b in Live<MonoBehaviour>()) Call(b, "Update");
			foreach(var c in coroutines.Where(c => c.at <= Time.time + 1e-3f).ToList()){ coroutines.Remove(c); Run(c.routine, c.owner); }
			Input.down.Clear();
			Input.up.Clear();
			Time.time += Time.deltaTime;
		}

		static void Step(){
			foreach(Rigidbody2D body in Live<Rigidbody2D>().Where(r => !r.isKinematic)){
				body.velocity.y -= 9.81f * Time.deltaTime;
				body.transform.position += (Vector3)body.velocity * Time.deltaTime;
				Collider2D mine = body.GetComponent<Collider2D>();
				foreach(Collider2D other in Live<Collider2D>().Where(c => mine != null && c != mine)){
					bool touching = mine.enabled && other.enabled && Overlap(mine.bounds, other.bounds), trigger = mine.isTrigger || other.isTrigger;
					if(touching && body.velocity.y < 0 && !trigger && other.rigidbody2D == null){
						body.transform.localPosition.y += other.bounds.center.y + (other.size.y + mine.size.y) / 2 - body.transform.position.y;
						body.velocity.y = 0;
					}
					if(!touching) contacts.Remove((mine, other));
					else if(contacts.Add((mine, other)))
						other.gameObject.SendMessage(trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? mine : new Collision2D { gameObject = mine.gameObject });
				}
			}
		}
	}
}
