/*
 * Returns true only when no watched object is itself active. An empty array counts as free.
 */
using UnityEngine;

public class CanvasWatcher : MonoBehaviour {

	public GameObject[] objectsToWatch;

	public bool isCanvasFree(){

		foreach (GameObject g in objectsToWatch) {
			if(g.activeSelf){
				return false;
			}
		}

		return true;
	}

}
