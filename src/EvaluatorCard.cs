/*
 * Scores a hand of cards. Evaluate groups the cards by suit and by rank, counts jokers and draws a
 * random multiplier for each joker. It then tests hand categories from highest to lowest and keeps
 * the first that matches. Jokers act as wild cards inside each test by lowering the number of real
 * cards a category needs. The pay is the paytable value of the chosen hand times the product of
 * the joker multipliers. The injected RandomMgr and weighted tables are held for the evaluator's
 * lifetime.
 */
using System.Collections.Generic;

/// <summary>
/// Plain value pairing of rank and suit; jokers are recognised only by their rank, never by their
/// suit.
/// </summary>
public struct SCard {
    public ECardRank rank;
    public ECardSuit suit;

    public SCard(ECardRank rank, ECardSuit suit) {
        this.rank = rank;
        this.suit = suit;
    }
}


public class EvaluatorCard {
    /// <summary>
    /// Must hold an entry for every hand Evaluate can return, eHand_NoMatch included, because the
    /// pay lookup uses the indexer and a missing key throws KeyNotFoundException.
    /// </summary>
    readonly Dictionary<ECardHand, int> payTable;
    /// <summary>
    /// Weighted values drawn once per joker card on every Evaluate call.
    /// </summary>
    readonly RandomMgr.SWeightedList multiplierTable;
    /// <summary>
    /// Not read by the evaluator itself; it is only handed out through DealHandTypeTable.
    /// </summary>
    readonly RandomMgr.SWeightedList dealHandTypeTable;

    RandomMgr rng;

    #region Public

    /// <summary>
    /// The parameterless constructor is private, so every instance gets its random source and
    /// tables through the public constructor.
    /// </summary>
    EvaluatorCard() {}

    public EvaluatorCard(RandomMgr rng, Dictionary<ECardHand, int> cardHandPaytable, RandomMgr.SWeightedList multiplierTable, RandomMgr.SWeightedList dealHandTypeTable) {
        this.rng = rng;
        payTable = cardHandPaytable;
        this.multiplierTable = multiplierTable;
        this.dealHandTypeTable = dealHandTypeTable;
    }

    /// <summary>
    /// Fills one multiplier per card, aligned by index with cards: jokers draw from multiplierTable
    /// and other cards get 1. Returns the product, so two jokers drawing 2 and 3 give 6, and no
    /// jokers give 1. The rng advances once per joker.
    /// </summary>
    int GetJokerMultipliers(List<SCard> cards, out int[] multipliers) {
        int multiplier = 1;
        multipliers = new int[cards.Count];
        
        for (int i = 0; i < cards.Count; i++) {
            if (cards[i].rank == ECardRank.eCard_Joker) {
                multipliers[i] = rng.ValueFromWeighted(multiplierTable);
            }
            else {
                multipliers[i] = 1;
            }
            multiplier *= multipliers[i];
        }
        
        return multiplier;
    }

    public RandomMgr.SWeightedList DealHandTypeTable {
        get {
            return dealHandTypeTable;
        }
    }
    
