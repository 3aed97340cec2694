/*
 * Once the object is 60 or more units beyond the camera in +z, scenery and traffic tags are
 * deactivated with their children and their createtrack counters decremented; other objects are
 * destroyed.
 */
using UnityEngine;

public class removeobjects : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(transform.position.z >= Camera.main.transform.position.z + 60f) {
			if(gameObject.tag == "envobjects") {
				createtrack.cntEnvObjects--;
				gameObject.SetActiveRecursively(false);
			}else if(gameObject.tag == "carontrack_right" || gameObject.tag == "carontrack_left") {
				createtrack.totalTrafficVehicles--;
				gameObject.SetActiveRecursively(false);
			} else {
				Destroy(gameObject);
			}
		}
	}
}
