/*
 * Places one cube per texture name on a circle around the object named VuMark. Each cube is
 * parented to that object and gets a Diffuse material from Resources/Textures when a matching
 * texture exists. Angles step by 360 divided by the name count.
 */
using UnityEngine;

public class LoadContent : MonoBehaviour {

    private string[] textures = {"Apartment", "LocomotionLab", "1", "2", "3" };
    public string[] Textures { get { return textures; } set { textures = value; } }

	// Use this for initialization
	void Start () {

        float angle = 0;
        // Five names give a 72-degree step: 0, 72, 144, 216 and 288.
        float n = 360f/textures.Length;

        GameObject vuMark = GameObject.Find("VuMark");

        Vector3 vuMarkPos = vuMark.transform.position;
        Vector3 vuMarkSize = vuMark.GetComponent<Renderer>().bounds.size;
        
        foreach (string name in Textures)
        {

            Vector3 pos;
            // The radius is the VuMark's bounds width. Using sin for x and cos for y puts angle 0
            // straight above the centre, and z is set to 0 in world space.
            pos.x = vuMarkPos.x + vuMarkSize.x * Mathf.Sin(angle*Mathf.Deg2Rad);
            pos.y = vuMarkPos.y + vuMarkSize.x * Mathf.Cos(angle * Mathf.Deg2Rad);
            pos.z = 0;

            GameObject cube = GameObject.CreatePrimitive(PrimitiveType.Cube);

            cube.transform.parent = vuMark.transform;
            cube.transform.position = pos;
            cube.transform.rotation = vuMark.transform.rotation;

            Texture2D newTexture = Resources.Load("Textures/" + name) as Texture2D;
            // A missing texture leaves the cube with its default material.
            if (newTexture != null)
            {
                Material mat = new Material(Shader.Find("Diffuse"));

                mat.mainTexture = newTexture;

                cube.GetComponent<Renderer>().material = mat;
            }

            angle += n;
        }
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
