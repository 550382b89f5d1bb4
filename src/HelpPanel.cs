/*
 * Closing help starts showing the startup panel as soon as the hide begins.
 */
using UnityEngine;

public class HelpPanel : Panel {
    protected override void OnPanelHideing () {
        base.OnPanelHideing ();
        GameController.Instance.Stage.Elevator.Startup.Show ();
    }
}
