/*
 * Builds and recycles the endless gameplay scene for the environment in carselection.selectedEnv.
 * Awake loads per-level traffic and collectible settings before Start uses them to schedule three
 * InvokeRepeating timers: traffic, coins and an airplane flyover. Update moves road patches that
 * have fallen behind the camera to the far end of the road, and it stops all timers once carscript
 * reports game over or level cleared. Traffic cars and props are pooled arrays reused round-robin.
 * Coins are instantiated from Resources. New objects are placed at camera z minus a distance.
 */
using UnityEngine;
using System.Xml.Serialization;
using System;

public class createtrack : MonoBehaviour
{
	/// <summary>
	/// The negated z for the next recycled road patch, growing by 516 per move.
	/// </summary>
	int AddRoadDist = 1548;
	int AddEnvObjectDist = 100; 
	int AddCollectibleDist = 200;
	public GameObject carTrack;
	string[] strGoEnvObject;
	string[] collectibles;
	string[] arrTrafficCars;
	float roadBoundary;
	/// <summary>
	/// Static counters reset in Start. totalTrafficVehicles rises with each car placed and caps new
	/// batches at 12.
	/// </summary>
	public static int cntRoadPatch;
	public static int cntEnvObjects;
	public static int totalTrafficVehicles;
	int addTrafficVehicleInterval;
	int trafficVehicleLoopMin;
	int trafficVehicleLoopMax;
	int addCollectibleInterval;
	/// <summary>
	/// Lane cursor that persists across AddTrafficVehicle1 calls, so lanes keep rotating between
	/// batches.
	/// </summary>
	int nextCar =0;
	float trackYPos;
	public static string planePosition;
	System.Random rnd = new System.Random ();
	public GameObject[] trafficCars;
	public GameObject[] trackProps;
	public GameObject[] trackPatch;
	int countTrafficCars;
	public GameObject airplane;
	int distBetCarMin;
	int distBetCarMax;
	int trackCount;
	int propCount;
	/// <summary>
	/// Runs before Start, so the intervals passed to InvokeRepeating are already loaded.
	/// </summary>
	void Awake(){
		setLevelDefaults (levelselection.selectedLevel);
	}
	
	void Start ()
	{
		cntRoadPatch = 0;
		cntEnvObjects = 0;
		totalTrafficVehicles = 0;
		if(carselection.selectedEnv == "bridge"){
			// The bridge road sits lower; recycled patches use this y.
			trackYPos = -6.58f;
		}else{
			trackYPos = 0f;	
		}
		collectibles = new string[]{"collectibles_coin1","collectibles_coin2","collectibles_coin3","collectibles_coin4","collectibles_coin5"};
		// An environment not listed leaves roadBoundary at 0 and the name arrays null.
		switch(carselection.selectedEnv){
		case "snow":
			roadBoundary = 5.6f;
			strGoEnvObject = new string[]{"sn_tree1","sn_tree2","sn_tree3"};
			arrTrafficCars = new string[]{"traffice_car_0","traffice_car_1","traffice_car_2","traffice_car_3","traffice_car_18","traffice_car_6","traffice_car_4","traffice_car_19"};
			break;
		case "bridge":
			roadBoundary = 3.5f;
			strGoEnvObject = new string[]{"br_barrels","br_barrelswithboat","br_hut","br_ship1","br_ship2","br_ship3"};
			arrTrafficCars = new string[]{"traffice_car_0","traffice_car_1","traffice_car_2","traffice_car_3","traffice_car_5","traffice_car_7","traffice_car_9","traffice_car_16"};
			break;
		case "city":
			roadBoundary = 7.6f;
			strGoEnvObject = new string[]{"ct_house1","ct_house2","ct_house3","ct_house4","ct_house5","ct_house6","ct_house7",};
			arrTrafficCars = new string[]{"traffice_car_0","traffice_car_1","traffice_car_2","traffice_car_3","traffice_car_8","traffice_car_10","traffice_car_14","traffice_car_17","traffice_car_13"};
			break;
		case "jungle":
			roadBoundary = 6.5f;
			strGoEnvObject = new string[]{"jn_env1","jn_env2","jn_env3"};
			arrTrafficCars = new string[]{"traffice_car_0","traffice_car_1","traffice_car_2","traffice_car_3","traffice_car_12","traffice_car_9","traffice_car_18","traffice_car_7","traffice_car_16"};
			break;
		case "dry":
			roadBoundary = 4.5f;
			strGoEnvObject = new string[]{"dr_env1","dr_env2","dr_env3","dr_env4"};
			arrTrafficCars = new string[]{"traffice_car_0","traffice_car_1","traffice_car_2","traffice_car_3","traffice_car_15","traffice_car_11","traffice_car_5","traffice_car_16"};
			break;
		}

		// Each timer first fires after 10 seconds, then repeats at the level's interval in
		// seconds.
		InvokeRepeating("AddTrafficVehicle1",10.0f,addTrafficVehicleInterval);
		InvokeRepeating("AddCollectibles",10.0f,addCollectibleInterval);
		InvokeRepeating("AirPlane",25.0f,25.0f);
	}
	/// <summary>
	/// Each value is parsed with int.Parse, which throws if a level key holds a non-numeric value.
	/// </summary>
	void setLevelDefaults(string level){
		addTrafficVehicleInterval = int.Parse(CommonFunctions.getGameDictionaryData(level + "_trafficecarinterval"));
		trafficVehicleLoopMin = int.Parse(CommonFunctions.getGameDictionaryData(level + "_trafficecarloopmin"));
		trafficVehicleLoopMax = int.Parse(CommonFunctions.getGameDictionaryData(level + "_trafficecarloopmax"));
		addCollectibleInterval = int.Parse(CommonFunctions.getGameDictionaryData(level + "_collectibleinterval"));
		distBetCarMin = int.Parse(CommonFunctions.getGameDictionaryData(level + "_trafficecardistmin"));
		distBetCarMax = int.Parse(CommonFunctions.getGameDictionaryData(level + "_trafficecardistmax"));
	}

