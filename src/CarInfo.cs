/*
 * Holds a car's shop data and its paint materials. Start applies material[MaterialId] to the first
 * child renderer. In the "garage" scene it also hands Colors to the ColoPanel object and has it
 * redraw. SetMaterial changes the paint later and records the chosen id.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarInfo : MonoBehaviour
{

    public string Name;
    public int Speed;
    public int Brake;
    public int Value;
    public Material[] material;
    public int MaterialId;

    public List<Color> Colors;

    /// <summary>
    /// Maps lowercase color names to Unity colors. DictionaryInit must run once per instance,
    /// because Dictionary.Add throws on a duplicate key.
    /// </summary>
    Dictionary<string, Color> StringColor = new Dictionary<string, Color>();

    void DictionaryInit()
    {
        StringColor.Add("blue", Color.blue);
        StringColor.Add("green", Color.green);
        StringColor.Add("red", Color.red);
        StringColor.Add("yellow", Color.yellow);
    }
    void Start()
    {
        DictionaryInit();
        if (material.Length > 0)
        {
            GetComponentInChildren<Renderer>().material = material[MaterialId];
            foreach (Material mat in material)
            {
                string MaterialPrefix = string.Empty;
                if (Name == "DefaultCar")
                {
                    MaterialPrefix = "Vehicle_Car01_";
                }
                else
                {
                    MaterialPrefix = "Vehicle_Ute_";
                }
                // The prefix is stripped from the material name before lowercasing, so
                // "Vehicle_Ute_Red" becomes "red" and matches a key.
                string ColorString = mat.name.Replace(MaterialPrefix, string.Empty);
                ColorString = ColorString.ToLower();
                if (StringColor.ContainsKey(ColorString.ToLower()))
                {
                    Color color = StringColor[ColorString.ToLower()];
                }

            }
        }
        if (Application.loadedLevelName == "garage")
        {
            ColoPanel panel = GameObject.Find("ColorPanel").GetComponent<ColoPanel>();
            if (panel != null)
            {
                panel.colors = Colors;
                panel.SetColor();
            }
        }
    }
    /// <summary>
    /// id must be a valid index into material. It is stored so later reads of MaterialId match the
    /// paint shown.
    /// </summary>
    public void SetMaterial(int id)
    {
        GetComponentInChildren<Renderer>().material = material[id];
        MaterialId = id;
    }
}
