/*
 * Builds fixed game math as static tables and, when the component wakes, hands it to the reel,
 * wheel and pick games in the scene. Two sets of five reel strips go to baseGame and bonusGame,
 * along with one dictionary of named weighted lists built from the tornado tables. Each strip row
 * is a symbol name plus five integer weights. The wheel tables (two value arrays and three
 * weighted lists each for credits and multipliers) and the pick tables (three sets of eight
 * weighted lists plus four level lists) go to whatever components FindInterface finds implementing
 * IWheel and IPick. Every table is static and built by field initializers in textual order, so any
 * array that groups other fields must stay below the fields it lists; nothing is drawn at random
 * here, only configured.
 */
using static RandomMgr;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A MonoBehaviour, so Unity calls its Awake. The inspector fields choose which reel controllers
/// receive strips, while the wheel and pick targets are found by searching the scene at run time.
/// The tables are static, so every instance passes references to the same arrays and lists; only
/// weightedListDict belongs to a single instance.
/// </summary>
public class ConfigMath : MonoBehaviour
{
    /// <summary>
    /// One row of a reel strip: a symbol name and five integer weights. Rows are kept in the order
    /// written, and the same name appears on many rows. Because this is a struct holding an array,
    /// copying a row copies only the reference to weights, so changing weights through one copy
    /// changes it for every copy. A default-constructed row has null symName and null weights.
    /// </summary>
    public struct SSymbolNameWeights
    {
        /// <summary>
        /// Taken exactly as written; nothing here checks it against a list of known names, so a
        /// misspelled name passes unnoticed at this point.
        /// </summary>
        public string           symName;
        /// <summary>
        /// Always five entries when built by the constructor. In every strip below the fifth entry
        /// is non-zero, while the first four are often 0. All base strips use 1 in the fifth entry,
        /// and so do three of the bonus strips; reel2_bonus_def and reel4_bonus_def use 5 on every
        /// row.
        /// </summary>
        public int[]            weights;
        
        /// <summary>
        /// Takes the five weights as separate arguments so each table row fits on one line. No
        /// range or sign check is made, so a negative or oversized value is stored exactly as
        /// given.
        /// </summary>
        public SSymbolNameWeights(string name,
                                  int i1, int i2, int i3, int i4, int i5)
        	{
        		symName = name;
        		// A fresh array per row, so two rows never share weights unless the struct itself
        		// is copied. Example: ("9",0,0,0,0,1) stores weights {0,0,0,0,1}, giving
        		// weights[4] = 1 and weights[0] through weights[3] = 0.
        		weights = new int[]{i1, i2, i3, i4, i5};
        	}
    }
    
    /// <summary>
    /// Awake skips this when it is left unassigned; otherwise it receives baseSNWDefs and
    /// weightedListDict.
    /// </summary>
    public ReelControlFSM baseGame;			// base game that will get math params set.
    /// <summary>
    /// Gets bonusSNWDefs and the same weightedListDict field as baseGame in Awake; when left
    /// unassigned it is skipped without error.
    /// </summary>
    public ReelControlFSM bonusGame;
    /// <summary>
    /// Public, but Awake overwrites it with the result of the scene search. Any value set in the
    /// inspector is therefore replaced, and the field ends up null when no component implements
    /// IWheel.
    /// </summary>
    public IWheel         wheelBonusGame;
    /// <summary>
    /// Overwritten in Awake the same way as wheelBonusGame, using an IPick search; null after Awake
    /// means no component in the scene implements IPick.
    /// </summary>
    public IPick          pickBonusGame;
    
