// Stands in for the Unity engine's 2D physics: bodies move by their velocity, circle colliders
// report overlaps as trigger and collision messages, with no collision response.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public Vector2 centerOfMass;
        public bool simulated = true;
        public float mass = 1;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity += force / mass * (mode == ForceMode2D.Force ? Time.deltaTime : 1);
        }

        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
        {
            angularVelocity += torque / mass * Mathf.Rad2Deg * (mode == ForceMode2D.Force ? Time.deltaTime : 1);
        }
    }

    /// <summary>
    /// A circle of the given radius around its object's position.
    /// </summary>
    public class Collider2D : Behaviour
    {
        public float radius = 0.5f;
        public bool isTrigger;

        public Rigidbody2D attachedRigidbody => GetComponent<Rigidbody2D>();

        public bool IsTouchingLayers(int layerMask)
        {
            return Physics2D.touching.Any(pair => (pair.Item1 == this && OnLayer(pair.Item2)) || (pair.Item2 == this && OnLayer(pair.Item1)));

            bool OnLayer(Collider2D other) => (layerMask & (1 << other.gameObject.layer)) != 0;
        }

        internal bool Overlaps(Vector2 point, float pointRadius)
        {
            return ((Vector2)transform.position - point).magnitude < radius + pointRadius;
        }
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    public class Collision2D
    {
        public Collider2D collider;
        public ContactPoint2D[] contacts;
        public GameObject gameObject => collider.gameObject;
        public Rigidbody2D rigidbody => collider.attachedRigidbody;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics2D
    {
        internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
        {
            return Colliders().Where(c => c.Overlaps(point, radius)).ToArray();
        }

        static List<Collider2D> Colliders()
        {
            return Runtime.Live().OfType<Collider2D>().Where(c => c.attachedRigidbody == null || c.attachedRigidbody.simulated).ToList();
        }

        internal static void Step()
        {
            foreach (Rigidbody2D body in Runtime.Live().OfType<Rigidbody2D>().Where(b => b.simulated))
            {
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
                body.transform.angle += body.angularVelocity * Time.deltaTime;
            }

            List<Collider2D> colliders = Colliders().OrderBy(c => c.id).ToList();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject != b.gameObject && (a.attachedRigidbody != null || b.attachedRigidbody != null) && a.Overlaps(b.transform.position, b.radius))
                        now.Add((a, b));
                }
            }
            List<(Collider2D, Collider2D)> entered = now.Where(pair => !touching.Contains(pair)).ToList();
            List<(Collider2D, Collider2D)> left = touching.Where(pair => !now.Contains(pair)).ToList();
            touching = now;
            foreach ((Collider2D a, Collider2D b) in entered)
            {
                if (!touching.Contains((a, b)))
                    continue;
                if (a.isTrigger || b.isTrigger)
                {
                    Send(a, "OnTriggerEnter2D", b);
                    Send(b, "OnTriggerEnter2D", a);
                }
                else
                {
                    Send(a, "OnCollisionEnter2D", Hit(a, b));
                    Send(b, "OnCollisionEnter2D", Hit(b, a));
                }
            }
            left.ForEach(Exit);
        }

        /// <summary>
        /// A collider whose object is deactivated stops touching at once.
        /// </summary>
        internal static void Forget(Collider2D collider)
        {
            List<(Collider2D, Collider2D)> left = touching.Where(pair => pair.Item1 == collider || pair.Item2 == collider).ToList();
            touching.ExceptWith(left);
            left.ForEach(Exit);
        }

        static void Exit((Collider2D, Collider2D) pair)
        {
            (Collider2D a, Collider2D b) = pair;
            if (a.isTrigger || b.isTrigger)
            {
                Send(a, "OnTriggerExit2D", b);
                Send(b, "OnTriggerExit2D", a);
            }
        }

        static Collision2D Hit(Collider2D self, Collider2D other)
        {
            Vector2 toOther = ((Vector2)(other.transform.position - self.transform.position)).normalized;
            return new Collision2D { collider = other, contacts = new[] { new ContactPoint2D { point = (Vector2)self.transform.position + toOther * self.radius } } };
        }

        static void Send(Collider2D receiver, string message, object argument)
        {
            if (!receiver.gameObject.activeInHierarchy)
                return;
            foreach (Component component in receiver.gameObject.components.ToList())
                Runtime.Send(component, message, argument);
        }
    }
}
