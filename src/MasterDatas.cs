using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Master data.
/// </summary>
public class MasterDatas : Singleton<MasterDatas>
{
    /// <summary>
    /// The stages.
    /// </summary>
	public StageDatas stages;


    /// <summary>
    /// Every access goes through the singleton asset. Callers index it directly, so an index out of
    /// range throws.
    /// </summary>
    public static List<StageData> Stages
    {
        get { return MasterDatas.Instance.stages.Datas; }
    }
}
