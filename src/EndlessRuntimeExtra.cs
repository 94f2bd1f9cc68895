/*
 * Per-level modifier flags and rates that the game sets and then clears. ResetInLevelEnd clears
 * most of them. HasLevelBack and HasLevelNext are not cleared there. The skill-forbidden flag is
 * different: ResetInLevelStart turns the forbidding on at the player when the flag is set, and
 * ResetInLevelEnd clears the flag and cancels it.
 */
using UnityEngine;

[System.Serializable]
public class EndlessRuntimeExtra 
{
    public float NextLevelReduceEnemyRate = 0;
    public float NextLevelIncreaseEnemyRate = 0;
    public bool NextSkillForbbiden = false;
    public bool ReverseAim = false;

	public bool HasLevelBack = false;
	public bool HasLevelNext = false;
    public bool TimeFaster = false;
	
    public bool GlassHeart = false;
	public bool PowerUp = false;

	public bool NextWaveWormDisaster = false;
	public bool NextWaveJumper = false;
	public bool NextWaveUnderground = false;
	public bool NextWaveSmoke = false;
	public bool NextWaveRacing = false;
	public bool NextWaveMothers = false;

    public void ResetInLevelEnd ()
    {
        NextLevelReduceEnemyRate = 0;
        NextLevelIncreaseEnemyRate = 0;
        TimeFaster = false;

        GlassHeart = false;
        PowerUp = false;
        // The player is told to cancel only when the flag was set, so a level without this
        // modifier never calls into the player.
        if(NextSkillForbbiden)
        {
            NextSkillForbbiden = false;
            GamePlayCtrl.Instance.Player.CheckAndCancelSkillForbidden();    
        }
        ReverseAim = false;

		NextWaveWormDisaster = false;
		NextWaveJumper = false;
		NextWaveUnderground = false;
		NextWaveSmoke = false;
		NextWaveRacing = false;
		NextWaveMothers = false;
    }


    /// <summary>
    /// Call this after the flag is set for the coming level. ResetInLevelEnd then undoes the
    /// forbidding at that level's end.
    /// </summary>
    public void ResetInLevelStart ()
    {
        if(NextSkillForbbiden)
        {
            GamePlayCtrl.Instance.Player.StartSkillForbidden();
        }
    }
    
}
