/*
 * Serializable set of a link name, description, link URL and picture URL.
 */
using System;

[Serializable]
public class FacebookParameters
{
    public string LinkName;
    public string Description;
    public string LinkURL;
    public string PictureURL;

    public FacebookParameters()
    {
    }
}
