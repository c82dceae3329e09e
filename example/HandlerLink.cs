using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the engine's inspector does when a button's On Click (or a toggle's On Value Changed) is
/// set to a method of a script above it: on waking, the Button or Toggle of this object calls the
/// method named handler on the nearest object, this one or an ancestor, whose scripts have it.
/// Wired per copy, so each instance of a panel calls its own controller.
/// </summary>
public class HandlerLink : MonoBehaviour
{
	public string handler;

	void Awake()
	{
		Button button = GetComponent<Button>();
		if (button != null) {
			button.onClick.RemoveAllListeners();
			button.onClick.AddListener(Call);
		}
		Toggle toggle = GetComponent<Toggle>();
		if (toggle != null) {
			toggle.onValueChanged.RemoveAllListeners();
			toggle.onValueChanged.AddListener(isOn => Call());
		}
	}

	void Call()
	{
		Send(gameObject, handler, null, false);
	}

	/// <summary>
	/// Sends the message to the nearest of obj and its ancestors that has a script with that method
	/// (one parameter when hasArg, else none); false when none has it.
	/// </summary>
	public static bool Send(GameObject obj, string method, object arg, bool hasArg)
	{
		for (Transform t = obj.transform; t != null; t = t.parent) {
			if (Has(t.gameObject, method, hasArg)) {
				if (hasArg) {
					t.gameObject.SendMessage(method, arg);
				} else {
					t.gameObject.SendMessage(method);
				}
				return true;
			}
		}
		return false;
	}

	static bool Has(GameObject obj, string method, bool hasArg)
	{
		foreach (Component component in obj.GetComponents<Component>()) {
			if (component == null) {
				continue;
			}
			foreach (MethodInfo info in component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
				if (info.Name == method && info.GetParameters().Length == (hasArg ? 1 : 0)) {
					return true;
				}
			}
		}
		return false;
	}
}
