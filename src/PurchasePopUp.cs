using UnityEngine;

public class PurchasePopUp : MonoBehaviour
{
	static PurchasePopUp instance;      // stores current popup object

	public GameObject PurchasePopUpObject;
		// main popup object shows text and user bought coins when come from store

	public static PurchasePopUp Instance //refers to current popup instance
	{
		get { return instance; }
	}
	/// <summary>
	/// A second copy destroys itself, so the first popup stays the only one and survives scene
	/// loads.
	/// </summary>
	void Awake()
	{
		if (instance != null)
		{
			Destroy (gameObject);
			return;
		}

		instance = this;
		DontDestroyOnLoad (instance.gameObject);
		PurchasePopUpObject.SetActive (false);
	}

	//Shows the purchase popup with the current win, for testing
	public void DislpayForTest()
	{
		// GLOBAL.CurrentWin is set by the "coins" reply key.
		string Message = string.Format ("Purchase successful !\n\nThank you for your purchase, \n{0:#,0} coins \nwere added to your account. \nGood Luck !", GLOBAL.CurrentWin);
		DisplayPurchasePopUp(Message);
	}



	//Displaying Purchase Popup Dialog. We will show the message that will passed as parameter
	public void DisplayPurchasePopUp(string Message)
	{
		//Updating the tk2dTextMesh, that will show the message
		PurchasePopUpObject.transform.GetChild(0).GetComponent<tk2dTextMesh>().text = Message;
		// The text is set before the popup is shown. Child 0 of PurchasePopUpObject must carry a
		// tk2dTextMesh.
		PurchasePopUpObject.SetActive(true);
	}
	//Close the Purchase Popup
	public void ClosePurchasePopUp()
	{
		PurchasePopUpObject.SetActive(false);
	}

	/// <summary>
	/// Displaies No Internet Popup
	/// </summary>
	public void NoInternet()
	{
		// Shown by sendGet(string) when a WebException occurs.
		string Message = "Server not\navailable";
		DisplayPurchasePopUp (Message);
	}

}
