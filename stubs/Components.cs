// Stand-in for the Unity engine's physics, animation and rendering components: only the members
// that the scripts, the start and the tests call. The ground is a floor at y = 0.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        public LayerMask excludeLayers;
        public Rigidbody attachedRigidbody => GetComponent<Rigidbody>();
    }

    public class CapsuleCollider : Collider
    {
    }

    public class CharacterController : Collider
    {
        public bool isGrounded { get; private set; }

        /// <summary>
        /// Unlike Unity's, this Move meets no colliders: it adds the motion, stops at the y = 0
        /// floor, and is grounded just when it ends there.
        /// </summary>
        public void Move(Vector3 motion)
        {
            Vector3 p = transform.position + motion;
            isGrounded = p.y <= 0;
            if (isGrounded)
            {
                p.y = 0;
            }
            transform.position = p;
        }
    }

    public enum ForceMode { Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true, isKinematic;
        public float mass = 1;

        // No spin is modelled, so the point of the force does not matter.
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode)
        {
            if (!isKinematic)
            {
                velocity += force * (1 / mass);
            }
        }

        internal void Step()
        {
            if (isKinematic)
            {
                return;
            }
            if (useGravity)
            {
                velocity.y -= 9.81f * Time.deltaTime;
            }
            Vector3 p = transform.position + velocity * Time.deltaTime;
            if (p.y < 0)
            {
                p.y = 0;
                velocity.y = 0;
            }
            transform.position = p;
        }
    }

    public struct LayerMask
    {
        public int value;
        // The layers of the project's settings.
        static readonly Dictionary<string, int> layers = new() { ["Default"] = 0, ["Gracz"] = 8 };
        public static int GetMask(params string[] layerNames) => layerNames.Sum(n => layers.TryGetValue(n, out int i) ? 1 << i : 0);
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public class Animator : Component
    {
        public float speed = 1;
        public readonly Dictionary<string, int> integers = new();
        public readonly HashSet<string> triggers = new();
        public void SetInteger(string name, int value) => integers[name] = value;
        /// <summary>
        /// Triggers stay in the set for good here; Unity clears one once a transition uses it.
        /// </summary>
        public void SetTrigger(string name) => triggers.Add(name);
    }

    public class Material : Object
    {
    }

    public class SkinnedMeshRenderer : Component
    {
        public Material material;
    }

    public class Collision
    {
    }

    public class ControllerColliderHit
    {
        public Collider collider;
        public GameObject gameObject => collider.gameObject;
    }
}
