/// <summary>
/// Poker hand kinds, listed from no match up to five of a kind.
/// </summary>
public enum ECardHand
{
	eHand_NoMatch,
	eHand_Pair,
	eHand_TwoPair,
	eHand_ThreeOfKind,
	eHand_Straight,
	eHand_Flush,
	eHand_FullHouse,
	eHand_FourOfKind,
	eHand_StraightFlush,
	eHand_RoyalFlush,
	eHand_FiveOfKind,
}
