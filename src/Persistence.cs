using LitJson;
using UnityEngine;

/// <summary>
/// Each value is kept in PlayerPrefs under its key as JSON text, wrapped in a one-element array.
/// </summary>
public static class Persistence
{
	public static void SetData(object owner, string key, object value)
	{
		PlayerPrefs.SetString(key, JsonMapper.ToJson(new object[] { value }));
	}

	public static T GetData<T>(object owner, string key, T defaultValue)
	{
		if (!PlayerPrefs.HasKey(key))
		{
			return defaultValue;
		}
		return JsonMapper.ToObject<T[]>(PlayerPrefs.GetString(key))[0];
	}

	public static void Save()
	{
		PlayerPrefs.Save();
	}
}
