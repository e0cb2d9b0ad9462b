// A stand-in for the Unity engine: plain physics, with no gravity and no solid walls, and trigger footprints.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        Acceleration,
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        bool kinematic;

        //a body made kinematic keeps no speed
        public bool isKinematic
        {
            get { return kinematic; }
            set
            {
                kinematic = value;
                if (value)
                {
                    velocity = Vector3.zero;
                }
            }
        }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            // The mode is ignored: the velocity changes at once by the force times the frame's
            // deltaTime, whereas Unity applies the acceleration during its physics step.
            velocity += force * Time.deltaTime;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
        HashSet<Collider> inside = new HashSet<Collider>();

        internal override Component Copy()
        {
            Collider copy = (Collider)base.Copy();
            copy.inside = new HashSet<Collider>();
            return copy;
        }

        //a moving body's centre within the footprint on the ground enters the trigger, once each time
        internal void Check(Collider body)
        {
            Vector3 d = body.transform.position - transform.position;
            Vector3 size = transform.localScale;
            bool isIn = Math.Abs(d.x) <= size.x / 2 && Math.Abs(d.z) <= size.z / 2;
            if (isIn && inside.Add(body))
            {
                // Only the trigger's own scripts get OnTriggerEnter here; Unity also sends it to
                // the entering body.
                foreach (MonoBehaviour script in Scene.Scripts(gameObject))
                {
                    Scene.Call(script, "OnTriggerEnter", body);
                }
            }
            else if (isIn == false)
            {
                inside.Remove(body);
            }
        }
    }

    static class Physics
    {
        internal static void Step(float deltaTime)
        {
            List<Collider> triggers = new List<Collider>();
            List<Collider> bodies = new List<Collider>();
            foreach (GameObject obj in Scene.objects)
            {
                Collider col = obj.GetComponent<Collider>();
                Rigidbody rgd = obj.GetComponent<Rigidbody>();
                if (rgd != null && rgd.isKinematic == false)
                {
                    obj.transform.position += rgd.velocity * deltaTime;
                    if (col != null)
                    {
                        bodies.Add(col);
                    }
                }
                if (col != null && col.isTrigger)
                {
                    triggers.Add(col);
                }
            }
            foreach (Collider trigger in triggers)
            {
                foreach (Collider body in bodies)
                {
                    trigger.Check(body);
                }
            }
        }
    }
}
