// One scatter win.
public class ScatterPayWin
{
	/// <summary>
	/// The ScatterPay whose rule this win met, giving its symbol, its pay per line bet and its
	/// bonus name.
	/// </summary>
	public ScatterPay ScatterPay { get; private set; }
	/// <summary>
	/// The count of Symbol found in the window, stored as the caller gives it.
	/// </summary>
	public int NumSymbolsMatched { get; private set; }
	public bool RequiredLastSymbolMatched { get; private set; }
	/// <summary>
	/// The line bet of the spin; ScatterPay.Pay counts per line bet.
	/// </summary>
	public int LineBet { get; private set; }

	public ScatterPayWin(ScatterPay scatterPay, int numSymbolsMatched, bool requiredLastSymbolMatched, int lineBet)
	{
		ScatterPay = scatterPay;
		NumSymbolsMatched = numSymbolsMatched;
		RequiredLastSymbolMatched = requiredLastSymbolMatched;
		LineBet = lineBet;
	}
}
