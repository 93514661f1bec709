/*
 * Switches the app between its main, registration, LWC and ARTour scenes, or opens a web tour
 * instead. Each scene opener first sets BackButton.currentBackButtonAction, "quit" for main and
 * "goto-main" otherwise, then replaces the whole scene via LoadScene in Single mode. The LWC and
 * ARTour openers also call VuforiaActivityManager.ActivateVuforia after requesting the load.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

public class ScenesController : MonoBehaviour {

    /// <summary>
    /// Overwritten by every Awake, so it points at whichever ScenesController woke last.
    /// </summary>
    public static ScenesController instance;
    private void Awake() {
        instance = this;
    }

    public void backToMainScene(){
        Debug.Log("Opening Scene: Main");
        BackButton.currentBackButtonAction = "quit";
        SceneManager.LoadScene("main", LoadSceneMode.Single);
        Debug.Log("switchScene: Main - vuforia pre deactivation");
        Debug.Log("switchScene: Main - vuforia post deactivation");
    }

    public void openRegistration(){
        Debug.Log("Opening Scene: Registration");
        BackButton.currentBackButtonAction = "goto-main";
        SceneManager.LoadScene("registration", LoadSceneMode.Single);
        Debug.Log("switchScene: Registration - vuforia pre deactivation");
        Debug.Log("switchScene: Registration - vuforia post deactivation");
    }

    public void openLWC(){
        Debug.Log("Opening Scene: LWC");
        BackButton.currentBackButtonAction = "goto-main";
        SceneManager.LoadScene("LWCscene", LoadSceneMode.Single);
        Debug.Log("switchScene: LWC - vuforia pre activation");
        VuforiaActivityManager.ActivateVuforia();
        Debug.Log("switchScene: LWC - vuforia post activation");
    }

    public void openAR(){
        Debug.Log("Opening Scene: ARTour");
        BackButton.currentBackButtonAction = "goto-main";
        SceneManager.LoadScene("ARTour", LoadSceneMode.Single);
        Debug.Log("switchScene: LWC - vuforia pre activation");
        VuforiaActivityManager.ActivateVuforia();
        Debug.Log("switchScene: LWC - vuforia post activation");
    }

    public void openVR(){
        Debug.Log("Opening VRTour");
        // Hands the tour to the platform's URL handler; no scene loads and the back action keeps
        // its previous value.
        Application.OpenURL ("http://vrviewer.example/Tour_1_PTV.html");
    }
}
