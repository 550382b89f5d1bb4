/*
 * Abstract leaderboard and achievement backend. Initialize reports success through a callback.
 * Scores and achievement percentages are reported by identifier, and achievement reports answer
 * with an AchievementStatus. It also shows leaderboards and achievements, resets achievements, and
 * exposes the local player id and availability flags.
 */
using System;

public abstract class GameCenterService
{
    public abstract void Initialize(Action<bool> callback);

    public abstract void Synchronize();

    public abstract void ReportScore(string identifier, long score);

    public abstract void ReportAchievement(string identifier, double percentComplete, Action<AchievementStatus> callback);

    public abstract void ShowLeaderboard();

    public abstract void ShowLeaderboard(string leaderboardId);

    public abstract void ShowAchievements();

    public abstract void ResetAchievements();

    public abstract string LocalPlayerId();

    public abstract bool IsInternetAvailable { get; }

    public abstract bool IsGameCenterAvailable { get; }
}
