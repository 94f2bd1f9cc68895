// Stand-in for the 2D Dynamic Lights package (DynamicLight2D.DynamicLight and its Fire flicker): no light mesh
// is built, the components only hold the values the game sets and reads.
using UnityEngine;

namespace DynamicLight2D
{
    public class DynamicLight : MonoBehaviour
    {
        public float LightRadius { get; set; }
        public float RangeAngle { get; set; }
        public Color LightColor;
        public Vector2 uv_Scale;

        // Would rebuild the light mesh; there is no mesh here.
        public void Rebuild() { }
    }

    // The flicker effect the game adds to and removes from a light's object; it has no called members.
    public class Fire : MonoBehaviour { }
}
