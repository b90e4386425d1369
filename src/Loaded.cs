/*
 * On its first contact with the object named "surface", the object is retagged "loaded", taken out
 * of physics and snapped to pos with a fixed rotation. Lift counts the objects carrying this tag.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class Loaded : MonoBehaviour 
{
	bool collided;
	public GameObject trolley;
	public Vector3 pos;
	// Use this for initialization
	void Start () 
	{
		trolley = GameObject.Find ("body_trolley");
	}

	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnCollisionEnter(Collision collision)
	{
		if (!collided && collision.collider.name == "surface") 
		{
			collided = true;
			tag = "loaded";
			GetComponent<MeshCollider>().enabled = false;
			// With no Rigidbody and no collider, physics can no longer move the object off pos.
			Destroy(GetComponent<Rigidbody>());
			transform.position = pos;
			transform.localRotation = Quaternion.Euler(0, 270, 0);

			enabled = false;
		}
	}

	void gameOver()
	{
		GameObject.Find ("Main Camera").SendMessage ("GameOverMessage", 1);
	}
}
