using UnityEngine;

public abstract class GameControllerBase : MonoBehaviour
{
	public GameStatus Status;

	public GameObject GameRegion;

	public virtual void Start()
	{
		GameInitialize();
	}

	public abstract void GameInitialize();

	public abstract void GameStart();

	/// <summary>
	/// Loads the saved data of every SaveLoadMonoBehaviour in the scene.
	/// </summary>
	protected void GameStartup()
	{
		foreach (SaveLoadMonoBehaviour data in FindObjectsOfType(typeof(SaveLoadMonoBehaviour)))
		{
			data.Load();
		}
		Status = GameStatus.Initialize;
	}
}
