using UnityEngine;

/// <summary>
/// Attached to a settings object; it currently has no behaviour.
/// </summary>
public class ShowWheelOfFortune : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
