/*
 * Stretches a tk2d UI layout so it covers the whole screen as the UI camera sees it; Awake
 * publishes this component as a static instance.
 */
using UnityEngine;

public class UILayoutManager : MonoBehaviour
{
	public static UILayoutManager instance;

	public Camera _UICamera;
	public tk2dUILayout background;

	void Awake ()
	{
		instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		FixPosition();
		coResizeLayout(background);
	}

	void FixPosition ()
	{
	}

	public void coResizeLayout(tk2dUILayout screenLay)
	{
		// Screen corners in pixels are mapped into world space by the UI camera before being set
		// as the layout's bounds.
		Vector3 bottomLeft = _UICamera.ScreenToWorldPoint(new Vector3(0f, 0f, -3f));
		Vector3 topRight = _UICamera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, -3f));
		screenLay.SetBounds(bottomLeft, topRight);
	}
}
