/*
 * Static facade that forwards app-level requests to a Java class through
 * AndroidJavaClass.CallStatic, and encrypts strings locally with DES. Every public method
 * delegates one-to-one to a Private* counterpart. The Java handle is created once in the static
 * constructor and shared by all bridge calls. The only other state is the cached device ID.
 * Encrypt and Decrypt stay on the managed side, and so does the fixed URL opened by ShowEDGESApps.
 */
using System;
using System.Text;

using UnityEngine;

using DESCryptoServiceProvider = System.Security.Cryptography.DESCryptoServiceProvider;
using CipherMode = System.Security.Cryptography.CipherMode;
using PaddingMode = System.Security.Cryptography.PaddingMode;
using ICryptoTransform = System.Security.Cryptography.ICryptoTransform;

public static class Native
{
    /// <summary>
    /// Its UTF-8 bytes become the DES key. DES accepts only an 8-byte key, so any new value must
    /// still encode to exactly 8 bytes or assigning Key throws. Text encrypted under one value
    /// cannot be decrypted under another.
    /// </summary>
    private const string DES_KEY = "CHANGEME";

    /// <summary>
    /// Cache for PrivateGetUniqueID. It stays empty until the Java side returns a non-empty ID.
    /// </summary>
    private static string UniqueID;

	/// <summary>
	/// Single Java class handle used by every bridge call below.
	/// </summary>
	private static AndroidJavaClass androidNative;

	/// <summary>
	/// Runs once, before the first use of any Native member, so even a call to Encrypt creates the
	/// Java handle.
	/// </summary>
	static Native()
	{
		androidNative = new AndroidJavaClass ("jp.tortatra.util.Native");
	}

    ///
    /// 文字列暗号化
    /// 
    /// <param name="text">文字列</param>
    /// <returns>暗号化文字列</returns>
    public static string Encrypt(string text)
    {
		// Returns Base64 text that Decrypt turns back into the input.
		return Native.PrivateEncrypt (text);
    }

    ///
    /// 文字列復号化
    /// 
    /// <param name="text">文字列</param>
    /// <returns>復号化文字列</returns>
    public static string Decrypt(string text)
    {
		// Invalid Base64 throws FormatException. Corrupted ciphertext normally fails the PKCS7
		// padding check and throws a cryptographic exception.
		return Native.PrivateDecrypt (text);
    }

    ///
    /// インジケータ表示
    /// 
    public static void ShowIndicator()
    {
		PrivateShowIndicator ();
    }

    ///
    /// インジケータ非表示
    /// 
    public static void HideIndicator()
    {
		PrivateHideIndicator ();
    }

    ///
    /// 課金処理リクエスト
    /// 
    /// <param name="key">課金リクエストキー</param>
    public static void RequestPurchase(string key)
    {
		// Passes the key straight to the Java requestPurchase method; this call returns no result.
		PrivateRequestPurchase (key);
    }

    ///
    /// アクセスログ送信
    public static void TrackPageView(string page)
    {
		PrivateTrackPageView (page);
    }

    /// レビューページ表示
    public static void GoReview()
    {
		PrivateGoReview ();
    }

	/// レビューページ表示
	public static void GoReview(string title,string content,bool needDialog)
	{
		// Same Java method name as the parameterless GoReview, but with a title, content and
		// dialog flag.
		PrivateGoReview (title,content,needDialog);
	}

    /// 開発元サイト表示
    public static void GoDeveloperSite()
    {
		PrivateGoDeveloperSite ();
    }

    /// URL表示
    public static void OpenURL(string url)
    {
		PrivateOpenURL (url);
    }

    /// 画面ロック解除モードを取得
    public static bool GetScreenLockMode()
    {
        // The result is whatever bool the Java getScreenLockMode method returns.
        return PrivateGetScreenLockMode();
    }

    /// 画面ロック解除モードを設定
    /// <param name="flag">true:ロック解除, false:ロック解除解除</param>
    public static void SetScreenLockMode(bool flag)
    {
        PrivateSetScreenLockMode(flag);
    }

	/// アプリ起動時間を取得
	public static System.DateTime GetApplicationBootTime()
	{
		// Returns DateTime.MinValue when the Java side gives no usable text, so callers can treat
		// MinValue as unknown.
		return PrivateGetApplicationBootTime ();
	}

	/// アプリ終了
	public static void ApplicationQuit()
    {
        PrivateApplicationQuit();
    }

