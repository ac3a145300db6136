using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Experience bar whose x scale runs from 0 to 1; 1 means full.
/// </summary>
public class ProgressBar : MonoBehaviour
{
	public static ProgressBar instance;         //progress bar reference

	public GameObject ProgressBg;               //background for progress bar
	public GameObject progressAnimation;        //animation for when progress finishes
	public GameObject ProgressText;             //text will show when progress finishes from which we will get money
	public GameObject transperentBg;             //black background while displaying text when progress finishes


	private float progress;                     //Value of progress

	public int inc_lvl;
	public int curr_lvl;
	public float x;
	private int lvlupCoins;
	void Start()
	{
		curr_lvl = GLOBAL.getLevelNumber ();
		instance = this;
		progressAnimation.SetActive (false);
		setDiamondsAndProgressBar ();	
	}

	void OnEnable()
	{
		ProgressText.SetActive (false);

	}


	void OnDisable()
	{

		// Saved here and restored in Start, so the bar keeps its length between scenes.
		PlayerPrefs.SetFloat (CONSTANT.CURRENT_DIAMOND_SCALE_STRING, ProgressBg.transform.localScale.x);
	}


	/// <summary>
	/// selectedTheme is 1-based, so theme 1 uses key index 0. The stored value is also 1-based; a
	/// missing key is set to 1 and 0 is returned.
	/// </summary>
	private int getCurrentDiamond()//refers to index (combination of position, name and current diamond)
	{
		if (!PlayerPrefs.HasKey (CONSTANT.CURRENT_DIAMOND_STRING [GLOBAL.selectedTheme - 1])) 
		{
			PlayerPrefs.SetInt (CONSTANT.CURRENT_DIAMOND_STRING [GLOBAL.selectedTheme - 1], 1);
		}

		return PlayerPrefs.GetInt (CONSTANT.CURRENT_DIAMOND_STRING [GLOBAL.selectedTheme - 1]) - 1;
	}

	//gets current progressbar value from player pref
	private void setDiamondsAndProgressBar()
	{
		ProgressBg.transform.localScale = new Vector3 (PlayerPrefs.GetFloat (CONSTANT.CURRENT_DIAMOND_SCALE_STRING, 0f), 1, 1);
		x = PlayerPrefs.GetFloat (CONSTANT.CURRENT_DIAMOND_SCALE_STRING, 0f);
	}



	public void WinningProgress() //when progress will increase this method will call it
	{
		progressAnimation.SetActive (false);
		// Turning the object off first restarts the animation even if it is already playing.
		progressAnimation.SetActive (true);
		// Started by name, so StopCoroutine("IncreseProgress") can stop it.
		StartCoroutine ("IncreseProgress");
	}

	private IEnumerator IncreseProgress()
	{
		yield return new WaitForSeconds (1.3f);
		// exp is a percentage: 50 gives 0.5, reached in about 50 frames of 0.01 each.
		progress = GLOBAL.exp * 0.01f;
		// Reset to empty so the bar always refills from 0 instead of adding to the saved length.
		ProgressBg.transform.localScale = new Vector3 (0, 1, 1);
		for (float i = 0; i < progress; i += 0.01f)
		{
			ProgressBg.transform.localScale += new Vector3 (0.01f, 0, 0);
			yield return 0;
		}
	}

	public void HideText()//hides text and progress Bar
	{
		transperentBg.SetActive (false);
		SlotMachine.instance.bgBlack.SetActive (false);
		ProgressText.SetActive (false);

	}

	public bool CheckForFilledProgressBar()   //checks progress bar if its filled to 100% then display the level number
	{
		if (ProgressBg.transform.localScale.x >= 1) 
		{	
			int lvl_num = GLOBAL.getLevelNumber ();
			print ("from player prefs gel level number "+lvl_num);

			SlotMachine.instance.displayLevelNumber ();
			return true;
		}
		return false;
	}


	public void GetFilledProgressMoney()
	{
		
		print ("222222222222222222222222222222222222222");
		StartCoroutine (WaitLvlUpPopup ());
		GLOBAL.stringToShare = "Now I am on level " + GLOBAL.getLevelNumber () + " in Lola-slots";
		MenuController.Instance.setProperBetIndex ();
		Invoke ("setTransperentBgActive", 0);
		print ("Its here");
		SlotMachine.instance.StopSlotMachine ();
	}

	private IEnumerator WaitLvlUpPopup()
	{
		SlotMachine.instance.bgBlack.SetActive (true);
		// When no level-up coins came with the reply, the previous amount is shown again.
		if(GLOBAL.bonusCoins > 0) {lvlupCoins = GLOBAL.bonusCoins;};
		yield return new WaitForSeconds (1f);
		ProgressText.GetComponent<tk2dTextMesh> ().text = "Congratulation !\n\n You WON \n\n" + lvlupCoins + "      coins \n\n Now you are on level " + GLOBAL.getLevelNumber ();
		ProgressText.SetActive (true);
	}

	void setTransperentBgActive()
	{
		transperentBg.SetActive (true);
	}
}
