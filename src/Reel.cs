/*
 * Runs one slot-machine reel column. It builds a fixed-length symbol sequence from a randomly
 * rotated window of a base strip, and can overwrite the tail of that sequence with a winning
 * combination from GLOBAL. It then spawns sprite objects in the order of that sequence. Child
 * ReelObject components move themselves down and call back here to be replaced, so each recycled
 * object consumes one sequence entry. When the sequence wraps, isStop is raised, and Update snaps
 * the symbols into place once reelSpeed drops low enough. InitializeObjects must run before
 * spinning, because it sets the positions, sprite paths and sequence.
 */
using UnityEngine;
using System.Collections.Generic;

public class Reel : MonoBehaviour {
	
	public Transform[] reelObjects;
	public float reelSpeed;
	public int currentReelNumber;
	public bool isStop = false;
	public List<GameObject> objectList = new List<GameObject>();

	Vector3 destroyPosition;
	Vector3 initPosition;
	float objectSpace;
	float stopSpeed;
	int objectNo;
	string imgPath;
	string blurImgPath;
	List<int> reelObjectIndexList;
	Sprite tempSprite;
	/// <summary>
	/// Base strips of indices into reelObjects, one per reel. InitArr copies a wrapped window of
	/// each strip into new_reel1..3, so these arrays are never modified.
	/// </summary>
	int[] ph_reel1 = new int[]{1, 4, 1, 2, 1, 6, 1, 3, 1, 2, 1, 5, 1, 2, 1, 6, 1, 4, 1, 3, 1, 5};
	int[] ph_reel2 = new int[]{1, 2, 1, 4, 1, 3, 1, 2, 1, 6, 1, 3, 1, 4, 1, 2, 1, 5, 1, 3, 1, 5};
	int[] ph_reel3 = new int[]{1, 2, 1, 4, 1, 0, 1, 2, 1, 6, 1, 3, 1, 4, 1, 2, 1, 5, 1, 3, 1, 5};
	int[] new_reel1;
	int[] new_reel2;
	int[] new_reel3;
	
	/// <summary>
	/// Read cursors into new_reel1..3. getNextReelNum advances them and resets them to 0 on wrap,
	/// and InitVariables also resets them.
	/// </summary>
	int reelPoz_1 = 0;
	int reelPoz_2 = 0;
	int reelPoz_3 = 0;
	
	int[] win_comb;
	// Use this for initialization
	void Awake () {
		objectSpace = 4;
		stopSpeed = 5;
	}

	void InitVariables()
	{
		reelPoz_1 = 0;
		reelPoz_2 = 0;
		reelPoz_3 = 0;
		NewReel();
		
		// With objectSpace 4 and the reel at y 0, new symbols spawn at y 4 and destroyPosition is
		// y -12.
		initPosition = transform.position;
		initPosition.y += objectSpace;
		initPosition.z = transform.position.z;
		
		
		destroyPosition = transform.position;
		destroyPosition.y -= (objectSpace * 3);
	}
	// Update is called once per frame
	void Update () {
		
		// getNextReelNum raises isStop when the sequence wraps. The snap waits until the speed is
		// at most stopSpeed (5 from Awake), and clearing isStop makes it run only once.
		if(reelSpeed <= stopSpeed && isStop)
		{
			AdjustReelObjectPosition();
			SoundManager.instance.PlayStopReelSound();
			isStop = false;
		}
	}
	
	public void InitializeObjects()
	{
		InitVariables();
		// Old symbols are destroyed first. Using the example above, the four new static symbols
		// sit at y 4, 0, -4 and -8, each taking the next sequence entry.
		foreach(GameObject obj in objectList)
			Destroy(obj);
		objectList.Clear();
		imgPath = "Theme" + GLOBAL.selectedTheme + "/ReelObjects/";
		blurImgPath = "Theme" + GLOBAL.selectedTheme + "/ReelObjects/Blur/";
		Vector3 objectPosition = initPosition;
		for(int i = 0; i < 4; i++)
		{
			CreateObject(objectPosition, false);
			objectPosition.y -= objectSpace;
		}
	}
	
	public void GenerateObjectWhenDestroyObject(GameObject obj)
	{
		// Called by a ReelObject that has fallen below destroyPosition. Removing it and spawning
		// one moving symbol at the top keeps the number of symbols constant.
		objectList.Remove(obj);
		CreateObject(initPosition, true);
	}
	
	void CreateObject(Vector3 objPosition, bool isMoving)
	{	
		// Each call advances this reel's cursor, so every spawn consumes one sequence entry and
		// may raise isStop.
		objectNo= getNextReelNum();
		GameObject reelObject = (GameObject)Instantiate(reelObjects[objectNo].gameObject, objPosition, Quaternion.identity);
		reelObject.transform.parent = transform;
		if(isMoving)
		{
			// The sprite is replaced by one with the same name from the theme folder, taken from
			// the Blur subfolder when the symbol spawns already moving.
			tempSprite =  Resources.Load(blurImgPath+"" + reelObject.GetComponent<SpriteRenderer>().sprite.name, typeof(Sprite)) as Sprite;
		}
		else
		{
			tempSprite =  Resources.Load(imgPath+"" + reelObject.GetComponent<SpriteRenderer>().sprite.name, typeof(Sprite)) as Sprite;
		}
		reelObject.GetComponent<SpriteRenderer>().sprite = tempSprite;
		reelObject.transform.GetComponent<ReelObject>().isSpin = isMoving;
		reelObject.transform.GetComponent<ReelObject>().objectSpeed = reelSpeed;
		reelObject.transform.GetComponent<ReelObject>().objectType = objectNo;
		reelObject.transform.GetComponent<ReelObject>().objDestroyPosition = destroyPosition;
		objectList.Add(reelObject);
	}
	
	
	
