/// <summary>
/// Plain data record for one achievement: its identity, kind, state, description, step progress and
/// image locations, with no behavior of its own.
/// </summary>
public class Achievement
{
    public string ID;
    public int Type;
    public string Name;
    public int State;
    public string Description;
    public int CurrentSteps;
    public int TotalSteps;
    public string RevealedImageUri;
    public string UnlockedImageUri;
    public int FormattedCurrentSteps;
    public int FormattedTotalSteps;
}
