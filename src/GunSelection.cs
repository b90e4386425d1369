/*
 * Runs a vehicle selection screen where the arrow buttons show one entry of Guns and its Specs
 * panel at a time. Each step stores the shown index and name in PlayerPrefs as "myCar" and
 * "GunName". Ownership is stored as "Car" plus index set to 1. Update reads that key every frame
 * to toggle the lock overlay, the buy button and IscurrentGunLocked. Buying spends from "Score".
 * Select and Back wait 2.5 seconds before loading the next or previous scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GunSelection : MonoBehaviour {
	
	
	public Text CashyouHave;
	public GameObject Locked;
	public GameObject buyButton;
	public GameObject[] Guns;
	public GameObject[] Specs;
	
	private int Currentindex;
	private bool IscurrentGunLocked;
	private int Totalscore;
	private int[] gunPoints;
	private int buyIndex;
	private float size;
	
	public AudioClip buttonClick;
	int activeObjectIdx = 0;
	public Text CarPrice;
	public GameObject UpgradeButton;
	public GameObject UpgradePanal;
	public Text Totalcash;

	public GameObject[] BodyRenders;
	public float cameraDistance = 15;
	private bool         selectScreen = true;
	public Vector3 cameraOffset = new Vector3(0, 1, 0);

	// Use this for initialization
	void Start () {
		buyIndex = 0;   
		Time.timeScale = 1;    
		Totalscore = PlayerPrefs.GetInt ("Score");
		// Prices by index: vehicle 1 costs 3000, 2 costs 5000 and 3 costs 7000. Guns and Specs are
		// indexed by the same position, so Guns may hold at most four entries.
		gunPoints= new int[]{0,3000,5000,7000};
		IscurrentGunLocked= false;
		Currentindex=0;

		CarPrice.text = gunPoints [Currentindex].ToString ();
		// buyIndex is 0 here, so vehicle 0 is always unlocked.
		PlayerPrefs.SetInt ("Car" + buyIndex, 1);
		PlayerPrefs.SetInt ("Gun Pass",0);
		PlayerPrefs.SetInt ("myCar",Currentindex);
		PlayerPrefs.SetString ("GunName",Guns [Currentindex].name);
		CashyouHave.text = PlayerPrefs.GetInt ("Score").ToString();
	}
	
	// Update is called once per frame
	void Update () {
		// Because this runs every frame, a purchase made in CheckLocked shows on the next frame
		// with no further call.
		if (PlayerPrefs.GetInt ("Car" + Currentindex) == 1) {
			Locked.SetActive (false);
			buyButton.GetComponent<Button>().interactable=false;
			IscurrentGunLocked=false;
		} else {
			IscurrentGunLocked=true;
			buyButton.GetComponent<Button>().interactable=true;
			Locked.SetActive (true);
		}
	}

	public void RightButtonClicked(){
		GetComponent<AudioSource> ().PlayOneShot (buttonClick);
		// Stepping stops at the last vehicle. The outgoing vehicle is reset through its
		// CarPosition and disabled before the index moves, so only the shown one stays active.
		if (Currentindex < Guns.Length - 1) {
			Specs[Currentindex].SetActive(false);
			Guns[Currentindex].SetActive(false);
			Guns[Currentindex].GetComponent<CarPosition>().reset();
			Guns[Currentindex].GetComponent<CarPosition>().enabled = false;
			Currentindex++;
			CarPrice.text = gunPoints [Currentindex].ToString();
			PlayerPrefs.SetString ("GunName",Guns [Currentindex].name);
			PlayerPrefs.SetInt ("myCar",Currentindex);
			Guns[Currentindex].SetActive(true);
			Guns[Currentindex].GetComponent<CarPosition>().enabled = true;
			Specs[Currentindex].SetActive(true);
			if(Currentindex>0)
			{
				// buyIndex follows Currentindex, and BuyButton uses it to pick which vehicle to buy.
				buyIndex = Currentindex;
			}
		}
	}

	public void LeftButtonClick(){
		GetComponent<AudioSource> ().PlayOneShot (buttonClick);
		// Mirrors RightButtonClicked, stopping at index 0.
		if (Currentindex > 0) {
			Specs[Currentindex].SetActive(false);
			Guns[Currentindex].SetActive(false);
			Guns[Currentindex].GetComponent<CarPosition>().reset();
			Guns[Currentindex].GetComponent<CarPosition>().enabled = false;
			Currentindex--;
			Guns[Currentindex].SetActive(true);
			Guns[Currentindex].GetComponent<CarPosition>().enabled = true;
			CarPrice.text = gunPoints [Currentindex].ToString();
			PlayerPrefs.SetString ("GunName",Guns [Currentindex].name);
			PlayerPrefs.SetInt ("myCar",Currentindex);
			Specs[Currentindex].SetActive(true);
			buyIndex = Currentindex;
		}
	}
	
	public void SelectButton(){
		GetComponent<AudioSource> ().PlayOneShot (buttonClick);
		GetComponent<AudioSource> ().PlayOneShot (buttonClick);
	if(Application.platform == RuntimePlatform.IPhonePlayer)
		AdmobAd.Instance().LoadInterstitialAd(false);
						StartCoroutine ("WaitForSelect");
	}

	public void BackButton(){
		GetComponent<AudioSource> ().PlayOneShot (buttonClick);
		StartCoroutine ("WaitForBack");
	}

	public void BuyButton(){
		GetComponent<AudioSource> ().PlayOneShot (buttonClick);
		CheckLocked (buyIndex);
	}
	
	/// <summary>
	/// Example: with Score 4000 and buyIndex 1, 4000 &gt;= 3000, so Score drops to 1000 and "Car1"
	/// becomes 1. With buyIndex 2, the price is 5000, so nothing is spent and the flag is set to
	/// locked.
	/// </summary>
	void CheckLocked (int current)
	{
		
		// Needs at least the price in score. Index 0 is never bought.
		if(Totalscore>= gunPoints[current] && current >0)
		{
			IscurrentGunLocked= false ;
			// Subtracts from the stored Score, then reloads Totalscore so the field and the stored
			// value agree.
			PlayerPrefs.SetInt ("Score",PlayerPrefs.GetInt("Score") - gunPoints[current]);
			Totalscore = PlayerPrefs.GetInt ("Score");
			CashyouHave.text = Totalscore.ToString();
			PlayerPrefs.SetInt ("Car" + buyIndex, 1);
			PlayerPrefs.SetString ("GunName",Guns [Currentindex].name);
			
			PlayerPrefs.SetInt ("myCar", Currentindex);
			
		}else{
			IscurrentGunLocked = true ;
		}
	}

	IEnumerator WaitForBack()
	{

		yield return new WaitForSeconds (2.5f);
						// Assumes the previous scene index is the screen to go back to.
						Application.LoadLevel (Application.loadedLevel - 1);
	}

	IEnumerator WaitForSelect()
	{
		yield return new WaitForSeconds (2.5f);
		// The flag reflects the state after the wait, since Update keeps refreshing it. A locked
		// vehicle leaves the scene where it is.
		if(IscurrentGunLocked==false)
		{
			Application.LoadLevel(Application.loadedLevel + 1);
		}
	}
	
	void SetActiveObject(GameObject go) {
		// Uses the length of the renderer bounds' diagonal as one size figure.
		size = go.GetComponent<Renderer>().bounds.size.magnitude;
	}
	
}
