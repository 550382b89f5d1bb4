using LitJson;
using System;
using System.Collections;
using UnityEngine;

public class NumberService : Singleton<NumberService>
{
    public const string ClearedCountService = "cleared_count";
    public const string ClearedService = "cleared";

    public class ClearedCountResponse
    {
        public int CleardCount;
    }

    private WWW last;

    public void RequestClearedCount( Action<ClearedCountResponse> callback )
    {
        GameManager.Service.StartCoroutine( this.PostCoroutine( ClearedCountService, callback ) );
    }

    public void PostCleared()
    {
        GameManager.Service.StartCoroutine( this.PostCoroutine( ClearedService, null ) );
    }

    private IEnumerator PostCoroutine( string service, Action<ClearedCountResponse> callback )
    {
        // Requests go one after another, so a count asked after a post includes it.
        while ( last != null && !last.isDone )
            yield return null;
        WWWForm www_form = new WWWForm();
        PostData postData = new PostData();
        postData.Service = service;
        www_form.AddField( "data", JsonMapper.ToJson( postData ).Encrypt() );
        WWW www = last = new WWW( ServiceManager.Server, www_form );
        yield return www;
        if ( www.error == null && callback != null && !www.text.StartsWith( "*" ) )
        {
            callback( JsonMapper.ToObject<ClearedCountResponse>( www.text.Decrypt() ) );
        }
    }
}
