// One winning payline.
public class LinePayWin
{
	public LinePay Pay { get; private set; }
	/// <summary>
	/// Index into the paylines table for this win.
	/// </summary>
	public int LineIndex { get; private set; }
	/// <summary>
	/// The bet per line, which multiplies the pay.
	/// </summary>
	public int LineBet { get; private set; }

	public LinePayWin(LinePay pay, int lineIndex, int lineBet)
	{
		Pay = pay;
		LineIndex = lineIndex;
		LineBet = lineBet;
	}
}