	void Update ()
	{
		// Cancelling is repeated every frame after the game ends, and nothing below runs from then
		// on.
		if(carscript.isGameOver || carscript.isLevelCleared){
			CancelInvoke("AddTrafficVehicle1");
			CancelInvoke("AddCollectibles");
			CancelInvoke("AirPlane");
			return;
		}
		if(trackCount < trackPatch.Length){
			// A patch 300 units past the camera is moved ahead to -AddRoadDist; with 1548 the first
			// lands at z = -1548, the next at -2064.
			if(trackPatch[trackCount].transform.position.z >= (Camera.main.transform.position.z + 300))
			{
				trackPatch[trackCount].transform.position = new Vector3( 0,trackYPos,-AddRoadDist);
				trackCount++;
				AddRoadDist += 516;
			}
		}
		else{
			// When the cursor passes the last patch, it wraps to 0 and checking resumes on the
			// next frame.
			trackCount = 0;
		}
	}
	void AirPlane()
	{
		// The int overload excludes the upper bound, so num is 0 to 3 and each value picks one
		// flight direction.
		int num = UnityEngine.Random.Range (0,4);
		if(gameplayUI.isGamePaused)
			return;
		CommonFunctions.PlaySound(GameObject.Find("scenesounds/snd_airplane").GetComponent<AudioSource>());
		if(num == 0)
		{
			planePosition = "front";
			airplane.SetActiveRecursively(true);
			// The integer range gives x from -9 to 9.
			airplane.transform.position = new Vector3(UnityEngine.Random.Range(-9,10),10,Camera.main.transform.position.z - 100);
			airplane.transform.rotation =  Quaternion.identity;
		}
		else if(num == 1)
		{
			planePosition = "back";
			airplane.SetActiveRecursively(true);
			airplane.transform.position = new Vector3(UnityEngine.Random.Range(-9,10),10,Camera.main.transform.position.z + 100);
			airplane.transform.rotation =  Quaternion.Euler(0,180,0);
		}
		else if(num == 2)
		{
			planePosition = "left";
			airplane.SetActiveRecursively(true);
			airplane.transform.position = new Vector3(26,8.66f,Camera.main.transform.position.z - 50);
			airplane.transform.rotation = Quaternion.Euler(0,-90,-27);
			airplane.transform.localScale = new Vector3(1.1f,1.1f,1.1f);
		}
		else if(num == 3)
		{
			planePosition = "right";
			airplane.SetActiveRecursively(true);
			airplane.transform.localPosition = new Vector3(-26,8.66f,Camera.main.transform.position.z - 50);
			airplane.transform.rotation = Quaternion.Euler(0,90,-27);
			airplane.transform.localScale = new Vector3(1.1f,1.1f,1.1f);
		}
		// Picks airplane_0, airplane_1 or airplane_2 as the texture.
		airplane.GetComponent<Renderer>().material.mainTexture = Resources.Load("airplaneTex/airplane_" + UnityEngine.Random.Range(0,3)) as Texture;
	}

	/// <summary>
	/// Places a random coin prefab 200 units ahead of the camera at a float x within plus or minus
	/// roadBoundary.
	/// </summary>
	void AddCollectibles()
	{
		if(gameplayUI.isGamePaused)
			return;

		Instantiate (
		             Resources.Load("prefabs/collectibles/" + collectibles[UnityEngine.Random.Range(0,collectibles.Length)])
		             ,
		             new Vector3(UnityEngine.Random.Range(-roadBoundary,roadBoundary),0,Camera.main.transform.position.z - AddCollectibleDist)
		             ,Quaternion.identity
		             );
	}

