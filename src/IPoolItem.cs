/// <summary>
/// An object kept by a GamePlayObjPool. ReuseReset runs each time the pool hands it out, since
/// Awake and Start run only once per instance.
/// </summary>
public interface IPoolItem
{
    void ReuseReset();
}
