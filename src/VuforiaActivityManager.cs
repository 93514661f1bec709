using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using Vuforia;


/// <summary>
/// This util script is used to start and stop the Vuforia pipeline. This is useful for activating the pipeline
/// at any point in your scene. NOTE! This script will persist through Scene loads.
/// </summary>
public class VuforiaActivityManager : MonoBehaviour
{
    public static bool vuforiaActive;
    public bool activateVuforiaOnStart;
    public static VuforiaActivityManager instance = null;

    void Start()
    {
        if (instance != null) //Singleton implementation
        {
            Destroy(this);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
            if (activateVuforiaOnStart)
                ActivateVuforia();
        }
    }

    public void ActivateVuforiaInst()
    {
        ActivateVuforia();
    }

    public void DeactivateVuforiaInst()
    {
        DeactivateVuforia();
    }

    //Activates and deactivates the Vuforia pipeline
    public static void ActivateVuforia()
    {
        if (VuforiaRuntime.Instance != null)
            {
                if (VuforiaRuntime.Instance.HasInitialized) //Just activate if it's not needed to init first
                {
                    VuforiaBehaviour.Instance.enabled = true;
                    vuforiaActive = true;
                }
                else instance.StartCoroutine(instance.WaitForProperActivation()); //Else wait for it to init if it wasn't ready yet
            }
    }


    IEnumerator WaitForProperActivation() //We need to wait for the pipeline to be properly initialized if it wasn't yet
    {
        VuforiaRuntime.Instance.InitVuforia();
        yield return null;
        while(!VuforiaRuntime.Instance.HasInitialized) //We need to wait for a full frame update before activating Vuforia to be sure it's initialized properly
        {
            yield return null;
        }
        VuforiaBehaviour.Instance.enabled = true;
        vuforiaActive = true;
    }

    public static void DeactivateVuforia()
    {
        VuforiaBehaviour.Instance.enabled = false;
        vuforiaActive = false;
    }

}
