using UnityEngine;
using RogoDigital.Lipsync;

public class SyncHandler : MonoBehaviour {

	public LipSyncData lipSyncData;

	// Use this for initialization
	void Start () {
		GetComponent<LipSync>().Play(lipSyncData);
	}
	
	// Update is called once per frame
	void Update () {

	}
}
