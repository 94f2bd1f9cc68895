// Stands in for UnityEngine.UI scrolling and layout: ScrollRect, LayoutGroup and GridLayoutGroup.
// They hold the values the game reads and sets; no layout is computed.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class ScrollRect : UIBehaviour
	{
		public float verticalNormalizedPosition { get; set; }
	}

	public abstract class LayoutGroup : UIBehaviour
	{
		public RectOffset padding { get; set; } = new RectOffset();
	}

	public class GridLayoutGroup : LayoutGroup
	{
		public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);

		public Vector2 spacing { get; set; } = Vector2.zero;
	}
}
