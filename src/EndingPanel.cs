/*
 * Drives the closing sequence. StartEnding resets the panel, then a coroutine fades the screen to
 * white and back, switches on each Camera2s monitor in turn and types the first ending text.
 * NextMessage walks CurrentStep from 0 to 2: finishing the first text fades in Background2 and
 * types the second, and finishing the second fades to black and swaps in the Review object. The
 * Twitter and Title buttons both end in GotoTitle, which records the clear and rebuilds the
 * default floor behind a fade.
 */
using UnityEngine;
using System.Collections;

public class EndingPanel : EventPanel {
    public GameObject[] Cameras;
    public GameObject[] Camera2s;
    public Texture2D Texture;

    /// <summary>
    /// 0 while the first ending text runs, 1 during the second, 2 once the review is on its way; in
    /// step 2 further taps change nothing but CurrentIndex.
    /// </summary>
    public int CurrentStep;
    public GameObject Review;
    public GameObject Background2;

    /// <summary>
    /// Replaces EventPanel's hide handling, so the walls, floor light, review prompt and controller
    /// steps there are not run after the ending.
    /// </summary>
    protected override void OnPanelHided () {
        this.Status = PanelStatus.Hided;
    }

    protected override void Start () {
        base.Start ();
        this.Foreground.gameObject.SetActive (false);
        this.Review.SetActive (false);
        this.Background2.gameObject.SetActive (false);
        // Background2 starts fully transparent so StartBackground can fade it in from alpha 0.
        MeshColorAnimator.SetMeshColor (this.Background2.GetComponent<MeshFilter> (), new Color (1, 1, 1, 0));
    }

    public void StartEnding () {
        this.gameObject.SetActive (true);
        this.CurrentStep = 0;
        // CurrentIndex and the writer are cleared so a repeated ending starts from its first page.
        this.CurrentIndex = 0;
        // Taps are ignored until the first ending text has been typed out.
        this.IsWriting = true;
        this.Review.SetActive (false);
        this.Writer.SetText (string.Empty);
        MeshColorAnimator.SetMeshColor (this.Background2.GetComponent<MeshFilter> (), new Color (1, 1, 1, 0));
        this.Foreground.gameObject.SetActive (false);
        this.Background2.gameObject.SetActive (false);

        this.gameObject.SetActive (true);
        GameController.Instance.Stage.ShowEnding ();
        StartCoroutine (StartEndingCoroutine ());
    }


    private IEnumerator StartEndingCoroutine () {
        // The white fade starts 6 seconds after Stage.ShowEnding was called.
        yield return new WaitForSeconds (6f);
        Singleton<GUIGroup>.Instance.FadeSprite.color = new Color (1, 1, 1, 0);
        Singleton<GUIGroup>.Instance.FadeSprite.gameObject.SetActive (true);
        // iTween calls FadeColorUpdate on the GUIGroup object with each interpolated colour,
        // taking the fade sprite from clear to white over 2 seconds; the 2-second wait below
        // matches it.
        iTween.ValueTo (Singleton<GUIGroup>.Instance.gameObject, iTween.Hash (
            "from", new Color (1, 1, 1, 0),
            "to", Color.white,
            "onupdate", "FadeColorUpdate",
            "time", 2,
            "easetype", iTween.EaseType.linear,
            "ignoretimescale", true));
        yield return new WaitForSeconds (2f);

        // Foreground is switched on while the screen is fully white, so it appears as the white
        // fades back out.
        this.Foreground.gameObject.SetActive (true);
        iTween.ValueTo (Singleton<GUIGroup>.Instance.gameObject, iTween.Hash (
            "from",
            Color.white,
            "to",
            new Color (1, 1, 1, 0),
            "onupdate",
            "FadeColorUpdate",
            "time",
            2,
            "easetype",
            iTween.EaseType.linear,
            "ignoretimescale",
            true));

        GameManager.Sound.PlayBGM (Musics.bgm_event, 2);
        yield return new WaitForSeconds (2f);
        Singleton<GUIGroup>.Instance.FadeSprite.gameObject.SetActive (false);
        foreach (var go in Camera2s) {
            // Each monitor is flattened to height 0, given the ending texture and stretched to y
            // 184 in 0.3 s; the wait makes them switch on one after another, so three entries take
            // 0.9 s.
            go.transform.localScale = new Vector3 (go.transform.localScale.x, 0, 1);
            go.renderer.material.SetTexture ("_MainTex", Texture);
            iTween.ScaleTo (go, iTween.Hash ("y", 184, "time", 0.3));
            GameManager.Sound.PlaySE (Sounds.se_monitor_on);
            yield return new WaitForSeconds (0.3f);
        }

        yield return new WaitForSeconds (2f);
        // Typing the first text keeps IsWriting true until the writer reports the print complete,
        // which is when taps start to count.
        ShowMessage2 (Strings.LK_ENDING_1);
    }