    /// <summary>
    /// The multipliers array and pay are set on every call, including when no category matches.
    /// </summary>
    public ECardHand Evaluate(List<SCard> cards, out int[] multipliers, out int pay) {
        ECardHand hand = ECardHand.eHand_NoMatch;
        Dictionary<ECardSuit, List<SCard>> suitCardDict = new Dictionary<ECardSuit, List<SCard>>();
        Dictionary<ECardRank, List<SCard>> rankCardDict = new Dictionary<ECardRank, List<SCard>>();
        // Both groupings are built in one pass. A joker lands in the eCard_Joker rank group and in
        // whatever suit it carries, so it also counts toward suitCardDict.Count.
        foreach (var card in cards) {
            if (suitCardDict.ContainsKey(card.suit)) {
                suitCardDict[card.suit].Add(card);
            } else {
                List<SCard> list = new List<SCard>();
                list.Add(card);
                suitCardDict.Add(card.suit, list);
            }
            if (rankCardDict.ContainsKey(card.rank)) {
                rankCardDict[card.rank].Add(card);
            } else {
                List<SCard> list = new List<SCard>();
                list.Add(card);
                rankCardDict.Add(card.rank, list);
            }
        }
        int jokerCount = GetJokerCount(rankCardDict);
        // Multipliers are drawn before classification, so the outcome of the hand tests never
        // changes how many random draws are made.
        int jokerMultiplier = GetJokerMultipliers(cards, out multipliers);
        // The order of these tests matters because the first true test wins and several lower
        // tests also accept higher hands. For example, IsFullHouse is true for four of a kind (two
        // distinct ranks), and IsFlush is true for any straight flush.
        if (IsFiveOfAKind(rankCardDict, suitCardDict, jokerCount))
            hand = ECardHand.eHand_FiveOfKind;
        else if (IsRoyalFlush(rankCardDict, suitCardDict, jokerCount))
            hand = ECardHand.eHand_RoyalFlush;
        else if (IsStraightFlush(rankCardDict, suitCardDict, jokerCount))
            hand = ECardHand.eHand_StraightFlush;
        else if (IsFourOfAKind(rankCardDict, suitCardDict, jokerCount))
            hand = ECardHand.eHand_FourOfKind;
        else if (IsFullHouse(rankCardDict, suitCardDict, jokerCount))
            hand = ECardHand.eHand_FullHouse;
        else if (IsFlush(rankCardDict, suitCardDict, jokerCount))
            hand = ECardHand.eHand_Flush;
        else if (IsStraight(rankCardDict, suitCardDict, jokerCount))
            hand = ECardHand.eHand_Straight;    
        else if (IsThreeOfAKind(rankCardDict, suitCardDict, jokerCount))
            hand = ECardHand.eHand_ThreeOfKind;
        else if (IsTwoPair(rankCardDict, suitCardDict, jokerCount))
            hand = ECardHand.eHand_TwoPair;
        else if (IsPair(rankCardDict, suitCardDict, jokerCount))
            hand = ECardHand.eHand_Pair;
        // Example: a hand paying 10 with two jokers whose multipliers are 2 and 3 pays 60.
        pay = payTable[hand] * jokerMultiplier;
        return hand;
    }

    #endregion

    #region Private
    
    /// <summary>
    /// Returns 0 when no joker rank group exists.
    /// </summary>
    int GetJokerCount(Dictionary<ECardRank, List<SCard>> rankCardDict) {
        int jokerCount = 0;
        if (rankCardDict.ContainsKey(ECardRank.eCard_Joker))
            jokerCount = rankCardDict[ECardRank.eCard_Joker].Count;
        return jokerCount;
    }

    bool IsRoyalFlush(Dictionary<ECardRank, List<SCard>> rankCardDict, Dictionary<ECardSuit, List<SCard>> suitCardDict, int jokerCount) {
        // Requires a single suit, or two suits when at least one joker is present.
        if (suitCardDict.Count == 1 || (suitCardDict.Count == 2 && jokerCount > 0)) {
            int royalCardCount = 0;
            // Counts how many ranks from eCard_10 to eCard_Ace, in enum order, appear at least
            // once. Each missing rank can be filled by a joker, so with one joker, four of them
            // are enough.
            for (ECardRank i = ECardRank.eCard_10; i <= ECardRank.eCard_Ace; i++)
                if (rankCardDict.ContainsKey(i))
                    royalCardCount++;
            if (royalCardCount >= 5 - jokerCount)
                return true;
        }
        return false;
    }
    
    bool IsStraightFlush(Dictionary<ECardRank, List<SCard>> rankCardDict, Dictionary<ECardSuit, List<SCard>> suitCardDict, int jokerCount) {
        return IsFlush(rankCardDict, suitCardDict, jokerCount) && IsStraight(rankCardDict, suitCardDict, jokerCount);
    }
    
    /// <summary>
    /// Decides on suit count alone and ignores the rank dictionary.
    /// </summary>
    bool IsFlush(Dictionary<ECardRank, List<SCard>> rankCardDict , Dictionary<ECardSuit, List<SCard>> suitCardDict, int jokerCount) {
        if (suitCardDict.Count == 1 || (suitCardDict.Count == 2 && jokerCount > 0))
            return true;
        return false;
    }
    
