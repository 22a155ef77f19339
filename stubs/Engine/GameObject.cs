// Stand-in for the Unity engine's GameObject (UnityEngine): components, hierarchy activation, tags and SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool selfActive = true;
		internal bool dontDestroyOnLoad;
		internal bool destroyMarked;
		internal readonly int serial;
		readonly Transform m_transform;

		public GameObject(string name) : this(name, true) {
		}

		internal GameObject(string name, bool active) {
			this.name = name;
			selfActive = active;
			serial = Runtime.register(this);
			m_transform = new Transform();
			m_transform.attach(this);
			components.Add(m_transform);
		}

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }

		/// <summary>
		/// Any string is kept as the tag, unlike Unity, which throws for a tag not defined in the
		/// project.
		/// </summary>
		public string tag { get; set; } = "Untagged";

		public bool activeSelf { get { return selfActive; } }

		public bool activeInHierarchy {
			get {
				if (!selfActive || destroyed) {
					return false;
				}
				Transform parent = m_transform.parent;
				return parent == null || parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value) {
			if (selfActive == value) {
				return;
			}
			selfActive = value;
			Runtime.refresh(this);
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType) {
			Component component = (Component)Activator.CreateInstance(componentType, true);
			component.attach(this);
			components.Add(component);
			Runtime.registerComponent(component);
			Runtime.refreshComponent(component);
			return component;
		}

		public T GetComponent<T>() {
			foreach (Component c in components) {
				if (c is T && !c.destroyed) {
					return (T)(object)c;
				}
			}
			return default(T);
		}

		public T[] GetComponents<T>() {
			List<T> result = new List<T>();
			foreach (Component c in components) {
				if (c is T && !c.destroyed) {
					result.Add((T)(object)c);
				}
			}
			return result.ToArray();
		}

		public T GetComponentInChildren<T>() {
			return GetComponentInChildren<T>(false);
		}

		public T GetComponentInChildren<T>(bool includeInactive) {
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			List<T> result = new List<T>();
			collect(this, includeInactive, result);
			return result.ToArray();
		}

		static void collect<T>(GameObject go, bool includeInactive, List<T> result) {
			if (go.destroyed || (!includeInactive && !go.activeInHierarchy)) {
				return;
			}
			foreach (Component c in go.components) {
				if (c is T && !c.destroyed) {
					result.Add((T)(object)c);
				}
			}
			foreach (Transform child in go.transform.children.ToArray()) {
				collect(child.gameObject, includeInactive, result);
			}
		}

		/// <summary>
		/// A message that no component on the object takes is dropped silently, unlike Unity, which
		/// logs an error by default.
		/// </summary>
		public void SendMessage(string methodName, object value) {
			Runtime.sendMessage(this, methodName, new object[] { value });
		}
	}
}
