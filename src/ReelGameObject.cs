using UnityEngine;
using System.Collections.Generic;

// One reel: a strip of symbol sprites (one a stop, each under a holder that is a child of the reel) that spins and lands on a stop.
// Rows -1, 0, 1 show the stops before, at and after the stop; row -1 is on top.
public class ReelGameObject : MonoBehaviour
{
	private const int cNumColumns = 5;			// line-bet columns of the weight table
	private const float cStopsPerSecond = 20f;	// scroll speed while spinning

	public SpriteGameObject[] spriteArray;
	public float symbolHeight;					// distance between rows; 0 = the sprites' height

	private int[][] spriteWeightArray;
	private Transform[] holders;				// each symbol's holder, placed at its row by Layout
	private int stop;
	private int targetStop;
	private float startTime;
	private float endTime;
	private bool spinning;

	// per line-bet column, the stop indices repeated by their weight: a uniform pick is a weighted stop
	public int[][] SpriteWeightArray
	{
		get { return this.spriteWeightArray; }
	}

	void Awake()
	{
		// a reel set up in the scene holds its sprites already: each stop once, in every column
		if (this.spriteArray != null && this.spriteArray.Length > 0 && this.spriteWeightArray == null)
		{
			int[] stops = new int[this.spriteArray.Length];
			for (int i = 0; i < stops.Length; i++)
			{
				stops[i] = i;
			}
			this.spriteWeightArray = new int[cNumColumns][];
			for (int column = 0; column < cNumColumns; column++)
			{
				this.spriteWeightArray[column] = stops;
			}
			this.HoldSymbols();
			this.Layout();
		}
	}

	// stopWeights[stop] holds the stop's weight in each line-bet column
	public void InitStrip(string[] symbolNames, int[][] stopWeights)
	{
		this.spriteArray = new SpriteGameObject[symbolNames.Length];
		for (int i = 0; i < symbolNames.Length; i++)
		{
			this.spriteArray[i] = SpriteGameObject.CreateSpriteGameObject(symbolNames[i], this.transform.position, false);
		}
		this.HoldSymbols();

		this.spriteWeightArray = new int[cNumColumns][];
		for (int column = 0; column < cNumColumns; column++)
		{
			List<int> stops = new List<int>();
			for (int i = 0; i < stopWeights.Length; i++)
			{
				for (int w = 0; w < stopWeights[i][column]; w++)
				{
					stops.Add(i);
				}
			}
			this.spriteWeightArray[column] = stops.ToArray();
		}
		this.stop = 0;
		this.Layout();
	}

	// flag: ReelControl passes false; it changes nothing here
	public void Spin(int stop, float startDelay, float spinTime, bool flag)
	{
		this.targetStop = stop;
		this.startTime = Time.time + startDelay;
		this.endTime = this.startTime + spinTime;
		this.spinning = true;
	}

	public void SkillStop()
	{
		if (this.spinning)
		{
			this.Land();
		}
	}

	public bool ReadyToSpin()
	{
		return !this.spinning;
	}

	// from Spin (its start delay included) until the reel lands
	public bool ReadyToSkillStop()
	{
		return this.spinning;
	}

	public void DonePresentingResults()
	{
		for (int row = -1; row <= 1; row++)
		{
			this.ResetSymbolAnimation(row, true, false);
		}
	}

	public int GetStopAtIndex(int row)
	{
		int len = this.spriteArray.Length;
		return ((this.stop + row) % len + len) % len;
	}

	// name: ReelControl passes string.Empty; the sprite of the row is returned whatever it is
	public SpriteGameObject GetGameObjectAtIndex(int row, string name)
	{
		return this.spriteArray[this.GetStopAtIndex(row)];
	}

	public Transform GetTransformAtIndex(int row)
	{
		return this.GetGameObjectAtIndex(row, string.Empty).transform;
	}

	// animName empty: the sprite's default clip
	public void PlaySymbolAnimation(int row, string animName)
	{
		Animation anim = this.GetGameObjectAtIndex(row, string.Empty).GetComponent<Animation>();
		if (animName.Length == 0)
		{
			anim.Play();
		}
		else
		{
			anim.Play(animName);
		}
	}

	// ReelControl passes (true, false); stopping rewinds the animation either way
	public void ResetSymbolAnimation(int row, bool flag1, bool flag2)
	{
		this.GetGameObjectAtIndex(row, string.Empty).GetComponent<Animation>().Stop();
	}

	void Update()
	{
		if (!this.spinning || Time.time < this.startTime)
		{
			return;
		}
		if (Time.time >= this.endTime)
		{
			this.Land();
			return;
		}
		// the strip moves down: the stops still to pass shrink to the target as the end nears
		int stopsLeft = (int)((this.endTime - Time.time) * cStopsPerSecond);
		this.stop = (this.targetStop + stopsLeft) % this.spriteArray.Length;
		this.Layout();
	}

	private void Land()
	{
		this.spinning = false;
		this.stop = this.targetStop;
		this.Layout();
	}

	// each symbol under a holder of its own, a child of the reel: a symbol taken out and put back (ReelControl's bonus) keeps its row
	private void HoldSymbols()
	{
		this.holders = new Transform[this.spriteArray.Length];
		for (int i = 0; i < this.spriteArray.Length; i++)
		{
			GameObject holder = new GameObject("Stop" + i);
			holder.transform.parent = this.transform;
			holder.transform.localPosition = Vector3.zero;
			this.spriteArray[i].transform.parent = holder.transform;
			this.spriteArray[i].transform.localPosition = Vector3.zero;
			this.holders[i] = holder.transform;
		}
	}

	// only rows -1..1 visible, one symbol height apart around the reel, row -1 on top
	private void Layout()
	{
		float h = this.symbolHeight != 0f ? this.symbolHeight : this.spriteArray[0].height;
		foreach (SpriteGameObject sgo in this.spriteArray)
		{
			sgo.Visible = false;
		}
		for (int row = -1; row <= 1; row++)
		{
			this.GetGameObjectAtIndex(row, string.Empty).Visible = true;
			this.holders[this.GetStopAtIndex(row)].localPosition = new Vector3(0f, -row * h, 0f);
		}
	}
}
