// Stand-in for the game engine (UnityEngine): position, rotation and scale in a hierarchy. World
// values go through the parents (scale is combined without rotation for lossyScale).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentPart;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;

		// Stamp of the last change to this transform (its values or its parent), from one counter
		// for all; physics keeps a collider's box until a stamp on its way up is newer.
		internal static long changes;
		internal long changedAt;

		void Changed()
		{
			changedAt = ++changes;
		}

		public Vector3 localPosition
		{
			get { return localPos; }
			set {
				localPos = value;
				Changed();
			}
		}

		public Quaternion localRotation
		{
			get { return localRot; }
			set {
				localRot = value;
				// Boxes ignore rotation, so a turn only matters to the children's places.
				if (children.Count > 0) {
					Changed();
				}
			}
		}

		public Vector3 localScale
		{
			get { return localScl; }
			set {
				localScl = value;
				Changed();
			}
		}

		public Vector3 position
		{
			get { return parentPart is null ? localPos : parentPart.TransformPoint(localPos); }
			set { localPosition = parentPart is null ? value : parentPart.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentPart is null ? localRot : parentPart.rotation * localRot; }
			set { localRotation = parentPart is null ? value : Quaternion.Inverse(parentPart.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return parentPart is null ? localScl : Vector3.Scale(parentPart.lossyScale, localScl); }
		}

		public Vector3 localEulerAngles
		{
			get { return localRot.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Transform parent
		{
			get { return parentPart; }
			set { SetParent(value, true); }
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void SetParent(Transform newParent)
		{
			SetParent(newParent, true);
		}

		// worldPositionStays keeps the world position, rotation and scale; otherwise the local
		// values are kept.
		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			if (ReferenceEquals(newParent, parentPart)) {
				return;
			}
			for (Transform t = newParent; !(t is null); t = t.parentPart) {
				if (ReferenceEquals(t, this)) {
					Debug.LogError("SetParent: a transform can't be its own ancestor");
					return;
				}
			}
			bool wasLive = Runtime.IsLive(owner);
			Vector3 worldPos = position;
			Quaternion worldRot = rotation;
			Vector3 worldScale = lossyScale;
			Attach(newParent);
			if (worldPositionStays) {
				position = worldPos;
				rotation = worldRot;
				if (!(newParent is null)) {
					Vector3 ps = newParent.lossyScale;
					worldScale = new Vector3(Divide(worldScale.x, ps.x), Divide(worldScale.y, ps.y), Divide(worldScale.z, ps.z));
				}
				localScale = worldScale;
			}
			Runtime.LivenessChanged(owner, wasLive);
		}

		// Moves this transform under newParent without any other effect.
		internal void Attach(Transform newParent)
		{
			if (!(parentPart is null)) {
				parentPart.children.Remove(this);
			}
			parentPart = newParent;
			if (!(newParent is null)) {
				newParent.children.Add(this);
			}
			Changed();
		}

		static float Divide(float a, float b)
		{
			return b == 0f ? 0f : a / b;
		}

		// A direct child by name, or a path of names ("a/b").
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/')) {
				Transform next = null;
				foreach (Transform child in t.children) {
					if (child.owner.name == part) {
						next = child;
						break;
					}
				}
				if (next is null) {
					return null;
				}
				t = next;
			}
			return t;
		}

		public void SetAsLastSibling()
		{
			if (!(parentPart is null)) {
				parentPart.children.Remove(this);
				parentPart.children.Add(this);
			}
		}

		public void Translate(Vector3 translation, Space relativeTo = Space.Self)
		{
			if (relativeTo == Space.World) {
				position += translation;
			} else {
				position += rotation * translation;
			}
		}

		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) {
				localRotation = localRot * q;
			} else {
				rotation = q * rotation;
			}
		}

		public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			if (relativeTo == Space.Self) {
				localRotation = localRot * q;
			} else {
				rotation = q * rotation;
			}
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 inParent = localPos + localRot * Vector3.Scale(localScl, p);
			return parentPart is null ? inParent : parentPart.TransformPoint(inParent);
		}

		public Vector3 TransformPoint(float x, float y, float z)
		{
			return TransformPoint(new Vector3(x, y, z));
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 inParent = parentPart is null ? p : parentPart.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRot) * (inParent - localPos);
			return new Vector3(Divide(v.x, localScl.x), Divide(v.y, localScl.y), Divide(v.z, localScl.z));
		}

		public bool IsChildOf(Transform other)
		{
			for (Transform t = this; !(t is null); t = t.parentPart) {
				if (ReferenceEquals(t, other)) {
					return true;
				}
			}
			return false;
		}

		// The children as they are now (destroying some while looping is safe).
		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}

		// World position and lossy scale in one walk up (for physics).
		internal void GetWorld(out Vector3 worldPosition, out Vector3 worldScale)
		{
			worldPosition = localPos;
			worldScale = localScl;
			for (Transform p = parentPart; !(p is null); p = p.parentPart) {
				worldPosition = p.localPos + p.localRot * Vector3.Scale(p.localScl, worldPosition);
				worldScale = Vector3.Scale(p.localScl, worldScale);
			}
		}

		internal void CopyLocalFrom(Transform other)
		{
			localPos = other.localPos;
			localRot = other.localRot;
			localScl = other.localScl;
			Changed();
		}
	}
}
