/*
 * A wheel bonus driven from outside: camera and music control, fading, set-up with lines, bet and
 * scatters, and a start with credits. It also offers a done poll, a simulated run, results and its
 * math.
 */
using UnityEngine;

public interface IWheel
{
	Camera GetCamera();
	void EnableCamera(bool enab);
	void StartMusic();
	void StartFade(float time);
	void InitBonus(int numLines, int betPerLine, int numScatters);
	void StartBonus(int startingCredits);
	bool BonusDone();
	int SimGame(int initialCredits, int numLines, int betPerLine, int numScatters);
	int GetCreditsWon();
	int GetMultiplierWon();
	void SetMath(int[][] wheelValues, RandomMgr.SWeightedList[] wheelValWList, RandomMgr.SWeightedList[] wheelMultWList);
}
