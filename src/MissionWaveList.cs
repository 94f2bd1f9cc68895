/*
 * Looks up mission data stored under child objects named missions_N. One method reads the
 * MissionConfig on that child; the other clones each wave child under a given parent.
 */
using UnityEngine;

public class MissionWaveList : MonoBehaviour {

	public MissionConfig GetMissionConfig( int mission )
    {
        Transform trans = transform.Find("missions_" + mission);

        // A missing mission returns null here without logging, unlike the wave lookup.
        if (trans == null)
        {
            return null;
        }

        MissionConfig config = trans.GetComponent<MissionConfig>();

        return config;
    }

    public WaveCtrl[] GetMissionCloneWaves( int mission, Transform parent )
    {
        Transform trans = transform.Find("missions_" + mission);

        if (trans == null)
        {
            Debug.LogError("no dir error!!!missions_" + mission);
            return null;
        }

        if (trans.childCount == 0)
        {
            Debug.LogError("mission dir has no child error!!!missions_" + mission);
            return null;
        }

        // Any failure returns null. Waves cloned before reaching a child without a WaveCtrl remain
        // under parent.
        WaveCtrl[] Waves = new WaveCtrl[trans.childCount];

        // Clone
        for (int i = 0; i < trans.childCount; i++)
        {
            Transform childTrans = trans.GetChild(i);
            // Each clone keeps its template's name and is activated, so a template stored inactive
            // still yields an active wave.
            GameObject go = GameObject.Instantiate(childTrans.gameObject, parent);
            go.name = childTrans.gameObject.name;
            go.SetActive(true);

            WaveCtrl wave = go.GetComponent<WaveCtrl>();

            if(wave == null)
            {
                Debug.LogError("mission WaveCtrl error!!!missions_" + mission);
                return null;
            }

            Waves[i] = wave;
        }
        
        return Waves;
    }
}
