/*
 * Saves textures as PNG files under the persistent data path and loads textures from URLs or
 * base64 text. URL loads run as coroutines on GameManager.Instance, so that object must exist when
 * they are called. The callback loader delivers one texture, and only when the download succeeds.
 * The renderer loader keeps downloading into the same texture for as long as its coroutine runs.
 */
using System;
using System.IO;

using UnityEngine;
using System.Collections;

public static class TextureFactory
{
    public static void SaveTexture(string fileName, Texture2D texture)
    {
        // Encode texture into PNG
        byte[] bytes = texture.EncodeToPNG();

        // FileMode.Create overwrites any existing file with the same name.
        using (FileStream fs = File.Open(Application.persistentDataPath + "/" + fileName, FileMode.Create))
        {
            using (BinaryWriter writer = new BinaryWriter(fs))
            {
                writer.Write(bytes);
            }
        }
    }

    public static void LoadTexture(string url, System.Action<Texture2D> callback)
    {
        GameManager.Instance.StartCoroutine(LoadTextureCoroutine(url,callback));
    }
	
	private static IEnumerator LoadTextureCoroutine(string url, System.Action<Texture2D> callback)
	{
		WWW www = new WWW(url);
		yield return www;
        // On a failed download the callback is never called, so callers get no error signal.
        if (www.error == null)
		{
			callback(www.texture);			
		}
        www.Dispose();
        www = null;
    }


    public static void LoadTexture(string url, Renderer renderer, TextureFormat format)
    {
        GameManager.Instance.StartCoroutine(LoadTextureCoroutine(url, renderer, format));
    }
	
	private static IEnumerator LoadTextureCoroutine(string url, Renderer renderer,TextureFormat format)
	{
		// A 4×4 texture is set first so the material has something to show. LoadImageIntoTexture
		// then replaces it with the downloaded image at that image's size.
		renderer.material.mainTexture = new Texture2D(4, 4, format, false);

        // The loop has no exit, so the URL is fetched again and again until the coroutine or
        // GameManager is stopped.
        while (true)
        {
            WWW www = new WWW(url);
            yield return www;
            www.LoadImageIntoTexture((Texture2D)renderer.material.mainTexture);
            www.Dispose();
        }
    }
	
	public static Texture LoadTexture(string base64)
	{
		byte[] texBytes = Convert.FromBase64String(base64);
		// LoadImage resizes the 1×1 texture to match the decoded image.
		Texture2D tex = new Texture2D(1, 1, TextureFormat.RGB24, false);
		tex.LoadImage(texBytes);
		return tex;
	}
	
	private static void LoadLocalTexture(string fileName, System.Action<Texture2D> callback)
	{
		string url = "file://"+Path.Combine(Application.persistentDataPath,fileName);
		LoadTexture(url,callback);
	}
}
