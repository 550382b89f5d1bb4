/*
 * Serializable user data with only an empty public constructor.
 */
using System;

[Serializable]
public class FacebookUserData
{
    public FacebookUserData()
    {
    }
}
