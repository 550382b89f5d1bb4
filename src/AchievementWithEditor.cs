/*
 * Achievement service that does nothing. Every call is ignored, loading and sign-in never invoke
 * their callbacks, and the player always counts as signed out.
 */
using System.Collections.Generic;
using System;

public class AchievementWithEditor : AchievementService
{
    public override void ShowAchievements()
    {
    }

    public override void UnlockAchievement( string achieve_id, double progress )
    {
    }

    public override bool IsSignedIn()
    {
        return false;
    }

    public override void SignIn( Action<bool> callback )
    {
    }

    public override void LoadAchievements( Action<List<Achievement>> callback )
    {
    }
}
