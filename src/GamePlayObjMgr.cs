/*
 * Finds object pools by their path under this transform and caches them. It fetches bullets,
 * effects, guns and particles from those pools and recycles them back. Pool paths follow
 * "dir/namePool". Recycling finds the pool from the object's own name, so a pooled object's name
 * must match its pool's base name. Methods taking a full name split it as "dir.name". DestroyObj
 * removes an enemy at once and rebuilds the sector light a little later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GamePlayObjMgr : MonoBehaviour
{
    /// <summary>
    /// Child folder names under this manager that hold the pool objects.
    /// </summary>
    public const string BULLETS_POOLS_DIR = "BulletsPools";
    public const string FX_BLOOD_POOLS_DIR = "FXBloodPools";
    public const string FX_ENEMY_DEAD_POOLS_DIR = "FXEnemyDeadPools";

    /// <summary>
    /// Only pools that were found are cached. Missing paths are searched again with transform.Find
    /// on every call.
    /// </summary>
    protected Dictionary<string, GamePlayObjPool> _poolDict = new Dictionary<string, GamePlayObjPool>();

    public GamePlayObjPool GetPool(string poolName)
    {
        GamePlayObjPool targetPool = null;
        if (_poolDict.ContainsKey(poolName))
        {
            targetPool = _poolDict[poolName];
        }
        else
        {
            // Find takes a '/'-separated path below this transform, such as
            // "BulletsPools/DrillPool".
            Transform root = transform.Find(poolName);
            if (root != null)
            {
                targetPool = root.GetComponent<GamePlayObjPool>();
                if (targetPool != null)
                {
                    // A child with no GamePlayObjPool is not cached, so this method returns null
                    // for it every time.
                    _poolDict.Add(poolName, targetPool);
                }
            }
        }

        return targetPool;
    }

    public Bullet GetBulletByName(string name, Transform parent)
    {
        // For example, the name "Drill" looks up "BulletsPools/DrillPool".
        var pool = GetPool(BULLETS_POOLS_DIR + "/" + name + "Pool");

        if (pool == null)
        {
            Debug.LogError("can not get pool:" + name + "Pool");
            return null;
        }

        Transform fetched = pool.Fetch(parent);

        Bullet bullet = fetched.GetComponent<Bullet>();

        if (bullet != null)
        {
            // Every successful fetch gets a fresh index from IdxMgr. A reused bullet never keeps
            // its old Idx.
            bullet.Idx = IdxMgr.GetNextBulletIdx();
            return bullet;
        }

        return null;

    }
    /// <summary>
    /// go.name picks the pool. An object named "Drill" goes back to "BulletsPools/DrillPool". If no
    /// pool matches, the error is logged and the object is left as it is.
    /// </summary>
    public void RecycleBullet(GameObject go)
    {
        var pool = GetPool(BULLETS_POOLS_DIR + "/" + go.name + "Pool");

        if (pool == null)
        {
            Debug.LogError("can not get pool to recycle:" + go.name + "Pool");
            return;
        }

        pool.Recycle(go.transform);
    }

    /// <summary>
    /// Same lookup as bullets, but under FXBloodPools. Returns null when the fetched object has no
    /// SimpleAnimFX.
    /// </summary>
    public SimpleAnimFX GetBloodFXByName(string name, Transform parent)
    {
        var pool = GetPool(FX_BLOOD_POOLS_DIR + "/" + name + "Pool");

        if (pool == null)
        {
            Debug.LogError("can not get pool:" + name + "Pool");
            return null;
        }
        Transform fetched = pool.Fetch(parent);

        SimpleAnimFX fx = fetched.GetComponent<SimpleAnimFX>();

        if (fx != null)
        {
            return fx;
        }

        return null;

    }
    public void RecycleBloodFX(SimpleAnimFX fx)
    {
        var pool = GetPool(FX_BLOOD_POOLS_DIR + "/" + fx.name + "Pool");

        if (pool == null)
        {
            Debug.LogError("can not get pool to recycle:" + fx.name + "Pool");
            return;
        }

        pool.Recycle(fx.transform);
    }

    /// <summary>
    /// General form of the effect fetch. dir is any child path under this manager, not only the
    /// constants above.
    /// </summary>
    public SimpleAnimFX GetFXByName(string dir, string name, Transform parent)
    {
        var pool = GetPool(dir + "/" + name + "Pool");

        if (pool == null)
        {
            Debug.LogError("can not get pool:" + name + "Pool");
            return null;
        }
        Transform fetched = pool.Fetch(parent);

        SimpleAnimFX fx = fetched.GetComponent<SimpleAnimFX>();

        if (fx != null)
        {
            return fx;
        }

        return null;
    }

    /// <summary>
    /// Returns the raw GameObject, so it works for pooled objects without a SimpleAnimFX.
    /// </summary>
    public GameObject GetFXGOByName(string dir, string name, Transform parent)
    {
        var pool = GetPool(dir + "/" + name + "Pool");

        if (pool == null)
        {
            Debug.LogError("can not get pool:" + name + "Pool");
            return null;
        }
        Transform fetched = pool.Fetch(parent);
        return fetched.gameObject;
    }

    public SimpleAnimFX GetFXByFullName(string fullname, Transform parent)
    {
        // Full names take the form "dir.name", e.g. "FXBloodPools.Red" gives dir FXBloodPools and
        // name Red. Any other form is logged and gives null.
        string[] sArr = fullname.Split('.');
        if (sArr.Length != 2)
        {
            Debug.LogError("bad full name:" + fullname);
            return null;
        }
        return GetFXByName(sArr[0], sArr[1], parent);
    }

    public Gun GetGunByName(string dir, string name, Transform parent)
    {
        var pool = GetPool(dir + "/" + name + "Pool");

        if (pool == null)
        {
            Debug.LogError("can not get pool:" + name + "Pool");
            return null;
        }
        Transform fetched = pool.Fetch(parent);

        Gun gun = fetched.GetComponent<Gun>();

        if (gun != null)
        {
            return gun;
        }

        return null;
    }

    public Gun GetGunByFullName(string fullname, Transform parent)
    {
        // "A.B" splits into two parts. "A" or "A.B.C" gives one or three parts, which are logged
        // and give null.
        string[] sArr = fullname.Split('.');
        if (sArr.Length != 2)
        {
            Debug.LogError("bad full name:" + fullname);
            return null;
        }
        return GetGunByName(sArr[0], sArr[1], parent);
    }

    public SimpleParticleItem GetParticleItemByName(string dir, string name, Transform parent)
    {
        var pool = GetPool(dir + "/" + name + "Pool");

        if (pool == null)
        {
            Debug.LogError("can not get pool:" + name + "Pool");
            return null;
        }
        Transform fetched = pool.Fetch(parent);

        SimpleParticleItem p = fetched.GetComponent<SimpleParticleItem>();

        if (p != null)
        {
            return p;
        }

        return null;
    }
    public SimpleParticleItem GetParticleByFullName(string fullname, Transform parent)
    {
        string[] sArr = fullname.Split('.');
        if (sArr.Length != 2)
        {
            Debug.LogError("bad full name:" + fullname);
            return null;
        }
        return GetParticleItemByName(sArr[0], sArr[1], parent);
    }
    

    /// <summary>
    /// Works like RecycleBullet but for any pool folder. The folder given must be the one the
    /// object was fetched from.
    /// </summary>
    public void RecycleCommon (GameObject go, string poolDirName)
    {
        var pool = GetPool(poolDirName + "/" + go.name + "Pool");

        if (pool == null)
        {
            Debug.LogError("can not get pool to recycle:" + go.name + "Pool");
            return;
        }

        pool.Recycle(go.transform);
    }

    public void DestroyObj(Enemy enemy)
    {
        // The light is captured now and passed in, so the coroutine rebuilds that light even if
        // the sector's light changes later.
        StartCoroutine(DestroyEnemyProc(enemy, GamePlayCtrl.Instance.LightSector.TheLight));
    }

    /// <summary>
    /// Runs on this manager. If the manager is disabled or destroyed during the wait, the coroutine
    /// stops and the rebuild does not happen.
    /// </summary>
    IEnumerator DestroyEnemyProc(Enemy enemy, DynamicLight2D.DynamicLight light)
    {
        Object.DestroyImmediate(enemy.gameObject);
        // The enemy is gone at once. The rebuild waits about 0.01 s of scaled time, so it runs in
        // a later frame.
        yield return new WaitForSeconds(0.01f);
        light.Rebuild();
    }
}