	/// <summary>
    /// Admob 表示状態
    /// </summary>
    /// <param name="visibility"></param>
    public static void SetAdmobVisibility(bool visibility)
    {
        PrivateSetAdmobVisibility(visibility);
    }

    ///
    /// 端末固有のIDを取得
    /// 
    /// 端末固有のID
    public static string GetUniqueID()
    {
        // The ID is requested from Java until a non-empty value has been cached, then the cached
        // value is returned.
        return PrivateGetUniqueID();
    }

    /// 機種名
    public static string GetModel()
    {
        return PrivateGetModel();
    }

    /// 製造社
    public static string GetManufacturer()
    {
        return PrivateGetManufacturer();
    }

    /// アプリバージョン
    public static string GetAppVersion()
    {
        return PrivateGetAppVersion();
    }

    /// メール作成起動
	public static void MailTo( string address,string cc,string bcc,string subject,string body)
    {
        // All five strings are passed in this order to the Java mailTo method.
        PrivateMailTo( address , cc , bcc , subject , body );
    }

    /// <summary>
    // 指定パッケージインストール判定
    /// </summary>
    /// <param name="package_name"></param>
    /// <returns></returns>
    public static bool CheckInstallPackage(string package_name)
    {
        // The package name is checked by the Java checkInstallPackage method.
        return PrivateCheckInstallPackage(package_name);
    }

    /// ネットワーク接続判定
    /// <returns></returns>
    public static bool IsConnectedNetwork()
    {
        // The Java method behind this is named isConnected.
        return PrivateIsConnectedNetwork();
    }

    /// プッシュ通知の登録IDを再取得する
    public static void RequestRegistrationId()
    {
        PrivateRequestRegistrationId();
    }

    public static void ShowEDGESApps()
    {
        // Opens a fixed URL through Unity's Application.OpenURL; this is the only navigation here
        // that does not go through the Java class.
        UnityEngine.Application.OpenURL( "https://play.google.com/store/apps/developer?id=ExampleDeveloper" );
    }

    public static void Show15StageBanner()
    {
        // Maps to the Java showStageBanner method; the name differs from this wrapper.
        PrivateShow15StageBanner();
    }

    public static void Hide15StageBanner()
    {
        // Maps to the Java hideStageBanner method.
        PrivateHide15StageBanner();
    }

    public static string RequestPurchaseProductPrice( string key )
    {
        // Returns the price string synchronously, exactly as the Java method gives it.
        return PrivateRequestPurchaseProductPrice( key );
    }

    public static void RegistNotification( int second, string title, string content )
    {
        // Maps to the Java requestNotification method, passing second as an int.
        PrivateRegistNotification( second, title, content );
    }

    public static void ShowActivityView(string content, string image)
    {
        PrivateShowActivityView( content,image );
    }

    #region Private
    /// <summary>
    /// DES in ECB mode with PKCS7 padding. The text is UTF-8 encoded, padded to a multiple of 8
    /// bytes, encrypted and then Base64-encoded. For example, "hello" is 5 bytes, padded to 8, and
    /// comes out as 12 Base64 characters. An 8-byte text gains a whole padding block, so it becomes
    /// 16 bytes and 24 characters.
    /// </summary>
    private static string PrivateEncrypt(string text)
    {
        var des = new DESCryptoServiceProvider();
        
        des.Key = Encoding.UTF8.GetBytes(DES_KEY);
        // ECB uses no IV, so equal inputs always give equal outputs, and Decrypt needs only the
        // key.
        des.Mode = CipherMode.ECB;
        des.Padding = PaddingMode.PKCS7;

        ICryptoTransform ict = des.CreateEncryptor();
        byte[] bytes = Encoding.UTF8.GetBytes(text);

        // TransformFinalBlock processes the whole buffer in one call, including the padded last
        // block.
        return Convert.ToBase64String(ict.TransformFinalBlock(bytes, 0, bytes.Length));
    }

    /// <summary>
    /// Reverses PrivateEncrypt step by step: Base64 decode, DES-ECB decrypt with the PKCS7 padding
    /// removed, then UTF-8 decode.
    /// </summary>
    private static string PrivateDecrypt(string text)
    {
        var des = new DESCryptoServiceProvider();
        
        des.Key = Encoding.UTF8.GetBytes(DES_KEY);
        des.Mode = CipherMode.ECB;
        des.Padding = PaddingMode.PKCS7;

        ICryptoTransform ict = des.CreateDecryptor();
        byte[] bytes = Convert.FromBase64String(text);

        // The decryptor has already stripped the padding. The Replace also removes any NUL
        // characters, including ones that were in the original text.
        return Encoding.UTF8.GetString(ict.TransformFinalBlock(bytes, 0, bytes.Length)).Replace("\0", string.Empty);
    }

