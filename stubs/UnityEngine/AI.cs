// Stand-in for the Unity engine (not Unity): an agent that walks straight at its destination, no navigation mesh.
namespace UnityEngine.AI
{
    public class NavMeshAgent : MonoBehaviour
    {
        public float speed = 3.5f;
        Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        void Update() //walks at its speed, keeping its height
        {
            if (destination == null) return;
            var to = destination.Value - transform.position;
            to.y = 0;
            float step = speed * Time.deltaTime;
            transform.position += to.magnitude <= step ? to : to.normalized * step;
        }
    }
}
