/*
 * Switches scene objects when a message arrives. On game over it shows message 1 through
 * GameController and stops both vehicles' audio. Otherwise, if the sender type is Scoob, it hands
 * control from the excavator to the dumper; any other type does nothing.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	public GameObject Excuvator;
	public GameObject Dumper;


	public GameObject ExcuvatorControls;
	public GameObject DumperControls;

	public GameObject excuvatorparking;
	public GameObject dumperparking;

	public Transform[] Targets;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void Receivemessage(bool gameover, System.Type t){
		if (gameover) {
			transform.GetComponent<GameController>().GameOverMessage(1);
			Dumper.GetComponent<AudioSource>().Stop();
			Excuvator.GetComponent<AudioSource>().Stop();
		} else if (t == typeof(Scoob)) {
			DumperControls.SetActive (true);
			ExcuvatorControls.SetActive (false);
			excuvatorparking.SetActive(false);
			dumperparking.SetActive(true);
			// The camera follows Targets[1], so Targets needs at least two entries.
			transform.GetComponent<SmoothFollow>().SetTarget(Targets[1]);
		}
	}

}
