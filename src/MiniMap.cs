/*
 * Draws icons over a minimap camera's view: the player arrow from me, and one icon for each of
 * Cars[0] to Cars[2]. Each block converts a world position to viewport space, maps it into screen
 * pixels inside the camera's rect, and rotates the GUI matrix around that point by the object's
 * yaw minus 180. It then draws a 15 by 15 texture centered there and restores the matrix. Cars and
 * CarsIcons need at least three entries.
 */
using UnityEngine;

public class MiniMap : MonoBehaviour
{

    public Texture2D meArrow;
    public GameObject me;

    public Texture2D[] CarsIcons;
    public GameObject[] Cars;

    Camera MiniMapCamera;

    // Use this for initialization
    void Start ()
    {
        MiniMapCamera = GetComponent<Camera>();
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}


    void OnGUI()
    {

        // The viewport point is 0 to 1 across the camera's view.
        Vector3 meViewPos = MiniMapCamera.WorldToViewportPoint(me.transform.position);
        // Example: a car facing 90° turns its icon by -90°.
        float meAngle = me.transform.eulerAngles.y - 180.0f;
        // RotateAroundPivot changes GUI.matrix, so it is saved here and restored after drawing.
        // Otherwise each later icon would inherit this rotation.
        Matrix4x4 meSaveMatrix = GUI.matrix;
        Vector2 mePivot;
        // Example: rect x 0.7, width 0.3, viewport x 0.5 on a 1000 px screen gives 1000 * (0.7 +
        // 0.15) = 850.
        mePivot.x = Screen.width * (MiniMapCamera.rect.x + meViewPos.x * MiniMapCamera.rect.width);
        // GUI y grows downward while viewport y grows upward, hence 1 minus. Example: rect y 0,
        // height 0.3, viewport y 0.5 on 800 px gives 800 * 0.85 = 680.
        mePivot.y = Screen.height * (1.0f - (MiniMapCamera.rect.y + meViewPos.y * MiniMapCamera.rect.height));

        GUIUtility.RotateAroundPivot(meAngle, mePivot);
        // Subtracting 7.5 centers the 15 px icon on the pivot, so it rotates about its own middle.
        GUI.DrawTexture(new Rect(
            Screen.width * (MiniMapCamera.rect.x + meViewPos.x * MiniMapCamera.rect.width) - 7.5f,
            Screen.height * (1.0f - (MiniMapCamera.rect.y + meViewPos.y * MiniMapCamera.rect.height)) - 7.5f,
            15.0f,
            15.0f),
            meArrow);
        GUI.matrix = meSaveMatrix;
        //Cars[0]
        Vector3 CarViewPos1 = MiniMapCamera.WorldToViewportPoint(Cars[0].transform.position);
        float CarAngle1 = Cars[0].transform.eulerAngles.y - 180.0f;
        meSaveMatrix = GUI.matrix;
        Vector2 CarPivot1;
        CarPivot1.x = Screen.width * (MiniMapCamera.rect.x + CarViewPos1.x * MiniMapCamera.rect.width);
        CarPivot1.y = Screen.height * (1.0f - (MiniMapCamera.rect.y + CarViewPos1.y * MiniMapCamera.rect.height));

        GUIUtility.RotateAroundPivot(CarAngle1, CarPivot1);
        GUI.DrawTexture(new Rect(
            Screen.width * (MiniMapCamera.rect.x + CarViewPos1.x * MiniMapCamera.rect.width) - 7.5f,
            Screen.height * (1.0f - (MiniMapCamera.rect.y + CarViewPos1.y * MiniMapCamera.rect.height)) - 7.5f,
            15.0f,
            15.0f),
            CarsIcons[0]);
        GUI.matrix = meSaveMatrix;
        //Cars[1]
        Vector3 CarViewPos2 = MiniMapCamera.WorldToViewportPoint(Cars[1].transform.position);
        float CarAngle2 = Cars[1].transform.eulerAngles.y - 180.0f;
        meSaveMatrix = GUI.matrix;
        Vector2 CarPivot2;
        CarPivot2.x = Screen.width * (MiniMapCamera.rect.x + CarViewPos2.x * MiniMapCamera.rect.width);
        CarPivot2.y = Screen.height * (1.0f - (MiniMapCamera.rect.y + CarViewPos2.y * MiniMapCamera.rect.height));

        GUIUtility.RotateAroundPivot(CarAngle2, CarPivot2);
        GUI.DrawTexture(new Rect(
            Screen.width * (MiniMapCamera.rect.x + CarViewPos2.x * MiniMapCamera.rect.width) - 7.5f,
            Screen.height * (1.0f - (MiniMapCamera.rect.y + CarViewPos2.y * MiniMapCamera.rect.height)) - 7.5f,
            15.0f,
            15.0f),
            CarsIcons[1]);
        GUI.matrix = meSaveMatrix;
        //Cars[2]
        Vector3 CarViewPos3 = MiniMapCamera.WorldToViewportPoint(Cars[2].transform.position);
        float CarAngle3 = Cars[2].transform.eulerAngles.y - 180.0f;
        meSaveMatrix = GUI.matrix;
        Vector2 CarPivot3;
        CarPivot3.x = Screen.width * (MiniMapCamera.rect.x + CarViewPos3.x * MiniMapCamera.rect.width);
        CarPivot3.y = Screen.height * (1.0f - (MiniMapCamera.rect.y + CarViewPos3.y * MiniMapCamera.rect.height));

        GUIUtility.RotateAroundPivot(CarAngle3, CarPivot3);
        GUI.DrawTexture(new Rect(
            Screen.width * (MiniMapCamera.rect.x + CarViewPos3.x * MiniMapCamera.rect.width) - 7.5f,
            Screen.height * (1.0f - (MiniMapCamera.rect.y + CarViewPos3.y * MiniMapCamera.rect.height)) - 7.5f,
            15.0f,
            15.0f),
            CarsIcons[2]);
        GUI.matrix = meSaveMatrix;
    }

}
