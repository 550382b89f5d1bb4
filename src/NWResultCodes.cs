/// <summary>
/// Network result codes; success is the only value defined.
/// </summary>
public enum NWResultCodes
{
    success
}
