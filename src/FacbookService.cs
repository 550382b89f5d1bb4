/*
 * Abstract base for a Facebook client. Subclasses implement the platform calls: login, profile,
 * friends, scores, app requests, and wall and photo posts. This class adds convenience overloads
 * that fill in default arguments and forward to those abstract versions. Most operations report
 * back asynchronously through a callback that takes a bool or a FacebookOperationResult.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public abstract class FacbookService
{
    /// <summary>
    /// Starts as an empty instance, so it is non-null from construction onward.
    /// </summary>
    public FacebookUserData Profile = new FacebookUserData();

    protected FacbookService()
    {
    }

    public abstract void Initialize();

    public abstract void GetMe( Action<FacebookUserData, FacebookOperationResult> callback );

    /// <summary>
    /// Defaults requestMe to false.
    /// </summary>
    public void GetFriends( Action<List<FacebookUserData>, FacebookOperationResult> callback )
    {
        this.GetFriends( false, callback );
    }

    public abstract void GetFriends( bool requestMe, Action<List<FacebookUserData>, FacebookOperationResult> callback );

    public abstract void GetFriends( bool appUser, bool requestMe, Action<List<FacebookUserData>, FacebookOperationResult> callback );

    public abstract void GetUsers( string[] uids, Action<List<FacebookUserData>, FacebookOperationResult> callback );

    public abstract void PostToWall( string link_url, string title, string description, string picture_url );

    public abstract void PostToWall( string message, string link_url, string title, string caption, string description, string picture_url );

    /// <summary>
    /// Defaults requestMyScore to true, the opposite of the GetFriends default for requestMe.
    /// </summary>
    public void GetFriendScores( Action<List<FacebookUserScoreData>, FacebookOperationResult> callback )
    {
        this.GetFriendScores( true, callback );
    }

    public abstract void GetFriendScores( bool requestMyScore, Action<List<FacebookUserScoreData>, FacebookOperationResult> callback );

    public abstract void GetMyScore( Action<FacebookUserScoreData, FacebookOperationResult> callback );

    public abstract void GetUserScores( string[] uids, bool requestMyScore, Action<List<FacebookUserScoreData>, FacebookOperationResult> callback );

    public abstract void PostScore( uint score );

    public abstract void PostScore( uint score, Action<bool> callback );

    /// <summary>
    /// The shorter overloads pass null for a missing id and sender_uid. What a null filter means is
    /// left to the subclass.
    /// </summary>
    public void GetAppRequests( Action<List<FacebookAppRequestData>, FacebookOperationResult> callback )
    {
        this.GetAppRequests( null, callback );
    }

    public void GetAppRequests( string id, Action<List<FacebookAppRequestData>, FacebookOperationResult> callback )
    {
        this.GetAppRequests( id, null, callback );
    }

    public abstract void GetAppRequests( string id, string sender_uid, Action<List<FacebookAppRequestData>, FacebookOperationResult> callback );

    public abstract void DeleteAppRequest( string id );

    public abstract void DeleteAppRequest( string id, Action<bool> callback );

    /// <summary>
    /// Passes an empty title, then goes through the two-argument overload. That ends in the full
    /// call with null uids, null data and frictionless false.
    /// </summary>
    public void PostAppRequest( string message )
    {
        this.PostAppRequest( string.Empty, message );
    }

    public void PostAppRequest( string title, string message )
    {
        // Null uids; what a missing recipient list does is up to the subclass.
        this.PostAppRequest( null, title, message, null, false );
    }

    public void PostAppRequest( string[] uids, string title, string message )
    {
        // Null data goes through the four-argument overload, which also sets frictionless to
        // false.
        this.PostAppRequest( uids, title, message, null );
    }

    public void PostAppRequest( string[] uids, string title, string message, bool frictionless )
    {
        this.PostAppRequest( uids, title, message, null, frictionless );
    }

    public void PostAppRequest( string[] uids, string message )
    {
        // Message-only overloads pass a null title, as distinct from the empty title used when
        // neither uids nor title are given.
        this.PostAppRequest( uids, null, message, null );
    }

    public void PostAppRequest( string[] uids, string message, bool frictionless )
    {
        this.PostAppRequest( uids, null, message, null, frictionless );
    }

    public void PostAppRequest( string[] uids, string message, object data )
    {
        // Frictionless defaults to false whenever it is not given.
        this.PostAppRequest( uids, null, message, data, false );
    }

    public void PostAppRequest( string[] uids, string message, object data, bool frictionless )
    {
        this.PostAppRequest( uids, null, message, data, frictionless );
    }

    public void PostAppRequest( string[] uids, string title, string message, object data )
    {
        this.PostAppRequest( uids, title, message, data, false );
    }

    public abstract void PostAppRequest( object data );

    public abstract void PostAppRequest( string[] uids, string title, string message, object data, bool frictionless );

    public abstract void PostPhoto( string message, Texture2D texture );

    public void Login( Action<bool> callback )
    {
        // Null permissions; the subclass decides which permissions a null list asks for.
        this.Login( null, callback );
    }

    public abstract void Login( string[] permissions, Action<bool> callback );

    public abstract void Login( string[] permissions, Action<FacebookUserData, FacebookOperationResult> callback );

    public abstract void Logout();

    public abstract string GetAccessToken();

    public abstract bool IsValidSession();

    /// <summary>
    /// Joins IDs with commas, so {"1","2"} becomes "1,2". Null or empty input gives an empty
    /// string. The result is also written to the Unity log.
    /// </summary>
    protected string FormatIDs( string[] uids )
    {
        string ids = string.Empty;
        if ( uids != null && uids.Length > 0 )
            ids = string.Join( ",", uids );
        Debug.Log( ids );
        return ids;
    }
}
