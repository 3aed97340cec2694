/*
 * Shows a splash and then opens the main menu. Awake turns off portrait autorotation, and Start
 * fades trFadeBg to alpha 0 over 3 s. iTween then calls done by name, which waits 2 s and fades
 * back to alpha 1 over 1 s. Its LoadScene callback waits 0.2 s and loads mainmenu.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;


public class CompanySplash : MonoBehaviour {

	public Transform trFadeBg;


	void Awake(){
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
	}


	void Start () {
		iTween.FadeTo(trFadeBg.gameObject, iTween.Hash("alpha",0,"time",3f,"easetype",iTween.EaseType.linear,"oncomplete","done","oncompletetarget",gameObject));
	}

	void done(){
		iTween.FadeTo(trFadeBg.gameObject, iTween.Hash("alpha",1,"time",1f,"easetype",iTween.EaseType.linear,"oncomplete","LoadScene","oncompletetarget",gameObject,"delay",2f));
	}
	IEnumerator LoadScene(){
		yield return new WaitForSeconds (0.2f);
		SceneManager.LoadScene ("mainmenu");
	}
}
