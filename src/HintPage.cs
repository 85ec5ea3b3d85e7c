/*
 * Pages through three hint panels. A LEFT or RIGHT button moves the shared page number within 1 to
 * 3. It then rewrites the sibling "text" label and shows only the matching sibling hint1, hint2 or
 * hint3 under the same parent. A TEXT object only shows the current number when it starts.
 */
using UnityEngine;

public class HintPage : MonoBehaviour {
	public enum PageActionType {
		TEXT, LEFT, RIGHT
	}

	public bool button;
	public PageActionType type;
	/// <summary>
	/// Static, so every HintPage reads and writes one page number, which lasts while the app runs.
	/// </summary>
	public static int hint_page = 1;

	// Use this for initialization
	void Start () {
		if(type == PageActionType.TEXT) {
			transform.GetComponent<TextMesh>().text = hint_page + " / 3";
		}
	}

	void OnMouseUpAsButton() {
		if(type == PageActionType.LEFT) {
			if(hint_page > 1) {
				hint_page--;
			}
		} else if(type == PageActionType.RIGHT) {
			// Clamped: on page 3 a RIGHT press leaves it at 3, and the label still redraws as "3 /
			// 3".
			if(hint_page < 3) {
				hint_page++;
			}
		}

		transform.parent.Find("text").GetComponent<TextMesh>().text = hint_page + " / 3";

		if(hint_page == 1) {
			transform.parent.Find("hint1").gameObject.SetActive(true);
			transform.parent.Find("hint2").gameObject.SetActive(false);
			transform.parent.Find("hint3").gameObject.SetActive(false);
		} else if(hint_page == 2) {
			transform.parent.Find("hint1").gameObject.SetActive(false);
			transform.parent.Find("hint2").gameObject.SetActive(true);
			transform.parent.Find("hint3").gameObject.SetActive(false);
		} else if(hint_page == 3) {
			transform.parent.Find("hint1").gameObject.SetActive(false);
			transform.parent.Find("hint2").gameObject.SetActive(false);
			transform.parent.Find("hint3").gameObject.SetActive(true);
		}
	}
}
