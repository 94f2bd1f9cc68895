/*
 * BiggerLight raises the light radius to 1.3 and swaps the normal mask for the bigger one; nothing
 * here shrinks it back.
 */
using UnityEngine;
using DynamicLight2D;

public class PlayerCenterLight : MonoBehaviour 
{
    public DynamicLight TheLight;
    public GameObject MaskNormal;
    public GameObject MaskBigger;

    public void BiggerLight()
    {
        this.TheLight.LightRadius = 1.3f;
        this.MaskNormal.SetActive(false);
        this.MaskBigger.SetActive(true);
    }
}
