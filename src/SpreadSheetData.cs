/*
 * Caches spreadsheet table rows in a static list and offers lookups by id. Start requests all
 * tables through GSFU_Demo_Utils. While the component is enabled, ParseData handles processed
 * responses from CloudConnectorCore. The getters read whatever is in entries at call time. Each
 * getter uses the first row with a matching id, splitting multi-line fields on newlines and
 * parsing numeric text into vectors.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;

public class SpreadSheetData : MonoBehaviour
{
	public static List<GSFU_Demo_Utils.TableEntry> entries = new List<GSFU_Demo_Utils.TableEntry>();

	void Start() {
		GSFU_Demo_Utils.GetAllTables(true);
	}

	void OnEnable() {																	// Adding Listener to processedResponseCallback.
		CloudConnectorCore.processedResponseCallback.AddListener (GSFU_Demo_Utils.ParseData);
	}

	void OnDisable() {																	// Removing Listener from processedResponseCallback.
		CloudConnectorCore.processedResponseCallback.RemoveListener (GSFU_Demo_Utils.ParseData);
	}





	/// <summary>
	/// When no row matches, a fresh default TableEntry is returned rather than null.
	/// </summary>
	public static GSFU_Demo_Utils.TableEntry GetEntry(int id) {
		foreach (GSFU_Demo_Utils.TableEntry e in entries) {
			if (e.id == id)
				return e;
		}
		return new GSFU_Demo_Utils.TableEntry ();
	}

	/// <summary>
	/// Returns null when no row matches.
	/// </summary>
	public static string[] GetContentareas(int id) {
		foreach (GSFU_Demo_Utils.TableEntry e in entries) {
			if (e.id == id)
				return e.contentarea.Split ('\n');
		}
		return null;
	}

	public static string GetName(int id) {
		foreach (GSFU_Demo_Utils.TableEntry e in entries) {
			if (e.id == id)
				return e.name;
		}
		// An empty string, not null, marks a missing id.
		return "";
	}

	public static string[] GetDatatypes(int id) {
		foreach (GSFU_Demo_Utils.TableEntry e in entries) {
			if (e.id == id)
				return e.datatype.Split ('\n');
		}
		return null;
	}

	public static bool GetAutoplay(int id) {
		foreach (GSFU_Demo_Utils.TableEntry e in entries) {
			if (e.id == id)
				if(e.autoplay == "on") return true;
				else return false;
		}
		return false;
	}

	public static string[] GetContentURLs(int id) {
		foreach (GSFU_Demo_Utils.TableEntry e in entries) {
			if (e.id == id)
				return e.contenturl.Split ('\n');
		}
		return null;
	}

	public static string[] GetThumbnailURLs(int id) {
		foreach (GSFU_Demo_Utils.TableEntry e in entries) {
			if (e.id == id)
				return e.thumbnailurl.Split ('\n');
		}
		return null;
	}

	public static Vector3 GetScale(int id) {
		foreach (GSFU_Demo_Utils.TableEntry e in entries) {
			if (e.id == id) {
				Vector3 vector;
				try {
					// A single number sets a uniform scale, so 2.5 gives (2.5, 2.5, 2.5);
					// unparsable text falls back to one on every axis and is logged.
					vector = new Vector3 (float.Parse (e.scale), float.Parse (e.scale), float.Parse (e.scale));
				} catch (Exception ex) {
					vector = new Vector3 (1.0f, 1.0f, 1.0f);
					print (ex);
				}
				return vector;
			}
		}
		// A missing id yields zero scale, unlike the unit-scale parse fallback.
		return Vector3.zero;
	}

	public static Vector3 GetPosition(int id) {
		foreach (GSFU_Demo_Utils.TableEntry e in entries) {
			if (e.id == id) {
				// Expects comma-separated x,y,z; fewer than three parts or bad numbers end up in
				// the catch and give zero.
				string[] s = e.position.Split (',');
				Vector3 vector;
				try {
					vector = new Vector3 (float.Parse (s [0]), float.Parse (s [1]), float.Parse (s [2]));
				} catch (Exception ex) {
					vector = new Vector3 (0.0f, 0.0f, 0.0f);
					print (ex);
				}
				return vector;
			}
		}
		return Vector3.zero;
	}

	public static Vector3 GetRotation(int id) {
		foreach (GSFU_Demo_Utils.TableEntry e in entries) {
			if (e.id == id) {
				string[] s = e.rotation.Split (',');
				Vector3 vector;
				try {
					vector = new Vector3 (float.Parse (s [0]), float.Parse (s [1]), float.Parse (s [2]));
				} catch (Exception ex) {
					vector = new Vector3 (0.0f, 0.0f, 0.0f);
					print (ex);
				}
				return vector;
			}
		}
		return Vector3.zero;
	}
}
