/*
 * Builds and runs one floor of the room. Its three walls are filled from the current stage's
 * master data with either localized text or a texture quad. GameClear advances and saves the
 * stage, waits one second, then fades and calls GameStart while the screen is black to rebuild the
 * walls. The floor also flashes its side lights on a wrong password and can render one wall to a
 * Base64 JPEG for sharing.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using GalteNix_NativeUtils;

public class FloorController : MonoBehaviour
{
    public Wall[] Walls;

    public GameObject[] Lights;

    public Camera _camera;

    public Camera ScreenShotCameraPrefab;

    public Vector3 startPostion;
    public Vector3 startEuler;

    public tk2dTextMesh TextPrefab;

    /// <summary>
    /// ステージNo.
    /// </summary>
    public int StageIndex;

    /// <summary>
    /// Quadの表示プレハブ
    /// </summary>
    public MeshRenderer QuadPrefab;

    public FloorDoor TopDoor;

    public FloorDoor BottomDoor;

    public Light Left1;
    public Light Left2;
    public Light Right1;
    public Light Right2;

    public Color LightColor;


    public void CloseLight()
    {
        foreach(var light in Lights)
        {
            light.SetActive(false);
        }
    }

    public void OpenLight()
    {
        foreach (var light in Lights)
        {
            light.SetActive(true);
        }
    }

    public void ShowWarningLight()
    {
        GameManager.Sound.PlaySE(Sounds.se_miss);
        StartCoroutine(WarningLight());
    }

    /// <summary>
    /// The iTween colour tween runs on its own for one second; the coroutine only waits 0.1 seconds
    /// and then ends.
    /// </summary>
    public IEnumerator WarningLight()
    {
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", Color.red,
            "to", LightColor,
            "time", 1,
            "easetype", iTween.EaseType.linear,
            "onupdate", "SetLightColor"
        ));
        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// iTween calls this by its onupdate name on each tween step, so renaming it stops the flash.
    /// </summary>
    void SetLightColor(Color color)
    {
        Left1.color = color;
        Left2.color = color;
        Right1.color = color;
        Right2.color = color;
    }

    public void GameStart(bool reset)
    {
        GameController.Instance.Status = GameStatus.Playing;

        StageIndex = StageController.Instance.CurrentStage;

        // Clear (ObjectExtends) destroys the old content before the rebuild, so walls do not stack
        // two stages' content.
        foreach (var wall in Walls)
        {
            wall.ObjectParent.Clear();
        }
        CreateStageDatas();
        // reset only decides whether the camera view is straightened; the walls are rebuilt either
        // way.
        if (reset)
        {
            _camera.transform.localRotation = Quaternion.identity;
        }
    }
    /// <summary>
    /// 壁面表示の生成処理を行う
    /// </summary>
    public void CreateStageDatas()
    {
        CreateStageDatas(-1);
    }
    public void CreateStageDatas(int index)
    {
        // -1 means StageController's current stage. Any other value must be a valid index into
        // MasterDatas.Stages.
        if (index == -1)
        {
            StageIndex = StageController.Instance.CurrentStage;
        }
        else
        {
            StageIndex = index;
        }
        var master = MasterDatas.Stages[StageIndex];

        // Wall slots are fixed as 0 right, 1 back and 2 left, and GetScreenShot relies on the same
        // mapping.
        CreateWall(master.Right, 0);
        CreateWall(master.Back, 1);
        CreateWall(master.Left, 2);
    }

    public void CreateWall(string info, int index)
    {
        if (string.IsNullOrEmpty(info))
        {
            return;
        }

        var wall = Walls[index];

        if (info.StartsWith("LK_"))
        {
            var label = GameManager.Instantiate(TextPrefab);
            // Entries starting with LK_ must be a Strings enum name, or Enum.Parse throws
            // ArgumentException.
            label.text = Localize.Format((Strings)System.Enum.Parse(typeof(Strings), info));
            label.transform.parent = wall.ObjectParent;
            label.transform.localPosition = Vector3.zero;
            label.transform.localRotation = Quaternion.identity;
        }
        else
        {
            // Other entries name a texture under Resources/stages with the extension dropped:
            // "door.png" loads "stages/door".
            var texture = Resources.Load<Texture>("stages/" + info.Split('.')[0]);
            var quad = GameManager.Instantiate(QuadPrefab);
            quad.material.SetTexture("_MainTex", texture);
            quad.transform.parent = wall.ObjectParent;
            quad.transform.localPosition = Vector3.zero;
            quad.transform.localRotation = Quaternion.identity;
        }
    }

    public void GameClear()
    {
        Debug.Log("Game clear");
        GameController.Instance.Status = GameStatus.Clear;
        // The next stage index is committed before the fade, so a quit during the transition
        // resumes on the next stage.
        StageController.Instance.CurrentStage = StageController.Instance.CurrentStage + 1;
        StageController.Instance.Save(true);

        StartCoroutine(GameClearCoroutine());
    }

    IEnumerator GameClearCoroutine()
    {
        yield return new WaitForSeconds(1.0f);


        // GameStart(true) runs while the screen is fully black, which hides the wall swap and the
        // camera reset.
        Singleton<GUIGroup>.Instance.Fade(
            () =>
            {
                this.GameStart(true);
            }
        );
    }

    /// <summary>
    /// Screens the shot.
    /// </summary>
    /// <returns>The shot.</returns>
    public string GetScreenShot()
    {
        var stage = MasterDatas.Stages[StageIndex];

        var wallIndex = -1;
        // Share picks the wall by letter, R, B or L; anything else returns an empty string.
        switch (stage.Share)
        {
            case "R":
                wallIndex = 0;
                break;
            case "B":
                wallIndex = 1;
                break;
            case "L":
                wallIndex = 2;
                break;
            default:
                break;
        }

        if (wallIndex != -1)
        {
            var wall = Walls[wallIndex];

            int resWidthN = 256;
            int resHeightN = 256;
            // use Camera
            Camera camera = GameManager.Instantiate(ScreenShotCameraPrefab);
            camera.transform.parent = wall.transform;
            camera.transform.localRotation = Quaternion.identity;
            // This sets a world position of (0, 0, -200), not a local one, even though the camera
            // is parented to the wall.
            camera.transform.position = Vector3.back * 200;

            RenderTexture rt = new RenderTexture(resWidthN, resHeightN, 24);
            camera.targetTexture = rt;
            Texture2D texture = new Texture2D(resWidthN, resHeightN, TextureFormat.RGB24, false);
            // Renders once into a 256x256 target with a 24-bit depth buffer. ReadPixels copies
            // from RenderTexture.active, which is why rt is assigned first.
            camera.Render();
            RenderTexture.active = rt;
            texture.ReadPixels(new Rect(0, 0, resWidthN, resHeightN), 0, 0);
            camera.targetTexture = null;
            RenderTexture.active = null;
            // The temporary render texture, camera and texture are destroyed so every share does
            // not leave them behind.
            Destroy(rt);
            byte[] bytes = texture.EncodeToJPG();
            Destroy(camera.gameObject);
            Destroy(texture);

            return System.Convert.ToBase64String(bytes);
        }
        return string.Empty;
    }

    /// <summary>
    /// スクリーンショットの名前を作る
    /// </summary>
    /// <returns>名前</returns>
    /// <param name="width">横幅</param>
    /// <param name="height">高さ</param>
    public static string ScreenShotName(int width, int height)
    {
        // A width and height of 256 gives screen_256x256_ plus a timestamp, in a screenshots
        // folder under Application.dataPath.
        return string.Format("{0}/screenshots/screen_{1}x{2}_{3}.png",
                             Application.dataPath,
                             width, height,
                             System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
    }
}
