/// <summary>
/// Marks a scene; nothing calls through it.
/// </summary>
public interface IScene
{
}
