/*
 * Subclasses implement Save and Load; the helpers pass this behaviour and each key to Persistence,
 * and GetData without a fallback uses default(T).
 */
using UnityEngine;

public abstract class SaveLoadMonoBehaviour : MonoBehaviour
{
	public abstract void Save(bool commit);

	public abstract void Load();

	protected void SetData(string key, object value)
	{
		Persistence.SetData(this, key, value);
	}

	protected T GetData<T>(string key)
	{
		return Persistence.GetData<T>(this, key, default(T));
	}

	protected T GetData<T>(string key, T defaultValue)
	{
		return Persistence.GetData<T>(this, key, defaultValue);
	}

	protected void SaveData()
	{
		Persistence.Save();
	}
}
