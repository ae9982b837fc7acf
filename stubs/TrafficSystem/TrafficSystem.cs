// Stand-in for the Traffic System asset: the vehicle base class and the pedestrian path nodes.
using UnityEngine;

public class TrafficSystemVehicle : MonoBehaviour
{
}

public class PedestrianNode : MonoBehaviour
{
}

public class PedestrianObject : MonoBehaviour
{
    public PedestrianNode m_currentNode;
}
