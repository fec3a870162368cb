// Stand-in for the Unity engine's Camera, orthographic only: it maps screen pixels (origin bottom
// left) to world units through its viewport rect and size, and back.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 1f;
        public Rect rect = new Rect(0, 0, 1, 1);
        public int cullingMask = -1;

        public static Camera main { get { return (Camera)Engine.Find(typeof(Camera)); } }

        private float HalfWidth
        {
            get { return orthographicSize * (rect.width * Screen.width) / (rect.height * Screen.height); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float u = (p.x / Screen.width - rect.x) / rect.width;
            float v = (p.y / Screen.height - rect.y) / rect.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (u * 2 - 1) * HalfWidth, c.y + (v * 2 - 1) * orthographicSize, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float u = ((p.x - c.x) / HalfWidth + 1) / 2;
            float v = ((p.y - c.y) / orthographicSize + 1) / 2;
            return new Vector3((rect.x + u * rect.width) * Screen.width, (rect.y + v * rect.height) * Screen.height, p.z - c.z);
        }
    }
}
