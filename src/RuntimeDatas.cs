/// <summary>
/// Defined the stage runtime data.
/// </summary>
public class RuntimeDatas : Singleton<RuntimeDatas>
{
}
