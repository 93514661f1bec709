/*
 * Each frame, shows only the child whose name matches the instance ID of a tracked VuMark and
 * hides the other children.
 */
using UnityEngine;
using Vuforia;

public class VuMarkIDToScene : MonoBehaviour {

    public VuMarkTarget vumark;

    private VuMarkManager mVuMarkManager;

    // Use this for initialization
    void Start () {

        mVuMarkManager =
            TrackerManager.Instance.GetStateManager().GetVuMarkManager();

    }
	
	// Update is called once per frame
	void Update () {

        foreach (VuMarkBehaviour bhv in mVuMarkManager.GetActiveBehaviours())
        {
            vumark = bhv.VuMarkTarget;
            InstanceId id = vumark.InstanceId;

            print("Found ID number " + id);

            // With several VuMarks tracked, the last one in the loop decides which child stays
            // visible. With none tracked, the children keep their current state.
            foreach (Transform child in transform)
            {
                if (child.name == id.ToString())
                {
                    child.gameObject.SetActive(true);
                }
                else
                {
                    child.gameObject.SetActive(false);
                }
            }
        }

    }
}
