using System;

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
        NetworkServer.RequestEach( Service, callback );
    }
}
