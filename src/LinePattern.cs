/// <summary>
/// The rows that each payline crosses on reels 1 to 3 (0 bottom, 1 middle, 2 top: the index into a
/// reel's objectList).
/// </summary>
public class LinePattern {

	public static int[][] allLinePattern = {
		new int[] { 1, 1, 1 },		//middle
		new int[] { 2, 2, 2 },		//top
		new int[] { 0, 0, 0 },		//bottom
		new int[] { 2, 1, 0 },		//top-left to bottom-right
		new int[] { 0, 1, 2 }		//bottom-left to top-right
	};
}
