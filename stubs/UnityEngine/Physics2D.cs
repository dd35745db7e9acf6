// Stands in for the Unity engine: 2D physics with boxes, gravity, impulses, solids that bodies do not
// sink into, and the enter messages once each time two colliders meet.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D { Impulse }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;

        // Mass 1: the impulse is added to the velocity.
        public void AddForce(Vector2 force, ForceMode2D mode) { velocity += force; }
    }

    // A box of size centred on its object.
    public class Collider2D : Component
    {
        /// <summary>
        /// Unity's Collider2D has no size. Here every collider is an axis-aligned box, like a
        /// BoxCollider2D with no offset or rotation.
        /// </summary>
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public static class Physics2D
    {
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Clear() { touching.Clear(); }

        private static List<T> Active<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject gameObject in Engine.objects)
            {
                T component = gameObject.GetComponent<T>();
                if (component != null && gameObject.activeInHierarchy) found.Add(component);
            }
            return found;
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (Collider2D collider in Active<Collider2D>())
            {
                Vector2 centre = collider.transform.position;
                float dx = Math.Max(Math.Abs(point.x - centre.x) - collider.size.x / 2, 0);
                float dy = Math.Max(Math.Abs(point.y - centre.y) - collider.size.y / 2, 0);
                if ((layerMask & (1 << collider.gameObject.layer)) != 0 && dx * dx + dy * dy <= radius * radius) return collider;
            }
            return null;
        }

        // How far two boxes overlap on each axis; both positive when they overlap.
        private static Vector2 Overlap(Collider2D a, Collider2D b)
        {
            Vector2 d = a.transform.position - b.transform.position;
            return new Vector2((a.size.x + b.size.x) / 2 - Math.Abs(d.x), (a.size.y + b.size.y) / 2 - Math.Abs(d.y));
        }

        /// <summary>
        /// This runs one step per frame using that frame's deltaTime, whereas Unity steps 2D
        /// physics on its own fixed timestep, independent of the frame length.
        /// </summary>
        internal static void Step()
        {
            float dt = Time.deltaTime;
            List<Rigidbody2D> bodies = Active<Rigidbody2D>();
            foreach (Rigidbody2D body in bodies)
            {
                body.velocity.y -= 9.81f * body.gravityScale * dt;
                body.transform.position += (Vector3)(body.velocity * dt);
            }

            List<Collider2D> colliders = Active<Collider2D>();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            List<(Collider2D, Collider2D)> met = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    (Collider2D, Collider2D) pair = (colliders[i], colliders[j]);
                    Vector2 overlap = Overlap(colliders[i], colliders[j]);
                    if (colliders[i].gameObject == colliders[j].gameObject || overlap.x <= 0 || overlap.y <= 0) continue;
                    now.Add(pair);
                    if (!touching.Contains(pair)) met.Add(pair);
                }
            }
            touching = now;

            // A body is pushed out of a solid the shorter way, and stops on that axis.
            foreach (Rigidbody2D body in bodies)
            {
                Collider2D own = body.GetComponent<Collider2D>();
                if (own == null || own.isTrigger) continue;
                foreach (Collider2D solid in colliders)
                {
                    Vector2 overlap = Overlap(own, solid);
                    if (solid.isTrigger || solid.gameObject == own.gameObject || overlap.x <= 0 || overlap.y <= 0) continue;
                    Vector2 d = own.transform.position - solid.transform.position;
                    if (overlap.x < overlap.y)
                    {
                        body.transform.position += new Vector3(d.x < 0 ? -overlap.x : overlap.x, 0, 0);
                        body.velocity.x = 0;
                    }
                    else
                    {
                        body.transform.position += new Vector3(0, d.y < 0 ? -overlap.y : overlap.y, 0);
                        body.velocity.y = 0;
                    }
                }
            }

            // Enter messages go to any overlapping pair, even when neither object has the
            // Rigidbody2D that Unity requires for contacts; Stay and Exit messages are never sent,
            // unlike in Unity.
            foreach ((Collider2D a, Collider2D b) in met)
            {
                if (!a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) continue;
                if (a.isTrigger || b.isTrigger)
                {
                    Engine.SendToObject(a.gameObject, "OnTriggerEnter2D", b);
                    Engine.SendToObject(b.gameObject, "OnTriggerEnter2D", a);
                }
                else
                {
                    Engine.SendToObject(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                    Engine.SendToObject(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                }
            }
        }
    }
}
