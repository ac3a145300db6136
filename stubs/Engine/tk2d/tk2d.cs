// Stand-in for the 2D Toolkit (tk2d), which cannot be had here: only the members that the game's
// scripts use.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
}

// Keeps the bounds that it is stretched to.
public class tk2dUILayout : MonoBehaviour
{
	public Vector3 min, max;
	public void SetBounds (Vector3 pMin, Vector3 pMax) { min = pMin; max = pMax; }
}

public class tk2dUIUpDownButton : MonoBehaviour
{
	public GameObject upStateGO, downStateGO;
}
