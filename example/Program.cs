// The start: does the engine's part for the ploughing level. It makes the level's objects, attaches
// the scripts and runs frames until the level ends.
using UnityEngine;

// Both result screens start hidden because GameOverMessage only switches one on, and the last log
// line reads LevelComplete's activeSelf to report the outcome.
GameController controller = new GameObject ("Main Camera").AddComponent<GameController>();
controller.LevelComplete = new GameObject ("LevelComplete");
controller.LevelFailed = new GameObject ("LevelFailed");
controller.LevelComplete.SetActive (false);
controller.LevelFailed.SetActive (false);

Material ploughed = new Material ();
MeshRenderer[] patches = new MeshRenderer[10];
// Ten patches tagged "Box" sit one unit apart along x, from 0 to 9, each with a default 1×1×1
// BoxCollider and a renderer whose material the count below compares by reference.
for (int i = 0; i < 10; i++) {
	GameObject patch = new GameObject ("Patch" + i);
	patch.tag = "Box";
	patch.transform.position = new Vector3 (i, 0, 0);
	patch.AddComponent<BoxCollider>();
	patches[i] = patch.AddComponent<MeshRenderer>();
}

GameObject tractor = new GameObject ("Tractor");
tractor.transform.position = new Vector3 (-1, 1, 0);
Plough plough = tractor.AddComponent<Plough>();
plough.mat = ploughed;
plough.Rayheight = 1;

int frames = 0;
// The loop stops when GameOverMessage sets timeScale to 0, or after 1000 frames; frames++ is
// compared before it increments, so the body runs at most 1000 times.
while (Time.timeScale > 0 && frames++ < 1000) {
	// At 0.5 units a frame from x = -1, the tractor is over patch 9 (x = 9) after 20 frames.
	tractor.transform.position += new Vector3 (0.5f, 0, 0);
	Engine.Frames (1);
}

int count = 0;
foreach (MeshRenderer renderer in patches)
	if (renderer.material == ploughed)
		count++;
Debug.Log ("Patches ploughed: " + count + " of 10");
Debug.Log (controller.LevelComplete.activeSelf ? "Level complete" : "Level not complete");
Debug.Log ("Score: " + PlayerPrefs.GetInt ("Score"));
