/// <summary>
/// The values a PanelBase's Status can take, four in all.
/// </summary>
public enum PanelStatus
{
    Showing,
    Showed,
    Hideing,
    Hided
}
