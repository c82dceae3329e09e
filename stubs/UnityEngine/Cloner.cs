// Stand-in for the game engine (UnityEngine): Instantiate's deep copy (internal). The object and
// its children are copied with their components; the components' fields are copied, and every
// reference that leads inside the original (objects, components, also in arrays, lists, events and
// delegates) is pointed at the matching copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
	internal static class Cloner
	{
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays, Placement? placement)
		{
			if (original is null || original.destroyed) {
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) {
				Object asset = (Object)memberwiseClone.Invoke(original, null);
				asset.name = original.name + "(Clone)";
				return asset;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root = CloneTree(source, map);
			root.name = source.name + "(Clone)";
			root.transform.position = source.transform.position;
			root.transform.rotation = source.transform.rotation;
			if (!(parent is null)) {
				root.transform.Attach(parent);
				if (worldPositionStays) {
					root.transform.position = source.transform.position;
					root.transform.rotation = source.transform.rotation;
				} else {
					root.transform.CopyLocalFrom(source.transform);
				}
			}
			if (placement.HasValue) {
				root.transform.position = placement.Value.position;
				root.transform.rotation = placement.Value.rotation;
			}
			Runtime.LivenessChanged(root, false);
			return original is GameObject ? root : (Object)map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
		{
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root = CloneShell(source, map, pairs);
			foreach (KeyValuePair<Component, Component> p in pairs) {
				CopyFields(p.Key, p.Value, map);
				if (p.Key is Behaviour b) {
					((Behaviour)p.Value).enabledFlag = b.enabledFlag;
				}
				p.Value.AfterCloned();
			}
			foreach (KeyValuePair<Component, Component> p in pairs) {
				Runtime.ComponentAdded(p.Value, false);
			}
			return root;
		}

		static GameObject CloneShell(GameObject source, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject go = new GameObject(source.name);
			go.activeFlag = source.activeFlag;
			go.tag = source.tag;
			go.layer = source.layer;
			go.transform.CopyLocalFrom(source.transform);
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components) {
				if (c is Transform || c.destroyed) {
					continue;
				}
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(copy);
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Transform child in source.transform.children) {
				GameObject childCopy = CloneShell(child.gameObject, map, pairs);
				childCopy.transform.Attach(go.transform);
			}
			return go;
		}

		static FieldInfo[] Fields(Type type)
		{
			FieldInfo[] fields;
			if (fieldCache.TryGetValue(type, out fields)) {
				return fields;
			}
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType) {
				list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
			}
			fields = list.ToArray();
			fieldCache[type] = fields;
			return fields;
		}

		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in Fields(from.GetType())) {
				// Every instance field below Component is copied, private and unserialized ones
				// included; Unity's Instantiate copies only serialized fields and leaves the rest
				// at the values a new instance starts with.
				f.SetValue(to, CloneValue(f.GetValue(from), map));
			}
		}

		internal static object CloneValue(object value, Dictionary<object, object> map)
		{
			if (value == null) {
				return null;
			}
			if (value is Object o) {
				object copy;
				return map.TryGetValue(o, out copy) ? copy : o;
			}
			// Delegates are carried over and rebound to the copy in this stub; Unity does not
			// serialize delegate fields, so its copies get none.
			if (value is Delegate d) {
				return RemapDelegate(d, map);
			}
			if (value is UnityEventBase e) {
				return e.CloneWith(map);
			}
			if (value is Array array) {
				Array copy = (Array)array.Clone();
				if (array.Rank == 1 && !array.GetType().GetElementType().IsValueType) {
					for (int i = 0; i < copy.Length; i++) {
						copy.SetValue(CloneValue(array.GetValue(i), map), i);
					}
				}
				return copy;
			}
			Type type = value.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value) {
					copy.Add(CloneValue(item, map));
				}
				return copy;
			}
			// Any other reference, such as an instance of a plain serializable class, is shared
			// with the original here; Unity's Instantiate gives the copy its own instance of such
			// serialized values.
			return value;
		}

		// A delegate whose target is inside the original, or a lambda's closure that captured
		// something inside it, is rebuilt on the copy.
		internal static Delegate RemapDelegate(Delegate d, Dictionary<object, object> map)
		{
			Delegate result = null;
			bool changed = false;
			foreach (Delegate part in d.GetInvocationList()) {
				object target = RemapTarget(part.Target, map, 0);
				Delegate remapped = part;
				if (!ReferenceEquals(target, part.Target)) {
					remapped = Delegate.CreateDelegate(part.GetType(), target, part.Method);
					changed = true;
				}
				result = Delegate.Combine(result, remapped);
			}
			return changed ? result : d;
		}

		static object RemapTarget(object target, Dictionary<object, object> map, int depth)
		{
			if (target == null) {
				return null;
			}
			if (target is Object o) {
				object copy;
				return map.TryGetValue(o, out copy) ? copy : o;
			}
			if (depth > 3 || !target.GetType().IsDefined(typeof(CompilerGeneratedAttribute), false)) {
				return target;
			}
			object closure = null;
			foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
				object v = f.GetValue(target);
				object nv = v is Delegate dv ? RemapDelegate(dv, map) : RemapTarget(v, map, depth + 1);
				if (!ReferenceEquals(v, nv)) {
					if (closure == null) {
						closure = memberwiseClone.Invoke(target, null);
					}
					f.SetValue(closure, nv);
				}
			}
			return closure ?? target;
		}
	}
}
