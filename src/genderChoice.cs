using UnityEngine;
using UnityEngine.UI;
using System.Linq; // include the System.Linq

public class genderChoice : MonoBehaviour {
	public GameObject male;
	public GameObject female;


	// Use this for initialization
	void Start () {
		male.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void choiceChanged() {
		
		var activeSelection = GetComponent<ToggleGroup>().ActiveToggles().FirstOrDefault().name;

		if (activeSelection == "MaleToggle") {
			male.SetActive (true);
			female.SetActive (false);
		} else {
			female.SetActive (true);
			male.SetActive (false);
		}

	}

}
