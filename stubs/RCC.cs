// Stand-in for the RCC car controller and its dashboard: holds the UI it is handed, drives nothing.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool dashBoard;
    public RCCDashboardInputs UIInputs;
    public RectTransform RPMNeedle, KMHNeedle;
    public RCCUIController gasPedalUI, brakePedalUI, leftArrowUI, rightArrowUI, handbrakeUI;
}

public class RCCDashboardInputs : MonoBehaviour { }

public class RCCUIController : MonoBehaviour { }
