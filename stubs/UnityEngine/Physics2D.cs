// Stand-in for the Unity engine's 2D physics (UnityEngine): axis-aligned trigger boxes that send
// OnTriggerEnter2D / OnTriggerExit2D when they start or stop overlapping.
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal virtual Vector2 Size { get { return Vector2.zero; } }

        internal bool Live { get { return !destroyed && enabled && gameObject.activeInHierarchy; } }

        internal bool Overlaps(Collider2D other)
        {
            Vector3 a = transform.TransformPoint(offset), b = other.transform.TransformPoint(other.offset);
            Vector2 extentA = Extent(), extentB = other.Extent();
            return Mathf.Abs(a.x - b.x) < (extentA.x + extentB.x) / 2 && Mathf.Abs(a.y - b.y) < (extentA.y + extentB.y) / 2;
        }

        /// <summary>The width and height of the box in the world, turned with its object.</summary>
        private Vector2 Extent()
        {
            Vector3 scale = transform.lossyScale;
            float w = Mathf.Abs(Size.x * scale.x), h = Mathf.Abs(Size.y * scale.y);
            Vector3 along = Transform.Turn(new Vector3(1, 0, 0), transform.worldAngle);
            float cos = Mathf.Abs(along.x), sin = Mathf.Abs(along.y);
            return new Vector2(cos * w + sin * h, sin * w + cos * h);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Size { get { return size; } }
    }

    /// <summary>A 3D collider; no script here gives one a body, so it never touches anything.</summary>
    public class Collider : Behaviour { }

    public static class Physics2D
    {
        internal static void Simulate()
        {
            var live = Engine.Colliders.ToList();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider2D a = live[i], b = live[j];
                    if (a.gameObject == b.gameObject) continue;
                    if (!a.Live || !b.Live || !(a.isTrigger || b.isTrigger)) { Engine.Forget(a, b); continue; }
                    Engine.Touching(a, b, a.Overlaps(b));
                }
        }
    }
}
