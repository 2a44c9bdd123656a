// One animation of a sprite: the frames of its sheet, in order.
[System.Serializable]
public class AnimDesc
{
	public int[] FrameIndexes = { 0 };
}
