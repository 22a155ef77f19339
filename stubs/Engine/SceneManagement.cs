// Stand-in for the Unity engine's scene management (UnityEngine.SceneManagement) and UnityAction/UnityEvent (UnityEngine.Events).
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement {
	/// <summary>
	/// Only Single is defined here; Unity also has Additive.
	/// </summary>
	public enum LoadSceneMode {
		Single
	}

	public struct Scene {
		internal Scene(string name) {
			this.name = name;
		}

		public string name { get; }
	}

	public static class SceneManager {
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static void LoadScene(string sceneName) {
			Runtime.requestLoad(sceneName);
		}

		public static void LoadScene(int sceneBuildIndex) {
			Runtime.requestLoad(sceneBuildIndex);
		}

		internal static void raiseSceneLoaded(Scene scene) {
			if (sceneLoaded != null) {
				sceneLoaded(scene, LoadSceneMode.Single);
			}
		}
	}
}

namespace UnityEngine.Events {
	public delegate void UnityAction();

	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	public class UnityEvent {
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) {
			listeners.Add(call);
		}

		public void Invoke() {
			foreach (UnityAction call in listeners.ToArray()) {
				call();
			}
		}
	}
}
