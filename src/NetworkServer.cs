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
        Post( ServiceManager.Server + "/" + api, request, text => callback( JsonMapper.ToObject<TResponse>( text ) ) );
    }

    /// <summary>
    /// Asks the game's server for a service's list and calls callback once for each entry of the answer.
    /// </summary>
    public static void RequestEach<TElement>( string service, Action<TElement> callback )
    {
        PostData postData = new PostData();
        postData.Service = service;
        Post( ServiceManager.Server, postData, text => {
            foreach ( TElement element in JsonMapper.ToObject<TElement[]>( text ) )
                callback( element );
        } );
    }

    /// <summary>
    /// Posts data as the game's services do; an answer starting with "*" calls nothing back.
    /// </summary>
    public static Coroutine Post( string url, object data, Action<string> onAnswer )
    {
        return GameManager.Service.StartCoroutine( PostCoroutine( url, data, onAnswer ) );
    }

    private static IEnumerator PostCoroutine( string url, object data, Action<string> onAnswer )
    {
        WWWForm www_form = new WWWForm();
        www_form.AddField( "data", JsonMapper.ToJson( data ).Encrypt() );
        WWW www = new WWW( url, www_form );
        yield return www;
        if ( www.error == null && onAnswer != null && !www.text.StartsWith( "*" ) )
        {
            onAnswer( www.text.Decrypt() );
        }
    }
}
