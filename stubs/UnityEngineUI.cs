// Stand-in for Unity's UI components (namespace UnityEngine.UI): the parts of them that the game's scripts set and read.
namespace UnityEngine.UI {

	public class Text : Component {
		public string text = "";
	}

	public class Image : Component {
		public Color color = new Color(1, 1, 1, 1);
		public Sprite sprite;
	}

	public class Slider : Component {
		public float value;
	}

	public class Button : Component {
		public bool interactable = true;
	}
}
