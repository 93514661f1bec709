// Stand-in for TextMesh Pro's UI text and input field: they hold their text. Not TextMesh Pro's code.
using UnityEngine.UI;

namespace TMPro
{
	public class TextMeshProUGUI : Graphic
	{
		public string text = "";
	}

	public class TMP_InputField : Selectable
	{
		public string text = "";
	}
}
