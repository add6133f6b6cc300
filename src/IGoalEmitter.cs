/// <summary>
/// Publishes an Emitted event that hands subscribers an int value.
/// </summary>
public interface IGoalEmitter
{
    event System.Action<int> Emitted;
}
