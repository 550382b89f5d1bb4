using System;
using UnityEngine;

/// <summary>
/// While the count is under Max, each Interval seconds of game time adds one.
/// </summary>
public class IntervalHealer : MonoBehaviour
{
	public Func<int> GetCount;

	public Action<int> SetCount;

	public int Max = 1;

	public float Interval = 600;

	private float elapsed;

	void Update()
	{
		if (GetCount == null || SetCount == null || GetCount() >= Max)
		{
			elapsed = 0;
			return;
		}
		elapsed += Time.deltaTime;
		if (elapsed >= Interval)
		{
			elapsed = 0;
			SetCount(GetCount() + 1);
		}
	}
}
