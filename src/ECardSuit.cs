/// <summary>
/// The four suits in alphabetical order, then a joker suit.
/// </summary>
public enum ECardSuit
{
	eSuit_Clubs,
	eSuit_Diamonds,
	eSuit_Hearts,
	eSuit_Spades,
	eSuit_Joker,
}
