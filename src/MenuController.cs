using UnityEngine;

/// <summary>
/// The machine's buttons and bet texts.
/// </summary>
public class MenuController : MonoBehaviour {

	public static MenuController Instance;

	public GameObject StopBtn;
	public tk2dTextMesh betText, totalBetText;
	public GameObject[] mainDoubleButtonsWithCollider;	//0-spin, 1-auto spin

	void Awake () {
		Instance = this;
	}

	public void setProperBetIndex () {
		SlotMachine.instance.SetAverBet ();
	}

	//Auto-spin button: spins go on by themselves until Stop
	public void OnAutoSpin () {
		GLOBAL.autoSpin = 1;
		StopBtn.SetActive (true);
		SlotMachine.instance.SpinSlotMachine ();
	}
}
