/*
 * Shows a modal message with either an OK button or a Yes/No pair, and reports which button was
 * pressed through Callback. The static Show creates a new dialog from the
 * GamePrefabs/MessageDialog resource each time. ShowShared reuses an instance that already exists.
 * OnButtonClick works out the pressed button by comparing GameObject names, then calls Callback
 * and hides the dialog.
 */
using System;
using UnityEngine;

public class MessageDialog : Panel
{
    /// <summary>
    /// Not cleared by the static Show, so the caller sets it on the returned dialog.
    /// </summary>
    public Action<DialogButtons> Callback;
    public tk2dTextMesh Message;

    public GameObject Yes;
    public GameObject No;
    public GameObject OK;

    public static MessageDialog Show(string message)
    {
        return Show(message, DialogButtons.OK);
    }

    public static MessageDialog Show(string message, DialogButtons button)
    {
        var gameobject = (GameObject)MonoBehaviour.Instantiate(Resources.Load("GamePrefabs/MessageDialog"));
        MessageDialog dialog = gameobject.GetComponent<MessageDialog>();

        // Only DialogButtons.OK shows the single button. Any other value shows Yes and No.
        if (button == DialogButtons.OK) {
            dialog.OK.SetActive(true);
            dialog.Yes.SetActive(false);
            dialog.No.SetActive(false);
        } else {
            dialog.OK.SetActive(false);
            dialog.Yes.SetActive(true);
            dialog.No.SetActive(true);
        }

        dialog.Message.text = message;
        // Puts the dialog at x 0 and y 0, 100 units in front of the main camera along z.
        dialog.transform.position = Vector3.forward * (Camera.main.transform.position.z + 100f);
        return dialog;
    }

    /// <summary>
    /// Sceneを跨ぎ、破棄されないパネルとして表示
    /// </summary>
    public MessageDialog ShowShared(string message, DialogButtons button)
    {
        if (button == DialogButtons.OK) {
            this.OK.SetActive(true);
            this.Yes.SetActive(false);
            this.No.SetActive(false);
        } else {
            this.OK.SetActive(false);
            this.Yes.SetActive(true);
            this.No.SetActive(true);
        }

        this.Message.text = message;
        // Clears any callback left from an earlier use of the shared instance.
        this.Callback = null;
        this.Show();
        return this;
    }

    public void OnButtonClick(Button btn)
    {
        var btnName = btn.name;
        var touched = DialogButtons.None;
        // Matching is by name, so these buttons and Background need distinct names.
        if (btnName == Yes.name) {
            touched = DialogButtons.Yes;
        } else if (btnName == No.name) {
            touched = DialogButtons.No;
        } else if (btnName == OK.name) {
            touched = DialogButtons.OK;
        } else if (btnName == Background.name) {
            // A click on the background maps to Panel, which falls through to default and leaves
            // the dialog open.
            touched = DialogButtons.Panel;
        }

        switch (touched) {
            case DialogButtons.Yes:
            case DialogButtons.No:
            case DialogButtons.OK:
                if (Callback != null) {
                    Callback(touched);
                }
                // Hides the dialog after the callback has run.
                this.Hide();
                break;
            default:
                break;
        }
    }
}
