/*
 * Launches one missile enemy from this point and plays its launch feedback: a camera shake, a
 * sound and an effect spawned as a child. The missile copy goes under the shared enemy parent and
 * gets a fresh monster index. It sits at this point's distance from the world origin and is turned
 * to face outward along that direction. LaunchWithDelay defers Launch by a set time.
 */
using UnityEngine;
using DG.Tweening;

public class BossPunkMissileLaunchPoint : MonoBehaviour
{
    public enum EDir
    {
        Left = 0,
        Right = 1
    }

    public EnemyWrapBase Missile;
    public GameObject LaunchPE;
    public EDir Dir;

    public void Launch()
    {
        GameObject newMissile = Instantiate(Missile.gameObject, MonoSingleton<GamePlayCtrl>.Instance.EnemyParent.transform );
        newMissile.name = Missile.name;
        // The world position serves as a direction from the origin; its length becomes the missile
        // enemy's local y offset.
        Vector3 shootDir = transform.position;
        EnemyWrapBase wrap = newMissile.GetComponent<EnemyWrapBase>();
        if (wrap != null)
        {
            wrap.TheEnemy.Idx = IdxMgr.GetNextMonsterIdx();
            wrap.TheEnemy.transform.localPosition = new Vector3(0, shootDir.magnitude, wrap.TheEnemy.transform.localPosition.z);
            EnemyPunkMissile enemyPunkMissile = wrap.TheEnemy.GetComponent<EnemyPunkMissile>();
            if (enemyPunkMissile != null && Dir == EDir.Right)
            {
                // Right-side missiles spin the opposite way, and EnemyPunkMissile.Start keeps this
                // sign when it scales the speed.
                enemyPunkMissile.RT.Speed = -enemyPunkMissile.RT.Speed;
            }
        }
        float sign = 1;
        // Vector2.Angle is unsigned, so points right of the origin need a clockwise (negative) z
        // rotation; e.g. a point at (1,1) gives -45 degrees.
        if (shootDir.x > 0)
        {
            sign = -1;
        }
        newMissile.transform.Rotate(0, 0, sign * Vector2.Angle(new Vector2(0, 1), shootDir));
        newMissile.SetActive(true);

        Camera.main.DOShakePosition(0.2f, 0.18f);

        MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect("EnemyPunkMissileLaunch");
        //launch pe
        GameObject launchPE = Instantiate(LaunchPE, transform);
        launchPE.name = LaunchPE.name;
        launchPE.SetActive(true);
    }

    public void LaunchWithDelay(float interval)
    {
        // Invoke finds Launch by its name and calls it after interval seconds.
        Invoke("Launch", interval);
    }
}
