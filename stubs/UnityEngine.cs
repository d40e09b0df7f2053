// Stand-in for the Unity engine: only the members the scripts call, and Engine, which plays the
// host's frame loop. It renders nothing; objects live in memory and nothing is ever unloaded.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using N = System.Numerics;

#pragma warning disable 660, 661, 414
namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		bool dead { get { return destroyed || this is Component c && c.gameObject.destroyed; } }
		public static bool operator ==(Object a, Object b){ return a is null || a.dead ? b is null || b.dead : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b){ return !(a == b); }
		public static implicit operator bool(Object o){ return o != null; }

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectsOfType(typeof(T)).FirstOrDefault(); }
		public static Object[] FindObjectsOfType(Type type){
			Object[] found = GameObject.all.Where(g => g.live).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
			Object[] typed = (Object[])Array.CreateInstance(type, found.Length);
			Array.Copy(found, typed, found.Length);
			return typed;
		}

		// A prefab is an inactive GameObject; its copy is active and its behaviours get Awake.
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			// Only a GameObject can be copied here: its own components are shallow-cloned and its
			// children are left out. Unity also copies children, and a copy of an inactive object
			// stays inactive.
			GameObject g = original as GameObject, copy = new GameObject(g.name + "(Clone)");
			copy.transform.position = position;
			foreach(Component c in g.components.Skip(1)) copy.Add(c.Copy());
			return copy as T;
		}
		/// <summary>
		/// The object goes at once here, while Unity's Destroy waits until the end of the current
		/// frame.
		/// </summary>
		public static void Destroy(Object obj){
			obj.destroyed = true;
			GameObject.all.Remove(obj as GameObject);
		}
		public static void DontDestroyOnLoad(Object target){ }
	}

	public sealed class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name){
			this.name = name;
			all.Add(this);
			transform = AddComponent<Transform>();
		}

		internal bool live { get { return activeSelf && (transform.parent is null || transform.parent.gameObject.live); } }
		bool Under(GameObject top){ return ReferenceEquals(this, top) || !(transform.parent is null) && transform.parent.gameObject.Under(top); }

		public static GameObject Find(string name){ return all.Find(g => g.live && g.name == name); }
		public void SetActive(bool value){ activeSelf = value; }
		public T AddComponent<T>() where T : Component, new(){ return (T)Add(new T()); }
		internal Component Add(Component c){
			c.gameObject = this;
			components.Add(c);
			// Awake runs here even on an inactive object, while Unity calls it only once the
			// object is first active.
			Engine.Call(c, "Awake");
			return c;
		}
		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public T GetComponentInChildren<T>() where T : Component { return GetComponentsInChildren<T>().FirstOrDefault(); }
		/// <summary>
		/// Inactive children are included here, in creation order, while Unity's default leaves
		/// inactive ones out.
		/// </summary>
		public T[] GetComponentsInChildren<T>() where T : Component {
			return all.Where(g => g.Under(this)).SelectMany(g => g.components.OfType<T>()).ToArray();
		}
		// How a UI button delivers OnClick: the method is called by name on every script.
		public void SendMessage(string methodName){
			// A message with no receiver is dropped silently here, while Unity's default options
			// log an error.
			foreach(MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) Engine.Call(b, methodName);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		internal Component Copy(){ return (Component)MemberwiseClone(); }
	}

	public class Transform : Component {
		public Vector3 position;
		public Transform parent;
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void Invoke(string methodName, float time){ Engine.invokes.Add((this, methodName, Time.time + time)); }
		public void StartCoroutine(IEnumerator routine){
			if(routine.MoveNext()) Engine.routines.Add(routine);
		}
		public static void print(object message){ Debug.Log(message); }
	}

	public class Collider : Component {
		public bool enabled = true;
	}
	public class BoxCollider : Collider { }
	public class Camera : Behaviour { }

	public class AsyncOperation {
		internal int scene;
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y){ this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z){ this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { return magnitude > 1e-5f ? this * (1 / magnitude) : zero; } }
		public static Vector3 operator +(Vector3 a, Vector3 b){ return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b){ return a + b * -1; }
		public static Vector3 operator *(Vector3 a, float d){ return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static float Distance(Vector3 a, Vector3 b){ return (a - b).magnitude; }
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta){
			Vector3 d = target - current;
			return d.magnitude <= maxDistanceDelta ? target : current + d.normalized * maxDistanceDelta;
		}
	}

	public struct Quaternion {
		public float x, y, z, w;
		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
	}

	public struct Matrix4x4 {
		N.Matrix4x4 m;
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s){
			return new Matrix4x4 { m = N.Matrix4x4.CreateScale(s.x, s.y, s.z) * N.Matrix4x4.CreateFromQuaternion(new N.Quaternion(q.x, q.y, q.z, q.w)) * N.Matrix4x4.CreateTranslation(pos.x, pos.y, pos.z) };
		}
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height){ this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Screen {
		public static int width = 1920, height = 1080, sleepTimeout;
		public static bool lockCursor;
	}
	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}
	public static class GUI {
		public static Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));
	}
	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int Range(int min, int max){ return random.Next(min, max); }
		public static float Range(float min, float max){ return min + (float)random.NextDouble() * (max - min); }
		public static Vector3 insideUnitSphere { get {
			Vector3 v;
			do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); while(v.magnitude > 1);
			return v;
		} }
	}

	public static class Debug {
		public static void Log(object message){ Console.WriteLine(message); }
	}

	public static class PlayerPrefs {
		internal static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0){ return ints.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value){ ints[key] = value; }
	}

	public static class Application {
		public static void OpenURL(string url){ Debug.Log("OpenURL " + url); }
	}

	// The host's part, not a Unity API: one frame at a time, and a fresh start.
	public static class Engine {
		internal static List<(MonoBehaviour b, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static List<IEnumerator> routines = new List<IEnumerator>();
		static HashSet<Component> started = new HashSet<Component>();

		internal static void Call(object o, string method){
			o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(o, null);
		}
		static List<MonoBehaviour> Scripts(){
			return GameObject.all.Where(g => g.live).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
		}

		public static void Step(float seconds){
			Time.deltaTime = seconds;
			Time.time += seconds;
			AsyncOperation load = SceneManager.pending;
			if(load != null){
				SceneManager.pending = null;
				SceneManager.active = load.scene;
				load.isDone = true;
				load.progress = 1;
				foreach(MonoBehaviour b in Scripts()) Call(b, "OnLevelWasLoaded");
			}
			foreach(MonoBehaviour b in Scripts()) if(started.Add(b)) Call(b, "Start");
			foreach(MonoBehaviour b in Scripts()) Call(b, "Update");
			// Whatever a routine yields, it resumes on the next step here, while Unity waits out a
			// yielded WaitForSeconds.
			foreach(IEnumerator r in routines.ToList()) if(!r.MoveNext()) routines.Remove(r);
			foreach(var i in invokes.Where(i => i.at <= Time.time).ToList()){
				invokes.Remove(i);
				if(i.b) Call(i.b, i.method);
			}
		}

		public static void Reset(){
			foreach(GameObject g in GameObject.all.ToList()) Object.Destroy(g);
			Time.time = 0;
			invokes.Clear();
			routines.Clear();
			started.Clear();
			PlayerPrefs.ints.Clear();
			SceneManager.pending = null;
			SceneManager.active = 0;
		}
	}
}

namespace UnityEngine.SceneManagement {

	public struct Scene {
		public int buildIndex { get; internal set; }
	}

	// A load finishes on the next Engine.Step.
	public static class SceneManager {
		internal static AsyncOperation pending;
		internal static int active;
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex){ return pending = new AsyncOperation { scene = sceneBuildIndex }; }
		public static Scene GetActiveScene(){ return new Scene { buildIndex = active }; }
	}
}

namespace UnityEngine.UI {
	// Loading_Manager names this namespace and uses none of its types.
	class Placeholder { }
}
