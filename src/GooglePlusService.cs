/*
 * Defines the Google Play operations the game uses, including sign-in, achievements, leaderboards
 * and real-time multiplayer. Platform subclasses implement the abstract members. The two concrete
 * overloads are convenience forms built on the abstract UnlockAchievement and SignIn.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public abstract class GooglePlusService{

    public abstract void Initialize ();
	public abstract bool IsSignedIn();

    public abstract void ShowAchievements ();
	public abstract void SignOut ();
    public abstract void UnlockAchievement(string achieve_id, Action<bool> callback);
	public abstract void SignIn (Action<bool> callback);

    public void UnlockAchievement(string achieve_id)
    {
        // Passes a null callback, so implementations must handle null.
        UnlockAchievement(achieve_id, null);
    }

    /// <summary>
    /// Runs the callback at once when already signed in. Otherwise it starts a sign-in and runs the
    /// callback only if that succeeds, so after a failed sign-in it is never called.
    /// </summary>
    public void SignIn(Action callback)
    {
        if(IsSignedIn()){
            callback();
        }else{
            SignIn((s)=>{
                if(s){
                    callback();
                }
            });
        }
    }
    public abstract void LoadAchievements(Action<List<Achievement>> callback);

    public abstract void ShowLeaderboard(string leaderboardId);

    public abstract void SubmitScore(string leaderboardId, long score);

    public abstract void InitializeRealTimeMultiplayer();

    public abstract void ShowInvitation();

    public abstract void ShowPlayers(int minOpponents, int maxOpponents);

    public abstract void StartQuickGame(int minOpponents, int maxOpponents);

    public abstract void BroadcastMessage(string message, bool reliable);
    public abstract List<Participant> GetParticipants();
}
