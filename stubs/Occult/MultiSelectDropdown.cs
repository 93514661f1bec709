// Stand-in for Occult.UI's MultiSelectDropdown: options, and value holding the chosen options'
// 1-based numbers in order; the host toggles an option. Not the library's code.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Occult.UI
{
	public class MultiSelectDropdown : MonoBehaviour
	{
		public class OptionData
		{
			public string text;
			public OptionData(string text) { this.text = text; }
		}

		public List<OptionData> options = new List<OptionData>();
		public List<int> value = new List<int>();
		public UnityEvent<List<int>> onValueChanged = new UnityEvent<List<int>>();

		/// <summary>Host side: choose or un-choose the option with this 1-based number.</summary>
		public void ToggleOption(int number)
		{
			if (number < 1 || number > options.Count) return;
			if (!value.Remove(number)) value.Add(number);
			value.Sort();
			onValueChanged.Invoke(value);
		}
	}
}
