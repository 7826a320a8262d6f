/*
 * Stand-in for the game engine, not the engine itself: plain physics with no gravity. Rigidbodies
 * move by their velocity, axis-aligned boxes report contacts and answer raycasts, and the main
 * camera turns a screen point into a straight-down ray.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Rigidbody : Component {

		public Vector3 velocity;
		public bool isKinematic;

		public Vector3 position {
			get { return transform.position; }
			set { transform.position = value; }
		}
	}

	public class Collider : Behaviour {

		public bool isTrigger;

		internal virtual Vector3 Min { get { return transform.position; } }
		internal virtual Vector3 Max { get { return transform.position; } }

		internal bool Overlaps(Collider _other) {
			for (int i = 0; i < 3; i++) {
				if (Min[i] >= _other.Max[i] || _other.Min[i] >= Max[i]) {
					return false;
				}
			}
			return true;
		}

		// The distance along the ray to where it enters the box.
		internal bool Hit(Ray _ray, out float _distance) {
			float near = 0f, far = float.MaxValue;
			_distance = 0f;
			for (int i = 0; i < 3; i++) {
				float origin = _ray.origin[i], direction = _ray.direction[i];
				if (Math.Abs(direction) < 1e-9f) {
					if (origin < Min[i] || origin > Max[i]) {
						return false;
					}
					continue;
				}
				float a = (Min[i] - origin) / direction, b = (Max[i] - origin) / direction;
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
				if (near > far) {
					return false;
				}
			}
			_distance = near;
			return true;
		}
	}

	public class BoxCollider : Collider {

		public Vector3 center;
		public Vector3 size = new Vector3(1f, 1f, 1f);

		internal override Vector3 Min { get { return transform.position + center - size / 2f; } }
		internal override Vector3 Max { get { return transform.position + center + size / 2f; } }
	}

	public class Collision {

		public Collider collider;

		public GameObject gameObject {
			get { return collider.gameObject; }
		}
	}

	public struct Ray {

		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 _origin, Vector3 _direction) {
			origin = _origin;
			direction = _direction / _direction.magnitude;
		}
	}

	public struct RaycastHit {

		public Vector3 point;
		public Collider collider;

		public Transform transform {
			get { return collider.transform; }
		}
	}

	public static class LayerMask {

		static Dictionary<string, int> s_layers = new Dictionary<string, int> { { "Default", 0 }, { "UI", 5 } };

		/// <summary>
		/// Unity returns -1 for a layer name that is not defined. This stub instead gives the name
		/// a new layer, 8 or one above the highest so far, and keeps it.
		/// </summary>
		public static int NameToLayer(string _name) {
			int layer;
			if (!s_layers.TryGetValue(_name, out layer)) {
				layer = Math.Max(8, s_layers.Values.Max() + 1);
				s_layers[_name] = layer;
			}
			return layer;
		}

		public static int GetMask(params string[] _names) {
			return _names.Aggregate(0, (mask, name) => mask | 1 << NameToLayer(name));
		}
	}

	public static class Physics {

		internal static HashSet<(Collider, Collider)> s_pairs = new HashSet<(Collider, Collider)>();

		static List<Collider> Colliders() {
			return Engine.Found(typeof(Collider)).Cast<Collider>().Where(c => c.enabled).ToList();
		}

		/// <summary>
		/// Unity ignores a collider whose box holds the ray's origin. Here such a box is hit at
		/// distance 0, because the near bound starts at 0.
		/// </summary>
		public static bool Raycast(Ray _ray, out RaycastHit _hit, float _maxDistance, int _layerMask) {
			_hit = new RaycastHit();
			bool found = false;
			float distance;
			foreach (Collider collider in Colliders()) {
				if ((_layerMask & 1 << collider.gameObject.layer) != 0 && collider.Hit(_ray, out distance) && distance <= _maxDistance) {
					_maxDistance = distance;
					_hit = new RaycastHit { point = _ray.origin + _ray.direction * distance, collider = collider };
					found = true;
				}
			}
			return found;
		}

		// Moves the rigidbodies, then reports the boxes of two hierarchies that began or stopped
		// overlapping since the step before.
		internal static void Step(float _delta) {
			foreach (Rigidbody body in Engine.Found(typeof(Rigidbody)).Cast<Rigidbody>().Where(b => !b.isKinematic)) {
				body.position = body.position + body.velocity * _delta;
			}
			List<Collider> colliders = Colliders();
			HashSet<(Collider, Collider)> pairs = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					if (colliders[i].transform.root != colliders[j].transform.root && colliders[i].Overlaps(colliders[j])) {
						pairs.Add((colliders[i], colliders[j]));
					}
				}
			}
			// Unity sends these messages only when one of the two has a Rigidbody. This stub sends
			// them for any overlapping enabled boxes of different hierarchies, and sends no Stay
			// messages and no OnCollisionExit.
			foreach ((Collider a, Collider b) in pairs.Where(p => !s_pairs.Contains(p))) {
				if (a.isTrigger || b.isTrigger) {
					Engine.Send(a.gameObject, "OnTriggerEnter", b);
					Engine.Send(b.gameObject, "OnTriggerEnter", a);
				}
				else {
					Engine.Send(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
					Engine.Send(b.gameObject, "OnCollisionEnter", new Collision { collider = a });
				}
			}
			foreach ((Collider a, Collider b) in s_pairs.Where(p => !pairs.Contains(p) && (p.Item1.isTrigger || p.Item2.isTrigger))) {
				Engine.Send(a.gameObject, "OnTriggerExit", b);
				Engine.Send(b.gameObject, "OnTriggerExit", a);
			}
			s_pairs = pairs;
		}
	}

	public class Camera : Behaviour {

		public static Camera main {
			get { return (Camera)Engine.Found(typeof(Camera)).FirstOrDefault(c => c.CompareTag("MainCamera") && ((Camera)c).enabled); }
		}

		// The screen is the top view: its centre under the camera, one screen unit one world unit.
		public Ray ScreenPointToRay(Vector3 _position) {
			Vector3 p = transform.position;
			return new Ray(new Vector3(p.x + _position.x, p.y, p.z + _position.y), -Vector3.up);
		}
	}
}
