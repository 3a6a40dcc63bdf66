/*
 * Keeps a car's last reached waypoint and uses it to put a car back on the track. SetLastWayPoint
 * stores the waypoint. LoadLastRespawn moves the Player object there on request, while cars not
 * tagged "Player" are moved by Update and ReSpawn after staying slow too long. Both place the car
 * 2 units above the waypoint with the waypoint's rotation.
 */
using UnityEngine;

public class CarHelper : MonoBehaviour
{

    private Rigidbody rigid;
    private float _time;
    private bool StartTimer;


    private float MinSpeed = 3;
    public float Timer = 5;

    public GameObject LastWaypoint, FreeSpace,Player;

    UnityStandardAssets.Utility.WaypointProgressTracker waypointChecker;

    void ReadSave()
    {

    }

    /// <summary>
    /// Player becomes this object when it is tagged "Player", otherwise the first object found with
    /// that tag, so LoadLastRespawn called on an AI car's helper moves the player car instead.
    /// </summary>
    void Start()
    {
        if (gameObject.tag == "Player")
        {
            Player = gameObject;
        }
        else
        {
            Player = GameObject.FindGameObjectWithTag("Player");
        }
        rigid = GetComponent<Rigidbody>();
        waypointChecker = GetComponent<UnityStandardAssets.Utility.WaypointProgressTracker >();
    }
    public void SetLastWayPoint(GameObject waypoint)
    {
        LastWaypoint = waypoint;
    }
    /// <summary>
    /// Does nothing until a waypoint has been set. Example: a waypoint at (10, 0, 5) puts the
    /// player at (10, 2, 5).
    /// </summary>
    public void LoadLastRespawn()
    {
        if (LastWaypoint != null)
        {
            Vector3 wp_pos = LastWaypoint.transform.position;
            Player.transform.position = new Vector3(wp_pos.x, wp_pos.y + 2, wp_pos.z);
            Player.transform.rotation = LastWaypoint.transform.rotation;
        }
    }
    void Update()
    {
        // Only cars not tagged "Player" respawn on their own. Time spent under MinSpeed (3)
        // adds up until the car is faster again, and past Timer (5) seconds in a row the car is
        // moved.
        if (gameObject.tag != "Player")
        {
            if (rigid.velocity.magnitude < MinSpeed)
            {
                _time += Time.deltaTime;
            }
            else
            {
                _time = 0;
            }
            if (_time > Timer)
            {
                ReSpawn();
            }
        }
    }
    /// <summary>
    /// The car is moved only while the waypoint's WayPoint reports CanSpawn. Until then _time stays
    /// above Timer, so each later frame tries again. Resetting _time after the move restarts the
    /// slow count.
    /// </summary>
    private void ReSpawn()
    {
        if (LastWaypoint.GetComponent<WayPoint>().CanSpawn)
        {
            Vector3 wp_pos = LastWaypoint.transform.position;
            gameObject.transform.position = new Vector3(wp_pos.x, wp_pos.y + 2, wp_pos.z);
            gameObject.transform.rotation = LastWaypoint.transform.rotation;
            _time = 0;
        }
    }
}
