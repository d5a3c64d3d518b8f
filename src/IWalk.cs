/// <summary>
/// A waiting-room animal that walks out when the player taps it.
/// </summary>
public interface IWalk
{
    void f_Move();
}
