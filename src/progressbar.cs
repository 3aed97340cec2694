/*
 * Shows race progress as a vertical bar centred on the left edge. Update turns the player car's z
 * distance from the start point toward the finish line into a height, and OnGUI draws the bar with
 * an icon placed at that height.
 */
using UnityEngine;

public class progressbar : MonoBehaviour {

	private float barWidth;
	private float barHeight;

	public GUIStyle progIcon;
	public GUIStyle progBar;

	private float progIconSize;
	private float barProgress;

	private Transform startPoint;
	private Transform endPoint;
	private Transform playerPos;

	private float totalDist;
	private float playerDist;
	private float playerProgress;

	// Use this for initialization
	void Start () {
		playerPos = GameObject.Find("playercar").transform;
		startPoint = GameObject.Find("startpoint").transform;
		endPoint = GameObject.Find("finishline").transform;
		barHeight = Screen.height / 1.5f;
		barWidth = Screen.width * 0.03f;
		progIconSize = barWidth / 1.5f;
	}
	
	// Update is called once per frame
	void Update () {
		totalDist = endPoint.position.z - startPoint.position.z;
		playerDist = playerPos.position.z - startPoint.position.z;
		// With start z 0, finish z 1000 and car z 250 this gives 25, so the icon rises a quarter
		// of barHeight. At 0 the icon sits on the bottom; at 100 its bottom edge meets the bar's
		// top. Progress is not clamped.
		playerProgress = (playerDist / totalDist) * 100f;

		barProgress = (playerProgress / 100f) * barHeight;
	}

	void OnGUI() {
		GUI.BeginGroup(new Rect(5, (Screen.height / 2) - (barHeight / 2f),
			barWidth, barHeight));
			GUI.Box(new Rect(0, 0,barWidth, barHeight),"",progBar);
			GUI.Label(new Rect((barWidth / 2f) - (progIconSize / 2f),
				barHeight - barProgress - (progIconSize) , progIconSize, progIconSize),"",progIcon);
		GUI.EndGroup();
	}
}
