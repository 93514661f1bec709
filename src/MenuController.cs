/*
 * Shows and hides the main menu panel and tints the menu button to mark its state. menuOut records
 * whether the panel is open, and ToggleMenu and CloseMenu keep it in step.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuController : MonoBehaviour {

	public GameObject MainMenu;
	public GameObject MenuButton;
	private GameObject MainMenuButton;
	private Animator MainMenuAnimation;
	private Animator MainMenuButtonAnimation;
	public bool isFound;
	public bool menuOut;

	/// <summary>
	/// Hiding the panel in Awake makes the menu start closed. menuOut keeps its inspector value,
	/// and ToggleMenu reads that value to decide which way to switch.
	/// </summary>
	void Awake() {		
		 MainMenu.SetActive(false); 	
	}
	
	// Update is called once per frame
	void Update () {}

	public void ToggleMenu()
    {		
		if (menuOut) {
            MainMenu.SetActive(false);
            // The green used for the closed state, the same color CloseMenu sets.
            MenuButton.GetComponent<Image>().color = new Color32(0, 117, 86, 255);
        }
        else
        {
            MainMenu.SetActive(true);
            MenuButton.GetComponent<Image>().color = new Color32(245, 159, 0, 255);
        }
        menuOut = !menuOut;
	}

	public void CloseMenu()
    {
		MainMenu.SetActive(false);
		MenuButton.GetComponent<Image>().color = new Color32(0, 117, 86, 255);
		// Resetting the flag means the next ToggleMenu call opens the menu.
		menuOut = false;
	}

	public void QuitApplication() { 

		Application.Quit();
	}


}
