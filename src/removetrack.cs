using UnityEngine;

public class removetrack : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	bool isBehind;

	// Update is called once per frame
	void Update () {
	
		// Decrements once when the patch falls 300 units behind the camera; placing it ahead again
		// lets it count the next time.
		if(transform.position.z >= Camera.main.transform.position.z + 300f) {
			if(!isBehind) {
				createtrack.cntRoadPatch--;
			}
			isBehind = true;
		} else {
			isBehind = false;
		}
                
	}
}
