// Stand-in for the Unity engine's conversions between Color and Vector4 (r, g, b, a as x, y, z, w),
// which the engine makes implicit both ways.
namespace UnityEngine
{
    public partial struct Color
    {
        public static implicit operator Color(Vector4 v) { return new Color(v.x, v.y, v.z, v.w); }
        public static implicit operator Vector4(Color c) { return new Vector4(c.r, c.g, c.b, c.a); }
    }
}
