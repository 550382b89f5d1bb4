using LitJson;
using System;
using System.Collections;
using UnityEngine;

public static class NetworkServer
{
    /// <summary>
    /// Posts the request to Server/api and hands the decrypted answer to callback.
    /// </summary>
    public static void Request<TRequest, TResponse>( string api, TRequest request, Action<TResponse> callback )
    {
        GameManager.Service.StartCoroutine( RequestCoroutine( api, request, callback ) );
    }

    private static IEnumerator RequestCoroutine<TRequest, TResponse>( string api, TRequest request, Action<TResponse> callback )
    {
        WWWForm www_form = new WWWForm();
        www_form.AddField( "data", JsonMapper.ToJson( request ).Encrypt() );
        WWW www = new WWW( ServiceManager.Server + "/" + api, www_form );
        yield return www;
        if ( www.error == null && callback != null )
        {
            callback( JsonMapper.ToObject<TResponse>( www.text.Decrypt() ) );
        }
    }
}
