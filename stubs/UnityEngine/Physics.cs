// Stand-in for the Unity engine: box colliders, and a character controller that lands on tops and enters triggers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger { get; set; }

        // A box of this size around the transform's localPosition
        internal virtual Vector3 size => transform.localScale;

        internal bool Overlaps(Collider other)
        {
            Vector3 a = transform.localPosition, b = other.transform.localPosition, sizeA = size, sizeB = other.size;
            return Math.Abs(a.x - b.x) < (sizeA.x + sizeB.x) / 2 && Math.Abs(a.y - b.y) < (sizeA.y + sizeB.y) / 2
                && Math.Abs(a.z - b.z) < (sizeA.z + sizeB.z) / 2;
        }
    }

    public class CharacterController : Collider
    {
        private readonly HashSet<Collider> entered = new HashSet<Collider>();

        public bool isGrounded { get; private set; }

        internal override Vector3 size => new Vector3(1f, 2f, 1f);

        /// <summary>
        /// Only motion down onto a solid's top is stopped; Unity's controller also stops at walls
        /// and ceilings, which this one passes through.
        /// </summary>
        public void Move(Vector3 motion)
        {
            Vector3 from = transform.localPosition, to = from + motion;
            isGrounded = false;
            var others = Engine.All<Collider>().Where(c => c != this).ToList();
            foreach (var solid in others.Where(c => !c.isTrigger))
            {
                Vector3 at = solid.transform.localPosition, extent = solid.size;
                float standing = at.y + extent.y / 2 + size.y / 2; // where this stands on its top
                if (from.y >= standing && to.y <= standing
                    && Math.Abs(to.x - at.x) <= extent.x / 2 && Math.Abs(to.z - at.z) <= extent.z / 2)
                {
                    to.y = standing;
                    isGrounded = true;
                }
            }
            transform.localPosition = to;
            foreach (var trigger in others.Where(c => c.isTrigger))
            {
                if (!Overlaps(trigger))
                {
                    entered.Remove(trigger);
                }
                else if (entered.Add(trigger))
                {
                    foreach (var script in gameObject.components.OfType<MonoBehaviour>().ToList())
                    {
                        script.Call("OnTriggerEnter", trigger);
                    }
                }
            }
        }
    }
}
