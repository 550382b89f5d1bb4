/*
 * Sends text to WhatsApp through a native helper, percent-encoding it before the handoff.
 * CheckInstall reports whether the app's package is present.
 */
using UnityEngine;
using System;

public class WhatsAppService
{
    public WhatsAppService()
    {
    }

    public static void PostToWall(string message)
    {
        using (AndroidJavaClass native = new AndroidJavaClass("jp.tortatra.util.Native"))
            native.CallStatic("sendMessageToWhatApp", Uri.EscapeDataString(message));
    }
    public static bool CheckInstall()
    {
        var packageName = "com.whatsapp";
        return Native.CheckInstallPackage(packageName);
    }
}
