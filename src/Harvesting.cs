using UnityEngine;

/// <summary>
/// Collects maize on contact, stacks and drops a bale every 200 plants, and ends the level when no
/// maize is left.
/// </summary>
public class Harvesting : MonoBehaviour {
	
		private bool completed;
		private GameObject [] maizePlants;
		int counter;
		public GameObject[] bales;
		int baleIndex;
		bool sliding;
		float baleX;
		float baleY;
	// Use this for initialization
	void Start () {
		baleIndex = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
		//get the maize plant gameobjects present in the scene
		maizePlants = GameObject.FindGameObjectsWithTag("maize");
		
		//if there are no maize plants left then the game is over
		if (maizePlants.Length == 0 && !completed)
		{
			//mark player as completed the level
			completed = true;
			Invoke("gameOver", 1.5f);
		}


		// The bale slides 0.2 per frame until x reaches -2.5, then it gets physics and is
		// detached. baleIndex then points at the next bale.
		if (sliding) 
		{
			if(baleX>-2.5f)
			{
				baleX-=0.2f;
				bales[baleIndex].transform.localPosition = new Vector3(baleX,baleY,-2.87f);
			}
			else{
				bales[baleIndex].AddComponent<Rigidbody>();
				bales[baleIndex].transform.parent = null;
				sliding = false;
				baleIndex++;
			}

			if(baleY<2.0f)
			{
				baleY+=0.2f;
			}
		}
	}
	
	
	void gameOver()
	{
		//call the gameover function
		GameObject.Find("Main Camera").SendMessage("GameOverMessage", 1);
	}


	
	/// <summary>
	/// Hidden plants drop out of the tag search, which is how the maize count reaches zero.
	/// </summary>
	void OnTriggerEnter(Collider triggered)
	{
		//disable the triggered maize plant
		//everytime maizePlants.Length is executed this plant object will dissapear
		triggered.gameObject.SetActive(false);
		counter++;
		// The bale appears at 100 plants and is released at 200. The counter and the slide then
		// reset, so each bale takes 200 plants and slides out from the start.
		if(counter ==100)
		{
			bales[baleIndex].SetActive(true);
		}
		if(counter==200){
			sliding = true;
			counter=0;
			baleX = 0;
			baleY = 0;
		}
	}
	
	void OnTriggerStay(Collider entered)
	{
	}
	
	

	
}
