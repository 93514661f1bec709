/*
 * Sets the one info label to German or English text at startup, picking German only when the
 * device's system language is German.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class LWCLocalizationManager : MonoBehaviour {

	public TextMeshProUGUI info;

	// Use this for initialization
	void Start () {
		if (Application.systemLanguage == SystemLanguage.German)
			this.switchLanguage (1);
		else
			this.switchLanguage (0);
	}

	/// <summary>
	/// A value of 1 selects German; any other value, including 0, selects English.
	/// </summary>
	public void switchLanguage (int lang) {
		if (lang == 1) {
			info.text = "Hier sehen Sie, wer schon alles zugesagt hat.\n\nKlicken Sie auf einen Avatar, um mehr über die Person zu erfahren.";
		} else {
			info.text = "Look around and explore who's coming!\n\nClick an avatar to have a closer look.";
		}
	}
}