    /// <summary>
    /// Unlike the base version there is no IsWork check, since ShowMessage2 never sets IsWork; only
    /// IsWriting gates taps here.
    /// </summary>
    public override void NextMessage () {
        if (!this.IsWriting) {
            this.CurrentIndex++;
            if (this.CurrentIndex >= this.messages.Length) {
                if (this.CurrentStep == 0) {
                    this.CurrentStep = 1;
                    // Blocks taps during the 3-second background fade until the second text has
                    // been printed.
                    this.IsWriting = true;
                    StartCoroutine (StartBackground ());
                } else if (this.CurrentStep == 1) {
                    Singleton<GUIGroup>.Instance.FadeSprite.gameObject.SetActive (true);
                    // Fades to opaque black over 2 s; ShowReview waits 3 s, so the panel swap
                    // happens under a fully black screen.
                    iTween.ValueTo (Singleton<GUIGroup>.Instance.gameObject, iTween.Hash (
                        "from", new Color (0, 0, 0, 0),
                        "to", new Color (0, 0, 0, 1),
                        "onupdate", "FadeColorUpdate",
                        "time", 2,
                        "easetype", iTween.EaseType.linear,
                        "ignoretimescale", true));

                    StartCoroutine (ShowReview ());
                    this.CurrentStep = 2;
                }
            } else {
                this.ChangeMessage (this.messages [this.CurrentIndex]);
            }
        }
    }

    IEnumerator ShowReview () {
        yield return new WaitForSeconds (3f);
        // The fade sprite is removed only once the review is ready, revealing it at once.
        Singleton<GUIGroup>.Instance.FadeSprite.gameObject.SetActive (false);
        this.Foreground.gameObject.SetActive (false);
        this.Review.SetActive (true);
    }

    IEnumerator StartBackground () {
        this.Writer.SetText (string.Empty);
        this.Background2.gameObject.SetActive (true);

        // Fades the mesh colour from clear to white over 3 seconds, matched by the wait below.
        ObjectExtends.ColorTo (this.Background2.GetComponent<MeshFilter> (), new Color (1, 1, 1, 0), Color.white, 3);

        yield return new WaitForSeconds (3f);
        this.CurrentIndex = 0;
        ShowMessage2 (Strings.LK_ENDING_2);
    }

    public void Twitter () {
        // Posts the localized ending share text with the store label inserted, then goes to the
        // title as Title does.
        TwitterService.PostToWall (Localize.Format (Strings.LK_SHARE_ENDING, Localize.Format (Strings.LK_GOOGLEPLAY)));
        GotoTitle ();
    }

    public void Title () {
        GotoTitle ();
    }

    public void GotoTitle () {
        // IsCleared gates the one-time PostCleared call; GameCleared is set on every visit and is
        // the flag StartupPanel.ResetGame keeps across a reset.
        if (PlayerPrefs.GetInt ("IsCleared") == 0) {
            PlayerPrefs.SetInt ("IsCleared", 1);
            PlayerPrefs.Save ();
            Singleton<NumberService>.Instance.PostCleared ();
        }

        PlayerPrefs.SetInt ("GameCleared", 1);
        PlayerPrefs.Save ();
        // Inside the fade callback the elevator camera, panels and position are reset and the
        // default floor rebuilt before Startup is shown, so the title appears on a fresh stage.
        Singleton<GUIGroup>.Instance.Fade (() => {
            this.Hide ();

            GameController.Instance.Stage.Elevator._camera.transform.rotation = Quaternion.identity;
            GameController.Instance.Stage.Elevator.CloseAllPanel ();
            GameController.Instance.Stage.Elevator.transform.localPosition = Vector3.zero;
            GameController.Instance.Stage.CreateDefaultFloor ();
            GameController.Instance.Stage.Elevator.Startup.Show ();
            GameController.Instance.Stage.PlayBGM ();
        });
    }
}
