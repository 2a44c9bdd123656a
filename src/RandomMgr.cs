using UnityEngine;

// The scene's random number source: every draw comes from the CALRERARandom it owns.
public class RandomMgr : MonoBehaviour
{
	public struct SWeightValue
	{
		public int value;
		public int weight;

		public SWeightValue(int value, int weight)
		{
			this.value = value;
			this.weight = weight;
		}
	}

	public class SWeightedList
	{
		public SWeightValue[] values;
		public int totalWeight;

		public SWeightedList(SWeightValue[] values)
		{
			this.values = values;
			foreach (SWeightValue wv in values)
			{
				totalWeight += wv.weight;
			}
		}
	}

	CALRERARandom rng;

	void Awake()
	{
		rng = new CALRERARandom();
	}

	public static RandomMgr FindMgr()
	{
		return FindObjectOfType(typeof(RandomMgr)) as RandomMgr;
	}

	// [low, high)
	public int GetRange(int low, int high)
	{
		return rng.Range(low, high);
	}

	// Draws a value of the list, each as likely as its weight.
	public int ValueFromWeighted(SWeightedList list)
	{
		int pick = rng.Range(0, list.totalWeight);
		foreach (SWeightValue wv in list.values)
		{
			if (pick < wv.weight)
			{
				return wv.value;
			}
			pick -= wv.weight;
		}
		return list.values[list.values.Length - 1].value;
	}
}
