using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// Asks the sheet service for the content table and turns its answer into SpreadSheetData.entries.
/// </summary>
public class GSFU_Demo_Utils
{
	/// <summary>
	/// One row of the content sheet. List cells hold one item a line.
	/// </summary>
	[Serializable]
	public class TableEntry
	{
		public int id;
		public string name;
		public string contentarea;
		public string datatype;
		public string autoplay;
		public string contenturl;
		public string thumbnailurl;
		public string scale;
		public string position;
		public string rotation;
	}

	public static void GetAllTables(bool runtime)
	{
		CloudConnectorCore.GetAllTables(runtime);
	}

	/// <summary>
	/// The answer is a JSON array of rows; once read, VuMarkPicker may match markers to entries.
	/// </summary>
	public static void ParseData(string query, string data)
	{
		SpreadSheetData.entries = JsonSerializer.Deserialize<List<TableEntry>>(data, new JsonSerializerOptions { IncludeFields = true });
		VuMarkPicker.spriteSheetInitialized = true;
		Debug.Log("Sheet loaded: " + SpreadSheetData.entries.Count + " entries");
	}
}
