/// <summary>
/// A spawner a WaveStep starts. HasFinished lets the wave tell when the step is done.
/// </summary>
public interface IEnemySpawner
{
    void StartSpawn();
    bool HasFinished();
}
