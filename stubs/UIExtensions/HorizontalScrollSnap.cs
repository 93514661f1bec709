// Stand-in for UI Extensions' HorizontalScrollSnap: a page index over the children of its first
// child, moved by its next and previous buttons or by the host; each move raises the page event.
// Not the library's code.
using UnityEngine.Events;

namespace UnityEngine.UI.Extensions
{
	public class HorizontalScrollSnap : MonoBehaviour
	{
		public GameObject NextButton;
		public GameObject PrevButton;
		public UnityEvent<int> OnSelectionPageChangedEvent = new UnityEvent<int>();
		public int CurrentPage { get; private set; }

		int Pages { get { return transform.childCount == 0 ? 1 : transform.GetChild(0).childCount; } }

		void Awake()
		{
			NextButton?.GetComponent<Button>()?.onClick.AddListener(NextScreen);
			PrevButton?.GetComponent<Button>()?.onClick.AddListener(PreviousScreen);
		}

		public void NextScreen() { GoToScreen(CurrentPage + 1); }
		public void PreviousScreen() { GoToScreen(CurrentPage - 1); }

		public void GoToScreen(int page)
		{
			if (page < 0 || page >= Pages || page == CurrentPage) return;
			CurrentPage = page;
			OnSelectionPageChangedEvent.Invoke(page);
		}
	}
}
