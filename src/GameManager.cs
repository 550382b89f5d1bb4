/*
 * Gives static access to the managers sitting on the GameManager object or its children. Each
 * property looks its manager up once through the singleton instance and caches it in a static
 * field. GameSave asks every loaded SaveLoadMonoBehaviour to save.
 */
using UnityEngine;

/// <summary>
/// The managers are components on the GameManager object or its children.
/// </summary>
public class GameManager : Singleton<GameManager>
{
	private static ServiceManager service;
	private static SoundManager sound;
	private static DisplayManager display;

	public static ServiceManager Service
	{
		get
		{
			// A cached manager that is destroyed compares equal to null, so the next read looks it
			// up again.
			if (service == null) service = Instance.GetComponentInChildren<ServiceManager>();
			return service;
		}
	}

	public static SoundManager Sound
	{
		get
		{
			if (sound == null) sound = Instance.GetComponentInChildren<SoundManager>();
			return sound;
		}
	}

	public static DisplayManager Display
	{
		get
		{
			if (display == null) display = Instance.GetComponentInChildren<DisplayManager>();
			return display;
		}
	}

	public void GameSave()
	{
		// FindObjectsOfType returns only active objects, so savers on inactive objects are
		// skipped.
		foreach (SaveLoadMonoBehaviour data in FindObjectsOfType(typeof(SaveLoadMonoBehaviour)))
		{
			data.Save(true);
		}
	}
}
