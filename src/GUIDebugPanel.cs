/*
 * Debug panel whose buttons toggle its foreground and wipe saved data.
 */
using UnityEngine;

/// <summary>
/// シーン内に配置されるパネルを制御する
/// </summary>
public class GUIDebugPanel : Panel
{
    public void ShowDebugPanel()
    {
        Foreground.gameObject.SetActive(!Foreground.gameObject.activeInHierarchy);
    }

    #region Events

    /// <summary>
    /// アイテムを入手する
    /// </summary>
    public void ItemAdd()
    {
    }

    public void AddDiamond()
    {

        GameManager.Instance.GameSave();
    }

    public void AddGolden()
    {
    }

    public void Initialize()
    {
        // Deletes every PlayerPrefs key, then quits; Application.Quit has no effect in the editor.
        PlayerPrefs.DeleteAll();
        Application.Quit();
    }

    #endregion Events
}
