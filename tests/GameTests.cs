using System;
using System.Linq;
using System.Net;
using UnityEngine;
using Xunit;

// One test for each thing the player does, run as the start joins it.
public class GameTests : SceneTest
{
	[Fact]
	public void OpeningAThemeLogsInAndShowsTheMachine ()
	{
		// The last assertion expects the progress bar to take its width from this saved scale when
		// the theme opens.
		PlayerPrefs.SetFloat (CONSTANT.CURRENT_DIAMOND_SCALE_STRING, 0.5f);
		Open (1);
		Assert.False (Shown ("Lobby"));
		Assert.Equal ("5,000", Text ("Credits"));
		Assert.Equal ("1", Text ("Level"));
		Assert.Equal ("50", Text ("Bet"));
		// SceneTest selects 5 lines, so the 50 bet gives 5 × 50 = 250.
		Assert.Equal ("Total BET:  250", Text ("TotalBet"));
		Assert.All (SlotMachine.instance.allReel, r => Assert.Equal (4, r.GetComponent<Reel> ().objectList.Count));
		Assert.Equal (Screen.width, GameObject.Find ("Background").GetComponent<tk2dUILayout> ().max.x);
		Assert.Equal (0.5f, ProgressBar.instance.ProgressBg.transform.localScale.x);
	}

	[Fact]
	public void SpinStopsOnTheServersComboAndCountsTheWin ()
	{
		Open (1);
		SpinUntil (() => GLOBAL.win_l.Length > 0);
		// The server lists each reel's three symbols bottom, middle, top in turn, so indices 1, 4
		// and 7 are the middle row of reels 1 to 3, and 0, 3 and 6 are the bottom row.
		Assert.Equal (new[] { GLOBAL.win_combo [1], GLOBAL.win_combo [4], GLOBAL.win_combo [7] }, Row (1));
		Assert.Equal (new[] { GLOBAL.win_combo [0], GLOBAL.win_combo [3], GLOBAL.win_combo [6] }, Row (0));
		// The credits are the coins before the spin, less the 250 stake, plus the win.
		Assert.Equal (string.Format ("{0:#,0}", GLOBAL.coinsBefore - 250 + GLOBAL.CurrentWin), Text ("Credits"));
		Assert.Equal ("WIN:  " + GLOBAL.CurrentWin, Text ("Win"));
		Assert.Equal (GLOBAL.win_l, LineManager.instance.tmpLineNo);
		Assert.Contains (GLOBAL.win_l, l => LineManager.instance.Lines [l].activeSelf);
	}

	[Fact]
	public void SpinBeyondTheCreditsOpensTheInAppPanel ()
	{
		Open (1);
		// 200 credits are below the 250 total bet, so no spin request is made and win_combo keeps
		// the empty array that SceneTest set.
		GLOBAL.totalCredit = 200;
		Spin ();
		Assert.True (Shown ("InApp"));
		Assert.Empty (GLOBAL.win_combo);
	}

	[Fact]
	public void AutoSpinGoesOnUntilStop ()
	{
		Open (1);
		MenuController.Instance.OnAutoSpin ();
		Host.Run (3.5f);
		Assert.Equal (50, GLOBAL.exp);
		SlotMachine.instance.StopSlotMachine ();
		Host.Run (5);
		Assert.Equal (50, GLOBAL.exp);
	}

	[Fact]
	public void FreeSpinsWaitForThePopupThenRunDown ()
	{
		Open (1);
		SpinUntil (() => GLOBAL.freeSpin == 5);
		// While the popup is open, the five free spins are not used.
		Host.Run (3);
		Assert.Contains ("5\n free spins", Text ("FreeSpinMessage"));
		Assert.Equal (5, GLOBAL.freeSpin);
		SlotMachine.instance.continueGameAfterFreeSpin ();
		Host.Run (2.5f);
		Assert.Equal ("4 Free Spins", Text ("FreeSpins"));
		// Twelve more seconds leave room for the last four free spins.
		Host.Run (12);
		Assert.Equal (0, GLOBAL.freeSpin);
		Assert.False (GLOBAL.isFreeSpinRunning);
	}

