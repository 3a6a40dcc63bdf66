using UnityEngine;
using UnityStandardAssets.Utility;

/// <summary>
/// Renames every child "Waypoint nnn" in order and hands them to the WaypointCircuit as its route.
/// </summary>
public class WayPointFather : MonoBehaviour
{
    public int number = 0;
    WaypointCircuit _waypointCircuit;

    void Start()
    {
        number = 0;
        WaypointCircuit.WaypointList _waypointList = new WaypointCircuit.WaypointList();

        _waypointCircuit = GetComponent<WaypointCircuit>();


        Transform[] _wayPoints = new Transform[this.transform.childCount];
        
        // Order follows the hierarchy, so sibling order sets the route; the array is sized by
        // childCount so every slot is filled.
        foreach (Transform child in transform)
        {
            //Name
            child.name = "Waypoint " + string.Format("{0:000}", number);

            //Info
            child.BroadcastMessage("UpdateInfo");

            //Save
            _wayPoints[number] = child;

            number++;
        }
        _waypointList.items = _wayPoints;
        _waypointList.circuit = _waypointCircuit;
        _waypointCircuit.waypointList = _waypointList;
    }

    void Update()
    {


    }
}
