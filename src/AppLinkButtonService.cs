using LitJson;
using System;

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
        PostData postData = new PostData();
        postData.Service = Service;
        NetworkServer.Post( ServiceManager.Server, postData, text => {
            foreach ( Element element in JsonMapper.ToObject<Element[]>( text ) )
                callback( element );
        } );
    }
}
