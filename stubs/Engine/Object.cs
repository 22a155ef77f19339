// Stand-in for the Unity engine's Object (UnityEngine): names, null-on-destroy comparison, Instantiate, Destroy, DontDestroyOnLoad and FindObjectsOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		string objectName = "";
		internal bool destroyed;

		public string name {
			get {
				Component component = this as Component;
				return component != null && component.gameObject != null ? component.gameObject.name : objectName;
			}
			set {
				Component component = this as Component;
				if (component != null && component.gameObject != null) {
					component.gameObject.name = value;
				} else {
					objectName = value;
				}
			}
		}

		static bool isNull(Object o) {
			return ReferenceEquals(o, null) || o.destroyed;
		}

		// As in Unity: a destroyed object equals a real null; two live references compare by identity.
		static bool compare(Object a, Object b) {
			bool aNull = ReferenceEquals(a, null);
			bool bNull = ReferenceEquals(b, null);
			if (aNull && bNull) {
				return true;
			}
			if (bNull) {
				return a.destroyed;
			}
			if (aNull) {
				return b.destroyed;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator ==(Object a, Object b) {
			return compare(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !compare(a, b);
		}

		public static implicit operator bool(Object o) {
			return !isNull(o);
		}

		public override bool Equals(object other) {
			Object o = other as Object;
			if (other != null && ReferenceEquals(o, null)) {
				return false;
			}
			return compare(this, o);
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		public override string ToString() {
			// Uses the short type name, as in "Cube (GameObject)", while Unity includes the
			// namespace, as in "Cube (UnityEngine.GameObject)".
			return name + " (" + GetType().Name + ")";
		}

		public static void Destroy(Object obj) {
			if (!isNull(obj)) {
				Runtime.markDestroy(obj);
			}
		}

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject;
			if (go == null && target is Component) {
				go = ((Component)target).gameObject;
			}
			if (go != null) {
				// Marks the root of the hierarchy even when a child is passed, while Unity applies
				// DontDestroyOnLoad only to root objects and warns otherwise.
				go.transform.root.gameObject.dontDestroyOnLoad = true;
			}
		}

		public static Object Instantiate(Object original) {
			return Runtime.instantiate(original, null, null, null);
		}

		public static T[] FindObjectsOfType<T>() where T : Object {
			List<T> result = new List<T>();
			foreach (GameObject go in Runtime.objects) {
				if (go.destroyed || !go.activeInHierarchy) {
					continue;
				}
				if (go is T) {
					result.Add((T)(Object)go);
				}
				foreach (Component c in go.components) {
					if (c is T && !c.destroyed) {
						result.Add((T)(Object)c);
					}
				}
			}
			return result.ToArray();
		}
	}

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public sealed class HideInInspector : Attribute {
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute {
	}
}
