// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour and the inspector attributes): a plain tree of objects and components that Player runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum HideFlags { DontSave = 52 }

	public class Object
	{
		public virtual string name { get; set; }
		public HideFlags hideFlags;
		internal bool destroyed;

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public override string ToString() { return this.name; }

		public static void Destroy(Object o)
		{
			if(!o) return;
			o.destroyed = true;
			if(o is GameObject go)
			{
				go.transform.SetParent(null);
				foreach(var c in go.components) c.destroyed = true;
				foreach(var child in go.transform.children.ToArray()) Destroy(child.gameObject);
			}
			else if(o is Component c) c.gameObject.components.Remove(c);
		}

		/** Keeps the object's root through scene loads. */
		public static void DontDestroyOnLoad(Object o)
		{
			var go = o as GameObject ?? ((Component)o).gameObject;
			while(go.transform.parent != null) go = go.transform.parent.gameObject;
			go.keep = true;
		}

		/** The components of type T on active objects, in tree order. */
		public static T[] FindObjectsOfType<T>()
		{
			return Player.All().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			this.transform = new RectTransform { gameObject = this };
			this.components.Add(this.transform);
			Player.roots.Add(this);
		}

		public bool activeInHierarchy { get { return this.activeSelf && (this.transform.parent == null || this.transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { this.activeSelf = value; }

		public T GetComponent<T>() { return (T)(object)this.GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return this.components.FirstOrDefault(type.IsInstanceOfType); }
		public T AddComponent<T>() where T : Component { return (T)this.AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			this.components.Add(c);
			if(c is MonoBehaviour m) Player.Added(m);
			return c;
		}

		/** "A/B/C" goes down from the active root object A; a plain name is any active object with it. */
		public static GameObject Find(string path)
		{
			var parts = path.Trim('/').Split('/', 2);
			foreach(var root in Player.roots.Where(r => r.activeSelf && r.name == parts[0]))
			{
				var t = parts.Length > 1 ? root.transform.Find(parts[1]) : root.transform;
				if(t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return parts.Length > 1 ? null : Player.All().FirstOrDefault(g => g.name == path && g.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return this.gameObject.transform; } }
		public override string name { get { return this.gameObject.name; } set { this.gameObject.name = value; } }
		public T GetComponent<T>() { return this.gameObject.GetComponent<T>(); }
		/** One part of the screen dump, or null. */
		internal virtual string Describe() { return null; }
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal readonly List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public int childCount { get { return this.children.Count; } }
		public Transform GetChild(int index) { return this.children[index]; }

		public void SetParent(Transform p)
		{
			if(this.parent != null) this.parent.children.Remove(this);
			else Player.roots.Remove(this.gameObject);
			this.parent = p;
			if(p != null) p.children.Add(this);
			else if(!this.gameObject.destroyed) Player.roots.Add(this.gameObject);
		}

		public Transform Find(string path)
		{
			Transform t = this;
			foreach(var n in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == n);
				if(t == null) return null;
			}
			return t;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition
		{
			get { return new Vector2(this.localPosition.x, this.localPosition.y); }
			set { this.localPosition = new Vector3(value.x, value.y, this.localPosition.z); }
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public Coroutine StartCoroutine(IEnumerator routine) { return Player.StartCoroutine(this, routine); }
		public void StopCoroutine(Coroutine routine) { if(routine != null) routine.done = true; }
		public void StopAllCoroutines() { foreach(var c in Player.routines.Where(c => c.owner == this)) c.done = true; }
	}

	public class ScriptableObject : Object { }

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class DisallowMultipleComponent : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
