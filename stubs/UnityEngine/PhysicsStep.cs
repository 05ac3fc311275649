// Stand-in for the Unity engine's physics step: each frame every rigid body that is not kinematic
// falls under Physics.gravity (when it uses gravity) and moves by its velocity, in short steps so a
// fast body does not pass through a thin one; when one of its colliders comes to touch another
// collider, both objects' scripts get OnCollisionEnter. There is no collision response: the
// scripts decide what a contact does.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Rigidbody
    {
        public Rigidbody() { Physics.Begin(); }
    }

    public static partial class Physics
    {
        // longest move of a body between two contact tests
        private const float STEP = 5f;
        private const int MAX_STEPS = 400;
        private static bool stepping;
        // pairs of colliders touching (body collider, other collider)
        private static readonly HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

        internal static void Begin()
        {
            if (stepping) return;
            stepping = true;
            EngineLoop.NextFrame(Step);
        }

        // One step, at the start of a frame. A body moves in short steps; a contact begun in a step
        // is reported at once, so what the scripts do about it (a new velocity) holds for the rest
        // of the frame's move.
        private static void Step()
        {
            EngineLoop.NextFrame(Step);
            float dt = Time.deltaTime;
            Collider[] all = Object.FindObjectsOfType<Collider>();
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
            {
                if (!body || body.isKinematic) continue;
                if (body.useGravity) body.velocity += gravity * dt;
                int n = Math.Min(MAX_STEPS, Math.Max(1, (int)Math.Ceiling((body.velocity * dt).magnitude / STEP)));
                for (int k = 0; k < n && body && !body.isKinematic; k++)
                {
                    body.transform.position += body.velocity * (dt / n);
                    if (body.detectCollisions) Contacts(body, all);
                }
            }
        }

        private static void Contacts(Rigidbody body, Collider[] all)
        {
            foreach (Collider c in body.GetComponentsInChildren<Collider>())
            {
                if (!c || !c.enabled || c.isTrigger) continue;
                Bounds b = c.bounds;
                foreach (Collider o in all)
                {
                    if (!o || !o.enabled || o.isTrigger || o.attachedRigidbody == body) continue;
                    KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(c, o);
                    if (!Touch(b, o.bounds))
                    {
                        touching.Remove(pair);
                        continue;
                    }
                    if (!touching.Add(pair)) continue;
                    c.gameObject.SendMessage("OnCollisionEnter", new Collision(o), SendMessageOptions.DontRequireReceiver);
                    if (o) o.gameObject.SendMessage("OnCollisionEnter", new Collision(c), SendMessageOptions.DontRequireReceiver);
                    if (!body || !c) return;
                }
            }
        }

        private static bool Touch(Bounds a, Bounds b)
        {
            Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
            return amin.x <= bmax.x && amax.x >= bmin.x && amin.y <= bmax.y && amax.y >= bmin.y && amin.z <= bmax.z && amax.z >= bmin.z;
        }
    }
}
