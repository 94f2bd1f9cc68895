/// <summary>
/// 差异化：gives each spawned instance some random variation of its details.
/// </summary>
public interface IDifferentiation
{
    void MakeDifference();
}
