/*
 * Moves a tapped avatar in front of the camera and back again, opening and closing its info mask
 * as it goes. A tap calls focusAvatar, which saves the avatar's world pose and camera-relative
 * pose, parents it to the camera and sets snaptoCam. Update then blends the pose and the mask
 * height as parameter rises from 0 to 1. A second tap calls sendAvatarBack, which parents the
 * avatar to lwc and sets snapBack, and Update blends back to the saved world pose as parameter
 * falls to 0. The static isOnFocus lets only one avatar start focusing at a time.
 */
using UnityEngine;
using UnityEngine.UI;

public class AvatarController : MonoBehaviour
{
    /// <summary>
    /// Shared by every avatar: it is set when one starts focusing and cleared as soon as that one
    /// is sent back, so another avatar can start focusing while the first is still returning.
    /// </summary>
    public static bool isOnFocus = false;

    public Camera cam;
    public GameObject lwc;

    public Mask mask;
    /// <summary>
    /// Mask height while focused; AvatarInstantiator sets it from the avatar's Infobox height.
    /// </summary>
    public float infoSize;

    private Vector3 standardPosInCam;
    private Vector3 standardRotInCam;
    private Vector3 standardPosInWorld;
    private Vector3 standardRotInWorld;

    private Vector3 focusPos;
    private Vector3 focusRot;

    private bool snaptoCam;
    private bool snapBack;
    private bool focussed;

    /// <summary>
    /// Blend factor between the saved pose (0) and the focus pose (1). It moves by 0.02 per frame,
    /// so each move takes 50 frames, and it is clamped to exactly 1 or 0 at the end.
    /// </summary>
    private float parameter = 0;
    private float maskedSize;

    /// <summary>
    /// Lets only the first tap of a cycle start focusAvatar; sendAvatarBack and every snapBack
    /// frame reset it.
    /// </summary>
    private int clickCount = 0;

    // Start is called before the first frame update
    void Start()
    {
        isOnFocus = false;
        // The mask's height at start is the collapsed height it shrinks back to when the avatar
        // returns.
        maskedSize = mask.GetComponent<RectTransform>().sizeDelta.y;
        mask.gameObject.SetActive(false);
    }