    /// <summary>
    /// Base strip for the first reel, 70 rows. Being an array, its order is fixed as written, and
    /// inserting or removing a row shifts the index of every later row. Each of its four "o" rows
    /// carries weights 0,0,0,0,1, and several rows next to them have 0 as their first weight, such
    /// as the "k" and "10" rows with 0,1,1,1,1.
    /// </summary>
    static private SSymbolNameWeights[] reel1_def = new SSymbolNameWeights[]
    {
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("9",0,0,0,0,1),
	    new SSymbolNameWeights("o",0,0,0,0,1),
	    new SSymbolNameWeights("10",0,0,0,0,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("w",1,1,1,1,1),
	    new SSymbolNameWeights("w",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("k",0,1,1,1,1),
	    new SSymbolNameWeights("o",0,0,0,0,1),
	    new SSymbolNameWeights("10",0,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("b",1,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("10",0,1,1,1,1),
	    new SSymbolNameWeights("o",0,0,0,0,1),
	    new SSymbolNameWeights("10",0,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("b",1,1,1,1,1),
	    new SSymbolNameWeights("b",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("b",1,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("w",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("w",1,1,1,1,1),
	    new SSymbolNameWeights("w",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("q",0,1,1,1,1),
	    new SSymbolNameWeights("o",0,0,0,0,1),
	    new SSymbolNameWeights("9",1,1,1,1,1)
    };
    
    /// <summary>
    /// Base strip for the second reel, 85 rows. Besides three "o" rows with 0,0,0,0,1, it holds "m"
    /// rows with mixed weights: ("m",0,1,0,0,1) is non-zero only in the second and fifth entries,
    /// ("m",1,0,0,0,1) only in the first and fifth, and one "m" row has only the fifth.
    /// </summary>
    static private SSymbolNameWeights[] reel2_def = new SSymbolNameWeights[]
    {
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("b",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("k",0,1,1,1,1),
	    new SSymbolNameWeights("o",0,0,0,0,1),
	    new SSymbolNameWeights("q",0,1,1,1,1),
	    new SSymbolNameWeights("b",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("b",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("w",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("o",0,0,0,0,1),
	    new SSymbolNameWeights("10",0,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("w",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("b",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("b",1,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,0,1,1),
	    new SSymbolNameWeights("m",0,1,0,0,1),
	    new SSymbolNameWeights("j",0,1,0,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("9",0,1,1,1,1),
	    new SSymbolNameWeights("m",1,0,0,0,1),
	    new SSymbolNameWeights("j",1,1,0,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("q",0,1,1,1,1),
	    new SSymbolNameWeights("o",0,0,0,0,1),
	    new SSymbolNameWeights("9",0,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("w",1,1,1,1,1),
	    new SSymbolNameWeights("w",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,0,1,1),
	    new SSymbolNameWeights("m",0,0,0,0,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1)
    };
    
    /// <summary>
    /// Base strip for the third reel, 76 rows. One of its two "o" rows carries 0,1,0,0,1; every
    /// other "o" row in the base strips carries 0,0,0,0,1.
    /// </summary>
    static private SSymbolNameWeights[] reel3_def = new SSymbolNameWeights[]
    {
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("w",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("b",1,1,1,1,1),
	    new SSymbolNameWeights("b",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("w",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("b",1,1,1,1,1),
	    new SSymbolNameWeights("b",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("w",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("q",0,1,1,1,1),
	    new SSymbolNameWeights("o",0,1,0,0,1),
	    new SSymbolNameWeights("k",0,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("w",1,1,1,1,1),
	    new SSymbolNameWeights("k",0,1,1,1,1),
	    new SSymbolNameWeights("o",0,0,0,0,1),
	    new SSymbolNameWeights("k",0,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("b",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("w",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("b",1,1,1,1,1),
	    new SSymbolNameWeights("b",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("w",1,1,1,1,1),
	    new SSymbolNameWeights("w",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1)
    };
    
    /// <summary>
    /// Base strip for the fourth reel, 94 rows, with two "m" rows and two "o" rows. All four carry
    /// weights 0,0,0,0,1.
    /// </summary>
    static private SSymbolNameWeights[] reel4_def = new SSymbolNameWeights[]
    {
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("w",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("m",0,0,0,0,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("m",0,0,0,0,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("b",1,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("b",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("w",1,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("w",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("b",1,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("b",1,1,1,1,1),
	    new SSymbolNameWeights("b",1,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("w",1,1,1,1,1),
	    new SSymbolNameWeights("w",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("b",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("w",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("w",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("o",0,0,0,0,1),
	    new SSymbolNameWeights("10",0,1,1,1,1),
	    new SSymbolNameWeights("b",1,1,1,1,1),
	    new SSymbolNameWeights("b",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("w",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("k",0,1,1,1,1),
	    new SSymbolNameWeights("o",0,0,0,0,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("w",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1)
    };
    
    /// <summary>
    /// Base strip for the fifth reel, 112 rows, the longest of the set. Only two rows carry "o",
    /// each with 0,0,0,0,1, and each "o" row is followed by a "10" row; the "10" row after the
    /// second has 0,1,1,1,1.
    /// </summary>
    static private SSymbolNameWeights[] reel5_def = new SSymbolNameWeights[]
    {
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("9",0,1,1,1,1),
	    new SSymbolNameWeights("o",0,0,0,0,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("b",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("b",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("w",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("w",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("o",0,0,0,0,1),
	    new SSymbolNameWeights("10",0,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("b",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("b",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("w",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("w",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1)
    };
    
      /// <summary>
      /// Bonus strip for the first reel, 70 rows, row for row the same as reel1_def except that
      /// each "o" row holds another name ("9", "10", "j" or "k") with the same 0,0,0,0,1 weights.
      /// No bonus strip contains an "o" row.
      /// </summary>
      static private SSymbolNameWeights[] reel1_bonus_def = new SSymbolNameWeights[]
    {
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("9",0,0,0,0,1),
	    new SSymbolNameWeights("9",0,0,0,0,1),
	    new SSymbolNameWeights("10",0,0,0,0,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("w",1,1,1,1,1),
	    new SSymbolNameWeights("w",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("k",0,1,1,1,1),
	    new SSymbolNameWeights("10",0,0,0,0,1),
	    new SSymbolNameWeights("10",0,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("b",1,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("10",0,1,1,1,1),
	    new SSymbolNameWeights("j",0,0,0,0,1),
	    new SSymbolNameWeights("10",0,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("b",1,1,1,1,1),
	    new SSymbolNameWeights("b",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("b",1,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("w",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("w",1,1,1,1,1),
	    new SSymbolNameWeights("w",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("q",0,1,1,1,1),
	    new SSymbolNameWeights("k",0,0,0,0,1),
	    new SSymbolNameWeights("9",1,1,1,1,1)
    };
    
    /// <summary>
    /// Bonus strip for the second reel, 90 rows against 85 in reel2_def, with 5 as the fifth weight
    /// on every row. It holds eight "m" rows in two runs of four, each run starting right after a
    /// row with 0 in the third entry.
    /// </summary>
    static private SSymbolNameWeights[] reel2_bonus_def = new SSymbolNameWeights[]
    {
	    new SSymbolNameWeights("k",1,1,1,1,5),
	    new SSymbolNameWeights("b",1,1,1,1,5),
	    new SSymbolNameWeights("j",1,1,1,1,5),
	    new SSymbolNameWeights("c",1,1,1,1,5),
	    new SSymbolNameWeights("10",1,1,1,1,5),
	    new SSymbolNameWeights("c",1,1,1,1,5),
	    new SSymbolNameWeights("j",1,1,1,1,5),
	    new SSymbolNameWeights("9",1,1,1,1,5),
	    new SSymbolNameWeights("c",1,1,1,1,5),
	    new SSymbolNameWeights("k",1,1,1,1,5),
	    new SSymbolNameWeights("j",1,1,1,1,5),
	    new SSymbolNameWeights("10",1,1,1,1,5),
	    new SSymbolNameWeights("c",1,1,1,1,5),
	    new SSymbolNameWeights("9",1,1,1,1,5),
	    new SSymbolNameWeights("k",1,1,1,1,5),
	    new SSymbolNameWeights("c",1,1,1,1,5),
	    new SSymbolNameWeights("q",1,1,1,1,5),
	    new SSymbolNameWeights("k",1,1,1,1,5),
	    new SSymbolNameWeights("k",1,1,1,1,5),
	    new SSymbolNameWeights("c",1,1,1,1,5),
	    new SSymbolNameWeights("c",1,1,1,1,5),
	    new SSymbolNameWeights("j",1,1,1,1,5),
	    new SSymbolNameWeights("k",0,1,1,1,5),
	    new SSymbolNameWeights("9",0,0,0,0,5),
	    new SSymbolNameWeights("q",0,1,1,1,5),
	    new SSymbolNameWeights("b",1,1,1,1,5),
	    new SSymbolNameWeights("k",1,1,1,1,5),
	    new SSymbolNameWeights("b",1,1,1,1,5),
	    new SSymbolNameWeights("9",1,1,1,1,5),
	    new SSymbolNameWeights("w",1,1,1,1,5),
	    new SSymbolNameWeights("9",1,1,1,1,5),
	    new SSymbolNameWeights("c",1,1,1,1,5),
	    new SSymbolNameWeights("q",1,1,1,1,5),
	    new SSymbolNameWeights("c",1,1,1,1,5),
	    new SSymbolNameWeights("k",1,1,1,1,5),
	    new SSymbolNameWeights("c",1,1,1,1,5),
	    new SSymbolNameWeights("k",1,1,1,1,5),
	    new SSymbolNameWeights("10",0,0,0,0,5),
	    new SSymbolNameWeights("10",0,1,1,1,5),
	    new SSymbolNameWeights("9",1,1,1,1,5),
	    new SSymbolNameWeights("j",1,1,1,1,5),
	    new SSymbolNameWeights("w",1,1,1,1,5),
	    new SSymbolNameWeights("10",1,1,1,1,5),
	    new SSymbolNameWeights("j",1,1,1,1,5),
	    new SSymbolNameWeights("q",1,1,1,1,5),
	    new SSymbolNameWeights("b",1,1,1,1,5),
	    new SSymbolNameWeights("j",1,1,1,1,5),
	    new SSymbolNameWeights("9",1,1,1,1,5),
	    new SSymbolNameWeights("g",1,1,1,1,5),
	    new SSymbolNameWeights("j",1,1,1,1,5),
	    new SSymbolNameWeights("9",1,1,1,1,5),
	    new SSymbolNameWeights("b",1,1,1,1,5),
	    new SSymbolNameWeights("q",1,1,1,1,5),
	    new SSymbolNameWeights("9",1,1,0,1,5),
	    new SSymbolNameWeights("m",0,1,0,0,5),
	    new SSymbolNameWeights("m",0,1,0,0,5),
	    new SSymbolNameWeights("m",0,1,0,0,5),
	    new SSymbolNameWeights("m",0,1,0,0,5),
	    new SSymbolNameWeights("j",0,1,0,1,5),
	    new SSymbolNameWeights("q",1,1,1,1,5),
	    new SSymbolNameWeights("c",1,1,1,1,5),
	    new SSymbolNameWeights("9",0,1,1,1,5),
	    new SSymbolNameWeights("j",1,1,0,1,5),
	    new SSymbolNameWeights("d",1,1,1,1,5),
	    new SSymbolNameWeights("q",0,1,1,1,5),
	    new SSymbolNameWeights("j",0,0,0,0,5),
	    new SSymbolNameWeights("9",0,1,1,1,5),
	    new SSymbolNameWeights("c",1,1,1,1,5),
	    new SSymbolNameWeights("q",1,1,1,1,5),
	    new SSymbolNameWeights("10",1,1,1,1,5),
	    new SSymbolNameWeights("w",1,1,1,1,5),
	    new SSymbolNameWeights("w",1,1,1,1,5),
	    new SSymbolNameWeights("10",1,1,1,1,5),
	    new SSymbolNameWeights("10",1,1,0,1,5),
	    new SSymbolNameWeights("m",0,0,0,0,5),
	    new SSymbolNameWeights("m",0,1,0,0,5),
	    new SSymbolNameWeights("m",0,1,0,0,5),
	    new SSymbolNameWeights("m",0,1,0,0,5),
	    new SSymbolNameWeights("j",1,1,1,1,5),
	    new SSymbolNameWeights("d",1,1,1,1,5),
	    new SSymbolNameWeights("d",1,1,1,1,5),
	    new SSymbolNameWeights("j",1,1,1,1,5),
	    new SSymbolNameWeights("g",1,1,1,1,5),
	    new SSymbolNameWeights("q",1,1,1,1,5),
	    new SSymbolNameWeights("c",1,1,1,1,5),
	    new SSymbolNameWeights("9",1,1,1,1,5),
	    new SSymbolNameWeights("k",1,1,1,1,5),
	    new SSymbolNameWeights("j",1,1,1,1,5),
	    new SSymbolNameWeights("q",1,1,1,1,5),
	    new SSymbolNameWeights("d",1,1,1,1,5)
    };
    
    /// <summary>
    /// Bonus strip for the third reel, 76 rows like reel3_def. The two "o" positions hold "q"
    /// (0,1,0,0,1) and "k" (0,0,0,0,1) instead.
    /// </summary>
    static private SSymbolNameWeights[] reel3_bonus_def = new SSymbolNameWeights[]
    {
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("w",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("b",1,1,1,1,1),
	    new SSymbolNameWeights("b",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("w",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("b",1,1,1,1,1),
	    new SSymbolNameWeights("b",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("w",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("q",0,1,1,1,1),
	    new SSymbolNameWeights("q",0,1,0,0,1),
	    new SSymbolNameWeights("k",0,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("w",1,1,1,1,1),
	    new SSymbolNameWeights("k",0,1,1,1,1),
	    new SSymbolNameWeights("k",0,0,0,0,1),
	    new SSymbolNameWeights("k",0,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("b",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("w",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("b",1,1,1,1,1),
	    new SSymbolNameWeights("b",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("w",1,1,1,1,1),
	    new SSymbolNameWeights("w",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1)
    };
    
    /// <summary>
    /// Bonus strip for the fourth reel, 100 rows against 94 in reel4_def, with 5 as the fifth
    /// weight throughout. Its eight "m" rows come in two runs of four, each run led by an "m" row
    /// with 0,0,0,0,5 and followed by three with 0,1,0,0,5.
    /// </summary>
    static private SSymbolNameWeights[] reel4_bonus_def = new SSymbolNameWeights[]
    {
	    new SSymbolNameWeights("9",1,1,1,1,5),
	    new SSymbolNameWeights("d",1,1,1,1,5),
	    new SSymbolNameWeights("d",1,1,1,1,5),
	    new SSymbolNameWeights("j",1,1,1,1,5),
	    new SSymbolNameWeights("w",1,1,1,1,5),
	    new SSymbolNameWeights("9",1,1,1,1,5),
	    new SSymbolNameWeights("10",1,1,1,1,5),
	    new SSymbolNameWeights("j",1,1,1,1,5),
	    new SSymbolNameWeights("10",1,1,1,1,5),
	    new SSymbolNameWeights("c",1,1,1,1,5),
	    new SSymbolNameWeights("9",1,1,1,1,5),
	    new SSymbolNameWeights("10",1,1,1,1,5),
	    new SSymbolNameWeights("j",1,1,1,1,5),
	    new SSymbolNameWeights("q",1,1,1,1,5),
	    new SSymbolNameWeights("c",1,1,1,1,5),
	    new SSymbolNameWeights("10",1,1,1,1,5),
	    new SSymbolNameWeights("d",1,1,1,1,5),
	    new SSymbolNameWeights("k",1,1,1,1,5),
	    new SSymbolNameWeights("m",0,0,0,0,5),
	    new SSymbolNameWeights("m",0,1,0,0,5),
	    new SSymbolNameWeights("m",0,1,0,0,5),
	    new SSymbolNameWeights("m",0,1,0,0,5),
	    new SSymbolNameWeights("9",1,1,1,1,5),
	    new SSymbolNameWeights("10",1,1,1,1,5),
	    new SSymbolNameWeights("q",1,1,1,1,5),
	    new SSymbolNameWeights("c",1,1,1,1,5),
	    new SSymbolNameWeights("j",1,1,1,1,5),
	    new SSymbolNameWeights("c",1,1,1,1,5),
	    new SSymbolNameWeights("c",1,1,1,1,5),
	    new SSymbolNameWeights("9",1,1,1,1,5),
	    new SSymbolNameWeights("d",1,1,1,1,5),
	    new SSymbolNameWeights("k",1,1,1,1,5),
	    new SSymbolNameWeights("m",0,0,0,0,5),
	    new SSymbolNameWeights("m",0,1,0,0,5),
	    new SSymbolNameWeights("m",0,1,0,0,5),
	    new SSymbolNameWeights("m",0,1,0,0,5),
	    new SSymbolNameWeights("9",1,1,1,1,5),
	    new SSymbolNameWeights("g",1,1,1,1,5),
	    new SSymbolNameWeights("j",1,1,1,1,5),
	    new SSymbolNameWeights("c",1,1,1,1,5),
	    new SSymbolNameWeights("k",1,1,1,1,5),
	    new SSymbolNameWeights("b",1,1,1,1,5),
	    new SSymbolNameWeights("q",1,1,1,1,5),
	    new SSymbolNameWeights("k",1,1,1,1,5),
	    new SSymbolNameWeights("b",1,1,1,1,5),
	    new SSymbolNameWeights("k",1,1,1,1,5),
	    new SSymbolNameWeights("w",1,1,1,1,5),
	    new SSymbolNameWeights("q",1,1,1,1,5),
	    new SSymbolNameWeights("w",1,1,1,1,5),
	    new SSymbolNameWeights("9",1,1,1,1,5),
	    new SSymbolNameWeights("b",1,1,1,1,5),
	    new SSymbolNameWeights("q",1,1,1,1,5),
	    new SSymbolNameWeights("b",1,1,1,1,5),
	    new SSymbolNameWeights("b",1,1,1,1,5),
	    new SSymbolNameWeights("q",1,1,1,1,5),
	    new SSymbolNameWeights("w",1,1,1,1,5),
	    new SSymbolNameWeights("w",1,1,1,1,5),
	    new SSymbolNameWeights("10",1,1,1,1,5),
	    new SSymbolNameWeights("c",1,1,1,1,5),
	    new SSymbolNameWeights("k",1,1,1,1,5),
	    new SSymbolNameWeights("c",1,1,1,1,5),
	    new SSymbolNameWeights("j",1,1,1,1,5),
	    new SSymbolNameWeights("b",1,1,1,1,5),
	    new SSymbolNameWeights("10",1,1,1,1,5),
	    new SSymbolNameWeights("g",1,1,1,1,5),
	    new SSymbolNameWeights("q",1,1,1,1,5),
	    new SSymbolNameWeights("w",1,1,1,1,5),
	    new SSymbolNameWeights("k",1,1,1,1,5),
	    new SSymbolNameWeights("w",1,1,1,1,5),
	    new SSymbolNameWeights("k",1,1,1,1,5),
	    new SSymbolNameWeights("c",1,1,1,1,5),
	    new SSymbolNameWeights("10",1,1,1,1,5),
	    new SSymbolNameWeights("k",1,1,1,1,5),
	    new SSymbolNameWeights("9",0,0,0,0,5),
	    new SSymbolNameWeights("10",0,1,1,1,5),
	    new SSymbolNameWeights("b",1,1,1,1,5),
	    new SSymbolNameWeights("b",1,1,1,1,5),
	    new SSymbolNameWeights("j",1,1,1,1,5),
	    new SSymbolNameWeights("j",1,1,1,1,5),
	    new SSymbolNameWeights("9",1,1,1,1,5),
	    new SSymbolNameWeights("w",1,1,1,1,5),
	    new SSymbolNameWeights("10",1,1,1,1,5),
	    new SSymbolNameWeights("k",0,1,1,1,5),
	    new SSymbolNameWeights("10",0,0,0,0,5),
	    new SSymbolNameWeights("q",1,1,1,1,5),
	    new SSymbolNameWeights("9",1,1,1,1,5),
	    new SSymbolNameWeights("j",1,1,1,1,5),
	    new SSymbolNameWeights("d",1,1,1,1,5),
	    new SSymbolNameWeights("k",1,1,1,1,5),
	    new SSymbolNameWeights("q",1,1,1,1,5),
	    new SSymbolNameWeights("9",1,1,1,1,5),
	    new SSymbolNameWeights("d",1,1,1,1,5),
	    new SSymbolNameWeights("j",1,1,1,1,5),
	    new SSymbolNameWeights("k",1,1,1,1,5),
	    new SSymbolNameWeights("j",1,1,1,1,5),
	    new SSymbolNameWeights("g",1,1,1,1,5),
	    new SSymbolNameWeights("g",1,1,1,1,5),
	    new SSymbolNameWeights("q",1,1,1,1,5),
	    new SSymbolNameWeights("w",1,1,1,1,5),
	    new SSymbolNameWeights("9",1,1,1,1,5)
    };
    
    /// <summary>
    /// Bonus strip for the fifth reel, 112 rows like reel5_def. The two "o" positions hold "j" and
    /// "q" with the same 0,0,0,0,1 weights.
    /// </summary>
    static private SSymbolNameWeights[] reel5_bonus_def = new SSymbolNameWeights[]
    {
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("9",0,1,1,1,1),
	    new SSymbolNameWeights("j",0,0,0,0,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("b",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("b",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("w",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("w",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("q",0,0,0,0,1),
	    new SSymbolNameWeights("10",0,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("b",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("b",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("w",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("d",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("10",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("q",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("w",1,1,1,1,1),
	    new SSymbolNameWeights("k",1,1,1,1,1),
	    new SSymbolNameWeights("c",1,1,1,1,1),
	    new SSymbolNameWeights("9",1,1,1,1,1),
	    new SSymbolNameWeights("j",1,1,1,1,1),
	    new SSymbolNameWeights("g",1,1,1,1,1)
    };

    /// <summary>
    /// Index 0 is the first reel's strip and index 4 the fifth. Static initializers run in textual
    /// order, so this line must stay below the five arrays it lists; moved above them, it would
    /// capture five null references.
    /// </summary>
    static private SSymbolNameWeights[][] baseSNWDefs = new SSymbolNameWeights[][] {reel1_def, reel2_def, reel3_def, reel4_def, reel5_def};
    /// <summary>
    /// Bonus counterpart handed to bonusGame, under the same ordering rule. Strip lengths differ
    /// between the sets (the second reel has 85 rows against 90, the fourth 94 against 100), so a
    /// bonus strip cannot be indexed by a position taken from its base strip.
    /// </summary>
    static private SSymbolNameWeights[][] bonusSNWDefs = new SSymbolNameWeights[][] {reel1_bonus_def, reel2_bonus_def, reel3_bonus_def, reel4_bonus_def, reel5_bonus_def};
    
    /// <summary>
    /// Ten values in a fixed order, with 10 appearing four times. Its distinct values 5, 10, 25,
    /// 50, 100, 250 and 500 are exactly the first numbers of each of the three wheelValWTable lists
    /// below, so an amount added here has no entry in those lists until one is added there too.
    /// </summary>
    static private int[] wheelCreditAmounts = new int[] { 10, 25, 10, 500, 10, 50, 5, 100, 10, 250 };
    /// <summary>
    /// Eight values, with 2, 5 and 10 each appearing twice. Its distinct values 2, 5, 10, 15 and 25
    /// are exactly the first numbers of each wheelMultWTable list.
    /// </summary>
    static private int[] wheelMultiplierAmounts = new int[] { 2, 25, 2, 10, 5, 15, 5, 10 };
    /// <summary>
    /// First argument to the wheel: index 0 holds the credit amounts and index 1 the multipliers.
    /// </summary>
    static private int[][] wheelValues = new int[][] { wheelCreditAmounts, wheelMultiplierAmounts };
    /// <summary>
    /// First of three credit tables. Its second numbers total 283 (35+65+70+70+25+10+8), and 240 of
    /// them sit on 5 through 50, against 78 of 207 in wheelValWTable3 and 48 of 220 in
    /// wheelValWTable4.
    /// </summary>
    static private SWeightValue[] wheelValWTable = new SWeightValue[]
    {
    	new SWeightValue(5,35),
    	new SWeightValue(10,65),
    	new SWeightValue(25,70),
        new SWeightValue(50,70),
        new SWeightValue(100,25),
        new SWeightValue(250,10),
        new SWeightValue(500,8),
    } ;
    /// <summary>
    /// Built after the array above, so the constructor receives the filled array; if the two lines
    /// swapped places, it would receive null. The same holds for every SWeightedList field in this
    /// class.
    /// </summary>
    static private SWeightedList wheelValWTableList = new SWeightedList(wheelValWTable);
    /// <summary>
    /// Second numbers total 207 (12+20+23+23+75+30+24). The entry for 100 alone holds 75, against
    /// 25 of 283 in wheelValWTable.
    /// </summary>
    static private SWeightValue[] wheelValWTable3 = new SWeightValue[]
    {
    	new SWeightValue(5,12),
    	new SWeightValue(10,20),
    	new SWeightValue(25,23),
        new SWeightValue(50,23),
        new SWeightValue(100,75),
        new SWeightValue(250,30),
        new SWeightValue(500,24),
    } ;
    static private SWeightedList wheelValWTable3List = new SWeightedList(wheelValWTable3);
    /// <summary>
    /// Second numbers total 220 (7+13+14+14+100+40+32). The entry for 100 holds 100 of them, and
    /// 250 and 500 together hold 72.
    /// </summary>
    static private SWeightValue[] wheelValWTable4 = new SWeightValue[]
    {
    	new SWeightValue(5,7),
    	new SWeightValue(10,13),
    	new SWeightValue(25,14),
        new SWeightValue(50,14),
        new SWeightValue(100,100),
        new SWeightValue(250,40),
        new SWeightValue(500,32),
    } ;
    static private SWeightedList wheelValWTable4List = new SWeightedList(wheelValWTable4);
    /// <summary>
    /// Index 0 is the unsuffixed list, 1 the list named with 3, and 2 the list named with 4; the
    /// wheel receives them in this order as its second argument.
    /// </summary>
    static private SWeightedList[] wheelValWTableLists = new SWeightedList[] { wheelValWTableList, wheelValWTable3List, wheelValWTable4List };
    /// <summary>
    /// Second numbers total 62 (7+15+25+12+3). The entry for 10 holds the largest share, 25 of 62,
    /// and 25 the smallest, 3.
    /// </summary>
    static private SWeightValue[] wheelMultWTable = new SWeightValue[]
    {
    	new SWeightValue(2,7),
    	new SWeightValue(5,15),
    	new SWeightValue(10,25),
        new SWeightValue(15,12),
        new SWeightValue(25,3),
    } ;
    static private SWeightedList wheelMultWTableList = new SWeightedList(wheelMultWTable);
    /// <summary>
    /// Also totals 62 (3+7+25+24+3), but compared with wheelMultWTable it moves weight from 2 and 5
    /// (10 together, against 22) onto 15 (24, against 12).
    /// </summary>
    static private SWeightValue[] wheelMultWTable3 = new SWeightValue[]
    {
    	new SWeightValue(2,3),
    	new SWeightValue(5,7),
    	new SWeightValue(10,25),
        new SWeightValue(15,24),
        new SWeightValue(25,3),
    } ;
    static private SWeightedList wheelMultWTable3List = new SWeightedList(wheelMultWTable3);
    /// <summary>
    /// Totals 72 (2+4+25+36+5). The entry for 15 holds 36, half of the total, while 2 holds only 2.
    /// </summary>
    static private SWeightValue[] wheelMultWTable4 = new SWeightValue[]
    {
    	new SWeightValue(2,2),
    	new SWeightValue(5,4),
    	new SWeightValue(10,25),
        new SWeightValue(15,36),
        new SWeightValue(25,5),
    } ;
    static private SWeightedList wheelMultWTable4List = new SWeightedList(wheelMultWTable4);
        /// <summary>
        /// Third argument to the wheel, in the same index order as wheelValWTableLists, so index 1
        /// of each array pairs the two tables named with 3.
        /// </summary>
        static private SWeightedList[] wheelMultWTableLists = new SWeightedList[] { wheelMultWTableList, wheelMultWTable3List, wheelMultWTable4List };
    
    /// <summary>
    /// First-level list of the first pick set: first numbers 10, 20 and 24, second numbers
    /// totalling 80 (25+50+5), with 20 holding 50 of them.
    /// </summary>
    static private SWeightValue[] pickLevel1Vals = new SWeightValue[] { 
	    new SWeightValue(10, 25),
	    new SWeightValue(20, 50),
	    new SWeightValue(24, 5)
    };
    
    /// <summary>
    /// Wrapped after its array, following the same declaration-order rule as every list here.
    /// </summary>
    static private SWeightedList pickLevel1ValsList = new SWeightedList(pickLevel1Vals);
    
    /// <summary>
    /// Second-level list of the first set: first numbers 20, 24 and 30; second numbers total 90
    /// (25+50+15).
    /// </summary>
    static private SWeightValue[] pickLevel2Vals = new SWeightValue[] {
    	
     	new SWeightValue(20, 25),
		new SWeightValue(24, 50),
		new SWeightValue(30, 15)
    };
    static private SWeightedList pickLevel2ValsList = new SWeightedList(pickLevel2Vals);
    
    /// <summary>
    /// Third-level list: first numbers 50, 60 and 70, second numbers again 25, 50 and 15 (total
    /// 90).
    /// </summary>
    static private SWeightValue[] pickLevel3Vals = new SWeightValue[] {
    	new SWeightValue(50, 25),
		new SWeightValue(60, 50),
		new SWeightValue(70, 15)
    };
    static private SWeightedList pickLevel3ValsList = new SWeightedList(pickLevel3Vals);
    
    /// <summary>
    /// Fourth-level list: first numbers 80, 100 and 150; second numbers total 80, with only 5 on
    /// 150.
    /// </summary>
    static private SWeightValue[] pickLevel4Vals = new SWeightValue[] {
		new SWeightValue(80, 25),
		new SWeightValue(100, 50),
		new SWeightValue(150, 5)
    };
    static private SWeightedList pickLevel4ValsList = new SWeightedList(pickLevel4Vals);
    
    /// <summary>
    /// Two-pair named list: first numbers 50 and 60 (the same as the two lowest in pickLevel3Vals),
    /// second numbers 25 and 50 (total 75).
    /// </summary>
    static private SWeightValue[] dorothyVals = new SWeightValue[] {
    	new SWeightValue(50, 25),
		new SWeightValue(60, 50)
    };
    static private SWeightedList dorothyValsList = new SWeightedList(dorothyVals);
    
    /// <summary>
    /// First numbers 60 and 70, the two highest in pickLevel3Vals; second numbers 50 and 15 (total
    /// 65).
    /// </summary>
    static private SWeightValue[] scarecrowVals = new SWeightValue[] {
    	new SWeightValue(60, 50),
		new SWeightValue(70, 15)
    };
    static private SWeightedList scarecrowValsList = new SWeightedList(scarecrowVals);
    
    /// <summary>
    /// First numbers 80 and 90, second numbers 50 and 15 (total 65).
    /// </summary>
    static private SWeightValue[] tinmanVals = new SWeightValue[] {
    	new SWeightValue(80, 50),
		new SWeightValue(90, 15)
    };
    static private SWeightedList tinmanValsList = new SWeightedList(tinmanVals);
    
    /// <summary>
    /// First numbers 100 and 150, matching the upper two of pickLevel4Vals; second numbers 50 and 5
    /// (total 55).
    /// </summary>
    static private SWeightValue[] lionVals = new SWeightValue[] {
    	new SWeightValue(100, 50),
		new SWeightValue(150, 5)
    };
    static private SWeightedList lionValsList = new SWeightedList(lionVals);
    
    /// <summary>
    /// First pick set, index 0 of pickLevelValsBonusList. Slots 0 to 3 are the level lists and
    /// slots 4 to 7 the named lists; reordering them changes which list sits in which slot for the
    /// pick game.
    /// </summary>
    static private SWeightedList[] pickLevelVals2BonusList = new SWeightedList[] {   
	     pickLevel1ValsList,
	     pickLevel2ValsList,
	     pickLevel3ValsList,
	     pickLevel4ValsList,
	     dorothyValsList,
	     scarecrowValsList,
	     tinmanValsList,
	     lionValsList
	    };
	    
    /// <summary>
    /// First level of the second set: first numbers 10, 20 and 30, with the same second numbers 25,
    /// 50 and 5 as pickLevel1Vals.
    /// </summary>
    static private SWeightValue[] pickLevel1Vals3 = new SWeightValue[] { 
	    new SWeightValue(10, 25),
	    new SWeightValue(20, 50),
	    new SWeightValue(30, 5)
    };
    
    static private SWeightedList pickLevel1ValsList3 = new SWeightedList(pickLevel1Vals3);
    
    /// <summary>
    /// First numbers 20, 30 and 50, against 20, 24 and 30 in the first set; second numbers
    /// unchanged at 25, 50 and 15.
    /// </summary>
    static private SWeightValue[] pickLevel2Vals3 = new SWeightValue[] {
    	
     	new SWeightValue(20, 25),
		new SWeightValue(30, 50),
		new SWeightValue(50, 15)
    };
    static private SWeightedList pickLevel2ValsList3 = new SWeightedList(pickLevel2Vals3);
    
    /// <summary>
    /// First numbers 70, 80 and 100, against 50, 60 and 70 in the first set.
    /// </summary>
    static private SWeightValue[] pickLevel3Vals3 = new SWeightValue[] {
    	new SWeightValue(70, 25),
		new SWeightValue(80, 50),
		new SWeightValue(100, 15)
    };
    static private SWeightedList pickLevel3ValsList3 = new SWeightedList(pickLevel3Vals3);
    
    /// <summary>
    /// First numbers 100, 140 and 200, against 80, 100 and 150 in the first set; second numbers 25,
    /// 50 and 5.
    /// </summary>
    static private SWeightValue[] pickLevel4Vals3 = new SWeightValue[] {
		new SWeightValue(100, 25),
		new SWeightValue(140, 50),
		new SWeightValue(200, 5)
    };
    static private SWeightedList pickLevel4ValsList3 = new SWeightedList(pickLevel4Vals3);
    
    /// <summary>
    /// First numbers 70 and 80; in each of the four named lists of this set, every first number is
    /// 20 above its counterpart in the first set, except lion's upper value, which is also 20
    /// higher (150 to 170).
    /// </summary>
    static private SWeightValue[] dorothyVals3 = new SWeightValue[] {
    	new SWeightValue(70, 25),
		new SWeightValue(80, 50)
    };
    static private SWeightedList dorothyValsList3 = new SWeightedList(dorothyVals3);
    
    static private SWeightValue[] scarecrowVals3 = new SWeightValue[] {
    	new SWeightValue(80, 50),
		new SWeightValue(90, 15)
    };
    static private SWeightedList scarecrowValsList3 = new SWeightedList(scarecrowVals3);
    
    static private SWeightValue[] tinmanVals3 = new SWeightValue[] {
    	new SWeightValue(100, 50),
		new SWeightValue(110, 15)
    };
    static private SWeightedList tinmanValsList3 = new SWeightedList(tinmanVals3);
    
    static private SWeightValue[] lionVals3 = new SWeightValue[] {
    	new SWeightValue(120, 50),
		new SWeightValue(170, 5)
    };
    static private SWeightedList lionValsList3 = new SWeightedList(lionVals3);
    
    /// <summary>
    /// Second set, index 1, in the same eight-slot layout. Every first number here is at least the
    /// matching one in the first set, and every second number is identical to it.
    /// </summary>
    static private SWeightedList[] pickLevelVals3BonusList = new SWeightedList[] {   
	     pickLevel1ValsList3,
	     pickLevel2ValsList3,
	     pickLevel3ValsList3,
	     pickLevel4ValsList3,
	     dorothyValsList3,
	     scarecrowValsList3,
	     tinmanValsList3,
	     lionValsList3
	    };
	    
	    
    /// <summary>
    /// First level of the third set: first numbers 40, 80 and 150, already above any first-level
    /// value in the other sets, with second numbers 25, 50 and 5.
    /// </summary>
    static private SWeightValue[] pickLevel1Vals4 = new SWeightValue[] { 
	    new SWeightValue(40, 25),
	    new SWeightValue(80, 50),
	    new SWeightValue(150, 5)
    };
    
    static private SWeightedList pickLevel1ValsList4 = new SWeightedList(pickLevel1Vals4);
    
    /// <summary>
    /// First numbers 150, 200 and 250, with second numbers 25, 50 and 15.
    /// </summary>
    static private SWeightValue[] pickLevel2Vals4 = new SWeightValue[] {
    	
     	new SWeightValue(150, 25),
		new SWeightValue(200, 50),
		new SWeightValue(250, 15)
    };
    static private SWeightedList pickLevel2ValsList4 = new SWeightedList(pickLevel2Vals4);
    
    /// <summary>
    /// First numbers 300, 330 and 450, with second numbers 25, 50 and 15.
    /// </summary>
    static private SWeightValue[] pickLevel3Vals4 = new SWeightValue[] {
    	new SWeightValue(300, 25),
		new SWeightValue(330, 50),
		new SWeightValue(450, 15)
    };
    static private SWeightedList pickLevel3ValsList4 = new SWeightedList(pickLevel3Vals4);
    
    /// <summary>
    /// First numbers 600, 800 and 1000, the largest in any pick table; second numbers 25, 50 and 5
    /// (total 80).
    /// </summary>
    static private SWeightValue[] pickLevel4Vals4 = new SWeightValue[] {
		new SWeightValue(600, 25),
		new SWeightValue(800, 50),
		new SWeightValue(1000, 5)
    };
    static private SWeightedList pickLevel4ValsList4 = new SWeightedList(pickLevel4Vals4);
    
    /// <summary>
    /// Named lists of this set: dorothy 100/120, scarecrow 120/150, tinman 160/190 and lion
    /// 200/250, each keeping the second numbers of its first-set counterpart.
    /// </summary>
    static private SWeightValue[] dorothyVals4 = new SWeightValue[] {
    	new SWeightValue(100, 25),
		new SWeightValue(120, 50)
    };
    static private SWeightedList dorothyValsList4 = new SWeightedList(dorothyVals4);
    
    static private SWeightValue[] scarecrowVals4 = new SWeightValue[] {
    	new SWeightValue(120, 50),
		new SWeightValue(150, 15)
    };
    static private SWeightedList scarecrowValsList4 = new SWeightedList(scarecrowVals4);
    
    static private SWeightValue[] tinmanVals4 = new SWeightValue[] {
    	new SWeightValue(160, 50),
		new SWeightValue(190, 15)
    };
    static private SWeightedList tinmanValsList4 = new SWeightedList(tinmanVals4);
    
    static private SWeightValue[] lionVals4 = new SWeightValue[] {
    	new SWeightValue(200, 50),
		new SWeightValue(250, 5)
    };
    static private SWeightedList lionValsList4 = new SWeightedList(lionVals4);
    
    /// <summary>
    /// Third set, index 2, in the same slot layout; every first number exceeds the matching one in
    /// the second set.
    /// </summary>
    static private SWeightedList[] pickLevelVals4BonusList = new SWeightedList[] {   
	     pickLevel1ValsList4,
	     pickLevel2ValsList4,
	     pickLevel3ValsList4,
	     pickLevel4ValsList4,
	     dorothyValsList4,
	     scarecrowValsList4,
	     tinmanValsList4,
	     lionValsList4
	    };
	    
    
    /// <summary>
    /// Outer index picks the set: 0 holds the lists named with 2, 1 those with 3, and 2 those with
    /// 4. Across the three sets, matching lists have identical second numbers and only the first
    /// numbers grow. For example, level 4's middle value goes 100, 140, 800 while its second number
    /// stays 50.
    /// </summary>
    static private SWeightedList[][] pickLevelValsBonusList = new SWeightedList[][] { 
    	pickLevelVals2BonusList,
    	pickLevelVals3BonusList,
    	pickLevelVals4BonusList
    };



    /// <summary>
    /// Each of these level lists holds only -1 and 1 as first numbers, and each has second numbers
    /// totalling 100. The share on -1 falls from level to level: 25, 20, 10, then 5.
    /// </summary>
    static private SWeightValue[] pickLevel1Poop = new SWeightValue[] { 
	    new SWeightValue(-1, 25),
	    new SWeightValue(1, 75)
    };
    
    /// <summary>
    /// Level 1: 25 of 100 on -1, 75 on 1.
    /// </summary>
    static private SWeightedList pickLevel1PoopList = new SWeightedList(pickLevel1Poop);
    
    static private SWeightValue[] pickLevel2Poop = new SWeightValue[] {
    	
     	new SWeightValue(-1, 20),
		new SWeightValue(1, 80)
    };
    /// <summary>
    /// Level 2: 20 on -1, 80 on 1.
    /// </summary>
    static private SWeightedList pickLevel2PoopList = new SWeightedList(pickLevel2Poop);
    
    static private SWeightValue[] pickLevel3Poop = new SWeightValue[] {
    	new SWeightValue(-1, 10),
		new SWeightValue(1, 90)
    };
    /// <summary>
    /// Level 3: 10 on -1, 90 on 1.
    /// </summary>
    static private SWeightedList pickLevel3PoopList = new SWeightedList(pickLevel3Poop);
    
    static private SWeightValue[] pickLevel4Poop = new SWeightValue[] {
		new SWeightValue(-1, 5),
		new SWeightValue(1, 95)
    };
    /// <summary>
    /// Level 4: 5 on -1, 95 on 1.
    /// </summary>
    static private SWeightedList pickLevel4PoopList = new SWeightedList(pickLevel4Poop);
    
    
    /// <summary>
    /// Four lists, index 0 for level 1. Unlike the value lists there is no per-set variant; the
    /// pick game receives this one array as its second argument, whichever set is in use.
    /// </summary>
    static private SWeightedList[] pickLevelPoopList = new SWeightedList[] { 
    	pickLevel1PoopList,
    	pickLevel2PoopList,
    	pickLevel3PoopList,
    	pickLevel4PoopList
    };
    
/////////////////////////////////Tornado equations
    static private SWeightValue[] tornadoVals5 = new SWeightValue[] {
					   
					    new SWeightValue(0,97),
					    new SWeightValue(1,3)
					   };
	/// <summary>
	/// Holds the pairs (0,97) and (1,3), whose second numbers total 100 with 3 on 1. tornadoVals3
	/// holds the same pairs, so lists 5 and 3 have equal content though they are separate objects.
	/// </summary>
	static private SWeightedList tornadoList5 = new SWeightedList(tornadoVals5);
	
	
	static private SWeightValue[] tornadoVals4 = new SWeightValue[] {
					   
					    new SWeightValue(0,92),
					    new SWeightValue(1,8)
					   };
	/// <summary>
	/// Second numbers total 100 with 8 on 1, the largest share among the five event lists.
	/// </summary>
	static private SWeightedList tornadoList4 = new SWeightedList(tornadoVals4);
	static private SWeightValue[] tornadoVals3 = new SWeightValue[] {
					   
					    new SWeightValue(0,97),
					    new SWeightValue(1,3)
					   };
	/// <summary>
	/// Same pairs as tornadoVals5: 3 of 100 on 1.
	/// </summary>
	static private SWeightedList tornadoList3 = new SWeightedList(tornadoVals3);
	static private SWeightValue[] tornadoVals2 = new SWeightValue[] {
					   
					    new SWeightValue(0,397),
					    new SWeightValue(1,3)
					   };
	/// <summary>
	/// Second numbers total 400 (397+3), so 1 keeps 3 of 400, a quarter of its share in lists 3 and
	/// 5.
	/// </summary>
	static private SWeightedList tornadoList2 = new SWeightedList(tornadoVals2);
	static private SWeightValue[] tornadoVals1 = new SWeightValue[] {
					   
					    new SWeightValue(0,1997),
					    new SWeightValue(1,3)
					   };
	/// <summary>
	/// Second numbers total 2000 (1997+3), the smallest share for 1: 3 in 2000 against 3 in 100 for
	/// lists 3 and 5.
	/// </summary>
	static private SWeightedList tornadoList1 = new SWeightedList(tornadoVals1);
	
	/// <summary>
	/// Six counts, 1 to 5 and 8, with no 6 or 7. Second numbers total 535 (80+120+200+85+45+5),
	/// with 3 holding 200 and 8 only 5.
	/// </summary>
	static private SWeightValue[] tornadoWildCountVals = new SWeightValue[]{
			new SWeightValue(1, 80),
			new SWeightValue(2, 120),
			new SWeightValue(3, 200),
			new SWeightValue(4, 85),
			new SWeightValue(5, 45),
			new SWeightValue(8, 5)		
		};
		static private SWeightedList tornadoWildCountList = new SWeightedList(tornadoWildCountVals);
		
		/// <summary>
		/// First numbers 1 through 4, with no entry for 0 or 5. Second numbers total 370
		/// (50+150+20+150), with 2 and 4 holding 150 each and 3 only 20.
		/// </summary>
		static private SWeightValue[] tornadoReelIndexVals = new SWeightValue[]{
			new SWeightValue(1, 50),
			new SWeightValue(2, 150),
			new SWeightValue(3, 20),
			new SWeightValue(4, 150)
		};
		static private SWeightedList tornadoReelIndexList = new SWeightedList(tornadoReelIndexVals);
		
		
    /// <summary>
    /// Scans every GameObject that FindSceneObjectsOfType returns and each MonoBehaviour on it,
    /// looking for the first component whose runtime type is assignable to interType. It returns
    /// that component at once, or null after a scan that finds none. When several components match,
    /// the winner depends on the order Unity returns objects and components. The scan visits every
    /// object in the scene, and Awake runs it twice, once per interface.
    /// </summary>
    private object FindInterface(System.Type interType)
    {
    	// Stays null unless a match is found, which gives the null result for a scene with no
    	// implementer.
    	object foundObj = null;
    	
        // Returned as object[]; the foreach below casts each element to GameObject, which holds
        // because only GameObjects were asked for.
        object[] gameObjs = GameObject.FindSceneObjectsOfType(typeof(GameObject));
        foreach (GameObject g in gameObjs) {
        	// The enabled state of each component is not checked here, so a disabled implementer
        	// still matches.
        	MonoBehaviour[] mBehaviours = g.GetComponents<MonoBehaviour>();
        	foreach(MonoBehaviour mb in mBehaviours)
        	{	 
			// Null entries are logged with the object's name and skipped, so one bad component
			// does not stop the search. Unity's overloaded == also reports destroyed components as
			// null.
			if(mb == null)
			{
				Debug.LogError("Monobehaviour is null on gameobject : " + g.name);
				continue;
			}
        		// IsAssignableFrom is true when mb's type implements interType or derives from it,
        		// so a subclass of an implementer matches as well.
        		if(interType.IsAssignableFrom(mb.GetType()))
        		{
        			foundObj = mb;
        			Debug.LogWarning("Found IWheel Object!");
        			// Returns on the first match, so later components on this or any other object
        			// are never examined.
        			return foundObj;
        		}
        	}
        }
        
        return foundObj;
    }
    
    /// <summary>
    /// Registers the seven tornado lists under string keys; the number in each TORNADO_EVENT key
    /// equals the list's suffix. Dictionary.Add throws ArgumentException on a duplicate key, so
    /// calling this twice on the same instance, or adding a key that is already present, fails at
    /// that call. Any lookup by a key renamed here would then miss.
    /// </summary>
    private void CreateWeightedListDict()
    {
    	weightedListDict.Add("TORNADO_EVENT_1", tornadoList1);
	weightedListDict.Add("TORNADO_EVENT_2", tornadoList2);
	weightedListDict.Add("TORNADO_EVENT_3", tornadoList3);
	weightedListDict.Add("TORNADO_EVENT_4", tornadoList4);
	weightedListDict.Add("TORNADO_EVENT_5", tornadoList5);
	weightedListDict.Add("TORNADO_WILD_COUNT", tornadoWildCountList);
	weightedListDict.Add("TORNADO_REEL_INDEX", tornadoReelIndexList);
    }
    /// <summary>
    /// Created when the component is constructed, so it already exists, empty, when Awake fills it.
    /// Its values are the static lists, so every instance's dictionary holds the same list objects.
    /// </summary>
    private Dictionary<string, SWeightedList> weightedListDict = new Dictionary<string,SWeightedList>();

    /// <summary>
    /// Unity calls Awake once per instance when it loads. The steps run in this order: fill the
    /// dictionary, configure each assigned reel controller, then search the scene for the wheel and
    /// pick games and pass them their tables. A missing baseGame, bonusGame, IWheel or IPick is
    /// skipped without error, so a scene lacking any of them still loads.
    /// </summary>
    public void Awake()
    {
    // Runs first so that the dictionary already holds all seven entries when it is handed on
    // below.
    CreateWeightedListDict();
    	// This null check lets a scene leave baseGame unassigned in the inspector; in that case no
    	// controller gets strips from here.
    	if(baseGame != null)
    	{
    		// A five-element array with one strip per reel, in reel order.
    		baseGame.reelDefsArr = baseSNWDefs;
    		baseGame.weightedListDict = weightedListDict;
    	}

    	if(bonusGame != null)
		{
    		// Bonus strips go here, while the dictionary passed is the same weightedListDict field
    		// given to baseGame.
    		bonusGame.reelDefsArr = bonusSNWDefs;
    		bonusGame.weightedListDict = weightedListDict;
    		
    	}
    	
	// The as cast gives null when nothing is found. Since FindInterface returns only matching
	// components, null here means no scene component implements IWheel.
	wheelBonusGame = FindInterface(typeof(IWheel)) as IWheel;
	
	if(wheelBonusGame != null)
	{
		// The arguments go in this order: the value arrays, the three credit lists, then the three
		// multiplier lists.
		wheelBonusGame.SetMath(wheelValues, wheelValWTableLists, wheelMultWTableLists);
	}    
    
	// A second, independent full scan. A single component implementing both IWheel and IPick would
	// be found by both searches.
	pickBonusGame = FindInterface(typeof(IPick)) as IPick;
	if(pickBonusGame != null)
	{
		// Passes the three pick sets, outer index 0 to 2, then the four -1/1 level lists.
		pickBonusGame.SetMath(pickLevelValsBonusList, pickLevelPoopList);
	}   
    }
}
