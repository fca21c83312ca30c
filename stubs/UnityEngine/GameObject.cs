// Engine stand-in: UnityEngine.GameObject - components, tags, layers, activation, lookups, messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool dontDestroy;
		internal bool templateRoot;
		Transform m_Transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			m_Transform = new Transform();
			m_Transform.Attach(this);
			components.Add(m_Transform);
			Host.Register(this);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		string m_Tag = "Untagged";
		/// <summary>
		/// Any string is accepted and indexed; Unity rejects a tag that is not defined in the
		/// project.
		/// </summary>
		public string tag { get { return m_Tag; } set { if (m_Tag == value) return; m_Tag = value; Host.Tagged(this); } }
		/// <summary>
		/// Any int is stored; Unity accepts only layers 0 to 31.
		/// </summary>
		public int layer { get; set; }
		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_Transform; (object)t != null; t = t.parentRef)
					if (!t.gameObject.activeSelfFlag) return false;
				return true;
			}
		}
		/// <summary>A prefab template of the placeholder scenes: not live until instantiated.</summary>
		internal bool IsTemplate { get { return m_Transform.root.gameObject.templateRoot; } }
		internal bool IsLive { get { return !destroyed && !IsTemplate; } }

		public bool CompareTag(string t) { return tag == t; }

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value) return;
			bool was = activeInHierarchy;
			activeSelfFlag = value;
			bool now = activeInHierarchy;
			if (was != now && IsLive) Host.ActivationChanged(this, now);
		}

		public Component AddComponent(Type type)
		{
			// Only each attribute's first type, m_Type0, is added; Unity also adds the types named
			// in m_Type1 and m_Type2.
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (rc.m_Type0 != null && GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
			var c = (Component)Activator.CreateInstance(type, true);
			c.Attach(this);
			components.Add(c);
			if (IsLive && !Host.Loading && activeInHierarchy) Host.Awaken(c);
			return c;
		}
		public Component AddComponent(string className)
		{
			Type t = Host.FindType(className);
			if (t == null) { Debug.LogError("AddComponent: class '" + className + "' not found"); return null; }
			return AddComponent(t);
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>()
		{
			foreach (var c in components) if (!c.destroyed && c is T t) return t;
			return default(T);
		}
		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (var c in components) if (!c.destroyed && c is T t) list.Add(t);
			return list.ToArray();
		}
		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy) return default(T);
			T found = GetComponent<T>();
			if (found != null) return found;
			foreach (var child in m_Transform.children)
			{
				found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default(T);
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			CollectInChildren(list, includeInactive);
			return list.ToArray();
		}
		void CollectInChildren<T>(List<T> list, bool includeInactive)
		{
			if (!includeInactive && !activeSelfFlag) return;
			if (includeInactive || activeInHierarchy) list.AddRange(GetComponents<T>());
			foreach (var child in m_Transform.children) child.gameObject.CollectInChildren(list, includeInactive);
		}

		public void SendMessage(string methodName) { Messages.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { Messages.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Messages.Send(this, methodName, value, true, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { Messages.Send(this, methodName, null, false, options); }
		public void SendMessageUpwards(string methodName, object value) { Messages.Upwards(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object value) { Messages.Broadcast(this, methodName, value, true, SendMessageOptions.RequireReceiver); }

		/// <summary>
		/// A tag that is not defined just gives null here; Unity throws for a tag that is not
		/// defined.
		/// </summary>
		public static GameObject FindWithTag(string tag)
		{
			foreach (var go in Host.WithTag(tag)) if (go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var list = new List<GameObject>();
			foreach (var go in Host.WithTag(tag)) if (go.activeInHierarchy) list.Add(go);
			return list.ToArray();
		}

		// Unity 4 shortcut properties.
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		internal override void MarkDestroyed()
		{
			base.MarkDestroyed();
			foreach (var c in components) c.MarkDestroyed();
		}
	}

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
