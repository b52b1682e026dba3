/*
 * Static game state shared across scenes: level, scores, per-level targets and positions, sound
 * and music switches, and a tutorial flag. The first time any member is used, the static
 * constructor initialises the ad manager and creates one bottom-centred banner, and showAllBanner
 * later shows or hides that banner. resetLevel clears the per-level state and sets the tutorial
 * flag again. Reaction text takes two calls: the one-argument getAnhxtanhText picks a random
 * index, and the two-argument overload must receive that index with the same eatNumber.
 */
using System;
using Facebook;
using UnityEngine;

public static class RecentGameData
{
	private const String WINPHONE_STORE_URL	= "https://www.microsoft.com/store/apps/WINPHONE_APP_ID";
	private const String IOS_STORE_URL = "itms-apps://itunes.apple.com/app/IOS_APP_ID?mt=8";
	/// <summary>
	/// This is the link getUrlInStore returns, and both the share text and the rate button use it.
	/// </summary>
	private const String ANDROID_STORE_URL		= "market://details?id=com.dalnovan.numberPuzzle";

	public const string PUBLISHER_WEBSITE = "https://www.facebook.com/a3gvn";
	
	#region "Admob Ads Data"
	/// <summary>
	/// Holds -100 until the static constructor stores the id returned by CreateAdBanner.
	/// </summary>
	private static int ADMOB_ID_BANNER = -100;
	#endregion
	
	#region "fIELD"
	public static System.Random random = new System.Random();
	/// <summary>
	/// There are four text pools chosen by eatNumber bands: 0 or less, 1 to 4, 5 to 6, and 7 or
	/// more.
	/// </summary>
	private static string[] anhxtanhText_Waiting = new string[] {"Ố Ồ", "Come on"};
	private static string[] anhxtanhText_34 = new string[] {"Good", "Oh not bad"};
	private static string[] anhxtanhText_56 = new string[] {"Oayao, Welldone"};
	private static string[] anhxtanhText_7 = new string[] {"Brubru… You make me crazy"};
	
	public static int levelNumber = 0;
	public static int maxNumber = 0;
	public static int highScore = 0;
	public static int recentScore = 0;
	public static int totalTurn = 0;
	public static int totalTime = 0;
	public static int starNumber = 0;
	public static int loginCount = 0;
	public static bool isPlaySound = true;
	public static bool isPlayMusic = true;
	public static bool isPause = false;
	public static bool[] listLevelType = new bool[8];
	public static NumberPosition anhxanhPosition = null;
	public static NumberPosition doorPosition = null;
	public static NumberPosition[] ghostPositions = null;
	public static int questionRequire = 0;
	public static int firstScore = 0;
	public static int secondScore = 0;
	public static int thirdScore = 0;
	public static int xRequire = 0;
	public static int[] numberRequire = null;
	public static int ghostDied = 0;
	/// <summary>
	/// Set to false by needTutorial or tutorialFinish, and set back to true by resetLevel.
	/// </summary>
	private static bool isTutorial = true;
	
	public const string FB_PERMISSION = "publish_actions,user_friends,user_about_me";
	#endregion
	
	#region "other methodes"
	/// <summary>
	/// Runs once, before the first access to any member, so the first button that reads a sound or
	/// music flag also sets up the ad manager.
	/// </summary>
	static RecentGameData()
	{
		SA_Singleton<UM_AdManager>.instance.Init();
		ADMOB_ID_BANNER = SA_Singleton<UM_AdManager>.instance.CreateAdBanner(TextAnchor.LowerCenter);
	}
    
