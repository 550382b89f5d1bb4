/*
 * Shares text through the LINE app by opening its message URL, only when the LINE package is
 * installed; otherwise the calls do nothing.
 */
using UnityEngine;

public class LineService
{
    public LineService()
    {
    }

    public static void PostPhoto(string message, string base64Image)
    {
        var packageName = "jp.naver.line.android";

        if (Native.CheckInstallPackage(packageName))
        {
            string shareUrl = "line://msg/text/{0}";
            // EscapeDataString percent-encodes the text so that characters such as spaces or
            // slashes cannot break the URL; for example, "a b" becomes "a%20b".
            string url = string.Format(shareUrl, System.Uri.EscapeDataString(message));
            Application.OpenURL(url);
        }
    }

    public static void PostToWall(string message)
    {
        var packageName = "jp.naver.line.android";
        if (Native.CheckInstallPackage(packageName))
        {
            string shareUrl = "line://msg/text/{0}";
            string url = string.Format(shareUrl, System.Uri.EscapeDataString(message));
            Application.OpenURL(url);
        }
    }

    /// <summary>
    /// Uses the same package check that guards the posting methods.
    /// </summary>
    public static bool CheckInstall()
    {
        var packageName = "jp.naver.line.android";
        return Native.CheckInstallPackage(packageName);
    }
}