    private static void PrivateShowIndicator()
    {

    }

    private static void PrivateHideIndicator()
    {

    }

    private static void PrivateRequestPurchase(string key)
    {
        // Each bridge passes its arguments, in order, to the named static Java method. The name
        // and argument types must match a static method on that class or the call fails at run
        // time.
        androidNative.CallStatic("requestPurchase", key);
    }

    private static void PrivateTrackPageView(string page)
    {
        androidNative.CallStatic("trackPageView", page);
    }

    private static void PrivateGoReview()
    {
        androidNative.CallStatic("goReview");
    }

    private static void PrivateGoDeveloperSite()
    {
        androidNative.CallStatic("goDeveloperSite");
    }

    private static void PrivateOpenURL(string url)
    {
        androidNative.CallStatic("openURL",url);
    }

    private static bool PrivateGetScreenLockMode()
    {
        return androidNative.CallStatic<bool>("getScreenLockMode");
    }

    private static void PrivateSetScreenLockMode(bool flag)
    {
        androidNative.CallStatic("setScreenLockMode", flag);
    }

    private static System.DateTime PrivateGetApplicationBootTime()
    {
		string now_string = androidNative.CallStatic<string>("getApplicationBootTime");

        // Null or empty text skips parsing and falls through to MinValue.
        if ( ! string.IsNullOrEmpty( now_string ) )
        {
            System.DateTime now = System.DateTime.MinValue;
            // On failure TryParse leaves now at DateTime.MinValue. Parsing uses the current
            // culture's date format.
            System.DateTime.TryParse( now_string , out now );

            return now;
        }
        return System.DateTime.MinValue;
    }

    private static void PrivateApplicationQuit()
    {
        androidNative.CallStatic("quit");
    }

    private static void PrivateSetAdmobVisibility(bool visibility)
    {
        androidNative.CallStatic("setAdmobVisibility", visibility);
    }

    private static string PrivateGetUniqueID()
    {
        if ( string.IsNullOrEmpty( UniqueID ) )
        {
			// Concatenating with string.Empty turns a null from Java into "". IsNullOrEmpty then
			// treats "" as not yet fetched, so the next call asks Java again.
			UniqueID = string.Empty + androidNative.CallStatic<string>("getUniqueID");
        }
        return UniqueID;
    }

    private static string PrivateGetModel()
    {
        return androidNative.CallStatic<string>("getModel");
    }

    private static string PrivateGetManufacturer()
    {
        return androidNative.CallStatic<string>("getManufacturer");
    }

    private static string PrivateGetAppVersion()
    {
        return androidNative.CallStatic<string>("getAppVersion");
    }

	private static void PrivateMailTo( string address,string cc,string bcc,string subject,string body)
    {
        androidNative.CallStatic("mailTo", address, cc, bcc, subject, body);
    }

    private static bool PrivateCheckInstallPackage( string package_name )
    {
        return androidNative.CallStatic<bool>("checkInstallPackage", package_name);
    }

    private static bool PrivateIsConnectedNetwork()
    {
        return androidNative.CallStatic<bool>("isConnected");
    }

    private static void PrivateRequestRegistrationId()
    {
        androidNative.CallStatic("requestRegistrationId");
    }

    private static void PrivateShow15StageBanner()
    {
        androidNative.CallStatic("showStageBanner");
    }

    private static void PrivateHide15StageBanner()
    {
        androidNative.CallStatic("hideStageBanner");
    }

    /// <summary>
    /// This and the following Private* methods are public, so they can also be called directly.
    /// </summary>
    public static string PrivateRequestPurchaseProductPrice( string key )
    {
        return androidNative.CallStatic<string>( "requestPurchaseProductPrice", key );
    }

    public static void PrivateRegistNotification( int second, string title, string content )
    {
        androidNative.CallStatic( "requestNotification" , second, title, content );
    }

    public static void PrivateShowActivityView( string content, string image )
    {
    }

    public static void PrivateGoReview(string title,string content, bool needDialog)
    {
        // Calls the three-argument (String, String, boolean) static goReview overload on the Java
        // class.
        androidNative.CallStatic("goReview",title,content,needDialog);
    }

    #endregion
}
