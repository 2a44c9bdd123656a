// A scatter pay: MinMatchLen or more of Symbol anywhere in the window pays Pay per line bet and starts BonusName.
public class ScatterPay
{
	public ESymbols Symbol { get; private set; }
	public int MinMatchLen { get; private set; }
	public int Pay { get; private set; }
	public string BonusName { get; private set; }
	// the symbol must also stand on the last reel
	public bool LastSymbolRequired { get; private set; }

	public ScatterPay(ESymbols symbol, int minMatchLen, int pay, string bonusName, bool lastSymbolRequired)
	{
		Symbol = symbol;
		MinMatchLen = minMatchLen;
		Pay = pay;
		BonusName = bonusName;
		LastSymbolRequired = lastSymbolRequired;
	}
}
