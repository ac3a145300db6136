using UnityEngine;

/// <summary>
/// The in-app purchase panel; hidden until a spin needs more credits.
/// </summary>
public class InAppManager : MonoBehaviour {

	public static InAppManager Instance;

	void Awake () {
		Instance = this;
		gameObject.SetActive (false);
	}
}
