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
        foreach (Transform allChildren in transform)
        {
            //Name
            allChildren.name = "Waypoint " + string.Format("{0:000}", number);

            //Info
            allChildren.BroadcastMessage("UpdateInfo");

            //Save
            _wayPoints[number] = allChildren;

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
