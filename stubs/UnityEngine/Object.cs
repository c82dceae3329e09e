// Stand-in for the game engine (UnityEngine): the base of every engine object. A destroyed object
// compares equal to null and tests false; Instantiate deep-copies, Destroy takes effect at the end
// of the frame.
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;

		internal readonly int id = ++lastId;
		internal bool destroyed;
		// Destroy was called without delay; it goes at the end of this frame.
		internal bool destroyPending;
		string objectName = string.Empty;

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName()
		{
			return objectName;
		}

		internal virtual void SetName(string value)
		{
			objectName = value ?? string.Empty;
		}

		internal static bool IsAlive(Object o)
		{
			return !(o is null) && !o.destroyed;
		}

		public static implicit operator bool(Object o)
		{
			return IsAlive(o);
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !IsAlive(a);
			bool bNull = !IsAlive(b);
			if (aNull || bNull) {
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			if (other is Object o) {
				return this == o;
			}
			return other == null && destroyed;
		}

		public override int GetHashCode()
		{
			return RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public static void Destroy(Object obj, float t = 0f)
		{
			Runtime.Destroy(obj, t);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Cloner.Instantiate(original, null, false, null);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)Cloner.Instantiate(original, parent, false, null);
		}

		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
		{
			return (T)Cloner.Instantiate(original, parent, worldPositionStays, null);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Cloner.Instantiate(original, null, true, new Placement(position, rotation));
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			return (T)Cloner.Instantiate(original, parent, true, new Placement(position, rotation));
		}

		// The first live component of type T on an active scene object.
		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in Runtime.SceneObjectsSnapshot()) {
				if (!go.activeInHierarchy) {
					continue;
				}
				if (go is T asT) {
					return asT;
				}
				foreach (Component c in go.components) {
					if (c is T found && !c.destroyed) {
						return found;
					}
				}
			}
			return null;
		}
	}

	internal struct Placement
	{
		public Vector3 position;
		public Quaternion rotation;

		public Placement(Vector3 position, Quaternion rotation)
		{
			this.position = position;
			this.rotation = rotation;
		}
	}
}
