// Stand-in for the Unity engine's immediate-mode GUI: nothing is drawn; what OnGUI drew is kept for the
// host to read, and a button reports a click that the host queued inside it.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object {}

	public class Texture2D : Texture
	{
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Font : Object {}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}

	public class GUIStyle
	{
		static readonly GUIStyle noneStyle = new GUIStyle();

		/// <summary>One shared instance, so a change to it is seen by every later use.</summary>
		public static GUIStyle none { get { return noneStyle; } }

		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
		public Font font;
		public int fontSize;
		public TextAnchor alignment;
		public bool wordWrap, stretchWidth, stretchHeight;
	}

	public static class GUI
	{
		/// <summary>For the host: one thing OnGUI drew this frame.</summary>
		public class Drawn
		{
			public string kind;
			public Rect rect;
			public string text;
			public Texture texture;
			public Font font;
			public bool enabled;
			public override string ToString() { return kind + " " + rect + (text != null ? " \"" + text + "\"" : "") + (texture != null ? " " + texture.name : ""); }
		}

		public static bool enabled = true;
		public static readonly List<Drawn> drawn = new List<Drawn>();
		internal static Vector2? click;

		public static void DrawTexture(Rect position, Texture image)
		{
			drawn.Add(new Drawn { kind = "Texture", rect = position, texture = image, enabled = enabled });
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			drawn.Add(new Drawn { kind = "Label", rect = position, text = text, texture = style.normal.background, font = style.font, enabled = enabled });
		}

		/// <summary>True for the first enabled button that holds the queued click.</summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			drawn.Add(new Drawn { kind = "Button", rect = position, text = text, texture = style.normal.background, enabled = enabled });
			if (!enabled || click == null || !position.Contains(click.Value)) return false;
			click = null;
			return true;
		}
	}
}
