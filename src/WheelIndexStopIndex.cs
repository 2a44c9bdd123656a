/// <summary>
/// Pairs a wheel index with a stop index and keeps a separate copy of the stop index for
/// GetStopIndex. InvalidateStopIndex sets that copy to -1, and setting StopIndex never updates it.
/// </summary>
public class WheelIndexStopIndex
{
	private int wheelIndex;
	private int stopIndex;
	private int stopIndexModifiable;
	
	public WheelIndexStopIndex(int wheelIndex, int stopIndex)
	{
		this.wheelIndex = wheelIndex;
		this.stopIndex = stopIndex;
		this.stopIndexModifiable = stopIndex;
	}
	
	public int WheelIndex
	{
		get { return wheelIndex; }
		set { wheelIndex = value; }
	}
	
	public int StopIndex
	{
		get { return stopIndex; }
		set { stopIndex = value; }
	}
	
	public int GetStopIndex()
	{
		return stopIndexModifiable;
	}	
	
	public void InvalidateStopIndex()
	{
		stopIndexModifiable = -1;
	}

}
