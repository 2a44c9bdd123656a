/*
 * Unity component that keeps spin statistics and can log loaded materials on request. When doit is
 * set, Update logs every Material that Resources can find and then clears the flag. PlayGame runs
 * random spins through the Evaluator and adds up coin-in, line wins and qualifying scatter
 * bonuses.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class testCode: MonoBehaviour
{
    public bool            doit;
    
    public RandomMgr rng;

    /// <summary>
    /// Running totals for PlayGame: each game adds 25 to coinIn and one to gamesPlayed, and winAmt
    /// collects line pays and qualifying scatter pays.
    /// </summary>
    public int coinIn = 0;
    public int winAmt = 0;
    public int winCount = 0;
    public int gamesPlayed = 0;
    public int bonusTriggered = 0;
    public float take = 0.0f;

    public float winPercentage = 0.0f;
    public float winPercentageRecip = 0.0f;
    public float bonusPercentage = 0.0f;
    public float bonusPercentageRecip = 0.0f;

    public Evaluator ev;

    private int[] NUM_STOPS;

    public void Start()
    {
    }

    private void PlayGame(int numIterations)
    {
        for (int i = 0; i < numIterations; i++)
        {
            gamesPlayed++;
            coinIn += 25;

            List<int> stops = new List<int>();
            for (int j = 0; j < 5; j++)
            {
                // Integer Random.Range excludes its maximum, so reel j lands on a stop from 0 to
                // NUM_STOPS[j] - 1, and NUM_STOPS needs at least five entries.
                stops.Add(UnityEngine.Random.Range(0, NUM_STOPS[j]));
            }

            ev.SetStopsAndBet(stops, 25, 1, 1);
            LinePayWin[] linePayWins = ev.GetLinePayWins();

            foreach (LinePayWin linePayWin in linePayWins)
            {
                winCount++;
                winAmt += linePayWin.Pay.Pay;
                Debug.LogWarning("win on line #" + linePayWin.LineIndex + " pay.amt = " + linePayWin.Pay.Pay);
            }

            ScatterPayWin[] scatterPayWins = ev.GetScatterPayWins();
            foreach (ScatterPayWin scatterPayWin in scatterPayWins)
            {
                // A scatter win counts as a bonus trigger and pays only when it reaches its pay's
                // minimum match length; shorter matches add nothing.
                if (scatterPayWin.NumSymbolsMatched >= scatterPayWin.ScatterPay.MinMatchLen)
                {
                    bonusTriggered++;
                    winAmt += scatterPayWin.ScatterPay.Pay;
                    Debug.LogError("Scatter Bonus Triggered <" + scatterPayWin.ScatterPay.BonusName + "> length = " + scatterPayWin.NumSymbolsMatched);
                }
            }
        }
    }

    public void Update()
    {
        if (doit)
        {
            UnityEngine.Object[] all = Resources.FindObjectsOfTypeAll(typeof(Material));

            for (int i = 0; i < all.Length; i++)
            {
                Material nextmat = all[i] as Material;

                if (nextmat)
                    Debug.LogError("DUMP: material " + nextmat.name + "," + nextmat);
            }
            // Clearing the flag makes the material dump run once each time doit is set, rather
            // than on every frame.
            doit = false;
        }
   }
}
