/// <summary>
/// Something the player taps: the input controller calls f_Click on the collider's object.
/// </summary>
public interface IClick
{
    void f_Click();
}
