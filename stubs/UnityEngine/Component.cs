// Stand-in for the game engine (UnityEngine): a part of a GameObject.
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject owner;
		internal bool engineWoken;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner?.transform; } }

		public string tag
		{
			get { return owner.tag; }
			set { owner.tag = value; }
		}

		internal override string GetName()
		{
			return owner is null ? base.GetName() : owner.name;
		}

		internal override void SetName(string value)
		{
			if (owner is null) {
				base.SetName(value);
			} else {
				owner.name = value;
			}
		}

		// Engine parts override these: woken once when their object first comes alive in the scene,
		// and fixed up after being copied by Instantiate.
		internal virtual void EngineAwake()
		{
		}

		internal virtual void AfterCloned()
		{
		}

		public T GetComponent<T>()
		{
			return owner.GetComponent<T>();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			return owner.GetComponentInChildren<T>(includeInactive);
		}
	}
}
