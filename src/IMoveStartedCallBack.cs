/// <summary>
/// Receives MoveStarted with the mover once a move has begun.
/// </summary>
public interface IMoveStartedCallBack
{
	void MoveStarted(SgoMove mover);
}