	[Fact]
	public void PickTheCardAddsTheCardsAndCreditsTheBonus ()
	{
		Open (3);
		SpinUntil (() => GLOBAL.bonus);
		Host.Run (1);
		int[] cards = GLOBAL.win_cards;
		// The server shuffles the cards 1 to 10. The card worth 1 ends the game, so the test first
		// picks another card and then picks that one.
		int end = Array.IndexOf (cards, 1), other = end == 0 ? 1 : 0, credits = GLOBAL.totalCredit;
		GameObject card = GameObject.Find ("back" + (other + 1));
		Host.Click (card.transform.position);
		Host.Run (1);
		Assert.Equal ("card" + cards [other], card.GetComponent<SpriteRenderer> ().sprite.name);
		// The card's value is multiplied by the 250 total bet.
		Assert.Equal (string.Format ("{0:#,0}", cards [other] * 250), Text ("Bonus"));
		Host.Click (GameObject.Find ("back" + (end + 1)).transform.position);
		Host.Run (3);
		Assert.Contains (string.Format ("{0}  x  250  =  {1:#,0}", cards [other], cards [other] * 250), Text ("CardPopupMessage"));
		Assert.Equal (credits + cards [other] * 250, GLOBAL.totalCredit);
		GameObject.Find ("PickTheCard").SendMessage ("CloseCardPopup");
		Assert.False (Shown ("PickTheCard"));
		Assert.Equal (string.Format ("{0:#,0}", GLOBAL.totalCredit), Text ("Credits"));
	}

	[Fact]
	public void WheelOfFortuneOpensOnABonus ()
	{
		Open (2);
		SpinUntil (() => GLOBAL.bonus);
		Host.Run (1);
		Assert.True (Shown ("WheelOfFortune"));
	}

	[Fact]
	public void LevelUpShowsItsCoinsUntilHideText ()
	{
		Open (2);
		SpinUntil (() => GLOBAL.bonusCoins > 0);
		Host.Run (1);
		Assert.Contains (GLOBAL.bonusCoins + "      coins \n\n Now you are on level 2", Text ("LevelUp"));
		Assert.Equal ("2", Text ("Level"));
		ProgressBar.instance.HideText ();
		Assert.False (Shown ("LevelUp"));
		Assert.False (Shown ("BgBlack"));
	}

	[Fact]
	public void EscapeLeavesTheMachineOrTheCardGame ()
	{
		Open (3);
		// Escape on the machine goes back to the lobby. Escape in the card game closes only the
		// card game.
		Host.Press (KeyCode.Escape);
		Assert.True (Shown ("Lobby"));
		Open (3);
		SpinUntil (() => GLOBAL.bonus);
		Host.Run (1);
		Host.Press (KeyCode.Escape);
		Assert.False (Shown ("PickTheCard"));
		Assert.True (Shown ("Game"));
	}

	[Fact]
	public void InstructionsOpen ()
	{
		Open (1);
		SlotMachine.instance.OnInstruction ();
		Assert.True (Shown ("Instructions"));
		Assert.True (GameObject.Find ("InstructionSceneSound").GetComponent<AudioSource> ().isPlaying);
	}

	[Fact]
	public void SettingsLogInAndOut ()
	{
		// This test runs without opening a theme.
		GameObject settings = GameObject.Find ("Settings");
		settings.SendMessage ("FBLoigIn");
		Host.Run (0.1f);
		Assert.Equal ("Player", Text ("FBName"));
		Assert.False (Shown ("LoginButton"));
		settings.SendMessage ("FBLogout");
		Assert.True (Shown ("LoginButton"));
		Assert.False (Shown ("LoggedIn"));
	}

	[Fact]
	public void NoServerShowsItAndLeavesTheReelsStill ()
	{
		Open (1);
		int[] shown = Row (1);
		WebRequest.DefaultWebProxy = new WebProxy ("http://127.0.0.1:1");
		Spin ();
		Assert.Equal ("Server not\navailable", Text ("PurchaseMessage"));
		Assert.Equal (shown, Row (1));
	}
}
