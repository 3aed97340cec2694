/*
 * Every 20 seconds, unless the game is paused, plays a thunder sound and for one second eases the
 * light's intensity toward new random values between 0.3 and 2 each frame, then resets it to 0.3.
 */
using UnityEngine;

public class lightflicker : MonoBehaviour {

	private bool doFlicker;

	float time = 20f;

	float min = 0.3f;

	float max = 2f;

	float smoothTime = 10f;

	void Start() {
		InvokeRepeating("startFlicker", time, time);
	}

	void startFlicker() {
		if(gameplayUI.isGamePaused) {
			return;
		}

		CommonFunctions.PlaySound(GameObject.Find("scenesounds/snd_thunder").GetComponent<AudioSource>());
		doFlicker = true;
		Invoke("stopFlicker", 1.0f);
	}

	void Update() {
		if(doFlicker) {
			GetComponent<Light>().intensity = Mathf.Lerp(GetComponent<Light>().intensity, Random.Range(min, max), Time.deltaTime * smoothTime);
		}
	}

	void stopFlicker() {
		doFlicker = false;
		GetComponent<Light>().intensity = 0.3f;
	}


}
