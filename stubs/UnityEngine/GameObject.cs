// Stand-in for the game engine (UnityEngine): an object of the scene (or of a prefab) holding a
// Transform and components. Find and FindWithTag search the active scene objects only.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal Transform transformPart;
		internal bool activeFlag = true;
		internal bool prefabRoot;
		string tagValue = "Untagged";

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			transformPart = new Transform();
			transformPart.owner = this;
			components.Add(transformPart);
			Runtime.Register(this);
		}

		public Transform transform { get { return transformPart; } }

		public string tag
		{
			get { return tagValue; }
			// Any tag is accepted in this stub; Unity throws for a tag that is not defined in the
			// project.
			set { tagValue = value ?? "Untagged"; }
		}

		/// <summary>
		/// Any number is accepted here; Unity logs an error for a layer outside 0 to 31.
		/// </summary>
		public int layer { get; set; }

		public bool activeSelf { get { return activeFlag; } }

		public bool activeInHierarchy
		{
			get {
				for (Transform t = transformPart; !(t is null); t = t.parentPart) {
					if (!t.owner.activeFlag) {
						return false;
					}
				}
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (activeFlag == value) {
				return;
			}
			bool wasLive = Runtime.IsLive(this);
			activeFlag = value;
			Runtime.LivenessChanged(this, wasLive);
		}

		public bool CompareTag(string tag)
		{
			return tagValue == tag;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent req in componentType.GetCustomAttributes<RequireComponent>(true)) {
				if (req.m_Type0 != null && GetComponent(req.m_Type0) == null) {
					AddComponent(req.m_Type0);
				}
			}
			Component c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c);
			Runtime.ComponentAdded(c, true);
			return c;
		}

		internal void Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components) {
				if (c is T found) {
					return found;
				}
			}
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) {
				if (type.IsInstanceOfType(c)) {
					return c;
				}
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in components) {
				if (c is T t) {
					found.Add(t);
				}
			}
			return found.ToArray();
		}

		// Depth first, this object included; only active objects unless includeInactive.
		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			CollectInChildren(this, includeInactive, found);
			return found.ToArray();
		}

		static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !go.activeInHierarchy) {
				return;
			}
			foreach (Component c in go.components) {
				if (c is T t) {
					found.Add(t);
				}
			}
			foreach (Transform child in go.transformPart.children) {
				CollectInChildren(child.owner, includeInactive, found);
			}
		}

		public T GetComponentInParent<T>()
		{
			// Inactive objects are searched too in this stub; Unity's GetComponentInParent without
			// includeInactive skips components on inactive objects.
			for (Transform t = transformPart; !(t is null); t = t.parentPart) {
				T found = t.owner.GetComponent<T>();
				if (found != null) {
					return found;
				}
			}
			return default(T);
		}

		// Calls the method of that name (public or not, 0 or 1 parameter) on every script here.
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour script && !c.destroyed && Runtime.HasMessage(script.GetType(), methodName)) {
					received = true;
					Runtime.CallMessage(script, methodName, value, value != null, true);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
			}
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		// The active scene object of that name ("a/b" for b under a); one waiting to be destroyed at
		// the end of the frame is still found, but a live one of the same name comes first.
		public static GameObject Find(string name)
		{
			GameObject pending = null;
			foreach (GameObject go in Runtime.SceneObjectsSnapshot()) {
				if (go.activeInHierarchy && MatchesPath(go, name)) {
					if (!Runtime.IsDestroyPending(go)) {
						return go;
					}
					if (pending == null) {
						pending = go;
					}
				}
			}
			return pending;
		}

		static bool MatchesPath(GameObject go, string path)
		{
			bool rooted = path.StartsWith("/");
			string[] parts = path.Trim('/').Split('/');
			Transform t = go.transformPart;
			for (int i = parts.Length - 1; i >= 0; i--) {
				if (t is null || t.owner.name != parts[i]) {
					return false;
				}
				t = t.parentPart;
			}
			return !rooted || t is null;
		}

		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject go in Runtime.SceneObjectsSnapshot()) {
				if (go.tagValue == tag && go.activeInHierarchy) {
					return go;
				}
			}
			return null;
		}

		// A unit box: MeshFilter (1 x 1 x 1 mesh), MeshRenderer and BoxCollider of size 1.
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			// Whatever the type, this stub builds the box; Unity makes the matching shape, such as
			// a sphere with a SphereCollider.
			GameObject go = new GameObject(type.ToString());
			go.AddComponent<MeshFilter>().sharedMesh = new Mesh();
			go.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard"));
			go.AddComponent<BoxCollider>();
			return go;
		}
	}
}
