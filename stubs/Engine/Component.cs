// Stand-in for the Unity engine's Component, Transform, Behaviour and MonoBehaviour (UnityEngine).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Component : Object {
		GameObject m_gameObject;

		internal void attach(GameObject go) {
			m_gameObject = go;
		}

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }

		public string tag {
			get { return m_gameObject.tag; }
			set { m_gameObject.tag = value; }
		}

		public T GetComponent<T>() {
			return m_gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>() {
			return m_gameObject.GetComponents<T>();
		}

		public T GetComponentInChildren<T>() {
			return m_gameObject.GetComponentInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>() {
			return m_gameObject.GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			return m_gameObject.GetComponentsInChildren<T>(includeInactive);
		}
	}

	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform>();
		Transform m_parent;

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		internal Transform() {
		}

		public Vector3 position {
			// Here world position is the parent's position plus localPosition, ignoring parent
			// rotation and scale. Unity also rotates and scales localPosition by the parent, so
			// positions match Unity only under unrotated, unit-scale parents.
			get { return m_parent == null ? localPosition : m_parent.position + localPosition; }
			set { localPosition = m_parent == null ? value : value - m_parent.position; }
		}

		public Quaternion rotation {
			get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
			set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}

		public Transform parent {
			get { return m_parent; }
			set { SetParent(value, true); }
		}

		public Transform root {
			get {
				Transform t = this;
				while (t.m_parent != null) {
					t = t.m_parent;
				}
				return t;
			}
		}

		public int childCount { get { return children.Count; } }

		public void SetParent(Transform parent) {
			SetParent(parent, true);
		}

		public void SetParent(Transform parent, bool worldPositionStays) {
			if (parent == m_parent) {
				return;
			}
			for (Transform t = parent; t != null; t = t.m_parent) {
				if (t == this) {
					return;
				}
			}
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			if (m_parent != null) {
				m_parent.children.Remove(this);
			}
			m_parent = parent;
			if (parent != null) {
				parent.children.Add(this);
			}
			if (worldPositionStays) {
				position = worldPosition;
				rotation = worldRotation;
			}
			Runtime.refresh(gameObject);
		}

		public Transform GetChild(int index) {
			return children[index];
		}

		public Transform Find(string name) {
			Transform current = this;
			foreach (string part in name.Split('/')) {
				Transform found = null;
				foreach (Transform child in current.children) {
					if (child.name == part) {
						found = child;
						break;
					}
				}
				if (found == null) {
					return null;
				}
				current = found;
			}
			return current;
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		internal void detach() {
			if (m_parent != null) {
				m_parent.children.Remove(this);
				m_parent = null;
			}
		}
	}

	public class Behaviour : Component {
		internal bool m_enabled = true;
		internal bool awoken;
		internal bool live;
		internal bool started;

		public bool enabled {
			get { return m_enabled; }
			set {
				if (m_enabled == value) {
					return;
				}
				m_enabled = value;
				Runtime.refreshComponent(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		public void Invoke(string methodName, float time) {
			Runtime.addInvoke(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Runtime.addInvoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke() {
			Runtime.cancelInvoke(this, null);
		}

		public void CancelInvoke(string methodName) {
			Runtime.cancelInvoke(this, methodName);
		}

		public bool IsInvoking(string methodName) {
			return Runtime.isInvoking(this, methodName);
		}

		public Coroutine StartCoroutine(IEnumerator routine) {
			return Runtime.startCoroutine(this, routine);
		}

		public Coroutine StartCoroutine(string methodName) {
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value) {
			IEnumerator routine = Runtime.callByName(this, methodName, value) as IEnumerator;
			if (routine == null) {
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Runtime.startCoroutine(this, routine);
		}
	}
}
