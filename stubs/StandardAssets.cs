// Stand-in for Unity's Standard Assets (car, AI, waypoint circuit, camera follow): no physics and no
// driving; each keeps what it is given, and the tracker reports the target's place in its circuit.
using System;
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    public class CarController : MonoBehaviour
    {
        public float steering, accel, footbrake, handbrake;

        public void MoveGarage(float steering, float accel, float footbrake, float handbrake)
        {
            this.steering = steering;
            this.accel = accel;
            this.footbrake = footbrake;
            this.handbrake = handbrake;
        }

        public void HandBrakeNull(float handbrake) => this.handbrake = handbrake;
    }

    public class CarAIControl : MonoBehaviour
    {
        public Transform target;
        public GameObject slowDownAt;

        public void SetTarget(Transform target) => this.target = target;
        public void SlowDown(GameObject waypoint) => slowDownAt = waypoint;
    }
}

namespace UnityStandardAssets.Utility
{
    public class WaypointCircuit : MonoBehaviour
    {
        public WaypointList waypointList = new WaypointList();

        public class WaypointList
        {
            public WaypointCircuit circuit;
            public Transform[] items = new Transform[0];
        }
    }

    public class WaypointProgressTracker : MonoBehaviour
    {
        public WaypointCircuit circuit;
        public Transform target;
        public float progressDistance = -1;

        void Update()
        {
            // Stores the target's index among the circuit's waypoints, or -1, where the Standard
            // Assets tracker measures distance along the route and moves its own target ahead.
            progressDistance = circuit == null || target == null ? -1 : Array.IndexOf(circuit.waypointList.items, target);
        }
    }

    public class SmoothFollow : MonoBehaviour
    {
        public Transform target;
    }
}
