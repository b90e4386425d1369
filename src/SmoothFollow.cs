using UnityEngine;

/// <summary>
/// Camera follow: each frame the camera eases toward the target's position plus offset.
/// </summary>
public class SmoothFollow : MonoBehaviour {

	public Transform target;
	public Vector3 offset = new Vector3 (0, 6, -10);
	public float damping = 3;

	// Update is called once per frame
	void Update () {
		if (target == null)
			return;
		transform.position = Vector3.Lerp (transform.position, target.position + offset, damping * Time.deltaTime);
	}

	public void SetTarget(Transform t){
		target = t;
	}
}
