using UnityEngine;

/// <summary>
/// Loading screen component with no behaviour of its own.
/// </summary>
public class WndGamePlayLoading : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
