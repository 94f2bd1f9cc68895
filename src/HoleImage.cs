/*
 * Image that draws only where the stencil differs from its mask depth's value, so it covers
 * everything except the region a parent Mask marks.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

// UGUI 挖洞Image 要实现挖洞效果, 注意 此组件需要加在 mask 的子物体上
public class HoleImage : Image
{
    public override Material GetModifiedMaterial(Material baseMaterial)
    {
        Material toUseMat = baseMaterial;

        // 如果需要 更新 StencilValue, 则找到父物体的 mask, 获取其 StencilValue
        if (m_ShouldRecalculateStencil)
        {
            Transform rootCanvas = MaskUtilities.FindRootSortOverrideCanvas(this.transform);
            //获取层级
            m_StencilValue = maskable ? MaskUtilities.GetStencilDepth(this.transform, rootCanvas) : 0;
            m_ShouldRecalculateStencil = false;
        }

        Mask mask = GetComponent<Mask>();
        if (m_StencilValue > 0)
        {
            if (mask == null || !mask.IsActive())
            {
                // At depth 2, the reference and read mask are both 3, and write mask 0 leaves the
                // stencil unchanged. The previous material is released before the new one replaces
                // it.
                Material maskMaterial = StencilMaterial.Add(toUseMat, (1 << m_StencilValue) - 1, StencilOp.Keep, CompareFunction.NotEqual, ColorWriteMask.All, (1 << m_StencilValue) - 1, 0);
                StencilMaterial.Remove(m_MaskMaterial);
                m_MaskMaterial = maskMaterial;
                toUseMat = m_MaskMaterial;
            }
        }

        return toUseMat;
    }
}
