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
        NetworkServer.RequestEach( Service, callback );
    }
}
