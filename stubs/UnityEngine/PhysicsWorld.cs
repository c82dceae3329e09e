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
			public Vector3 relativeVelocity;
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

		internal static void Step(float dt)
		{
			List<Collider> cols = new List<Collider>();
			Dictionary<Collider, Rigidbody> bodyOf = new Dictionary<Collider, Rigidbody>(ReferenceEqualityComparer.Instance);
			foreach (Collider c in Runtime.colliders) {
				if (c.enabled && TakesPart(c)) {
					Rigidbody rb = c.attachedRigidbody;
					cols.Add(c);
					bodyOf[c] = rb != null && !rb.destroyPending ? rb : null;
				}
			}

			Dictionary<long, Contact> newSolids = new Dictionary<long, Contact>();
			foreach (Rigidbody rb in Runtime.bodies.ToArray()) {
				if (rb.isKinematic || !TakesPart(rb)) {
					continue;
				}
				Move(rb, dt, cols, bodyOf, newSolids);
			}

			Dictionary<Collider, Bounds> bounds = new Dictionary<Collider, Bounds>(ReferenceEqualityComparer.Instance);
			foreach (Collider c in cols) {
				bounds[c] = c.WorldBounds();
			}
			Dictionary<long, Contact> newTriggers = new Dictionary<long, Contact>();
			foreach (Collider a in cols) {
				Rigidbody ra = bodyOf[a];
				if (ra == null) {
					continue;
				}
				foreach (Collider b in cols) {
					Rigidbody rb = bodyOf[b];
					if (ReferenceEquals(a, b) || ReferenceEquals(ra, rb) || (rb != null && b.id < a.id)) {
						continue;
					}
					if (!bounds[a].Intersects(bounds[b])) {
						continue;
					}
					Contact contact = new Contact { a = a, b = b, relativeVelocity = ra.velocity - (rb != null ? rb.velocity : Vector3.zero) };
					if (a.isTrigger || b.isTrigger) {
						newTriggers[Key(a, b)] = contact;
					} else if (!ra.isKinematic || (rb != null && !rb.isKinematic)) {
						newSolids[Key(a, b)] = contact;
					}
				}
			}

			Dictionary<long, Contact> oldTriggers = triggers;
			Dictionary<long, Contact> oldSolids = solids;
			triggers = newTriggers;
			solids = newSolids;
			foreach (KeyValuePair<long, Contact> p in oldTriggers) {
				Contact c = p.Value;
				if (!newTriggers.ContainsKey(p.Key) && c.a.enabled && c.b.enabled && TakesPart(c.a) && TakesPart(c.b)) {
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
					Stop(bodyOf, p.Value.a);
					Stop(bodyOf, p.Value.b);
					SendPair(p.Value, "OnCollisionEnter", true);
				}
			}
		}

		static void Stop(Dictionary<Collider, Rigidbody> bodyOf, Collider c)
		{
			Rigidbody rb;
			if (bodyOf.TryGetValue(c, out rb) && rb != null && !rb.isKinematic) {
				rb.velocity = Vector3.zero;
			}
		}

		static void SendPair(Contact c, string message, bool collision)
		{
			Send(c.a, c.b, message, collision ? new Collision(c.b, c.relativeVelocity) : null);
			Send(c.b, c.a, message, collision ? new Collision(c.a, -c.relativeVelocity) : null);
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
		static void Move(Rigidbody rb, float dt, List<Collider> cols, Dictionary<Collider, Rigidbody> bodyOf, Dictionary<long, Contact> contacts)
		{
			if (rb.useGravity) {
				rb.velocity += gravity * dt;
			}
			Vector3 delta = rb.velocity * dt;
			if (delta.x == 0f && delta.y == 0f && delta.z == 0f) {
				return;
			}
			List<Collider> own = new List<Collider>();
			List<Collider> others = new List<Collider>();
			foreach (Collider c in cols) {
				if (c.isTrigger) {
					continue;
				}
				if (ReferenceEquals(bodyOf[c], rb)) {
					own.Add(c);
				} else {
					others.Add(c);
				}
			}
			Vector3 moved = Vector3.zero;
			bool blocked = false;
			if (own.Count > 0) {
				List<Bounds> ownBounds = own.ConvertAll(c => c.WorldBounds());
				List<Bounds> otherBounds = others.ConvertAll(c => c.WorldBounds());
				for (int axis = 0; axis < 3; axis++) {
					float d = delta[axis];
					if (d == 0f) {
						continue;
					}
					for (int i = 0; i < own.Count; i++) {
						for (int j = 0; j < others.Count; j++) {
							Bounds before = Shift(ownBounds[i], moved);
							Vector3 step = moved;
							step[axis] += d;
							Bounds after = Shift(ownBounds[i], step);
							if (!after.Intersects(otherBounds[j]) || before.Intersects(otherBounds[j])) {
								continue;
							}
							float allowed = d > 0f ? otherBounds[j].min[axis] - before.max[axis] : otherBounds[j].max[axis] - before.min[axis];
							d = d > 0f ? Math.Max(0f, Math.Min(d, allowed)) : Math.Min(0f, Math.Max(d, allowed));
							blocked = true;
							contacts[Key(own[i], others[j])] = new Contact { a = own[i], b = others[j], relativeVelocity = rb.velocity };
						}
					}
					moved[axis] = d;
				}
			} else {
				moved = delta;
			}
			rb.transform.position += moved;
			if (blocked) {
				rb.velocity = Vector3.zero;
			}
		}

		static Bounds Shift(Bounds b, Vector3 by)
		{
			return new Bounds(b.center + by, b.size);
		}
	}
}
