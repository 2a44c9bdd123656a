// A line pay: Match (n times one symbol) on a payline pays Pay per line bet.
public class LinePay
{
	public int Pay { get; private set; }
	public ESymbols[] Match { get; private set; }

	public LinePay(int pay, ESymbols[] match)
	{
		Pay = pay;
		Match = match;
	}
}
