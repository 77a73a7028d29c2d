// Stand-in for the Unity engine (not Unity itself): plain 2D bodies and colliders. Bodies move
// by velocity and gravity (kinematic ones by velocity alone, taking no force); colliders overlap as boxes and circles (rotation ignored) and
// send trigger messages. A collider starts as a trigger (isTrigger true), unlike Unity, since all of the
// game's colliders but the hero's, floors and platforms are triggers; the only solid contact is a falling
// body with a solid collider landing on top of a solid collider that has no body.
using System;

namespace UnityEngine
{
    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public float mass = 1f;
        public bool isKinematic;

        /// <summary>Changes the velocity by force / mass over one physics step; a kinematic body takes no force.</summary>
        public void AddForce(Vector2 force) { if (!isKinematic) velocity += force / mass * Time.fixedDeltaTime; }
        public void AddForceAtPosition(Vector2 force, Vector2 position) => AddForce(force);
    }

    public abstract class Collider2D : Behaviour
    {
        public Vector2 offset;
        public bool isTrigger = true;

        internal Vector2 Center
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y);
            }
        }
        internal abstract Vector2 HalfExtents { get; }
        internal float Radius => HalfExtents.x;

        internal static bool Overlap(Collider2D a, Collider2D b)
        {
            if (a is CircleCollider2D && b is CircleCollider2D)
                return (a.Center - b.Center).magnitude < a.Radius + b.Radius;
            if (a is CircleCollider2D) return b.OverlapsCircle(a.Center, a.Radius);
            if (b is CircleCollider2D) return a.OverlapsCircle(b.Center, b.Radius);
            Vector2 d = a.Center - b.Center, e = a.HalfExtents + b.HalfExtents;
            return Math.Abs(d.x) < e.x && Math.Abs(d.y) < e.y;
        }

        internal bool OverlapsCircle(Vector2 point, float radius)
        {
            Vector2 c = Center, h = HalfExtents;
            if (this is CircleCollider2D) return (c - point).magnitude < h.x + radius;
            float nx = Math.Clamp(point.x, c.x - h.x, c.x + h.x), ny = Math.Clamp(point.y, c.y - h.y, c.y + h.y);
            return (new Vector2(nx, ny) - point).magnitude < radius;
        }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 HalfExtents
        {
            get { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2); }
        }
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2 HalfExtents
        {
            get { Vector3 s = transform.lossyScale; float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); return new Vector2(r, r); }
        }
    }

    public sealed class FixedJoint2D : Behaviour { }

    public static class Physics2D
    {
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) => Engine.OverlapCircle(point, radius);
    }

    public struct Ray2D { }
    public struct RaycastHit2D { }
}
