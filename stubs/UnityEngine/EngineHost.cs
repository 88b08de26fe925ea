// Stands in for the Unity engine: the player loop, scene loading, prefabs and instantiation, with a
// small host API for the example and the tests.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Runs the scenes that the host registers: one call of Frame is one frame of the player loop.
	/// </summary>
	public static class EngineHost
	{
		internal sealed class Invocation
		{
			internal MonoBehaviour owner;
			internal string method;
			internal double at;
			internal float repeat;
		}

		private const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static readonly List<GameObject> all = new List<GameObject>();
		internal static readonly List<GameObject> pendingDestroy = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static int awakeSuspended;
		internal static double time;
		internal static int frameCount;
		internal static bool mouseDown;
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		private static readonly Dictionary<int, Action> sceneBuilders = new Dictionary<int, Action>();
		private static int pendingScene = -1;
		private static Vector3? pendingMouse;
		private static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();

		/// <summary>
		/// Each clip that an AudioSource starts, with its source, in order. The host empties it.
		/// </summary>
		public static readonly List<KeyValuePair<AudioSource, AudioClip>> Heard = new List<KeyValuePair<AudioSource, AudioClip>>();

		/// <summary>
		/// Exceptions that scripts threw; the engine logs them and goes on.
		/// </summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		public static int LoadedScene { get; private set; } = -1;

		public static void RegisterScene(int index, Action build)
		{
			sceneBuilders[index] = build;
		}

		/// <summary>
		/// Replaces every object with the scene built for index. Awake runs once all its objects exist.
		/// </summary>
		public static void LoadScene(int index)
		{
			if (!sceneBuilders.ContainsKey(index))
			{
				throw new ArgumentException("No scene is registered for index " + index);
			}
			foreach (GameObject go in all)
			{
				go.destroyed = true;
			}
			all.Clear();
			pendingDestroy.Clear();
			coroutines.Clear();
			invokes.Clear();
			pendingScene = -1;
			LoadedScene = index;
			awakeSuspended++;
			try
			{
				sceneBuilders[index]();
			}
			finally
			{
				awakeSuspended--;
			}
			foreach (GameObject go in all.ToArray())
			{
				if (go.transform.parentTransform is null)
				{
					AwakeTree(go);
				}
			}
		}

		/// <summary>
		/// Takes an object and its children out of the scene: it is never found, awakened or updated,
		/// and Instantiate copies it.
		/// </summary>
		public static GameObject MakePrefab(GameObject go)
		{
			go.prefab = true;
			return go;
		}

		public static List<GameObject> Live()
		{
			return all.FindAll(g => g.InScene && g.activeInHierarchy);
		}

		public static void PressMouse(Vector3 screenPoint)
		{
			pendingMouse = screenPoint;
		}

		public static void PressKey(KeyCode key)
		{
			pendingKeys.Add(key);
		}

		/// <summary>
		/// Tells every script that the application was paused or resumed.
		/// </summary>
		public static void ApplicationPause(bool paused)
		{
			foreach (MonoBehaviour mb in Behaviours())
			{
				Call(mb, "OnApplicationPause", paused);
			}
		}

		internal static void RequestLoad(int index)
		{
			pendingScene = index;
		}

		/// <summary>
		/// One frame: Start, Update, coroutines and invokes, LateUpdate, then destruction and any
		/// scene load that was asked for.
		/// </summary>
		public static void Frame(float seconds)
		{
			frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.smoothDeltaTime = Time.deltaTime;
			time += Time.deltaTime;
			mouseDown = pendingMouse.HasValue;
			if (mouseDown)
			{
				Input.mousePosition = pendingMouse.Value;
			}
			pendingMouse = null;
			keysDown.UnionWith(pendingKeys);
			pendingKeys.Clear();

			List<MonoBehaviour> live = Behaviours();
			foreach (MonoBehaviour mb in live)
			{
				if (!mb.started && mb.enabled)
				{
					mb.started = true;
					Call(mb, "Start", null);
				}
			}
			Each(live, "Update");
			RunCoroutines();
			RunInvokes();
			Each(live, "LateUpdate");

			mouseDown = false;
			keysDown.Clear();
			ApplyDestroys();
			if (pendingScene >= 0)
			{
				LoadScene(pendingScene);
			}
		}

		private static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (GameObject go in Live())
			{
				found.AddRange(go.GetComponents<MonoBehaviour>());
			}
			return found;
		}

		private static void Each(List<MonoBehaviour> behaviours, string method)
		{
			foreach (MonoBehaviour mb in behaviours)
			{
				if (!mb.destroyed && mb.gameObject.InScene && mb.enabled)
				{
					Call(mb, method, null);
				}
			}
		}

		private static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!c.done && c.owner.Alive && c.resumeFrame <= frameCount && c.resumeAt <= time)
				{
					Step(c);
				}
			}
			coroutines.RemoveAll(c => c.done || !c.owner.Alive);
		}

		/// <summary>
		/// Runs a coroutine to its next yield and notes when it resumes.
		/// </summary>
		internal static void Step(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext())
				{
					c.done = true;
					return;
				}
			}
			catch (Exception e)
			{
				Log(e);
				c.done = true;
				return;
			}
			c.resumeFrame = frameCount + 1;
			c.resumeAt = c.routine.Current is WaitForSeconds wait ? time + wait.seconds : 0;
		}

		private static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToArray())
			{
				// A repeat rate shorter than the frame calls the method several times to catch up.
				while (invokes.Contains(i) && i.owner.Alive && i.at <= time)
				{
					if (i.repeat > 0f)
					{
						i.at += i.repeat;
					}
					else
					{
						invokes.Remove(i);
					}
					Call(i.owner, i.method, null);
				}
			}
			invokes.RemoveAll(i => !i.owner.Alive);
		}

		private static void ApplyDestroys()
		{
			foreach (GameObject go in pendingDestroy.ToArray())
			{
				go.transform.parentTransform?.children.Remove(go.transform);
				MarkDestroyed(go);
			}
			pendingDestroy.Clear();
		}

		private static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			all.Remove(go);
			foreach (Transform child in go.transform.children)
			{
				MarkDestroyed(child.gameObject);
			}
		}

		internal static void AwakeTree(GameObject go)
		{
			if (!go.InScene || !go.activeInHierarchy) { return; }
			foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
			{
				if (!mb.awoken)
				{
					CallAwake(mb);
				}
			}
			foreach (AudioSource source in go.GetComponents<AudioSource>())
			{
				if (!source.awoken && source.playOnAwake)
				{
					source.Play();
				}
				source.awoken = true;
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				AwakeTree(child.gameObject);
			}
		}

		internal static void CallAwake(MonoBehaviour mb)
		{
			mb.awoken = true;
			Call(mb, "Awake", null);
		}

		/// <summary>
		/// Calls a method by name, with no argument or one, on a script and its base classes.
		/// </summary>
		internal static bool Call(MonoBehaviour target, string method, object value)
		{
			for (Type t = target.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(AnyInstance | BindingFlags.DeclaredOnly))
				{
					int count = m.GetParameters().Length;
					if (m.Name != method || count > 1 || (count == 0 && value != null))
					{
						continue;
					}
					try
					{
						m.Invoke(target, count == 0 ? null : new[] { ChangeType(value, m.GetParameters()[0].ParameterType) });
					}
					catch (TargetInvocationException e)
					{
						Log(e.InnerException);
					}
					return true;
				}
			}
			return false;
		}

		private static object ChangeType(object value, Type type)
		{
			return value is string s && type != typeof(string) ? Convert.ChangeType(s, type, System.Globalization.CultureInfo.InvariantCulture) : value;
		}

		private static void Log(Exception e)
		{
			Errors.Add(e);
			Console.Error.WriteLine(e);
		}

		internal static GameObject Instantiate(GameObject source, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy;
			awakeSuspended++;
			try
			{
				copy = CloneTree(source, null, map);
				copy.name = source.name + "(Clone)";
				copy.transform.position = position;
				copy.transform.rotation = rotation;
				foreach (KeyValuePair<Object, Object> pair in map)
				{
					if (pair.Key is Component && !(pair.Key is Transform))
					{
						CopyFields(pair.Key, pair.Value, map);
					}
				}
			}
			finally
			{
				awakeSuspended--;
			}
			AwakeTree(copy);
			return copy;
		}

		private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.parentTransform = parent;
			parent?.children.Add(copy.transform);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			if (!source.activeSelf)
			{
				copy.SetActive(false);
			}
			foreach (Component c in source.components)
			{
				if (!(c is Transform))
				{
					Component clone = (Component)Activator.CreateInstance(c.GetType(), true);
					copy.Attach(clone);
					map[c] = clone;
				}
			}
			foreach (Transform child in source.transform.children)
			{
				CloneTree(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		/// <summary>
		/// Copies the public fields that are not marked NonSerialized, pointing references into the
		/// copied hierarchy at the copies.
		/// </summary>
		private static void CopyFields(Object source, Object target, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					if (!f.IsDefined(typeof(NonSerializedAttribute), false))
					{
						f.SetValue(target, MapValue(f.GetValue(source), map));
					}
				}
			}
		}

		private static object MapValue(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out Object mapped))
			{
				return mapped;
			}
			if (value is Array array)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
				{
					copy.SetValue(MapValue(copy.GetValue(i), map), i);
				}
				return copy;
			}
			return value;
		}
	}
}
