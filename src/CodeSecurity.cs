/*
 * Keeps a menu locked behind a numeric PIN. A correct entry is saved in PlayerPrefs, so the menu
 * unlocks at start on later runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class CodeSecurity : MonoBehaviour {

	public const string pin_save_location = "entered_pin";

	public int required_pin;

	public GameObject codeMenu;
	public GameObject unlockFailedNote;
	
	void Start () {
		// A missing key reads as 0, which the check below ignores without showing the failure
		// note.
		CheckPinAndUnlock(PlayerPrefs.GetInt(pin_save_location));
	}
	
	public void SavePin(int pin){
		PlayerPrefs.SetInt(pin_save_location, pin);
		PlayerPrefs.Save();
		Debug.Log("saved pin");
	}

	public void CheckPinAndUnlock(TMP_InputField codeInputField){
		int aPin;
		// Text that is not a number, including empty text, shows the failure note.
		if(int.TryParse(codeInputField.text, out aPin)){
			CheckPinAndUnlock(aPin);
		} else {
			DisplayUnlockFailed();
		}
	}

	public void CheckPinAndUnlock(int enteredPin){
		if(enteredPin == required_pin) {
			codeMenu.SetActive(false);

			SavePin(enteredPin);

		} else if(enteredPin != 0){
			DisplayUnlockFailed();
		}
	}

	public void DisplayUnlockFailed(){
		unlockFailedNote.SetActive(true);
	}
}
