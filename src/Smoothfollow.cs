using UnityEngine;

/// <summary>
/// Camera follow for the race: keeps the offset the camera has from "playercar" when it is first
/// enabled. Height and distance are held exactly so everything placed relative to the camera keeps
/// pace; the sideways follow is smoothed, which leaves room for the camera shake.
/// </summary>
public class Smoothfollow : MonoBehaviour {

	public float damping = 3f;

	private Transform target;

	private Vector3 offset;

	void Start () {
		target = GameObject.Find("playercar").transform;
		offset = transform.position - target.position;
	}

	void LateUpdate () {
		Vector3 wanted = target.position + offset;
		transform.position = new Vector3(Mathf.Lerp(transform.position.x, wanted.x, Time.deltaTime * damping), wanted.y, wanted.z);
	}
}
