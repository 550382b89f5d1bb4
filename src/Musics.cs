/// <summary>
/// Music keys: three numbered tracks and bgm_event.
/// </summary>
public enum Musics
{
    bgm_001,
    bgm_002,
    bgm_003,
    bgm_event
}