	public static void showAllBanner(bool isVisible)
	{
        if (isVisible)
        {
			SA_Singleton<UM_AdManager>.instance.ShowBanner(ADMOB_ID_BANNER);
        }
        else
        {
			SA_Singleton<UM_AdManager>.instance.HideBanner(ADMOB_ID_BANNER);
        }
	}
			
	
	/// <summary>
	/// With recentScore 120 and levelNumber 3, the result reads "oh yeah, i got 120 point on this
	/// level 3 . Do you think you can beat that? " followed by the store URL and " link here".
	/// </summary>
	public static String getShareText()
	{
		String shareText = "oh yeah, i got xPx point on this level xLx . Do you think you can beat that? ";
		shareText = shareText.Replace("xPx", "" + recentScore);
		shareText = shareText.Replace("xLx", "" + levelNumber);
		shareText = shareText + getUrlInStore();
		shareText = shareText + " link here";
		return shareText;
	}
	
	public static String getUrlInStore()
	{
		String shareUrl = ANDROID_STORE_URL;

		return shareUrl;
	}
	
	public static bool needTutorial()
	{
		bool needTutorial = false;
		// A tutorial needs the flag set, loginCount no higher than 10 and level 1 or 6. Asking
		// from any other level clears the flag, so a later check on level 6 returns false until
		// resetLevel sets the flag again.
		if (isTutorial && loginCount <= 10)
		{
			if (levelNumber == 1 || levelNumber == 6)
			{
				needTutorial = true;
			}
			else
			{
				isTutorial = false;
			}
		}
		return needTutorial;
	}
	
	public static void tutorialFinish()
	{
		isTutorial = false;
	}
	
	/// <summary>
	/// Returns a copy, so callers can change it without touching the shared array. numberRequire
	/// must be set first, because resetLevel leaves it null and reading Length on null throws.
	/// </summary>
	public static int[] getNumberRequire() {
		int numberOfRequire = numberRequire.Length;
		int[] require = new int[numberOfRequire];
		for (int i = 0; i < numberOfRequire; i++) {
			require[i] = numberRequire[i];
		}
		return require;
	}
	
	public static bool switchPlaySound() {
		isPlaySound = !isPlaySound;
		return isPlaySound;
	}
	
	public static bool swichPlayMusic() {
		isPlayMusic = !isPlayMusic;
		return isPlayMusic;
	}
	
	/// <summary>
	/// Clears only per-level state; levelNumber, highScore, the totals and the sound and music
	/// switches are kept.
	/// </summary>
	public static void resetLevel()
	{
		recentScore = 0;
		questionRequire = 0;
		xRequire = 0;
		anhxanhPosition = null;
		doorPosition = null;
		ghostPositions = null;
		numberRequire = null;
		isTutorial = true;
		isPause = false;
		starNumber = 0;
		for  (int i = 0; i < listLevelType.Length; i++) {
			listLevelType[i] = false;
		}
	}
	
	/// <summary>
	/// textNumber must fit the pool chosen by the same band; for example, eatNumber 5 selects a
	/// one-entry pool, so only 0 is valid.
	/// </summary>
	public static String getAnhxtanhText(int eatNumber, int textNumber) {
		String text = string.Empty;
		if (eatNumber <= 0) {
			text = anhxtanhText_Waiting[textNumber];
		} else if (eatNumber <= 4) {
			text = anhxtanhText_34[textNumber];
		} else if (eatNumber <= 6) {
			text = anhxtanhText_56[textNumber];
		} else if (eatNumber >= 7) {
			text = anhxtanhText_7[textNumber];
		}
		return text;
	}
	
	public static int getAnhxtanhText(int eatNumber) {
		int textNumber = 0;
		if (eatNumber <= 0) {
			// Next excludes its upper bound, so for eatNumber 3 the result is 0 or 1, covering the
			// two-entry pool.
			textNumber = random.Next(0, anhxtanhText_Waiting.Length);
		} else if (eatNumber <= 4) {
			textNumber = random.Next(0, anhxtanhText_34.Length);
		} else if (eatNumber <= 6) {
			textNumber = random.Next(0, anhxtanhText_56.Length);
		} else if (eatNumber >= 7) {
			textNumber = random.Next(0, anhxtanhText_7.Length);
		}
		return textNumber;
	}
	#endregion
}
