/*
 * Shows the cleared-players counter as a clock-derived offset plus a count fetched asynchronously
 * from NumberService, zero-padded to seven digits.
 */
using UnityEngine;

using GalteNix_NativeUtils;
using System;

/// <summary>
/// クリア数表示パネル
/// </summary>
public class ClearedPanel : Panel
{
	public tk2dTextMesh ClearedCount;
    public GameObject[] Texts;

	private int baseCount;

    protected override void Start()
    {
        base.Start();
        Show();
				// The offset is year minus 2000, plus month, day, hour and minute, all times 3; a
				// sum of 77 gives 231. It is taken once, when the panel starts.
				baseCount = (DateTime.Now.Year - 2000 + DateTime.Now.Month + DateTime.Now.Day + DateTime.Now.Hour + DateTime.Now.Minute) * 3;
    }

    protected override void OnPanelShowing()
    {
        base.OnPanelShowing();

		// The extra texts appear only when PlayerPrefs key GameCleared holds 1.
		var isCleared = PlayerPrefs.GetInt("GameCleared") == 1;
        {
            foreach (var text in Texts)
            {
                text.SetActive(isCleared);
            }


			Singleton<NumberService>.Instance.RequestClearedCount(response=> {

				// 231 plus a server count of 1000 displays as 0001231.
				this.ClearedCount.text = (baseCount + response.CleardCount).ToString().PadLeft(7, '0');
			});
        }
    }

    public void Review()
    {
    	Native.GoReview(string.Empty,string.Empty,false);   
    }

	public void Share()
	{
        TwitterService.PostToWall(Localize.Format(Strings.LK_SHARE_ENDING, Localize.Format(Strings.LK_GOOGLEPLAY)));
	}

	public void Post()
	{
		Singleton<NumberService>.Instance.PostCleared();

		Singleton<NumberService>.Instance.RequestClearedCount(response => {

			this.ClearedCount.text = (baseCount + response.CleardCount).ToString().PadLeft(7, '0');
		});
	}
}
