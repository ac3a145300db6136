using UnityEngine;

/// <summary>
/// Switches between the lobby and the machine, and keeps the credits on the device.
/// </summary>
public class GuiManager : MonoBehaviour {

	public static GuiManager instance;

	public GameObject lobbyPanel, gamePanel;

	void Awake () {
		instance = this;
	}

	//POSTReqest.sendGet () reports the stored credits
	public void StoreGameMoney () {
		PlayerPrefs.SetInt ("GameMoneyForSlot", GLOBAL.totalCredit);
	}

	//A theme button of the lobby opens that machine
	public void OnTheme (int theme) {
		GLOBAL.selectedTheme = theme;
		lobbyPanel.SetActive (false);
		gamePanel.SetActive (true);
	}

	public void OnBack () {
		gamePanel.SetActive (false);
		lobbyPanel.SetActive (true);
	}
}
