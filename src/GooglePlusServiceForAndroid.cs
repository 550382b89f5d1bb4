/*
 * Implements GooglePlusService on Android by calling static methods of one Java class through
 * AndroidJavaClass. Initialize must run first, because every other method uses the static native
 * field and would throw a NullReferenceException while it is null. Calls with results that arrive
 * later, such as sign-in, achievement loading and unlocking, register their callback with
 * GooglePlusReceiver, which invokes it when the native side reports back. GetParticipants is the
 * only call here that returns data directly, as a JSON string.
 */
using UnityEngine;
using System;
using LitJson;
using System.Collections.Generic;

[Serializable]
public class GooglePlusServiceForAndroid : GooglePlusService
{
		//Javaのクラスを取得
		static AndroidJavaClass native;
		//Javaのクラスを取得
		public override void Initialize ()
		{
				// Every call creates a new handle and replaces the static one; all instances of
				// this class share it.
				native = new AndroidJavaClass ("jp.tortatra.services.social.google.GooglePlusNative");
		}
		
		public override void ShowAchievements ()
		{
				//Javaのstaticなメソッドを呼び出す
				native.CallStatic ("showAchievements");
		}

		public override void UnlockAchievement (string achieve_id, Action<bool> callback){
	
				//Javaのstaticなメソッドを呼び出す
				native.CallStatic ("unlockAchievement", achieve_id);	
		
				// The callback is registered after the native call. A null callback leaves the
				// earlier registration in place, and that callback receives this unlock's result.
				if (callback != null) {
						GooglePlusReceiver.RegistUnLockAchievementCallback (callback);
				}
		}


		public override void SignOut ()
		{
				native.CallStatic ("signOut");
		}

		public override bool IsSignedIn ()
		{
				return native.CallStatic <bool> ("isSignedIn");
		}

		//GooglePlusの認証
		public override void SignIn (Action<bool> callback)
		{
				// Registered before signIn starts, so the receiver already holds the callback when
				// the result comes back.
				GooglePlusReceiver.RegistLoginCallback (callback);
				native.CallStatic ("signIn");
		}

	public override void LoadAchievements (Action<List<Achievement>> callback)
	{
		GooglePlusReceiver.RegistLoadAchievementsCallback (callback);
		native.CallStatic ("loadAchievements");
	}

	public override void ShowLeaderboard(string leaderboardId)
	{
		native.CallStatic ("showLeaderboard", leaderboardId);
	}

	public override void SubmitScore (string leaderboardId, long score)
	{
		// The long score is passed to Java as a long.
		native.CallStatic ("submitScore", leaderboardId, score);
	}

	public override void InitializeRealTimeMultiplayer()
	{
		native.CallStatic ("initializeRealTimeMultiplayer");
	}

	public override void ShowInvitation(){
		native.CallStatic ("showInvitation");
	}

	public override void ShowPlayers(int minOpponents, int maxOpponents){
		native.CallStatic ("showPlayers", minOpponents, maxOpponents);
	}

	public override void StartQuickGame(int minOpponents, int maxOpponents){
		native.CallStatic ("startQuickGame", minOpponents, maxOpponents);
	}

	public override void BroadcastMessage(string message, bool reliable){
		native.CallStatic ("broadcastMessage", message, reliable);
	}

	public override List<Participant> GetParticipants(){
		string result = native.CallStatic<string>("getParticipants");
		// A null or empty reply returns null instead of an empty list. Otherwise the JSON is
		// parsed, and a parse error propagates to the caller.
		if (!string.IsNullOrEmpty (result)) {
			return JsonMapper.ToObject<List<Participant>>(result);
		}
		return null;
	}
}
