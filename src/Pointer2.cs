using UnityEngine;

public class Pointer2 : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Hides the system cursor so that this object stands in for it.
		Cursor.visible = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Screen pixel coordinates from the mouse are used directly as the position.
		gameObject.transform.position = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
	}
}
