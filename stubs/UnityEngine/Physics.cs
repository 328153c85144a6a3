// Stands in for the Unity engine's 2D physics, plainly: bodies move by their velocity each frame, colliders
// are boxes around their object's position, and a new contact stops the body or calls the triggers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        /// <summary>
        /// This stub applies no gravity, so gravityScale has no effect, unlike Unity, where it
        /// scales the world gravity acting on the body.
        /// </summary>
        public float gravityScale = 1;

        public void AddForce(Vector2 force) => velocity += force * (Time.deltaTime / mass);
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        internal virtual Vector2 half => Vector2.zero;
        internal bool Live => enabled && gameObject.activeInHierarchy;

        public bool OverlapPoint(Vector2 point) => Live && Overlaps(point, Vector2.zero);

        internal bool Overlaps(Vector2 center, Vector2 extent)
        {
            Vector2 d = (Vector2)transform.position - center;
            return Math.Abs(d.x) < half.x + extent.x && Math.Abs(d.y) < half.y + extent.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 half => size * 0.5f;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        /// <summary>
        /// A circle is tested here as the square around it, so a touch at the corners counts,
        /// unlike Unity, which tests the true circle.
        /// </summary>
        internal override Vector2 half => new Vector2(radius, radius);
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    static class Physics2D
    {
        static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        internal static void Step()
        {
            var colliders = GameObject.Active<Collider2D>();
            foreach (var body in GameObject.Active<Rigidbody2D>())
            {
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
                var own = body.GetComponent<Collider2D>();
                if (own == null) continue;
                foreach (var other in colliders)
                {
                    if (other.gameObject == body.gameObject) continue;
                    if (!own.Live || !other.Live || !other.Overlaps(own.transform.position, own.half))
                    {
                        contacts.Remove((own, other));
                        continue;
                    }
                    if (!contacts.Add((own, other)) || contacts.Contains((other, own))) continue;
                    if (own.isTrigger || other.isTrigger)
                    {
                        EngineHost.SendAll(own.gameObject, "OnTriggerEnter2D", other);
                        EngineHost.SendAll(other.gameObject, "OnTriggerEnter2D", own);
                    }
                    else
                    {
                        body.velocity = Vector2.zero;
                        EngineHost.SendAll(own.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = other.gameObject });
                        EngineHost.SendAll(other.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = own.gameObject });
                    }
                }
            }
        }
    }
}
