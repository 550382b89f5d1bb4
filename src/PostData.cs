/// <summary>
/// A class holding one public Service string, null until set.
/// </summary>
public class PostData
{
    public string Service;

    public PostData()
    {
    }
}
