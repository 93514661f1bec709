using UnityEngine;

public class InfoCollector : MonoBehaviour {

	public GameObject registrationPanel;
	public GameObject avatarDesignerPanel;

	// leaves the avatar designer for the registration form
	public void goBackToRegister() {
		avatarDesignerPanel.SetActive(false);
		registrationPanel.SetActive(true);
	}
}
