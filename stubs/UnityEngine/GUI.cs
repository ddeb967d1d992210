// A plain stand-in for the Unity engine, so that the game's scripts build and run here; it is not the engine.

namespace UnityEngine {
	public class GUIContent {
		public string text;

		public GUIContent (string text) {
			this.text = text;
		}
	}

	public class GUIStyle {
		public int fontSize;

		/// <summary>
		/// Size from the text's length and the font size; size 0 is the default of 16.
		/// </summary>
		public Vector2 CalcSize (GUIContent content) {
			int size = fontSize > 0 ? fontSize : 16;
			return new Vector2((content.text ?? "").Length * size * 0.5f, size * 1.25f);
		}
	}

	public class GUISkin : Object {
		public GUIStyle label = new GUIStyle();
	}

	public class Texture2D : Object {
		public int width, height;

		public Texture2D (int width, int height) {
			this.width = width;
			this.height = height;
		}
	}

	/// <summary>
	/// IMGUI drawn as text: each call is kept in Engine.drawn, and a click from the host reaches
	/// the first Button or HorizontalSlider whose rect holds it.
	/// </summary>
	public static class GUI {
		static GUISkin defaultSkin = new GUISkin();
		static GUISkin current = defaultSkin;
		internal static Vector2? pendingClick, click;
		public static Color color = Color.white;

		public static GUISkin skin {
			get { return current; }
			set { current = value ?? defaultSkin; }
		}

		static void Draw (string kind, Rect position, string text) {
			Engine.drawn.Add(new Engine.Drawn { kind = kind, rect = position, text = text, color = color });
		}

		static bool Clicked (Rect position) {
			if (click.HasValue && position.Contains(click.Value)) {
				click = null;
				return true;
			}
			return false;
		}

		public static void Label (Rect position, string text) {
			Draw("Label", position, text);
		}

		public static void Box (Rect position, string text) {
			Draw("Box", position, text);
		}

		public static bool Button (Rect position, string text) {
			Draw("Button", position, text);
			return Clicked(position);
		}

		public static void DrawTexture (Rect position, Texture2D image) {
			Draw("Texture", position, image ? image.name : "");
		}

		public static float HorizontalSlider (Rect position, float value, float leftValue, float rightValue) {
			Vector2? point = click;
			if (Clicked(position)) {
				value = leftValue + (point.Value.x - position.x) / position.width * (rightValue - leftValue);
			}
			Draw("Slider", position, value.ToString());
			return value;
		}
	}
}
