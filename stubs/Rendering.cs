// Stand-in for Unity's rendering types (UnityEngine): renderers, materials, meshes, text meshes, particles and textures. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material mat;
		public bool enabled { get; set; } = true;

		// One Material instance per renderer.
		public Material material
		{
			// With no shared material to copy, the getter makes an empty one with no colours or
			// floats; Unity's renderer.material copies the renderer's shared material.
			get { return mat ?? (mat = new Material { name = name + " (Instance)" }); }
			set { mat = value; }
		}

		internal override void Copied()
		{
			if (mat != null) mat = new Material(mat);
		}
	}

	public class MeshRenderer : Renderer { }

	public class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, float> floats = new Dictionary<string, float>();

		public Material() { }

		public Material(Material source)
		{
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
			floats = new Dictionary<string, float>(source.floats);
		}

		public void SetColor(string name, Color value) { colors[name] = value; }
		public Color GetColor(string name) { return colors.TryGetValue(name, out Color c) ? c : default(Color); }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { return floats.TryGetValue(name, out float f) ? f : 0; }
	}

	public sealed class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public int[] triangles { get; set; } = new int[0];
		public int vertexCount { get { return vertices.Length; } }
	}

	public sealed class MeshFilter : Component
	{
		Mesh m;
		public Mesh mesh { get { return m ?? (m = new Mesh()); } set { m = value; } }
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	[RequireComponent(typeof(MeshRenderer))]
	public sealed class TextMesh : Component
	{
		string shown = "";

		// A change is recorded as "text: objectName: value".
		public string text
		{
			get { return shown; }
			set
			{
				value = value ?? "";
				if (value == shown) return;
				shown = value;
				Player.Record("text: " + name + ": " + value);
			}
		}

		public TextAnchor anchor { get; set; }
	}

	public sealed class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Texture2D : Object
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public int width { get; private set; }
		public int height { get; private set; }

		// Reads a PNG's size from its IHDR; no pixels are kept.
		public bool LoadImage(byte[] data)
		{
			byte[] png = { 137, 80, 78, 71, 13, 10, 26, 10 };
			if (data == null || data.Length < 24) return false;
			for (int i = 0; i < 8; i++) if (data[i] != png[i]) return false;
			width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			return true;
		}
	}
}
