// Stand-in for the A* Pathfinding Project (Pathfinding): a path search that answers the straight line from the agent to the target.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    public delegate void OnPathDelegate(Path p);

    public class Path
    {
        public List<Vector3> vectorPath = new List<Vector3>();

        public float GetTotalLength()
        {
            float length = 0f;
            for (int i = 1; i < vectorPath.Count; i++)
            {
                length += Vector3.Distance(vectorPath[i - 1], vectorPath[i]);
            }
            return length;
        }
    }

    public class AIPath : MonoBehaviour
    {
        public Transform target;

        public void SearchPath(OnPathDelegate callback, Transform searchTarget)
        {
            Path path = new Path();
            path.vectorPath.Add(transform.position);
            if (searchTarget != null)
            {
                path.vectorPath.Add(searchTarget.position);
            }
            callback(path);
        }
    }
}
