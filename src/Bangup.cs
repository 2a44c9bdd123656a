/*
 * Shows a credit count that rises over one second. Each SetCurrentCredits call restarts a linear
 * count from the shown value toward the new target. Update writes the current value to the meter
 * text every frame until the count is done.
 */
using UnityEngine;

// A credit meter: counts its text up to the credits it is given.
public class Bangup : MonoBehaviour
{
	const float kBangupTime = 1.0f;

	public TextMesh meterText;

	long shownCredits;
	long startCredits;
	long targetCredits;
	float startTime;
	bool counting;

	public void SetCurrentCredits(long credits)
	{
		// A drop is shown at once, so only rises are counted up.
		if (credits < shownCredits)
		{
			shownCredits = credits;
		}
		startCredits = shownCredits;
		targetCredits = credits;
		startTime = Time.time;
		counting = true;
	}

	void Update()
	{
		if (!counting)
		{
			return;
		}
		float t = (Time.time - startTime) / kBangupTime;
		if (t >= 1)
		{
			shownCredits = targetCredits;
			counting = false;
		}
		else
		{
			// Going from 100 to 200, a quarter of the way through shows 125.
			shownCredits = startCredits + (long)((targetCredits - startCredits) * (double)t);
		}
		meterText.text = shownCredits.ToString();
	}
}
