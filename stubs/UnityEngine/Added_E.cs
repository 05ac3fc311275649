// Stand-in for engine members the farm and activity scripts call that the other stand-in files lack:
// the old Transform.RotateAround(axis, angle), a turn about an axis through the object's own position.
namespace UnityEngine
{
    public partial class Transform
    {
        public void RotateAround(Vector3 axis, float angle)
        {
            RotateAround(position, axis, angle);
        }
    }
}
