// Stand-in for the game engine's 2D physics (not the engine): axis-aligned boxes (rotation and
// scale ignored), gravity, blocking, one-way effectors, trigger messages and raycasts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        const float Skin = 1e-4f;

        public Vector2 size { get; set; } = new Vector2(1, 1);
        public Vector2 offset { get; set; }
        public bool isTrigger { get; set; }

        internal Vector2 min => (Vector2)transform.position + offset - size * 0.5f;
        internal Vector2 max => (Vector2)transform.position + offset + size * 0.5f;

        internal bool Overlaps(Collider2D o) =>
            min.x < o.max.x - Skin && max.x > o.min.x + Skin && min.y < o.max.y - Skin && max.y > o.min.y + Skin;
    }

    public class BoxCollider2D : Collider2D { }

    public class PolygonCollider2D : Collider2D { }

    public class PlatformEffector2D : Behaviour
    {
        public float rotationalOffset { get; set; }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public bool isKinematic { get; set; }
        public float mass { get; set; } = 1;

        /// <summary>A force applied over one physics step of 0.02 s.</summary>
        public void AddForce(Vector2 force) => velocity += force * (0.02f / mass);
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Transform transform => collider ? collider.transform : null;
    }

    public static class Physics2D
    {
        internal static HashSet<(Collider2D, Collider2D)> touching = new();

        static List<Collider2D> Colliders() => Engine.objects.Where(g => g.activeInHierarchy)
            .SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled).ToList();

        internal static void Step(float dt)
        {
            var colliders = Colliders();
            var bodies = Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b).ToList();
            foreach (var body in bodies.Where(b => !b.isKinematic && dt > 0))
            {
                var box = body.GetComponents<Collider2D>().FirstOrDefault(c => c.enabled && !c.isTrigger);
                // Gravity here is a fixed -9.81 units per second squared. Unity takes gravity from
                // the project's physics settings and scales it per body by gravityScale.
                var v = body.velocity + new Vector2(0, -9.81f * dt);
                for (int axis = 0; axis < 2; axis++)
                {
                    var move = axis == 0 ? new Vector3(v.x * dt, 0, 0) : new Vector3(0, v.y * dt, 0);
                    float bottom = box ? box.min.y : 0;
                    body.transform.position += move;
                    var blockers = box ? colliders.Where(c => Blocks(c, box, axis, v, bottom)).ToList() : new List<Collider2D>();
                    if (blockers.Count == 0) continue;
                    var p = body.transform.position;
                    float half = box.size[axis] * 0.5f, edge = v[axis] > 0 ? blockers.Min(c => c.min[axis]) - half : blockers.Max(c => c.max[axis]) + half;
                    if (axis == 0) { p.x = edge - box.offset.x; v.x = 0; }
                    else { p.y = edge - box.offset.y; v.y = 0; }
                    body.transform.position = p;
                }
                body.velocity = v;
            }

            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (var body in bodies)
                foreach (var a in body.GetComponents<Collider2D>().Where(colliders.Contains))
                    foreach (var t in colliders.Where(t => t.isTrigger && t.gameObject != body.gameObject && a.Overlaps(t)))
                        now.Add((a, t));
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToList()) Send(pair, "OnTriggerExit2D");
            var before = touching;
            touching = now;
            foreach (var pair in now) Send(pair, before.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
        }

        /// <summary>A solid collider blocks what moves into it; one with an effector blocks only a body
        /// that falls onto it from above, and only while the effector's offset is 0.</summary>
        static bool Blocks(Collider2D c, Collider2D box, int axis, Vector2 v, float bottomBefore)
        {
            if (c.isTrigger || c.gameObject == box.gameObject || !c.Overlaps(box)) return false;
            var effector = c.GetComponent<PlatformEffector2D>();
            // Any effector on the object acts here, although Unity needs the collider's
            // usedByEffector flag. A nonzero rotationalOffset lets every body pass, whereas in
            // Unity it turns the one-way direction.
            return !effector || (axis == 1 && v.y < 0 && effector.rotationalOffset == 0 && bottomBefore >= c.max.y - 1e-3f);
        }

        static void Send((Collider2D body, Collider2D trigger) pair, string message)
        {
            foreach (var c in pair.trigger.gameObject.components.ToList()) Engine.Call(c, message, pair.body);
            foreach (var c in pair.body.gameObject.components.ToList()) Engine.Call(c, message, pair.trigger);
        }

        /// <summary>The nearest enabled solid collider in the layer mask that the ray meets, one that
        /// holds the origin included.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Collider2D nearest = null;
            float nearestAt = float.MaxValue;
            // Trigger colliders are always skipped here, whereas Unity's raycasts report triggers
            // by default.
            foreach (var c in Colliders().Where(c => !c.isTrigger && (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                float enter = 0, exit = distance;
                for (int axis = 0; axis < 2; axis++)
                {
                    if (Math.Abs(direction[axis]) < 1e-6f)
                    {
                        if (origin[axis] < c.min[axis] || origin[axis] > c.max[axis]) exit = -1;
                        continue;
                    }
                    float a = (c.min[axis] - origin[axis]) / direction[axis], b = (c.max[axis] - origin[axis]) / direction[axis];
                    enter = Math.Max(enter, Math.Min(a, b));
                    exit = Math.Min(exit, Math.Max(a, b));
                }
                if (enter <= exit && enter < nearestAt)
                {
                    nearest = c;
                    nearestAt = enter;
                }
            }
            // Only the collider is filled in. A Unity hit also carries point, normal, distance and
            // fraction.
            return new RaycastHit2D { collider = nearest };
        }
    }
}
