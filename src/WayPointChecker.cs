/*
 * Counts seconds since Start in timer by adding frame time while isStart is set; TimeZero resets
 * it to zero.
 */
using UnityEngine;

public class WayPointChecker : MonoBehaviour {

    public float timer = 0;
    public bool isStart = false;
    public float DistanceBetweenPoint = 0;

    void Start()
    {
        isStart = true;
    }

    public void TimeZero()
    {
        timer = 0;
    }

    void Update()
    {
        if (isStart == true)
        {
            timer += Time.deltaTime;
        }
    }
}
