using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Wires the on-screen touch buttons to the vehicle input on this same object when the scene
/// starts.
/// </summary>
public class Drive : MonoBehaviour {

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
		MakeRefrences(transform.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	//delegate 
	public delegate void  ConfigureButtons();

	//make all refrences
	public void MakeRefrences(GameObject Carselected)
	{
		{
			// Each button gets a PointerDown action and a PointerUp action, so holding the button
			// drives and lifting it stops.
			ConfigureButtons action = Carselected.GetComponent<EVP.VehicleStandardInput>().Racepressed;
			EventTriggerType type = EventTriggerType.PointerDown;
			ConfigureButtonEvent(controls.Race,action,type);

			ConfigureButtons action1 = Carselected.GetComponent<EVP.VehicleStandardInput>().Reset;
			EventTriggerType type1 =  EventTriggerType.PointerUp;
			ConfigureButtonEvent(controls.Race,action1,type1);
		}
		{
			// Reverse also uses Reset on release, the same as Race, so releasing either one clears
			// the drive input.
			ConfigureButtons action = Carselected.GetComponent<EVP.VehicleStandardInput>().Reset;
			EventTriggerType type = EventTriggerType.PointerUp;
			ConfigureButtonEvent(controls.Reverse,action,type);

			ConfigureButtons action1 = Carselected.GetComponent<EVP.VehicleStandardInput>().Reverseepressed;
			EventTriggerType type1 =  EventTriggerType.PointerDown;
			ConfigureButtonEvent(controls.Reverse,action1,type1);
		}
		{
			ConfigureButtons action = Carselected.GetComponent<EVP.VehicleStandardInput>().handBrakePulled;
			EventTriggerType type = EventTriggerType.PointerDown;
			ConfigureButtonEvent(controls.handBrake,action,type);
			
			ConfigureButtons action1 = Carselected.GetComponent<EVP.VehicleStandardInput>().handBrakeReleased;
			EventTriggerType type1 =  EventTriggerType.PointerUp;
			ConfigureButtonEvent(controls.handBrake,action1,type1);
		}

	}

	/// <summary>
	/// The button must already carry an EventTrigger component, or trigger is null and the Add
	/// fails. Each call appends a new entry, so calling MakeRefrences twice fires every action
	/// twice.
	/// </summary>
	public void ConfigureButtonEvent(GameObject button1,ConfigureButtons  CB,EventTriggerType t)
	{
		Button myButton =button1.GetComponent<Button> ();
		EventTrigger trigger = myButton.GetComponent<EventTrigger>();
		EventTrigger.Entry entry = new EventTrigger.Entry();
		entry.eventID = t;
		// The event data is ignored; the callback only runs the stored action.
		entry.callback.AddListener((eventdate) => {CB();});
		trigger.triggers.Add(entry);
	}

}
