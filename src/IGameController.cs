/// <summary>
/// Game lifecycle calls a controller must take: start, clear, over, pause, quit and back.
/// </summary>
public interface IGameController
{
	void GameStart();
	void GameClear();
	void GameOver();
	void GamePause();
	void GameQuit();
	void GameBack();
}
