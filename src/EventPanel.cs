/*
 * Shows story messages on the elevator monitor. ShowMessage checks a per-key seen flag, raises the
 * event walls and, after two seconds, splits the localized text on "#end#" into pages that the
 * Typewriter prints one by one. Taps arrive through NextMessage, which advances only when IsWork
 * is set and the writer has finished a page; after the last page the key is stored as seen and the
 * panel hides. OnPanelHided then restores the floor and picks the next screen from the current
 * stage.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;

public class EventPanel : Panel {
    public Typewriter Writer;
    /// <summary>
    /// Index into messages of the page being printed.
    /// </summary>
    public int CurrentIndex;
    public string[] messages;
    /// <summary>
    /// True from StartPrint until OnPrintComplete; NextMessage ignores taps meanwhile.
    /// </summary>
    public bool IsWriting;
    public Strings MessageKey;
    public GameObject[] EventWalls;

    /// <summary>
    /// Set only at the end of StartEvent, so taps during the 2-second intro are ignored.
    /// </summary>
    public bool IsWork;

    void Awake () {
        foreach (var go in this.EventWalls) {
            go.SetActive (false);
        }
        this.gameObject.SetActive (false);
        // Wires the typewriter callback that clears IsWriting.
        this.Writer.OnPrintComplete = OnPrintComplete;
        this.IsWork = false;
    }

    public bool ShowMessage (Strings key) {
        this.Writer.SetText (string.Empty);
        this.IsWork = false;
        this.MessageKey = key;

        // The PlayerPrefs key is the enum member name; 1 means the event was finished before, so
        // nothing is shown and false is returned.
        if (PlayerPrefs.GetInt(MessageKey.ToString(),0) == 1) {
            return false;
        }

        GameController.Instance.Stage.CurrentFloor.CloseLight();
        Show ();
        StartCoroutine (StartEvent ());
        // The first event shown moves stage 0 to 1 and saves it.
        if (StageController.Instance.CurrentStage == 0) {
            StageController.Instance.CurrentStage = 1;
            StageController.Instance.Save (true);
        }
        return true;
    }

    /// <summary>
    /// Same seen test as ShowMessage without showing anything, but it still overwrites MessageKey.
    /// </summary>
    public bool Check(Strings key) {
        this.MessageKey = key;

        if (PlayerPrefs.GetInt(MessageKey.ToString(),0) == 1) {
            return false;
        }
        return true;
    }

    public IEnumerator StartEvent () {
        GameManager.Sound.PlaySE (Sounds.se_monitor_on);
        GameController.Instance.Stage.CurrentFloor.CloseLight();
        foreach (var go in this.EventWalls) {
            iTween.ScaleFrom (go, iTween.Hash ("y", 0, "time", 1));
            go.SetActive (true);
        }

        GameManager.Sound.PlayBGM (Musics.bgm_event, 2);

        yield return new WaitForSeconds (2);
        GameController.Instance.Stage.Elevator.Controller.gameObject.SetActive (false);
        var message = Localize.Format (this.MessageKey);
        // For example "A#end#B" gives pages "A" and "B"; text without the marker is a single page.
        this.messages = Regex.Split (message, "#end#");
        this.CurrentIndex = 0;
        this.ChangeMessage (this.messages [this.CurrentIndex]);

        this.IsWork = true;
    }

    /// <summary>
    /// Shows a text without the seen check, walls, music or IsWork, and never marks it as seen.
    /// </summary>
    public bool ShowMessage2 (Strings key) {
        this.Writer.SetText (string.Empty);
        this.MessageKey = key;

        var message = Localize.Format (key);
        Show ();
        this.messages = Regex.Split (message, "#end#");
        this.CurrentIndex = 0;
        this.ChangeMessage (this.messages [this.CurrentIndex]);
        return true;
    }

    public void ChangeMessage (string message) {
        this.Writer.StartPrint (message);
        this.IsWriting = true;
    }

    private void OnPrintComplete (Typewriter typewriter) {
        this.IsWriting = false;
    }

    public virtual void NextMessage () {
        if (!this.IsWork)
            return;

        if (!this.IsWriting) {
            this.CurrentIndex++;
            if (this.CurrentIndex >= this.messages.Length) {
                // Storing 1 here is what makes later ShowMessage calls with the same key return
                // false.
                PlayerPrefs.SetInt (this.MessageKey.ToString (), 1);
                PlayerPrefs.Save ();
                this.Hide ();
                GameManager.Sound.PlaySE (Sounds.se_monitor_off);
                IsWork = false;
            } else {
                this.ChangeMessage (this.messages [this.CurrentIndex]);
            }
        }
    }

    protected override void OnPanelHided () {
        IsWork = false;
        base.OnPanelHided ();
        foreach (var go in this.EventWalls) {
            go.SetActive (false);
        }
        GameController.Instance.Stage.CurrentFloor.OpenLight();
        
        if(StageController.Instance.CurrentStage > 5) {
            Native.GoReview ();
        }

        // Stage 1 means the first event just ended, so help is shown after a fade; any other stage
        // returns to play with the controller visible.
        if (StageController.Instance.CurrentStage == 1) {
            GameController.Instance.Stage.PlayBGM ();
            Singleton<GUIGroup>.Instance.Fade (() => {
            }, () => {
                GameController.Instance.Stage.Elevator.Help.Show ();
            });
        } else {
            GameController.Instance.Stage.PlayBGM ();
            GameManager.Sound.PlaySE (Sounds.se_ui);
            GameController.Instance.Stage.Elevator.Controller.Show ();
            GameController.Instance.Status = GameStatus.Playing;
        }

    }
}
