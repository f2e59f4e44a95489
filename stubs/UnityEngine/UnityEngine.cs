// A plain stand-in for the Unity engine, which can't be had outside its editor: only the members
// that the game's scripts call, and the engine's frame loop for the host (Engine.Frame). Nothing is
// drawn, and there is no physics beyond moving each Rigidbody by its velocity and sending
// OnCollisionEnter when two objects first come within one unit of each other.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		// A destroyed object compares equal to null, as in the engine.
		static bool Alive(Object o) => o is not null && !o.destroyed;
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || !Alive(a) && !Alive(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => Alive(o);
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Component {
			GameObject source = original.gameObject;
			var clone = new GameObject(source.name + "(Clone)") { tag = source.tag, active = source.active };
			clone.components = source.components.Select(c => c.CopyTo(clone)).ToList();
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return (T)clone.components[source.components.IndexOf(original)];
		}

		/// <summary>
		/// Takes effect at once and removes the object from the scene, while Unity waits until the
		/// end of the current frame's update loop before destroying it.
		/// </summary>
		public static void Destroy(Object o) {
			o.destroyed = true;
			if (o is GameObject go) {
				go.components.ForEach(c => c.destroyed = true);
				Engine.scene.Remove(go);
			}
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool active = true;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public Transform transform => GetComponent<Transform>();
		public T AddComponent<T>() where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws
		/// for a tag missing from its tag manager.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.Where(o => o.active && o.tag == tag).ToArray();
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		internal Component CopyTo(GameObject owner) {
			var copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine(IEnumerator routine) => Engine.Resume(new Engine.Routine { owner = this, routine = routine });
		public void StopCoroutine(IEnumerator routine) => Engine.routines.RemoveAll(r => r.routine == routine);
	}

	// A rotation kept as Euler angles (degrees), applied about Z, then X, then Y as in the engine.
	public struct Quaternion {
		public Vector3 eulerAngles;
		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Vector3 e = q.eulerAngles * (MathF.PI / 180);
			var r = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(v.x, v.y, v.z),
				System.Numerics.Quaternion.CreateFromYawPitchRoll(e.y, e.x, e.z));
			return new Vector3(r.X, r.Y, r.Z);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
		/// <summary>
		/// Only stored here, so a child neither moves nor turns with its parent, while in Unity it
		/// follows its parent.
		/// </summary>
		public Transform parent;
		public Vector3 forward => rotation * new Vector3(0, 0, 1);
		/// <summary>
		/// Adds the angles as given, so eulerAngles can leave 0 to 360 (0 turned by -4 gives -4
		/// here), while Unity composes the rotation and reports angles between 0 and 360.
		/// </summary>
		public void Rotate(Vector3 eulers) => rotation.eulerAngles += eulers;
		public void Translate(Vector3 translation) => position += rotation * translation;
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 toTarget = target - current;
			float distance = toTarget.magnitude;
			return distance <= maxDistanceDelta ? target : current + toTarget * (maxDistanceDelta / distance);
		}
		public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
	}

	public record struct Color(float r, float g, float b, float a) {
		public static Color black => new Color(0, 0, 0, 1);
		public static Color red => new Color(1, 0, 0, 1);
	}

	public record struct Rect(float x, float y, float width, float height);
	public class Material : Object { public Color color; }
	public class Texture : Object {}
	public class Camera : Behaviour { public float fieldOfView = 60; }
	public class Rigidbody : Component { public Vector3 velocity; }
	public class ParticleSystem : Component {
		public bool isPlaying;
		public void Play() => isPlaying = true;
	}
	public class Collision { public GameObject gameObject; }
	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}
	public static class Mathf {
		public const float Rad2Deg = 180 / MathF.PI;
		public static float Cos(float f) => MathF.Cos(f);
		/// <summary>
		/// Math.Clamp throws when min exceeds max, while Unity's Mathf.Clamp returns a value
		/// instead.
		/// </summary>
		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
	}
	/// <summary>
	/// fixedTime grows by each frame's deltaTime in this stub, while Unity steps it by its fixed
	/// timestep.
	/// </summary>
	public static class Time { public static float deltaTime, fixedTime; }
	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine(message);
	}

	// Keys and GUI buttons answer from the names that the host gives the current frame.
	public static class Input {
		public static bool GetKey(string name) => Engine.held.Contains(name);
		public static bool GetKeyDown(string name) => GetKey(name) && !Engine.heldBefore.Contains(name);
		public static bool GetButtonDown(string buttonName) => GetKeyDown(buttonName == "Jump" ? "space" : buttonName);
		/// <summary>
		/// Gives -1, 0 or 1 at once, while Unity's default keyboard axes ease toward these values.
		/// </summary>
		public static float GetAxis(string axisName) =>
			axisName == "Horizontal" ? Held("right") - Held("left") : Held("up") - Held("down");
		static float Held(string name) => GetKey(name) ? 1 : 0;
	}

	public static class GUI {
		public static bool Button(Rect position, string text) => Input.GetKeyDown(text);
	}

	// The engine's loop, driven by the host one frame at a time.
	public static class Engine {
		internal class Routine { internal MonoBehaviour owner; internal IEnumerator routine; internal float wake; }
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static HashSet<string> held = new HashSet<string>(), heldBefore = new HashSet<string>();
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();

		// Empties the scene and sets the time back to 0.
		public static void Reset() {
			scene.Clear();
			routines.Clear();
			started.Clear();
			touching.Clear();
			held.Clear();
			Time.fixedTime = 0;
		}

		public static void Frame(float deltaTime, params string[] input) {
			heldBefore = held;
			held = new HashSet<string>(input);
			Time.deltaTime = deltaTime;
			Time.fixedTime += deltaTime;
			Routine[] waiting = routines.ToArray();
			foreach (MonoBehaviour b in Behaviours())
				if (started.Add(b)) Send(b, "Start");
			foreach (MonoBehaviour b in Behaviours()) Send(b, "Update");
			foreach (Routine r in waiting)
				if (routines.Contains(r) && r.wake <= Time.fixedTime) Resume(r);

			GameObject[] live = scene.Where(o => o.active).ToArray();
			foreach (GameObject o in live)
				foreach (Rigidbody body in o.components.OfType<Rigidbody>()) o.transform.position += body.velocity * deltaTime;
			var now = new HashSet<(GameObject, GameObject)>();
			for (int i = 0; i < live.Length; i++)
				for (int j = i + 1; j < live.Length; j++)
					if ((live[i].GetComponent<Rigidbody>() || live[j].GetComponent<Rigidbody>())
						&& (live[i].transform.position - live[j].transform.position).magnitude < 1)
						now.Add((live[i], live[j]));
			foreach ((GameObject a, GameObject b) in now.Except(touching).ToArray()) {
				Collide(a, b);
				Collide(b, a);
			}
			touching = now;
			foreach (MonoBehaviour b in Behaviours()) Send(b, "OnGUI");
		}

		// Runs a coroutine to its next yield, and keeps it until its wait has passed (next frame for
		// any other yield); it ends with its object's deactivation or destruction.
		internal static void Resume(Routine r) {
			if (r.owner.gameObject.active && r.owner && r.routine.MoveNext()) {
				r.wake = Time.fixedTime + (r.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
				if (!routines.Contains(r)) routines.Add(r);
			} else routines.Remove(r);
		}

		static MonoBehaviour[] Behaviours() =>
			scene.Where(o => o.active).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();

		static void Collide(GameObject self, GameObject other) {
			foreach (MonoBehaviour b in self.components.OfType<MonoBehaviour>().ToArray())
				Send(b, "OnCollisionEnter", new Collision { gameObject = other });
		}

		// The scripts declare their messages private, so they are found by name.
		static void Send(MonoBehaviour b, string message, params object[] args) =>
			b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);
	}
}
