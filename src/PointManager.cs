using UnityEngine;
using System;

public class PointManager : MonoBehaviour {

	//Holds the Win Point associated with each object
	public static int[][] objectPoints = {
	new int[] { 0, 0, 0 },      //No Object
	new int[] { 0, 0, 25 },     //[0] = Points for 1 Object
	new int[] { 0, 0, 50 },     //[1] = Points for 2 Objects
	new int[] { 0, 0, 100 },    //[2] = Points for 3 Objects
	new int[] { 0, 0, 200 },
	new int[] { 2, 10, 1000}
	};


	//Returns the win points for the given number of objects of a type
	public static int getPointsForObjets(int totalObjects, CONSTANT.OBJECT_TYPE objectType) {
		// The row is the enum value and the column is totalObjects - 1, so totalObjects must be 1
		// to 3. Three objects of type 1 give 25.
		return objectPoints[(int)objectType][totalObjects-1];
	}

}
