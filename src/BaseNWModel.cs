/// <summary>
/// Base for network answer models, carrying only their result code.
/// </summary>
public class BaseNWModel
{
    public NWResultCodes ResultCode;
}
