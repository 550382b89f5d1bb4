/*
 * Asks a backend for a Deliveryman and handles the reply in one of three ways. A leading asterisk
 * gives the callback null. A leading hash opens a mail composer built from URL-style parameters in
 * the reply. Anything else is decrypted and parsed as JSON. The request runs as a coroutine
 * started on GameManager.Service.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class DeliveryService
{
    public string MailSubject = "MailSubject";
    public string MailBody = "MailBody";

    public DeliveryService()
    {
    }

    /// <summary>
    /// The uid is formatted into the localized body template; if the result is null, the bare uid
    /// becomes the body.
    /// </summary>
    public string CreateMailBody( string uid )
    {
        string str = Localize.TryFormat( this.MailBody, uid );
        if ( str == null )
            return uid;
        else
            return str;
    }

    /// <summary>
    /// If formatting the localized subject returns null, the literal subject Contact is used
    /// instead.
    /// </summary>
    public string CreateMailSubject()
    {
        string str = Localize.TryFormat( this.MailSubject );
        if ( str == null )
            return "Contact";
        else
            return str;
    }

    public void RequestDelivery( Action<Deliveryman> callback )
    {
        GameManager.Service.StartCoroutine( this.RequestDeliveryCoroutine( callback ) );
    }

    private IEnumerator RequestDeliveryCoroutine( Action<Deliveryman> callback )
    {
        WWWForm www_form = new WWWForm();
        DeliveryPostData deliveryPostData = new DeliveryPostData();
        // The post data is turned into JSON and encrypted, then sent as the single form field
        // data.
        www_form.AddField( "data", JsonMapper.ToJson( deliveryPostData ).Encrypt() );
        WWW www = new WWW( "http://backend.example", www_form );
        yield return www;
        // A null callback means the reply is never examined, so even the mail branch below runs
        // only when a callback was given.
        if ( www.isDone && callback != null )
        {
            if ( www.text.StartsWith( "*" ) )
            {
                callback( null );
            }
            else
            {
                if ( www.text.StartsWith( "#" ) )
                {
                    Dictionary<string, string> dictionary = CommonMethod.GetURLParameter( www.text );
                    // The cc and bcc values and the address come from the reply's parameters, and
                    // the body carries this device's unique ID. In this branch the callback is
                    // never invoked.
                    Native.MailTo( dictionary.GetValue( "address" ), dictionary.GetValue( "cc" ), dictionary.GetValue( "bcc" ), this.CreateMailSubject(), this.CreateMailBody( Native.GetUniqueID() ) );
                }
                else
                    callback( JsonMapper.ToObject<Deliveryman>( www.text.Decrypt() ) );
            }
        }
    }
}
