/// <summary>
/// Card ranks from two up to ace, with the joker last.
/// </summary>
public enum ECardRank
{
	eCard_2,
	eCard_3,
	eCard_4,
	eCard_5,
	eCard_6,
	eCard_7,
	eCard_8,
	eCard_9,
	eCard_10,
	eCard_Jack,
	eCard_Queen,
	eCard_King,
	eCard_Ace,
	eCard_Joker,
}
