/*
 * Sets the info label from the device language at start: German selects case 1 and any other
 * language case 0. switchLanguage is public, and it gives the English text for every value except
 * 1.
 */
using UnityEngine;
using TMPro;

public class ARLocalizationManager : MonoBehaviour
{
    public TextMeshProUGUI info;
	// Start is called before the first frame update
	void Start()
    {
        if(Application.systemLanguage == SystemLanguage.German)
        {
            switchLanguage(1);
        }
        else
        {
            switchLanguage(0);
        }
    }

    public void switchLanguage(int lang)
    {
        switch (lang)
        {
            case 1:
                info.text = "Suchen sie im DRABERO nach diesen Markern!";
                break;
            default:
                info.text = "Walk around and search for these markers!";
                break;
        }
    }


}
