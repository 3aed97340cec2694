using UnityEngine;

public class removetrack : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Decrements every frame while beyond 300 units, since nothing here stops it after the
		// first time.
		if(transform.position.z >= Camera.main.transform.position.z + 300f) {
			createtrack.cntRaodPatch--;
		}
                
	}
}
