// Stand-in for the game engine (UnityEngine): the engine's bookkeeping behind Engine (internal):
// the objects, the scripts' lifecycle (Awake, OnEnable, Start, OnDisable, OnDestroy), messages by
// name, and Destroy at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Runtime
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		internal static readonly List<Collider> colliders = new List<Collider>();
		internal static readonly List<Rigidbody> bodies = new List<Rigidbody>();
		static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<Object, double>> pendingDestroys = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
		static bool needsCompact;

		// Counts changes to the set of Rigidbodies (physics looks the bodies up again).
		internal static long bodiesChanged;

		// While a scene is being built nothing is woken; the load wakes it all at the end.
		internal static bool loading;

		internal static void Register(GameObject go)
		{
			objects.Add(go);
		}

		internal static bool InScene(GameObject go)
		{
			Transform t = go.transformPart;
			while (!(t.parentPart is null)) {
				t = t.parentPart;
			}
			return !t.owner.prefabRoot;
		}

		// Alive, active and in the scene: its enabled scripts run.
		internal static bool IsLive(GameObject go)
		{
			return !(go is null) && !go.destroyed && !loading && go.activeInHierarchy && InScene(go);
		}

		internal static bool IsDestroyPending(GameObject go)
		{
			for (Transform t = go.transformPart; !(t is null); t = t.parentPart) {
				if (t.owner.destroyPending) {
					return true;
				}
			}
			return false;
		}

		internal static List<GameObject> SceneObjectsSnapshot()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in objects) {
				if (!go.destroyed && InScene(go)) {
					list.Add(go);
				}
			}
			return list;
		}

		static List<GameObject> Subtree(GameObject root)
		{
			List<GameObject> list = new List<GameObject>();
			AddSubtree(root.transformPart, list);
			return list;
		}

		static void AddSubtree(Transform t, List<GameObject> list)
		{
			list.Add(t.owner);
			foreach (Transform child in t.children) {
				AddSubtree(child, list);
			}
		}

		internal static void ComponentAdded(Component c, bool wake)
		{
			if (c is MonoBehaviour script) {
				scripts.Add(script);
			} else if (c is Collider col) {
				colliders.Add(col);
			} else if (c is Rigidbody body) {
				bodies.Add(body);
				bodiesChanged++;
			}
			if (wake && IsLive(c.owner)) {
				Wake(c);
			}
		}

		// After something that may have turned objects on or off (SetActive, SetParent): OnDisable
		// for scripts whose object stopped running, Awake/OnEnable for those that started.
		internal static void LivenessChanged(GameObject root, bool wasLive)
		{
			if (!wasLive && !IsLive(root)) {
				return;
			}
			Refresh(Subtree(root));
		}

		internal static void Refresh(List<GameObject> list)
		{
			foreach (GameObject go in list) {
				if (go.destroyed || IsLive(go)) {
					continue;
				}
				foreach (Component c in go.components.ToArray()) {
					if (c is MonoBehaviour script && script.enabledState) {
						script.enabledState = false;
						Coroutines.StopAll(script);
						CallMessage(script, "OnDisable", null, false, false);
					}
				}
			}
			foreach (GameObject go in list) {
				if (IsLive(go)) {
					foreach (Component c in go.components.ToArray()) {
						Wake(c);
					}
				}
			}
		}

		internal static void Wake(Component c)
		{
			if (c.destroyed) {
				return;
			}
			if (c is MonoBehaviour script) {
				if (!script.awakened) {
					script.awakened = true;
					CallMessage(script, "Awake", null, false, false);
				}
				Enable(script);
			} else if (!c.engineWoken) {
				c.engineWoken = true;
				c.EngineAwake();
			}
		}

		static void Enable(MonoBehaviour script)
		{
			if (script.destroyed || !script.enabledFlag || script.enabledState || !IsLive(script.owner)) {
				return;
			}
			script.enabledState = true;
			if (!script.started && !script.startQueued) {
				script.startQueued = true;
				startQueue.Add(script);
			}
			CallMessage(script, "OnEnable", null, false, false);
		}

		internal static void EnabledChanged(MonoBehaviour script)
		{
			if (script.enabledFlag) {
				if (IsLive(script.owner)) {
					Wake(script);
				}
			} else if (script.enabledState) {
				script.enabledState = false;
				CallMessage(script, "OnDisable", null, false, false);
			}
		}

		// A loaded scene comes alive: Awake for all, then OnEnable for all, in creation order.
		internal static void WakeLoadedScene()
		{
			// Unity calls each script's OnEnable right after its Awake, before waking the next
			// script, rather than in two separate passes.
			List<GameObject> list = SceneObjectsSnapshot();
			foreach (GameObject go in list) {
				if (!IsLive(go)) {
					continue;
				}
				foreach (Component c in go.components.ToArray()) {
					if (c is MonoBehaviour script) {
						if (!script.awakened && !script.destroyed) {
							script.awakened = true;
							CallMessage(script, "Awake", null, false, false);
						}
					} else {
						Wake(c);
					}
				}
			}
			foreach (GameObject go in list) {
				if (!IsLive(go)) {
					continue;
				}
				foreach (Component c in go.components.ToArray()) {
					if (c is MonoBehaviour script) {
						Enable(script);
					}
				}
			}
		}

		internal static void RunStarts()
		{
			for (int pass = 0; pass < 16 && startQueue.Count > 0; pass++) {
				MonoBehaviour[] batch = startQueue.ToArray();
				startQueue.Clear();
				foreach (MonoBehaviour script in batch) {
					script.startQueued = false;
					if (script.destroyed || script.started || !script.enabledState || !IsLive(script.owner)) {
						continue;
					}
					script.started = true;
					object result = CallMessage(script, "Start", null, false, false);
					if (result is IEnumerator routine) {
						Coroutines.Start(script, routine);
					}
				}
			}
		}

		internal static void RunUpdate(string message)
		{
			int bit = message == "Update" ? 1 : 2;
			foreach (MonoBehaviour script in scripts.ToArray()) {
				if (script.frameMessages < 0) {
					script.frameMessages = (HasMessage(script.GetType(), "Update") ? 1 : 0) | (HasMessage(script.GetType(), "LateUpdate") ? 2 : 0);
				}
				if ((script.frameMessages & bit) != 0 && script.started && script.enabledState && !script.destroyed) {
					CallMessage(script, message, null, false, false);
				}
			}
		}

		// Sends a message to every woken script on the object (physics and host messages).
		internal static void SendToScripts(GameObject go, string message, object arg)
		{
			foreach (Component c in go.components.ToArray()) {
				if (c is MonoBehaviour script && script.awakened && !script.destroyed && HasMessage(script.GetType(), message)) {
					CallMessage(script, message, arg, true, false);
				}
			}
		}

		static MethodInfo[] FindMethods(Type type, string name)
		{
			MethodInfo[] found;
			if (methodCache.TryGetValue((type, name), out found)) {
				return found;
			}
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) {
						list.Add(m);
					}
				}
			}
			found = list.ToArray();
			methodCache[(type, name)] = found;
			return found;
		}

		internal static bool HasMessage(Type type, string name)
		{
			return FindMethods(type, name).Length > 0;
		}

		// Calls a script's method by name with no argument or one; errors inside are logged, as the
		// engine does. Returns what the method returned.
		internal static object CallMessage(MonoBehaviour script, string name, object arg, bool hasArg, bool reportMissing)
		{
			MethodInfo chosen = null;
			foreach (MethodInfo m in FindMethods(script.GetType(), name)) {
				ParameterInfo[] ps = m.GetParameters();
				if (hasArg && ps.Length == 1 && (arg == null || ps[0].ParameterType.IsInstanceOfType(arg))) {
					chosen = m;
					break;
				}
				if (!hasArg && ps.Length == 0) {
					chosen = m;
					break;
				}
				if (chosen == null) {
					chosen = m;
				}
			}
			if (chosen == null) {
				if (reportMissing) {
					Debug.LogError("Trying to call method " + script.GetType().Name + "." + name + " that couldn't be found.");
				}
				return null;
			}
			object[] args = null;
			ParameterInfo[] parameters = chosen.GetParameters();
			if (parameters.Length == 1) {
				Type pt = parameters[0].ParameterType;
				object value = arg;
				if (value == null || !pt.IsInstanceOfType(value)) {
					value = pt.IsValueType ? Activator.CreateInstance(pt) : null;
				}
				args = new object[] { value };
			}
			try {
				return chosen.Invoke(script, args);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException ?? e);
				return null;
			}
		}

		internal static void Destroy(Object obj, float delay)
		{
			if (obj is null || obj.destroyed) {
				return;
			}
			if (obj is Transform) {
				Debug.LogError("Destroying the Transform component is not permitted; destroy the GameObject instead.");
				return;
			}
			if (obj is GameObject || obj is Component) {
				pendingDestroys.Add(new KeyValuePair<Object, double>(obj, Time.now + delay));
				if (delay <= 0f) {
					obj.destroyPending = true;
					bodiesChanged++;
				}
			} else {
				// Other objects are marked destroyed at once and the delay is ignored; Unity's
				// Destroy waits out the delay for any object.
				obj.destroyed = true;
			}
		}

		// The end of a frame: everything whose Destroy is due goes now.
		internal static void FlushDestroys()
		{
			for (int pass = 0; pass < 32; pass++) {
				List<Object> due = new List<Object>();
				List<KeyValuePair<Object, double>> later = new List<KeyValuePair<Object, double>>();
				foreach (KeyValuePair<Object, double> p in pendingDestroys) {
					if (Time.now + 1e-5 >= p.Value) {
						due.Add(p.Key);
					} else {
						later.Add(p);
					}
				}
				if (due.Count == 0) {
					break;
				}
				pendingDestroys.Clear();
				pendingDestroys.AddRange(later);
				foreach (Object obj in due) {
					DestroyNow(obj);
				}
			}
			Compact();
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj is null || obj.destroyed) {
				return;
			}
			if (obj is GameObject go) {
				DestroyObjects(Subtree(go));
				go.transformPart.Attach(null);
			} else if (obj is Transform) {
				Debug.LogError("Destroying the Transform component is not permitted.");
			} else if (obj is Component c) {
				if (c is MonoBehaviour script) {
					if (script.enabledState) {
						script.enabledState = false;
						CallMessage(script, "OnDisable", null, false, false);
					}
					if (script.awakened) {
						CallMessage(script, "OnDestroy", null, false, false);
					}
				}
				c.owner.components.Remove(c);
				c.destroyed = true;
				needsCompact = true;
				bodiesChanged++;
			} else {
				obj.destroyed = true;
			}
		}

		// OnDisable for all of them first, then OnDestroy for all, then they are gone.
		static void DestroyObjects(List<GameObject> list)
		{
			foreach (GameObject go in list) {
				foreach (Component c in go.components.ToArray()) {
					if (c is MonoBehaviour script && script.enabledState) {
						script.enabledState = false;
						CallMessage(script, "OnDisable", null, false, false);
					}
				}
			}
			foreach (GameObject go in list) {
				foreach (Component c in go.components.ToArray()) {
					if (c is MonoBehaviour script && script.awakened && !script.destroyed) {
						CallMessage(script, "OnDestroy", null, false, false);
					}
				}
			}
			foreach (GameObject go in list) {
				go.destroyed = true;
				foreach (Component c in go.components) {
					c.destroyed = true;
				}
			}
			needsCompact = true;
		}

		// Removes the scene's objects (and with includePrefabs the prefabs too).
		internal static void DestroyAll(bool includePrefabs)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in objects) {
				if (!go.destroyed && (includePrefabs || InScene(go))) {
					list.Add(go);
				}
			}
			DestroyObjects(list);
			pendingDestroys.RemoveAll(p => p.Key.destroyed);
			if (includePrefabs) {
				pendingDestroys.Clear();
				startQueue.Clear();
			}
			Compact();
		}

		static void Compact()
		{
			if (!needsCompact) {
				return;
			}
			needsCompact = false;
			objects.RemoveAll(o => o.destroyed);
			scripts.RemoveAll(o => o.destroyed);
			colliders.RemoveAll(o => o.destroyed);
			bodies.RemoveAll(o => o.destroyed);
			startQueue.RemoveAll(o => o.destroyed);
		}
	}
}