	/// <summary>
	/// Moves the next patch the same way Update does and also counts placements in cntRoadPatch.
	/// </summary>
	void AddRoad() {
		if(gameplayUI.isGamePaused)
			return;

		if(trackCount < trackPatch.Length){
			trackPatch[trackCount].transform.position = new Vector3( 0,trackYPos,-AddRoadDist);
			trackCount++;
			AddRoadDist += 516;
			cntRoadPatch++;
		}
		else{
			trackCount = 0;	
		}
	}
	/// <summary>
	/// Moves the next prop 300 units ahead of the camera. When the cursor is past the end, it wraps
	/// without placing anything, though cntEnvObjects still rises.
	/// </summary>
	void AddEnvObject() {
		if(gameplayUI.isGamePaused)
			return;
		if(propCount < trackProps.Length){
			trackProps[propCount].SetActiveRecursively(true);
			trackProps[propCount].transform.position = new Vector3( 0,0,Camera.main.transform.position.z - 300);
			propCount++;
		}
		else{
			propCount =0;	
		}
		cntEnvObjects++;
	}

	void AddTrafficVehicle1()
	{
		// Places a batch of pooled traffic cars in rotating lanes, one behind another, well ahead
		// of the player.
		int maxLanes = 0,rndcar;
		float xPos = 0;
		Vector3 newPos;
		int lane = 0;
		// The int overload excludes trafficVehicleLoopMax, so a batch holds at most max - 1 cars.
		int loopValue = UnityEngine.Random.Range (trafficVehicleLoopMin,trafficVehicleLoopMax);
		Quaternion rotation = new Quaternion();
		string tagName;
		//When traffic cars are higher than 12 return.
		#region rules to add cars
		//if traffic cars are more than 12 or game is paused or user's car is not running at half of maximum speed return
		if(totalTrafficVehicles + loopValue > 12 || gameplayUI.isGamePaused || carscript.carSpeed < (carscript.carMaxSpeed/2))
			return;
		#endregion
		#region rules to set out traffic lanes
		//select the number of traffic lanes based on the environment.

		switch(carselection.selectedEnv){
		case "bridge":
			maxLanes = 2;
			break;
		case "city":
			maxLanes = 4;
			break;
		case "dry":
			maxLanes = 2;
			break;
		case "snow":
			maxLanes = 3;
			break;
		case "jungle":
			maxLanes = 3;
				break;
		}
		#endregion
		//pick a random car
		rndcar = rnd.Next(0,trafficCars.Length);
		//Create a Z pos for new car, start car from a random distance.
		//this is to accomodate for different speed of car user is driving.
		int carRow = Mathf.FloorToInt(Camera.main.transform.position.z - rnd.Next(450,550));
		//Run a loop till number of car needs to be generated
		for(int j = 0; j < loopValue; j++)
		{
				//if the current lane value less thant total lanes increase the current lane value, otherwise set it to 0
				if(nextCar <  maxLanes){
					// With maxLanes 2, lanes come out 0, 1, 1, 0, 1, 1, because the reset pass
					// below keeps the last lane.
					lane = nextCar;
					nextCar++;
				}else{
					nextCar = 0;
				}
				//get teh x position depending on the lane
			xPos = CommonFunctions.getVehiclePos(lane);
				//set the tag
				if(xPos == CommonFunctions.BridgeCarPosition.Right || xPos == CommonFunctions.CityCarPosition.RI || xPos == CommonFunctions.CityCarPosition.RO
				   || xPos == CommonFunctions.DryCarPosition.Right || xPos == CommonFunctions.SnowCarPosition.Center)
					tagName="carontrack_right";
				else
					tagName = "carontrack_left";
				//set the rotation
				rotation = Quaternion.Euler(new Vector3(0,180,0));
				
				//set the position
			newPos = new Vector3(xPos,0,carRow - (j * UnityEngine.Random.Range(distBetCarMin,distBetCarMax)));
				//create the cars
				trafficCars[countTrafficCars].SetActiveRecursively(true);
				// Example: camera z 0 and an offset of 500 give carRow -500; with a spacing of 40,
				// the third car (j 2) lands at z -580.
				trafficCars[countTrafficCars].transform.position = newPos;
				trafficCars[countTrafficCars].transform.rotation = rotation;
				trafficCars[countTrafficCars].tag = tagName;
				totalTrafficVehicles++;
				// The pool cursor wraps to 0 after the last car, so the oldest car is reused.
				if(countTrafficCars < trafficCars.Length-1)
					countTrafficCars++;
				else
					countTrafficCars = 0;
		}
	}


}
