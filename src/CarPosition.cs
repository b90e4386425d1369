using UnityEngine;

/// <summary>
/// Turns a shop vehicle slowly about y while enabled; reset puts back the rotation it had at Start.
/// </summary>
public class CarPosition : MonoBehaviour {

	public float Speed = 20;
	Quaternion startRotation;

	// Use this for initialization
	void Start () {
		startRotation = transform.localRotation;
	}

	// Update is called once per frame
	void Update () {
		transform.Rotate (0, Speed * Time.deltaTime, 0);
	}

	public void reset(){
		transform.localRotation = startRotation;
	}
}
