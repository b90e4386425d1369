using UnityEngine;

public class Rotatescript : MonoBehaviour 
{
	public float Speed;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Turns Speed*0.25 degrees about y each frame.
		transform.Rotate (0,Speed*0.25f,0);
	}
}
