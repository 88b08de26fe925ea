/// <summary>
/// Contracts that let scene components reach one another through GetComponent lookups instead of
/// concrete classes. The director, score board, touch control, camera shake and enemies each
/// implement or use one of them.
/// </summary>
public interface IGameAudio
{
	void RoundStart();
	void ShieldHit();
	void GameOver();
	void LoopTwoStart();
	void LoopTwoStop();
	void StopAllAudio();
	void ObjectOneVoteUp();
	void ObjectOneVoteDown();
}

public interface IGameDirector
{
	GameTuning Tuning { get; }
	void AddEnemyToCount();
	void EnemyDead();
	void ShieldImpact(int incoming);
	void TellBGToSmartBomb();
	void DelayedGameStart();
	void ContinueGame();
}

public interface ILeftText
{
	void DisplayMessage(string incoming);
	void TimedDisplayMessage(string incoming);
	void GUITurnOff();
	void TurnOffTextDisplay();
}

public interface IScoreBoard
{
	/// <summary>
	/// ScoreObjectScript scales incoming by its Multiplier before adding it.
	/// </summary>
	void AddToScore(int incoming);
	void NewGame();
	void ContinueGame();
	void GUITurnOn();
	void GUITurnOff();
	void TurnOffTextDisplay();
	void GameOverDisplayOn();
	void GameOverDisplayOff();
	void SetShieldDisplay(int incoming);
}

public interface ITouchControl
{
	void GameIsRunning();
	void SetTouchToRestart();
	void DetectionOff();
	void WeAreUnPaused();
}

public interface ICameraShake
{
	void MildShake();
	void ExtremeShake();
}

public interface IBlastable
{
	void DeathByNumberBlast();
}

public interface IShootable
{
	/// <summary>
	/// TouchControlScript calls this on every IShootable found on a tapped collider tagged
	/// SpaceRock.
	/// </summary>
	void YouHaveBeenHit();
}

public interface IFrontBoard
{
	void ShowShield();
	void ShowSmartBomb();
}

public interface IRemoteProgrammable
{
	/// <summary>
	/// EnemyBase implements this as an empty method that subclasses may override.
	/// </summary>
	void RemoteProgram(int speedIn);
}
