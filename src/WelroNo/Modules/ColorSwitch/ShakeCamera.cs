/*
 * Shakes the main camera around the position it had at Start. Start keeps the inspector's strength
 * and shakeTime as defaults, and StartShake restores both and sets isShaking. Each Update during a
 * shake moves the camera by a random offset within plus or minus strength on each axis, then
 * scales strength by decay. When the time runs out, the camera snaps back to its origin and the
 * shake stops.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace WelroNo.Modules.ColorSwitch {
	public class ShakeCamera : MonoBehaviour {
		
		public Transform cameraObject;
		private Vector3 strengthDefault;
		private float shakeTimeDefault;
		
		public float  decay = 0.8f;	
		public float  shakeTime = 1f;	
		public Vector3  strength;	
		public bool    playOnAwake = true;
		public bool    isShaking;
		public float   delay;
		
		public Vector3 cameraOrigin;
		
		private Camera mainCamera;
		
		void  Start (){
			mainCamera = Camera.main;
			cameraObject = mainCamera.transform;
			// The origin is captured only once, so both the shake and the final reset pull the
			// camera back here, undoing any move made since Start.
			cameraOrigin = mainCamera.transform.position;
			strengthDefault = strength;
			shakeTimeDefault = shakeTime;
			if (playOnAwake){
				StartShake();
			}
			
		}
		
		public void Update() {
			if (isShaking && cameraObject != null){
				if (shakeTime > 0){
					shakeTime -= Time.deltaTime;
					Vector3 newPosition = mainCamera.transform.position;
					newPosition.x = cameraOrigin.x + Random.Range (-strength.x, strength.x);
					newPosition.y = cameraOrigin.y + Random.Range (-strength.y, strength.y);
					newPosition.z = cameraOrigin.z + Random.Range (-strength.z, strength.z);
					mainCamera.transform.position = newPosition;
					// Decay applies per frame, not per second, so how fast the shake fades depends
					// on frame rate. With 0.8, strength is about 0.107 of its start after 10
					// frames.
					strength *= decay;
				} else if (mainCamera.transform.position != cameraOrigin){
					shakeTime = 0f;
					mainCamera.transform.position = cameraOrigin;
					isShaking = false;
				}
			}
		}
		
		
		public void StartShake (){
			isShaking = true;
			strength = strengthDefault;
			shakeTime = shakeTimeDefault;
			
		}
		
		public IEnumerator WaitASec(float time) {
			yield return new WaitForSeconds(time);
		}

	}
}
