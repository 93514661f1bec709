/*
 * Tests connectivity by requesting a web address, then loads the registration scene on success or
 * shows the InternetConnection canvas on failure. Start and Update both launch the request
 * coroutine and then read the shared isConnected flag. Only the coroutine sets that flag, once the
 * response arrives.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CheckForInternetConnection : MonoBehaviour {

    private bool isConnected;
    public string url = "http://google.com";

    // Use this for initialization
    void Start () {

        // StartCoroutine returns at the coroutine's first yield, so the check below reads the flag
        // as it stood before this request.
        StartCoroutine(checkInternetConnection());
        if (isConnected) { 
                
            GameObject.Find("InternetConnection").GetComponent<Canvas>().enabled = false; 
            SceneManager.LoadScene("registration");  

        } else {
            
            GameObject.Find("InternetConnection").GetComponent<CanvasGroup>().alpha = 1f; 
        }

    }
	
	// Update is called once per frame
	void Update () {

        // A new request starts on every frame while this scene stays loaded.
        StartCoroutine(checkInternetConnection());
        if (isConnected) { 

            GameObject.Find("InternetConnection").SetActive(false); 
            SceneManager.LoadScene("registration"); 

        } else {

        }
    }

    IEnumerator checkInternetConnection() {

        WWW www = new WWW(url);

        yield return www;
        // Any error text, such as a timeout or a failed lookup, counts as no connection.
        if (www.error != null) {
          
          isConnected = false;
          GameObject.Find("InternetConnection").GetComponent<Canvas>().enabled = true; 

        } else {
            isConnected = true;
            GameObject.Find("InternetConnection").GetComponent<Canvas>().enabled = false; 
            SceneManager.LoadScene("registration");
        }
    }

}