	bool IsReelContainsPower(int objectNo)
	{
		foreach(GameObject obj in objectList)
		{
			if(obj.GetComponent<ReelObject>().objectType == objectNo)
			{
				return true;
			}
		}
		return false;
	}
	
	
	public void SpinReel()
	{
		for(int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild(i).transform.GetComponent<ReelObject>().objectSpeed = reelSpeed;
			transform.GetChild(i).transform.GetComponent<ReelObject>().isSpin = true;
		}
	}
	
	/// <summary>
	/// This only pushes the current speed into the symbols; they keep spinning until Update calls
	/// AdjustReelObjectPosition.
	/// </summary>
	public void StopReel()
	{
		for(int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild(i).transform.GetComponent<ReelObject>().objectSpeed = reelSpeed;
		}
	}
	
	void AdjustReelObjectPosition()
	{
		// Symbols are placed in list order from the bottom up. With initPosition.y 4 and
		// objectSpace 4 they land at -8, -4, 0 and 4, and each is switched to its sharp sprite and
		// halted.
		Vector3 pos = initPosition;
		pos.z = transform.position.z;
		pos.y -= (objectSpace * 3);
		foreach(GameObject reelObject in objectList)
		{
			tempSprite =  Resources.Load(imgPath+"" + reelObject.GetComponent<SpriteRenderer>().sprite.name, typeof(Sprite)) as Sprite;
			reelObject.GetComponent<SpriteRenderer>().sprite = tempSprite;
			
			reelObject.transform.position = pos;
			reelObject.transform.GetComponent<ReelObject>().isSpin = false;
			pos.y += objectSpace;
		}
	}
	
	
	/// <summary>
	/// Copies countPozition entries starting at a random index, wrapping to the start of the strip.
	/// For a 22-entry strip with start 20 and count 12, it takes indices 20, 21, then 0 to 9.
	/// </summary>
	public int[] InitArr(int[] reel, int countPozition){
		int[] new_reel_arr = new int[countPozition];
		int start = UnityEngine.Random.Range(0, reel.Length);
		for(int i=0; i<countPozition; i++){
			new_reel_arr[i] = reel[start];
			start++;
			if(start == reel.Length){
				start = 0;
			}
		}
		return new_reel_arr;
	}
	
	
	
	public void NewReel(){
		win_comb = GLOBAL.win_combo;
		Debug.Log("222222222222 - " + win_comb.Length+"222222222 - "+GLOBAL.win_combo.Length);
		new_reel1 = InitArr(ph_reel1, 12);
		new_reel2 = InitArr(ph_reel2, 16);
		new_reel3 = InitArr(ph_reel3, 20);
		
		
		// AddWinCombo reads win_comb[0] through win_comb[8], three entries per reel.
		if(win_comb.Length > 1)
		{
			AddWinCombo();
		}
		
		Debug.Log("new reel 1 - " + new_reel1.Length);			
		Debug.Log("new reel 2 - " + new_reel2.Length);				
		Debug.Log("new reel 3 - " + new_reel3.Length);
	}
	
	/// <summary>
	/// currentReelNumber selects the sequence; any value other than 1 to 3 returns 0 without moving
	/// a cursor. Only a wrap of the third reel also stops the rolling sound, sets
	/// GLOBAL.AllStopFlag and calls SlotMachine.instance.StartAfterStop.
	/// </summary>
	public int getNextReelNum(){
		int val = 0;
		switch(currentReelNumber){
			case 1:
				val = new_reel1[reelPoz_1];
				reelPoz_1++;
				if(reelPoz_1 >= new_reel1.Length){
					isStop = true;
					reelPoz_1 = 0;
				}
				break;
			case 2:
				val = new_reel2[reelPoz_2];
				reelPoz_2++;
				if(reelPoz_2 >= new_reel2.Length){
					isStop = true;
					reelPoz_2 = 0;
				}
				break;
			case 3:
				val = new_reel3[reelPoz_3];
				reelPoz_3++;
				if(reelPoz_3 >= new_reel3.Length){
					isStop = true;
					SoundManager.instance.StopRollingSound();
					reelPoz_3 = 0;
					GLOBAL.AllStopFlag = true;
					Debug.Log("Stoooooooooop");
					SlotMachine.instance.StartAfterStop();
				}
				break;
		}
		return val;
	}
	
	public void AddWinCombo(){
		
		Debug.Log("---------------------------------------");
		for(int i = 0; i < 3; i++){
			// For a 12-entry sequence this writes indices 8, 9 and 10, and the last index is set
			// to 1 below. These are the last entries spawned before the cursor wraps.
			new_reel1[new_reel1.Length - 4 + i] = win_comb[i];
		}
		for(int i = 0; i < 3; i++){
			new_reel2[new_reel2.Length - 4 + i] = win_comb[i+3];
		}
		for(int i = 0; i < 3; i++){
			new_reel3[new_reel3.Length - 4 + i] = win_comb[i+6];
		}
		
		new_reel1[new_reel1.Length - 1]=1;
		new_reel2[new_reel2.Length - 1]=1;
		new_reel3[new_reel3.Length - 1]=1;
	}
}
