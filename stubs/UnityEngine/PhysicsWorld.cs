// Stand-in for the game engine (UnityEngine): the physics step of a frame (internal). Bodies move;
// then every two enabled colliders that overlap, one of them with a Rigidbody, are in contact: if
// either is a trigger both sides get OnTriggerEnter (OnTriggerExit when they part), otherwise both
// get OnCollisionEnter and the moving body stops. Objects being destroyed this frame take no part.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class PhysicsWorld
	{
		struct Contact
		{
			public Collider a;
			public Collider b;
		}

		static readonly Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		static Dictionary<long, Contact> triggers = new Dictionary<long, Contact>();
		static Dictionary<long, Contact> solids = new Dictionary<long, Contact>();

		internal static void Clear()
		{
			triggers.Clear();
			solids.Clear();
		}

		static bool TakesPart(Component c)
		{
			return !c.destroyed && !c.destroyPending && Runtime.IsLive(c.owner) && !Runtime.IsDestroyPending(c.owner);
		}

		static long Key(Collider a, Collider b)
		{
			int lo = Math.Min(a.id, b.id);
			int hi = Math.Max(a.id, b.id);
			return ((long)lo << 32) | (uint)hi;
		}

		// Whether the collider takes part this frame (enabled, on a live object that is not being
		// destroyed); then its body (the first Rigidbody on its object or a parent) and its box,
		// worked out again only when something on its way up has changed.
		static bool Inspect(Collider c, out Rigidbody body, out Bounds box)
		{
			body = null;
			box = default(Bounds);
			if (c.destroyed || c.destroyPending || !c.enabled || Runtime.loading) {
				return false;
			}
			long newest = 0;
			for (Transform t = c.owner.transformPart; ; t = t.parentPart) {
				GameObject go = t.owner;
				if (!go.activeFlag || go.destroyed || go.destroyPending) {
					return false;
				}
				if (t.changedAt > newest) {
					newest = t.changedAt;
				}
				if (t.parentPart is null) {
					if (go.prefabRoot) {
						return false;
					}
					break;
				}
			}
			if (c.cachedAt < 0 || newest > c.cachedAt || c.cachedBodies != Runtime.bodiesChanged) {
				c.cachedBody = FindBody(c);
				c.cachedBounds = c.WorldBounds();
				c.cachedAt = Transform.changes;
				c.cachedBodies = Runtime.bodiesChanged;
			}
			body = c.cachedBody;
			box = c.cachedBounds;
			return true;
		}

		static Rigidbody FindBody(Collider c)
		{
			for (Transform t = c.owner.transformPart; !(t is null); t = t.parentPart) {
				foreach (Component part in t.owner.components) {
					if (part is Rigidbody rb && !rb.destroyed && !rb.destroyPending) {
						return rb;
					}
				}
			}
			return null;
		}

		// A collider taking part this frame, with its body and world box.
		sealed class Entry
		{
			public Collider collider;
			public Rigidbody body;
			public Vector3 min;
			public Vector3 max;

			public bool Overlaps(Entry o)
			{
				return min.x < o.max.x && max.x > o.min.x && min.y < o.max.y && max.y > o.min.y && min.z < o.max.z && max.z > o.min.z;
			}
		}

		internal static void Step(float dt)
		{
			List<Entry> entries = new List<Entry>();
			Dictionary<Collider, Entry> entryOf = new Dictionary<Collider, Entry>(ReferenceEqualityComparer.Instance);
			foreach (Collider c in Runtime.colliders) {
				Rigidbody rb;
				Bounds b;
				if (Inspect(c, out rb, out b)) {
					Entry e = new Entry { collider = c, body = rb, min = b.min, max = b.max };
					entries.Add(e);
					entryOf[c] = e;
				}
			}

			Dictionary<long, Contact> newSolids = new Dictionary<long, Contact>();
			foreach (Rigidbody rb in Runtime.bodies.ToArray()) {
				if (rb.isKinematic || !TakesPart(rb)) {
					continue;
				}
				Move(rb, dt, entries, newSolids);
			}

			Dictionary<long, Contact> newTriggers = new Dictionary<long, Contact>();
			foreach (Entry a in entries) {
				Rigidbody ra = a.body;
				if (ra is null) {
					continue;
				}
				foreach (Entry b in entries) {
					Rigidbody rb = b.body;
					if (ReferenceEquals(a, b) || ReferenceEquals(ra, rb) || (!(rb is null) && b.collider.id < a.collider.id) || !a.Overlaps(b)) {
						continue;
					}
					Contact contact = new Contact { a = a.collider, b = b.collider };
					if (a.collider.isTrigger || b.collider.isTrigger) {
						newTriggers[Key(a.collider, b.collider)] = contact;
					} else if (!ra.isKinematic || (!(rb is null) && !rb.isKinematic)) {
						newSolids[Key(a.collider, b.collider)] = contact;
					}
				}
			}

			Dictionary<long, Contact> oldTriggers = triggers;
			Dictionary<long, Contact> oldSolids = solids;
			triggers = newTriggers;
			solids = newSolids;
			foreach (KeyValuePair<long, Contact> p in oldTriggers) {
				Contact c = p.Value;
				if (!newTriggers.ContainsKey(p.Key) && entryOf.ContainsKey(c.a) && entryOf.ContainsKey(c.b)) {
					SendPair(c, "OnTriggerExit", false);
				}
			}
			foreach (KeyValuePair<long, Contact> p in newTriggers) {
				if (!oldTriggers.ContainsKey(p.Key)) {
					SendPair(p.Value, "OnTriggerEnter", false);
				}
			}
			foreach (KeyValuePair<long, Contact> p in newSolids) {
				if (!oldSolids.ContainsKey(p.Key)) {
					Stop(p.Value.a);
					Stop(p.Value.b);
					SendPair(p.Value, "OnCollisionEnter", true);
				}
			}
		}

		static void Stop(Collider c)
		{
			Rigidbody rb = c.attachedRigidbody;
			if (rb != null && !rb.isKinematic) {
				rb.velocity = Vector3.zero;
			}
		}

		static void SendPair(Contact c, string message, bool collision)
		{
			Send(c.a, c.b, message, collision ? new Collision(c.b) : null);
			Send(c.b, c.a, message, collision ? new Collision(c.a) : null);
		}

		static void Send(Collider self, Collider other, string message, Collision collision)
		{
			object arg = collision != null ? (object)collision : other;
			GameObject go = self.gameObject;
			if (!go.destroyed) {
				Runtime.SendToScripts(go, message, arg);
			}
			Rigidbody rb = self.attachedRigidbody;
			if (rb != null && !ReferenceEquals(rb.gameObject, go) && !rb.gameObject.destroyed) {
				Runtime.SendToScripts(rb.gameObject, message, arg);
			}
		}

		// Moves a body by its velocity one axis at a time; a solid collider in the way stops it
		// against that collider, and the body's velocity becomes zero.
		static void Move(Rigidbody rb, float dt, List<Entry> entries, Dictionary<long, Contact> contacts)
		{
			if (rb.useGravity) {
				rb.velocity += gravity * dt;
			}
			Vector3 delta = rb.velocity * dt;
			if (delta.x == 0f && delta.y == 0f && delta.z == 0f) {
				return;
			}
			List<Entry> own = new List<Entry>();
			foreach (Entry e in entries) {
				if (ReferenceEquals(e.body, rb)) {
					own.Add(e);
				}
			}
			// Only solid colliders that the whole move could reach.
			List<Entry> others = new List<Entry>();
			foreach (Entry mine in own) {
				if (mine.collider.isTrigger) {
					continue;
				}
				Entry swept = new Entry { min = Vector3.Min(mine.min, mine.min + delta), max = Vector3.Max(mine.max, mine.max + delta) };
				foreach (Entry e in entries) {
					if (!ReferenceEquals(e.body, rb) && !e.collider.isTrigger && swept.Overlaps(e) && !others.Contains(e)) {
						others.Add(e);
					}
				}
			}
			Vector3 moved = Vector3.zero;
			bool blocked = false;
			for (int axis = 0; axis < 3; axis++) {
				float d = delta[axis];
				if (d == 0f) {
					continue;
				}
				foreach (Entry mine in own) {
					if (mine.collider.isTrigger) {
						continue;
					}
					foreach (Entry other in others) {
						Entry before = Shift(mine, moved);
						Vector3 step = moved;
						step[axis] += d;
						if (!Shift(mine, step).Overlaps(other) || before.Overlaps(other)) {
							continue;
						}
						float allowed = d > 0f ? other.min[axis] - before.max[axis] : other.max[axis] - before.min[axis];
						d = d > 0f ? Math.Max(0f, Math.Min(d, allowed)) : Math.Min(0f, Math.Max(d, allowed));
						blocked = true;
						contacts[Key(mine.collider, other.collider)] = new Contact { a = mine.collider, b = other.collider };
					}
				}
				moved[axis] = d;
			}
			rb.transform.position += moved;
			foreach (Entry mine in own) {
				mine.min += moved;
				mine.max += moved;
			}
			if (blocked) {
				rb.velocity = Vector3.zero;
			}
		}

		static Entry Shift(Entry e, Vector3 by)
		{
			return new Entry { min = e.min + by, max = e.max + by };
		}
	}
}
