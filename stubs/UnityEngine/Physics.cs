// Stand-in for the Unity engine (not the engine): bodies that take forces for mass 1, colliders as
// boxes, and 2D ray casts. Nothing moves on its own: contacts are sent by the engine's part.
using System;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionY = 2,
        FreezeRotation = 4
    }

    public enum RigidbodyConstraints
    {
        FreezeRotation = 112
    }

    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public RigidbodyConstraints2D constraints;

        // A force acts over one 0.02 s physics step, an impulse at once.
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity = velocity + force * (mode == ForceMode2D.Force ? 0.02f : 1f);
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public RigidbodyConstraints constraints;

        public void AddForce(Vector3 force)
        {
            velocity = velocity + force * 0.02f;
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class PolygonCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
        // The other object's collider.
        public Collision2D(Collider2D collider)
        {
            this.collider = collider;
        }

        public Collider2D collider { get; }
        public Transform transform => collider.transform;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        // The nearest enabled collider on an active object whose layer is in the mask; each collider
        // is a box around its object's position, 1 by 1 unless it is a BoxCollider2D.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask = -1)
        {
            RaycastHit2D hit = new RaycastHit2D();
            float length = Vector2.Distance(direction, Vector2.zero);
            float nearest = distance;
            foreach (GameObject gameObject in GameObject.all)
            {
                Collider2D collider = gameObject.GetComponent<Collider2D>();
                if (collider == null || !collider.enabled || !gameObject.activeSelf || (layerMask & 1 << gameObject.layer) == 0)
                {
                    continue;
                }
                Vector2 centre = gameObject.transform.position;
                Vector2 half = (collider is BoxCollider2D box ? box.size : new Vector2(1, 1)) * 0.5f;
                float enter = 0;
                float exit = nearest;
                if (Slab(origin.x, direction.x / length, centre.x - half.x, centre.x + half.x, ref enter, ref exit)
                    && Slab(origin.y, direction.y / length, centre.y - half.y, centre.y + half.y, ref enter, ref exit))
                {
                    nearest = enter;
                    hit.collider = collider;
                }
            }
            return hit;
        }

        private static bool Slab(float origin, float direction, float min, float max, ref float enter, ref float exit)
        {
            if (direction == 0)
            {
                return origin >= min && origin <= max;
            }
            float near = (min - origin) / direction;
            float far = (max - origin) / direction;
            enter = Math.Max(enter, Math.Min(near, far));
            exit = Math.Min(exit, Math.Max(near, far));
            return enter <= exit;
        }
    }
}
