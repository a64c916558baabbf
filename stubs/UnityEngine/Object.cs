// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour.
// Plain C# objects kept in one scene list; messages are found by name by reflection (see Engine.cs).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string m_name = "";
		internal bool m_destroyed;
		static int s_nextId;
		readonly int m_id = ++s_nextId;

		public virtual string name { get { return m_name; } set { m_name = value ?? ""; } }
		public int GetInstanceID() { return m_id; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return m_id; }

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.m_destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool la = Alive(a), lb = Alive(b);
			if (!la || !lb) return la == lb;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return Alive(o); }

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { if (Alive(obj)) Engine.ScheduleDestroy(obj, t); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj is Component ? ((Component)obj).gameObject : null);
			if (go != null) go.transform.root.gameObject.m_dontDestroy = true;
		}
		public static Object Instantiate(Object original) { return Engine.Instantiate(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Instantiate(original, position, rotation);
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_active = true;
		internal bool m_isAsset;
		internal bool m_dontDestroy;
		string m_tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			Transform t = new Transform();
			t.m_gameObject = this;
			m_components.Add(t);
			Engine.Register(this);
		}

		/// <summary>
		/// Any string is taken as a tag here, and null becomes "Untagged"; Unity accepts only tags
		/// defined in the project and raises an error for any other.
		/// </summary>
		public string tag { get { return m_tag; } set { m_tag = value ?? "Untagged"; } }
		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)m_components[0]; } }
		/// <summary>In no scene: a prefab, or a child of one.</summary>
		internal bool IsAsset { get { return transform.root.gameObject.m_isAsset; } }

		public bool active
		{
			get { return m_active; }
			set
			{
				if (m_active == value) return;
				m_active = value;
				if (value) Engine.OnActivated(this); else Engine.OnDeactivated(this);
			}
		}
		/// <summary>Switches the whole hierarchy first, then sends the messages, parents first.</summary>
		public void SetActiveRecursively(bool state)
		{
			List<GameObject> changed = new List<GameObject>();
			SetActiveFlags(state, changed);
			foreach (GameObject go in changed)
				if (state) Engine.OnActivated(go); else Engine.OnDeactivated(go);
		}
		void SetActiveFlags(bool state, List<GameObject> changed)
		{
			if (m_active != state) { m_active = state; changed.Add(this); }
			foreach (Transform child in transform.m_children.ToArray()) child.gameObject.SetActiveFlags(state, changed);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			// RequireComponent attributes on the type are not acted on here; Unity also adds each
			// component they list when the object lacks it.
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_gameObject = this;
			Engine.FillSerializedFields(c);
			m_components.Add(c);
			Engine.OnComponentAdded(c);
			return c;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components) if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in m_components) if (!c.m_destroyed && c.GetType().Name == type) return c;
			return null;
		}
		public T[] GetComponents<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (Component c in m_components) if (!c.m_destroyed && c is T) list.Add((T)c);
			return list.ToArray();
		}
		public Component[] GetComponents(Type type)
		{
			List<Component> list = new List<Component>();
			foreach (Component c in m_components) if (!c.m_destroyed && type.IsInstanceOfType(c)) list.Add(c);
			return list.ToArray();
		}
		public Component[] GetComponentsInChildren(Type type)
		{
			List<Component> list = new List<Component>();
			CollectInChildren(type, list);
			return list.ToArray();
		}
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return Array.ConvertAll(GetComponentsInChildren(typeof(T)), c => (T)c);
		}
		void CollectInChildren(Type type, List<Component> list)
		{
			if (!m_active) return;
			list.AddRange(GetComponents(type));
			foreach (Transform child in transform.m_children) child.gameObject.CollectInChildren(type, list);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Engine.SendMessage(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// The name is compared here as one whole string; Unity also reads a name holding '/' as a
		/// path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.SceneObjects())
				if (go.m_active && go.name == name) return go;
			return null;
		}
		/// <summary>
		/// A tag that is not defined just finds nothing here; Unity raises an error for a tag the
		/// project does not define.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Engine.SceneObjects())
				if (go.m_active && go.m_tag == tag) return go;
			return null;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;
		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }
		public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
		public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }
		/// <summary>Unity 3's shortcut for gameObject.active.</summary>
		public bool active { get { return m_gameObject.active; } set { m_gameObject.active = value; } }
		public T GetComponent<T>() where T : Component { return m_gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return m_gameObject.GetComponent(type); }
		public Component GetComponent(string type) { return m_gameObject.GetComponent(type); }
		public T[] GetComponents<T>() where T : Component { return m_gameObject.GetComponents<T>(); }
		public Component[] GetComponents(Type type) { return m_gameObject.GetComponents(type); }
		public Component[] GetComponentsInChildren(Type type) { return m_gameObject.GetComponentsInChildren(type); }
		public T[] GetComponentsInChildren<T>() where T : Component { return m_gameObject.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName) { m_gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { m_gameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { m_gameObject.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { m_gameObject.SendMessage(methodName, options); }
		public Renderer renderer { get { return m_gameObject.renderer; } }
		public Collider collider { get { return m_gameObject.collider; } }
		public Rigidbody rigidbody { get { return m_gameObject.rigidbody; } }
		public Animation animation { get { return m_gameObject.animation; } }
		public AudioSource audio { get { return m_gameObject.audio; } }
		public Camera camera { get { return m_gameObject.camera; } }
		public Light light { get { return m_gameObject.light; } }
		public GUIText guiText { get { return m_gameObject.guiText; } }
		public ParticleEmitter particleEmitter { get { return m_gameObject.particleEmitter; } }
		/// <summary>Engine components copy their state into a clone here (Instantiate).</summary>
		internal virtual void CopyTo(Component clone, Func<object, object> remap) { }
	}

	public class Behaviour : Component
	{
		bool m_enabled = true;
		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				Engine.OnEnabledChanged(this);
			}
		}
		internal override void CopyTo(Component clone, Func<object, object> remap) { ((Behaviour)clone).m_enabled = m_enabled; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken, m_started, m_onEnabled;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			object r = Engine.Call(this, methodName, value, value != null);
			return r is IEnumerator ? (Coroutine)r : null;
		}
		public void Invoke(string methodName, float time) { Engine.StartCoroutine(this, Engine.InvokeLater(this, methodName, time)); }
		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class Coroutine
	{
		internal IEnumerator m_routine;
		internal MonoBehaviour m_owner;
		internal Coroutine m_waitingFor;
		internal float m_wakeTime;
		internal bool m_done;
		internal object m_wait;
		internal Coroutine() { }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_seconds;
		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }
}
