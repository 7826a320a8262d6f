/*
 * Stand-in for the game engine, not the engine itself: the object model (objects, components,
 * transforms, behaviours) with only the members that the scripts call. The frame loop, scene loads
 * and messages are in Engine.cs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {

		internal bool m_destroyed;

		public string name { get; set; }

		static bool Alive(Object _o) {
			return !ReferenceEquals(_o, null) && !_o.m_destroyed;
		}

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object _a, Object _b) {
			return Alive(_a) || Alive(_b) ? ReferenceEquals(_a, _b) : true;
		}

		public static bool operator !=(Object _a, Object _b) {
			return !(_a == _b);
		}

		public static implicit operator bool(Object _o) {
			return Alive(_o);
		}

		public override bool Equals(object _o) {
			return ReferenceEquals(this, _o);
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		/// <summary>
		/// Unity also clones a component and returns the copy on the cloned object. This stub casts
		/// the argument to GameObject, so passing a component throws InvalidCastException.
		/// </summary>
		public static Object Instantiate(Object _original) {
			return Engine.Clone((GameObject)_original);
		}

		public static T Instantiate<T>(T _original) where T : Object {
			return (T)(Object)Engine.Clone((GameObject)(Object)_original);
		}

		public static Object FindObjectOfType(Type _type) {
			return Engine.Found(_type).FirstOrDefault();
		}

		public static Object[] FindObjectsOfType(Type _type) {
			return Engine.Found(_type).ToArray();
		}

		public static void DontDestroyOnLoad(Object _target) {
			GameObject go = _target as GameObject ?? ((Component)_target).gameObject;
			go.m_kept = true;
		}
	}

	public sealed class GameObject : Object {

		internal List<Component> m_components = new List<Component>();
		internal bool m_activeSelf = true;
		internal bool m_kept;
		internal bool m_prefab;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string _name) {
			name = _name;
			Attach(new Transform());
			Engine.s_objects.Add(this);
		}

		/// <summary>Stand-in only: an object outside the scene, only ever cloned.</summary>
		public static GameObject Prefab(string _name) {
			return new GameObject(_name) { m_prefab = true };
		}

		public Transform transform {
			get { return (Transform)m_components[0]; }
		}

		public bool activeSelf {
			get { return m_activeSelf; }
		}

		public bool activeInHierarchy {
			get { return m_activeSelf && (transform.m_parent == null || transform.m_parent.gameObject.activeInHierarchy); }
		}

		// Active, not destroyed and in the scene rather than in a prefab.
		internal bool Live {
			get { return !m_destroyed && activeInHierarchy && !transform.root.m_prefab; }
		}

		internal void Attach(Component _component) {
			_component.m_gameObject = this;
			m_components.Add(_component);
		}

		public void SetActive(bool _value) {
			if (m_activeSelf == _value) {
				return;
			}
			m_activeSelf = _value;
			Engine.Refresh(this);
		}

		public T AddComponent<T>() where T : Component {
			T component = (T)Activator.CreateInstance(typeof(T), true);
			Attach(component);
			Engine.Refresh(this);
			return component;
		}

		public T GetComponent<T>() {
			return m_components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Unity skips inactive objects here unless asked to include them. This stub also searches
		/// inactive children, depth first, and returns the first match or null.
		/// </summary>
		public T GetComponentInChildren<T>() {
			T found = GetComponent<T>();
			for (int i = 0; found == null && i < transform.m_children.Count; i++) {
				found = transform.m_children[i].gameObject.GetComponentInChildren<T>();
			}
			return found;
		}

		public bool CompareTag(string _tag) {
			return tag == _tag;
		}

		public void SendMessage(string _method) {
			foreach (MonoBehaviour behaviour in m_components.OfType<MonoBehaviour>().ToArray()) {
				Engine.Call(behaviour, _method);
			}
		}

		public static GameObject Find(string _name) {
			return Engine.LiveObjects().FirstOrDefault(go => go.name == _name);
		}

		/// <summary>
		/// Unity throws for a tag that is not defined. This stub only compares strings, so an
		/// unknown tag gives null.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string _tag) {
			return Engine.LiveObjects().FirstOrDefault(go => go.tag == _tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string _tag) {
			return Engine.LiveObjects().Where(go => go.tag == _tag).ToArray();
		}
	}

	public class Component : Object {

		internal GameObject m_gameObject;

		public GameObject gameObject {
			get { return m_gameObject; }
		}

		public Transform transform {
			get { return m_gameObject.transform; }
		}

		public string tag {
			get { return m_gameObject.tag; }
		}

		public bool CompareTag(string _tag) {
			return m_gameObject.CompareTag(_tag);
		}

		public T GetComponent<T>() {
			return m_gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() {
			return m_gameObject.GetComponentInChildren<T>();
		}

		public void SendMessage(string _method) {
			m_gameObject.SendMessage(_method);
		}

		internal Component Copy() {
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component {

		private bool m_enabled = true;

		public bool enabled {
			get { return m_enabled; }
			set {
				m_enabled = value;
				Engine.Refresh(gameObject);
			}
		}
	}

	public class MonoBehaviour : Behaviour {

		internal bool m_awoken;
		internal bool m_live;
		internal bool m_started;

		public void StartCoroutine(IEnumerator _routine) {
			Engine.StartCoroutine(this, _routine);
		}

		public void StopCoroutine(IEnumerator _routine) {
			Engine.s_routines.RemoveAll(r => r.m_routine == _routine);
		}

		public void Invoke(string _method, float _time) {
			Engine.s_invokes.Add(new Engine.Invocation { m_owner = this, m_method = _method, m_due = Engine.s_time + _time });
		}

		public void CancelInvoke(string _method) {
			Engine.s_invokes.RemoveAll(i => i.m_owner == this && i.m_method == _method);
		}

		public bool IsInvoking(string _method) {
			return Engine.s_invokes.Any(i => i.m_owner == this && i.m_method == _method);
		}
	}

	public class Transform : Component {

		internal Transform m_parent;
		internal List<Transform> m_children = new List<Transform>();

		public Vector3 localPosition { get; set; }

		public Quaternion localRotation { get; set; } = Quaternion.identity;

		public Vector3 position {
			get { return m_parent == null ? localPosition : m_parent.position + m_parent.rotation * localPosition; }
			set { localPosition = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * (value - m_parent.position); }
		}

		public Quaternion rotation {
			get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
			set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}

		// Setting the parent keeps the world position and rotation.
		public Transform parent {
			get { return m_parent; }
			set {
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				if (m_parent != null) {
					m_parent.m_children.Remove(this);
				}
				m_parent = value;
				if (value != null) {
					value.m_children.Add(this);
				}
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		internal GameObject root {
			get { return m_parent == null ? gameObject : m_parent.root; }
		}

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
		}

		public void Rotate(Vector3 _euler) {
			localRotation = localRotation * Quaternion.Euler(_euler.x, _euler.y, _euler.z);
		}

		public void LookAt(Transform _target) {
			LookAt(_target.position);
		}

		public void LookAt(Vector3 _point) {
			Vector3 direction = _point - position;
			if (direction != Vector3.zero) {
				rotation = Quaternion.LookRotation(direction);
			}
		}

		/// <summary>
		/// Unity's lookup by name also accepts a slash-separated path to a deeper child. This stub
		/// only matches the exact name of a direct child.
		/// </summary>
		public Transform FindChild(string _name) {
			return m_children.FirstOrDefault(c => c.gameObject.name == _name);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
}
