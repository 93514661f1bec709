using UnityEngine;
using System.IO;  // include the System.IO

public class HandleTextFile : MonoBehaviour {

	public string path;
	// Use this for initialization
	void Start () {
		// open the target text file, assign the path
		StreamReader reader = new StreamReader(path);

		// read the text
		print (reader.ReadToEnd());

		// close the StreamReader
		reader.Close();


	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
