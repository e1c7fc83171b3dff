// Stand-in for UnityEngine's 2D physics: Rigidbody2D integrates its forces and velocity with drag each frame;
// colliders only hold their shape. No collision detection: the host delivers triggers and collisions.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float drag;
        Vector2 force;
        public void AddForce(Vector2 f) { force += f; }
        /// <summary>
        /// No gravity is applied, unlike Unity, where a dynamic body also falls under
        /// Physics2D.gravity times its gravityScale, which defaults to 1.
        /// </summary>
        internal void Step(float dt)
        {
            velocity += force * dt;
            force = Vector2.zero;
            velocity *= 1f / (1f + dt * drag);
            transform.position += (Vector3)(velocity * dt);
        }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public bool isTrigger;
        internal virtual bool Overlaps(Vector2 point, float radius) { return Vector2.Distance((Vector2)transform.position + offset, point) <= radius; }
    }
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        /// <summary>
        /// The box ignores the transform's scale and rotation, unlike Unity's colliders, which
        /// follow both.
        /// </summary>
        internal override bool Overlaps(Vector2 p, float r)
        {
            Vector2 c = (Vector2)transform.position + offset;
            return System.Math.Abs(p.x - c.x) <= size.x / 2 + r && System.Math.Abs(p.y - c.y) <= size.y / 2 + r;
        }
    }
    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override bool Overlaps(Vector2 p, float r) { return Vector2.Distance((Vector2)transform.position + offset, p) <= radius + r; }
    }
    public class CapsuleCollider2D : Collider2D { }

    public class Collision2D
    {
        public Collision2D(Collider2D collider) { this.collider = collider; }
        public Collider2D collider { get; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics2D
    {
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
        {
            return Object.FindObjectsOfType<Collider2D>().Where(c => c.Overlaps(point, radius)).ToArray();
        }
    }

    public static class RectTransformUtility
    {
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            Vector2 c = cam != null ? (Vector2)cam.WorldToScreenPoint(rect.position) : (Vector2)rect.position;
            return System.Math.Abs(screenPoint.x - c.x) <= rect.sizeDelta.x / 2 && System.Math.Abs(screenPoint.y - c.y) <= rect.sizeDelta.y / 2;
        }
    }
}
