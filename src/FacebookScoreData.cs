/*
 * Serializable score value paired with a user ID that defaults to empty.
 */
using System;

[Serializable]
public class FacebookScoreData
{
    public uint value;
    public string user_id = string.Empty;

    public FacebookScoreData()
    {
    }
}
