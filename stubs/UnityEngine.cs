// Stand-in for the Unity engine: only the members that this project calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		public string name;

		// Fields that pointed at the original or its components point at the copies; events are cleared.
		public static GameObject Instantiate(GameObject original)
		{
			// Copies only this object's components and local position, unlike Unity, which also
			// clones the children.
			var copy = new GameObject(original.name);
			var copies = new Dictionary<object, object> { { original, copy }, { original.transform, copy.transform } };
			copy.transform.localPosition = original.transform.localPosition;
			foreach (var component in original.components)
				copy.components.Add((Component)(copies[component] = component.MemberwiseClone()));
			foreach (var component in copy.components)
				for (var type = component.GetType(); type != null; type = type.BaseType)
					foreach (var field in type.GetFields(Members | BindingFlags.DeclaredOnly))
					{
						var value = field.GetValue(component);
						if (value is Delegate || value != null && copies.ContainsKey(value))
							field.SetValue(component, value is Delegate ? null : copies[value]);
					}
			copy.SendMessage("Awake");
			return copy;
		}

		public static void Destroy(GameObject gameObject)
		{
			// Takes effect at once, while Unity destroys at the end of the frame.
			gameObject.SendMessage("OnDestroy");
			gameObject.transform.SetParent(null, true);
			gameObject.destroyed = true;
		}

		public static T[] FindObjectsOfType<T>() => GameObject.all.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();

		internal static void Send(object target, string method) => target.GetType().GetMethod(method, Members)?.Invoke(target, null);
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
	}

	public class MonoBehaviour : Component
	{
		public bool enabled = true;
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed;
		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			all.Add(this);
		}

		public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new()
		{
			// Awake is not called here, unlike Unity's AddComponent, which runs it at once on an
			// active object.
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public T[] GetComponentsInChildren<T>() => components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
		public void SendMessage(string method) => components.ForEach(c => Send(c, method));

		public void BroadcastMessage(string method)
		{
			SendMessage(method);
			transform.children.ForEach(c => c.gameObject.BroadcastMessage(method));
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public Vector3 localPosition { get; set; }
		public Vector3 eulerAngles { get; set; }

		public Vector3 position
		{
			// Adds parent positions only; Unity also applies the parents' rotation and scale.
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			var world = position;
			parent?.children.Remove(this);
			parent = newParent;
			newParent?.children.Add(this);
			if (worldPositionStays) position = world;
		}
	}

	public struct Vector2 { }

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop, isPlaying;
		/// <summary>
		/// isPlaying stays true until Stop, whereas Unity clears it when a clip that is not looping
		/// ends.
		/// </summary>
		public void Play() { isPlaying = true; PlayOneShot(clip); }
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip oneShot) => Console.WriteLine("sound: " + oneShot.name);
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play() => isPlaying = true;
	}

	public static class Time
	{
		/// <summary>
		/// A settable field here; in Unity it is read-only and advanced by the engine.
		/// </summary>
		public static float time;
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static void Register(string path, GameObject asset)
		{
			assets[path] = asset;
			GameObject.all.Remove(asset);
		}

		public static T Load<T>(string path) where T : Object => assets.GetValueOrDefault(path) as T;
	}
}
