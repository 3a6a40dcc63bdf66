using UnityEngine;

public class MenuController : MonoBehaviour
{


	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

     /// <summary>
     /// The menu goes to the garage first, where car and colour are chosen.
     /// </summary>
     public void Game()
    {
        Application.LoadLevel("garage");
    }
}
