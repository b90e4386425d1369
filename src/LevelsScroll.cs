/*
 * Every frame, the scrollbar value is mapped to one of four fixed horizontal positions for the
 * levels panel, so the panel jumps between pages instead of sliding.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

public class LevelsScroll : MonoBehaviour
{
	private RectTransform LevelsPostion;
	public GameObject levels;
	public Scrollbar scroller;

	// Use this for initialization
	void Start () 
	{
		LevelsPostion = levels.GetComponent<RectTransform>();

		scroller.onValueChanged.AddListener (delegate {
			ValueChangeCheck ();
		});
	}

	// Update is called once per frame
	void Update () 
	{
		// Values of exactly 0.33, 0.5 or 0.8 match no branch, so the panel keeps its last
		// position; 0.4, for example, puts it at x 389.
		if (scroller.value < 0.33f) 
			LevelsPostion.localPosition = new Vector3(1283, 43.5f, 0);
		else if (scroller.value > 0.33f && scroller.value < 0.5f)
			LevelsPostion.localPosition = new Vector3(389, 43.5f, 0);
		else if (scroller.value > 0.5f && scroller.value < 0.8f)
			LevelsPostion.localPosition = new Vector3(-644, 43.5f, 0);
		else if (scroller.value > 0.8f && scroller.value <=1f)
			LevelsPostion.localPosition = new Vector3(-1453, 43.5f, 0);
	}

	public void ValueChangeCheck ()
	{

	}
}
