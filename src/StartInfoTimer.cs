/*
 * Hides this start-info object after a set number of seconds, or at once when
 * ClickDisableTriggered runs, which also stops the pending timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StartInfoTimer : MonoBehaviour {
	/// <summary>
	/// The delay is read once, when the coroutine starts in Start.
	/// </summary>
	public int seconds = 3;
		// Use this for initialization
		void Start () {
		StartCoroutine (disableStartInfo());
        }

    public void ClickDisableTriggered()
    {
        StopAllCoroutines();
        gameObject.SetActive(false);
    }

	IEnumerator disableStartInfo()
	{
		yield return new WaitForSeconds (seconds);
		this.gameObject.SetActive (false);
	}
}
