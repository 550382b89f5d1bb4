/// <summary>
/// Pairs an achievement ID with an integer status code, where zero means STATUS_OK.
/// </summary>
public class AchievementStatus
{
    public const int STATUS_OK = 0;
    public string ID;
    public int Status;

    public AchievementStatus()
    {
    }
}
