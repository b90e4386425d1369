/*
 * A red, yellow and green state repeats with Invoke: red for 8 seconds, yellow for 1.5 and green
 * for 13. A Truck entering the trigger in any state but green ends the game with message 3.
 */
using UnityEngine;

public class PassCheck : MonoBehaviour 
{
	bool red, yellow, green;
	bool gameOver;
	// Use this for initialization
	void Start () 
	{
		red = false;
		yellow = false;
		green = false;
		gameOver = false;
		isRed ();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void isRed()
	{
		red = true;
		green = false;
		yellow = false;

		Invoke("isYellow", 8);
	}
	void isYellow()
	{
		red = false;
		green = false;
		yellow = true;

		Invoke("isGreen", 1.5f);
	}
	void isGreen()
	{
		red = false;
		green = true;
		yellow = false;

		Invoke("isRed", 13);
	}

	void OnTriggerEnter(Collider entered)
	{
		// The gameOver flag makes this message go out only once.
		if (entered.tag == "Truck" && !green && !gameOver) {
			gameOver = true;
			GameObject.Find ("Main Camera").SendMessage ("GameOverMessage", 3);
		}
	}

	void OnTriggerExit(Collider exit)
	{
		if (exit.tag == "Truck" && !green && !gameOver) 
		{
		}
	}
}
