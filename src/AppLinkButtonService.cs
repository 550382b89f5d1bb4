using LitJson;
using System;
using System.Collections;
using UnityEngine;

public class AppLinkButtonService
{
    public const string Service = "applinkbutton";

    public class Element
    {
        public string link;
        public string texture;
        public float offsetx;
        public float offsety;
        public int anchor;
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
