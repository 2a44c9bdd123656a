using UnityEngine;
using System.Collections;

// Pops a message up for a while.
public class DialogPopupMgr : MonoBehaviour
{
	public TextMesh dialogText;

	public void DoDialog(string text, Vector3 position, float time)
	{
		// the newer message replaces the one shown, and its timer
		StopAllCoroutines();
		StartCoroutine(DialogRoutine(text, position, time));
	}

	IEnumerator DialogRoutine(string text, Vector3 position, float time)
	{
		dialogText.transform.position = position;
		dialogText.text = text;
		yield return new WaitForSeconds(time);
		// Reached only if no later DoDialog has stopped this routine first.
		dialogText.text = string.Empty;
	}
}
