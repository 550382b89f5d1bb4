using UnityEngine;

/// <summary>
/// Builds its pages at start and slides a bar between two local heights. Each Pull call either
/// opens or closes the bar with a half-second tween, then flips IsOpen.
/// </summary>
public class PullBarPanel : Panel {
	public GameObject PullBar;

	public PullBarPageController PageController;

	public float CloseX;
	public float CloseY;

	public float OpenX;
	public float OpenY;

	public bool IsOpen = false;
	public bool IsInitialized = false;

	#region Overrider

	protected override void Start() {
		base.Start();
		PageController.CreatePages();
	}

	#endregion

	#region Baseboard

	public void Pull() {
		if (!IsOpen) {
			// IsInitialized only records that the bar has been opened once; nothing here clears
			// it.
			if (!IsInitialized) {
				IsInitialized = true;
			}
			BarOpen();
		} else {
			BarClose();
		}
		IsOpen = !IsOpen;
	}

	public void BarOpen() {
		// Only y is tweened, so OpenX and CloseX are not read.
		iTween.MoveTo(PullBar.gameObject, iTween.Hash(
				"y", OpenY, 
				"time", 0.5, 
				"islocal", true
				));
	}

	public void BarClose() {
		iTween.MoveTo(PullBar.gameObject, iTween.Hash(
				"y", CloseY, 
				"time", 0.5, 
				"islocal", true
				));
		
	}

	#endregion
}
