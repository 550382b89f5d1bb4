/*
 * Shared helpers for time display, URL query parsing and waits that ignore the time scale. Each
 * method stands alone and keeps no state.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

class CommonMethod
{
    /// <summary>
    /// Builds a clock string with fixed two-digit fields. For example, 3725 seconds gives
    /// "01:02:05" with both flags on. With showHour off, the same value gives "02:05".
    /// </summary>
    internal static string FormatTime(float time, bool showHour, bool showMinute)
    {
        string outputString = string.Empty;
        if (showHour)
        {
            // The hour wraps at 24, so 90000 seconds shows "01".
            int hour = Mathf.FloorToInt(time / 3600 % 24);
            // Any value below 10 gets a leading zero. Hours stay below 24 and minutes below 60, so
            // fields never exceed two digits.
            if (hour / 10 >= 1)
            {
                outputString += hour + ":";
            }
            else
            {
                outputString += "0" + hour + ":";
            }
        }

        if (showMinute)
        {
            int minute = Mathf.FloorToInt(time / 60 % 60);
            if (minute / 10 >= 1)
            {
                outputString += minute + ":";
            }
            else
            {
                outputString += "0" + minute + ":";
            }
        }

        int second = Mathf.FloorToInt(time % 60);
        if (second / 10 >= 1)
        {
            outputString += second;
        }
        else
        {
            outputString += "0" + second;
        }

        return outputString;
    }

    /// <summary>
    /// Returns the value of the first pair whose name equals key, or "" when no pair matches.
    /// Values are not URL-decoded.
    /// </summary>
    internal static string GetURLParameter(string url, string key)
    {
        var result = "";

        string[] partsUrl = url.Split('?');
        // A URL with no '?' throws IndexOutOfRangeException here.
        string query = partsUrl[1];

        foreach (string p in query.Split('&'))
        {
            string[] part = p.Split('=');
            // A pair without '=' throws IndexOutOfRangeException when its name matches.
            if (part[0] == key) { result = part[1]; break; }
        }

        return result;
    }

    internal static Dictionary<string, string> GetURLParameter(string url)
    {
        var result = new Dictionary<string,string>();

        string[] partsUrl = url.Split( '?' );
        string query = partsUrl[1];

        foreach ( string p in query.Split( '&' ) )
        {
            string[] part = p.Split( '=' );
            // A name that appears twice throws ArgumentException. Any pair without '=' throws
            // IndexOutOfRangeException.
            result.Add( part[0], part[1] );
        }

        return result;
    }

    /// <summary>
    /// Runs as a coroutine and waits on Time.realtimeSinceStartup, so it still finishes while
    /// Time.timeScale is 0. It checks the time once per frame.
    /// </summary>
    internal static IEnumerator WaitForSecondsIgnoreTimeScale(float time)
    {
        float targetTime = Time.realtimeSinceStartup + time;
        while (Time.realtimeSinceStartup < targetTime)
        {
            yield return new WaitForEndOfFrame();
        }
    }
}
