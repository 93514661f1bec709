/*
 * Shows the device camera feed on a UI RawImage and keeps that image sized, rotated and mirrored
 * to match the feed. It also turns this object's parent to follow the gyroscope. Start creates and
 * plays the texture, Update corrects the image each frame, and OnDestroy stops the feed.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraController : MonoBehaviour {
	
	public WebCamTexture camTex;
	public RawImage background;

	private bool sizeSet = false;

	// Use this for initialization

	void Start () {
		camTex = new WebCamTexture();
		background.texture = camTex;

		Input.gyro.enabled = true;

		camTex.Play();
	}

	void OnDestroy () {
		camTex.Stop();
	}
	
	// Update is called once per frame
	void Update () {

		if (!sizeSet) {
			
			// Set background size correctly
			background.gameObject.GetComponent<RectTransform> ().sizeDelta = new Vector2 (Screen.width, Screen.width / (float)camTex.width * camTex.height);

			// The size is recomputed each frame until the width passes 100. For example, a
			// 1080-wide screen and a 1280x720 feed give a height of 1080/1280*720 = 607.5.
			if ( camTex.width > 100)  {sizeSet = true;}

		}

		int qTurns = camTex.videoRotationAngle;
		int qRotateBy = -qTurns;

		if (camTex.videoVerticallyMirrored)
		{
			// Cancel the reported rotation. A vertically mirrored feed gets an extra half turn, so
			// 90 becomes -90 + 180 = 90.
			qRotateBy += 180;
		}

		background.gameObject.GetComponent<RectTransform>().localEulerAngles = new Vector3(0.0f, 0.0f, qRotateBy);

		float ratio = (float)camTex.width / (float)camTex.height;
		background.gameObject.GetComponent<AspectRatioFitter>().aspectRatio = ratio;

		if (camTex.videoVerticallyMirrored) {
			// A negative width flips the image horizontally. Together with the extra 180 degrees
			// above, the net result is a vertical flip.
			background.uvRect = new Rect (1f, 0f, -1f, 1f);
		} else {
			background.uvRect = new Rect (0f, 0f, 1f, 1f);
		}

		// Rotate Camera Parent Object

		transform.parent.transform.localEulerAngles = new Vector3 (
			-Input.gyro.attitude.eulerAngles.x,
			-Input.gyro.attitude.eulerAngles.y - 90f,
			Input.gyro.attitude.eulerAngles.z

		);
	}

}
