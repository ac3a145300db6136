/*
 * Moves a reel symbol down by objectSpeed each frame while isSpin is set. Once it falls below
 * objDestroyPosition, it asks its parent Reel for a replacement and destroys itself.
 */
using UnityEngine;

public class ReelObject : MonoBehaviour {
	
	public int objectType;
	public bool isSpin = false;
	public float objectSpeed;
	public Vector3 objDestroyPosition;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(isSpin)
		{
			MoveObject();
		}
	}
	
	void MoveObject()
	{
		Vector3 pos = transform.position;
		pos.y -= objectSpeed;
		transform.position = pos;
		
		if(transform.position.y < objDestroyPosition.y)
		{
			transform.parent.GetComponent<Reel>().GenerateObjectWhenDestroyObject(gameObject);
			Destroy(transform.gameObject);
		}
	}
}
