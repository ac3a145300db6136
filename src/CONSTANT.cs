/// <summary>
/// Fixed values of the game.
/// </summary>
public class CONSTANT {

	public static int[] betList = { 5, 10, 25, 50, 100, 250 };		//ascending

	public const string CURRENT_DIAMOND_SCALE_STRING = "CurrentDiamondScale";
	public static string[] CURRENT_DIAMOND_STRING = { "CurrentDiamond1", "CurrentDiamond2", "CurrentDiamond3", "CurrentDiamond4", "CurrentDiamond5", "CurrentDiamond6" };	//one per theme

	//one per row of PointManager.objectPoints
	public enum OBJECT_TYPE { NO_OBJECT, OBJECT_1, OBJECT_2, OBJECT_3, OBJECT_4, OBJECT_5 }
}
