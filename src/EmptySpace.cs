using UnityEngine;

public class EmptySpace : MonoBehaviour
{
    public bool CanSpawn;
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    /// <summary>
    /// CanSpawn is false while something is inside the trigger and true again once a collider
    /// leaves.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        CanSpawn = false;
        Debug.Log(CanSpawn);
    }

    void OnTriggerExit(Collider col)
    {
        CanSpawn = true;
        Debug.Log(CanSpawn);
    }
}
