using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Blank art and plain UI parts, as the engine would load them from the scene file. Fill gives
/// every still-empty inspector field of a component that holds art (a material, texture, sound,
/// mesh, or an array of them) or a plain UI part (a text, button, toggle, image, canvas group,
/// transform, audio source, or a GameObject used as a UI part) a blank placeholder named after the
/// field: a child of the component's object when it has no descendant of that name already.
/// Fields named "...Prefab(s)" or "...Particle" and GameObject arrays are prefabs, which the scene
/// builders write out themselves. Other empty fields (hidden ones too) get what the engine's
/// serializer would give them: an empty string, list or array, or a new serializable object.
/// </summary>
public static class Placeholders
{
	public static T Fill<T>(T component) where T : Component
	{
		for (Type type = component.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType) {
			foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				bool serialized = (field.IsPublic && !field.IsDefined(typeof(NonSerializedAttribute), false)) || field.IsDefined(typeof(SerializeField), false);
				if (!serialized || !IsEmpty(field.GetValue(component))) {
					continue;
				}
				object value = field.IsDefined(typeof(HideInInspector), false) ? null : Make(field.FieldType, field.Name, component.transform);
				if (value == null && field.GetValue(component) == null) {
					value = Default(field.FieldType);
				}
				if (value != null) {
					field.SetValue(component, value);
				}
			}
		}
		return component;
	}

	/// <summary>
	/// What the engine's serializer gives an empty field that holds no object reference: an empty
	/// string, list or array, or a new instance of a serializable class.
	/// </summary>
	static object Default(Type type)
	{
		if (type == typeof(string)) {
			return string.Empty;
		}
		if (type.IsArray) {
			return Array.CreateInstance(type.GetElementType(), 0);
		}
		if (typeof(UnityEngine.Object).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface || typeof(Delegate).IsAssignableFrom(type)) {
			return null;
		}
		if ((type.IsGenericType && type.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>))
			|| (type.IsDefined(typeof(SerializableAttribute), false) && type.GetConstructor(Type.EmptyTypes) != null)) {
			return Activator.CreateInstance(type);
		}
		return null;
	}

	static bool IsEmpty(object value)
	{
		if (value is UnityEngine.Object obj) {
			return obj == null;
		}
		return value == null || (value is Array array && array.Length == 0);
	}

	static object Make(Type type, string name, Transform owner)
	{
		if (type.IsArray) {
			Type element = type.GetElementType();
			if (element == typeof(GameObject) || !IsArt(element)) {
				return null;
			}
			Array array = Array.CreateInstance(element, 1);
			array.SetValue(Art(element, name), 0);
			return array;
		}
		if (IsArt(type)) {
			return Art(type, name);
		}
		string lower = name.ToLowerInvariant();
		if (type == typeof(GameObject)) {
			return lower.Contains("prefab") || lower.EndsWith("particle") ? null : UiPart(owner, name);
		}
		if (type == typeof(Transform)) {
			return Part(owner, name).transform;
		}
		if (typeof(Renderer).IsAssignableFrom(type)) {
			Renderer renderer = owner.GetComponentInChildren<Renderer>();
			return renderer != null ? renderer : Part(owner, name).AddComponent<MeshRenderer>();
		}
		if (type == typeof(Text) || type == typeof(Button) || type == typeof(Toggle) || type == typeof(Image)
			|| type == typeof(RawImage) || type == typeof(CanvasGroup) || type == typeof(TextMesh) || type == typeof(AudioSource)) {
			GameObject part = Part(owner, name);
			if (type == typeof(Button) || type == typeof(Toggle)) {
				Ensure(part, typeof(RawImage));
			}
			return Ensure(part, type);
		}
		return null;
	}

	static bool IsArt(Type type)
	{
		return type == typeof(Material) || typeof(Texture).IsAssignableFrom(type) || type == typeof(Sprite)
			|| type == typeof(AudioClip) || type == typeof(Mesh);
	}

	static object Art(Type type, string name)
	{
		UnityEngine.Object art;
		if (type == typeof(Material)) {
			art = new Material(Shader.Find("Diffuse"));
		} else if (typeof(Texture).IsAssignableFrom(type)) {
			art = new Texture2D(1, 1);
		} else if (type == typeof(AudioClip)) {
			art = AudioClip.Create(name, 1, 1, 44100, false);
		} else if (type == typeof(Mesh)) {
			art = new Mesh();
		} else {
			art = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
		}
		art.name = name;
		return art;
	}

	/// <summary>
	/// A blank mesh one unit across.
	/// </summary>
	public static Mesh UnitMesh()
	{
		Mesh mesh = new Mesh();
		mesh.name = "unitBox";
		mesh.bounds = new Bounds(Vector3.zero, Vector3.one);
		return mesh;
	}

	public static T Blank<T>(string name) where T : UnityEngine.Object
	{
		return (T)Art(typeof(T), name);
	}

	/// <summary>
	/// A GameObject meant as a UI part: a blank image that can blink, fade and hold a text, and be
	/// pressed when it is a button, as the scripts use such parts.
	/// </summary>
	public static GameObject UiPart(Transform owner, string name)
	{
		GameObject part = Part(owner, name);
		Ensure(part, typeof(RawImage));
		Ensure(part, typeof(CanvasGroup));
		Ensure(part, typeof(Text));
		if (name.ToLowerInvariant().EndsWith("button")) {
			Ensure(part, typeof(Button));
		}
		if (part.GetComponent<BlinkingButton>() == null) {
			part.AddComponent<BlinkingButton>().blinkOnStart = false;
		}
		return part;
	}

	/// <summary>
	/// The owner's descendant of that name, or a new child of that name.
	/// </summary>
	public static GameObject Part(Transform owner, string name)
	{
		Transform found = FindDeep(owner, name);
		if (found != null) {
			return found.gameObject;
		}
		GameObject part = new GameObject(name);
		part.transform.SetParent(owner, false);
		return part;
	}

	public static Transform FindDeep(Transform parent, string name)
	{
		for (int i = 0; i < parent.childCount; i++) {
			Transform child = parent.GetChild(i);
			if (child.name == name) {
				return child;
			}
			Transform below = FindDeep(child, name);
			if (below != null) {
				return below;
			}
		}
		return null;
	}

	static Component Ensure(GameObject obj, Type type)
	{
		Component component = obj.GetComponent(type);
		return component != null ? component : obj.AddComponent(type);
	}
}
