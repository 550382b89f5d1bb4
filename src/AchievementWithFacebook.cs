/*
 * Achievement service that sends sign-in and session checks to the Facebook service on
 * GameManager.Service. Showing and unlocking achievements do nothing.
 */
using System.Collections.Generic;
using System;

public class AchievementWithFacebook : AchievementService
{
    public override void ShowAchievements()
    {
    }

    public override void UnlockAchievement( string achieve_id, double progress )
    {
    }

    public override bool IsSignedIn()
    {
        return GameManager.Service.Facbook.IsValidSession();
    }

    public override void SignIn( Action<bool> callback )
    {
        GameManager.Service.Facbook.Login( callback );
    }

    /// <summary>
    /// The callback is never invoked, so a caller waiting for the list gets no reply at all.
    /// </summary>
    public override void LoadAchievements( Action<List<Achievement>> callback )
    {
        // 未対応
    }
}
