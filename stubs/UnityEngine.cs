// A stand-in for the Unity engine: only the members the greenhouse scripts call, written from how
// they call them, and Engine.Step, the host's frame step. Audio, video and GUI just record.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<(MonoBehaviour b, IEnumerator e, float at)> routines = new();
		static readonly HashSet<MonoBehaviour> started = new();

		internal static void Run(MonoBehaviour b, IEnumerator e)
		{
			if (e.MoveNext()) routines.Add((b, e, Time.time + (e.Current is WaitForSeconds w ? w.seconds : 0)));
		}

		// One frame at Time.time: Start once, Update, due coroutines, OnGUI; then time moves on by dt.
		public static void Step(float dt, string key = null)
		{
			Time.deltaTime = dt;
			Input.key = key;
			GUI.shown.Clear();
			var live = GameObject.scene.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			foreach (var b in live) if (started.Add(b)) b.Call("Start");
			foreach (var b in live) b.Call("Update");
			// A coroutine started in Update that yields null is resumed later in this same frame,
			// not one frame later as in Unity.
			foreach (var r in routines.Where(r => r.at <= Time.time && live.Contains(r.b)).ToList())
			{
				routines.Remove(r);
				Run(r.b, r.e);
			}
			foreach (var b in live) b.Call("OnGUI");
			Time.time += dt;
		}
	}

	public class GameObject
	{
		public static readonly List<GameObject> scene = new();
		public string name, tag = "Untagged";
		public readonly Transform transform = new();
		internal readonly List<Component> components = new();

		public GameObject(string name) { this.name = name; scene.Add(this); }

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!components.Any(r.type.IsInstanceOfType)) AddComponent(r.type);
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			(c as MonoBehaviour)?.Call("Awake");
			return c;
		}

		public void SendMessage(string methodName, object value = null)
		{
			// A message that no behaviour answers is silently dropped; Unity's default SendMessage
			// logs an error.
			foreach (var b in components.OfType<MonoBehaviour>()) b.Call(methodName, value);
		}
	}

	public class Component
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			// MemberwiseClone copies every field, private ones too, and copies share any object
			// those fields refer to; Unity's Instantiate carries over only serialized state.
			copy.components.AddRange(original.components.Select(c => (Component)c.MemberwiseClone()));
			foreach (var c in copy.components) c.gameObject = copy;
			foreach (var b in copy.components.OfType<MonoBehaviour>()) b.Call("Awake");
			return copy;
		}
	}

	public class MonoBehaviour : Component
	{
		internal void Call(string name, object arg = null)
		{
			var m = GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg });
		}

		public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);

		public void InvokeRepeating(string methodName, float time, float repeatRate) => StartCoroutine(Repeat(methodName, time, repeatRate));

		IEnumerator Repeat(string methodName, float time, float repeatRate)
		{
			yield return new WaitForSeconds(time);
			while (true)
			{
				Call(methodName);
				yield return new WaitForSeconds(repeatRate);
			}
		}
	}

	public class Transform
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.Euler(0, 0, 0);
		public Quaternion localRotation { get => rotation; set => rotation = value; }

		public Vector3 eulerAngles
		{
			get
			{
				Vector3 f = rotation * Vector3.forward, r = rotation * new Vector3(1, 0, 0), u = rotation * new Vector3(0, 1, 0);
				return new Vector3(Degrees(MathF.Asin(Mathf.Clamp(-f.y, -1, 1))), Degrees(MathF.Atan2(f.x, f.z)), Degrees(MathF.Atan2(r.y, u.y)));
			}
			set => rotation = Quaternion.Euler(value.x, value.y, value.z);
		}

		static float Degrees(float radians) => (radians * 180 / MathF.PI % 360 + 360) % 360;

		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
	}

	public class Camera : Component { public bool enabled = true; }
	public class Collider : Component { }
	public class ControllerColliderHit { public Collider collider; }

	public class CharacterController : Collider
	{
		/// <summary>
		/// Moves by the full velocity, y included, with no gravity or collisions; Unity's
		/// SimpleMove ignores y, applies gravity and returns a grounded flag.
		/// </summary>
		public void SimpleMove(Vector3 speed) => transform.position = (N.Vector3)transform.position + speed * Time.deltaTime;
	}

	public class Material { public Color color; }
	public class Renderer : Component { public Material material = new(); }

	public class AudioSource : Component
	{
		public bool isPlaying;
		/// <summary>
		/// isPlaying stays true for good; in Unity it turns false when the clip ends.
		/// </summary>
		public void Play() => isPlaying = true;
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent(Type type) : Attribute { public readonly Type type = type; }
	public class WaitForSeconds(float seconds) { public readonly float seconds = seconds; }

	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 forward => new(0, 0, 1);
		public static implicit operator N.Vector3(Vector3 v) => new(v.x, v.y, v.z);
		public static implicit operator Vector3(N.Vector3 v) => new(v.X, v.Y, v.Z);
		public static Vector3 operator *(Vector3 v, float d) => (N.Vector3)v * d;
	}

	public struct Quaternion
	{
		N.Quaternion q;
		const float Radians = MathF.PI / 180;
		public float y => q.Y;
		public static Quaternion Euler(float x, float y, float z) => new() { q = N.Quaternion.CreateFromYawPitchRoll(y * Radians, x * Radians, z * Radians) };
		public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new() { q = N.Quaternion.Slerp(a.q, b.q, Mathf.Clamp(t, 0, 1)) };
		public static Vector3 operator *(Quaternion rotation, Vector3 v) => N.Vector3.Transform(v, rotation.q);
	}

	public record struct Color(float r, float g, float b, float a = 1f)
	{
		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp(t, 0, 1);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}

	public record struct Rect(float x, float y, float width, float height);

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
	}

	public static class Random
	{
		static readonly System.Random random = new();
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Time { public static float time, deltaTime; }
	public static class Screen { public static int height = 600; }

	public static class Input
	{
		public static Vector3 mousePosition;
		internal static string key;
		public static bool GetKeyDown(string name) => name == key;
	}

	public static class GUI
	{
		public static readonly List<string> shown = new();

		/// <summary>
		/// Records the text instead of drawing it and returns nothing; Unity's TextArea returns the
		/// edited text.
		/// </summary>
		public static void TextArea(Rect position, string text) => shown.Add($"[{position.x}, {position.y}, {position.width}, {position.height}] {text}");
	}
}

namespace UnityEngine.Video
{
	public class VideoPlayer : Component
	{
		public bool isPlaying;
		public void Play() => isPlaying = true;
	}
}
