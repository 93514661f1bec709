using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CheckForInternetConnection : MonoBehaviour {

    private bool isConnected;

    // Use this for initialization
    void Start () {

        checkInternetConnection();
        if (isConnected) { 
                
            GameObject.Find("InternetConnection").GetComponent<Canvas>().enabled = false; 
            SceneManager.LoadScene("registration");  

        } else {
            
            GameObject.Find("InternetConnection").GetComponent<CanvasGroup>().alpha = 1f; 
        }

    }
	
	// Update is called once per frame
	void Update () {

        StartCoroutine(checkInternetConnection());
        if (isConnected) { 

            GameObject.Find("InternetConnection").SetActive(false); 
            SceneManager.LoadScene("registration"); 

        } else {

        }
    }

    IEnumerator checkInternetConnection() {

        WWW www = new WWW("http://google.com");

        yield return www;
        if (www.error != null) {
          
          isConnected = false;
          GameObject.Find("InternetConnection").GetComponent<Canvas>().enabled = false; 
          SceneManager.LoadScene("registration");

        } else {
            isConnected = true;
            GameObject.Find("InternetConnection").GetComponent<Canvas>().enabled = true; 
        }
    }

}
