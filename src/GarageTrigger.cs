using UnityEngine;

public class GarageTrigger : MonoBehaviour
{
    GarageCar car;
    Shop shop;
	// Use this for initialization
	void Start ()
    {
        shop = GameObject.Find("Shop").GetComponent<Shop>();
	}

    /// <summary>
    /// The entering collider must belong to a GarageCar. Once it stops, Shop may change car again.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        car = other.gameObject.GetComponentInParent<GarageCar>();
        car.Move = false;
        shop.CanChange = true;
    }
	// Update is called once per frame
	void Update ()
    {
	
	}
}
