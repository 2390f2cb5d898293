/*
 * Runs the title screen. Two seconds after Awake it shows the click prompt and the instructions
 * and starts accepting a click. A click hides the title elements and, half a second later, enables
 * Dewey's input and switches from the first to the second camera soundtrack.
 */
using System.Collections;
using UnityEngine;

public class StartScreen : MonoBehaviour {
	public AudioSource background1;
	public AudioSource background2;
	public Transform logo;
	public Transform clickText;
	public Transform instructions;
	public DeweyController dewey;

	private bool clickable;

	void Awake () {
		// This overwrites the inspector values with the first two AudioSources under the main
		// camera, so at least two must exist there.
		AudioSource[] soundTracks = Camera.main.GetComponentsInChildren<AudioSource> (); //Get audio sources
		background1 = soundTracks [0];
		background2 = soundTracks [1];

		StartCoroutine (DisplayStartButton ());
		clickable = false;
	}

	void Update () {
		if(clickable && Input.GetMouseButtonDown(0)){
			logo.gameObject.SetActive(false);
			clickText.gameObject.SetActive(false);
			instructions.gameObject.SetActive(false);
			// Clearing clickable makes a second click do nothing while StartGame is waiting.
			clickable = false;
			StartCoroutine(StartGame());
		}
	}

	IEnumerator StartGame(){
		yield return new WaitForSeconds (0.5f);
		dewey.activeInput = true;
		background1.Stop ();
		background2.Play ();
	}

	IEnumerator DisplayStartButton(){
		yield return new WaitForSeconds (2.0f);
		clickText.gameObject.SetActive(true);
		instructions.gameObject.SetActive(true);
		clickable = true;
	}
}
