using UnityEngine;

public class ResultPanel : Panel {
    public tk2dTextMesh Score;

    public void GoStartup () {
        GameController.Instance.GameInitialize ();
    }

    public void Retry () {
        GameController.Instance.GameStart ();
    }

    /// <summary>
    /// Empty handler; the button does nothing.
    /// </summary>
    public void MoreGame () {
    }

    public void Ranking () {
        GameManager.Service.GameCenter.ShowLeaderboard ();
    }
}
