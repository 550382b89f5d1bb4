/*
 * Scene entry point that holds the static Instance other scripts use. On Start it initializes ads,
 * may turn off the floor lights for stage 0's event, then fades in from black over three seconds
 * and calls Start2. Start2 either hands control to a stage event message or plays music, shows the
 * startup panel and starts the stage. It also persists the movie count used by
 * MovieIntervalHealer.
 */
using UnityEngine;
using System;

using AppAdvisory.Advertisements;
using UnityEngine.Advertisements;

public class GameController : GameControllerBase
{
    public static GameController Instance;

    public StageGenerator Stage;

    public GameObject Adertisments;

    public IntervalHealer MovieIntervalHealer;

    void Awake()
    {
        GameController.Instance = this;

        // On the first launch the key is missing, so the ad object is disabled once and the flag
        // is stored; later launches leave it as placed.
        if (PlayerPrefs.GetInt("Adertisments", 0) == 0)
        {
            Adertisments.SetActive(false);
            PlayerPrefs.SetInt("Adertisments", 1);
            PlayerPrefs.Save();
        }

        // Replaces the field's initial 1 with the stored count, which is 0 when it was never
        // saved.
        Movie = PlayerPrefs.GetInt("MovieCount");
        MovieIntervalHealer.GetCount = GetMovieCount;
        MovieIntervalHealer.SetCount = SetMovieCount;
    }

    public StageController stageController;
    public int Movie = 1;

    int GetMovieCount()
    {
        return Movie;
    }

    public void SetMovieCount(int count)
    {
        Movie = count;
        // Saved at once so the count survives a restart.
        PlayerPrefs.SetInt("MovieCount", Movie);
        PlayerPrefs.Save();
        Debug.Log("MovieCount:" + count);
    }

    /// <summary>
    /// ゲーム開始時の処理
    /// </summary>
    public override void GameInitialize()
    {
        this.stageController.Load();

        this.GameStartup();
    }

    public override void GameStart()
    {
        Instance.Status = GameStatus.Playing;
        Stage.GameStart();
    }

    public override void Start()
    {
        base.Start();
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
        }
        else
        {
            Debug.Log("Platform not supported");
        }
        if (StageController.Instance.CurrentStage == 0 && !string.IsNullOrEmpty(MasterDatas.Stages[StageController.Instance.CurrentStage].Event))
        {
            // Event must be a Strings enum name, or Enum.Parse throws.
            var strings = (Strings)System.Enum.Parse(typeof(Strings), MasterDatas.Stages[StageController.Instance.CurrentStage].Event);

            if (Stage.Elevator.Event.Check(strings))
            {
                Instance.Stage.CurrentFloor.CloseLight();
            }
        }


        Singleton<GUIGroup>.Instance.FadeOut(() =>
        {
            Start2();
        },3.0f);
    }

    public void Start2()
    {
        Instance.Status = GameStatus.Initialize;        

        GameRegion.SetActive(true);
        Stage.Elevator.transform.localPosition = Vector3.zero;

        if (!string.IsNullOrEmpty(MasterDatas.Stages[StageController.Instance.CurrentStage].Event))
        {
            var strings = (Strings)System.Enum.Parse(typeof(Strings), MasterDatas.Stages[StageController.Instance.CurrentStage].Event);

            // A shown event message ends Start2 here, so music, the startup panel and GameStart
            // are skipped.
            if (Stage.Elevator.Event.ShowMessage(strings))
            {
                return;
            }
        }

        Stage.PlayBGM();
        GameManager.Sound.PlaySE(Sounds.se_ui);

        Instance.Stage.Elevator.Startup.Show();

        Instance.GameStart();
    }




    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            var hour = DateTime.Now.Hour;
        }
    }
}
