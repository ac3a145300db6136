/*
 * Drives the slot game screen. A spin checks the stake against GLOBAL.totalCredit, sends a request
 * through POSTReqest, parses the server's result into GLOBAL and sets each Reel spinning. Once
 * GLOBAL.AllStopFlag is set, StartAfterStop reads the visible 3x3 grid, runs the theme's free-spin
 * or bonus handling, counts the win up on screen and picks the next step. Free spins and auto
 * spins loop back into SpinSlotMachine through delayed coroutines, while bonus themes open the
 * wheel or card game instead. Most shared state lives in the static GLOBAL class, and
 * IsGameSceneactive gates the Escape key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SlotMachine : MonoBehaviour {

	/// <summary>
	/// Set in OnEnable, so it points at the most recently enabled SlotMachine.
	/// </summary>
	public static SlotMachine instance;
	public Transform[] allReel;
	public float reelStopTime;
	public GameObject topCollider;
	public GameObject buttomBG;
	public tk2dTextMesh txtTotalWin, txttotalCredits;
	public GameObject freeSpinsGroup;
	public tk2dTextMesh txtFreeSpin, txtLevelNumber,txtTestingInfo;

	public List<GameObject> GamePlays;
	public GameObject GamePanel;

	public bool IsGameSceneactive;
	public List<SpriteRenderer> MenuSpriteList;
	public GameObject instructionPanel;


	public Transform[] popups;//0-totalwincongo,1-win 3 scatters,2-3Wins,3-youwin,4-youwon,5-toomuch total,6-free Spin,7-special icon
	public ParticleSystem[] coinParticles;//0-credit increses coins,1-win 3 scatter,2- free spin 

	public bool isDoubleUpActivated;
	public GameObject wheelOfFortune, PickTheCard, bgBlack;

	private void OnEnable()
	{
		instance = this;
		Application.targetFrameRate = 60;
		InitVariables();
		topCollider.SetActive (false);
		ChangeTransformAccordingToTheme ();

		displayLevelNumber();

		DisplayCredit ();
		IsGameSceneactive = true;



		isBonusActive = false;
		isPopupAnimated = false;
		isPopupDisplayed = false;
		isDoubleUpActivated = false;
		// Delay in seconds before CheckForNextSpin while a popup animation is running; see
		// PrformSpinOverActions.
		animationtime = 3;
	}

	private void OnDisable()
	{
		IsGameSceneactive = false;
	}

	private float speed;
	private int reelNo;
	private int currrentObjectId;
	private int totalMatches;
	private List<GameObject> sameObjects;
	private string imgPath;
	private bool isBonusActive;
	private int animationtime;
	private bool isPopupAnimated;
	private bool isPopupDisplayed;
	private float scoreToDisplay;
	/// <summary>
	/// interval and timer count seconds since this object started; the enter and timerenter flags
	/// make intervalOn and timerOn turn true once, after 180 and 300 seconds.
	/// </summary>
	public float interval = 0;
	public bool intervalOn = false,timerOn=false;
	public float timer=0;
	public bool enter=true,timerenter=true;
	void Start () {
		POSTReqest request = new POSTReqest ();

		// sendGet returns the response text directly, so Start does not reach SetAverBet until the
		// login reply has been parsed into GLOBAL.
		string response = request.sendGet(request.SerGetReq(request.UserLogin()));

		request.ParseReq (response);
		SetAverBet ();
		// The "#,0" format adds group separators and drops decimals, for example 1234567 shows as
		// 1,234,567 in an English culture.
		txttotalCredits.text = String.Format("{0:#,0}", GLOBAL.totalCredit);
		txtLevelNumber.text = "" + GLOBAL.getLevelNumber ();
	}


	void InitVariables()
	{
		
		GLOBAL.CurrentWin = 0;
		sameObjects = new List<GameObject>();
		speed = 1.0f;
		for (int index = 0; index < allReel.Length; index ++) {
			// Each reel turns slightly faster than the one before it: reel 0 at 1.0, reel 1 at
			// 1.05, reel 2 at 1.10.
			allReel [index].GetComponent<Reel> ().reelSpeed = speed + 0.05f * index;
			allReel [index].GetComponent<Reel> ().currentReelNumber = index + 1;
			allReel [index].GetComponent<Reel> ().InitializeObjects ();
		}

	}

	private void ChangeTransformAccordingToTheme()
	{
	}

	/// <summary>
	/// Holds the object type at each visible cell, indexed [row, reel]; filled by
	/// SetAllCurrentReelObjects after the reels stop.
	/// </summary>
	private int[,] slotObjects = new int[3,3];

	public void SetAverBet ()
	{
		// The division runs first and truncates, so the budget is 7 per full 100 credits: 1999
		// credits gives 19*7 = 133, and anything under 100 gives 0, which leaves the lowest bet
		// selected.
		int bet = GLOBAL.totalCredit/100*7;
		int averbet = CONSTANT.betList [0];
		int averbetIndex=0;
		// The loop keeps the last bracket that holds the budget. For example, with 10 lines and
		// bets 1, 5, 10, a budget of 70 lies between 50 and 100 and selects bet 5.
		for (int i = 1; i < CONSTANT.betList.Length; i++)
		{
			// A budget equal to a line total takes the bet below it, whose total stays under.
			if(CONSTANT.betList[i-1]*GLOBAL.selectedLine<bet && bet<=CONSTANT.betList[i]*GLOBAL.selectedLine)
			{
				averbet=CONSTANT.betList [i-1];
				averbetIndex=i-1;
			}
		}
		// A budget above the top total takes the top bet; a budget at or below the lowest total
		// keeps index 0 from the defaults.
		if(bet>CONSTANT.betList [CONSTANT.betList.Length-1]*GLOBAL.selectedLine)
		{
			averbet=CONSTANT.betList [CONSTANT.betList.Length-1];
			averbetIndex=CONSTANT.betList.Length-1;
		}
			GLOBAL.selectedbet = averbet;
		GLOBAL.selectedbetIndex = averbetIndex;
		MenuController.Instance.betText.text=""+CONSTANT.betList[averbetIndex];
		MenuController.Instance.totalBetText.text= "Total BET:  "+averbet*GLOBAL.selectedLine;
	}

	void Update () {
		interval=interval+Time.deltaTime;
		if(interval > 180)
		{
			if(enter){
				intervalOn = true;
				enter = false;
			}

		}
		timer = timer + Time.deltaTime;
		if (timer>300)
		{
			if(timerenter){
				timerOn = true;
				timerenter = false;
			}


		}

		// Back is handled only while the scene is active. Spinning and the instruction panel clear
		// that state; in the card game, Escape closes the card game instead.
		if(Input.GetKeyDown(KeyCode.Escape) && IsGameSceneactive && !PickTheCard.activeSelf)
		{
			print("In Slot Update");
				GuiManager.instance.OnBack();
		}
		
	}


	int FreeSpin1 = 0;
	bool stopReel1=false,stopReel2=false,stopReel3=false;
	public void SpinSlotMachine()
	{
		// During free spins the stake is not checked. Otherwise a stake above the credit
		// re-enables the button, opens the purchase panel and stops here.
		if ( GLOBAL.freeSpin==0 && ( GLOBAL.selectedbet * GLOBAL.selectedLine ) > GLOBAL.totalCredit ) {
			Debug.Log("Not enough money - "+(GLOBAL.selectedbet * GLOBAL.selectedLine)+"Total Coins - "+GLOBAL.totalCredit);
			enableSpinBtn ();
			displayInappPanel ();
			return;
		}
	  
		// The flag is cleared before the request so StartAfterStop ignores calls until the reels
		// report a full stop for this spin.
		GLOBAL.AllStopFlag=false;
		stopReel1 = false;
		stopReel2 = false;
		stopReel3 = false;
		POSTReqest request = new POSTReqest ();
		GLOBAL.betAmount = GLOBAL.selectedbet;
		// The before values feed the testing info text written in enableSpinBtn.
		GLOBAL.coinsBefore = GLOBAL.totalCredit;
		GLOBAL.xpBefore = GLOBAL.xpString;
		if(!GLOBAL.isFreeSpinRunning){
		// Only the shown text drops by the stake here; GLOBAL.totalCredit itself is not changed by
		// this line.
		txttotalCredits.text = String.Format("{0:#,0}", (GLOBAL.totalCredit-(GLOBAL.selectedbet*GLOBAL.selectedLine)));
		}
		string response = request.sendGet (request.SerGetReq (request.UserSpeen (GLOBAL.selectedLine, GLOBAL.selectedbet)));
		// On an empty response the method ends with the reels still and the button state
		// unchanged.
		if (response != string.Empty) {
			request.ParseReq (response);
			if (GLOBAL.CurrentWin == 0) {
					txtTotalWin.text = "WIN:  " + 0;
			}
			for (int i = 0; i < allReel.Length; i++) {
								allReel [i].GetComponent<Reel> ().NewReel ();
								Debug.Log ("---------------- create list ---------------------------");
						}
			LineManager.instance.DisableAllLines ();
			if (GLOBAL.freeSpin <= 0) {
					ProgressBar.instance.WinningProgress ();
					
			}

			disableSpinBtn ();
			for (int i = 0; i < allReel.Length; i++) {
					allReel [i].GetComponent<Reel> ().isStop=false; 
					allReel [i].GetComponent<Reel> ().reelSpeed = speed + 0.05f * i;
					allReel [i].GetComponent<Reel> ().SpinReel ();
			}
			SoundManager.instance.PlayRollingSound ();
			// Started by string name to match the by-name coroutine style used elsewhere, since
			// only coroutines started by name can be stopped by name.
			StartCoroutine ("WaitForStopSlot");
		}
	}


	public void StartAfterStop(){


		// Does nothing until every reel has stopped; the order matters because the win handling
		// reads the grid that SetAllCurrentReelObjects fills.
		if(GLOBAL.AllStopFlag){
						SetAllCurrentReelObjects ();
						if (GLOBAL.selectedTheme == 1 || GLOBAL.selectedTheme == 4) {
								FreeSpinWild ();
						}
		
						CheckingForWin ();
						if (GLOBAL.bonusCoins > 0)
							ProgressBar.instance.GetFilledProgressMoney ();
						CalculateCredit ();
				}
	}

	private bool isEnoughCredit()
	{
		// An exact match is allowed: 100 credits with a 10-line bet of 10 leaves 0 and returns
		// true.
		if(GLOBAL.totalCredit - (GLOBAL.selectedLine * GLOBAL.selectedbet)<0)
		{
			return false;
		}
		return true;
	}

	private void CalculateCredit()
	{
		// Only themes 1 and 4 show the free spin counter, and only there is CurrentWin added to
		// chipsInFreeSpin.
		if (GLOBAL.freeSpin > 0 && (GLOBAL.selectedTheme == 1 || GLOBAL.selectedTheme == 4)) {
								freeSpinsGroup.SetActive (true);
								if (GLOBAL.freeSpin == 1) {
										txtFreeSpin.text = "" + GLOBAL.freeSpin + " Free Spin";
								} else {
										txtFreeSpin.text = "" + GLOBAL.freeSpin + " Free Spins";
								}
								GLOBAL.chipsInFreeSpin += GLOBAL.CurrentWin;
				} else if (GLOBAL.autoSpin == 1) {
						freeSpinsGroup.SetActive (false);
				} else {
						freeSpinsGroup.SetActive (false);
				}
	}

	public void StopSlotMachine(){
		MenuController.Instance.StopBtn.SetActive(false);
		GLOBAL.autoSpin=0;
	}
	private void SetAllCurrentReelObjects(){
		
		for (int i = 0; i < 3; i++) {
			for(int j = 0 ; j< 3 ; j++){
				// Row i of the grid comes from the i-th object of reel j, which needs at least
				// three reels with three objects each.
				slotObjects [i,j]= allReel[j].GetComponent<Reel>().objectList[i].GetComponent<ReelObject>().objectType;
			}
		}
	
	}

	void CheckingForWin()
	{
		if (GLOBAL.freeSpin == 0)
						txtFreeSpin.text = "";
		PrformSpinOverActions ();
		
	}
	private void FreeSpinWild(){
		if (GLOBAL.freeSpin > 0 || GLOBAL.lastFreeSpin > 0) {
			
			// win_combo is read in groups of three, one group per reel, so i / 3 gives the reel:
			// indices 0, 3, 6 map to reels 0, 1, 2. A 6 in a group's first entry lifts that reel
			// and a 6 in its third entry lowers it.
			for (int i = 0; i < GLOBAL.win_combo.Length; i += 3) {
						if (GLOBAL.win_combo [i] == 6) {
								int rno = i / 3;
								StartCoroutine (FreeSWild (rno, true));
						}
						

				}
			for (int i = 2; i < GLOBAL.win_combo.Length; i += 3) {
				if (GLOBAL.win_combo [i] == 6) {
					int rno = i / 3;
					StartCoroutine (FreeSWild (rno, false));
				}
			}
		}
	}
	IEnumerator FreeSWild(int reelN,bool up){
		Debug.Log ("Freeeeeeeeee wild");
		float progress = 0.0f;
		// Each step moves every child of the reel by 0.2 and waits 0.01 s, and progress grows by
		// 0.05 per step, so the move is about 20 steps or about 4 units.
		while (progress < 1.0f) { 
						foreach (Transform t in allReel[reelN]) {
								if (up) {
										t.position = new Vector3(t.position.x, t.position.y + 0.2f, t.position.z);
								} else {
										t.position = new Vector3(t.position.x, t.position.y - 0.2f, t.position.z);
								}
						}
						yield return new WaitForSeconds (0.01f);
						progress = progress + 0.05f;
				}

	}
	public tk2dTextMesh freeSpinMoneyWon;
	public void PrformSpinOverActions(){
		if (GLOBAL.bonus) {
					if (GLOBAL.selectedTheme == 1 || GLOBAL.selectedTheme == 4) {
							// The popup shows only when the count is exactly 5.
							if (GLOBAL.freeSpin == 5) {
									freeSpinMoneyWon.text="CONGRATULATIONS\n\n You Won \n5\n free spins!";
									StartCoroutine (displayFreeSpinPopup ());
								
								
							}
							GLOBAL.isFreeSpinRunning = true;
							if (GLOBAL.freeSpin == 0) {
									GLOBAL.chipsInFreeSpin = 0;
							}

					} else {
							// Every other theme takes this path: auto spin is stopped and the
							// bonus game opens after the delay in WaitForBonusGamePopUp.
							SoundManager.instance.PlayWheelOfFortuneWinSound();
							bgBlack.SetActive(true);
							StopSlotMachine ();
							StartCoroutine (WaitForBonusGamePopUp ());
					}


				}

GuiManager.instance.StoreGameMoney ();
		DisplayCredit ();
		MenuController.Instance.StopBtn.SetActive (false);
	
		// isPopupAnimated is true while PlayPopUpAnimation runs, so the next spin waits
		// animationtime seconds for the popup instead of starting at once.
		if (isBonusActive || isPopupAnimated) {
						Invoke ("CheckForNextSpin", animationtime);
				} else {
						CheckForNextSpin ();
				}
		
		if(GLOBAL.freeSpin == 0 && GLOBAL.autoSpin==0)
		{
			enableSpinBtn();
		}
		// Free spins outside themes 1 and 4 are not run automatically, so the button is handed
		// back.
		if(GLOBAL.freeSpin > 0 ){
			if( GLOBAL.selectedTheme !=1 && GLOBAL.selectedTheme!=4){
					enableSpinBtn();
			}
		}

		// AnimatedLine reads win_combo entries 1, 4 and 7, so it needs a full three-reel combo
		// whenever there are winning lines.
		if(GLOBAL.win_l.Length > 0){
			AnimatedLine();
		}
	}
	 IEnumerator WaitForBonusGamePopUp(){
		yield return new WaitForSeconds (1.3f);
		if (GLOBAL.selectedTheme == 2 || GLOBAL.selectedTheme == 5) {
			
			wheelOfFortune.SetActive (true);
			bgBlack.SetActive(false);
		}
		if (GLOBAL.selectedTheme == 3 || GLOBAL.selectedTheme == 6) {
			PickTheCard.SetActive(true);
			bgBlack.SetActive(false);
			
		}
	}
	public void CheckForNextSpin()
	{
		// In themes 1 and 4 a remaining free spin starts the next one after a second; the first
		// branch that matches wins, so free spins take priority over auto spin.
		if (GLOBAL.freeSpin > 0 && (GLOBAL.selectedTheme == 1 || GLOBAL.selectedTheme == 4)) {
			StartCoroutine ("WaitForFreeSpin");
	}else if (GLOBAL.isFreeSpinRunning && (GLOBAL.selectedTheme == 1 || GLOBAL.selectedTheme == 4)) {
					GLOBAL.isFreeSpinRunning = false;
					// When free spins run out, auto spin resumes only if something was won during
					// them.
					if (GLOBAL.chipsInFreeSpin != 0 && GLOBAL.autoSpin == 1) {
							StartCoroutine (WaitForAutoSpin ());
							Debug.Log ("Freeeeeeeeeeeee spin end " + GLOBAL.autoSpin);
					}
		} else if (GLOBAL.autoSpin > 0 && GLOBAL.freeSpin == 0) {
				// A full progress bar delays the next auto spin by two seconds;
				// performNextAutoSpin exists so Invoke can reach it by name.
				if (ProgressBar.instance.CheckForFilledProgressBar ()) {
						Invoke ("performNextAutoSpin", 2);
				} else
						performNextAutoSpin ();

		} else if (GLOBAL.freeSpin == 0) {
			Debug.Log ("***** Enabling spin button *****");
			enableSpinBtn ();
		}
	
		
	}

	IEnumerator displayFreeSpinPopup(){
		bgBlack.SetActive (true);
		// When the progress bar's scale is zero, the popup waits two seconds before appearing.
		if(ProgressBar.instance.ProgressBg.transform.localScale.x==0)
			yield return new WaitForSeconds (2f);
		
		popups[6].gameObject.SetActive(true);
		popups[6].localScale = new Vector3(0.1f,0.1f,0.1f);
		float myTime = 0.5f; 
		float i = 0.0f; 
		// A rate of 2 / 0.5 = 4 per second takes the scale from 0.1 to 1.2 in about a quarter
		// second.
		float rate = (2/myTime);
		Vector3 fromScale = popups[6].localScale;
		Vector3 toScale = new Vector3(1.2f,1.2f,1.2f);
		while(i<1.0f){

			if(!popups[6]){
				break;
			}
			i += rate*Time.deltaTime;
			popups[6].localScale = Vector3.Lerp(fromScale,toScale,i);
			yield return 0;
		};
		// The free spins wait for continueGameAfterFreeSpin.
		StopCoroutine ("WaitForFreeSpin");
	}
	public void continueGameAfterFreeSpin(){
		bgBlack.SetActive (false);
		popups [6].gameObject.SetActive (false);
		// Hiding the popup and calling CheckForNextSpin resumes the free spins that the popup
		// cancelled.
		CheckForNextSpin ();
	}
	void performNextAutoSpin(){
		StartCoroutine("WaitForAutoSpin");
	}
	
	IEnumerator WaitForFreeSpin(){

					yield return new WaitForSeconds (1f);
						SpinSlotMachine ();
						LineManager.instance.DisableAllLines ();
		
	}
	
	IEnumerator WaitForAutoSpin(){
		
		yield return new WaitForSeconds (1f);
		// autoSpin is read again after the wait, so StopSlotMachine during that second ends the
		// run and hands the button back.
		if (GLOBAL.autoSpin > 0) {
				SpinSlotMachine ();
				LineManager.instance.DisableAllLines ();
	
		} else {
				MenuController.Instance.StopBtn.SetActive (false);
				Debug.Log ("4");
				enableSpinBtn ();
		}
				
	}

	IEnumerator WaitForStopSlot()
	{
		yield return new WaitForSeconds (0.5f);

		reelNo = 0;
		// Resets the reel counter and sets a 0.01 s stop delay before StopAllReel runs, which only
		// waits that delay.
		reelStopTime = 0.01f;
		StartCoroutine ("StopAllReel");
		
	}
	
	IEnumerator StopAllReel(){
		yield return new WaitForSeconds (reelStopTime);
	}

	public IEnumerator PlayObjectAnimation(Transform targetTransform)
	{

		float myTime = 1.5f; 
		float i = 0.0f; 
		// A rate of 2 / 1.5 gives about 0.75 s to grow to 1.1 and 0.75 s to shrink back to 1.0.
		float rate = (2/myTime);
		Vector3 fromScale = targetTransform.localScale;
		Vector3 toScale = new Vector3(1.1f,1.1f,1.1f);
		while(i<1.0f){
			if(!targetTransform){
				break;
			}
			i += rate*Time.deltaTime;
			targetTransform.localScale = Vector3.Lerp(fromScale,toScale,i);
			yield return 0;
		};
		
		 i = 0.0f;
		rate = (2/myTime);
		fromScale = toScale;
		toScale = new Vector3(1.0f,1.0f,1.0f);
		while(i<1.0f){
			if(!targetTransform){
				break;
			}
			i += rate*Time.deltaTime;
			targetTransform.localScale = Vector3.Lerp(fromScale,toScale,i);
			yield return 0;
		};

		// The pulse restarts itself for as long as the transform exists, so a winning symbol keeps
		// pulsing until it is destroyed or its coroutines are stopped.
		if (targetTransform) {
						StartCoroutine (PlayObjectAnimation (targetTransform));
				}
	}

	public IEnumerator PlayPopUpAnimation(Transform targetTransform)
	{
		// Setting this flag makes PrformSpinOverActions delay the next spin; the popup is held for
		// three seconds after growing and is then hidden.
		isPopupAnimated = true;
		targetTransform.gameObject.SetActive(true);
		targetTransform.localScale = new Vector3(0.1f,0.1f,0.1f);
		float myTime = 0.5f; 
		float i = 0.0f; 
		float rate = (2/myTime);
		Vector3 fromScale = targetTransform.localScale;
		Vector3 toScale = new Vector3(1.2f,1.2f,1.2f);
		while(i<1.0f){

			if(!targetTransform){
				break;
			}
			i += rate*Time.deltaTime;
			targetTransform.localScale = Vector3.Lerp(fromScale,toScale,i);
			yield return 0;
		};
		yield return new WaitForSeconds(3f);

		targetTransform.gameObject.SetActive(false);
		isPopupAnimated = false;
	}
	
	public void DisplayCredit()
	{
		Debug.Log ("Cur win "+GLOBAL.CurrentWin);
		// The win text animation runs only for a positive win. In the other branch CurrentWin is
		// added straight to totalCredit and the text is refreshed at once.
		isPopupDisplayed = false;
		txttotalCredits.text = string.Format("{0:#,0}", GLOBAL.totalCredit);
				txtLevelNumber.text = "" + GLOBAL.getLevelNumber ();
				if (GLOBAL.CurrentWin > 0) {
						SoundManager.instance.PlayWinSound (GLOBAL.selectedTheme - 1);
						scoreToDisplay = 0;
						Debug.Log ("current win "+GLOBAL.CurrentWin);
						StartCoroutine (IncreaseCredit ());
				}
						else {
							GLOBAL.totalCredit = GLOBAL.totalCredit + GLOBAL.CurrentWin;
							print("here to set global total credit "+ GLOBAL.totalCredit);
							txttotalCredits.text = String.Format("{0:#,0}", GLOBAL.totalCredit);
						}
	}
	
	IEnumerator IncreaseCredit()
	{
		// For a win of 100 the step is 5, so scoreToDisplay grows by 10 per tick and the count-up
		// ends after 10 ticks of 0.05 s. For a win of 7 the step is 1, giving 2, 4, 6, 8 and
		// ending on the fourth tick.
		yield return new WaitForSeconds(0.05f);


		// scoreToDisplay is incremented twice per tick, once for each text, so the credits text
		// runs one step ahead of the win text. Each step adds a twentieth of the win, at least 1,
		// so the count-up always ends.
		txtTotalWin.text = "WIN:  "+((scoreToDisplay +=Math.Max(1, GLOBAL.CurrentWin /20) ));
		txttotalCredits.text =  String.Format("{0:#,0}", (GLOBAL.coinsBefore + ((scoreToDisplay +=Math.Max(1, GLOBAL.CurrentWin /20) ))));
		
		// The count-up restarts itself until it reaches CurrentWin.
		if(scoreToDisplay < GLOBAL.CurrentWin)
		{
			StartCoroutine(IncreaseCredit());
		}
		else
		{
			// The last tick may pass the win, so both texts are set to the exact final values.
			txtTotalWin.text = "WIN:  "+GLOBAL.CurrentWin;
			txttotalCredits.text =  String.Format("{0:#,0}", GLOBAL.totalCredit);
			SoundManager.instance.StopWinSound(GLOBAL.selectedTheme - 1);

		}
	}
	
	void disableSpinBtn(){
		// Clearing this flag stops Update from handling Escape while a spin is running.
		IsGameSceneactive = false;
		foreach (GameObject button in MenuController.Instance.mainDoubleButtonsWithCollider) {
			button.GetComponent<Collider>().enabled=false;
		}
				// In auto spin, button 1 keeps its collider so it can still be pressed; otherwise
				// button 0 is shown in its pressed state.
				if (GLOBAL.autoSpin == 1) {
						MenuController.Instance.mainDoubleButtonsWithCollider [1].GetComponent<Collider> ().enabled = true;
				} else {
			MenuController.Instance.mainDoubleButtonsWithCollider[0].GetComponent<tk2dUIUpDownButton>().upStateGO.SetActive(false);
			MenuController.Instance.mainDoubleButtonsWithCollider[0].GetComponent<tk2dUIUpDownButton>().downStateGO.SetActive(true);
				}
	}
	void enableSpinBtn(){
		// The free spin text is cleared only after a win, and not while double-up is active.
		if (GLOBAL.CurrentWin > 0&&!isDoubleUpActivated) {
			txtFreeSpin.text = "";
		}
		IsGameSceneactive = true;
		foreach (GameObject button in MenuController.Instance.mainDoubleButtonsWithCollider) {
			button.GetComponent<Collider>().enabled=true;
		}
		// During auto spin both buttons keep their current visuals; otherwise they return to the
		// up state.
		if (GLOBAL.autoSpin != 1) {
			MenuController.Instance.mainDoubleButtonsWithCollider[0].GetComponent<tk2dUIUpDownButton>().upStateGO.SetActive(true);
			MenuController.Instance.mainDoubleButtonsWithCollider[0].GetComponent<tk2dUIUpDownButton>().downStateGO.SetActive(false);
			MenuController.Instance.mainDoubleButtonsWithCollider[1].GetComponent<tk2dUIUpDownButton>().upStateGO.SetActive(true);
			MenuController.Instance.mainDoubleButtonsWithCollider[1].GetComponent<tk2dUIUpDownButton>().downStateGO.SetActive(false);
		}
		ProgressBar.instance.CheckForFilledProgressBar ();
		
		//Testing info
		GLOBAL.winAmount = GLOBAL.CurrentWin;
		GLOBAL.coinsAfter = GLOBAL.totalCredit;
		GLOBAL.xpAfter = GLOBAL.xpString;

		txtTestingInfo.text = "Bet amount:\n "+GLOBAL.betAmount + "\nWin amount:\n  " + GLOBAL.winAmount+"\nCoins before:\n "+GLOBAL.coinsBefore+"\nCoins after:\n  "+GLOBAL.coinsAfter+"\nXP before:\n  "+GLOBAL.xpBefore+"%\nXP after:\n "+GLOBAL.xpAfter+"%";
	}
	
	public void displayLevelNumber()
	{
		txtLevelNumber.text = "" + GLOBAL.getLevelNumber ();
	}

	void displayInappPanel(){
		InAppManager.Instance.gameObject.SetActive (true);
		
		
	}


	public void OnInstruction()
	{
		SoundManager.instance.PlayButtonClickSound ();
		// Clearing this flag stops Escape in Update from calling OnBack while the instruction
		// panel is open.
		IsGameSceneactive = false;
				instructionPanel.SetActive (true);
				SoundManager.instance.PlayInstructionSceneSound ();
	}
	
	public void AnimatedLine(){
		// These are the middle entries of each reel's three-entry group in win_combo. If any of
		// them is 1, only reels whose middle entry is 6 get their symbols animated.
		int[] arr=new int[]{GLOBAL.win_combo[1],GLOBAL.win_combo[4],GLOBAL.win_combo[7]};
		// Clears the symbols from the previous spin before collecting this spin's winners.
		sameObjects.RemoveRange (0, sameObjects.Count);
		Debug.Log ("Animated");
		bool flag=false;
		foreach(int value in arr){
			if(value==1)
				flag=true;
		}
		foreach(int line in GLOBAL.win_l)
		{
			LineManager.instance.EnableLine (line);
			for (int i = 0; i <  3; i++) {
				if(!flag)
					sameObjects.Add(allReel[i].GetComponent<Reel>().objectList[LinePattern.allLinePattern[line][i]]);
				else {
					if(arr[i]==6){
						sameObjects.Add(allReel[i].GetComponent<Reel>().objectList[LinePattern.allLinePattern[line][i]]);
					}
				}

				
			}
			
		}
		foreach(GameObject obj in sameObjects)
		{
			StartCoroutine(PlayObjectAnimation(obj.transform));
		}
		LineManager.instance.TurnBasedLineDisplay ();
	}
}
