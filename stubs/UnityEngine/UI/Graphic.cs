// Stands in for UnityEngine.UI graphics: Graphic, MaskableGraphic, Image and Text. They hold the
// values the game sets; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		public Color color { get; set; } = Color.white;

		public virtual void SetNativeSize()
		{
		}
	}

	public abstract class MaskableGraphic : Graphic
	{
		protected bool m_ShouldRecalculateStencil = true;
		protected int m_StencilValue;
		protected Material m_MaskMaterial;

		public bool maskable { get; set; } = true;

		public virtual Material GetModifiedMaterial(Material baseMaterial)
		{
			return baseMaterial;
		}
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite { get; set; }
	}

	public class Text : MaskableGraphic
	{
		public string text { get; set; } = "";
	}
}
