// The host of the engine stand-in (not Unity's API). It serves the console Player and the tests alike:
// it loads scenes, runs frames and sends the scripts their messages, takes the host's input, and
// describes the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Timer { internal MonoBehaviour owner; internal string method; internal float due, rate; }

		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<Timer> timers = new List<Timer>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static List<KeyValuePair<string, string>> buildScenes;
		internal static List<string> guiLabels = new List<string>(), oneShots = new List<string>();
		internal static string guiPress;
		internal static int frameCount;
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static List<KeyValuePair<FieldInfo, object>> statics;
		static HashSet<string> touching = new HashSet<string>();

		/// <summary>Every line the game logged since the start.</summary>
		public static readonly List<string> Log = new List<string>();
		/// <summary>Every exception thrown by a script's message since the start.</summary>
		public static readonly List<string> Errors = new List<string>();
		/// <summary>Whether Debug.Log also writes to standard output.</summary>
		public static bool Echo = true;
		public static bool HasQuit { get { return Application.quit; } }
		public static int Vibrations { get { return Handheld.vibrations; } }
		public static IList<string> Sounds { get { return oneShots; } }

		internal static void Write(string line)
		{
			Log.Add(line);
			if (Echo) Console.WriteLine(line);
		}

		internal static void LogException(Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Errors.Add(e.ToString());
			Write(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		/// <summary>Resets the engine and the game's static state (not the SystemInfo the host set), opens
		/// the prefs file and loads the first build scene (or the one named). The device language comes
		/// from LANG unless given.</summary>
		public static void Start(string prefsFile, string scene = null, RuntimePlatform platform = RuntimePlatform.WindowsEditor, string lang = null)
		{
			Clear();
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			Application.platform = platform;
			Application.systemLanguage = Language(lang ?? Environment.GetEnvironmentVariable("LANG") ?? "");
			PlayerPrefs.Open(prefsFile);
			Application.LoadLevel(scene ?? buildScenes[0].Key);
			LoadPending();
		}

		static SystemLanguage Language(string lang)
		{
			string[] codes = { "ar", "zh", "en", "fr", "de", "it", "ja", "ko", "pl", "pt", "ru", "es", "sv", "th" };
			int i = Array.IndexOf(codes, lang.Length >= 2 ? lang.Substring(0, 2).ToLowerInvariant() : "");
			if (i == 1) return Array.IndexOf(new[] { "TW", "HK", "MO" }, lang.Length >= 5 ? lang.Substring(3, 2).ToUpperInvariant() : "") < 0 ? SystemLanguage.ChineseSimplified : SystemLanguage.ChineseTraditional;
			return i < 0 ? SystemLanguage.English : (SystemLanguage)i;
		}

		/// <summary>Forgets every object, timer, input and setting, and puts the game's static fields
		/// back to the values they had before the first start.</summary>
		public static void Reset()
		{
			Clear();
			SystemInfo.deviceType = DeviceType.Desktop; SystemInfo.graphicsDeviceVendor = "NVIDIA Corporation"; SystemInfo.graphicsDeviceName = "NVIDIA GeForce GTX 1060";
		}

		// Everything but the device the host describes (SystemInfo).
		static void Clear()
		{
			if (statics == null) statics = Snapshot();
			foreach (KeyValuePair<FieldInfo, object> s in statics) s.Key.SetValue(null, Duplicate(s.Value));
			roots.Clear(); timers.Clear(); routines.Clear(); destroys.Clear(); guiLabels.Clear(); oneShots.Clear(); touching.Clear();
			Log.Clear(); Errors.Clear();
			Resources.loaded.Clear(); SceneText.placeholders.Clear();
			Input.held.Clear(); Input.down.Clear(); Input.touches.Clear(); Input.fire = Input.fireDown = Input.fireUp = false; Input.mousePosition = Vector3.zero;
			Time.timeScale = 1; Time.time = Time.timeSinceLevelLoad = 0; frameCount = 0; guiPress = null;
			Application.quit = false; Application.levelToLoad = null; Application.loadedLevelName = null;
			PlayerPrefs.values.Clear(); PlayerPrefs.file = null;
			Random.source = new System.Random(1);
			RenderSettings.fog = true; QualitySettings.level = 1; Screen.sleepTimeout = 0; Handheld.activityIndicator = false; Handheld.vibrations = 0;
			buildScenes = new List<KeyValuePair<string, string>>();
			foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Scenes", "BuildSettings.txt")))
			{
				string[] parts = line.Trim().Split('=');
				if (parts[0].Length > 0 && !parts[0].StartsWith("#")) buildScenes.Add(new KeyValuePair<string, string>(parts[0], parts[parts.Length - 1]));
			}
		}

		static List<KeyValuePair<FieldInfo, object>> Snapshot()
		{
			foreach (string name in new[] { "Assembly-CSharp", "Plugins" })
				try { Assembly.Load(name); } catch (IOException) { }
			List<KeyValuePair<FieldInfo, object>> list = new List<KeyValuePair<FieldInfo, object>>();
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (a == typeof(Engine).Assembly || !a.GetReferencedAssemblies().Any(r => r.Name == "UnityEngine")) continue;
				foreach (Type t in a.GetTypes())
				{
					if (t.ContainsGenericParameters) continue;
					RuntimeHelpers.RunClassConstructor(t.TypeHandle);
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsInitOnly && !f.IsLiteral) list.Add(new KeyValuePair<FieldInfo, object>(f, Duplicate(f.GetValue(null))));
				}
			}
			return list;
		}

		static object Duplicate(object value)
		{
			if (value is Array) return ((Array)value).Clone();
			if (value is ICollection) return Activator.CreateInstance(value.GetType(), value);
			return value;
		}

		// ---- objects and messages ----

		internal static IEnumerable<GameObject> Objects()
		{
			Stack<Transform> stack = new Stack<Transform>();
			for (int i = roots.Count - 1; i >= 0; i--) stack.Push(roots[i].transform);
			while (stack.Count > 0)
			{
				Transform t = stack.Pop();
				if (t.destroyed || !t.gameObject.active) continue;
				yield return t.gameObject;
				for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
			}
		}

		internal static List<Component> Components(Type type)
		{
			List<Component> list = new List<Component>();
			foreach (GameObject go in Objects().ToList())
				foreach (Component c in go.components)
					if (!c.destroyed && type.IsInstanceOfType(c)) list.Add(c);
			return list;
		}

		static List<MonoBehaviour> Scripts() { return Components(typeof(MonoBehaviour)).Cast<MonoBehaviour>().ToList(); }
		static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		internal static MethodInfo Method(Type type, string name, bool takesOne)
		{
			string key = type.FullName + "." + name + takesOne;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				MethodInfo[] all = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name).ToArray();
				found = all.FirstOrDefault(m => m.GetParameters().Length == (takesOne ? 1 : 0)) ?? all.FirstOrDefault(m => m.GetParameters().Length <= 1);
			}
			return methods[key] = found;
		}

		internal static object Call(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (Exception e) { LogException(e); return null; }
		}

		static object Send(MonoBehaviour b, string name, params object[] args)
		{
			MethodInfo m = Method(b.GetType(), name, args.Length == 1);
			return m == null ? null : Call(b, m, m.GetParameters().Length == 0 ? null : args);
		}

		internal static void Awake(MonoBehaviour b)
		{
			if (b == null || b.awoken) return;
			b.awoken = true;
			Send(b, "Awake");
		}

		internal static void AwakeTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) Awake(c as MonoBehaviour);
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.active) AwakeTree(child.gameObject);
		}

		// ---- frames ----

		/// <summary>Runs one frame: Start, FixedUpdate, triggers, Update, animations, timers and
		/// coroutines, OnGUI, then destroys and a scene load.</summary>
		public static void Frame()
		{
			frameCount++;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			for (int pass = 0; pass < 10; pass++)
			{
				List<MonoBehaviour> waiting = Scripts().FindAll(b => !b.started && Runs(b));
				if (waiting.Count == 0) break;
				foreach (MonoBehaviour b in waiting)
				{
					if (b.started || !Runs(b)) continue;
					b.started = true;
					IEnumerator routine = Send(b, "Start") as IEnumerator;
					if (routine != null) b.StartCoroutine(routine);
				}
			}
			// FixedUpdate runs exactly once per frame, after Start and before Update, whereas
			// Unity may run it zero or more times per frame to keep a fixed timestep.
			foreach (MonoBehaviour b in Scripts()) if (b.started && Runs(b)) Send(b, "FixedUpdate");
			Triggers();
			// No LateUpdate message follows Update here, unlike Unity.
			foreach (MonoBehaviour b in Scripts()) if (b.started && Runs(b)) Send(b, "Update");
			foreach (Animation a in Components(typeof(Animation))) if (a.enabled) a.Advance(Time.deltaTime);
			foreach (Animator a in Components(typeof(Animator))) if (a.enabled && a) a.Advance(Time.deltaTime);
			foreach (Timer t in timers.ToArray())
			{
				if (!t.owner) timers.Remove(t);
				else if (Time.time >= t.due - 0.0001f)
				{
					if (t.rate < 0) timers.Remove(t); else t.due += Math.Max(t.rate, Time.FrameTime);
					Send(t.owner, t.method);
				}
			}
			foreach (Coroutine c in routines.ToArray()) c.Resume();
			routines.RemoveAll(c => c.done);
			guiLabels.Clear();
			// OnGUI is sent once per frame, while Unity calls it several times per frame, once for
			// each GUI event such as layout and repaint.
			foreach (MonoBehaviour b in Scripts()) if (b.started && Runs(b)) Send(b, "OnGUI");
			guiPress = null;
			foreach (KeyValuePair<Object, float> d in destroys.ToArray())
				if (Time.time >= d.Value - 0.0001f) { destroys.Remove(d); DestroyNow(d.Key); }
			LoadPending();
			Input.EndFrame();
		}

		static void DestroyNow(Object obj)
		{
			if (!obj) return;
			GameObject go = obj as GameObject;
			// No OnDestroy message is sent for a destroyed object or component, unlike Unity.
			if (go == null) { Component c = (Component)obj; c.destroyed = true; c.gameObject.components.Remove(c); return; }
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform); else roots.Remove(go);
			foreach (GameObject child in Tree(go)) { child.destroyed = true; foreach (Component c in child.components) c.destroyed = true; }
		}

		internal static List<GameObject> Tree(GameObject go)
		{
			List<GameObject> list = new List<GameObject> { go };
			foreach (Transform child in go.transform.children) list.AddRange(Tree(child.gameObject));
			return list;
		}

		static void LoadPending()
		{
			string name = Application.levelToLoad;
			if (name == null) return;
			Application.levelToLoad = null;
			int index = buildScenes.FindIndex(s => s.Key == name);
			if (index < 0) { Write("Level '" + name + "' is not in BuildSettings.txt"); return; }
			foreach (GameObject root in roots.ToArray()) if (!root.kept) DestroyNow(root);
			List<GameObject> built = SceneText.Build(Path.Combine(AppContext.BaseDirectory, "Scenes", buildScenes[index].Value + ".scene"), true);
			roots.AddRange(built);
			Application.loadedLevelName = name;
			Time.timeSinceLevelLoad = 0;
			foreach (GameObject go in built) if (go.active) AwakeTree(go);
			foreach (MonoBehaviour b in Scripts()) if (Runs(b)) Send(b, "OnLevelWasLoaded", index);
		}

		/// <summary>
		/// Only OnTriggerEnter is sent, once for each pair when contact begins, and only when a
		/// Rigidbody's own non-trigger collider meets a trigger outside its tree. Unity also sends
		/// OnTriggerStay and OnTriggerExit, and fires when either side has a Rigidbody.
		/// </summary>
		static void Triggers()
		{
			HashSet<string> now = new HashSet<string>();
			List<Collider> colliders = Physics.Colliders();
			foreach (Rigidbody body in Components(typeof(Rigidbody)))
			{
				List<GameObject> tree = Tree(body.gameObject);
				foreach (Collider own in colliders.FindAll(c => !c.isTrigger && tree.Contains(c.gameObject) && c.bounds.size != Vector3.zero))
					foreach (Collider trigger in colliders.FindAll(c => c.isTrigger && !tree.Contains(c.gameObject)))
					{
						if (!own || !trigger || !trigger.enabled || !Physics.Overlap(own.bounds, trigger.bounds)) continue;
						string key = own.GetHashCode() + ":" + trigger.GetHashCode();
						now.Add(key);
						if (touching.Contains(key)) continue;
						foreach (Component c in trigger.gameObject.components.ToArray()) if (c is MonoBehaviour && Runs((MonoBehaviour)c)) Send((MonoBehaviour)c, "OnTriggerEnter", own);
						foreach (Component c in body.gameObject.components.ToArray()) if (c is MonoBehaviour && Runs((MonoBehaviour)c)) Send((MonoBehaviour)c, "OnTriggerEnter", trigger);
					}
			}
			touching = now;
		}

		// ---- the host's input ----

		public static void RunFrames(int count) { for (int i = 0; i < count && !HasQuit; i++) Frame(); }
		public static void Wait(float seconds) { RunFrames((int)Math.Round(seconds * 60)); }

		static Vector3 ScreenPoint(string path)
		{
			GameObject go = GameObject.Find(path);
			if (go == null) throw new ArgumentException("no active object " + path);
			GameObject gui = GameObject.Find("GUI Camera");
			Camera cam = gui != null ? gui.camera : (Camera)Components(typeof(Camera)).FirstOrDefault();
			return cam.WorldToScreenPoint(go.collider ? go.collider.bounds.center : go.transform.position);
		}

		/// <summary>The mouse over the object as the GUI camera sees it, Fire1 down for a frame, then up.</summary>
		public static void Click(string path) { Press(ScreenPoint(path)); }
		/// <summary>Fire1 down, then up, over nothing.</summary>
		public static void Tap() { Press(new Vector3(1, 1, 0)); }

		static void Press(Vector3 at)
		{
			Input.mousePosition = at;
			Input.fire = Input.fireDown = true;
			Frame();
			Input.fire = false;
			Input.fireUp = true;
			Frame();
		}

		/// <summary>One finger on the object for that long: Began, Stationary, then Ended.</summary>
		public static void Touch(string path, float seconds)
		{
			Vector3 at = ScreenPoint(path);
			int frames = Math.Max(2, (int)Math.Round(seconds * 60));
			for (int i = 0; i < frames && !HasQuit; i++)
			{
				Input.touches.Clear();
				Input.touches.Add(new Touch { position = at, phase = i == 0 ? TouchPhase.Began : i == frames - 1 ? TouchPhase.Ended : TouchPhase.Stationary });
				Frame();
			}
			Input.touches.Clear();
		}

		public static void Key(KeyCode key) { Hold(key); Frame(); Release(key); }
		public static void Hold(KeyCode key) { Input.held.Add(key); Input.down.Add(key); }
		public static void Release(KeyCode key) { Input.held.Remove(key); }

		public static void Move(string path, float x, float y, float z)
		{
			GameObject go = GameObject.Find(path);
			if (go == null) throw new ArgumentException("no active object " + path);
			go.transform.position = new Vector3(x, y, z);
		}

		/// <summary>The application loses focus (true) or gets it back (false).</summary>
		public static void Pause(bool paused) { foreach (MonoBehaviour b in Scripts()) if (Runs(b)) Send(b, "OnApplicationPause", paused); }

		/// <summary>Presses the OnGUI button with that label in the next frame, then runs one more so
		/// that the labels show the result; false when no button had that label.</summary>
		public static bool Gui(string label)
		{
			guiPress = label;
			Frame();
			bool found = guiLabels.Contains("[" + label + "]");
			Frame();
			return found;
		}

		/// <summary>Ends the run as the player does: the prefs are written.</summary>
		public static void Stop() { PlayerPrefs.Save(); }

		/// <summary>The loaded scene and what the screen shows.</summary>
		public static string Show()
		{
			StringBuilder s = new StringBuilder();
			s.AppendLine("scene: " + Application.loadedLevelName + string.Format(CultureInfo.InvariantCulture, "  time: {0:0.00}  timeScale: {1}  quality: {2}  fog: {3}", Time.time, Time.timeScale, QualitySettings.level, RenderSettings.fog));
			foreach (GameObject go in Objects())
			{
				s.Append(PathOf(go));
				TextMesh text = go.GetComponent<TextMesh>();
				SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
				Renderer renderer = go.renderer;
				if (text != null) s.Append(" \"" + (text.text ?? "").Replace("\n", "\\n") + "\"" + (text.color != Color.white ? " color=" + text.color : "") + (text.font ? " font=" + text.font.name : ""));
				if (sprite != null) s.Append(" sprite=" + (sprite.sprite ? sprite.sprite.name : "none"));
				if (renderer != null && !renderer.enabled) s.Append(" hidden");
				if (renderer != null && renderer.material && renderer.material.textureOffset.x != 0) s.Append(" offset=" + renderer.material.textureOffset);
				WheelCollider wheel = go.GetComponent<WheelCollider>();
				if (wheel != null && (wheel.motorTorque != 0 || wheel.brakeTorque != 0)) s.Append(string.Format(CultureInfo.InvariantCulture, " motorTorque={0} brakeTorque={1}", wheel.motorTorque, wheel.brakeTorque));
				if (go.rigidbody != null && go.rigidbody.torque != Vector3.zero) s.Append(" torque=" + go.rigidbody.torque);
				if (go.transform.localScale != Vector3.one) s.Append(" scale=" + go.transform.localScale);
				if (go.transform.localEulerAngles != Vector3.zero) s.Append(" rotation=" + go.transform.localEulerAngles);
				foreach (Behaviour b in go.components.OfType<Behaviour>()) if (!b.enabled) s.Append(" " + b.GetType().Name + ":off");
				s.AppendLine();
			}
			foreach (string label in guiLabels) s.AppendLine("gui: " + label);
			foreach (AudioSource a in Components(typeof(AudioSource)))
				if (a.isPlaying && a.clip) s.AppendLine((a.loop ? "playing: " : "sound: ") + a.clip.name + string.Format(CultureInfo.InvariantCulture, " volume {0:0.##}", a.volume));
			if (oneShots.Count > 0) s.AppendLine("last sound: " + oneShots[oneShots.Count - 1]);
			if (Handheld.activityIndicator) s.AppendLine("activity indicator");
			if (HasQuit) s.AppendLine("quit");
			return s.ToString();
		}

		static string PathOf(GameObject go) { return go.transform.parent != null ? PathOf(go.transform.parent.gameObject) + "/" + go.name : go.name; }
	}
}
