/*
 * Serializable record of one app request: its ID, message, attached data, sender and creation
 * time.
 */
using System;

[Serializable]
public class FacebookAppRequestData
{
    public string request_id;
    public string message;
    public string data;
    public long sender_uid;
    public long created_time;

    public FacebookAppRequestData()
    {
    }
}
