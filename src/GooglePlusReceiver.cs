using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System;

public class GooglePlusReceiver : MonoBehaviour
{
    static Action<List<Achievement>> LoadAchievementsCallback;
    static Action<bool> LoginCalback;
    static Action<bool> mUnLockAchievementCalback;

    static Action<bool> SubmitScore;
    static Action<RealTimeMessage> ReceiveMessage;
    static Action< List<Participant> > RealTimeMultiplayStart;
	
    public static void RegistLoadAchievementsCallback(Action<List<Achievement>> callback){
        LoadAchievementsCallback = callback;
    }

    public static void RegistLoginCalback(Action<bool> callback){
        LoginCalback = callback;
    }

    public static void RegistUnLockAchievementCalback(Action<bool> callback) {
        mUnLockAchievementCalback = callback;
    }

    public static void RegistSubmitScoreCalback(Action<bool> callback) {
        SubmitScore = callback;
    }

    public static void RegistReceiveMessageCalback(Action<RealTimeMessage> callback){
        ReceiveMessage = callback;
    }
    public static void RegistRealTimeMultiplayStartCalback(Action< List<Participant> > callback){
        RealTimeMultiplayStart = callback;
    }
    

    public void OnSignInFailed()
    {
        if (LoginCalback != null)
        {
            LoginCalback(false);
        }
    }

    public void OnSignInSucceeded()
    {
        if (LoginCalback != null)
        {
            LoginCalback(true);
        }
    }

    public void OnScoreSumittedCompleted(){
        if(SubmitScore != null){
            SubmitScore(true);
        }
    }
    public void OnScoreSumittedFailed(string param){
        if(SubmitScore != null){
            SubmitScore(false);
        }
    }

    public void OnAchievementsLoaded(string param)
    {
        if (LoadAchievementsCallback != null)
        {
            LoadAchievementsCallback(JsonMapper.ToObject<List<Achievement>>(param));
        }
    }

    void OnUnlockAchievementCompleted(string param)
    {
        if (mUnLockAchievementCalback != null)
        {
            mUnLockAchievementCalback(true);
        }
    }

    void OnUnlockAchievementFailed(string param)
    {
        if (mUnLockAchievementCalback != null)
        {
            mUnLockAchievementCalback(false);
        }
    }

    void OnRealTimeMessageReceived(string param)
    {
        if (ReceiveMessage != null)
        {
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
