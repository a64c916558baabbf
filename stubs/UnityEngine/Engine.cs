// Stand-in for the Unity engine's player loop: the scene's object list, Awake/OnEnable/Start, the
// frame order, messages found by name by reflection, coroutines, destroys, Instantiate and level
// loads. The start program (player/) registers a builder per scene name and calls Step once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> s_objects = new List<GameObject>();
		static List<MonoBehaviour> s_pending = new List<MonoBehaviour>();
		static int s_deferDepth;
		static readonly List<KeyValuePair<Object, float>> s_destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
		static readonly List<string> s_sceneOrder = new List<string>();
		static string s_pendingLevel;
		/// <summary>The last frame that runs before the pending load: an async load lets one whole frame run first.</summary>
		static int s_pendingAfterFrame;
		
		/// <summary>Where Debug.Log, OpenURL, level loads and the like print.</summary>
		public static TextWriter Out = Console.Out;
		public static int frameCount { get; private set; }
		public static bool quitRequested { get; internal set; }

		// ---- the host's side ----
		public static void RegisterScene(string name, Action builder)
		{
			if (!s_scenes.ContainsKey(name)) s_sceneOrder.Add(name);
			s_scenes[name] = builder;
		}
		/// <summary>Marks a GameObject as an asset (a prefab): in no scene until instantiated.</summary>
		public static GameObject MakeAsset(GameObject go) { go.m_isAsset = true; return go; }
		public static IEnumerable<GameObject> SceneObjects()
		{
			foreach (GameObject go in s_objects.ToArray())
				if (!go.m_destroyed && !go.IsAsset) yield return go;
		}
		/// <summary>Loads the first scene of a run at once; as in Unity, it gets no OnLevelWasLoaded.</summary>
		public static void LoadLevelNow(string name) { s_pendingLevel = name; DoPendingLoad(false); }
		/// <summary>Clears every object, scene and queue: a fresh engine (tests run several games in one process).</summary>
		public static void Reset()
		{
			foreach (GameObject go in s_objects.ToArray()) { go.m_destroyed = true; foreach (Component c in go.m_components) c.m_destroyed = true; }
			s_objects.Clear(); s_pending.Clear(); s_destroyQueue.Clear(); s_coroutines.Clear();
			s_scenes.Clear(); s_sceneOrder.Clear();
			s_pendingLevel = null; s_deferDepth = 0; quitRequested = false; frameCount = 0;
			Time.Reset(); Input.Reset(); GUI.Reset(); Physics.Reset();
			Application.loadedLevelName = ""; Application.loadedLevel = -1;
		}

		/// <summary>One frame, in Unity's order.</summary>
		public static void Step()
		{
			frameCount++;
			DoPendingLoad(true);
			Time.Advance();
			Input.BeginFrame();
			CallStarts();
			// Since a frame is one Step times timeScale, FixedUpdate and the physics step run
			// exactly once per frame whenever time moves. Unity runs them as often as
			// fixedDeltaTime fits into the scaled time elapsed: every other frame at a timeScale
			// of 0.5, twice a frame at 2.
			if (Time.deltaTime > 0)
			{
				Broadcast("FixedUpdate", false);
				Physics.Step();
			}
			Broadcast("Update", false);
			RunCoroutines();
			AdvanceEngineParts();
			Broadcast("LateUpdate", false);
			GUI.BeginFrame();
			// OnGUI runs once per frame here. Unity calls it once per GUI event, usually a layout
			// and a repaint event each frame plus one more for each input event.
			Broadcast("OnGUI", true);
			DrawGuiTexts();
			GUI.EndFrame();
			ProcessDestroys();
		}

		// ---- level loads ----
		internal static void RequestLoad(string name, bool async = false)
		{
			s_pendingLevel = name;
			s_pendingAfterFrame = frameCount + (async ? 1 : 0);
			Application.isLoadingLevel = true;
		}
		internal static void RequestLoad(int index)
		{
			if (index >= 0 && index < s_sceneOrder.Count) RequestLoad(s_sceneOrder[index]);
			else Out.WriteLine("No scene number " + index);
		}
		static void DoPendingLoad(bool notify)
		{
			string name = s_pendingLevel;
			if (name == null || notify && frameCount <= s_pendingAfterFrame) return;
			s_pendingLevel = null;
			Application.isLoadingLevel = false;
			Action builder;
			if (!s_scenes.TryGetValue(name, out builder))
			{
				Out.WriteLine("No scene named " + name);
				return;
			}
			foreach (GameObject go in SceneObjects())
				if (go.transform.m_parent == null && !go.m_dontDestroy) DestroyNow(go);
			Application.loadedLevelName = name;
			Application.loadedLevel = s_sceneOrder.IndexOf(name);
			Out.WriteLine("Level loaded: " + name);
			s_deferDepth++;
			try { builder(); }
			finally { s_deferDepth--; }
			FlushPending();
			ProcessDestroys();
			if (notify)
				foreach (GameObject go in SceneObjects())
					SendMessage(go, "OnLevelWasLoaded", Application.loadedLevel);
		}

		/// <summary>Animations, audio and renderer visibility advance once a frame.</summary>
		static void AdvanceEngineParts()
		{
			Camera cam = Camera.main;
			foreach (GameObject go in SceneObjects())
			{
				if (!go.m_active) continue;
				foreach (Component c in go.m_components.ToArray())
				{
					if (c.m_destroyed) continue;
					if (c is Animation) ((Animation)c).Tick(Time.deltaTime);
					else if (c is AudioSource) ((AudioSource)c).Tick(Time.Step);
					else if (c is Renderer)
					{
						Renderer r = (Renderer)c;
						// Visibility is tested against Camera.main alone. In Unity a renderer
						// counts as visible when any camera sees it, the Editor's scene view
						// included.
						bool visible = r.IsVisibleTo(cam);
						if (visible != r.m_wasVisible) SendMessage(go, visible ? "OnBecameVisible" : "OnBecameInvisible", null);
						r.m_wasVisible = visible;
					}
				}
			}
		}
		static void DrawGuiTexts()
		{
			foreach (GameObject go in SceneObjects())
			{
				GUIText text = go.m_active ? go.GetComponent<GUIText>() : null;
				if (text == null || !text.enabled) continue;
				Vector3 p = go.transform.position;
				GUI.RecordText(new Rect(p.x * Screen.width + text.pixelOffset.x, (1 - p.y) * Screen.height - text.pixelOffset.y, 0, 0), text.text, text.material.color.a);
			}
		}
		/// <summary>An animation event: its message, with the parameter the receiver takes.</summary>
		internal static void SendEvent(GameObject go, AnimationEvent e)
		{
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_destroyed) continue;
				MethodInfo m = FindMethod(mb.GetType(), e.functionName);
				if (m == null) continue;
				ParameterInfo[] ps = m.GetParameters();
				object arg = null;
				if (ps.Length == 1)
				{
					Type t = ps[0].ParameterType;
					arg = t == typeof(int) ? (object)e.intParameter : t == typeof(float) ? (object)e.floatParameter
						: t == typeof(string) ? (object)e.stringParameter : t == typeof(AnimationEvent) ? (object)e : e.objectReferenceParameter;
				}
				Call(mb, e.functionName, arg, ps.Length == 1);
			}
		}

		// ---- lifetime ----
		internal static void Register(GameObject go) { s_objects.Add(go); }

		static bool InScene(Component c) { return !c.m_destroyed && !c.gameObject.m_destroyed && !c.gameObject.IsAsset; }

		internal static void OnComponentAdded(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			if (s_deferDepth > 0) { s_pending.Add(mb); return; }
			Wake(mb);
		}
		static void Wake(MonoBehaviour mb)
		{
			if (!InScene(mb) || !mb.gameObject.m_active) return;
			if (!mb.m_awoken) { mb.m_awoken = true; Call(mb, "Awake", null, false); }
			Enable(mb);
		}
		static void Enable(MonoBehaviour mb)
		{
			if (!InScene(mb) || !mb.gameObject.m_active || !mb.m_awoken || !mb.enabled || mb.m_onEnabled) return;
			mb.m_onEnabled = true;
			Call(mb, "OnEnable", null, false);
		}
		static void Disable(MonoBehaviour mb)
		{
			if (!mb.m_onEnabled) return;
			mb.m_onEnabled = false;
			Call(mb, "OnDisable", null, false);
		}
		static void FlushPending()
		{
			if (s_pending.Count == 0) return;
			List<MonoBehaviour> list = s_pending;
			s_pending = new List<MonoBehaviour>();
			foreach (MonoBehaviour mb in list)
				if (InScene(mb) && mb.gameObject.m_active && !mb.m_awoken) { mb.m_awoken = true; Call(mb, "Awake", null, false); }
			foreach (MonoBehaviour mb in list) Enable(mb);
		}
		internal static void OnActivated(GameObject go)
		{
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null) continue;
				if (s_deferDepth > 0) s_pending.Add(mb); else Wake(mb);
			}
		}
		internal static void OnDeactivated(GameObject go)
		{
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null) continue;
				Disable(mb);
				StopCoroutines(mb);
			}
		}
		internal static void OnEnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null) return;
			if (b.enabled) Enable(mb); else Disable(mb);
		}

		internal static void ScheduleDestroy(Object obj, float t)
		{
			s_destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}
		static void ProcessDestroys()
		{
			foreach (KeyValuePair<Object, float> item in s_destroyQueue.ToArray())
			{
				if (item.Value > Time.time + 1e-5f) continue;
				s_destroyQueue.Remove(item);
				DestroyNow(item.Key);
			}
		}
		internal static void DestroyNow(Object obj)
		{
			if (obj.m_destroyed) return;
			GameObject go = obj as GameObject;
			// A Transform passed here skips the component branch below and is only flagged as
			// destroyed, staying in its GameObject's component list. Unity refuses to destroy a
			// Transform and logs an error instead.
			Component comp = obj as Component;
			if (go != null)
			{
				foreach (Transform child in go.transform.m_children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.m_components.ToArray()) DestroyComponent(c);
				if (go.transform.m_parent != null) go.transform.m_parent.m_children.Remove(go.transform);
				go.m_destroyed = true;
				s_objects.Remove(go);
			}
			else if (comp != null && !(comp is Transform))
			{
				DestroyComponent(comp);
				comp.gameObject.m_components.Remove(comp);
			}
			else obj.m_destroyed = true;
		}
		static void DestroyComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				Disable(mb);
				StopCoroutines(mb);
				if (mb.m_awoken) Call(mb, "OnDestroy", null, false);
			}
			c.m_destroyed = true;
		}

		// ---- messages ----
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		internal static MethodInfo FindMethod(Type type, string name)
		{
			Dictionary<string, MethodInfo> cache;
			if (!s_methods.TryGetValue(type, out cache)) s_methods[type] = cache = new Dictionary<string, MethodInfo>();
			MethodInfo found;
			if (cache.TryGetValue(name, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod) { found = m; if (m.GetParameters().Length == 0) break; }
			cache[name] = found;
			return found;
		}
		/// <summary>Calls a message on one script; a message returning IEnumerator starts as a coroutine.</summary>
		internal static object Call(MonoBehaviour mb, string name, object arg, bool hasArg)
		{
			MethodInfo m = FindMethod(mb.GetType(), name);
			if (m == null) return null;
			object result = Invoke(mb, m, arg);
			IEnumerator routine = result as IEnumerator;
			return routine != null ? StartCoroutine(mb, routine) : result;
		}
		static object Invoke(MonoBehaviour mb, MethodInfo m, object arg)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new object[] { Convert(arg, ps[0].ParameterType) };
			try { return m.Invoke(mb, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException, mb, m.Name); return null; }
		}
		static object Convert(object arg, Type type)
		{
			if (arg == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type.IsInstanceOfType(arg)) return arg;
			try { return System.Convert.ChangeType(arg, type); } catch { return type.IsValueType ? Activator.CreateInstance(type) : null; }
		}
		internal static void LogException(Exception e, Object where, string method)
		{
			string at = "";
			if (e.StackTrace != null) foreach (string line in e.StackTrace.Split('\n')) if (line.Contains(" in ")) { at = line.Trim(); break; }
			Out.WriteLine("Exception in " + where.GetType().Name + "." + method + ": " + e.GetType().Name + ": " + e.Message + " " + at);
		}
		internal static bool SendMessage(GameObject go, string name, object value)
		{
			bool found = false;
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_destroyed) continue;
				MethodInfo m = FindMethod(mb.GetType(), name);
				if (m == null) continue;
				found = true;
				Call(mb, name, value, true);
			}
			return found;
		}
		/// <summary>Sends a frame message to every enabled script of every active object.</summary>
		static void Broadcast(string name, bool gui)
		{
			foreach (GameObject go in SceneObjects())
			{
				if (!go.m_active) continue;
				foreach (Component c in go.m_components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.m_destroyed || !mb.enabled || !mb.m_started || !go.m_active || go.m_destroyed) continue;
					MethodInfo m = FindMethod(mb.GetType(), name);
					if (m == null) continue;
					if (gui) GUI.BeginScript();
					Call(mb, name, null, false);
					if (gui) GUI.EndScript();
				}
			}
		}
		static void CallStarts()
		{
			foreach (GameObject go in SceneObjects())
			{
				if (!go.m_active) continue;
				foreach (Component c in go.m_components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.m_destroyed || !mb.enabled || !mb.m_awoken || mb.m_started || !go.m_active) continue;
					mb.m_started = true;
					Call(mb, "Start", null, false);
				}
			}
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { m_routine = routine, m_owner = owner };
			Resume(co);
			if (!co.m_done) s_coroutines.Add(co);
			return co;
		}
		static void Resume(Coroutine co)
		{
			bool more;
			try { more = co.m_routine.MoveNext(); }
			catch (Exception e) { LogException(e, co.m_owner, "coroutine"); more = false; }
			if (!more) { co.m_done = true; return; }
			object y = co.m_routine.Current;
			co.m_waitingFor = null;
			co.m_wakeTime = 0;
			// Only WaitForSeconds, a Coroutine, an IEnumerator and, in RunCoroutines, a WWW make
			// the routine wait. Null or any other yielded value resumes it in the next frame's
			// coroutine pass after Update. Unity resumes WaitForEndOfFrame at the end of the same
			// frame and WaitForFixedUpdate after the next physics step.
			if (y is WaitForSeconds) co.m_wakeTime = Time.time + ((WaitForSeconds)y).m_seconds;
			else if (y is Coroutine) co.m_waitingFor = (Coroutine)y;
			else if (y is IEnumerator) co.m_waitingFor = StartCoroutine(co.m_owner, (IEnumerator)y);
			co.m_wait = y;
		}
		static void RunCoroutines()
		{
			foreach (Coroutine co in s_coroutines.ToArray())
			{
				if (co.m_done || co.m_owner.m_destroyed) { co.m_done = true; s_coroutines.Remove(co); continue; }
				if (co.m_waitingFor != null && !co.m_waitingFor.m_done) continue;
				if (co.m_wait is WaitForSeconds && Time.time + 1e-5f < co.m_wakeTime) continue;
				if (co.m_wait is WWW && !((WWW)co.m_wait).isDone) continue;
				Resume(co);
				if (co.m_done) s_coroutines.Remove(co);
			}
		}
		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in s_coroutines.ToArray())
				if (co.m_owner == owner) { co.m_done = true; s_coroutines.Remove(co); }
		}
		internal static IEnumerator InvokeLater(MonoBehaviour mb, string name, float delay)
		{
			yield return new WaitForSeconds(delay);
			Call(mb, name, null, false);
		}

		// ---- Instantiate ----
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>();
			s_deferDepth++;
			GameObject clone;
			try
			{
				clone = CloneTree(src, map);
				foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
				{
					Component from = pair.Key as Component;
					if (from != null) Clone.CopyComponent(from, (Component)pair.Value, map);
				}
				clone.name = src.name + "(Clone)";
				if (position.HasValue) clone.transform.position = position.Value;
				if (rotation.HasValue) clone.transform.rotation = rotation.Value;
			}
			finally { s_deferDepth--; }
			if (s_deferDepth == 0) FlushPending();
			return (Object)map[original];
		}
		static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(src.name);
			map[src] = go;
			map[src.transform] = go.transform;
			go.tag = src.tag;
			go.layer = src.layer;
			go.m_active = src.m_active;
			foreach (Component c in src.m_components)
			{
				if (c is Transform || c.m_destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.m_gameObject = go;
				go.m_components.Add(copy);
				map[c] = copy;
				OnComponentAdded(copy);
			}
			foreach (Transform child in src.transform.m_children)
			{
				GameObject childClone = CloneTree(child.gameObject, map);
				childClone.transform.m_parent = go.transform;
				go.transform.m_children.Add(childClone.transform);
			}
			return go;
		}

		internal static void FillSerializedFields(Component c)
		{
			if (c.GetType().Assembly != typeof(Engine).Assembly) Clone.Fill(c, 0);
		}
	}
}
