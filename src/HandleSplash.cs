/*
 * Reveals the start button two seconds after start; startScanning loads the main scene.
 */
using UnityEngine;

public class HandleSplash : MonoBehaviour {
	public GameObject startButton;

	// Use this for initialization
	void Start () {
		Invoke ("showStartButton", 2f);
	}




	void showStartButton () {
		startButton.SetActive (true);
	}

	public void startScanning() {
		Application.LoadLevel ("main");
	}
}
