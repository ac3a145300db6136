using UnityEngine;

/// <summary>
/// The game's state, shared by the scripts and filled from the server's answers.
/// </summary>
public class GLOBAL {

	public static int selectedTheme = 1;
	public static int selectedLine = 5;			//all paylines
	public static int selectedbet, selectedbetIndex;
	public static int totalCredit, CurrentWin;
	public static int autoSpin, freeSpin, lastFreeSpin, chipsInFreeSpin;
	public static int exp, bonusCoins, secBonus, first_login;
	public static int reel1, reel2, reel3;
	public static int betAmount, winAmount, coinsBefore, coinsAfter;	//testing info
	public static bool bonus, isFreeSpinRunning, AllStopFlag;
	public static string xpString, xpBefore, xpAfter, stringToShare;
	public static int[] win_combo = new int[0];
	public static int[] win_l = new int[0];
	public static int[] win_cards;

	//POSTReqest.sendGet () reads the same key
	public static int getLevelNumber () {
		return PlayerPrefs.GetInt ("GameLevelForSlot", 1);
	}

	public static void setLevelNumber (int level) {
		PlayerPrefs.SetInt ("GameLevelForSlot", level);
	}
}
