// Stand-in for the Unity engine's Transform: local position, scale and rotation under a parent.
// Rotation moves no point here: the game's sprites only turn to face left or right.
namespace UnityEngine
{
    public sealed class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion localRotation;

        public Transform parent;

        public Vector3 lossyScale
        {
            get { return parent == null ? localScale : Scale(parent.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + Scale(parent.lossyScale, localPosition); }
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 offset = point - position;
            Vector3 scale = lossyScale;
            return new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
        }

        private static Vector3 Scale(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }
    }
}
