/*
 * Each physics step turns the wheel by twice carscript.carSpeed, about forward or left per
 * rotationSide, and holds still while paused or after game over; other rotationSide values never
 * turn.
 */
using UnityEngine;

public class rotatewheel : MonoBehaviour {

	public string rotationSide;

	private Transform carWheel;

	// Use this for initialization
	void Start () {
		carWheel = transform;
	}

	void FixedUpdate () {

        if (gameplayUI.isGamePaused || carscript.isGameOver) {
        } else { 
		    if(rotationSide == "forward") {
			    carWheel.Rotate(Vector3.forward * 2 * carscript.carSpeed);
		    }else if(rotationSide == "right") {
			    carWheel.Rotate(Vector3.left * 2 * carscript.carSpeed);
            } 
        }
		
	}
}
