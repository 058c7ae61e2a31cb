// Plain stand-in for Unity's navigation agent; not the real engine. There is no nav mesh:
// each frame an enabled agent that is not stopped moves straight toward its destination.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        Vector3 dest;
        public float speed { get; set; } = 3.5f;
        public float stoppingDistance { get; set; }
        public bool autoBraking { get; set; } = true;
        public bool isStopped { get; set; }
        public bool hasPath { get; private set; }
        public bool pathPending => false;
        public Vector3 velocity { get; private set; }
        public Vector3 destination { get => dest; set => SetDestination(value); }
        public float remainingDistance => hasPath ? Vector3.Distance(transform.position, dest) : 0;

        public bool SetDestination(Vector3 target) { dest = target; hasPath = true; return true; }

        // Called by the frame loop; the path ends on arrival.
        internal void Move(float dt)
        {
            velocity = Vector3.zero;
            if (!hasPath || isStopped) return;
            var d = dest - transform.position;
            float m = d.magnitude, step = speed * dt;
            if (m <= stoppingDistance && m > 0) return;
            if (m <= step) { transform.position = dest; hasPath = false; return; }
            velocity = d / m * speed;
            transform.position += d / m * step;
        }
    }
}
