/*
 * Implements GameCenterService for Android with no effect: every action returns at once, and the
 * service reports Game Center as unavailable.
 */
using UnityEngine;
using LitJson;
using System;

public class GameCenterServiceForAndroid : GameCenterService
{
    public GameCenterServiceForAndroid() { }

    /// <summary>
    /// The callback is never invoked, so a caller waiting on it never continues.
    /// </summary>
    public override void Initialize(Action<bool> callback)
    {
    }
    
    public override void Synchronize()
    {
    }

    public override void ReportScore(string identifier, long score)
    {
    }

    public override void ReportAchievement(string identifier, double percentComplete, Action<AchievementStatus> callback)
    {
    }

    public override void ShowLeaderboard()
    {
    }

    public override void ShowLeaderboard(string leaderboardId)
    {
    }

    public override void ShowAchievements()
    {
    }

    public override void ResetAchievements()
    {
    }

    public override string LocalPlayerId()
    {
        // Returns a fixed message instead of a player id, so callers must not treat it as an
        // identifier.
        return "Android is not support GameCenter";
    }

    public override bool IsInternetAvailable
    {
        get
        {
            // Always true; no network check is made.
            return true;
        }
    }

    public override bool IsGameCenterAvailable
    {
        get
        {
            return false;
        }
    }
}
