using System;

/// <summary>
/// Credit is pending count, kept outside the saved fields.
/// </summary>
[Serializable]
public class ItemInfo
{
	public string Name;

	public int Count;

	private int credit;

	private int stageCredit;

	public int GetCredit()
	{
		return credit;
	}

	public void SetCredit(int value)
	{
		credit = value;
	}

	public void RemoveCredit(int value)
	{
		credit -= value;
	}

	public int GetStageCredit()
	{
		return stageCredit;
	}

	public void SetStageCredit(int value)
	{
		stageCredit = value;
	}
}
