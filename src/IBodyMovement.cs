/// <summary>
/// How an enemy body moves. Enemy finds it with GetComponent in Awake; the speed multiplier scales
/// the movement's starting speed.
/// </summary>
public interface IBodyMovement
{
    void SetMoveSpeedMulti(float multi);
    float GetMoveSpeedMulti();
    void StartMove();
    void StopMove();
}