    bool IsStraight(Dictionary<ECardRank, List<SCard>> rankCardDict, Dictionary<ECardSuit, List<SCard>> suitCardDict, int jokerCount) {
        // from ace low (ace, 2, 3, 4, 5) to ace high (ten to ace)
        for (ECardRank k = ECardRank.eCard_2 - 1; k <= ECardRank.eCard_10; k++) {
            int straightCardCount = 0;
            // Counts distinct ranks present in the five-value window. For example, with one joker,
            // 6, 7, 8 and 9 reach 4, which meets 5 - 1.
            for (ECardRank i = k; i < k + 5; i++)
                if (rankCardDict.ContainsKey(i < ECardRank.eCard_2 ? ECardRank.eCard_Ace : i))
                    straightCardCount++;
            if (straightCardCount >= 5 - jokerCount)
                return true;
        }
        return false;
    }
    
    bool IsFiveOfAKind(Dictionary<ECardRank, List<SCard>> rankCardDict, Dictionary<ECardSuit, List<SCard>> suitCardDict, int jokerCount) {
        foreach (var pair in rankCardDict) {
            // The joker group is skipped so jokers are never counted as their own rank; any real
            // rank whose count plus all jokers reaches five matches.
            if (pair.Key != ECardRank.eCard_Joker && pair.Value.Count + jokerCount >= 5) {
                return true;
            }
        }
        return false;
    }
    
    bool IsFourOfAKind(Dictionary<ECardRank, List<SCard>> rankCardDict, Dictionary<ECardSuit, List<SCard>> suitCardDict, int jokerCount) {
        foreach (var pair in rankCardDict) {
            if (pair.Key != ECardRank.eCard_Joker && pair.Value.Count + jokerCount >= 4) {
                return true;
            }
        }
        return false;
    }
    
    bool IsFullHouse(Dictionary<ECardRank, List<SCard>> rankCardDict, Dictionary<ECardSuit, List<SCard>> suitCardDict, int jokerCount) {
        // Needs two distinct ranks, or three when jokers are present, since the joker group is one
        // of the keys. For example, K, K, Q, Q and a joker give three keys and match. This relies
        // on Evaluate having already ruled out four and five of a kind.
        return rankCardDict.Count == 2 || (rankCardDict.Count == 3 && jokerCount > 0);
    }
    
    bool IsThreeOfAKind(Dictionary<ECardRank, List<SCard>> rankCardDict, Dictionary<ECardSuit, List<SCard>> suitCardDict, int jokerCount) {
        foreach (var pair in rankCardDict) {
            if (pair.Key != ECardRank.eCard_Joker && pair.Value.Count + jokerCount >= 3) {
                return true;
            }
        }
        return false;
    }

    bool IsTwoPair(Dictionary<ECardRank, List<SCard>> rankCardDict, Dictionary<ECardSuit, List<SCard>> suitCardDict, int jokerCount) {
        int pairCount = 0;
        foreach (var pair in rankCardDict) {
            if (pair.Key != ECardRank.eCard_Joker && pair.Value.Count + jokerCount >= 2) {
                pairCount++;
                // Each counted pair uses up one joker, clamped at zero, so a single joker cannot
                // complete two pairs. For example, K, Q, 7, 3 plus one joker finds one pair and
                // returns false.
                jokerCount--;
                if (jokerCount < 0)
                    jokerCount = 0;
                if (pairCount == 2)
                    return true;
            }
        }
        return false;
    }
    
    bool IsPair(Dictionary<ECardRank, List<SCard>> rankCardDict, Dictionary<ECardSuit, List<SCard>> suitCardDict, int jokerCount) {
        foreach (var pair in rankCardDict) {
            // Any real rank plus one joker already forms a pair, so any hand holding a joker and a
            // real card matches.
            if (pair.Key != ECardRank.eCard_Joker && pair.Value.Count + jokerCount >= 2) {
                return true;
            }
        }
        return false;
    }
    #endregion
}
