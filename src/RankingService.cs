/*
 * Posts a score to a backend and returns the ranking list through a callback, running the request
 * as a coroutine on GameManager.Service. The score is wrapped in RankingPostData tagged with the
 * ranking service name, then turned into JSON and encrypted.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class RankingService
{
    public RankingService()
    {
    }

    public void GetRanking( int score, Action<List<RankingData>> callback )
    {
        GameManager.Service.StartCoroutine( this.GetRankingCoroutine( score, callback ) );
    }

    private IEnumerator GetRankingCoroutine( int score, Action<List<RankingData>> callback )
    {
        WWWForm www_param = new WWWForm();
        RankingPostData rankingPostData = new RankingPostData( score );
        www_param.AddField( "data", JsonMapper.ToJson( rankingPostData ).Encrypt() );
        WWW www = new WWW( "http://backend.example", www_param );
        yield return www;
        if ( www.isDone && callback != null )
        {
            // A reply that starts with an asterisk, or one that fails to decrypt or parse, is
            // dropped silently. In those cases the callback is never invoked.
            try
            {
                if ( !www.text.StartsWith( "*" ) )
                {
                    callback( JsonMapper.ToObject<List<RankingData>>( www.text.Decrypt() ) );
                }
            }
            catch
            {
            }
        }
    }
}

public class RankingData
{
    public long FacebookID;
    public int Socre;
}

public class RankingPostData : PostData
{
    public int Score;
    public string FacebookID = string.Empty;

    /// <summary>
    /// FacebookID stays empty and Service is set to the ranking name, so the backend receives just
    /// the score and that tag.
    /// </summary>
    public RankingPostData( int score )
    {
        this.Score = score;
        this.Service = Services.Ranking;
    }
}
