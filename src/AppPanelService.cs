using LitJson;
using System;
using System.Collections;
using UnityEngine;

public class AppPanelService
{
    public const string Service = "apppanel";

    public class Element
    {
        public string link;
        public string texture;
        public float closex;
        public float closey;
    }

    /// <summary>
    /// The callback runs once for each entry of the answer.
    /// </summary>
    public void RequestApps( Action<Element> callback )
    {
        GameManager.Service.StartCoroutine( this.RequestAppsCoroutine( callback ) );
    }

    private IEnumerator RequestAppsCoroutine( Action<Element> callback )
    {
        WWWForm www_form = new WWWForm();
        PostData postData = new PostData();
        postData.Service = Service;
        www_form.AddField( "data", JsonMapper.ToJson( postData ).Encrypt() );
        WWW www = new WWW( ServiceManager.Server, www_form );
        yield return www;
        if ( www.error == null && callback != null && !www.text.StartsWith( "*" ) )
        {
            foreach ( Element element in JsonMapper.ToObject<Element[]>( www.text.Decrypt() ) )
                callback( element );
        }
    }
}
