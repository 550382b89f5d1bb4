/*
 * Forwards the results of native Google Play calls to C# callbacks registered through the static
 * Regist methods. Each kind of result has one static slot, so registering again replaces the
 * earlier callback. A callback is not cleared after it fires, and stays in place for later events.
 * The handler methods take the result as a string. Achievement lists, real-time messages and
 * participant lists arrive as JSON and are read with LitJson.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System;

public class GooglePlusReceiver : MonoBehaviour
{
    /// <summary>
    /// Null until registered; every handler checks for null, so events that arrive with no callback
    /// are dropped.
    /// </summary>
    static Action<List<Achievement>> LoadAchievementsCallback;
    static Action<bool> LoginCallback;
    static Action<bool> mUnLockAchievementCallback;

    static Action<bool> SubmitScore;
    static Action<RealTimeMessage> ReceiveMessage;
    static Action< List<Participant> > RealTimeMultiplayStart;
	
    public static void RegistLoadAchievementsCallback(Action<List<Achievement>> callback){
        LoadAchievementsCallback = callback;
    }

    public static void RegistLoginCallback(Action<bool> callback){
        LoginCallback = callback;
    }

    public static void RegistUnLockAchievementCallback(Action<bool> callback) {
        mUnLockAchievementCallback = callback;
    }

    public static void RegistSubmitScoreCallback(Action<bool> callback) {
        SubmitScore = callback;
    }

    public static void RegistReceiveMessageCallback(Action<RealTimeMessage> callback){
        ReceiveMessage = callback;
    }
    public static void RegistRealTimeMultiplayStartCallback(Action< List<Participant> > callback){
        RealTimeMultiplayStart = callback;
    }
    

    public void OnSignInFailed()
    {
        if (LoginCallback != null)
        {
            LoginCallback(false);
        }
    }

    public void OnSignInSucceeded()
    {
        if (LoginCallback != null)
        {
            LoginCallback(true);
        }
    }

    public void OnScoreSumittedCompleted(){
        if(SubmitScore != null){
            SubmitScore(true);
        }
    }
    /// <summary>
    /// The failure text in param is ignored; the callback only receives false.
    /// </summary>
    public void OnScoreSumittedFailed(string param){
        if(SubmitScore != null){
            SubmitScore(false);
        }
    }

    public void OnAchievementsLoaded(string param)
    {
        if (LoadAchievementsCallback != null)
        {
            // Parse errors are not caught here, so malformed JSON throws before the callback runs.
            LoadAchievementsCallback(JsonMapper.ToObject<List<Achievement>>(param));
        }
    }

    /// <summary>
    /// param is not read; success or failure is signalled only by which of these two handlers runs.
    /// </summary>
    void OnUnlockAchievementCompleted(string param)
    {
        if (mUnLockAchievementCallback != null)
        {
            mUnLockAchievementCallback(true);
        }
    }

    void OnUnlockAchievementFailed(string param)
    {
        if (mUnLockAchievementCallback != null)
        {
            mUnLockAchievementCallback(false);
        }
    }

    void OnRealTimeMessageReceived(string param)
    {
        if (ReceiveMessage != null)
        {
            // If parsing fails, message stays null and the callback is still called with null, so
            // receivers must accept a null message.
            RealTimeMessage message = null;
            try
            {
                message = JsonMapper.ToObject<RealTimeMessage>(param);
            }
            catch (Exception e){

            }
            ReceiveMessage(message);
        }
    }

    void OnRealTimeMultiplayStart(string param)
    {
        if (RealTimeMultiplayStart != null)
        {
            // As with messages, a failed parse passes null to the callback instead of skipping it.
            List<Participant> participants = null;
            try
            {
                participants = JsonMapper.ToObject<List<Participant>>(param);
            }
            catch (Exception e)
            {
            }
            RealTimeMultiplayStart(participants);
        }
    }
}
