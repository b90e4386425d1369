/*
 * Each frame a ray is cast down from Rayheight above the object, up to 15 units. A hit patch
 * tagged Box gets mat and loses its collider and tag. Once no Box patches remain, message 1 is
 * sent after 1.5 seconds.
 */
using UnityEngine;

public class Plough : MonoBehaviour 
{
	RaycastHit hit;
	public float Rayheight;
	public Material mat;
	GameObject[] patches;
	bool completed;

	public static bool movingFwd;
	// Use this for initialization
	void Start () 
	{
		movingFwd = false;
	}

	// Update is called once per frame
	void Update () 
	{
		// The count is taken before the raycast, so a patch cleared in this frame only drops out
		// of it next frame.
		patches = GameObject.FindGameObjectsWithTag("Box");
		if (Physics.Raycast (transform.position + transform.up * Rayheight, -transform.up, out hit, 15)) 
		{
			Debug.DrawLine(transform.position + transform.up * Rayheight, hit.point, Color.yellow);
			if(hit.collider.tag == "Box")
			{
				hit.collider.gameObject.GetComponent<MeshRenderer>().material = mat;
				hit.collider.gameObject.GetComponent<BoxCollider>().enabled = false;
				hit.collider.gameObject.tag  = "Untagged";
			}
		}

		if (!completed && patches.Length == 0) 
		{
			completed = true;
			Invoke ("gameOver", 1.5f);
		}
	}

	void gameOver()
	{
		GameObject.Find ("Main Camera").SendMessage ("GameOverMessage", 1);
	}
}
