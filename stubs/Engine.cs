// Stand-in for the Unity engine's player loop: it keeps the scene's objects, runs their messages and
// coroutines frame by frame, copies prefabs, destroys objects and loads scenes (see the README).
// Engine.Step, Engine.Reset and Engine.HasQuit are the host members; the rest serves the other stand-ins.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using GooglePlayGames;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal enum Wait { Frame, Fixed, EndOfFrame, Child }

		internal sealed class Routine
		{
			internal MonoBehaviour owner;
			internal IEnumerator body;
			internal Wait wait;
			internal double until;
			internal int frame;
			internal bool done;
			internal readonly List<Routine> waiters = new List<Routine>();
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		static readonly List<MonoBehaviour> buildQueue = new List<MonoBehaviour>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static bool inFrame;
		static bool building;
		static string sceneToLoad;
		static int frameCount;

		public static bool HasQuit { get; private set; }

		/// <summary>
		/// Runs frames. Each one: Start of new components; while timeScale > 0, FixedUpdate, WaitForFixedUpdate
		/// routines and the physics step; Update, routines waiting on null or seconds, LateUpdate,
		/// WaitForEndOfFrame routines; the destroys that are due; a scene load asked during the frame.
		/// </summary>
		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++)
			{
				inFrame = true;
				frameCount++;
				Time.now += Time.deltaTime;
				Input.down.Clear();
				Input.down.UnionWith(Input.pressed);
				Input.pressed.Clear();
				for (int pass = 0; pass < 10; pass++)
				{
					List<MonoBehaviour> toStart = behaviours.FindAll(b => b.live && !b.started);
					if (toStart.Count == 0)
						break;
					foreach (MonoBehaviour b in toStart)
					{
						if (b.live && !b.started)
						{
							b.started = true;
							Send(b, "Start");
						}
					}
				}
				// FixedUpdate and the physics step run exactly once per frame whatever
				// fixedDeltaTime is. Unity runs them as many times as the elapsed time holds,
				// which can be zero or several.
				if (Time.timeScale > 0f)
				{
					Broadcast("FixedUpdate");
					RunRoutines(Wait.Fixed);
					Physics2D.Step();
				}
				Broadcast("Update");
				RunRoutines(Wait.Frame);
				Broadcast("LateUpdate");
				RunRoutines(Wait.EndOfFrame);
				foreach (KeyValuePair<Object, double> due in destroys.ToArray())
				{
					if (due.Value <= Time.now + 1E-06)
					{
						destroys.Remove(due);
						DestroyNow(due.Key);
					}
				}
				inFrame = false;
				if (sceneToLoad != null)
				{
					string scene = sceneToLoad;
					sceneToLoad = null;
					LoadNow(scene);
				}
			}
		}

		/// <summary>
		/// Ends every object, asset, handler and service state for a fresh test; PlayerPrefs and the
		/// game's statics stay.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components)
					c.destroyed = true;
			}
			objects.Clear();
			behaviours.Clear();
			routines.Clear();
			destroys.Clear();
			buildQueue.Clear();
			Resources.assets.Clear();
			SceneManager.Reset();
			Physics2D.contacts.Clear();
			LayerMask.names.Clear();
			Input.Reset();
			inFrame = false;
			building = false;
			sceneToLoad = null;
			frameCount = 0;
			Time.now = 0;
			Time.timeScale = 1f;
			Time.fixedDeltaTime = 0.02f;
			Screen.SetResolution(1920, 1080, true);
			Random.source = new System.Random(0);
			AudioListener.pause = false;
			HasQuit = false;
			PlayGamesPlatform.ResetState();
			UnityPurchasing.ResetState();
		}

		/// <summary>
		/// Only raises HasQuit, sends OnApplicationQuit and saves PlayerPrefs. Step still runs
		/// frames afterwards, while Unity's player stops.
		/// </summary>
		internal static void Quit()
		{
			HasQuit = true;
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.live)
					Send(b, "OnApplicationQuit");
			PlayerPrefs.Save();
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.started && b.live && !b.destroyed)
					Send(b, message);
		}

		internal static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			string key = type.FullName + "." + name + "/" + argCount;
			if (methods.TryGetValue(key, out MethodInfo found))
				return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length == argCount)
					{
						found = m;
						break;
					}
				}
			}
			methods[key] = found;
			return found;
		}

		internal static object Invoke(MonoBehaviour b, MethodInfo method, params object[] args)
		{
			try
			{
				return method.Invoke(b, args);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		/// <summary>
		/// Sends a message to a component, if its class or a base class has a method of that name.
		/// </summary>
		internal static void Send(MonoBehaviour b, string message, params object[] args)
		{
			MethodInfo method = FindMethod(b.GetType(), message, args.Length);
			if (method != null)
				Invoke(b, method, args);
		}

		/// <summary>
		/// Brings a component's Awake, OnEnable and OnDisable in line with its object's state; while a
		/// scene is being built, Awake and OnEnable wait until the handlers returned.
		/// </summary>
		internal static void Sync(MonoBehaviour b)
		{
			GameObject go = b.gameObject;
			if (b.destroyed || go.destroyed || go.isPrefab)
				return;
			bool active = go.activeInHierarchy;
			if (active && (!b.awoken || (b.enabled && !b.live)))
			{
				if (building)
				{
					if (!buildQueue.Contains(b))
						buildQueue.Add(b);
					return;
				}
				if (!b.awoken)
				{
					b.awoken = true;
					Send(b, "Awake");
				}
				if (b.enabled && !b.live && !b.destroyed && go.activeInHierarchy)
				{
					b.live = true;
					Send(b, "OnEnable");
				}
			}
			else if (b.live && (!active || !b.enabled))
			{
				b.live = false;
				if (!active)
					StopRoutines(r => r.owner == b);
				Send(b, "OnDisable");
			}
		}

		internal static void SyncTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour b)
					Sync(b);
			foreach (Transform child in go.transform.children.ToArray())
				SyncTree(child.gameObject);
		}

		static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform.children.ToArray())
				foreach (GameObject inner in Tree(child.gameObject))
					yield return inner;
		}

		internal static void MakePrefab(GameObject root)
		{
			foreach (GameObject go in Tree(root))
			{
				go.isPrefab = true;
				objects.Remove(go);
				foreach (Component c in go.components)
				{
					if (c is MonoBehaviour b)
					{
						behaviours.Remove(b);
						buildQueue.Remove(b);
						b.live = false;
						StopRoutines(r => r.owner == b);
					}
				}
			}
		}

		/// <summary>
		/// Instantiate: copies the hierarchy and its components with their public and [SerializeField]
		/// fields (every field of the engine's own components), references into the copied hierarchy
		/// pointing at the copy; then wakes the copy.
		/// </summary>
		internal static GameObject Clone(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(original, null, map);
			copy.name = original.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component source && !(source is Transform))
					CopyFields(source, (Component)pair.Value, map);
			foreach (GameObject go in Tree(copy))
				foreach (Component c in go.components)
					if (c is MonoBehaviour b)
						behaviours.Add(b);
			SyncTree(copy);
			return copy;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.layer = source.layer;
			go.activeFlag = source.activeFlag;
			map[source] = go;
			if (source.transform is RectTransform sourceRect)
				Transform.MakeRect(go).sizeDelta = sourceRect.sizeDelta;
			Transform t = go.transform;
			t.localPos = source.transform.localPos;
			t.localRot = source.transform.localRot;
			t.localScl = source.transform.localScl;
			map[source.transform] = t;
			if (parent != null)
			{
				t.parentT = parent;
				parent.children.Add(t);
			}
			for (int i = 1; i < source.components.Count; i++)
			{
				Component c = (Component)Activator.CreateInstance(source.components[i].GetType(), true);
				c.go = go;
				go.components.Add(c);
				map[source.components[i]] = c;
			}
			foreach (Transform child in source.transform.children)
				CopyTree(child.gameObject, t, map);
			return go;
		}

		static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool engineType = t.Assembly == typeof(Engine).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (engineType ? f.FieldType.IsGenericType : !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsDefined(typeof(NonSerializedAttribute), false))
						continue;
					f.SetValue(copy, Remap(f.GetValue(source), map));
				}
			}
			if (source is Behaviour sourceBehaviour)
				((Behaviour)copy).enabledFlag = sourceBehaviour.enabledFlag;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o)
				return map.TryGetValue(o, out Object copy) ? copy : o;
			if (value is Array array)
			{
				Array copy = (Array)array.Clone();
				if (!array.GetType().GetElementType().IsValueType)
					for (int i = 0; i < copy.Length; i++)
						copy.SetValue(Remap(array.GetValue(i), map), i);
				return copy;
			}
			// Lists and other non-array references come back unchanged, so a copy shares them with
			// its source. Unity's Instantiate gives a serialized List field a list of its own.
			return value;
		}

		internal static void Destroy(Object obj, float delay)
		{
			if (obj == null)
				return;
			destroys.Add(new KeyValuePair<Object, double>(obj, Time.now + delay));
		}

		/// <summary>
		/// OnDisable is sent but OnDestroy never is, unlike Unity, which also calls OnDestroy on
		/// the destroyed scripts.
		/// </summary>
		static void DestroyNow(Object obj)
		{
			if (obj == null)
				return;
			if (obj is GameObject root)
			{
				List<GameObject> tree = new List<GameObject>(Tree(root));
				foreach (GameObject go in tree)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour b && b.live)
						{
							b.live = false;
							Send(b, "OnDisable");
						}
				if (root.transform.parentT != null)
					root.transform.parentT.children.Remove(root.transform);
				foreach (GameObject go in tree)
				{
					go.destroyed = true;
					objects.Remove(go);
					foreach (Component c in go.components)
						Forget(c);
				}
			}
			else if (obj is Component component)
			{
				if (component is MonoBehaviour b && b.live)
				{
					b.live = false;
					Send(b, "OnDisable");
				}
				component.gameObject.components.Remove(component);
				Forget(component);
			}
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour b)
			{
				behaviours.Remove(b);
				StopRoutines(r => r.owner == b);
			}
		}

		/// <summary>
		/// Outside a frame the scene is loaded before this call returns, while Unity's
		/// SceneManager.LoadScene never completes before the next frame.
		/// </summary>
		internal static void LoadScene(string name)
		{
			if (inFrame)
				sceneToLoad = name;
			else
				LoadNow(name);
		}

		static void LoadNow(string name)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parentT == null && !go.keptOnLoad)
					DestroyNow(go);
			building = true;
			try
			{
				SceneManager.Loaded(name);
			}
			finally
			{
				building = false;
			}
			MonoBehaviour[] queued = buildQueue.ToArray();
			buildQueue.Clear();
			foreach (MonoBehaviour b in queued)
				Sync(b);
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Advance(r);
			return new Coroutine { routine = r };
		}

		static void Advance(Routine r)
		{
			bool more;
			try
			{
				more = r.body.MoveNext();
			}
			catch
			{
				r.done = true;
				routines.Remove(r);
				throw;
			}
			if (r.done)
				return;
			if (!more)
			{
				r.done = true;
				routines.Remove(r);
				foreach (Routine waiter in r.waiters.ToArray())
					if (!waiter.done)
						Advance(waiter);
				return;
			}
			object yielded = r.body.Current;
			r.frame = frameCount;
			r.until = 0;
			r.wait = Wait.Frame;
			if (yielded is WaitForSeconds seconds)
				r.until = Time.now + seconds.seconds - 1E-06;
			else if (yielded is WaitForFixedUpdate)
				r.wait = Wait.Fixed;
			else if (yielded is WaitForEndOfFrame)
				r.wait = Wait.EndOfFrame;
			else if (yielded is IEnumerator inner)
				yielded = StartRoutine(r.owner, inner);
			if (yielded is Coroutine child && child.routine != null && !child.routine.done)
			{
				r.wait = Wait.Child;
				child.routine.waiters.Add(r);
			}
		}

		static void RunRoutines(Wait wait)
		{
			foreach (Routine r in routines.ToArray())
			{
				if (r.done || r.wait != wait)
					continue;
				if (wait == Wait.Frame && (r.frame >= frameCount || Time.now < r.until))
					continue;
				Advance(r);
			}
		}

		internal static void StopRoutines(Predicate<Routine> match)
		{
			foreach (Routine r in routines.FindAll(match))
			{
				r.done = true;
				routines.Remove(r);
			}
		}
	}
}
