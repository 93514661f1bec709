/*
 * Plays a lip-synced presenter introduction with a cancel button. It plays at start while the
 * saved flag is not yet 1, and again whenever displayIntroduction is called. The coroutine
 * animates the panel in, waits, and animates it out; Cancel cuts the wait short. The
 * introductionPlaying flag stops a second run from starting while one is going.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using RogoDigital.Lipsync;

public class IntroductionSpeech : MonoBehaviour {

	public static IntroductionSpeech instance;	
	public GameObject introductionPanel;
	public Animator introcutionPanelAnim;
	public LipSync syncedLipper;
	public LipSyncData lipSyncData;
    public GameObject cancelBt;

    bool isCancelled;

    bool introductionPlaying = false;

	void Awake(){
		// Gives static access to the most recently awakened component.
		instance = this;
	}

	void Start () {

		if (PlayerPrefs.GetInt ("introductionPlayed") == 1) {
			return;
		}

        displayIntroduction(true);

        PlayerPrefs.SetInt("introductionPlayed", 1);
        PlayerPrefs.Save ();
	}

    public void displayIntroduction(bool blockInputWhilePlaying){

        if (introductionPlaying){ return; }

        // Reset before each run so that an earlier Cancel does not end the new run at once.
        isCancelled = false;

        print("starting coroutine");
        StartCoroutine(PlayBlockingIntroduction(blockInputWhilePlaying));
    }

	
	IEnumerator PlayBlockingIntroduction(bool blockInputWhilePlaying){

        introductionPlaying = true;

        if (blockInputWhilePlaying){
            // Making the panel image a raycast target lets it catch clicks meant for the UI
            // underneath.
            introductionPanel.GetComponent<Image>().raycastTarget = true;
        }

        cancelBt.SetActive(true);
        introductionPanel.SetActive(true);
		introcutionPanelAnim.Play ("PresenterIn");
		syncedLipper.Play (lipSyncData);

		yield return new WaitForSeconds(0.55f); 

		// Checks the cancel flag every half second for up to 66 steps. The full wait before the
		// exit animation is therefore 0.55 + 66*0.5 = 33.55 seconds, and a cancel takes effect
		// within half a second.
		for (int i = 0; i < 66; i++)
		{
			if (!isCancelled){
                yield return new WaitForSeconds(0.5f); 
			}
            else { break; }
		}
        
		
		introcutionPanelAnim.Play ("PresenterOut");
        yield return new WaitForSeconds(0.55f);
        introductionPanel.SetActive(false);

        if (blockInputWhilePlaying){
            introductionPanel.GetComponent<Image>().raycastTarget = false;
        }

        // Cleared only after the exit animation, so calls made during the animation are ignored.
        introductionPlaying = false;

        cancelBt.SetActive(false);

    }

    public void Cancel(){
        isCancelled = true;
    }
}
