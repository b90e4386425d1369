using UnityEngine;

public class Lift : MonoBehaviour 
{
	float forkHeight;
	public GameObject forks;
	bool up, down;
	bool dropped;
	GameObject[] loadedBales;
	bool completed;
	GameObject rightfork, leftfork;
	bool opening, closing;
	float leftForkX, rightForkX;
	// Use this for initialization
	void Start () 
	{
		// forkHeight starts at -0.8, below the -0.7 floor where lowering stops.
		forkHeight = -0.8f;
		rightfork = GameObject.Find ("right_fork");
		leftfork = GameObject.Find ("left_frok");

		leftForkX = -0.95f;
		rightForkX = 0.95f;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Opening steps leftForkX and rightForkX by 0.1 per frame out to ±0.95; closing steps them back
		// to ±0.8.
		if (opening) 
		{
			if(leftForkX > -0.95f)
				leftForkX-=0.1f;
			if(rightForkX < 0.95f)
				rightForkX+=0.1f;
		}

		if (closing) 
		{
			if(leftForkX < -0.8f)
				leftForkX+=0.1f;
			if(rightForkX > 0.8f)
				rightForkX-=0.1f;
		}
		Vector3 right = rightfork.transform.localPosition, left = leftfork.transform.localPosition;
		rightfork.transform.localPosition = new Vector3 (rightForkX, right.y, right.z);
		leftfork.transform.localPosition = new Vector3 (leftForkX, left.y, left.z);

		loadedBales = GameObject.FindGameObjectsWithTag ("loaded");
		// completed makes this fire once: three bales tagged "loaded" end the level with code 1
		// after 1.5 seconds.
		if (loadedBales.Length == 3 && !completed) 
		{
			completed = true;
			Invoke ("gameOver", 1.5f);
		}

		// Forks use last frame's forkHeight before stepping it by 0.025 toward 1 (up) or -0.7 (down).
		forks.transform.localPosition = new Vector3 (0, forkHeight, 1.22f);
		if (up) 		
			if(forkHeight < 1)
				forkHeight+= .025f;
					
		if (down)	
			if(forkHeight > -0.7f)
				forkHeight-=0.025f;
	}

	void OnCollisionStay (Collision collisionInfo) 
	{
		foreach (ContactPoint contact in collisionInfo.contacts) 
		{
			// Silage touching the lift collider is retagged "lift".
			if (contact.thisCollider.tag == "lift" && contact.otherCollider.tag == "silage") 
			{
				contact.otherCollider.gameObject.tag = "lift";
			}
		}
	}

	public void moveUp()
	{
		up = true;
		down = false;
	}
	public void moveDwon()
	{
		up = false;
		down = true;
	}
	public void stop()
	{
		up = false;
		down = false;
	}

	void OnTriggerStay(Collider entered)
	{
		// Silage on the lift (retagged "lift") staying in the trigger switches the fork collider off,
		// once per stay; its exit switches it back on.
		if (!dropped && entered.tag == "lift") 
		{
			dropped = true;
			forks.GetComponent<BoxCollider>().enabled = false;

		}
	}

	void OnTriggerExit(Collider entered)
	{
		if (dropped && entered.tag == "lift") 
		{
			dropped = false;
			Debug.Log (dropped);
			forks.GetComponent<BoxCollider>().enabled = true;
		}
	}

	void gameOver()
	{
		GameObject.Find ("Main Camera").SendMessage ("GameOverMessage", 1);
	}

	public void open()
	{
		opening = true;
		closing = false;
	}
	public void close()
	{
		opening = false;
		closing = true;
	}
	public void normal()
	{
		opening = false;
		closing = false;
	}
}
