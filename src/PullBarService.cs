/*
 * Fetches promotional layout elements: RequestApps runs a coroutine on GameManager.Service that
 * posts an encrypted PullBarPostData, decrypts the JSON array reply, converts each entry to an
 * Element and groups them by page before passing the dictionary to the callback, with null meaning
 * failure.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class PullBarService
{
	public enum ElementTypes
	{
		AppButton,
		LinkButton,
		Image
	}

	public class Page
	{
		public List<Element> Elements;
	}

	public class Element
	{
		public string bundleid;

		public int page;

		public ElementTypes type;

		public float x;

		public float y;

		public float z;

		public string link;

		public string icon;

		public string label;

		public string appstore;

		public string googleplay;

		public string poster;

		public string texture;

		public int width;

		public int height;
	}

	public void RequestApps(Action<Dictionary<int, List<Element>>> callback)
	{
		GameManager.Service.StartCoroutine(RequestAppsCoroutine(callback));
	}

	private IEnumerator RequestAppsCoroutine(Action<Dictionary<int, List<Element>>> callback)
	{
		WWWForm form = new WWWForm();
		PullBarPostData data = new PullBarPostData();
		// The payload is serialized to JSON, passed through Encrypt, then URI-escaped to travel as
		// one form field.
		form.AddField("data", Uri.EscapeUriString(LitJson.JsonMapper.ToJson(data).Encrypt()));
		WWW request = new WWW("http://services.studio.example/index.php", form);
		yield return request;
		// With a null callback the reply is discarded unparsed.
		if (request.isDone && callback != null)
		{
			// A network error or a reply starting with an asterisk yields a null result.
			if (request.error != null || request.text.StartsWith("*"))
			{
				callback(null);
				yield break;
			}
			// A reply starting with a hash ends the coroutine without ever invoking the callback.
			if (request.text.StartsWith("#"))
			{
				yield break;
			}
			string text = request.text.Decrypt();
			Dictionary<int, List<Element>> pages = new Dictionary<int, List<Element>>();
			LitJson.JsonData jd = LitJson.JsonMapper.ToObject(text);
			int i = 0;
			while (i < jd.Count)
			{
				LitJson.JsonData d = jd[i];
				Element element = new Element();
				element.bundleid = Convert.ToString(d["bundleid"]);
				element.page = Convert.ToInt32(d["page"].ToString());
				// Enum.Parse is case-sensitive here, so a type string matching no ElementTypes
				// name throws and stops the coroutine before the callback runs.
				element.type = (ElementTypes)Enum.Parse(typeof(ElementTypes), Convert.ToString(d["type"]));
				element.x = Convert.ToSingle(d["x"].ToString());
				element.y = Convert.ToSingle(d["y"].ToString());
				element.z = Convert.ToSingle(d["z"].ToString());
				element.link = Convert.ToString(d["link"]);
				element.icon = Convert.ToString(d["icon"]);
				element.label = Convert.ToString(d["label"]);
				element.appstore = Convert.ToString(d["appstore"]);
				element.googleplay = Convert.ToString(d["googleplay"]);
				element.texture = Convert.ToString(d["texture"]);
				element.poster = Convert.ToString(d["poster"]);
				element.width = Convert.ToInt32(d["width"].ToString());
				element.height = Convert.ToInt32(d["height"].ToString());
				// Elements are bucketed by page, e.g. pages 1, 1, 3 give keys 1 and 3 holding two
				// and one elements.
				if (!pages.ContainsKey(element.page))
				{
					pages.Add(element.page, new List<Element>());
				}
				pages[element.page].Add(element);
				i++;
			}
			callback(pages);
		}
	}
}
