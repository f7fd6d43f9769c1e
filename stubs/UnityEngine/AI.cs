// Stand-in for Unity's NavMeshAgent: no navigation mesh, the agent walks straight to its destination at its speed.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f, stoppingDistance;
        public Vector3 velocity { get; private set; }
        Vector3? destination;

        public bool pathPending { get { return false; } } // the straight way is planned at once
        public float remainingDistance { get { return destination.HasValue ? Vector3.Distance(transform.position, destination.Value) : 0; } }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        internal override void Tick()
        {
            velocity = Vector3.zero;
            if (!enabled || !destination.HasValue || remainingDistance <= stoppingDistance) return;
            Vector3 way = destination.Value - transform.position;
            velocity = way.normalized * speed;
            float step = speed * Time.deltaTime;
            transform.position = step >= way.magnitude ? destination.Value : transform.position + velocity * Time.deltaTime;
        }
    }
}
