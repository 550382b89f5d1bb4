/*
 * Achievement service that forwards every call to the GooglePlus service on GameManager.Service
 * and passes callbacks through unchanged, so results come back on whatever schedule that service
 * uses.
 */
using System.Collections.Generic;
using System;

public class AchievementWithGooglePlus : AchievementService
{
    public override void ShowAchievements()
    {
        GameManager.Service.GooglePlus.ShowAchievements();
    }

    /// <summary>
    /// Only the ID is forwarded and progress is dropped, so a partial value such as 0.5 is treated
    /// like any other unlock call.
    /// </summary>
    public override void UnlockAchievement( string achieve_id, double progress )
    {
        GameManager.Service.GooglePlus.UnlockAchievement( achieve_id );
    }

    public override bool IsSignedIn()
    {
        return GameManager.Service.GooglePlus.IsSignedIn();
    }

    public override void SignIn( Action<bool> callback )
    {
        GameManager.Service.GooglePlus.SignIn( callback );
    }

    public override void LoadAchievements( Action<List<Achievement>> callback )
    {
        GameManager.Service.GooglePlus.LoadAchievements( callback );
    }
}
