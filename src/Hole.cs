/*
 * Mask whose raycast filter accepts points only outside its rectangle, and accepts every point
 * while it is inactive or disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hole : Mask
{
    public override bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        if (!isActiveAndEnabled)
        {
            return true;
        }
        return !RectTransformUtility.RectangleContainsScreenPoint(rectTransform, sp, eventCamera);
    }
}
