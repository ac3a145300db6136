using System.Linq;
using UnityEngine;
using Xunit;

// The rules that other code calls (job 12).
[Collection ("engine")]
public class RuleTests
{
	public RuleTests () { Host.Reset (); }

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
		Assert.Equal (21, reel.getNextArrayNumber (20, strip));
		Assert.Equal (0, reel.getNextArrayNumber (21, strip));
	}

	[Fact]
	public void NewReelPutsTheWinComboAtTheEndOfEachStrip ()
	{
		GLOBAL.win_combo = new int[] { 2, 3, 4, 5, 6, 0, 2, 3, 4 };
		for (int number = 1; number <= 2; number++) {
			Reel reel = new GameObject ("reel").AddComponent<Reel> ();
			reel.currentReelNumber = number;
			reel.NewReel ();
			int[] strip = Enumerable.Range (0, 8 + 4 * number).Select (i => reel.getNextReelNum ()).ToArray ();
			Assert.Equal (GLOBAL.win_combo.Skip (3 * (number - 1)).Take (3).Append (1), strip.Skip (strip.Length - 4));
			Assert.True (reel.isStop);
		}
	}
}
