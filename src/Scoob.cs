using UnityEngine;

/// <summary>
/// The excavator's scoop: the first time its load reaches the dumper, control hands over to the
/// dumper through the Main Camera's GameManager.
/// </summary>
public class Scoob : MonoBehaviour {

	bool delivered;

	void OnTriggerEnter(Collider entered)
	{
		if (!delivered && entered.tag == "Dumper") {
			delivered = true;
			GameObject.Find ("Main Camera").GetComponent<GameManager>().Receivemessage(false, typeof(Scoob));
		}
	}
}
