using System.Linq;
using UnityEngine;
using Xunit;

// The rules and the server calls that the game rests on.
public class RuleTests : SceneTest
{
	[Fact]
	public void PointsAreReadByObjectTypeAndCount ()
	{
		Assert.Equal (100, PointManager.getPointsForObjets (3, CONSTANT.OBJECT_TYPE.OBJECT_3));
		Assert.Equal (2, PointManager.getPointsForObjets (1, CONSTANT.OBJECT_TYPE.OBJECT_5));
		Assert.Equal (0, PointManager.getPointsForObjets (2, CONSTANT.OBJECT_TYPE.NO_OBJECT));
	}

	[Fact]
	public void NextArrayNumberWrapsToZero ()
	{
		VirtualReel reel = new VirtualReel ();
		int[] strip = new int[22];
		// With 22 symbols, the index after 20 is 21, and the index after the last one, 21, wraps
		// to 0.
		Assert.Equal (21, reel.getNextArrayNumber (20, strip));
		Assert.Equal (0, reel.getNextArrayNumber (21, strip));
	}

	[Fact]
	public void NewReelPutsTheWinComboAtTheEndOfEachStrip ()
	{
		// Nine symbols, three for each reel in reel order.
		GLOBAL.win_combo = new int[] { 2, 3, 4, 5, 6, 0, 2, 3, 4 };
		for (int number = 1; number <= 2; number++) {
			Reel reel = new GameObject ("reel").AddComponent<Reel> ();
			reel.currentReelNumber = number;
			reel.NewReel ();
			// Reel n gives 8 + 4n symbols before it stops: 12 for reel 1 and 16 for reel 2. The
			// last four are that reel's three win_combo values followed by a 1, for example 5, 6,
			// 0, 1 for reel 2.
			int[] strip = Enumerable.Range (0, 8 + 4 * number).Select (i => reel.getNextReelNum ()).ToArray ();
			Assert.Equal (GLOBAL.win_combo.Skip (3 * (number - 1)).Take (3).Append (1), strip.Skip (strip.Length - 4));
			Assert.True (reel.isStop);
		}
		// Filling 30 places from a 22-symbol strip repeats it, so place 22 holds 0 again after 21.
		int[] wrapped = new Reel ().InitArr (Enumerable.Range (0, 22).ToArray (), 30);
		Assert.All (Enumerable.Range (1, 29), i => Assert.Equal ((wrapped [i - 1] + 1) % 22, wrapped [i]));
	}

	[Fact]
	public void DisplayLinesLightsTheFirstLines ()
	{
		Open (1);
		LineManager.instance.DisplayLines (3);
		Assert.Equal (new[] { true, true, true, false, false }, LineManager.instance.Lines.Select (l => l.activeSelf));
	}

	[Fact]
	public void ParseReqReadsTheServersKeys ()
	{
		POSTReqest request = new POSTReqest ();
		// The answer is read as key=value pairs split on '>'. The keys of win_line become win_l,
		// and bonusFlag False is stored as IsBonusGiven 1.
		request.ParseReq ("win_combo=[2, 1, 6]>win_line={0: 250, 3: 100}>cards=[2, 1, 3]>reel=0,21,5>bonusFlag=False>free_spin=3");
		Assert.Equal (new[] { 0, 3 }, GLOBAL.win_l);
		Assert.Equal (new[] { 2, 1, 3 }, GLOBAL.win_cards);
		Assert.Equal (new[] { 3, 2, 8 }, new[] { GLOBAL.reel1, GLOBAL.reel2, GLOBAL.reel3 });
		Assert.Equal (1, PlayerPrefs.GetInt ("IsBonusGiven"));
		// Empty lists clear the arrays. A pair without '=' is passed over. When free_spin drops
		// from 3 to 0, the 3 is kept in lastFreeSpin.
		request.ParseReq ("win_combo=[]>win_line={}>bonusFlag=True>free_spin=0>no_value");
		Assert.Empty (GLOBAL.win_l);
		Assert.Empty (GLOBAL.win_combo);
		Assert.Equal (0, PlayerPrefs.GetInt ("IsBonusGiven"));
		Assert.Equal (3, GLOBAL.lastFreeSpin);
	}

