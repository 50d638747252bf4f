// Stand-in for UnityEngine's colliders and particle system: no physics engine; colliders keep their
// flags and PolygonCollider2D tests points against its polygon in world space.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D { }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = new Vector2[0];

        // Even-odd test of the point against the polygon's points carried through the transforms to world space.
        public bool OverlapPoint(Vector2 point)
        {
            var w = new Vector2[points.Length];
            for (int i = 0; i < w.Length; i++) w[i] = transform.TransformPoint(points[i]);
            bool inside = false;
            for (int i = 0, j = w.Length - 1; i < w.Length; j = i++)
                if ((w[i].y > point.y) != (w[j].y > point.y)
                    && point.x < (w[j].x - w[i].x) * (point.y - w[i].y) / (w[j].y - w[i].y) + w[i].x)
                    inside = !inside;
            return inside;
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }
}