    private void OnMouseDown()
    {
        // An unfocused avatar ignores taps while another one is focused. A focused avatar goes
        // back unless it is already on its way, so at that point parameter is 1.
        if (!focussed)
        {
            if (!isOnFocus)
            {
                focusAvatar();
            }
        }
        else if (!snapBack)
        {
            sendAvatarBack();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (snaptoCam)
        {
            // These are camera-local values because the avatar is a child of the camera in this
            // phase, so it moves with the camera while it blends.
            gameObject.transform.localPosition = new Vector3(((1 - parameter) * standardPosInCam.x + parameter * focusPos.x), ((1 - parameter) * standardPosInCam.y + parameter * focusPos.y), ((1 - parameter) * standardPosInCam.z + parameter * focusPos.z));
            gameObject.transform.localEulerAngles = new Vector3(((1 - parameter) * standardRotInCam.x + parameter * focusRot.x), ((1 - parameter) * standardRotInCam.y + parameter * focusRot.y), ((1 - parameter) * standardRotInCam.z + parameter * focusRot.z));
            mask.GetComponent<RectTransform>().sizeDelta = new Vector2(mask.GetComponent<RectTransform>().sizeDelta.x, ((1 - parameter) * maskedSize + parameter * infoSize));
            parameter += 0.02f;
            if (parameter >= 1)
            {
                snaptoCam = false;
                focussed = true;
                parameter = 1;
            }
        }
        else if (snapBack)
        {
            clickCount = 0;
            // World coordinates are used here because the avatar is a child of lwc again, and
            // focusPos/focusRot now hold its world pose from the moment it was sent back.
            gameObject.transform.position = new Vector3(((1 - parameter) * standardPosInWorld.x + parameter * focusPos.x), ((1 - parameter) * standardPosInWorld.y + parameter * focusPos.y), ((1 - parameter) * standardPosInWorld.z + parameter * focusPos.z));
            gameObject.transform.eulerAngles = new Vector3(((1 - parameter) * standardRotInWorld.x + parameter * focusRot.x), ((1 - parameter) * standardRotInWorld.y + parameter * focusRot.y), ((1 - parameter) * standardRotInWorld.z + parameter * focusRot.z));
            mask.GetComponent<RectTransform>().sizeDelta = new Vector2(mask.GetComponent<RectTransform>().sizeDelta.x, ((1 - parameter) * maskedSize + parameter * infoSize));
            parameter -= 0.02f;
            if (parameter <= 0)
            {
                snapBack = false;
                focussed = false;
                parameter = 0;
                // The mask is hidden only after the return has fully finished.
                mask.gameObject.SetActive(false);
            }
        }
    }

    private void focusAvatar()
    {
        if (clickCount == 0)
        {
            isOnFocus = true;
            clickCount += 1;
            mask.gameObject.SetActive(true);
            standardPosInWorld = gameObject.transform.position;
            standardRotInWorld = gameObject.transform.eulerAngles;
            gameObject.transform.parent = cam.gameObject.transform;
            standardPosInCam = gameObject.transform.localPosition;
            standardRotInCam = gameObject.transform.localEulerAngles;
            focusPos = new Vector3(-0.8f, -1, 8.3f);
            focusRot = new Vector3(0, 180, 0);

            // Euler angles read from Unity lie in 0..360. Blending straight from x = 270 to 0
            // would turn 270 degrees, so adding 360 makes the target 360 and the turn 90 degrees.
            if (standardRotInCam.x - focusRot.x > 180 || standardRotInCam.x - focusRot.x < -180)
            {
                focusRot = new Vector3(focusRot.x + 360, focusRot.y, focusRot.z);
            }
            if (standardRotInCam.y - focusRot.y > 180 || standardRotInCam.y - focusRot.y < -180)
            {
                focusRot = new Vector3(focusRot.x, focusRot.y + 360, focusRot.z);
            }
            if (standardRotInCam.z - focusRot.z > 180 || standardRotInCam.z - focusRot.z < -180)
            {
                focusRot = new Vector3(focusRot.x, focusRot.y, focusRot.z + 360); 
            }

            snaptoCam = true;
        }
    }

    public void sendAvatarBack()
    {
        // Setting transform.parent keeps the world pose, so the next two reads give the pose the
        // avatar had in front of the camera, in world space.
        gameObject.transform.parent = lwc.transform;
        focusPos = gameObject.transform.position;
        focusRot = gameObject.transform.eulerAngles;
        // Shifts each start angle by ±360 so that it lies within 180 of the saved world angle. For
        // example, saved y = 10 and current y = 350 give -340, so the start becomes -10 and the
        // turn is 20 degrees.
        if (standardRotInWorld.x - focusRot.x > 180)
        {
            focusRot = new Vector3(focusRot.x + 360, focusRot.y, focusRot.z);
        }
        else if (standardRotInWorld.x - focusRot.x < -180)
        {
            focusRot = new Vector3(focusRot.x - 360, focusRot.y, focusRot.z);
        }
        if (standardRotInWorld.y - focusRot.y > 180 )
        {
            focusRot = new Vector3(focusRot.x, focusRot.y + 360, focusRot.z);
        }
        else if (standardRotInWorld.y - focusRot.y < -180)
        {
            focusRot = new Vector3(focusRot.x, focusRot.y - 360, focusRot.z);
        }
        if (standardRotInWorld.z - focusRot.z > 180)
        {
            focusRot = new Vector3(focusRot.x, focusRot.y, focusRot.z + 360);
        }
        else if (standardRotInWorld.z - focusRot.z < -180)
        {
            focusRot = new Vector3(focusRot.x, focusRot.y, focusRot.z - 360);
        }

        // parameter is still 1 here, so Update starts blending back from the camera pose.
        snapBack = true;
        clickCount = 0;
        isOnFocus = false;
    }
}
