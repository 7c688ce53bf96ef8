// Stand-in for the Unity engine (not the engine): colliders, rigid bodies and the navigation
// agent keep the values set on them; there is no physics world, so every raycast hits nothing.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        internal bool m_bEnabled = true;

        public bool isTrigger;

        public bool enabled
        {
            get { return m_bEnabled; }
            set { m_bEnabled = value; }
        }

        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        // The collider's shape as a box in world space, worked out from its own size and the transform.
        public Bounds bounds
        {
            get
            {
                Vector3 c, size;
                LocalShape(out c, out size);
                Transform t = transform;
                Bounds world = new Bounds(t.TransformPoint(c), Vector3.zero);
                Vector3 e = size * 0.5f;
                for (int i = 0; i < 8; i++)
                {
                    Vector3 corner = new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z);
                    world.Encapsulate(t.TransformPoint(c + corner));
                }
                return world;
            }
        }

        internal virtual void LocalShape(out Vector3 center, out Vector3 size)
        {
            center = Vector3.zero;
            size = Vector3.zero;
        }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            // Always reports no hit and leaves hitInfo empty, whereas in Unity this tests the ray
            // against this one collider and fills hitInfo on a hit.
            hitInfo = new RaycastHit();
            return false;
        }

        public Vector3 ClosestPointOnBounds(Vector3 position)
        {
            Bounds b = bounds;
            return Vector3.Max(b.min, Vector3.Min(b.max, position));
        }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override void LocalShape(out Vector3 c, out Vector3 s)
        {
            c = center;
            s = size;
        }
    }

    public sealed class CapsuleCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float height = 2f;
        public int direction = 1;

        internal override void LocalShape(out Vector3 c, out Vector3 s)
        {
            c = center;
            s = Vector3.one * (radius * 2f);
            s[direction] = Mathf.Max(height, radius * 2f);
        }
    }

    public sealed class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public float mass = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool freezeRotation;
        public bool detectCollisions = true;

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public Quaternion rotation
        {
            get { return transform.rotation; }
            set { transform.rotation = value; }
        }

        /// <summary>
        /// Sets the transform at once, whereas in Unity the move happens at the next physics step,
        /// with interpolation.
        /// </summary>
        public void MovePosition(Vector3 position) { transform.position = position; }
        public void MoveRotation(Quaternion rot) { transform.rotation = rot; }
        public void Sleep() { }
        public void WakeUp() { }
        /// <summary>
        /// Always true, and Sleep and WakeUp do nothing, whereas Unity reports whether the body is
        /// actually asleep.
        /// </summary>
        public bool IsSleeping() { return true; }
    }

    public sealed class Physics
    {
        public const int kIgnoreRaycastLayer = 4;
        public const int kDefaultRaycastLayers = -5;
        public const int kAllLayers = -1;
        public const int IgnoreRaycastLayer = 4;
        public const int DefaultRaycastLayers = -5;
        public const int AllLayers = -1;

        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        public static bool Raycast(Vector3 origin, Vector3 direction) { return false; }
        public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { return false; }
        public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask) { return false; }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { hitInfo = new RaycastHit(); return false; }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) { hitInfo = new RaycastHit(); return false; }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) { hitInfo = new RaycastHit(); return false; }
        public static bool Raycast(Ray ray) { return false; }
        public static bool Raycast(Ray ray, float distance) { return false; }
        public static bool Raycast(Ray ray, float distance, int layerMask) { return false; }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = new RaycastHit(); return false; }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { hitInfo = new RaycastHit(); return false; }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) { hitInfo = new RaycastHit(); return false; }
        public static void IgnoreCollision(Collider collider1, Collider collider2) { }
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore) { }
    }

    // Walks its object straight towards the destination at its speed, frame by frame (there is no
    // navigation mesh).
    public sealed class NavMeshAgent : Behaviour
    {
        Vector3 m_vDestination;
        bool m_bHasPath;
        bool m_bStopped;

        public float speed = 3.5f;
        public float angularSpeed = 120f;
        public float acceleration = 8f;
        public float stoppingDistance;
        public float radius = 0.5f;
        public float height = 2f;
        public float baseOffset;
        public bool autoRepath = true;
        public bool autoBraking = true;
        public bool updatePosition = true;
        public bool updateRotation = true;
        public int walkableMask = -1;
        public int avoidancePriority = 50;

        public Vector3 destination
        {
            get { return m_bHasPath ? m_vDestination : transform.position; }
            set { SetDestination(value); }
        }

        /// <summary>
        /// Always returns true, even for a target that cannot be reached; Unity returns false when
        /// no path can be requested.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            m_vDestination = target;
            m_bHasPath = true;
            m_bStopped = false;
            return true;
        }

        public bool hasPath { get { return m_bHasPath; } }
        /// <summary>
        /// Always false: the destination is taken at once, whereas Unity may work out the path over
        /// later frames.
        /// </summary>
        public bool pathPending { get { return false; } }
        public float remainingDistance { get { return m_bHasPath ? Vector3.Distance(transform.position, m_vDestination) : 0f; } }
        public Vector3 velocity { get { return m_bHasPath && !m_bStopped ? (m_vDestination - transform.position).normalized * speed : Vector3.zero; } }
        public Vector3 nextPosition { get { return transform.position; } }

        static readonly System.Collections.Generic.List<NavMeshAgent> s_kAgents = new System.Collections.Generic.List<NavMeshAgent>();

        public NavMeshAgent()
        {
            s_kAgents.Add(this);
        }

        // Every frame, after Update: each agent walks on.
        internal static void TickAll()
        {
            s_kAgents.RemoveAll(IsGone);
            foreach (NavMeshAgent a in s_kAgents.ToArray())
            {
                if (a.m_kGameObject.activeInHierarchy) a.Move(Time.deltaTime);
            }
        }

        static bool IsGone(NavMeshAgent a) { return a.m_bDestroyed || (object)a.m_kGameObject == null || a.m_kGameObject.m_bDestroyed; }

        internal static void ResetState() { s_kAgents.Clear(); }

        void Move(float dt)
        {
            if (!m_bHasPath || m_bStopped || !m_bEnabled || dt <= 0f || !updatePosition) return;
            Vector3 pos = transform.position;
            // Acceleration, angularSpeed, autoBraking and avoidance play no part: the agent moves
            // at full speed from its first frame, turns at once to face each step and does not
            // steer around other agents, unlike Unity's agents.
            Vector3 next = Vector3.MoveTowards(pos, m_vDestination, speed * dt);
            transform.position = next;
            if (updateRotation && (next - pos).sqrMagnitude > 1E-8f) transform.rotation = Quaternion.LookRotation(next - pos);
            if (Vector3.Distance(next, m_vDestination) <= Mathf.Max(stoppingDistance, 0.001f)) m_bHasPath = false;
        }

        public void Stop() { m_bStopped = true; }
        /// <summary>
        /// stopUpdates is ignored, so both overloads only halt the walk.
        /// </summary>
        public void Stop(bool stopUpdates) { Stop(); }
        public void Resume() { m_bStopped = false; }
        public void ResetPath() { m_bHasPath = false; }
        /// <summary>
        /// Always succeeds because there is no navigation mesh to test the point against; Unity
        /// returns false when the point is not near one.
        /// </summary>
        public bool Warp(Vector3 newPosition)
        {
            transform.position = newPosition;
            return true;
        }
    }
}
