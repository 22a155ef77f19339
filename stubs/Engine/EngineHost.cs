// Stand-in for the Unity engine's player loop (UnityEngine): EngineHost is the entry the host program, the tests and the Photon stand-in use to run the engine; Runtime holds the world and runs the scripts' messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Metadata;
using System.Reflection.PortableExecutable;
using System.Runtime.Loader;
using System.Text;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	// Stand-in only (not Unity API): the entry the host program and the tests use to run the engine.
	public static class EngineHost {
		public const float frameTime = 1f / 30f;

		public static string setting(string name, string defaultValue) {
			string value = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(value) ? defaultValue : value;
		}

		public static void start(string[] buildScenes, string firstScene) {
			Runtime.reset(buildScenes);
			PlayerPrefs.load(setting("GAME_PREFS", "playerprefs.txt"));
			SystemLanguage language;
			Application.systemLanguage = Enum.TryParse(setting("GAME_LANGUAGE", "English"), out language) ? language : SystemLanguage.English;
			int seed;
			string seedText = setting("GAME_SEED", null);
			Random.generator = seedText != null && int.TryParse(seedText, out seed) ? new System.Random(seed) : new System.Random();
			Runtime.runInitializers();
			Runtime.loadScene(Runtime.sceneIndex(firstScene));
			frame();
		}

		public static void frame() {
			Runtime.frame();
		}

		public static void wait(float seconds) {
			double end = Time.now + seconds;
			while (Time.now + frameTime / 2 < end) {
				frame();
			}
		}

		public static GameObject findActive(string name) {
			foreach (GameObject go in Runtime.objects) {
				if (go.name == name && go.activeInHierarchy) {
					return go;
				}
			}
			return null;
		}

		public static bool tap(string name) {
			GameObject go = findActive(name);
			if (go == null) {
				return false;
			}
			// The pointer holds no screen position: x carries the object's serial and y the fixed
			// pointerY mark, and Runtime.pointed reads these back to find the object without
			// testing any geometry.
			Input.pointer = new Vector3(go.serial, Runtime.pointerY, 0);
			Input.mouseDown = true;
			Input.touchBegan = true;
			Runtime.tapped = go;
			frame();
			return true;
		}

		public static void back() {
			Input.escapeDown = true;
			frame();
		}

		public static bool type(string text) {
			TouchScreenKeyboard keyboard = TouchScreenKeyboard.open;
			if (keyboard == null || !keyboard.active || keyboard.done) {
				return false;
			}
			keyboard.text = text;
			keyboard.done = true;
			keyboard.active = false;
			TouchScreenKeyboard.open = null;
			frame();
			return true;
		}

		public static string screen() {
			StringBuilder text = new StringBuilder();
			List<string> tappable = new List<string>();
			foreach (GameObject go in Runtime.objects.ToArray()) {
				if (go.destroyed || !go.activeInHierarchy) {
					continue;
				}
				foreach (Component c in go.components) {
					TextMesh mesh = c as TextMesh;
					MeshRenderer renderer = go.GetComponent<MeshRenderer>();
					if (mesh != null && !string.IsNullOrEmpty(mesh.text) && mesh.color.a > 0 && (renderer == null || renderer.enabled)) {
						text.Append(path(go.transform)).Append(": ").Append(mesh.text.Replace("\r\n", " ").Replace('\n', ' ')).Append('\n');
					}
					Collider collider = c as Collider;
					if (collider != null && collider.enabled && !tappable.Contains(go.name)) {
						tappable.Add(go.name);
					}
				}
			}
			text.Append("tap: ").Append(string.Join(" ", tappable));
			return text.ToString();
		}

		static string path(Transform t) {
			return t.parent == null ? t.name : path(t.parent) + "/" + t.name;
		}

		public static bool quitRequested { get; internal set; }

		public static event Action frameStarted;

		internal static void raiseFrameStarted() {
			if (frameStarted != null) {
				try {
					frameStarted();
				} catch (Exception e) {
					Debug.LogException(e);
				}
			}
		}
	}

	internal static class Runtime {
		internal const float pointerY = -1000f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Behaviour> behaviours = new List<Behaviour>();
		static readonly List<Behaviour> pendingStarts = new List<Behaviour>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messageCache = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		static int nextSerial;
		static string[] scenes = new string[0];
		static int pendingScene = -1;
		static bool initialized;
		internal static GameObject tapped;

		class InvokeEntry {
			public MonoBehaviour target;
			public string method;
			public double due;
			public float rate;
		}

		internal static int register(GameObject go) {
			objects.Add(go);
			return ++nextSerial;
		}

		internal static void registerComponent(Component component) {
			Behaviour behaviour = component as Behaviour;
			if (behaviour != null) {
				behaviours.Add(behaviour);
			}
		}

		internal static void reset(string[] buildScenes) {
			scenes = buildScenes ?? new string[0];
			foreach (GameObject go in objects.ToArray()) {
				if (!go.destroyed && go.transform.parent == null) {
					destroyNow(go);
				}
			}
			compact();
			coroutines.Clear();
			invokes.Clear();
			pendingStarts.Clear();
			destroyQueue.Clear();
			pendingScene = -1;
			tapped = null;
			Input.clear();
			TouchScreenKeyboard.open = null;
			EngineHost.quitRequested = false;
		}

		/// <summary>
		/// Every parameterless static method marked RuntimeInitializeOnLoadMethod runs here once,
		/// before the first scene loads, and the attribute's load type is never read, unlike Unity,
		/// where by default such methods run after the first scene has loaded.
		/// </summary>
		internal static void runInitializers() {
			if (initialized) {
				return;
			}
			initialized = true;
			Assembly engine = typeof(Runtime).Assembly;
			string engineName = engine.GetName().Name;
			AssemblyLoadContext context = AssemblyLoadContext.GetLoadContext(engine);
			string folder = string.IsNullOrEmpty(engine.Location) ? AppContext.BaseDirectory : Path.GetDirectoryName(engine.Location);
			List<Assembly> assemblies = context.Assemblies.ToList();
			foreach (string file in Directory.GetFiles(folder, "*.dll")) {
				string name = Path.GetFileNameWithoutExtension(file);
				if (name.StartsWith("System") || name.StartsWith("Microsoft") || assemblies.Any(a => a.GetName().Name == name) || !referencesEngine(file, engineName)) {
					continue;
				}
				try {
					assemblies.Add(context.LoadFromAssemblyName(AssemblyName.GetAssemblyName(file)));
				} catch (Exception) {
				}
			}
			foreach (Assembly assembly in assemblies) {
				string name = assembly.GetName().Name;
				if (name.StartsWith("System") || name.StartsWith("Microsoft") || assembly.IsDynamic || AssemblyLoadContext.GetLoadContext(assembly) != context) {
					continue;
				}
				if (name != engineName && !assembly.GetReferencedAssemblies().Any(a => a.Name == engineName)) {
					continue;
				}
				Type[] types;
				try {
					types = assembly.GetTypes();
				} catch (ReflectionTypeLoadException e) {
					types = e.Types.Where(t => t != null).ToArray();
				}
				foreach (Type type in types) {
					foreach (MethodInfo method in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (method.GetParameters().Length == 0 && method.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute), false)) {
							try {
								method.Invoke(null, null);
							} catch (TargetInvocationException e) {
								Debug.LogException(e.InnerException);
							}
						}
					}
				}
			}
		}

		static bool referencesEngine(string file, string engineName) {
			try {
				using (FileStream stream = File.OpenRead(file))
				using (PEReader pe = new PEReader(stream)) {
					if (!pe.HasMetadata) {
						return false;
					}
					MetadataReader reader = pe.GetMetadataReader();
					foreach (AssemblyReferenceHandle handle in reader.AssemblyReferences) {
						if (reader.GetString(reader.GetAssemblyReference(handle).Name) == engineName) {
							return true;
						}
					}
				}
			} catch (Exception) {
			}
			return false;
		}

		internal static int sceneIndex(string name) {
			int index = Array.IndexOf(scenes, name);
			if (index < 0) {
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
			}
			return index;
		}

		internal static void requestLoad(string name) {
			int index = sceneIndex(name);
			if (index >= 0) {
				pendingScene = index;
			}
		}

		internal static void requestLoad(int index) {
			if (index < 0 || index >= scenes.Length) {
				Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings");
				return;
			}
			pendingScene = index;
		}

		/// <summary>
		/// No scene file is read: loading only destroys the root objects not kept with
		/// DontDestroyOnLoad and raises sceneLoaded, unlike Unity, which builds the scene's saved
		/// objects.
		/// </summary>
		internal static void loadScene(int index) {
			if (index < 0) {
				return;
			}
			foreach (GameObject go in objects.ToArray()) {
				if (!go.destroyed && go.transform.parent == null && !go.dontDestroyOnLoad) {
					destroyNow(go);
				}
			}
			compact();
			try {
				SceneManager.raiseSceneLoaded(new Scene(scenes[index]));
			} catch (Exception e) {
				Debug.LogException(e);
			}
		}

		internal static void frame() {
			// A scene asked for in the last frame loads now, after that frame was shown.
			if (pendingScene >= 0) {
				int index = pendingScene;
				pendingScene = -1;
				loadScene(index);
			}
			EngineHost.raiseFrameStarted();
			Time.frameCount++;
			// Game time moves by exactly frameTime (1/30 s) each frame, whatever wall-clock time
			// passes, unlike Unity, which measures each frame.
			Time.now += EngineHost.frameTime;
			runStarts();
			// A tap fires onClick on each live Button of the tapped object directly, with no
			// raycast, event system or pointer release, unlike a click in Unity.
			if (tapped != null) {
				GameObject go = tapped;
				tapped = null;
				if (go && go.activeInHierarchy) {
					foreach (UI.Button button in go.GetComponents<UI.Button>()) {
						if (button.live) {
							try {
								button.onClick.Invoke();
							} catch (Exception e) {
								Debug.LogException(e);
							}
						}
					}
				}
			}
			while (Time.fixedNow + Time.fixedDeltaTime <= Time.now + 1e-6) {
				Time.fixedNow += Time.fixedDeltaTime;
				Time.inFixedStep = true;
				callAll("FixedUpdate");
				Time.inFixedStep = false;
			}
			callAll("Update");
			runInvokes();
			runCoroutines();
			callAll("LateUpdate");
			while (destroyQueue.Count > 0) {
				Object[] queue = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object obj in queue) {
					if (obj is GameObject) {
						destroyNow((GameObject)obj);
					} else {
						destroyComponent((Component)obj);
					}
				}
			}
			Input.clear();
			compact();
		}

		static void compact() {
			objects.RemoveAll(go => go.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			coroutines.RemoveAll(c => c.finished);
			invokes.RemoveAll(i => i.target.destroyed);
		}

		static void runStarts() {
			while (pendingStarts.Count > 0) {
				Behaviour[] starts = pendingStarts.ToArray();
				pendingStarts.Clear();
				foreach (Behaviour b in starts) {
					if (b.destroyed || b.started || !b.live) {
						continue;
					}
					b.started = true;
					object result = call(b, "Start");
					IEnumerator routine = result as IEnumerator;
					if (routine != null) {
						startCoroutine((MonoBehaviour)b, routine);
					}
				}
			}
		}

		static void callAll(string message) {
			foreach (Behaviour b in behaviours.ToArray()) {
				if (b.live && b.started && !b.destroyed) {
					call(b, message);
				}
			}
		}

		static MethodInfo findMethod(Type type, string name, int parameterCount) {
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name == name && m.GetParameters().Length == parameterCount && !m.IsGenericMethodDefinition) {
						return m;
					}
				}
			}
			return null;
		}

		static MethodInfo message(Type type, string name) {
			Dictionary<string, MethodInfo> methods;
			if (!messageCache.TryGetValue(type, out methods)) {
				methods = new Dictionary<string, MethodInfo>();
				messageCache[type] = methods;
			}
			MethodInfo method;
			if (!methods.TryGetValue(name, out method)) {
				method = typeof(MonoBehaviour).IsAssignableFrom(type) ? findMethod(type, name, 0) : null;
				methods[name] = method;
			}
			return method;
		}

		static object call(Component target, string name) {
			MethodInfo method = message(target.GetType(), name);
			if (method == null) {
				return null;
			}
			return invoke(method, target, null);
		}

		static object invoke(MethodInfo method, object target, object[] args) {
			try {
				return method.Invoke(target, args);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			} catch (ArgumentException e) {
				Debug.LogException(e);
			}
			return null;
		}

		internal static object callByName(MonoBehaviour target, string name, object value) {
			MethodInfo method = findMethod(target.GetType(), name, 1);
			if (method == null || value == null) {
				MethodInfo plain = findMethod(target.GetType(), name, 0);
				if (plain != null) {
					return invoke(plain, target, null);
				}
			}
			if (method == null) {
				return null;
			}
			return invoke(method, target, new object[] { value });
		}

		internal static void sendMessage(GameObject go, string name, object[] args) {
			if (!go.activeInHierarchy) {
				return;
			}
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour target = c as MonoBehaviour;
				if (target == null || target.destroyed) {
					continue;
				}
				MethodInfo method = findMethod(target.GetType(), name, args.Length);
				if (method == null) {
					continue;
				}
				IEnumerator routine = invoke(method, target, args) as IEnumerator;
				if (routine != null) {
					startCoroutine(target, routine);
				}
			}
		}

		static List<GameObject> subtree(GameObject go) {
			List<GameObject> result = new List<GameObject>();
			addSubtree(go, result);
			return result;
		}

		static void addSubtree(GameObject go, List<GameObject> result) {
			result.Add(go);
			foreach (Transform child in go.transform.children.ToArray()) {
				addSubtree(child.gameObject, result);
			}
		}

		internal static void refresh(GameObject go) {
			foreach (GameObject g in subtree(go)) {
				if (g.destroyed) {
					continue;
				}
				if (!g.activeInHierarchy) {
					stopObjectCoroutines(g);
				}
				foreach (Component c in g.components.ToArray()) {
					Behaviour b = c as Behaviour;
					if (b != null) {
						refreshBehaviour(b);
					}
				}
			}
		}

		internal static void refreshComponent(Component component) {
			Behaviour b = component as Behaviour;
			if (b != null) {
				refreshBehaviour(b);
			}
		}

		static void refreshBehaviour(Behaviour b) {
			if (b.destroyed) {
				return;
			}
			if (!b.awoken && b.gameObject.activeInHierarchy) {
				b.awoken = true;
				call(b, "Awake");
			}
			bool shouldLive = b.gameObject.activeInHierarchy && b.enabled && !b.destroyed;
			if (shouldLive == b.live) {
				return;
			}
			b.live = shouldLive;
			AudioSource audio = b as AudioSource;
			if (audio != null) {
				audio.setLive(shouldLive);
			}
			if (shouldLive) {
				call(b, "OnEnable");
				if (!b.started && !pendingStarts.Contains(b)) {
					pendingStarts.Add(b);
				}
			} else {
				call(b, "OnDisable");
			}
		}

		internal static void markDestroy(Object obj) {
			GameObject go = obj as GameObject;
			if (go != null) {
				if (!go.destroyMarked) {
					go.destroyMarked = true;
					destroyQueue.Add(go);
				}
			} else if (obj is Component && !(obj is Transform) && !destroyQueue.Contains(obj)) {
				destroyQueue.Add(obj);
			}
		}

		static void destroyNow(GameObject go) {
			if (go.destroyed) {
				return;
			}
			List<GameObject> all = subtree(go);
			foreach (GameObject g in all) {
				stopObjectCoroutines(g);
				foreach (Component c in g.components.ToArray()) {
					Behaviour b = c as Behaviour;
					if (b != null && b.live) {
						b.live = false;
						call(b, "OnDisable");
					}
				}
			}
			foreach (GameObject g in all) {
				foreach (Component c in g.components.ToArray()) {
					Behaviour b = c as Behaviour;
					if (b != null && b.awoken && !b.destroyed) {
						call(b, "OnDestroy");
					}
				}
			}
			go.transform.detach();
			foreach (GameObject g in all) {
				g.destroyed = true;
				foreach (Component c in g.components) {
					c.destroyed = true;
				}
			}
			invokes.RemoveAll(i => i.target.destroyed);
		}

		static void destroyComponent(Component c) {
			if (c.destroyed) {
				return;
			}
			Behaviour b = c as Behaviour;
			if (b != null) {
				if (b.live) {
					b.live = false;
					call(b, "OnDisable");
				}
				if (b.awoken) {
					call(b, "OnDestroy");
				}
			}
			c.destroyed = true;
			c.gameObject.components.Remove(c);
			coroutines.ForEach(co => {
				if (co.owner == c) {
					co.finished = true;
				}
			});
			invokes.RemoveAll(i => i.target == c);
		}

		internal static GameObject pointed(Vector3 position) {
			if (position.y != pointerY) {
				return null;
			}
			int serial = (int)position.x;
			foreach (GameObject go in objects) {
				if (go.serial == serial && !go.destroyed) {
					return go;
				}
			}
			return null;
		}

		internal static Object instantiate(Object original, Transform parent, Vector3? position, Quaternion? rotation) {
			if (original == null) {
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			Material material = original as Material;
			if (material != null) {
				return new Material(material);
			}
			GameObject source = original as GameObject;
			if (source == null && original is Component) {
				source = ((Component)original).gameObject;
			}
			// Only Materials, GameObjects and Components can be copied, and any other Object
			// throws here, unlike Unity.
			if (source == null) {
				throw new ArgumentException("Instantiate of " + original.GetType().Name + " is not supported");
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = cloneTree(source, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (pair.Key is Component) {
					copyFields((Component)pair.Key, (Component)pair.Value, map);
				}
			}
			foreach (KeyValuePair<Object, Object> pair in map) {
				GameObject g = pair.Key as GameObject;
				if (g != null && g != source) {
					((GameObject)pair.Value).selfActive = g.selfActive;
				}
			}
			if (parent != null) {
				copy.transform.SetParent(parent, position.HasValue);
			}
			if (position.HasValue) {
				copy.transform.position = position.Value;
				copy.transform.rotation = rotation.Value;
			}
			if (source.selfActive) {
				copy.SetActive(true);
			}
			return original is Component ? map[original] : copy;
		}

		static GameObject cloneTree(GameObject source, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(source.name, false);
			copy.tag = source.tag;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components) {
				if (c is Transform || c.destroyed) {
					continue;
				}
				Component clone = (Component)Activator.CreateInstance(c.GetType(), true);
				clone.attach(copy);
				copy.components.Add(clone);
				registerComponent(clone);
				map[c] = clone;
			}
			foreach (Transform child in source.transform.children) {
				if (child.gameObject.destroyed) {
					continue;
				}
				GameObject childCopy = cloneTree(child.gameObject, map);
				childCopy.transform.SetParent(copy.transform, false);
			}
			return copy;
		}

		/// <summary>
		/// Every instance field of the component's own classes is copied, private and
		/// non-serialized ones included, unlike Unity, which copies only serialized fields and
		/// leaves the rest at their initial values.
		/// </summary>
		static void copyFields(Component source, Component target, Dictionary<Object, Object> map) {
			Transform sourceTransform = source as Transform;
			if (sourceTransform != null) {
				Transform targetTransform = (Transform)target;
				targetTransform.localPosition = sourceTransform.localPosition;
				targetTransform.localRotation = sourceTransform.localRotation;
				targetTransform.localScale = sourceTransform.localScale;
				return;
			}
			Behaviour sourceBehaviour = source as Behaviour;
			if (sourceBehaviour != null) {
				((Behaviour)target).m_enabled = sourceBehaviour.m_enabled;
			}
			for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					field.SetValue(target, remap(field.GetValue(source), map));
				}
			}
		}

		/// <summary>
		/// Arrays are copied, but only one-dimensional ones have their items remapped, and a
		/// List&lt;T&gt; is rebuilt with remapped items; any other reference value, such as an
		/// instance of a serializable class, is shared by original and clone, unlike Unity, which
		/// gives the clone its own copy.
		/// </summary>
		static object remap(object value, Dictionary<Object, Object> map) {
			Object obj = value as Object;
			if (!ReferenceEquals(obj, null)) {
				Object mapped;
				return map.TryGetValue(obj, out mapped) ? mapped : value;
			}
			Array array = value as Array;
			if (array != null) {
				Array copy = (Array)array.Clone();
				if (array.Rank == 1) {
					for (int i = 0; i < copy.Length; i++) {
						copy.SetValue(remap(copy.GetValue(i), map), i);
					}
				}
				return copy;
			}
			if (value != null && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>)) {
				IList list = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value) {
					list.Add(remap(item, map));
				}
				return list;
			}
			return value;
		}

		internal static void addInvoke(MonoBehaviour target, string method, float delay, float rate) {
			if (message(target.GetType(), method) == null) {
				Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + method + " couldn't be called.");
				return;
			}
			InvokeEntry entry = new InvokeEntry();
			entry.target = target;
			entry.method = method;
			entry.due = Time.now + delay;
			entry.rate = rate;
			invokes.Add(entry);
		}

		internal static void cancelInvoke(MonoBehaviour target, string method) {
			invokes.RemoveAll(i => i.target == target && (method == null || i.method == method));
		}

		internal static bool isInvoking(MonoBehaviour target, string method) {
			return invokes.Any(i => i.target == target && (method == null || i.method == method));
		}

		static void runInvokes() {
			List<InvokeEntry> due = invokes.Where(i => i.due <= Time.now + 1e-6).OrderBy(i => i.due).ToList();
			foreach (InvokeEntry entry in due) {
				if (!invokes.Contains(entry) || entry.target.destroyed) {
					continue;
				}
				if (entry.rate > 0) {
					entry.due += entry.rate;
				} else {
					invokes.Remove(entry);
				}
				call(entry.target, entry.method);
			}
		}

		internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator routine) {
			if (routine == null) {
				return null;
			}
			if (owner.destroyed || !owner.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine coroutine = new Coroutine(owner, routine);
			coroutines.Add(coroutine);
			step(coroutine);
			return coroutine;
		}

		static void step(Coroutine c) {
			while (!c.finished) {
				IEnumerator top = c.stack.Peek();
				bool moved;
				try {
					moved = top.MoveNext();
				} catch (Exception e) {
					Debug.LogException(e);
					finish(c);
					return;
				}
				if (c.finished) {
					return;
				}
				if (!moved) {
					c.stack.Pop();
					if (c.stack.Count == 0) {
						finish(c);
						return;
					}
					continue;
				}
				object current = top.Current;
				c.resumeFrame = Time.frameCount + 1;
				c.resumeTime = 0;
				WaitForSeconds wait = current as WaitForSeconds;
				Coroutine other = current as Coroutine;
				IEnumerator nested = current as IEnumerator;
				if (wait != null) {
					c.resumeTime = Time.now + wait.seconds;
					return;
				}
				if (other != null) {
					if (other.finished) {
						continue;
					}
					c.waitingOn = other;
					return;
				}
				if (nested != null) {
					c.stack.Push(nested);
					continue;
				}
				// Only WaitForSeconds, a Coroutine and a nested IEnumerator are told apart, and
				// any other yielded value, null included, resumes the next frame after Update,
				// unlike Unity, where for example WaitForFixedUpdate resumes after the next
				// FixedUpdate.
				return;
			}
		}

		static void finish(Coroutine c) {
			if (c.finished) {
				return;
			}
			c.finished = true;
			foreach (Coroutine waiting in coroutines.ToArray()) {
				if (waiting.waitingOn == c && !waiting.finished) {
					waiting.waitingOn = null;
					step(waiting);
				}
			}
		}

		static void runCoroutines() {
			foreach (Coroutine c in coroutines.ToArray()) {
				if (c.finished || c.waitingOn != null || c.owner.destroyed) {
					continue;
				}
				if (Time.frameCount >= c.resumeFrame && Time.now + 1e-6 >= c.resumeTime) {
					step(c);
				}
			}
		}

		static void stopObjectCoroutines(GameObject go) {
			foreach (Coroutine c in coroutines.ToArray()) {
				if (!c.finished && ReferenceEquals(c.owner.gameObject, go)) {
					finish(c);
				}
			}
		}
	}
}
