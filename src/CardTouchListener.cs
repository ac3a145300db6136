/*
 * Runs a pick-a-card bonus round. On enable it asks the server for a round through POSTReqest,
 * whose parsed reply fills GLOBAL.win_cards, and it turns every card face down. Each tap on a
 * "Card" collider maps the card's "backN" name to win_cards[N-1] and adds value × line × bet
 * unless the value is 1. The card then flips in two scale stages. Revealing 1 ends the round: taps
 * stop, the total is sent back, and a result popup appears two seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class CardTouchListener : MonoBehaviour {


	#region Variables
	/// <summary>
	/// Face sprites indexed by card value minus one; values outside 1..Length are rejected before
	/// any flip.
	/// </summary>
	public Sprite[] allCards;
	public tk2dTextMesh bonusText;			//Show Total Bonus money
	public Sprite CardSprite;				//Back side Image of card
	public GameObject[] Cards;				//Reference of all cards

	private bool isSelected;
	private bool nextCard;					//Check if player selected any next card. 
	private int bonusMoney;					//Total bonus money
	/// <summary>
	/// Running sum of revealed values; the popup shows it times bet × line, which equals bonusMoney
	/// because CheckWin returns its argument unchanged.
	/// </summary>
	private int winValue;					//Check win value when player revealed 5 cards;
	bool stopRotate;						//Check if player won the bonus
	GameObject selectedCard;				//Current selected card
	private int[] cards = new int[11] {0,1,2,3,4,5,6,7,8,9,10};   //cards...
	private int rndNo;						//Value of the selected card
	public GameObject PopupCardGame;		/// Card popup text message
	public tk2dTextMesh TextPopupCardGame;
	/// <summary>
	/// Set once a 1 is revealed or the panel is hidden; CloseCardPopup uses it to choose between
	/// hiding only the popup and closing the whole panel.
	/// </summary>
	bool EndOfBonusGame;
	#endregion

	void OnEnable() {
		stopRotate = false;
		EndOfBonusGame = false;
		// Flag 0 with a win of 0 opens the round; the "cards" list in the reply is what RandCard
		// reads.
		POSTReqest third_session = new POSTReqest ();
		string outD = third_session.sendGet (third_session.SerGetReq (third_session.ThirdBonus(GLOBAL.selectedbet, 0, 0)));
		third_session.ParseReq (outD);
		isSelected = false;
		nextCard = false;
		bonusMoney = 0;
		winValue = 0;
		bonusText.text = string.Format ("{0:#,0}", bonusMoney);
		selectedCard = null;
		NewCards ();

		PopupCardGame.SetActive (false);
	}


	void Update() {
		// Taps are read only while no flip is running (isSelected, nextCard) and the round has not
		// ended (stopRotate).
		if (!isSelected & !nextCard & !stopRotate) {
			detechTouch ();
		}
		if (Input.GetKeyDown(KeyCode.Escape) & this.gameObject.activeSelf) {
			HidePickTheCardPanel ();
		}
	}
	/// <summary>
	/// The name must be "back" followed by an integer; "back3" reads win_cards[2]. A missing list
	/// or an out-of-range index gives 0, which detechTouch ignores; other text in the name makes
	/// Convert.ToInt32 throw.
	/// </summary>
	private int RandCard (string name) {
		int result = 0;
		int n = Convert.ToInt32 (name.Replace ("back", string.Empty));
		if (GLOBAL.win_cards == null || n < 1 || n > GLOBAL.win_cards.Length) {
			return result;
		}
		result = GLOBAL.win_cards [n - 1];
		print ("No - " + result);
		return result;
	}

	void detechTouch()
	{
		if (Input.GetMouseButtonUp(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit)) {

				if (hit.collider.tag.Equals ("Card")) {
					SoundManager.instance.PlayFlipCardSound ();
					selectedCard = hit.collider.gameObject;

					rndNo = RandCard (selectedCard.name);
					Debug.Log ("Rnd - " + rndNo);
					// rndNo is a field that FlipCard later uses to pick the face sprite, so an
					// out-of-range value has to stop here.
					if (rndNo < 1 || rndNo > allCards.Length) {
						return;
					}

					// Only a face-down card changes the score; tapping a revealed card just
					// replays its flip.
					if (selectedCard.GetComponent<SpriteRenderer> ().sprite == CardSprite) {
						if (rndNo == 1) {
							stopRotate = true;
							EndOfBonusGame = true;
							if (bonusMoney == 0)
							{
								// Revealing 1 first still pays: with 20 lines and bet 10,
								// bonusMoney = 20 × 10 × 2 = 400 and winValue = 2.
								winValue = 2;
								bonusMoney = GLOBAL.selectedLine * GLOBAL.selectedbet * 2;
							}
							// PausePopup runs to its yield at once, so the server call finishes
							// before this popup appears two seconds later.
							StartCoroutine (WaitSeconds (2.0f));
							nextCard = true;
							StartCoroutine (PausePopup ());
						} else {
							nextCard = false;
							winValue += rndNo;
							// With 20 lines, bet 10 and a revealed 3, this adds 3 × 20 × 10 = 600.
							bonusMoney += (int) (CheckWin(rndNo) * GLOBAL.selectedLine * GLOBAL.selectedbet);
							bonusText.text = string.Format ("{0:#,0}", bonusMoney);
						}
					}
					StartCoroutine (FlipCard (selectedCard.transform, new Vector3 (0, 1,1)));
				}
			}
		}
		if (Input.GetKeyDown(KeyCode.Escape)  & this.gameObject.activeSelf) {
			HidePickTheCardPanel ();
		}
	}

	IEnumerator WaitSeconds(float time)
	{
		yield return new WaitForSeconds (time);
		TextPopupCardGame.text = string.Format ("\n\n\nCONGRATULATIONS\n\nYou Won\n\n {0:#,0}  x  {1:#,0}  =  {2:#,0}\n\nchips on Bonus game!\n\n\n ", winValue, GLOBAL.selectedbet * GLOBAL.selectedLine, bonusMoney);
		SoundManager.instance.PlayWheelOfFortuneWinSound();
		PopupCardGame.SetActive (true);
	}


	private IEnumerator PausePopup()
	{
		nextCard = true;
		POSTReqest req = new POSTReqest ();
		string outData = req.sendGet (req.SerGetReq (req.ThirdBonus(GLOBAL.selectedbet, bonusMoney, 1)));
		req.ParseReq (outData);

		Debug.Log ("Bonus money - " + bonusMoney);
		bonusText.text = string.Format ("{0:#,0}", bonusMoney);
		yield return null;
	}

	private IEnumerator FlipCard(Transform targetTransform, Vector3 toScale)
	{
		// Blocks taps during the flip. Each half takes about 0.3 s, because i grows by deltaTime /
		// 0.3 per frame until it reaches 1.
		nextCard = true;
		float myTime = 0.3f;  
		float i = 0.0f;
		float rate = 1.0f / myTime;
		Vector3 fromScale = targetTransform.localScale;

		while (i < 1.0f)
		{
			isSelected = true;
			i += rate * Time.deltaTime;
			targetTransform.localScale = Vector3.Lerp(fromScale, toScale, i);
			yield return 0;
		}

		isSelected = false;

		// Only the shrinking half swaps the sprite and starts the growing half. That nested call
		// sets isSelected before this one clears nextCard, so taps stay blocked until the second
		// half ends.
		if (toScale.x == 0)
		{
			targetTransform.GetComponent<SpriteRenderer>().sprite = allCards[rndNo-1];
			StartCoroutine(FlipCard(targetTransform, new Vector3(1, 1, 1)));
		}
		nextCard = false;
		if (rndNo == 1) {
			print ("2222222222222222222222222222222222222222222");
			yield return new WaitForSeconds (2.0f);
		}
	}

	public void CloseCardPopup(){
		SoundManager.instance.PlayButtonClickSound ();
		if (!EndOfBonusGame) {
			PopupCardGame.SetActive (false);
		} else {
			HidePickTheCardPanel ();
		}
	}

	public void HidePickTheCardPanel()
	{
		// Cancels a pending popup or flip. Only the last selected card is turned face down here;
		// NewCards resets the rest on the next OnEnable.
		StopAllCoroutines ();
		EndOfBonusGame = true;
		PopupCardGame.SetActive (false);
		SlotMachine.instance.txttotalCredits.text = string.Format ("{0:#,0}", GLOBAL.totalCredit);
		GuiManager.instance.StoreGameMoney ();
		if(selectedCard != null) { selectedCard.GetComponent<SpriteRenderer>().sprite = CardSprite; }
		gameObject.SetActive(false);
	}


	private float CheckWin(int num)
	{
		return num;
	}
	public void NewCards()
	{
		foreach (GameObject card in Cards)
		{
			card.GetComponent<SpriteRenderer>().sprite = CardSprite;
		}
	}

	public void ClosePopup()
	{
		PopupCardGame.SetActive (false);
	}

}