	[Fact]
	public void RequestsReachTheServer ()
	{
		POSTReqest request = new POSTReqest ();
		string id = SystemInfo.deviceUniqueIdentifier;
		Assert.Equal ("?p=6&userID=" + id, request.SerGetReq (request.UserCheckBonus ()));
		Assert.Equal ("{\"p\":\"4\",\"userID\":\"" + id + "\",\"getBonus\":\"1\"}", request.SerJson (request.UserBonus ()));
		request.ParseReq (request.sendPost ("p=4&userID=" + id));
		Assert.Equal (6000, GLOBAL.totalCredit);
		request.ParseReq (request.sendGet (request.SerGetReq (request.UserPurchase ("500", 1))));
		Assert.Equal (6500, GLOBAL.totalCredit);
		request.ParseReq (request.sendGet (request.SerGetReq (request.BonusSecond (10, 5))));
		Assert.Equal (6500 + GLOBAL.secBonus, GLOBAL.totalCredit);
		request.sendGet ();
		request.ParseReq (request.sendGet (request.SerGetReq (request.UserLogin ())));
		Assert.Equal (0, GLOBAL.first_login);
	}

	// Rules that were broken once, each in its own way.
	[Fact]
	public void ReopeningAThemeKeepsFourSymbolsPerReel ()
	{
		Open (1);
		GuiManager.instance.OnBack ();
		Open (2);
		// Reopening a theme must replace the symbols, not add to them: each reel keeps exactly
		// four children.
		Assert.All (SlotMachine.instance.allReel, r => Assert.Equal (4, r.childCount));
	}

	[Fact]
	public void AWinUnder20CountsUpAndEnds ()
	{
		Open (1);
		GLOBAL.coinsBefore = 100;
		GLOBAL.totalCredit = 110;
		GLOBAL.CurrentWin = 10;
		// The count from 100 up to 110 should end within 2 seconds, without the win sound.
		SlotMachine.instance.DisplayCredit ();
		Host.Run (2);
		Assert.Equal ("WIN:  10", Text ("Win"));
		Assert.Equal ("110", Text ("Credits"));
		Assert.False (GameObject.Find ("WinSoundTheme1").GetComponent<AudioSource> ().isPlaying);
	}

	[Fact]
	public void ABudgetEqualToALineTotalTakesTheBetBelow ()
	{
		Open (1);
		// When 5000 credits match a line total exactly, the bet below it is taken: 25 with 7
		// lines.
		GLOBAL.selectedLine = 7;
		GLOBAL.totalCredit = 5000;
		SlotMachine.instance.SetAverBet ();
		Assert.Equal (25, GLOBAL.selectedbet);
	}

	[Fact]
	public void TheFreeSpinPopupLeavesTheCountUpRunning ()
	{
		Open (1);
		ProgressBar.instance.ProgressBg.transform.localScale = new Vector3 (0.5f, 1, 1);
		GLOBAL.bonus = true;
		GLOBAL.freeSpin = 5;
		GLOBAL.coinsBefore = 4750;
		GLOBAL.totalCredit = 5250;
		GLOBAL.CurrentWin = 500;
		// The bar is half full, and a bonus with five free spins comes with a 500 win from 4750.
		// The popup opens while the count still reaches 5,250, and no spin is made.
		SlotMachine.instance.PrformSpinOverActions ();
		Host.Run (3);
		Assert.True (Shown ("FreeSpinPopup"));
		Assert.Equal ("WIN:  500", Text ("Win"));
		Assert.Equal ("5,250", Text ("Credits"));
		Assert.Empty (GLOBAL.win_combo);
	}
}
