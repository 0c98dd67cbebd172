/// <summary>
/// Pulse hint contract shared by items, boxes and group buttons.
/// </summary>
public interface IAnimate
{
    void StartAnimate();
    void StopAnimate();
}
