/*
 * Title screen. It shows Start, Continue or Restart from the saved stage, forwards buttons to the
 * stage coroutines, and handles a confirmed new game by wiping PlayerPrefs except coins and the
 * game-cleared flag. Up and Down change the Numbers values while the game is playing or
 * initializing, and each frame shows the video-ad button with a double-reward badge in bonus
 * hours. Clicks that hit the UI layer end Update before base.Update runs.
 */
using System.Collections.Generic;
using System.Collections;
using System;

using UnityEngine;
using UnityEngine.Advertisements;

public class StartupPanel : Panel {
    /// <summary>
    /// Number components whose values ClearPassword resets and whose hints StopHint ends.
    /// </summary>
    public List<Number> Numbers;
    public LayerMask UILayerMask;
    public ClearedPanel Cleared;

    public GameObject StartButton;
    public GameObject ContinueButton;
    public GameObject ReStartButton;

    public GameObject UnityAdsButton;
    public GameObject UntiyAdsX1;
    public GameObject UntiyAdsX2;

    void Awake () {

    }

    public void ClearPassword () {
        foreach (var number in Numbers) {
            number.Reset ();
        }
    }

    protected override void OnPanelShowing () {
        base.OnPanelShowing ();

        // Stage 1 shows only Start, any stage above 1 shows Continue and Restart, and stage 0
        // hides all three; the null checks let a panel omit any of these buttons.
        if (this.StartButton != null)
            this.StartButton.SetActive (StageController.Instance.CurrentStage == 1);

        if (this.ContinueButton != null)
            this.ContinueButton.SetActive (StageController.Instance.CurrentStage > 1);

        if (this.ReStartButton != null)
            this.ReStartButton.SetActive (StageController.Instance.CurrentStage > 1);

        if (Cleared != null)
            Cleared.Show ();
    }

    protected override void OnPanelHideing () {
        base.OnPanelHideing ();

        if (Cleared != null)
            Cleared.Hide ();
    }

    protected override void Start () {
        base.Start ();

        // Same visibility rule as OnPanelShowing, applied once when the panel starts.
        if (this.StartButton != null)
            this.StartButton.SetActive (StageController.Instance.CurrentStage == 1);

        if (this.ContinueButton != null)
            this.ContinueButton.SetActive (StageController.Instance.CurrentStage > 1);

        if (this.ReStartButton != null)
            this.ReStartButton.SetActive (StageController.Instance.CurrentStage > 1);
    }

    public void ShowStartup () {
        GameController.Instance.Stage.StartCoroutine (GameController.Instance.Stage.GameBackToTitle ());
    }

    /// <summary>
    /// Hides, waits 0.4 s, runs fun, then re-enables the foreground and shows the panel again.
    /// </summary>
    public IEnumerator ChangePanel (Action fun) {
        this.Hide ();
        yield return new WaitForSeconds (0.4f);

        fun ();
        this.Foreground.gameObject.SetActive (true);
 
        this.Show ();
    }

    /// <summary>
    /// Start and Continue share one path.
    /// </summary>
    public void GameStart () {
        this.GameContinue ();
    }

    public void Help () {
        GameController.Instance.Stage.Elevator.Startup.Hide ();
        GameController.Instance.Stage.Elevator.Help.Show();
    }

    public void GameContinue () {
        Singleton<GUIGroup>.Instance.Advertisment.gameObject.SetActive (false);
         GameController.Instance.Stage.StartCoroutine (GameController.Instance.Stage.GameContinue ());
     }

    public void StopHint() {
        foreach(var number in this.Numbers) {
            number.EndHint();
        }
    }

    public void GameRestart () {
        // Only Yes continues; the reset runs inside the fade callback, with hints stopped and
        // numbers cleared before ResetGame and Start2.
        var messagebox = GameController.Instance.Stage.Elevator.MessageBox.ShowShared (Localize.Format (Strings.LK_START_NEW_GAME), DialogButtons.YesNo);
        messagebox.Callback = (button) => {
            if (button == DialogButtons.Yes) {
                Singleton<GUIGroup>.Instance.Fade (() => {
                    Singleton<GUIGroup>.Instance.Advertisment.SetActive (false);
                    StopHint();
                    ClearPassword ();
                    ResetGame ();
                    GameController.Instance.Start2 ();
                });
            }
        };
    }

