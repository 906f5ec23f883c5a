// Stand-in for Unity's physics components (Collider, BoxCollider, SphereCollider, CapsuleCollider, Rigidbody, Collider2D, BoxCollider2D): axis-aligned bounds only.
using System;

namespace UnityEngine
{
    /// <summary>Host.Step sends OnTriggerEnter when the bounds of two active colliders, one a trigger, begin to overlap.</summary>
    public class Collider : Component
    {
        public bool isTrigger { get; set; }
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);

        internal static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
        internal static float MaxAbs(Vector3 v) => Math.Max(Math.Abs(v.x), Math.Max(Math.Abs(v.y), Math.Abs(v.z)));
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                var scale = transform.lossyScale;
                return new Bounds(transform.position, Abs(new Vector3(size.x * scale.x, size.y * scale.y, size.z * scale.z)));
            }
        }
    }

    /// <summary>A sphere of radius 0.5.</summary>
    public class SphereCollider : Collider
    {
        public override Bounds bounds => Sphere(transform);

        internal static Bounds Sphere(Transform t)
        {
            float r = MaxAbs(t.lossyScale);
            return new Bounds(t.position, new Vector3(r, r, r));
        }
    }

    /// <summary>Treated as a sphere of radius 0.5.</summary>
    public class CapsuleCollider : Collider
    {
        public override Bounds bounds => SphereCollider.Sphere(transform);
    }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
    }

    /// <summary>Not part of the trigger checks.</summary>
    public class Collider2D : Behaviour
    {
        public Vector2 offset { get; set; }
        public virtual Bounds bounds => new Bounds(transform.position + (Vector3)offset, Vector3.zero);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        public override Bounds bounds
        {
            get
            {
                var scale = transform.lossyScale;
                return new Bounds(transform.position + new Vector3(offset.x * scale.x, offset.y * scale.y, 0f), Abs(new Vector3(size.x * scale.x, size.y * scale.y, 0f)));
            }
        }

        static Vector3 Abs(Vector3 v) => Collider.Abs(v);
    }
}
