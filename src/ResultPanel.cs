/*
 * Result screen whose buttons hand off to GameController for a restart or return to startup, or
 * open other apps or the leaderboard.
 */
using UnityEngine;

public class ResultPanel : Panel {
    public tk2dTextMesh Score;

    public void GoStartup () {
        GameController.Instance.GameInitialize ();
    }

    public void Retry () {
        GameController.Instance.GameStart ();
    }

    public void MoreGame () {
        Native.ShowEDGESApps ();
    }

    public void Ranking () {
        GameManager.Service.GameCenter.ShowLeaderboard ();
    }
}
