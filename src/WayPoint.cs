/*
 * Trigger checkpoint on a race circuit. On any entry it looks up the next sibling checkpoint by
 * its padded name and sets CanSpawn false until an exit. For player and bot cars it records itself
 * as the car's last waypoint. It then points a bot's AI and progress tracker at the next
 * checkpoint, and either advances the player's progress tracker or, at "Waypoint 048", ends the
 * race through RaceRanking.
 */
using UnityEngine;

public class WayPoint : MonoBehaviour {

    public int number = 0;
    public GameObject NextTarget = null;

    public int FinishNumber = 3;
    public bool CanSpawn = true;
    public RaceRanking race;
    private Transform father;

    void Start()
    {
        race = GameObject.Find("GameController").GetComponent<RaceRanking>();
        father = transform.parent;
    }

    void OnTriggerEnter(Collider other){
        CanSpawn = false;

        // Next checkpoint name is the own number plus one padded to three digits, e.g. 7 gives
        // "Waypoint 008"; after the last one the circuit goes on at "Waypoint 000".
        NextTarget = GameObject.Find("Waypoint " + string.Format("{0:000}",(number + 1) % father.childCount));
        GameObject Target = null;
        if(number != 0)
        {
            Target = GameObject.Find("Waypoint " + string.Format("{0:000}",number + 1));
        }

        if (other.gameObject.tag == "Player" || other.gameObject.tag == "CarBot")
        {
            // Player and bot cars both record this checkpoint through the CarHelper on their root
            // object.
            other.gameObject.transform.root.GetComponent<CarHelper>().SetLastWayPoint(this.gameObject);
        }

        if (other.gameObject.tag == "CarBot")
        {
            other.gameObject.transform.root.GetComponent<UnityStandardAssets.Vehicles.Car.CarAIControl>().SetTarget(NextTarget.transform);
            other.gameObject.transform.root.GetComponent<UnityStandardAssets.Vehicles.Car.CarAIControl>().SlowDown(this.gameObject);

            other.gameObject.transform.root.GetComponent<UnityStandardAssets.Utility.WaypointProgressTracker>().target = NextTarget.transform;
        } 
        else if (other.gameObject.tag == "Player")
        {
            if (this.transform.name == "Waypoint 048")
            {
                race.Finish();
            }
            else
            {
                other.gameObject.transform.root.GetComponent<UnityStandardAssets.Utility.WaypointProgressTracker>().target = NextTarget.transform;
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        CanSpawn = true;
    }

    void UpdateInfo()
    {

    }

    void Update()
    {
        // Parses the digits after "Waypoint " in the name, so "Waypoint 012" gives 12; a name
        // without digits there makes Convert throw.
        number = System.Convert.ToInt32(gameObject.name.Replace("Waypoint ", ""));
    }

    
}
