/*
 * Builds the pullbar request payload, stamping local time, system language, and fixed version and
 * store values.
 */
using System;
using UnityEngine;

public class PullBarPostData : PostData
{
	public string RequestDate;

	public string Store;

	public string Language;

	public string Version;

	public PullBarPostData()
	{
		RequestDate = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
		Language = Application.systemLanguage.ToString();
		Service = "pullbar";
		Version = "2";
		Store = "googleplay";
	}
}
