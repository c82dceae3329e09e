// Stand-in for the UI extensions' paged scroll view (UnityEngine.UI.Extensions.ScrollSnap): the
// pages are the children of its object's first child (the content); ChangePage turns to a page, kept
// within the pages, and raises onPageChange with it.
namespace UnityEngine.UI.Extensions
{
	public class ScrollSnap : MonoBehaviour
	{
		public delegate void PageSnapChange(int page);

		public event PageSnapChange onPageChange;

		public void ChangePage(int page)
		{
			int pages = transform.childCount > 0 ? transform.GetChild(0).childCount : 0;
			if (pages == 0) {
				return;
			}
			if (page < 0) {
				page = 0;
			} else if (page > pages - 1) {
				page = pages - 1;
			}
			if (onPageChange != null) {
				onPageChange(page);
			}
		}
	}
}
