// Stand-in for Unity's UI classes (UnityEngine.UI) and events (UnityEngine.Events): only the members
// the game's scripts and the start in example/ call.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events {
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent {
		event UnityAction calls;
		public void AddListener(UnityAction call) { calls += call; }
		public void Invoke() { calls?.Invoke(); }
	}

	public class UnityEvent<T0> {
		event UnityAction<T0> calls;
		public void AddListener(UnityAction<T0> call) { calls += call; }
		public void Invoke(T0 arg0) { calls?.Invoke(arg0); }
	}
}

namespace UnityEngine.UI {
	public class Text : MonoBehaviour {
		public string text = "";
	}

	public class Image : MonoBehaviour {
		public Sprite sprite;
		public Material material;
	}

	public class RawImage : MonoBehaviour {
		public Texture texture;
	}

	public class Button : MonoBehaviour {
		public class ButtonClickedEvent : UnityEvent { }
		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Dropdown : MonoBehaviour {
		public class OptionData {
			public string text;
			public OptionData(string text) { this.text = text; }
		}

		public class DropdownEvent : UnityEvent<int> { }

		public Text captionText;
		public DropdownEvent onValueChanged = new DropdownEvent();
		List<OptionData> optionList = new List<OptionData>();
		int selected;

		public List<OptionData> options {
			get { return optionList; }
			set { optionList = value; RefreshShownValue(); }
		}

		public int value {
			get { return selected; }
			set {
				if (optionList.Count == 0 || value == selected) {
					return;
				}
				selected = System.Math.Clamp(value, 0, optionList.Count - 1);
				RefreshShownValue();
				onValueChanged.Invoke(selected);
			}
		}

		public void ClearOptions() {
			optionList.Clear();
			selected = 0;
			RefreshShownValue();
		}

		public void RefreshShownValue() {
			if (captionText != null) {
				captionText.text = optionList.Count > 0 ? optionList[System.Math.Min(selected, optionList.Count - 1)].text : "";
			}
		}
	}
}
