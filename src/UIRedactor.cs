/*
 * Drives two slide-out editor panels, Top and Bottom, so that at most one is open. Each toggle
 * opens or closes its own panel when the other is shut. If the other panel is open, the toggle
 * switches to its own panel and closes the other in the same call. Static flags hold the open
 * state, the Animator integers TopState and BottomState mirror them as 1 or 0, and each panel's
 * arrow object is flipped vertically while open.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIRedactor : MonoBehaviour {
	public Animator Top;
	public Animator Bottom;

	public static bool isTopOpened;
	public static bool isBottomOpened;

	public GameObject TopUpDown;
	public GameObject BottomUpDown;

	void Start () {
		isTopOpened = isBottomOpened = false;
		// Turns off collisions between layers 5 and 9 for this scene.
		Physics2D.IgnoreLayerCollision(5,9);

	}

	public void OpenCloseTop()
	{
		if (!isBottomOpened) {
			if (!isTopOpened) {
				isTopOpened = true;
				Top.SetInteger ("TopState", 1);
				TopUpDown.transform.localScale = new Vector3 (1, -1, 1);
			} else {
				isTopOpened = false;
				Top.SetInteger ("TopState", 0);
				TopUpDown.transform.localScale = new Vector3 (1, 1, 1);
			}
		} else {
			// With Bottom open, pressing Top opens Top and closes Bottom in one step.
			if (!isTopOpened) {
				isTopOpened = true;
				isBottomOpened = false;

				Bottom.SetInteger ("BottomState", 0);
				Top.SetInteger ("TopState", 1);
				TopUpDown.transform.localScale = new Vector3 (1, -1, 1);
				BottomUpDown.transform.localScale = new Vector3 (1, 1, 1);

			}
		}
	}

	/// <summary>
	/// A catalogue button hands its object's id to RedactorPanelCells.
	/// </summary>
	public void SetIds(int id)
	{
		RedactorPanelCells.Ids = id;
		RedactorPanelCells.IsReading = true;
	}

	public void OpenCloseBottom()
	{
		if (!isTopOpened) {
			if (!isBottomOpened) {
				isBottomOpened = true;
				Bottom.SetInteger ("BottomState", 1);
				BottomUpDown.transform.localScale = new Vector3 (1, -1, 1);
			} else {
				isBottomOpened = false;
				Bottom.SetInteger ("BottomState", 0);
				BottomUpDown.transform.localScale = new Vector3 (1, 1, 1);
			}
		} else {
			// With Top open, pressing Bottom opens Bottom and closes Top in one step.
			if (!isBottomOpened) {
				isBottomOpened = true;
				isTopOpened = false;

				Bottom.SetInteger ("BottomState", 1);
				Top.SetInteger ("TopState", 0);
				BottomUpDown.transform.localScale = new Vector3 (1, -1, 1);
				TopUpDown.transform.localScale = new Vector3 (1, 1, 1);
			}
		}
	}
}
