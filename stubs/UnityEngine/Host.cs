// Stand-in for the Unity engine: the host's part. Only the Player and the tests call Host: it runs frames
// (life cycle, Update, Invoke, coroutines, Destroy), sets what the device would (keys, tilt, touches, screen),
// delivers triggers, collisions and clicks, and resets the engine's global state between tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal object waitFor;
		internal float resumeAt;
	}

	public static class Host
	{
		public static float frameTime = 0.02f;
		public static int levelRequested = -1;
		public static List<string> log = new List<string>();

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
		class Invocation { public MonoBehaviour owner; public string method; public float at; }
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly Dictionary<string, MethodInfo> calls = new Dictionary<string, MethodInfo>();

		public static void Reset(bool nextStart = false)
		{
			foreach (GameObject go in objects.ToArray()) go.destroyed = true;
			objects.Clear(); coroutines.Clear(); toDestroy.Clear(); invokes.Clear();
			Time.Reset(); Input.Reset(); Screen.Reset(); LayerMask.Reset(); Physics.Reset(); Random.Reset();
			RenderSettings.skybox = null; RenderSettings.fog = false;
			levelRequested = -1;
			log.Clear();
			PlayerPrefs.Reload(nextStart);
		}

		public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }
		public static void RunFor(float seconds)
		{
			if (Time.timeScale <= 0f) { Frames((int)Math.Ceiling(seconds / frameTime)); return; }
			float end = Time.time + seconds - 1e-4f;
			while (Time.time < end) Frame();
		}

		public static void Frame()
		{
			Time.Advance(frameTime);
			List<Behaviour> live = Live();
			foreach (Behaviour b in live)
				if (!b.started && Runs(b)) { b.started = true; Call(b, "Start"); }
			live = Live();
			// FixedUpdate runs exactly once per frame, right after Start, unlike Unity, which runs
			// it zero or more times per frame depending on the fixed timestep. With frameTime at
			// 0.02, one Frame gives one FixedUpdate and one Update.
			if (Time.timeScale > 0f) foreach (Behaviour b in live) if (b.started && Runs(b)) Call(b, "FixedUpdate");
			foreach (Behaviour b in live) if (b.started && Runs(b)) Call(b, "Update");
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy) foreach (Animation a in go.GetComponents<Animation>()) a.Advance();
			RunInvokes();
			StepCoroutines(false);
			foreach (Behaviour b in Live()) if (b.started && Runs(b)) Call(b, "LateUpdate");
			StepCoroutines(true);
			foreach (KeyValuePair<Object, float> d in toDestroy.ToArray())
				if (d.Value <= Time.time) { toDestroy.Remove(d); DestroyNow(d.Key); }
		}

		static List<Behaviour> Live()
		{
			List<Behaviour> list = new List<Behaviour>();
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components) if (c is MonoBehaviour) list.Add((Behaviour)c);
			return list;
		}
		static bool Runs(Behaviour b) { return !b.destroyed && b.isEnabled && b.go.activeInHierarchy; }

		// Runs a life-cycle method (Awake, Start, Update, ...) if the script has one; Start may be a coroutine.
		internal static void Call(Behaviour b, string method)
		{
			string key = b.GetType().FullName + "::" + method;
			MethodInfo m;
			if (!calls.TryGetValue(key, out m))
			{
				for (Type t = b.GetType(); t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				calls[key] = m;
			}
			if (m == null) return;
			object result = Guard(() => m.Invoke(b, null), b, method);
			if (result is IEnumerator && b is MonoBehaviour) StartCoroutine((MonoBehaviour)b, (IEnumerator)result);
		}

		// An exception in a script is logged and the frame goes on, as in Unity.
		internal static object Guard(Func<object> call, Object where, string method)
		{
			try { return call(); }
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + where.GetType().Name + "." + method + "\n" + e.InnerException.StackTrace);
				return null;
			}
		}

		internal static void Awaken(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null || b.awoken || !(b is MonoBehaviour)) { if (b != null) b.awoken = true; return; }
			b.awoken = true;
			Call(b, "Awake");
			if (b.isEnabled && !b.destroyed && b.go.activeInHierarchy) Call(b, "OnEnable");
		}

		// Called when a game object's activeInHierarchy may have changed: runs Awake/OnEnable or OnDisable below it.
		internal static void ActivityChanged(GameObject go, bool wasActive)
		{
			bool now = go.activeInHierarchy;
			if (now == wasActive) return;
			Spread(go, now, true);
		}
		static void Spread(GameObject go, bool now, bool root = false)
		{
			if (!go.active && !root) return;
			foreach (Component c in go.components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b == null || c.destroyed) continue;
				if (now)
				{
					if (!b.awoken) Awaken(b);
					else if (b.isEnabled && b is MonoBehaviour) Call(b, "OnEnable");
				}
				else if (b.awoken && b.isEnabled && b is MonoBehaviour)
				{
					Call(b, "OnDisable");
					coroutines.RemoveAll(r => r.owner == b);
				}
			}
			foreach (Transform child in go.transform.children.ToArray()) Spread(child.gameObject, now);
		}

		internal static void ScheduleDestroy(Object obj, float at) { toDestroy.Add(new KeyValuePair<Object, float>(obj, at)); }
		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				if (go.activeInHierarchy) Spread(go, false, true);
				DestroyTree(go);
				if (go.transform.parentTxf != null) go.transform.parentTxf.children.Remove(go.transform);
				return;
			}
			Component c = obj as Component;
			if (c != null)
			{
				Behaviour b = c as Behaviour;
				if (b != null && b.awoken && b.isEnabled && c.go.activeInHierarchy && b is MonoBehaviour) Call(b, "OnDisable");
				if (b != null && b.awoken && b is MonoBehaviour) Call(b, "OnDestroy");
				c.go.components.Remove(c);
				coroutines.RemoveAll(r => r.owner == c);
			}
			obj.destroyed = true;
		}
		static void DestroyTree(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
			foreach (Component c in go.components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b != null && b.awoken && b is MonoBehaviour) Call(b, "OnDestroy");
				c.destroyed = true;
				coroutines.RemoveAll(r => r.owner == c);
				invokes.RemoveAll(i => i.owner == c);
			}
			go.destroyed = true;
			objects.Remove(go);
		}

		// Object.Instantiate: clones the hierarchy, copies the fields that Unity serializes and points
		// references inside the original at their clones.
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original is Component ? ((Component)original).gameObject : original as GameObject;
			// Anything that is neither a game object nor a component, such as an asset, comes back
			// as the very same instance. Unity's Instantiate returns a new copy of it instead.
			if (src == null) return original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(src, map);
			copy.name = src.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			if (copy.activeInHierarchy) Spread(copy, true);
			return original is Component ? map[original] : copy;
		}
		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(src.name, true);
			copy.active = src.active;
			copy.tag = src.tag;
			copy.layer = src.layer;
			map[src] = copy;
			map[src.transform] = copy.transform;
			copy.transform.localPosition = src.transform.localPosition;
			copy.transform.localRotation = src.transform.localRotation;
			copy.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
				if (!(c is Transform) && !c.destroyed) map[c] = copy.Attach(c.GetType());
			foreach (Transform child in src.transform.children)
			{
				GameObject cc = CloneTree(child.gameObject, map);
				cc.transform.parentTxf = copy.transform;
				copy.transform.children.Add(cc.transform);
			}
			return copy;
		}
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool engine = t.Assembly == typeof(Component).Assembly;
					if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (f.IsNotSerialized || (engine && (f.Name == "awoken" || f.Name == "started"))) continue;
					// Non-Object values are copied by reference. A public List, Dictionary or
					// plain serializable class, and an array of non-Object elements, end up shared
					// by the original and the clone. Unity serializes lists, arrays and
					// serializable classes into independent copies, and leaves dictionaries unset.
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
		}
		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (!ReferenceEquals(o, null)) { Object m; return map.TryGetValue(o, out m) ? m : value; }
			Array a = value as Array;
			if (a != null && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			return value;
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
		{
			invokes.Add(new Invocation { owner = owner, method = method, at = Time.time + delay });
		}
		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(i => i.owner == owner && i.method == method);
		}
		static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.at > Time.time + 1e-5f || !invokes.Contains(i)) continue;
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				invokes.Remove(i);
				MethodInfo m = Messages.Find(i.owner.GetType(), i.method, false);
				if (m != null) Messages.Invoke(i.owner, m, null);
				else Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}
		static void Step(Coroutine c)
		{
			bool more = false;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message + " in coroutine of " + c.owner.GetType().Name + "\n" + e.StackTrace); }
			if (!more) { c.done = true; coroutines.Remove(c); return; }
			c.waitFor = c.routine.Current;
			WaitForSeconds w = c.waitFor as WaitForSeconds;
			if (w != null) c.resumeAt = Time.time + w.seconds;
		}
		static void StepCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || !coroutines.Contains(c)) continue;
				bool atEnd = c.waitFor is WaitForEndOfFrame;
				if (atEnd != endOfFrame) continue;
				if (c.waitFor is WaitForSeconds && c.resumeAt > Time.time + 1e-5f) continue;
				Coroutine inner = c.waitFor as Coroutine;
				if (inner != null && !inner.done) continue;
				Step(c);
			}
		}

		public static void SetKey(string name, bool down) { if (down) Input.keys.Add(name.ToLower()); else Input.keys.Remove(name.ToLower()); }
		public static void SetAxis(string name, float value) { Input.axes[name] = value; }
		public static void SetAcceleration(Vector3 a) { Input.acceleration = a; }
		public static void SetTouches(params Touch[] touches) { Input.touches = touches; }
		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }

		public static void Trigger(string message, Collider receiver, Collider other)
		{
			// Layers whose collisions are ignored meet no triggers
			if (Physics.GetIgnoreLayerCollision(receiver.gameObject.layer, other.gameObject.layer)) return;
			receiver.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
		}
		public static void Collide(string message, GameObject receiver, Collision collision)
		{
			receiver.SendMessage(message, collision, SendMessageOptions.DontRequireReceiver);
		}
		public static void Click(GameObject go)
		{
			go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}
	}
}
