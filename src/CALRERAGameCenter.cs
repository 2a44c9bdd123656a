/*
 * Tracks slot-game records and per-symbol achievements and keeps each one in PlayerPrefs as a
 * 64-bit count plus a dirty flag. Awake builds the symbol-to-key map and writes zeroed prefs if
 * any per-symbol key is missing. It then loads everything into memory and updates the achievement
 * sprites and texts. The Post methods change the in-memory values and call PostDirtyAchievments,
 * which writes dirty entries back and submits the biggest win to a leaderboard once the GameCircle
 * service reports ready. GetAds runs ParseWebFile on a cached ad list and then on a downloaded
 * one, filling adTextures and adURLs for this store.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class CALRERAGameCenter : MonoBehaviour {

	/// <summary>
	/// A stored value paired with a flag that stays true from the time the value changes until a
	/// finishedStoring callback clears it. While the flag is set, every PostDirtyAchievments call
	/// writes the value again.
	/// </summary>
	private struct CountSent {
		public long count;
		public bool dirty;
		public CountSent(long c, bool d) {
			count = c;
			dirty = d;
		}
	};
	
	private bool playerLoggedIn = false;
	
	private const string kBasePrefix = "classic_free_";
	private const string kOneLinePrefix = "1_";
	
	private const string kDirtyString = "_dirty";
	
	// scores
	private const string kHighestWin = kBasePrefix + "big_win";
	private const string kHighestFreeSpins = kBasePrefix + "maximum_freespin";
	private const string kHighestMultiplier = kBasePrefix + "buffalo_multiplier";
	
	// Ratings
	private const string kCreditsIn = kBasePrefix + "credits_in";
	private const string kCreditsOut = kBasePrefix + "credits_won";
	private const string kRateMeDisabled = kBasePrefix + "rate_me_disabled";
	/// <summary>
	/// Starting value for rateMeDisabled.count, so RateMe returns true for any credits-in total of
	/// int.MinValue or more.
	/// </summary>
	private const int kRateMeNagOffset = int.MinValue;
	
	CountSent highestWin;
	CountSent highestFreeSpins;
	CountSent highestMultiplier;
	CountSent highestCreditsIn;
	CountSent highestCreditsOut;
	CountSent rateMeDisabled;

	
	Dictionary<ESymbols, CountSent> achievementMap;
	Dictionary<ESymbols, CountSent> oneLineAchievementMap;
	/// <summary>
	/// Base pref key for each of the eleven symbols. One-line entries use the same key with
	/// kOneLinePrefix in front.
	/// </summary>
	Dictionary<ESymbols, string> symbolAchievementStringMap;

	/// <summary>
	/// Indexed by ESymbolToStringIndex, plus 3 for one-line entries; HandleAndroidHighScores skips
	/// indices at or past the array's length.
	/// </summary>
	public SpriteGameObject[] achievementArr;
	public TextMesh bigWinText;
	public TextMesh biggestBuffaloMultiplierText;
	
	void ReportAchievement(string aname, float val) {
	}
	
	/// <summary>
	/// Submits only when the player flag is set, the store is GameCircle and the client reports
	/// ready; otherwise the value is only written to prefs.
	/// </summary>
	void ReportScore(long val, string rname) {
		if(playerLoggedIn && IsGameCircle() && AGSClient.IsServiceReady())
			AGSLeaderboardsClient.SubmitScore(rname,val,0);
	}
	
	/// <summary>
	/// Scans the scene on every call and returns null when no instance exists.
	/// </summary>
	public static CALRERAGameCenter FindMgr() {
		return FindObjectOfType(typeof(CALRERAGameCenter)) as CALRERAGameCenter;
	}
	
	/// <summary>
	/// The achievement and record entries must be dirty and above zero to be written; credits in
	/// and out are written whenever dirty, even at zero. The dirty flag is not cleared here, so an
	/// entry is rewritten on each call until its finishedStoring callback runs.
	/// </summary>
	void PostDirtyAchievments() {
		
		foreach(KeyValuePair<ESymbols, CountSent> kp in achievementMap)
		{
			if(kp.Value.count > 0 && kp.Value.dirty)
			{	
				// These are the non-1-line guys
				ReportAchievement(symbolAchievementStringMap[kp.Key], 100.0f);
				StoreToPrefs(symbolAchievementStringMap[kp.Key], achievementMap[kp.Key]);
			}
		}
		
		// Now 1-line achievements
		foreach(KeyValuePair<ESymbols, CountSent> kp in oneLineAchievementMap)
		{
			if(kp.Value.count > 0 && kp.Value.dirty)
			{	
				// For example, the one-line L1 entry uses "1_" + kBasePrefix + "five_lp1".
				string cat = kOneLinePrefix + symbolAchievementStringMap[kp.Key];
				ReportAchievement(cat, 100.0f);
				StoreToPrefs(cat, oneLineAchievementMap[kp.Key]);
			}
		}
		
		
		if(highestFreeSpins.count > 0 && highestFreeSpins.dirty) {
			StoreToPrefs(kHighestFreeSpins, highestFreeSpins);
		}
		
		if(highestWin.count > 0 && highestWin.dirty) {
			ReportScore(highestWin.count, kHighestWin);
			StoreToPrefs(kHighestWin, highestWin);
		}
			
		if(highestMultiplier.count > 0 && highestMultiplier.dirty) {
			StoreToPrefs(kHighestMultiplier, highestMultiplier);
		}

		if(highestCreditsIn.dirty) {
			StoreToPrefs(kCreditsIn, highestCreditsIn);
		}
		
		if(highestCreditsOut.dirty) {
			StoreToPrefs(kCreditsOut, highestCreditsOut);
		}
	}
	
	/// <summary>
	/// SetInt64 writes the count under keyName_low and keyName_high, and the flag goes under
	/// keyName_dirty. In this class, PlayerPrefs.Save is called only from OnApplicationPause.
	/// </summary>
	void StoreToPrefs(string keyName, CountSent cs) 
	{
		string dirtyKey = keyName + kDirtyString;
		SetInt64(keyName, cs.count);
		PlayerPrefs.SetInt(dirtyKey, cs.dirty ? 1 : 0);
	}

		
	/// <summary>
	/// Missing keys read as 0, so a key that was never written gives count 0 and dirty false; any
	/// nonzero flag counts as dirty.
	/// </summary>
	CountSent GetFromPrefs(string keyName) 
	{
		int dirt = PlayerPrefs.GetInt(keyName + kDirtyString);
		long count = GetInt64(keyName, 0);
		return new CountSent(count, dirt==0 ? false : true);
	
	}

	bool HasValidPrefs(string keyName) 
	{
		return HasInt64(keyName);
	}
	
	public static bool HasKey64(string keyName) {
		string loKeyName = keyName +"_low";
		string hiKeyName = keyName +"_high";
		return PlayerPrefs.HasKey(loKeyName) && PlayerPrefs.HasKey(hiKeyName);
	}
	
	public static void SetString(string keyName, string val) {
		PlayerPrefs.SetString(keyName, val);
	}
	
	public static string GetString(string keyName) {
		return PlayerPrefs.GetString(keyName);
	}
	
	/// <summary>
	/// Splits the value into 32-bit halves: for 0x100000005, the low key gets 5 and the high key
	/// gets 1. A half at or above 0x80000000 is stored as a negative int.
	/// </summary>
	public static void SetInt64(string keyName, long val) {
		string loKeyName = keyName +"_low";
		string hiKeyName = keyName +"_high";
		
		PlayerPrefs.SetInt(loKeyName, (int)(val & 0xFFFFFFFF));
		PlayerPrefs.SetInt(hiKeyName, (int)(val>>32 & 0xFFFFFFFF));
	}
	
	public static long GetInt64(string keyName, long defVal = 0) {
		string loKeyName = keyName +"_low";
		string hiKeyName = keyName +"_high";
		
		
		// Casting through uint turns a stored -1 back into 4294967295 instead of sign-extending
		// it, which would set all 32 high bits once ORed with the shifted high half.
		long low = (uint)PlayerPrefs.GetInt(loKeyName, (int)(defVal & 0xFFFFFFFF));
		long high = (uint)PlayerPrefs.GetInt(hiKeyName, (int)(defVal>>32));

		return (high << 32) | low;
	}
	
	public static void SetInt32(string keyName, int val) {		
		PlayerPrefs.SetInt(keyName, val);
	}
	
	public static int GetInt32(string keyName, int defVal = 0) {		
		return PlayerPrefs.GetInt(keyName, defVal);
	}

	public static bool HasInt64(string keyName) {
		string loKeyName = keyName + "_low";
		string hiKeyName = keyName +"_high";
		return PlayerPrefs.HasKey(loKeyName) && PlayerPrefs.HasKey(hiKeyName);
	}

	public static bool HasInt32(string keyName) {
		return PlayerPrefs.HasKey(keyName);
	}
	
	/// <summary>
	/// Overwrites every per-symbol, one-line and record key with count 0 and dirty false, and puts
	/// the rate-me threshold back to kRateMeNagOffset. A disabled rate-me prompt is reset along
	/// with everything else.
	/// </summary>
	void InitAchievments() 
	{
		foreach(KeyValuePair<ESymbols, string> kp in symbolAchievementStringMap)
		{
			StoreToPrefs(kp.Value, new CountSent(0, false));
			StoreToPrefs(kOneLinePrefix + kp.Value, new CountSent(0, false));
		}
		
		highestWin = new CountSent(0, false);
		highestFreeSpins = new CountSent(0, false);
		highestMultiplier = new CountSent(0, false);
		highestCreditsIn = new CountSent(0, false);
		highestCreditsOut = new CountSent(0, false);
		rateMeDisabled = new CountSent(kRateMeNagOffset, false);
		
		StoreToPrefs(kHighestWin, highestWin);
		StoreToPrefs(kHighestFreeSpins, highestFreeSpins);
		StoreToPrefs(kHighestMultiplier, highestMultiplier); 
		StoreToPrefs(kCreditsIn, highestCreditsIn);
		StoreToPrefs(kCreditsOut, highestCreditsOut);
		StoreToPrefs(kRateMeDisabled, rateMeDisabled);
	}
	
	/// <summary>
	/// Fills one entry per symbol in both maps. PostAchievement indexes achievementMap directly, so
	/// it depends on this having run, and a symbol outside the map throws KeyNotFoundException.
	/// </summary>
	void LoadAchievementMap() 
	{
		foreach(KeyValuePair<ESymbols, string> kp in symbolAchievementStringMap)
		{
			achievementMap[kp.Key] = GetFromPrefs(kp.Value);
			oneLineAchievementMap[kp.Key] = GetFromPrefs(kOneLinePrefix + kp.Value);
		}
		
		highestWin = GetFromPrefs(kHighestWin);
		highestFreeSpins = GetFromPrefs(kHighestFreeSpins);
		highestMultiplier = GetFromPrefs(kHighestMultiplier);
		highestCreditsIn = GetFromPrefs(kCreditsIn);
		highestCreditsOut = GetFromPrefs(kCreditsOut);
		rateMeDisabled = GetFromPrefs(kRateMeDisabled);
		
		HandleAndroidHighScores();
	}
	
	/// <summary>
	/// Must run first in Awake because it creates the dictionaries the other methods index. It
	/// hides all sprites and blanks both texts, because HandleAndroidHighScores only ever switches
	/// sprites on.
	/// </summary>
	void InitSymbolToAchievementString() 
	{
		symbolAchievementStringMap = new Dictionary<ESymbols, string>();
		
		symbolAchievementStringMap[ESymbols.eSymL1] = kBasePrefix + "five_lp1";
		symbolAchievementStringMap[ESymbols.eSymL2] = kBasePrefix + "five_lp2";
		symbolAchievementStringMap[ESymbols.eSymL3] = kBasePrefix + "five_lp3";
		symbolAchievementStringMap[ESymbols.eSymM1] = kBasePrefix + "five_mp1";
		symbolAchievementStringMap[ESymbols.eSymM2] = kBasePrefix + "five_mp2";
		symbolAchievementStringMap[ESymbols.eSymM3] = kBasePrefix + "five_mp3";
		symbolAchievementStringMap[ESymbols.eSymH1] = kBasePrefix + "five_hp1";
		symbolAchievementStringMap[ESymbols.eSymH2] = kBasePrefix + "five_hp2";
		symbolAchievementStringMap[ESymbols.eSymH3] = kBasePrefix + "five_hp3";
		symbolAchievementStringMap[ESymbols.eSymH4] = kBasePrefix + "five_hp4";
		symbolAchievementStringMap[ESymbols.eSymH5] = kBasePrefix + "five_hp5";

		achievementMap = new Dictionary<ESymbols, CountSent>();
		oneLineAchievementMap = new Dictionary<ESymbols, CountSent>();
		
		// Now turn off all smartPics
		
		if (achievementArr != null) 
		{
			foreach(SpriteGameObject sgo in achievementArr) 
			{
				sgo.gameObject.active = false;
			}
		}
		
		if (bigWinText != null) { 
			bigWinText.text = string.Empty;
		}
		if (biggestBuffaloMultiplierText != null) { 
			biggestBuffaloMultiplierText.text = string.Empty;
		}
		
	}
	
	/// <summary>
	/// Slots 0 to 10 follow the same L, M, H order as the key map; any other symbol falls through
	/// to slot 0.
	/// </summary>
	int ESymbolToStringIndex(ESymbols sym) {
		switch(sym) {
			case ESymbols.eSymL1:
				return 0;
			case ESymbols.eSymL2:
				return 1;
			case ESymbols.eSymL3:
				return 2;
			
			case ESymbols.eSymM1:
				return 3;
			case ESymbols.eSymM2:
				return 4;
			case ESymbols.eSymM3:
				return 5;
			
			case ESymbols.eSymH1:
				return 6;
			case ESymbols.eSymH2:
				return 7;
			case ESymbols.eSymH3:
				return 8;
			case ESymbols.eSymH4:
				return 9;
			case ESymbols.eSymH5:
				return 10;
		}
		return 0;
	}
	
	public void DisableRateMe() 
	{
		// Set the count to max int, and make the value dirty so it will be stored
		// This way will allow older versions to override store this correctly.
		rateMeDisabled = new CountSent(int.MaxValue, true);
		StoreToPrefs(kRateMeDisabled, rateMeDisabled);
	}
	
	/// <summary>
	/// True once the credits-in total has reached the stored threshold. DisableRateMe raises the
	/// threshold to int.MaxValue, which keeps this false until the total reaches 2147483647.
	/// </summary>
	public bool RateMe() 
	{
		return highestCreditsIn.count >= rateMeDisabled.count;
	}
	
	public void ResetRateMeNag() 
	{
		// Base on old stats and making your count higher, from a larger negative
		// value to make your count less than the stored value.  offset by int min
		rateMeDisabled = new CountSent(highestCreditsIn.count + CALRERAGameCenter.kRateMeNagOffset, true);
		// The sum is computed as a long: for 5000 credits in, the stored threshold is 5000 -
		// 2147483648 = -2147478648. It is written at once because PostDirtyAchievments does not
		// handle this entry.
		StoreToPrefs(kRateMeDisabled, rateMeDisabled);
	}
	
	void HandleAndroidHighScores() {
		foreach(KeyValuePair<ESymbols,CountSent> kp in achievementMap)
		{
			int arrIdx = ESymbolToStringIndex(kp.Key);
			if (kp.Value.count > 0 && achievementArr != null && arrIdx < achievementArr.Length) {
				achievementArr[arrIdx].gameObject.active = true;
			}
		}
		
		foreach(KeyValuePair<ESymbols,CountSent> kp in oneLineAchievementMap)
		{
			// The array does 1-lineers on the second half of the array (these are 1-line)
			int arrIdx =  ESymbolToStringIndex(kp.Key) + 3;
			// For example, a one-line eSymH5 maps to slot 13 and is shown only if the array has at
			// least 14 elements.
			if (kp.Value.count > 0 && achievementArr != null && arrIdx < achievementArr.Length) {
				achievementArr[arrIdx].gameObject.active = true;
			}
		}

		// The win text is rewritten on every call and shows 0 credits when no win is recorded; the
		// multiplier text is set only once the multiplier is above zero.
		if (bigWinText != null) { 
			string amtStr = string.Format("{0}",highestWin.count);
			bigWinText.text = "\nBiggest Win " + amtStr + " credits.";
		}
		if (biggestBuffaloMultiplierText != null && highestMultiplier.count > 0) { 
			string amtStr = string.Format("{0}X",highestMultiplier.count);
			biggestBuffaloMultiplierText.text = amtStr;
		}
	}
	
	public bool PostAchievement(ESymbols sym) 
	{
		return PostAchievement(sym, 0);
		
	}
	
	/// <summary>
	/// Each call adds one to the count, marks it dirty, flushes and redraws. The result is true
	/// only on the call that takes the count from 0 to 1.
	/// </summary>
	public bool PostAchievement(ESymbols sym, int multiplier) 
	{
		achievementMap[sym] = new CountSent(achievementMap[sym].count + 1, true);
		PostDirtyAchievments();
		HandleAndroidHighScores();
		
		return (achievementMap[sym].count == 1) ? true : false; // Flag that this is ther first buffalo
	}
	
	public bool PostOneLineAchievement(ESymbols sym) 
	{
		// throw off achievments for now
		return false;
	}
	
	/// <summary>
	/// Replaces both totals outright rather than keeping a maximum, and marks them dirty even when
	/// they are unchanged.
	/// </summary>
	public void PostCreditsInOut(long creditsIn, long creditsOut) 
	{
		highestCreditsIn = new CountSent(creditsIn, true);
		highestCreditsOut = new CountSent(creditsOut, true);
		PostDirtyAchievments();
	}
	
	/// <summary>
	/// Only a strictly larger value wins: with 12 stored, 12 returns false, while 13 stores 13,
	/// flushes, redraws and returns true. PostBigWin follows the same rule.
	/// </summary>
	public bool PostTotalBonusFreeSpins(int numFreeSpins) 
	{
		if (numFreeSpins > highestFreeSpins.count) {
			highestFreeSpins = new CountSent(numFreeSpins, true);
			PostDirtyAchievments();
			HandleAndroidHighScores();
			return true;
		}
		return false;
	}
	
	public bool PostBigWin(int creditWin) 
	{
		if (creditWin > highestWin.count) {
			highestWin = new CountSent(creditWin, true);
			PostDirtyAchievments();
			HandleAndroidHighScores();
			return true;
		}
		return false;
	}
	
	bool HasValidAchievementData() {
		foreach(KeyValuePair<ESymbols, string> kp in symbolAchievementStringMap)
		{
			if (!HasValidPrefs(kp.Value)) { // no need to check for one-liners, same numbr of prefs
				return false;
			}
		}
		
		return true;
	}
	
	/// <summary>
	/// The maps must exist before the validity check, and the load then reads back whatever
	/// InitAchievments just wrote.
	/// </summary>
	void Awake() {
		Screen.sleepTimeout = 100000;
		InitSymbolToAchievementString();
	
		if (!HasValidAchievementData()) { // no need to check for one-liners, same numbr of prefs
			InitAchievments();
		}
		
		LoadAchievementMap();
	}
	
	void OnApplicationPause(bool paused) {
        PlayerPrefs.Save();
    }

	public string StoreName { get { return storeName; } }

	public string SkuName { get { return skuName; } }

	public string GameName { get { return gameName; } }
	
	public bool IsFreeVersion() 
	{
		return true; // hack for no more GameCenter/GamePlayer
	}
	
	public bool IsNook() {
		return storeName == "NOOK";
	}
	
	public bool IsGameCircle() 
	{
		return storeName == "AMAZON";
	}
	
	private string storeName = "MARKET";
	private string skuName = "CL";
	private string gameName = "com.pelrino.classicfree";
    
    /// <summary>
    /// Expects lines in this order: a version id, a chunk count, then for each chunk a store name,
    /// an ad count and three lines per ad (SKU, image file relative to baseURL, click URL). When
    /// the id equals adVersionId, nothing is parsed. So if GetAds reads a cached file with id 7, a
    /// download with id 7 is skipped and one with id 8 is parsed. A parse error sets adVersionId to
    /// -1 and leaves the existing ads in place.
    /// </summary>
    IEnumerator ParseWebFile (string baseURL, string textFileName, bool localDrive)
    {
		string[] lines = null;
		byte[] adTextFileContents = null;
		
		if (localDrive) {
			 lines = System.IO.File.ReadAllLines(baseURL+textFileName);
		} else {
			WWW www = new WWW(baseURL+textFileName);
			yield return www;
			if (www.error == null) {
               	TA = www.text;
				lines = TA.Split('\n');
				adTextFileContents = www.bytes; // make sure we get this as bytes...
			}
		}
		
		if (lines != null) {
			Debug.LogError("TA = " +TA);
			int id = 0;
			if (int.TryParse(lines[0], out id)) {
				if (id != adVersionId) {
					adVersionId = id;
					int numChunks = int.Parse(lines[1]);
					Debug.LogError("PARSE id/numChunks = " + id + "/" + numChunks);
					
					int stringIdx = 2; // skip over id and numChunks
					for(int i = 0; i < numChunks; ++i) {
						if (stringIdx + 4 >= lines.Length) {
							Debug.LogError("Parsing Error!!");
							adVersionId = -1;
							yield break;
						}
						int adCount = int.Parse(lines[stringIdx+1]);
						// Only the first chunk naming this store is read; the break below ends the
						// chunk loop.
						if (lines[stringIdx] == storeName) {
							
							List<string> urlList = new List<string>();
							List<Texture2D> texList = new List<Texture2D>();
							
							// this is it!
							for (int j = 0; j < adCount; ++j) {
								if (stringIdx + 4 >= lines.Length) {
									Debug.LogError("Parsing Error!!");
									adVersionId = -1;
									yield break;
								}
								
								if (lines[stringIdx+2] != skuName) {
									string urlName = baseURL + lines[stringIdx+3];
									
									Texture2D tex = null;
									if (localDrive) {
										if (IsInsideFolder(baseURL, lines[stringIdx+3])) {
											byte[] pngData = System.IO.File.ReadAllBytes(urlName);
											if (pngData != null) {
												tex = new Texture2D(4, 4);
												tex.LoadImage(pngData);
											}
										}
									} else {
										WWW texWWW = new WWW(urlName);
										yield return texWWW;
										if (texWWW.error == null) {
											
											// The image is cached only when its name resolves
											// inside persistentDataPath; a name such as ../x is
											// not written, but its texture is still used.
											if (IsInsideFolder(Application.persistentDataPath+"/", lines[stringIdx+3])) {
												System.IO.File.WriteAllBytes(Application.persistentDataPath+"/"+lines[stringIdx+3], texWWW.bytes);
											}
											tex = texWWW.texture;
										}
									}
									// A URL is added only together with its texture, so
									// adTextures[i] and adURLs[i] describe the same ad.
									if (tex != null) {
										texList.Add(tex);
										urlList.Add(lines[stringIdx+4]);
									}
		
								}
								stringIdx += 3;
							}
							adURLs = urlList.ToArray();
							adTextures = texList.ToArray();
							break;
						}
						// Skips the two header lines plus three lines per ad, so a chunk with 2
						// ads takes 8 lines.
						stringIdx += (adCount*3 + 2);
					}
					
					// Now we need to save textFileName to the persistent drive... it's not there...
					if (!localDrive) {
						Debug.LogWarning("Saving to local drive " + Application.persistentDataPath+"/"+textFileName);
						System.IO.File.WriteAllBytes(Application.persistentDataPath+"/"+textFileName, adTextFileContents);
					}
					
					
					
				} else {
					// For debugging!
					Debug.LogError("Skipping www refresh, ID's match!");
				}
				
			}	
		}
    }

	/// <summary>
	/// Requires the combined absolute path to start with the root plus a separator. A fileName that
	/// climbs out with .. returns false, and so does an absolute fileName, because Combine returns
	/// it unchanged.
	/// </summary>
	private static bool IsInsideFolder(string baseFolder, string fileName) {
		string root = System.IO.Path.GetFullPath(baseFolder);
		if (!root.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString())) {
			root += System.IO.Path.DirectorySeparatorChar;
		}
		string full = System.IO.Path.GetFullPath(System.IO.Path.Combine(root, fileName));
		return full.StartsWith(root, System.StringComparison.Ordinal);
	}

    /// <summary>
    /// Each pass waits for the previous one. The online pass always runs and replaces the ads only
    /// when its id differs from the id already loaded.
    /// </summary>
    public IEnumerator GetAds ()
    {
		adVersionId = -1;// reset Ad Version
		// look local first
		string adFileName = "adf.txt";
		string fullPath = Application.persistentDataPath+"/"+adFileName;
		if (System.IO.File.Exists(fullPath)) {
			yield return StartCoroutine(ParseWebFile(Application.persistentDataPath+"/", adFileName, true));
		} 
		
		// always try to look online for the latest...
	
		yield return StartCoroutine(ParseWebFile("http://ads.example/AD/",adFileName, false));
		yield return false;
	
	}
	
	/// <summary>
	/// Subscribes to the ready event before AGSClient.Init starts the service. GameCircleReadyCB
	/// then sets the logged-in flag and flushes anything that became dirty earlier.
	/// </summary>
	void Start() {
		playerLoggedIn = false;
		Debug.LogError("!!!!!!!! BEFORE IS READY GAME CIRCLE!!!");
		if (IsGameCircle()) {
			AGSClient.ServiceReadyEvent += GameCircleReadyCB;
			AGSClient.ServiceNotReadyEvent += GameCircleNotReadyCB;
			AGSLeaderboardsClient.SubmitScoreSucceededEvent += GameCircleScoreSucceededCB;
			AGSLeaderboardsClient.SubmitScoreFailedEvent += GameCircleScoreFailedCB;
			AGSClient.Init(true, false, false);
			
			Debug.LogError("!!!!!!!! AGSClient INIT");
		}
		StartCoroutine(GetAds());
	}
	void GameCircleScoreSucceededCB(string val) {
		Debug.LogError("GameCircleScoreSucceededCB <" + val + ">");
	}
	
	void GameCircleScoreFailedCB(string val,string reason) {
		Debug.LogError("GameCircleScoreFailedCB <" + val + ">,<"+reason+">");
	}
	
	void GameCircleNotReadyCB(string reason) {
		Debug.LogError("Game Circle Not ready <"+reason+">");
		playerLoggedIn = false;
	}
	
	void GameCircleReadyCB() {
		Debug.LogError("Game Circle READY CALLBACK FIRED!! CHECK!");
		AGSClient.SetPopUpLocation(GameCirclePopupLocation.TOP);
		AGSClient.SetPopUpEnabled(true);
		playerLoggedIn = true;
		PostDirtyAchievments();
	}

	public bool IsPlayerLoggedIn() {
		return playerLoggedIn;
	} 
	// from unity event
	void achievementFinishedStoring(string achievementName) {
		// Strips kOneLinePrefix to choose the one-line map; a name matching no symbol changes
		// nothing. The entry is replaced rather than edited, because a struct read through the
		// indexer is a copy.
		ESymbols currSym = ESymbols.eInvalid;
		bool isOneLine = false;
		
		if (achievementName.StartsWith(kOneLinePrefix)) {
			achievementName = achievementName.Substring(kOneLinePrefix.Length);
			isOneLine = true;
		}
		
		foreach(KeyValuePair<ESymbols, string> kp in symbolAchievementStringMap)
		{
			if (kp.Value == achievementName) {
				currSym = kp.Key;
				break;
			}
		}
		if (currSym != ESymbols.eInvalid) {
			if (isOneLine) {
				oneLineAchievementMap[currSym] = new CountSent(oneLineAchievementMap[currSym].count, false);
			} else {
				achievementMap[currSym] = new CountSent(achievementMap[currSym].count, false);
			}
		}
	}
	
	/// <summary>
	/// These fields can be edited in place because they belong to this object rather than to a
	/// dictionary. A name matching no record is ignored.
	/// </summary>
	void scoreFinishedStoring(string scoreName) {
		if (scoreName == kHighestWin) {
			highestWin.dirty = false;
		} else 
		if (scoreName == kHighestMultiplier) {
			highestMultiplier.dirty = false;
		} else 
		if (scoreName == kHighestFreeSpins) {
			highestFreeSpins.dirty = false;
		} else 
		if (scoreName == kCreditsIn) {
			highestCreditsIn.dirty = false;
		} else 
		if (scoreName == kCreditsOut) {
			highestCreditsOut.dirty = false;
		}
	}

    void playerAuthed() {
        Debug.LogError("PLAYER AUTHED!!!");
        playerLoggedIn = true;
		PostDirtyAchievments();
    }
	#region Amazon Ad File
	public string TA; // for debugging
    public Texture2D[] adTextures;
    public string[] adURLs;
	/// <summary>
	/// Id of the loaded ad list, or -1 when none was parsed or the last parse failed.
	/// </summary>
	int adVersionId;
	#endregion
}
