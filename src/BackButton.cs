using UnityEngine;
using UnityEngine.SceneManagement;

public class BackButton : MonoBehaviour
{
	/// <summary>
	/// Static, so the action survives scene loads and is shared by every BackButton instance.
	/// </summary>
	public static string currentBackButtonAction = "quit";

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// we have to trigger different actions by the backbutton on different scenes.
    /// so we are setting this first.
    /// </summary>
    /// <param name="actionName"></param>
    public void SetBackButtonAction(string actionName) 
    {
		currentBackButtonAction = actionName;
	}

    // Update is called once per frame
    void Update()
    {
        // back button functionality for different screens
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Debug.Log("triggered: " + currentBackButtonAction);
            // Unknown actions do nothing. Every handled action except avatar creation resets to
            // quit. Leaving avatar creation arms goto-main, so a second press returns to the main
            // scene.
            switch(currentBackButtonAction)
            {
                case "quit":
					Application.Quit();
					break;
                // springe ins Startmenü
                case "goto-main":
					ScenesController scenesController = FindObjectOfType<ScenesController>();
					scenesController.backToMainScene();

					// reset the backbutton to quit
					SetBackButtonAction("quit");
					break;

                // schließe dein Impressum
                case "close-impressum":
					// GameObject.Find only finds active objects, so this needs the panel to be
					// open.
					GameObject.Find("ImpressumPanel").SetActive(false);

                    // reset the backbutton to quit
                    SetBackButtonAction("quit");

                    break;

                // springe zur Avatarerstellung 1.1
                case "discontinue-avatar-creation":
					InfoCollector infoCollector = FindObjectOfType<InfoCollector>();
					infoCollector.goBackToRegister();

                    SetBackButtonAction("goto-main");
                    break;
            }
        }
    }
}
