/// <summary>
/// Anything an arrow can hit and react to; ArrowFlight calls it on the object it sticks in.
/// </summary>
public interface IArrowReactive
{
    void OnArrowHit(ArrowFlight arrow);
}
