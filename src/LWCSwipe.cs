/*
 * Rotates a camera container by mouse or touch drag, but only while this object still has its
 * identity local rotation. Once it turns, dragging is switched off.
 */
using UnityEngine;

public class LWCSwipe : MonoBehaviour
{
    public Transform cameraContainer;
    Vector3 origRot;
    Vector3 origScreenPos;
    bool dragging;
    private bool allowDragging = true;

    void Start()
    {
        
    }

    void Update()
    {

		// allowDragging is never set back to true, so any rotation of this object ends swiping for
		// the rest of the component's life.
		if (transform.localRotation != Quaternion.identity) {
            allowDragging = false;
        }

        else if (allowDragging)
        {
    
            if (Input.GetMouseButtonUp(0))
            {
                dragging = false;
            }

            if (Input.GetMouseButton(0) && dragging)
            {
                Vector3 diffScreenPos = Input.mousePosition - origScreenPos;
                // Each 20 pixels of vertical drag adds one degree of pitch and each 20 pixels of
                // horizontal drag takes one degree off yaw, measured from the rotation at drag
                // start.
                Vector3 newRot = new Vector3(origRot.x + diffScreenPos.y / 20, origRot.y - diffScreenPos.x / 20, origRot.z);
                newRot.x = Mathf.Clamp(newRot.x, -20, 20);
                cameraContainer.localRotation = Quaternion.Euler(newRot);
            }
            if (Input.GetMouseButtonDown(0))
            {
                origScreenPos = Input.mousePosition;
                origRot = cameraContainer.localRotation.eulerAngles;
                // eulerAngles gives 0 to 360, so a pitch of 350 becomes -10 and the -20 to 20
                // clamp works around zero.
                if (origRot.x > 180) origRot.x -= 360;
                dragging = true;
            }
        }

    }
}
