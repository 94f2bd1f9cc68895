// Stands in for UnityEngine.UI masking: Mask, MaskUtilities and StencilMaterial. No stencil buffer
// exists here: the depth is the count of active masks above, and stencil materials are plain copies.
using UnityEngine.EventSystems;
using UnityEngine.Rendering;

namespace UnityEngine.UI
{
	public class Mask : UIBehaviour
	{
		public RectTransform rectTransform
		{
			get { return GetComponent<RectTransform>(); }
		}

		public virtual bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
		{
			return true;
		}
	}

	public static class MaskUtilities
	{
		public static Transform FindRootSortOverrideCanvas(Transform start)
		{
			Transform root = start;
			while (root.parent != null)
			{
				root = root.parent;
			}
			return root;
		}

		public static int GetStencilDepth(Transform transform, Transform stopAfter)
		{
			int depth = 0;
			for (Transform t = transform.parent; t != null; t = t.parent)
			{
				Mask mask = t.GetComponent<Mask>();
				if (mask != null && mask.IsActive())
				{
					depth++;
				}
				if (t == stopAfter)
				{
					break;
				}
			}
			return depth;
		}
	}

	public static class StencilMaterial
	{
		public static Material Add(Material baseMat, int stencilID, StencilOp operation, CompareFunction compareFunction, ColorWriteMask colorWriteMask, int readMask, int writeMask)
		{
			return new Material(baseMat);
		}

		public static void Remove(Material customMat)
		{
		}
	}
}
