using UnityEngine;
using System.Collections;

// The bucket of one reel: dumps it and says when done.
[RequireComponent(typeof(Animation))]
public class BucketController : MonoBehaviour
{
	public event System.Action bucketDoneCB;

	public void DoBucket()
	{
		StartCoroutine(BucketRoutine());
	}

	IEnumerator BucketRoutine()
	{
		Animation anim = GetComponent<Animation>();
		anim.Play();
		while (anim.isPlaying)
		{
			yield return true;
		}
		if (bucketDoneCB != null)
		{
			bucketDoneCB();
		}
	}
}
