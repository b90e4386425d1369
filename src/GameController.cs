using UnityEngine;

/// <summary>
/// Ends the level, on the Main Camera, where the levels send GameOverMessage: 1 completes the level
/// and adds the reward to the saved Score that the shop spends; any other code (3: ran a red light)
/// fails it. Either way the game stops until the shop's Start sets the time scale back.
/// </summary>
public class GameController : MonoBehaviour {

	public GameObject LevelComplete;
	public GameObject LevelFailed;
	public int reward = 1000;

	public void GameOverMessage(int code){
		if (code == 1) {
			LevelComplete.SetActive (true);
			PlayerPrefs.SetInt ("Score", PlayerPrefs.GetInt ("Score") + reward);
		} else {
			LevelFailed.SetActive (true);
		}
		Time.timeScale = 0;
	}
}
