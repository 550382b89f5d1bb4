using System;
using UnityEngine;

/// <summary>
/// Shows an image loaded from the net; a click opens Url.
/// </summary>
public class LinkButton : Button
{
	public GameObject Loading;

	public GUIStyle Style;

	public string Url;

	public void SetTexture(string url, Action onLoaded)
	{
		TextureFactory.LoadTexture(url, texture => {
			renderer.material.mainTexture = texture;
			if (Loading != null) Loading.SetActive(false);
			if (onLoaded != null) onLoaded();
		});
	}

	public override void OnClick(GameObject sender)
	{
		if (!string.IsNullOrEmpty(Url))
		{
			Application.OpenURL(Url);
		}
		base.OnClick(sender);
	}
}
