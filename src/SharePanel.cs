/*
 * Share screen that, each time it is shown, decodes the current floor's base64 screenshot into a
 * texture on ShareImage and tints that image with the panel's fade colour. The buttons post the
 * same localized share text through the Facebook, Twitter and LINE services, and hiding the panel
 * shows the elevator controller again.
 */
using UnityEngine;
using System;

public class SharePanel : Panel {
    public GameObject ShareImage;
    Texture2D tex;
    private string base64Image;

    protected override void OnPanelHideing () {
        base.OnPanelHideing ();
        GameController.Instance.Stage.Elevator.Controller.Show ();
    }

    protected override void OnPanelShowing () {
        base.OnPanelShowing ();

        this.base64Image = GameController.Instance.Stage.CurrentFloor.GetScreenShot ();
        // The screenshot of the previous show is released before a new one is made.
        if (this.tex != null) Destroy (this.tex);
        // LoadImage replaces the 1x1 size with the decoded image's own size.
        this.tex = new Texture2D (1, 1);
        this.tex.LoadImage (Convert.FromBase64String (this.base64Image));
        this.ShareImage.renderer.material.SetTexture ("_MainTex", this.tex);
    }

    /// <summary>
    /// Both fade directions pass their colour to _TintColor so the screenshot fades together with
    /// the panel.
    /// </summary>
    protected override void OnShowForeColorUpdate (Color color) {
        base.OnShowForeColorUpdate (color);

        this.UpdateImageColor (color);
    }

    protected override void OnHideForeColorUpdate (Color color) {
        base.OnHideForeColorUpdate (color);
        this.UpdateImageColor (color);
    }

    public void UpdateImageColor (Color color) {
        this.ShareImage.renderer.material.SetColor ("_TintColor", color);
    }

    public void Facebook () {
        // Passes a link, a caption, the localized share text and an image link.
        GameManager.Service.Facbook.PostToWall ("https://play.google.com/store/apps/details?id=com.example.number", "No.\u25a1\u25a1\u25a1\u25a1", Localize.Format (Strings.LK_SHARE, Localize.Format (Strings.LK_GOOGLEPLAY)), "https://images.example/number-icon.png");
    }

    public void Twitter () {
        TwitterService.PostToWall (Localize.Format (Strings.LK_SHARE, Localize.Format (Strings.LK_GOOGLEPLAY)));
    }

    public void Line () {
        LineService.PostToWall (Localize.Format (Strings.LK_SHARE, Localize.Format (Strings.LK_GOOGLEPLAY)));
    }
}
