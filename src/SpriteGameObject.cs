using UnityEngine;

// A sprite of the sheet. The art is missing: a blank quad of width x height stands for its image.
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(Animation))]
public class SpriteGameObject : MonoBehaviour
{
	[System.Flags]
	public enum ESpriteImageOriginFlags
	{
		/// <summary>
		/// This value is 0, so it means the Center bit is absent, not a bit of its own.
		/// </summary>
		ESIOF_BottomLeft = 0,
		ESIOF_Center = 1,
	}

	const float kFrameRate = 30.0f;

	public AnimDesc[] animDesc = { new AnimDesc() };
	public float width = 128;
	public float height = 128;
	public float frame; // the sheet's frame shown, which the clips animate

	ESpriteImageOriginFlags flags = ESpriteImageOriginFlags.ESIOF_BottomLeft;
	Texture2D texture; // the stand-in's Material has no mainTexture: the sprite keeps it

	/// <summary>
	/// Write-only: it shows or hides the renderer.
	/// </summary>
	public bool Visible
	{
		set { GetComponent<Renderer>().enabled = value; }
	}

	public ESpriteImageOriginFlags Flags
	{
		set
		{
			flags = value;
			BuildQuad();
		}
	}

	void Awake()
	{
		BuildQuad();
		// the frame the sprite rests on, which buttons play as "reset"
		CreateAnimation(new int[] { animDesc[0].FrameIndexes[0] }, "reset", WrapMode.Once);
	}

	void BuildQuad()
	{
		Vector3 origin = Vector3.zero;
		if ((flags & ESpriteImageOriginFlags.ESIOF_Center) != 0)
		{
			origin = new Vector3(-width / 2, -height / 2, 0);
		}
		Mesh mesh = new Mesh();
		mesh.vertices = new Vector3[]
		{
			origin,
			origin + new Vector3(width, 0, 0),
			origin + new Vector3(0, height, 0),
			origin + new Vector3(width, height, 0),
		};
		// Two triangles over the four corners.
		mesh.triangles = new int[] { 0, 2, 1, 2, 3, 1 };
		GetComponent<MeshFilter>().mesh = mesh;
	}

	// flag: the callers pass false; the new sprite shows either way
	public static SpriteGameObject CreateSpriteGameObject(string name, Vector3 position, bool flag)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		return go.AddComponent<SpriteGameObject>();
	}

	public void CreateAnimation(int[] frameIndexes, string animName, WrapMode wrapMode)
	{
		AnimationClip clip = new AnimationClip();
		clip.name = animName;
		// a frame each 1/kFrameRate s, the last one held to the clip's end
		Keyframe[] keys = new Keyframe[frameIndexes.Length + 1];
		for (int i = 0; i < frameIndexes.Length; i++)
		{
			keys[i] = new Keyframe(i / kFrameRate, frameIndexes[i]);
		}
		// Holds the last frame for one step. {0, 1, 2} gives keys at 0, 1/30 and 2/30 s, plus one
		// at 3/30 s still at 2, making a 0.1 s clip.
		keys[frameIndexes.Length] = new Keyframe(frameIndexes.Length / kFrameRate, frameIndexes[frameIndexes.Length - 1]);
		clip.SetCurve("", typeof(SpriteGameObject), "frame", new AnimationCurve(keys));
		clip.wrapMode = wrapMode;
		GetComponent<Animation>().AddClip(clip, animName);
	}

	public void ReplaceTexture(Texture2D tex)
	{
		texture = tex;
	}
}
