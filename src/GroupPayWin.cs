using System.Collections.Generic;

// Line wins of the same pay, shown together.
public class GroupPayWin
{
	public List<LinePayWin> LinePayWinList { get; private set; }
	public int Multiplier { get; private set; }

	public GroupPayWin(int multiplier)
	{
		LinePayWinList = new List<LinePayWin>();
		Multiplier = multiplier;
	}
}
