/*
 * Abstract achievement backend: showing achievements, unlocking one with a progress value,
 * checking and starting sign-in, and loading the list through a callback.
 */
using System.Collections.Generic;
using System;

public abstract class AchievementService
{
    public abstract void ShowAchievements();

    public abstract void UnlockAchievement( string achieve_id, double progress );

    public abstract bool IsSignedIn();

    public abstract void SignIn( Action<bool> callback );

    public abstract void LoadAchievements( Action<List<Achievement>> callback );
}
