// Stand-in for the Unity engine's built-in components and assets (UnityEngine): TextMesh, renderers, Material, colliders, Camera, Light, audio, Rigidbody and Collision. Nothing is drawn, heard or simulated; the values are kept.
using System.Collections.Generic;

namespace UnityEngine {
	public class TextMesh : Component {
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
	}

	public class Shader : Object {
		Shader() {
		}

		/// <summary>
		/// Any name gives a new shader, unlike Unity, which gives null for an unknown one.
		/// </summary>
		public static Shader Find(string name) {
			Shader shader = new Shader();
			shader.name = name;
			return shader;
		}
	}

	public class Material : Object {
		public Material(Shader shader) {
			name = shader != null ? shader.name : "";
		}

		public Material(Material source) {
			name = source.name;
			color = source.color;
		}

		public Color color { get; set; } = Color.white;
	}

	public class Renderer : Component {
		Material[] m_materials = new Material[0];

		public bool enabled { get; set; } = true;

		public Material material {
			get { return m_materials.Length > 0 ? m_materials[0] : null; }
			set {
				if (m_materials.Length == 0) {
					m_materials = new Material[1];
				}
				m_materials[0] = value;
			}
		}

		public Material[] materials {
			get { return (Material[])m_materials.Clone(); }
			set { m_materials = value == null ? new Material[0] : (Material[])value.Clone(); }
		}
	}

	public class MeshRenderer : Renderer {
	}

	public class Collider : Component {
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
	}

	public class BoxCollider : Collider {
	}

	public class Rigidbody : Component {
		public Vector3 velocity { get; set; }
	}

	// Built by whoever stands in for the physics that reports a collision.
	public class Collision {
		public Collision(Vector3 relativeVelocity, Collider collider) {
			this.relativeVelocity = relativeVelocity;
			this.collider = collider;
		}

		public Vector3 relativeVelocity { get; }
		public Collider collider { get; }
	}

	public class Camera : Behaviour {
		/// <summary>
		/// With none tagged MainCamera, the first enabled camera is returned, unlike Unity, which
		/// gives null.
		/// </summary>
		public static Camera main {
			get {
				Camera first = null;
				foreach (GameObject go in Runtime.objects) {
					if (!go.activeInHierarchy) {
						continue;
					}
					foreach (Camera camera in go.GetComponents<Camera>()) {
						if (!camera.enabled) {
							continue;
						}
						if (go.tag == "MainCamera") {
							return camera;
						}
						if (first == null) {
							first = camera;
						}
					}
				}
				return first;
			}
		}

		/// <summary>
		/// The ray starts at the screen point and runs along world forward, ignoring the camera,
		/// unlike Unity.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position) {
			return new Ray(position, Vector3.forward);
		}
	}

	public class Light : Behaviour {
	}

	public class AudioClip : Object {
		AudioClip() {
		}

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
			AudioClip clip = new AudioClip();
			clip.name = name;
			return clip;
		}
	}

	public class AudioSource : Behaviour {
		bool playing;
		bool paused;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }

		public bool isPlaying { get { return playing && !paused; } }

		public void Play() {
			playing = clip != null;
			paused = false;
		}

		/// <summary>
		/// Does nothing, unlike Unity, which plays the clip.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale) {
		}

		public void Stop() {
			playing = false;
			paused = false;
		}

		public void Pause() {
			paused = true;
		}

		// As Unity's play-on-awake source: it plays when it turns enabled and active, and stops when it turns off.
		internal void setLive(bool live) {
			if (live) {
				Play();
			} else {
				Stop();
			}
		}
	}
}
