/*
 * Wires on-screen UI buttons to a vehicle's input methods when the scene starts. Start passes this
 * object to MakeRefrences, which looks up EVP.VehicleStandardInput on the given vehicle. For each
 * button it calls ConfigureButtonEvent twice, adding one EventTrigger entry for press and one for
 * release. Only Race, Reverse and handBrake are wired here.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Drive : MonoBehaviour {

	/// <summary>
	/// Serializable lets the nested Controls block appear in the Inspector, so its button
	/// references can be assigned there.
	/// </summary>
	[System.Serializable]
	public class Controls
	{
		public GameObject Race;
		public GameObject Reverse;
		public GameObject LeftControl;
		public GameObject RightControl;
		public GameObject gear;
		public GameObject clutch;
		public GameObject upButton;
		public GameObject downButton;
		public GameObject camButton;
		public GameObject handBrake;
	}
	public Controls controls;
	public bool isBuldoser;
	public bool changeCamera;
	void Start () {
		MakeRefrences(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	//delegate 
	public delegate void  ConfigureButtons();

	//make all refrences
	public void MakeRefrences(GameObject Carselected)
	{
		// Race and Reverse both call Reset on release, so letting go of either stops that input.
		ConfigureButtonEvent(controls.Race,Carselected.GetComponent<EVP.VehicleStandardInput>().Racepressed,EventTriggerType.PointerDown);
		ConfigureButtonEvent(controls.Race,Carselected.GetComponent<EVP.VehicleStandardInput>().Reset,EventTriggerType.PointerUp);

		ConfigureButtonEvent(controls.Reverse,Carselected.GetComponent<EVP.VehicleStandardInput>().Reset,EventTriggerType.PointerUp);
		ConfigureButtonEvent(controls.Reverse,Carselected.GetComponent<EVP.VehicleStandardInput>().Reverseepressed,EventTriggerType.PointerDown);

		ConfigureButtonEvent(controls.handBrake,Carselected.GetComponent<EVP.VehicleStandardInput>().handBrakePulled,EventTriggerType.PointerDown);
		ConfigureButtonEvent(controls.handBrake,Carselected.GetComponent<EVP.VehicleStandardInput>().handBrakeReleased,EventTriggerType.PointerUp);

	}

	/// <summary>
	/// The button needs both a Button and an EventTrigger component; if either is missing, the
	/// lookups return null and the method throws.
	/// </summary>
	public void ConfigureButtonEvent(GameObject button1,ConfigureButtons  CB,EventTriggerType t)
	{
		Button myButton =button1.GetComponent<Button> ();
		EventTrigger trigger = myButton.GetComponent<EventTrigger>();
		EventTrigger.Entry entry = new EventTrigger.Entry();
		entry.eventID = t;
		// The listener ignores the event data and just invokes the delegate. Each call appends a
		// new entry, so wiring the same buttons twice makes each action fire twice.
		entry.callback.AddListener((eventdate) => {CB();});
		trigger.triggers.Add(entry);
	}

}
