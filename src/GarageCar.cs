/*
 * Drives a garage car forward until GarageTrigger clears Move. Update then starts Braked every
 * frame, but CanBrake lets only the first run brake and, 1.8 s later, call HandBrakeNull.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.Vehicles.Car;

public class GarageCar : MonoBehaviour
{


    CarController carController;
    Shop shop;
    public bool Move = true;
    private bool CanBrake = true;

	// Use this for initialization
	void Start ()
    {
        Move = true;
        carController = GetComponent<CarController>();
        shop = GameObject.Find("Shop").GetComponent<Shop>();
        // Shop changes stay blocked until the trigger sets CanChange back to true.
        shop.CanChange = false;
	}
	
	// Update is called once per frame
	void Update ()
    {
        if(Move == true)
        {
            carController.MoveGarage(0, 1000f, 0, 0);
            CanBrake = true;
        }
        else
        {
            StartCoroutine (Braked());
        }
	}

    IEnumerator Braked()
    {
        if(CanBrake == true)
        { 
        CanBrake = false;
        carController.MoveGarage(0, 0, 0, 1);
        yield return  new WaitForSeconds(1.8f);
        carController.HandBrakeNull(0);
        }
    }
}
