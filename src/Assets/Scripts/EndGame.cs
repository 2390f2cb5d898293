/*
 * Win trigger: when Dewey enters, it raises the two floor tiles' sorting order, stops Dewey's
 * control, and disables the floor collider so nothing rests on it any more. One second later it
 * stops the music, plays the win sound and shows the win text.
 */
using System.Collections;
using UnityEngine;

public class EndGame : MonoBehaviour {
	public GameObject winText;
	public AudioClip winSound;
	public DeweyController dewey;
	public Collider2D floor;
	public SpriteRenderer floorTile1;
	public SpriteRenderer floorTile2;

	void OnTriggerEnter2D(Collider2D other){
		if(other.gameObject == dewey.gameObject){
			floorTile1.sortingOrder = 4;
			floorTile2.sortingOrder = 4;
			dewey.EndGame();
			floor.enabled = false;
			StartCoroutine (EndTheGame ());
		}
	}

	IEnumerator EndTheGame(){
		yield return new WaitForSeconds(1.0f);
		// Index 1 is the second AudioSource under the main camera, the same one StartScreen plays
		// as background2.
		Camera.main.GetComponentsInChildren<AudioSource>()[1].Stop (); //Stop game play music
		AudioSource.PlayClipAtPoint(winSound, transform.position);
		winText.SetActive(true);
	}
}