    public void ResetGame () {
        var coin = PlayerDatas.Instance.Coin;  //CoinだけはResetしない
        // GameCleared is read before DeleteAll and written back so it survives the reset;
        // IsCleared is not kept, so the next GotoTitle posts the clear again.
        var gameCleared = PlayerPrefs.GetInt("GameCleared");
        PlayerPrefs.DeleteAll ();
        PlayerPrefs.SetInt ("GameCleared", gameCleared);
        PlayerDatas.Instance.Coin = coin;
        // The kept coin is saved after DeleteAll and before the Load calls below.
        PlayerDatas.Instance.Save (true);
        this.gameObject.SetActive (false);
        StageController.Instance.Load ();
        PlayerDatas.Instance.Load ();
        GameController.Instance.Stage.CreateDefaultFloor ();
    }

    protected override void Update () {
        if (Input.GetMouseButtonDown (0)) {
            Ray ray = GameManager.Display.UICamera.ScreenPointToRay (Input.mousePosition);
            RaycastHit hit;

            // A click that hits anything on UILayerMask returns before base.Update and the
            // ad-button refresh.
            if (Physics.Raycast (ray, out hit, float.MaxValue, this.UILayerMask)) {
                return;
            }
        }

        base.Update ();

        if (UnityAdsButton != null) {
            // The ad button appears only when GameController.Movie is 1; the X2 and X1 badges show
            // whether a finished video pays double right now.
            UnityAdsButton.SetActive (GameController.Instance.Movie == 1);
            var isBonusTime = IsBonusTime ();
            UntiyAdsX2.SetActive (isBonusTime);
            UntiyAdsX1.SetActive (!isBonusTime);
        }
    }

    public bool IsBonusTime () {
        // Local hours 12-13, 18-19 and 23 count as bonus; for example 13:59 has hour 13 and is
        // bonus, while 14:00 is not. Hour never exceeds 23, so the last range matches only 23.
        var hour = DateTime.Now.Hour;
        if(hour >= 12 && hour <= 13) {
            return true;
        }

        if(hour >= 18 && hour <= 19) {
            return true;
        }
        
        if(hour >= 23 && hour <= 24) {
            return true;
        }

        return false;
    }

    public void Up (Button button) {
        this.NumberChange (button.Tag.GetComponent<Number>(), 1);
    }

    public void Down (Button button) {
        this.NumberChange (button.Tag.GetComponent<Number>(), -1);
    }

    public virtual void NumberChange (Number number, int seed) {
        // Presses outside the Playing and Initialize states are ignored; otherwise seed is +1 from
        // Up or -1 from Down and is added to the current value, with any range handling left to
        // SetNumber.
        if (GameController.Instance.Status != GameStatus.Playing && GameController.Instance.Status != GameStatus.Initialize)
            return;

        number.SetNumber (number.GetNumber () + seed);
    }

    /// <summary>
    /// Only a fully watched video pays: 6 coins in the IsBonusTime hours, else the coin3 purchase; then
    /// the movie count resets.
    /// </summary>
    public void UnityAds () {
        ShowOptions options = new ShowOptions ();
        options.resultCallback = (result) => {
            if (result == ShowResult.Finished) {
                if (IsBonusTime ()) {
                    Singleton<PurchaseManager>.Instance.AddCoin (6); // 倍!!
                } else {
                    Singleton<PurchaseManager>.Instance.OnPurchaseCompleted (PurchaseItems.coin3);
                }
                GameController.Instance.SetMovieCount(0);
            }
            // Every result, including skipped or failed shows, is logged.
            Debug.Log (result.ToString ());
        };
        Advertisement.Show (null, options);
    }
}
