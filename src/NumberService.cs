/*
 * Posts to the "cleared_count" and "cleared" services through coroutines run on
 * GameManager.Service. Each post waits while the posting flag is set, so requests go out one at a
 * time in the order they were started. A cleared-count answer is parsed with LitJson before
 * reaching the caller's callback.
 */
using LitJson;
using System;
using System.Collections;
using UnityEngine;

public class NumberService : Singleton<NumberService>
{
    public const string ClearedCountService = "cleared_count";
    public const string ClearedService = "cleared";

    /// <summary>
    /// JsonMapper fills this by field name, so the JSON key must match CleardCount exactly.
    /// </summary>
    public class ClearedCountResponse
    {
        public int CleardCount;
    }

    private bool posting;

    public void RequestClearedCount( Action<ClearedCountResponse> callback )
    {
        GameManager.Service.StartCoroutine( this.PostCoroutine( ClearedCountService, text => callback( JsonMapper.ToObject<ClearedCountResponse>( text ) ) ) );
    }

    public void PostCleared()
    {
        // No answer handler is passed, so a "cleared" post gives no result back.
        GameManager.Service.StartCoroutine( this.PostCoroutine( ClearedService, null ) );
    }

    private IEnumerator PostCoroutine( string service, Action<string> onAnswer )
    {
        // Requests go one after another, so a count asked after a post includes it.
        while ( posting )
            yield return null;
        posting = true;
        PostData postData = new PostData();
        postData.Service = service;
        // The coroutine resumes only when the server post finishes, and only then frees the next
        // request.
        yield return NetworkServer.Post( ServiceManager.Server, postData, onAnswer );
        posting = false;
    }
}
