// Stand-in for Unity's physics (PhysX is native): trigger contacts only, nothing is moved or pushed.
// Once a frame, after Update, every two active, enabled colliders that overlap, where at least one is a trigger and at
// least one has a Rigidbody (on its object or a parent), get OnTriggerEnter, then OnTriggerStay each frame while they
// overlap, and OnTriggerExit when they part: sent to the scripts of each collider's object (and of its Rigidbody's object),
// with the other Collider. Shapes in world space: a box by center and size, a capsule by center, radius, height and
// direction, both scaled and turned by their transform.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    static class Physics
    {
        struct Pair
        {
            public Collider a, b;
            public override bool Equals(object o) { return o is Pair p && ((ReferenceEquals(p.a, a) && ReferenceEquals(p.b, b)) || (ReferenceEquals(p.a, b) && ReferenceEquals(p.b, a))); }
            public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(a) ^ System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(b); }
        }

        // A shape as a box (center, three axes, half extents) grown by a radius: a capsule is its segment's box plus its radius.
        struct Shape
        {
            public Vector3 c;
            public Vector3[] u;
            public float[] h;
            public float r;
        }

        static HashSet<Pair> touching_ = new HashSet<Pair>();

        internal static void Step()
        {
            Collider[] all = Engine.roots_.ToArray().SelectMany(g => g.Walk(false)).SelectMany(g => g.components_.OfType<Collider>())
                .Where(c => !c.destroyed_ && c.enabled).ToArray();
            Shape[] shapes = all.Select(ShapeOf).ToArray();
            var now = new HashSet<Pair>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || (Body(a) == null && Body(b) == null)) continue;
                    if (!Overlap(shapes[i], shapes[j])) continue;
                    var pair = new Pair { a = a, b = b };
                    now.Add(pair);
                    string message = touching_.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter";
                    Send(a, b, message);
                    Send(b, a, message);
                }
            foreach (Pair p in touching_)
                if (!now.Contains(p) && Live(p.a) && Live(p.b)) { Send(p.a, p.b, "OnTriggerExit"); Send(p.b, p.a, "OnTriggerExit"); }
            touching_ = now;
        }

        static bool Live(Collider c) { return !c.destroyed_ && c.enabled && c.gameObject.activeInHierarchy; }

        static Rigidbody Body(Collider c)
        {
            for (Transform t = c.transform; t != null; t = t.parent) { Rigidbody r = t.GetComponent<Rigidbody>(); if (r != null) return r; }
            return null;
        }

        static void Send(Collider to, Collider other, string message)
        {
            if (!Live(to)) return;
            to.gameObject.SendMessage(message, other);
            Rigidbody body = Body(to);
            if (body != null && body.gameObject != to.gameObject) body.gameObject.SendMessage(message, other);
        }

        static Shape ShapeOf(Collider col)
        {
            Transform t = col.transform;
            Quaternion q = t.rotation;
            Vector3 s = t.lossyScale;
            var shape = new Shape { u = new[] { q * new Vector3(1, 0, 0), q * new Vector3(0, 1, 0), q * new Vector3(0, 0, 1) }, h = new float[3] };
            if (col is CapsuleCollider cap)
            {
                float[] sc = { System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z) };
                int d = cap.direction;
                shape.c = t.TransformPoint(cap.center);
                shape.r = cap.radius * System.Math.Max(sc[(d + 1) % 3], sc[(d + 2) % 3]);
                shape.h[d] = System.Math.Max(0f, cap.height * sc[d] / 2f - shape.r);
            }
            else if (col is BoxCollider box)
            {
                shape.c = t.TransformPoint(box.center);
                shape.h[0] = System.Math.Abs(box.size.x * s.x) / 2f;
                shape.h[1] = System.Math.Abs(box.size.y * s.y) / 2f;
                shape.h[2] = System.Math.Abs(box.size.z * s.z) / 2f;
            }
            else shape.c = t.position;
            return shape;
        }

        // The nearest point of a shape's box to p.
        static Vector3 Clamp(Shape s, Vector3 p)
        {
            Vector3 d = p - s.c, r = s.c;
            for (int i = 0; i < 3; i++) r = r + s.u[i] * Mathf.Clamp(Vector3.Dot(d, s.u[i]), -s.h[i], s.h[i]);
            return r;
        }

        // Two convex boxes: alternating projections converge to their nearest points; they overlap if those lie within
        // the two radii.
        static bool Overlap(Shape a, Shape b)
        {
            Vector3 p = a.c, q = Clamp(b, p);
            for (int i = 0; i < 32; i++) { p = Clamp(a, q); q = Clamp(b, p); }
            return (p - q).magnitude <= a.r + b.r + 1e-4f;
        }
    }
}
