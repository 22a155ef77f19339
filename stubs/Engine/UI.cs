// Stand-in for the Unity engine's UI Button (UnityEngine.UI): a tap on its object invokes onClick.
using UnityEngine.Events;

namespace UnityEngine.UI {
	public class Button : MonoBehaviour {
		public class ButtonClickedEvent : UnityEvent {
		}

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}
}
