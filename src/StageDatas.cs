/*
 * Stage table asset with one StageData per stage, indexed by stage number. Each entry holds wall
 * contents, the password answer, an event key, a sound and the share wall.
 */
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Stage data.
/// </summary>
public class StageDatas : ScriptableObject
{
    /// <summary>
    /// The data.
    /// </summary>
    public List<StageData> Datas;
}

[System.Serializable]
public class StageData
{
    public string Left = string.Empty;
    public string Right = string.Empty;
    public string Back = string.Empty;
    public string Answer = string.Empty;
    public string Event = string.Empty;
    public string Sound = string.Empty;
    public string Share = string.Empty;
}
