/*
 * Holds the current stage index and persists it under the key CurrentStage through the
 * SaveLoadMonoBehaviour base. It exposes itself as the static Instance set in Awake.
 */
using UnityEngine;

public class StageController : SaveLoadMonoBehaviour, IGameController
{
    public static StageController Instance;

    public int CurrentScenario;

    public int CurrentStage = 0;

    // Use this for initialization
	void Awake ()
    {
        StageController.Instance = this;
    }

    /// <summary>
    /// ステージのアンロックを行う
    /// </summary>
    public void UnLock(int scenario, int stage)
    {

    }

    public override void Save(bool commit)
    {
        SetData("CurrentStage", this.CurrentStage);

        // SaveData runs only when commit is true; FloorController.GameClear passes true.
        if (commit)
        {
            SaveData();
        }
    }

    public override void Load()
    {
        // A missing key loads as stage 0, the first stage.
        CurrentStage = GetData<int>("CurrentStage", 0);
    }

    public void GameStart()
    {
        throw new System.NotImplementedException();
    }

    public void GameClear()
    {
        throw new System.NotImplementedException();
    }

    public void GameOver()
    {
        throw new System.NotImplementedException();
    }

    public void GamePause()
    {
        throw new System.NotImplementedException();
    }

    public void GameQuit()
    {
        throw new System.NotImplementedException();
    }

    public void GameBack()
    {
        throw new System.NotImplementedException();
    }
}
