/*
 * Makes an object glance at random points in turn. A coroutine waits three seconds, picks a target
 * offset within the min and max ranges and sets move. Update then blends the look-at point from
 * the previous target to the new one and restarts the coroutine when the blend is done. Start,
 * Update and the coroutine share move, index and the look-at vectors.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LookAtHandler : MonoBehaviour {

	public GameObject rotationObject;
	public float maxX;
	public float minX;
	public float maxY;
	public float minY;
	Vector2 vec2;
	Vector3 vec3;
	float index;
	bool move;
	Vector3 prevLookAt;
	Vector3 newLookAt;

    // Use this for initialization
    void Start () {
		StartCoroutine (toggleMove());
		// The first target is one unit ahead along world z, so the object starts out facing +z.
		prevLookAt = new Vector3 (rotationObject.transform.position.x, rotationObject.transform.position.y, rotationObject.transform.position.z+1.0f);
		newLookAt = prevLookAt;
		rotationObject.transform.LookAt (prevLookAt);
    }
    
    // Update is called once per frame
    void Update () {

		if (move) {
			if (index <= 1.0f) {
				// Linear blend: at index 0.5 the point lies halfway between prevLookAt and vec3.
				// With a step of 0.01 per frame it takes about 100 frames, so the speed depends on
				// frame rate.
				newLookAt = index * vec3 + (1 - index) * prevLookAt;
				rotationObject.transform.LookAt (newLookAt);
				index += 0.01f;
			} else {
				move = false;
				// move stays false during the next three-second wait, so Update does nothing until
				// the coroutine sets a new target.
				StartCoroutine (toggleMove ());
				prevLookAt = newLookAt;
			}
		}
    }

	Vector2 randomLookAt() {
		float x = Random.Range (minX, maxX);
		float y = Random.Range (minY, maxY);
		return new Vector2 (x, y);
	}

	// waits and sets value
	IEnumerator toggleMove () {
		yield return new WaitForSeconds (3);
		vec2 = randomLookAt ();
		// The new target is three units ahead on z, shifted by the random x and y from the
		// object's current position.
		vec3 = new Vector3 (rotationObject.transform.position.x + vec2.x, rotationObject.transform.position.y+ vec2.y, rotationObject.transform.position.z+3);
		move = true;
		index = 0;
	}
}
