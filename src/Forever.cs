using UnityEngine;

/// <summary>
/// Keeps one object alive across scene loads, but only in the menu scenes.
/// </summary>
public class Forever : MonoBehaviour {
	public static Forever forever;
	// Use this for initialization
	void Start () {
		if (forever == null) {
			
			forever = FindObjectOfType (typeof(Forever)) as Forever;
			
			DontDestroyOnLoad(gameObject);
			
		} else {
			
			// A second copy arriving from a reloaded scene removes itself so only the first one
			// stays.
			Destroy (gameObject);
			
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Scenes 0, 1 and 12 keep the object; any other scene index destroys it.
		if(Application.loadedLevel > 1 && Application.loadedLevel != 12)
			Destroy(gameObject);
	}
}
