// Stand-in for the engine's UI and event parts (UnityEngine.UI, UnityEngine.Events): what the scripts
// read and set. A button keeps its listeners as target, method name and argument, as a scene stores them.
using System.Collections.Generic;

namespace UnityEngine.UI {

	public class Text : MonoBehaviour {
		public string text;
	}

	public class Image : MonoBehaviour {
		public Sprite sprite;
	}

	public class Button : MonoBehaviour {
		public bool interactable = true;
		public Events.UnityEvent onClick = new Events.UnityEvent();
	}

	public class Scrollbar : MonoBehaviour {
		public float value;
	}

	public class ScrollRect : MonoBehaviour {
		public Scrollbar verticalScrollbar;
	}
}

namespace UnityEngine.Events {

	public class UnityEvent {
		class Call {
			public Object target;
			public string method;
			public object argument;
		}

		readonly List<Call> calls = new List<Call>();

		public void AddListener(Object target, string method, object argument = null) {
			calls.Add(new Call { target = target, method = method, argument = argument });
		}

		/// <summary>
		/// Calls each listener whose target still exists.
		/// </summary>
		public void Invoke() {
			foreach(Call call in calls.ToArray())
				if(call.target) Engine.Call(call.target, call.method, call.argument);
		}

		internal UnityEvent Copy(Dictionary<Object, Object> map) {
			UnityEvent copy = new UnityEvent();
			foreach(Call call in calls)
				copy.AddListener((Object)Object.Remap(call.target, map), call.method, call.argument);
			return copy;
		}
	}
}
