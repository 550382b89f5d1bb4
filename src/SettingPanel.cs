/*
 * Settings toggles that flip the sound manager's music and effect flags and set matching ON/OFF
 * labels; closing the panel shows the elevator controller again.
 */
using UnityEngine;

public class SettingPanel : Panel {
    public tk2dTextMesh MusicText;
    public tk2dTextMesh SoundText;

    protected override void OnPanelHideing () {
        base.OnPanelHideing ();
        GameController.Instance.Stage.Elevator.Controller.Show ();
    }

    public void Music () {
        GameManager.Sound.IsBGMEnabled = !GameManager.Sound.IsBGMEnabled;

        if (GameManager.Sound.IsBGMEnabled) {
            MusicText.text = "ON";
            // Turning music on resumes LastMusic; the effects toggle has no such step and only
            // flips its flag.
            GameManager.Sound.PlayBGM (GameManager.Sound.LastMusic);
        } else {
            MusicText.text = "OFF";
            GameManager.Sound.StopBGM ();
        }
    }

    public void Sound () {
        GameManager.Sound.IsSEEnabled = !GameManager.Sound.IsSEEnabled;

        if (GameManager.Sound.IsSEEnabled) {
            SoundText.text = "ON";
        } else {
            SoundText.text = "OFF";
        }
    }
}
