using UnityEngine;
using UnityEngine.UI;

public class ShadowLabel : MonoBehaviour {

	private Text ParentText;
	private Text ChildText;

	// Use this for initialization
	void Start () {
		// Needs a parent holding a Text component.
		ParentText = transform.parent.GetComponent<Text>();
		ChildText = GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
		// Copies every frame so later changes to the parent label also show in the shadow.
		ChildText.text = ParentText.text;
	}
}
