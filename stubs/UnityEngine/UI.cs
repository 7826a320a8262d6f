/*
 * Stand-in for the game engine's UI and event types, not the engine itself: each remembers its
 * state, and buttons and sliders call their listeners.
 */
namespace UnityEngine.Events {

	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 _arg0);

	public class UnityEvent {

		private UnityAction m_calls;

		public void AddListener(UnityAction _call) {
			m_calls += _call;
		}

		public void Invoke() {
			if (m_calls != null) {
				m_calls();
			}
		}
	}

	public class UnityEvent<T0> {

		private UnityAction<T0> m_calls;

		public void AddListener(UnityAction<T0> _call) {
			m_calls += _call;
		}

		public void Invoke(T0 _arg0) {
			if (m_calls != null) {
				m_calls(_arg0);
			}
		}
	}
}

namespace UnityEngine.UI {

	using UnityEngine.Events;

	public class Text : Behaviour {

		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Behaviour {

		public Color color = Color.white;
	}

	public class Button : Behaviour {

		public bool interactable = true;
		public UnityEvent onClick = new UnityEvent();
	}

	public class Slider : Behaviour {

		private float m_value;
		private float m_maxValue = 1f;

		public UnityEvent<float> onValueChanged = new UnityEvent<float>();

		// Kept within 0 and the maximum; a change calls the listeners, from code too.
		public float value {
			get { return m_value; }
			set {
				float clamped = value < 0f ? 0f : value > m_maxValue ? m_maxValue : value;
				if (clamped != m_value) {
					m_value = clamped;
					onValueChanged.Invoke(clamped);
				}
			}
		}

		public float maxValue {
			get { return m_maxValue; }
			set {
				m_maxValue = value;
				this.value = m_value;
			}
		}
	}
}
