// Part of the engine stand-in, for the host: scene loading, the frame loop on simulated time, the
// lifecycle messages, coroutines, end-of-frame Destroy and Instantiate's deep copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Runs the scripts on simulated time: the host registers scene builders, loads one and calls
	/// Step once per frame, and GameObject reports additions and activity changes here so that
	/// Awake, OnEnable, OnDisable and OnDestroy follow. Unlike Unity, nothing renders and there is
	/// no physics step; Step sends only Start, Update and LateUpdate, never FixedUpdate.
	/// </summary>
	public static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Component> components = new List<Component>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly List<KeyValuePair<float, Action>> scheduled = new List<KeyValuePair<float, Action>>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static AsyncOperation levelLoad;
		static string levelToLoad;
		static bool loading;

		/// <summary>
		/// Errors and exceptions logged since the last Reset.
		/// </summary>
		public static readonly List<string> errors = new List<string>();

		/// <summary>
		/// Stand-ins with state of their own clear it here.
		/// </summary>
		public static event Action resetting;

		public static string loadedScene { get; private set; }

		/// <summary>
		/// Unloads the scene as a quit would, forgets every object, coroutine and scene, and starts
		/// the clock again.
		/// </summary>
		public static void Reset()
		{
			Unload();
			scheduled.Clear();
			scenes.Clear();
			errors.Clear();
			levelLoad = null;
			loading = false;
			loadedScene = null;
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Reload();
			if (resetting != null) resetting();
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>
		/// Destroys the current scene's objects, runs the scene's builder, then sends Awake and
		/// OnEnable to each active component in creation order.
		/// </summary>
		public static void LoadScene(string name)
		{
			Unload();
			loadedScene = name;
			Time.LevelLoaded();
			loading = true;
			try
			{
				// The scene comes from a registered Action, not a scene file. An unknown name
				// throws KeyNotFoundException after the old scene is already unloaded, where Unity
				// logs an error and keeps the current scene.
				scenes[name]();
			}
			finally
			{
				loading = false;
			}
			foreach (Component c in components.ToList())
				if (c.gameObject.inScene && c.gameObject.activeInHierarchy) Activate(c);
		}

		// Destroys every object of the scene and forgets its components, coroutines and pending
		// destroys.
		static void Unload()
		{
			foreach (GameObject go in objects.ToList()) DestroyNow(go);
			objects.Clear();
			components.Clear();
			coroutines.Clear();
			destroys.Clear();
		}

		internal static AsyncOperation LoadLevelAsync(string name)
		{
			levelLoad = new AsyncOperation();
			levelToLoad = name;
			return levelLoad;
		}

		/// <summary>
		/// Takes a host-made object out of the scene: a prefab gets no messages and is not found.
		/// </summary>
		public static void MakePrefab(GameObject go)
		{
			go.inScene = false;
			foreach (Transform child in go.transform) MakePrefab(child.gameObject);
		}

		public static IEnumerable<GameObject> SceneObjects() { return objects.Where(o => o.inScene && !o.destroyed).ToList(); }

		public static void Schedule(float delay, Action action) { scheduled.Add(new KeyValuePair<float, Action>(Time.time + delay, action)); }

		/// <summary>
		/// One frame of dt seconds: Start where due, Update, coroutines, LateUpdate, then the
		/// destroys that are due.
		/// </summary>
		public static void Step(float dt)
		{
			Time.Advance(dt);
			Input.BeginFrame();
			foreach (var s in scheduled.Where(s => s.Key <= Time.time).ToList())
			{
				scheduled.Remove(s);
				Guard(s.Value);
			}
			if (levelLoad != null)
			{
				// The progress is made up, 0.3 a frame and capped at 0.9, where Unity reports the
				// real load. For example, Steps one to three give 0.3, 0.6 and 0.9, and the third
				// only moves frames from 0 to 1. The fourth Step loads the scene ahead of Start
				// and Update and sets isDone.
				levelLoad.progress = Math.Min(0.9f, levelLoad.progress + 0.3f);
				if (levelLoad.progress >= 0.9f && levelLoad.frames++ > 0)
				{
					AsyncOperation op = levelLoad;
					levelLoad = null;
					LoadScene(levelToLoad);
					op.progress = 1;
					op.isDone = true;
				}
			}
			List<MonoBehaviour> live = Behaviours();
			foreach (MonoBehaviour b in live)
				if (!b.started && b.isActiveAndEnabled && !b.destroyed)
				{
					b.started = true;
					Messages.Call(b, "Start");
				}
			foreach (MonoBehaviour b in live)
				if (b.started && b.isActiveAndEnabled && !b.destroyed) Messages.Call(b, "Update");
			RunCoroutines();
			foreach (MonoBehaviour b in live)
				if (b.started && b.isActiveAndEnabled && !b.destroyed) Messages.Call(b, "LateUpdate");
			foreach (var d in destroys.Where(d => d.Value <= Time.time).ToList())
			{
				destroys.Remove(d);
				DestroyNow(d.Key);
			}
			objects.RemoveAll(o => o.destroyed);
			components.RemoveAll(c => c.destroyed);
			Input.EndFrame();
		}

		static List<MonoBehaviour> Behaviours()
		{
			return components.OfType<MonoBehaviour>().Where(b => b.gameObjectInternal.inScene).ToList();
		}

		static void Guard(Action a)
		{
			try { a(); }
			catch (Exception e) { Debug.LogException(e); }
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static void Added(Component c)
		{
			components.Add(c);
			if (!loading && c.gameObject.inScene && c.gameObject.activeInHierarchy) Activate(c);
		}

		static void Activate(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || b.destroyed) return;
			if (!b.awoken)
			{
				b.awoken = true;
				Messages.Call(b, "Awake");
			}
			if (b.enabled && !b.enableSent && b.gameObject.activeInHierarchy && !b.destroyed)
			{
				b.enableSent = true;
				Messages.Call(b, "OnEnable");
			}
		}

		static void Deactivate(Component c)
		{
			c.Deactivated();
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && b.enableSent)
			{
				b.enableSent = false;
				Messages.Call(b, "OnDisable");
			}
		}

		/// <summary>
		/// Applies a change of activity or parent, then brings each object below root in line:
		/// Awake and OnEnable where it became active, OnDisable and the end of its coroutines where
		/// it became inactive.
		/// </summary>
		internal static void ChangeHierarchy(GameObject root, Action change)
		{
			if (loading || !root.inScene)
			{
				change();
				return;
			}
			List<GameObject> tree = new List<GameObject>();
			Subtree(root, tree);
			List<bool> before = tree.Select(g => g.activeInHierarchy).ToList();
			change();
			for (int i = 0; i < tree.Count; i++)
			{
				GameObject go = tree[i];
				if (go.destroyed) continue;
				bool now = go.activeInHierarchy;
				if (now == before[i]) continue;
				foreach (Component c in go.components.ToList())
				{
					if (now) Activate(c);
					else Deactivate(c);
				}
				if (!now) StopCoroutines(go);
			}
		}

		static void Subtree(GameObject go, List<GameObject> tree)
		{
			tree.Add(go);
			foreach (Transform child in go.transform.children) Subtree(child.gameObject, tree);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (loading || !b.gameObject.inScene || !b.gameObject.activeInHierarchy) return;
			if (b.enabled) Activate(b);
			else Deactivate(b);
		}

		internal static void ScheduleDestroy(Object obj, float delay) { destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay)); }

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (go != null)
			{
				if (go.inScene && go.activeInHierarchy) ChangeHierarchy(go, () => go.mActiveSelf = false);
				List<GameObject> tree = new List<GameObject>();
				Subtree(go, tree);
				if (go.transform.parentInternal != null) go.transform.parentInternal.children.Remove(go.transform);
				foreach (GameObject g in tree)
					foreach (Component gc in g.components.ToList()) SendDestroy(gc);
				foreach (GameObject g in tree)
				{
					g.destroyed = true;
					foreach (Component gc in g.components) gc.destroyed = true;
				}
			}
			else if (c != null)
			{
				if (c.gameObject.inScene && c.gameObject.activeInHierarchy) Deactivate(c);
				SendDestroy(c);
				c.destroyed = true;
				StopCoroutines(c as MonoBehaviour, null);
			}
			else obj.destroyed = true;
		}

		// OnDestroy, to a script that was awake, before it is gone.
		static void SendDestroy(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && b.awoken) Messages.Call(b, "OnDestroy");
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			try
			{
				if (!co.routine.MoveNext())
				{
					co.done = true;
					return;
				}
			}
			catch (Exception e)
			{
				co.done = true;
				Debug.LogException(e);
				return;
			}
			if (co.done) return;
			object current = co.routine.Current;
			if (current is IEnumerator) current = StartCoroutine(co.owner, (IEnumerator)current, null);
			co.current = current;
			co.frame = Time.frameCount;
			WaitForSeconds wait = current as WaitForSeconds;
			if (wait != null) co.resumeTime = Time.time + wait.seconds;
		}

		static bool Ready(Coroutine co)
		{
			object y = co.current;
			if (y is Coroutine) return ((Coroutine)y).done;
			if (y is AsyncOperation) return ((AsyncOperation)y).isDone;
			if (y is WWW) return ((WWW)y).isDone;
			if (Time.frameCount <= co.frame) return false;
			if (y is WaitForSeconds) return Time.time >= co.resumeTime;
			// Any other yielded value, Unity's WaitForEndOfFrame among them, resumes in a later
			// frame, where Unity resumes WaitForEndOfFrame at the end of the same frame.
			return true;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToList())
			{
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) co.done = true;
				else if (Ready(co)) Advance(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine co in coroutines)
				if (co.owner == (object)owner && (methodName == null || co.methodName == methodName)) co.done = true;
		}

		static void StopCoroutines(GameObject go)
		{
			foreach (Coroutine co in coroutines)
				if (co.owner.gameObjectInternal == (object)go) co.done = true;
		}

		/// <summary>
		/// Instantiate: copies the object with its children and components; references inside
		/// the copy point into the copy. The copy joins the scene, and its active components get
		/// Awake and OnEnable at once.
		/// </summary>
		internal static GameObject Copy(GameObject original)
		{
			Dictionary<object, object> map = new Dictionary<object, object>();
			bool wasLoading = loading;
			loading = true;
			GameObject root = CloneTree(original, null, map);
			foreach (var pair in map.ToList())
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			root.name = original.name + "(Clone)";
			loading = wasLoading;
			if (!loading)
				foreach (Component c in root.GetComponentsInChildren<Component>(true))
					if (c.gameObject.activeInHierarchy) Activate(c);
			return root;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(source.name);
			go.layer = source.layer;
			go.tag = source.tag;
			go.mActiveSelf = source.mActiveSelf;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			if (parent != null)
			{
				go.transform.parentInternal = parent;
				parent.children.Add(go.transform);
			}
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				map[c] = go.AddComponent(c.GetType());
			}
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(Component source, Component target, Dictionary<object, object> map)
		{
			if (source is Behaviour) ((Behaviour)target).enabled = ((Behaviour)source).enabled;
			for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool standIn = t.Assembly == typeof(Engine).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) continue;
					if (!standIn && !((f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serialized(f.FieldType))) continue;
					f.SetValue(target, Remap(f.GetValue(source), map));
				}
			}
		}

		// The kinds of field the editor would keep in a scene.
		static bool Serialized(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return Serialized(t.GetElementType());
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serialized(t.GetGenericArguments()[0]);
			if (typeof(Delegate).IsAssignableFrom(t)) return false;
			// Any other UnityEngine type passes here, so Remap copies such a field as the same
			// reference. Unity serializes only its known engine value types, such as Vector3 and
			// Color.
			return t.Namespace == "UnityEngine" || t.IsDefined(typeof(SerializableAttribute), false);
		}

		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		static object Remap(object value, Dictionary<object, object> map)
		{
			// A null field stays null in the clone, where Unity's serializer would give a field of
			// a [Serializable] class a new default instance.
			if (value == null) return null;
			object mapped;
			if (value is Object) return map.TryGetValue(value, out mapped) ? mapped : value;
			Type t = value.GetType();
			if (t.IsArray)
			{
				Array source = (Array)value;
				Array copy = Array.CreateInstance(t.GetElementType(), source.Length);
				for (int i = 0; i < source.Length; i++) copy.SetValue(Remap(source.GetValue(i), map), i);
				return copy;
			}
			if (value is IList && t.IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value) copy.Add(Remap(item, map));
				return copy;
			}
			if (t.IsClass && t != typeof(string) && t.IsDefined(typeof(SerializableAttribute), false))
			{
				object copy = memberwiseClone.Invoke(value, null);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					f.SetValue(copy, Remap(f.GetValue(value), map));
				return copy;
			}
			return value;
		}
	}
}
