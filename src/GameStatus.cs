/// <summary>
/// Three game states: Initialize, Playing and Clear.
/// </summary>
public enum GameStatus
{
    Initialize,
    Playing,
    Clear
}
