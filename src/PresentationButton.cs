/*
 * Sends a click on to the linked PlayButton's PresentationBtClick to leave presentation mode.
 */
using UnityEngine;

public class PresentationButton : MonoBehaviour {

    public PlayButton pb;
    
	public void Click()
    {
        pb.PresentationBtClick();
    }
}
