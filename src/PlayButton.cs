/*
 * Switches between the AR view and a full-screen presentation of the item selected in
 * vuMarkPicker. A "panimg" item becomes the camera's skybox, a "video" item plays on a flat panel
 * in landscape, and any other type plays inside a video sphere. PresentationBtClick brings back
 * the AR canvas, buttons, title panel, solid-color background and portrait orientation.
 */
using UnityEngine;
using UnityEngine.Video;

public class PlayButton : MonoBehaviour
{
    public GameObject videoSphere;
    public GameObject videoPanel;
    public VuMarkPicker vuMarkPicker;
    public Camera cam;
    public GameObject arCanvas;
    public GameObject sceneBt;
    public GameObject presentationBt;
    public GameObject titlePanel;

    // Start is called before the first frame update
    void Start()
    {
        // Subscribed once. When the sphere video ends, only the sphere is hidden; the presentation
        // button stays visible until it is pressed.
        videoSphere.GetComponent<VideoPlayer>().loopPointReached += EndReached;
    }

    void EndReached(VideoPlayer vp)
    {
         videoSphere.SetActive(false);
    }

    public void VideoBtClick()
    {
        //panorama picture button
        if (vuMarkPicker.selectedType == "panimg")
        {
            // The selected item's texture goes into the skybox material's "_Tex" property, and the
            // Skybox clear flag makes the camera draw it as the background.
            vuMarkPicker.panoramaSkyboxMat.SetTexture("_Tex", vuMarkPicker.bottomList[vuMarkPicker.currentBottom].GetContent().texture);
            cam.clearFlags = CameraClearFlags.Skybox;
        }
        // video button
        else if (vuMarkPicker.selectedType == "video")
        {
            Screen.orientation = ScreenOrientation.LandscapeLeft;
            titlePanel.SetActive(false);
            // Play the 360° video in a flat surface
            videoPanel.SetActive(true);
            //change url of video panel
            videoPanel.GetComponent<VideoPlayer>().url = vuMarkPicker.bottomList[vuMarkPicker.currentBottom].GetContentURL();
            //play video
            videoPanel.GetComponent<VideoPlayer>().Play();
        }
        else
        {
            // Play video in sphere
            videoSphere.SetActive(true);
            //change url
            videoSphere.GetComponent<VideoPlayer>().url = vuMarkPicker.bottomList[vuMarkPicker.currentBottom].GetContentURL();
            //play video
            videoSphere.GetComponent<VideoPlayer>().Play();
        }
        // These run for every type, so the scene button is hidden and the presentation button
        // becomes the way back.
        arCanvas.SetActive(false);
        sceneBt.SetActive(false);
        presentationBt.SetActive(true);
    }

    public void PresentationBtClick()
    {
        arCanvas.SetActive(true);
        sceneBt.SetActive(true);
        presentationBt.SetActive(false);
        titlePanel.SetActive(true);
        videoSphere.SetActive(false);
        videoPanel.SetActive(false);
        // Going back to a solid-color clear also stops a panorama skybox from being drawn.
        cam.clearFlags = CameraClearFlags.SolidColor;
        Screen.orientation = ScreenOrientation.Portrait;
    }
}
