// Stand-in only: the engine's own side, which Unity does on a phone and this project cannot have.
// The example and the tests use it to register scenes and Resources assets, make prefabs, set the
// screen and platform, touch or press for the next frame, step frames and see whether the game
// quit; the engine stand-in uses it to load scenes, run coroutines and send messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal class Routine
		{
			internal MonoBehaviour owner;
			internal string name;
			internal IEnumerator it;
			internal double at;
			internal int frame;
			internal bool done;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<KeyValuePair<GameObject, double>> doomed = new List<KeyValuePair<GameObject, double>>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static List<Component> waking;
		internal static string pendingLevel;
		internal static double time;
		static int frame;

		public static bool QuitCalled { get; internal set; }
		public static readonly List<string> Sounds = new List<string>();
		public static readonly List<string> Errors = new List<string>();

		public static void AddScene(string name, Action build)
		{
			scenes[name] = build;
		}

		public static void AddResource(string path, GameObject asset)
		{
			asset.asset = asset.kept = true;
			resources[path] = asset;
		}

		// A prefab lies outside the scene: not updated, not found, not touched by physics.
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			go.asset = true;
			return go;
		}

		public static void SetScreen(int width, int height, RuntimePlatform platform)
		{
			Screen.width = width;
			Screen.height = height;
			Application.platform = platform;
		}

		public static List<GameObject> Objects()
		{
			return objects.FindAll(o => o.InScene);
		}

		// A new run: everything but the Resources assets goes, then the scene loads.
		public static void Start(string scene, int seed)
		{
			foreach (GameObject o in objects.ToArray())
				if (!o.Root.asset || !o.Root.kept)
					Kill(o);
			routines.Clear();
			doomed.Clear();
			touching.Clear();
			PlayerPrefs.ints.Clear();
			Sounds.Clear();
			Errors.Clear();
			time = 0;
			Time.timeScale = 1;
			QuitCalled = false;
			pendingLevel = null;
			Random.source = new System.Random(seed);
			Social.Active = null;
			NGUITools.soundVolume = 1;
			Load(scene);
		}

		public static void Touch(float x, float y)
		{
			Input.touched = true;
			Input.touchPosition = new Vector3(x, y);
		}

		public static void Press(KeyCode key)
		{
			Input.key = key;
		}

		public static void Pause(bool paused)
		{
			foreach (Behaviour b in Live())
				Call(b, "OnApplicationPause", paused);
		}

		// One frame: Start, FixedUpdate, Update, the touch's OnClick, physics, coroutines,
		// LateUpdate, destroys, then a level load asked for during the frame.
		public static void Step(float seconds)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			List<Behaviour> live = Live();
			foreach (Behaviour b in live)
				if (!b.started && Alive(b))
				{
					b.started = true;
					Call(b, "Start");
				}
			foreach (string message in new[] { "FixedUpdate", "Update" })
				foreach (Behaviour b in live)
					if (Alive(b))
						Call(b, message);
			RaycastHit hit;
			if (Input.touched && Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
				hit.collider.gameObject.SendMessage("OnClick");
			Physics.Step(touching);
			foreach (Routine r in routines.ToArray())
				if (r.done || r.owner.Gone)
					r.done = true;
				else if (frame > r.frame && time >= r.at && r.owner.gameObject.activeInHierarchy)
					Run(r);
			routines.RemoveAll(r => r.done);
			foreach (Behaviour b in live)
				if (Alive(b))
					Call(b, "LateUpdate");
			foreach (KeyValuePair<GameObject, double> d in doomed.ToArray())
				if (d.Value <= time)
				{
					doomed.Remove(d);
					Kill(d.Key);
				}
			Input.touched = false;
			Input.key = KeyCode.None;
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				Load(level);
			}
		}

		// Every object not kept goes, the scene is built and wired, and only then do its scripts wake.
		static void Load(string scene)
		{
			foreach (GameObject o in objects.ToArray())
				if (!o.Root.kept)
					Kill(o);
			waking = new List<Component>();
			scenes[scene]();
			List<Component> wake = waking;
			waking = null;
			foreach (Component c in wake)
				if (c.go.InScene)
					Call(c, "Awake");
		}

		static void Kill(GameObject o)
		{
			o.transform.SetParent(null);
			foreach (Transform child in o.transform)
				Kill(child.gameObject);
			o.destroyed = true;
			objects.Remove(o);
		}

		static List<Behaviour> Live()
		{
			List<Behaviour> live = new List<Behaviour>();
			foreach (GameObject o in objects.ToArray())
				if (o.InScene)
					foreach (Component c in o.components)
						if (c is MonoBehaviour)
							live.Add((Behaviour)c);
			return live;
		}

		static bool Alive(Behaviour b)
		{
			return !b.Gone && b.go.InScene && b.isActiveAndEnabled;
		}

		internal static List<BoxCollider> Colliders()
		{
			List<BoxCollider> list = new List<BoxCollider>();
			foreach (GameObject o in objects)
				if (o.InScene && o.activeInHierarchy)
					foreach (Component c in o.components)
						if (c is BoxCollider && ((BoxCollider)c).enabled)
							list.Add((BoxCollider)c);
			return list;
		}

		internal static void Wake(Component c)
		{
			if (!(c is MonoBehaviour))
				return;
			if (waking != null)
				waking.Add(c);
			else if (c.go.InScene)
				Call(c, "Awake");
		}

		// A copy with its children and components: public fields copied, references into the
		// copied hierarchy pointed at the copies; then its scripts wake.
		internal static Object Clone(Object original)
		{
			GameObject source = (original as GameObject) ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			Copy(source, null, map).name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component)
					CopyFields(pair.Key, pair.Value, map);
			foreach (Object copy in new List<Object>(map.Values))
				if (copy is Component)
					Wake((Component)copy);
			return map[original];
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.layer = source.layer;
			go.SetActive(source.activeSelf);
			go.transform.SetParent(parent);
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components)
				if (!(c is Transform))
				{
					Component copy = (Component)Activator.CreateInstance(c.GetType());
					go.Attach(copy);
					map[c] = copy;
				}
			foreach (Transform child in source.transform)
				Copy(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// The stand-ins' own state is copied too; the game's scripts' public fields only.
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType) || !(f.IsPublic || t.Assembly == typeof(Host).Assembly))
						continue;
					object value = f.GetValue(from);
					Object mapped;
					if (value is Object && map.TryGetValue((Object)value, out mapped))
						value = mapped;
					f.SetValue(to, value);
				}
		}

		internal static MethodInfo Method(Type type, string name)
		{
			MethodInfo m;
			if (!methods.TryGetValue((type, name), out m))
			{
				for (Type t = type; m == null && t != null; t = t.BaseType)
					m = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly), x => x.Name == name);
				methods[(type, name)] = m;
			}
			return m;
		}

		// A message, as the engine sends one: nothing when the script has no such method, and an
		// exception is logged, not thrown.
		internal static void Call(Component target, string name, params object[] args)
		{
			MethodInfo m = Method(target.GetType(), name);
			if (m == null)
				return;
			try
			{
				m.Invoke(target, m.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
		}

		internal static void Send(GameObject go, string name, object arg)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour)
					Call(c, name, arg);
		}

		internal static void Begin(Routine r)
		{
			routines.Add(r);
			Run(r);
		}

		static void Run(Routine r)
		{
			r.frame = frame;
			try
			{
				r.done = !r.it.MoveNext();
			}
			catch (Exception e)
			{
				r.done = true;
				Debug.LogError(e);
			}
			if (!r.done)
				r.at = time + (r.it.Current is WaitForSeconds ? ((WaitForSeconds)r.it.Current).seconds : 0);
		}
	}
}
