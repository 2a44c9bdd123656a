/*
 * Destroys a given number object; Unity removes it at frame end.
 */
using UnityEngine;

// Bitmap-font numbers.
public class CustomFont : MonoBehaviour
{
	public void DeleteNum(GameObject numObject)
	{
		Destroy(numObject);
	}
}
