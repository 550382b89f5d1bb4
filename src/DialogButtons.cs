/// <summary>
/// The button sets a dialog can use: none, OK, Yes, No, Panel, or Yes and No.
/// </summary>
public enum DialogButtons
{
    None,
    OK,
    Yes,
    No,
    Panel,
    YesNo
}
