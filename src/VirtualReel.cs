/*
 * Holds three fixed reel strips and steps an index forward through an array, wrapping back to the
 * start.
 */
using UnityEngine;

public class VirtualReel : MonoBehaviour
{
	int[] ph_reel1 = { 1, 4, 1, 2, 1, 6, 1, 3, 1, 2, 1, 5, 1, 2, 1, 6, 1, 4, 1, 3, 1, 5 };
	int[] ph_reel2 = { 1, 2, 1, 4, 1, 3, 1, 2, 1, 6, 1, 3, 1, 4, 1, 2, 1, 5, 1, 3, 1, 5 };
	int[] ph_reel3 = { 1, 2, 1, 4, 1, 0, 1, 2, 1, 6, 1, 3, 1, 4, 1, 2, 1, 5, 1, 3, 1, 5 };

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public int getNextArrayNumber(int firstIndex, int[] array)
	{
		int index = firstIndex;
		index++;
		// With a 22-entry array, index 21 steps to 22 and wraps to 0.
		if (index >= array.Length)
		{
			index = 0;
		}
		return index;
	}
}
