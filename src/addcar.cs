/*
 * Spawns the player car in Awake: it loads the prefab named by carselection.selectedCar from
 * Resources under prefabs/playercars, places it at (0, 0, 172) and names the instance playercar.
 */
using UnityEngine;

public class addcar : MonoBehaviour {
	private GameObject playerCar;
	private GameObject finishLine;
	private string carname;
	
	void Awake () {
		playerCar = Instantiate (Resources.Load ("prefabs/playercars/"+carselection.selectedCar), new Vector3 (0,0,172), Quaternion.identity) as GameObject;
		playerCar.name = "playercar";
	
	}
	
	void Start () {
		
	}
	
	void Update () {
		
	}
}
