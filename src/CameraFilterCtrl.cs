/*
 * Switches camera filter components on and off. Only the water filter is timed, and Update turns
 * it off once its end time passes.
 */
using UnityEngine;

public class CameraFilterCtrl : MonoBehaviour
{
    
    public CameraFilterPack_Drawing_Manga_FlashWhite FlashWhiteAsBossDead;
    public CameraFilterPack_AAA_SuperHexagon HexagonAsShield;
    public CameraFilterPack_Light_Water2 WaterEffAsAlcohol;

    float _stopAlcoholEffAt = 0f;
    protected bool _hasAlcoholEff = false;

    public void AddAlcoholEffect(float duration) { 
        // A second call while the effect is active replaces the end time, so duration 5 at time 10
        // ends at 15 whatever was set before.
        _stopAlcoholEffAt = Time.time + duration;
        _hasAlcoholEff = true;
        WaterEffAsAlcohol.enabled = true;
    }

    protected void Update() { 
        if (_hasAlcoholEff)
        {
            if (_stopAlcoholEffAt <= Time.time)
            {
                _hasAlcoholEff = false;
                _stopAlcoholEffAt = 0f;
                WaterEffAsAlcohol.enabled = false;
            }
        }
    }

    public void StopAllEff() {
        FlashWhiteAsBossDead.enabled = false;
        HexagonAsShield.enabled = false;
        WaterEffAsAlcohol.enabled = false;
    }
}
