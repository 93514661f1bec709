using UnityEngine;

public class SinusoidalMovement : MonoBehaviour {

	public float Amplitude;
	public float Frequency;


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        transform.position += Amplitude * (Mathf.Sin(2.0f * Mathf.PI * Frequency * Time.time) - Mathf.Sin(2.0f * Mathf.PI * Frequency * (Time.time - Time.deltaTime))) * transform.up;
	}
}
