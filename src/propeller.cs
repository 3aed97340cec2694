using UnityEngine;

public class propeller : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		// Turns 50 degrees per frame, so spin speed follows the frame rate.
		transform.Rotate(Vector3.forward * 50);

	}
}
