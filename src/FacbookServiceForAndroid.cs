/*
 * Forwards each Facebook service call to static methods of one Java class through
 * AndroidJavaClass. Initialize must run first, because every call uses the static native class it
 * sets. Calls that return data get a JSON string back and pass it through Answer, which parses it
 * with LitJson and builds the callback's result. Calls returning a bool hand it straight to the
 * optional callback. The remaining calls send their arguments and return nothing.
 */
using UnityEngine;
using System;
using LitJson;
using System.Collections.Generic;

/// <summary>
/// Calls the Facebook plug-in; results are the plug-in's JSON answers, and no answer fails.
/// </summary>
public class FacbookServiceForAndroid : FacbookService
{
	/// <summary>
	/// Shared by all instances and null until Initialize runs; any call before then throws
	/// NullReferenceException.
	/// </summary>
	static AndroidJavaClass native;

	public override void Initialize ()
	{
		// Binds to the Java class by its fully qualified name.
		native = new AndroidJavaClass ("jp.tortatra.services.social.facebook.FacebookNative");
	}

	/// <summary>
	/// The plug-in call runs before Answer does, so it happens even when the callback is null.
	/// Answer then skips only the parsing.
	/// </summary>
	static void Answer<T> (string json, Action<T, FacebookOperationResult> callback) where T : new()
	{
		if (callback == null) {
			return;
		}
		if (string.IsNullOrEmpty (json)) {
			// A null or empty answer gives a default-constructed T, such as an empty list, with a
			// failed result.
			callback (new T (), new FacebookOperationResult (false));
		} else {
			// A non-empty answer is parsed into T with a successful result. Malformed JSON throws
			// from JsonMapper here.
			callback (JsonMapper.ToObject<T> (json), new FacebookOperationResult (true));
		}
	}

	public override void GetMe (Action<FacebookUserData, FacebookOperationResult> callback)
	{
		Answer (native.CallStatic<string> ("getMe"), callback);
	}

	public override void GetFriends (bool requestMe, Action<List<FacebookUserData>, FacebookOperationResult> callback)
	{
		Answer (native.CallStatic<string> ("getFriends", requestMe), callback);
	}

	public override void GetFriends (bool appUser, bool requestMe, Action<List<FacebookUserData>, FacebookOperationResult> callback)
	{
		// Both GetFriends overloads call "getFriends"; the plug-in tells them apart by argument
		// count.
		Answer (native.CallStatic<string> ("getFriends", appUser, requestMe), callback);
	}

	public override void GetUsers (string[] uids, Action<List<FacebookUserData>, FacebookOperationResult> callback)
	{
		Answer (native.CallStatic<string> ("getUsers", FormatIDs (uids)), callback);
	}

	public override void PostToWall (string link_url, string title, string description, string picture_url)
	{
		native.CallStatic ("postToWall", link_url, title, description, picture_url);
	}

	public override void PostToWall (string message, string link_url, string title, string caption, string description, string picture_url)
	{
		native.CallStatic ("postToWall", message, link_url, title, caption, description, picture_url);
	}

	public override void GetFriendScores (bool requestMyScore, Action<List<FacebookUserScoreData>, FacebookOperationResult> callback)
	{
		Answer (native.CallStatic<string> ("getFriendScores", requestMyScore), callback);
	}

	public override void GetMyScore (Action<FacebookUserScoreData, FacebookOperationResult> callback)
	{
		Answer (native.CallStatic<string> ("getMyScore"), callback);
	}

	public override void GetUserScores (string[] uids, bool requestMyScore, Action<List<FacebookUserScoreData>, FacebookOperationResult> callback)
	{
		Answer (native.CallStatic<string> ("getUserScores", FormatIDs (uids), requestMyScore), callback);
	}

	public override void PostScore (uint score)
	{
		// The uint is cast to int unchecked, so scores above int.MaxValue wrap negative:
		// 3,000,000,000 arrives as -1,294,967,296.
		native.CallStatic ("postScore", (int)score);
	}

	public override void PostScore (uint score, Action<bool> callback)
	{
		// The bool comes back from the call itself, so the callback runs at once on the calling
		// thread.
		var result = native.CallStatic<bool> ("postScore", (int)score);
		if (callback != null) {
			callback (result);
		}
	}

	public override void GetAppRequests (string id, string sender_uid, Action<List<FacebookAppRequestData>, FacebookOperationResult> callback)
	{
		Answer (native.CallStatic<string> ("getAppRequests", id, sender_uid), callback);
	}

	public override void DeleteAppRequest (string id)
	{
		native.CallStatic ("deleteAppRequest", id);
	}

	public override void DeleteAppRequest (string id, Action<bool> callback)
	{
		var result = native.CallStatic<bool> ("deleteAppRequest", id);
		if (callback != null) {
			callback (result);
		}
	}

	public override void PostAppRequest (object data)
	{
		native.CallStatic ("postAppRequest", Convert.ToString (data));
	}

	public override void PostAppRequest (string[] uids, string title, string message, object data, bool frictionless)
	{
		native.CallStatic ("postAppRequest", FormatIDs (uids), title, message, Convert.ToString (data), frictionless);
	}

	public override void PostPhoto (string message, Texture2D texture)
	{
		// The texture is encoded as PNG, then Base64, so it crosses as one string.
		native.CallStatic ("postPhoto", message, Convert.ToBase64String (texture.EncodeToPNG ()));
	}

	public override void Login (string[] permissions, Action<bool> callback)
	{
		var result = native.CallStatic<bool> ("login", FormatIDs (permissions));
		if (callback != null) {
			callback (result);
		}
	}

	public override void Login (string[] permissions, Action<FacebookUserData, FacebookOperationResult> callback)
	{
		// Same "login" call as the bool overload, but its answer is read as JSON user data.
		Answer (native.CallStatic<string> ("login", FormatIDs (permissions)), callback);
	}

	public override void Logout ()
	{
		native.CallStatic ("logout");
	}

	public override string GetAccessToken ()
	{
		return native.CallStatic<string> ("getAccessToken");
	}

	public override bool IsValidSession ()
	{
		return native.CallStatic<bool> ("isVaildSession");
	}
}
