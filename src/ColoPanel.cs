/*
 * Shows one swatch per child: SetColor tints the i-th child Image with colors[i] when more than
 * one color exists, and otherwise hides every child.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ColoPanel : MonoBehaviour
{

    public List<Color> colors;
	// Use this for initialization
	void Start ()
    {
	
	}

    public void SetColor()
    {
        if (colors.Count > 1)
        {
            int i = 0;
            foreach (Transform child in transform)
            {
                child.GetComponent<Image>().color = colors[i];
                child.gameObject.SetActive(true);
                i++;
            }
        }
        else
        {
            foreach (Transform child in transform)
            {
                child.gameObject.SetActive(false);
            }
        }
    }
	// Update is called once per frame
	void Update ()
    {
	
	}
}
