using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	/// <summary>
	/// Asked before the instance's Awake, the scene is searched for it.
	/// </summary>
	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (T)FindObjectOfType(typeof(T));
			}
			return instance;
		}
	}

	// No subclass declares Awake, so this one is found on all of them.
	void Awake()
	{
		instance = this as T;
		Initialize();
	}

	protected virtual void Initialize()
	{
	}
}
