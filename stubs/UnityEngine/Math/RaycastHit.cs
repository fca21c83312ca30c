// Engine stand-in: UnityEngine.RaycastHit (Unity 4.x value type), real arithmetic.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
    }
}
