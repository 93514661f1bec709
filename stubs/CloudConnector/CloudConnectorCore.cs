// Stand-in for the sheet service's client: fetches the sheet from its URL setting through WWW
// (http or file://) and raises processedResponseCallback with what came back. Not the service's code.
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class CloudConnectorCore : MonoBehaviour
{
	public string webServiceUrl;
	static CloudConnectorCore instance;
	public static UnityEvent<string, string> processedResponseCallback = new UnityEvent<string, string>();

	void Awake() { instance = this; }

	/// <summary>Asks the service for every table; the answer goes to processedResponseCallback.</summary>
	public static void GetAllTables(bool runtime)
	{
		instance.StartCoroutine(instance.Request("getAllTables"));
	}

	IEnumerator Request(string query)
	{
		WWW www = new WWW(webServiceUrl);
		yield return www;
		if (www.error != null)
		{
			Debug.Log("Sheet service error: " + www.error);
			yield break;
		}
		processedResponseCallback.Invoke(query, www.text);
	}
}
