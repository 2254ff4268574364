// Stand-in for the Unity engine (UnityEngine, UnityEngine.Events, UnityEngine.UI): Unity is the host
// and is not rebuilt. Only the members that the game's scripts, the two other stand-ins and the host
// example call, with the plainest working behaviour: scenes of GameObjects, script messages,
// coroutines, scaled time, sphere colliders, host-set input and PlayerPrefs kept in a file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public Vector3 normalized { get { float length = (float)Math.Sqrt(Dot(this, this)); return length > 0 ? this * (1 / length) : this; } }

		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
	}

	public static class Mathf
	{
		public static float Floor(float f) { return (float)Math.Floor(f); }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public enum KeyCode { None, Escape }

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>The frame's time times timeScale.</summary>
		public static float deltaTime;
		internal static double scaledClock;
	}

	/// <summary>
	/// Input as the host sets it: one finger (mouse button 0, also Fire1) and one held key.
	/// </summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool touching;
		public static KeyCode heldKey;
		internal static bool touchingLastFrame;

		public static bool GetKey(KeyCode key) { return key == heldKey && key != KeyCode.None; }
		public static bool GetButton(string button) { return button == "Fire1" && touching; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && touchingLastFrame && !touching; }
	}

	/// <summary>
	/// Ints kept in PlayerPrefs.txt in the working directory, one "key=value" a line, read and written
	/// on each call so that saved values outlive a restart.
	/// </summary>
	public static class PlayerPrefs
	{
		const string File = "PlayerPrefs.txt";

		static Dictionary<string, int> Read()
		{
			if(!System.IO.File.Exists(File))
			{
				return new Dictionary<string, int>();
			}
			return System.IO.File.ReadAllLines(File).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]));
		}

		public static int GetInt(string key)
		{
			int value;
			return Read().TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			Dictionary<string, int> prefs = Read();
			prefs[key] = value;
			System.IO.File.WriteAllLines(File, prefs.Select(pair => pair.Key + "=" + pair.Value));
		}
	}

	public static class Application
	{
		/// <summary>False once Quit is called; the host then stops.</summary>
		public static bool isPlaying = true;
		/// <summary>The host's builder, handed the name of the scene to make.</summary>
		public static Action<string> sceneBuilder;

		/// <summary>Loads the scene at the end of the frame.</summary>
		public static void LoadLevelAsync(string name)
		{
			Engine.pendingScene = name;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("Open URL: " + url);
		}

		public static void Quit()
		{
			Console.WriteLine("Quit");
			isPlaying = false;
		}
	}

	/// <summary>
	/// The stand-in's player loop: the current scene's objects and one frame of 0.02 s at a time.
	/// </summary>
	public static class Engine
	{
		public const float FrameTime = 0.02f;
		public static List<GameObject> Objects = new List<GameObject>();
		internal static string pendingScene;
		static bool loading;
		static double fixedTime;
		static List<GameObject> destroyed = new List<GameObject>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		static IEnumerable<MonoBehaviour> Behaviours(bool activeOnly)
		{
			return Objects.ToList().Where(o => !activeOnly || o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>());
		}

		/// <summary>
		/// Calls a script message by name, public or private, as Unity does; an error is printed and
		/// the game goes on.
		/// </summary>
		internal static void Send(MonoBehaviour script, string message, params object[] args)
		{
			MethodInfo method;
			if(!methods.TryGetValue((script.GetType(), message), out method))
			{
				method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				methods[(script.GetType(), message)] = method;
			}
			try
			{
				method?.Invoke(script, method.GetParameters().Length == 0 ? null : args);
			}
			catch(TargetInvocationException e)
			{
				Console.WriteLine("Error in " + script.GetType().Name + "." + message + ": " + e.InnerException.Message);
			}
		}

		/// <summary>Sends Awake and OnEnable to scripts that became active, OnDisable to those that went.</summary>
		internal static void Sync()
		{
			if(loading)
			{
				return;
			}
			foreach(MonoBehaviour script in Behaviours(false))
			{
				bool active = script.gameObject.activeInHierarchy;
				if(active && !script.awoken)
				{
					script.awoken = true;
					Send(script, "Awake");
				}
				if(active != script.enabledNow && script.awoken)
				{
					script.enabledNow = active;
					if(!active)
					{
						script.coroutines.Clear();
					}
					Send(script, active ? "OnEnable" : "OnDisable");
				}
			}
		}

		/// <summary>Ends the current scene and has the host's builder make the named one.</summary>
		public static void LoadScene(string name)
		{
			Remove(Objects.ToList());
			Physics.touchingPairs.Clear();
			loading = true;
			Application.sceneBuilder(name);
			loading = false;
			Console.WriteLine("Scene loaded: " + name);
			Sync();
			StartNew();
		}

		/// <summary>Start, once, for each active script before its first Update.</summary>
		static void StartNew()
		{
			foreach(MonoBehaviour script in Behaviours(true).Where(s => !s.started))
			{
				script.started = true;
				Send(script, "Start");
			}
		}

		/// <summary>
		/// One frame: Start, FixedUpdate with physics every 0.02 s of scaled time, Update, coroutines,
		/// then destroys and a scene load at its end.
		/// </summary>
		public static void Frame()
		{
			Sync();
			StartNew();
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.scaledClock += Time.deltaTime;
			while(fixedTime + FrameTime <= Time.scaledClock + 1e-6)
			{
				fixedTime += FrameTime;
				foreach(MonoBehaviour script in Behaviours(true))
				{
					Send(script, "FixedUpdate");
				}
				Physics.Step();
			}
			foreach(MonoBehaviour script in Behaviours(true))
			{
				Send(script, "Update");
			}
			foreach(MonoBehaviour script in Behaviours(true))
			{
				script.ResumeCoroutines();
			}
			Remove(Objects.Where(o => destroyed.Any(d => o == d || o.IsChildOf(d))).ToList());
			destroyed.Clear();
			Sync();
			Input.touchingLastFrame = Input.touching;
			if(pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				LoadScene(name);
			}
		}

		/// <summary>Takes the objects out of the scene; their active scripts get OnDisable.</summary>
		static void Remove(List<GameObject> gone)
		{
			Objects.RemoveAll(gone.Contains);
			foreach(MonoBehaviour script in gone.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(s => s.enabledNow))
			{
				script.enabledNow = false;
				Send(script, "OnDisable");
			}
		}

		internal static void Destroy(GameObject gameObject)
		{
			destroyed.Add(gameObject);
		}
	}

	public static class Physics
	{
		internal static HashSet<(Collider, Collider)> touchingPairs = new HashSet<(Collider, Collider)>();

		static List<SphereCollider> ActiveColliders()
		{
			return Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<SphereCollider>()).ToList();
		}

		/// <summary>Sends the enter message to both objects of each pair that starts to overlap.</summary>
		internal static void Step()
		{
			List<SphereCollider> colliders = ActiveColliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for(int i = 0; i < colliders.Count; i++)
			{
				for(int j = i + 1; j < colliders.Count; j++)
				{
					SphereCollider a = colliders[i], b = colliders[j];
					Vector3 apart = a.transform.position - b.transform.position;
					if(Vector3.Dot(apart, apart) > (a.radius + b.radius) * (a.radius + b.radius))
					{
						continue;
					}
					now.Add((a, b));
					if(!touchingPairs.Contains((a, b)))
					{
						Enter(a, b);
						Enter(b, a);
					}
				}
			}
			touchingPairs = now;
		}

		static void Enter(Collider self, Collider other)
		{
			bool trigger = self.isTrigger || other.isTrigger;
			foreach(MonoBehaviour script in self.gameObject.components.OfType<MonoBehaviour>().ToList())
			{
				Engine.Send(script, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? (object)other : new Collision { gameObject = other.gameObject });
			}
		}

		/// <summary>Finds the nearest active collider that the ray meets.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float nearest = float.MaxValue;
			foreach(SphereCollider collider in ActiveColliders())
			{
				Vector3 toCentre = collider.transform.position - ray.origin;
				float along = Vector3.Dot(toCentre, ray.direction);
				float missSquared = Vector3.Dot(toCentre, toCentre) - along * along;
				float r = collider.radius;
				float distance = along - (float)Math.Sqrt(Math.Max(r * r - missSquared, 0));
				if(along >= 0 && missSquared <= r * r && distance < nearest)
				{
					nearest = distance;
					hit.transform = collider.transform;
				}
			}
			return hit.transform != null;
		}
	}

	public class Object
	{
		/// <summary>Removes the object from the scene at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			Engine.Destroy(obj as GameObject ?? ((Component)obj).gameObject);
		}
	}

	public class GameObject : Object
	{
		public string name;
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf = true;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.Objects.Add(this);
		}

		/// <summary>Active only while it and all its parents are.</summary>
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		internal bool IsChildOf(GameObject other)
		{
			return transform.parent != null && (transform.parent.gameObject == other || transform.parent.gameObject.IsChildOf(other));
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
			Engine.Sync();
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			Engine.Sync();
			return component;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.Objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string name { get { return gameObject.name; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	/// <summary>
	/// Position, following the parent's, and the direction the object faces.
	/// </summary>
	public class Transform : Component
	{
		public Transform parent;
		public Vector3 localPosition;
		public Vector3 forward = Vector3.forward;

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Vector3 right { get { return Vector3.Cross(new Vector3(0, 1, 0), forward).normalized; } }
		public Vector3 up { get { return Vector3.Cross(forward, right); } }

		/// <summary>Moves in the object's own axes.</summary>
		public void Translate(Vector3 move)
		{
			position = position + right * move.x + up * move.y + forward * move.z;
		}

		public void LookAt(Transform target)
		{
			forward = (target.position - position).normalized;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, enabledNow, started;
		internal List<(IEnumerator routine, double resumeAt)> coroutines = new List<(IEnumerator, double)>();

		/// <summary>Runs the routine up to its first yield; a WaitForSeconds resumes it after that much scaled time, anything else on the next frame.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Advance(routine);
		}

		void Advance(IEnumerator routine)
		{
			if(routine.MoveNext())
			{
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				coroutines.Add((routine, Time.scaledClock + (wait == null ? 0 : wait.seconds) - 1e-6));
			}
		}

		internal void ResumeCoroutines()
		{
			foreach((IEnumerator routine, double resumeAt) in coroutines.ToList())
			{
				if(resumeAt <= Time.scaledClock && coroutines.Remove((routine, resumeAt)))
				{
					Advance(routine);
				}
			}
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class Camera : Component
	{
		/// <summary>A ray along the camera's forward axis, one screen unit to one world unit.</summary>
		public Ray ScreenPointToRay(Vector3 point)
		{
			return new Ray { origin = transform.position + transform.right * point.x + transform.up * point.y, direction = transform.forward };
		}

		public Vector3 WorldToScreenPoint(Vector3 point)
		{
			Vector3 offset = point - transform.position;
			return new Vector3(Vector3.Dot(offset, transform.right), Vector3.Dot(offset, transform.up), Vector3.Dot(offset, transform.forward));
		}
	}

	public class AudioSource : Component
	{
		public void Play()
		{
			Console.WriteLine("Play sound: " + name);
		}
	}

	public class Animator : Component
	{
		Dictionary<string, float> parameters = new Dictionary<string, float>();

		public void SetFloat(string name, float value) { parameters[name] = value; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public float GetFloat(string name) { return parameters[name]; }
		public int GetInteger(string name) { return (int)parameters[name]; }
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		UnityAction listeners;

		public void AddListener(UnityAction call) { listeners += call; }
		public void Invoke() { listeners?.Invoke(); }
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Button : Component
	{
		public bool interactable = true;
		public Events.UnityEvent onClick = new Events.UnityEvent();
	}
}
