using UnityEngine;

public class Carriere : MonoBehaviour
{
    public GameController gameC;
	// Use this for initialization
	void Start ()
    {
	
	}

    /// <summary>
    /// Any collider tagged "Player" entering this trigger ends the race as a loss.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            gameC.Lose("Crashed!");
        }

    }
	// Update is called once per frame
	void Update ()
    {
	
	}
}
