// Stand-in for Unity's GUI, GL and Gizmos (UnityEngine): labels recorded, buttons clicked by the host, gizmos kept in a list.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		static Dictionary<(float, float, float, float), string> labels = new Dictionary<(float, float, float, float), string>();
		static List<string> clicks = new List<string>();

		// Records "gui: text" when the text at that rect changes.
		public static void Label(Rect position, string text)
		{
			var key = (position.x, position.y, position.width, position.height);
			if (labels.TryGetValue(key, out string old) && old == text) return;
			labels[key] = text;
			Player.Record("gui: " + text);
		}

		public static bool Button(Rect position, string text) { return clicks.Remove(text); }

		// Host: the next GUI.Button with that label answers true once.
		public static void Click(string label) { clicks.Add(label); }

		internal static void Clear()
		{
			labels.Clear();
			clicks.Clear();
		}
	}

	public static class GL
	{
		public static void InvalidateState() { }
	}

	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static readonly List<(Vector3 center, Vector3 size, Color color)> drawn = new List<(Vector3 center, Vector3 size, Color color)>();

		public static void DrawWireCube(Vector3 center, Vector3 size) { drawn.Add((center, size, color)); }

		internal static void Clear()
		{
			drawn.Clear();
			color = Color.white;
		}
	}
}
