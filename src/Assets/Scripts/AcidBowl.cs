/*
 * When Dewey's body enters this trigger, it shows the end-game object, stops Dewey's input and
 * shoelace, and plays the acid and losing sounds.
 */
using UnityEngine;

public class AcidBowl : MonoBehaviour {
	public GameObject endGame;
	public DeweyController dewey;
	public AudioClip loseSound;
	public AudioClip acid;

	void OnTriggerEnter2D(Collider2D other){
		if(other.gameObject == dewey.gameObject){
			endGame.SetActive (true);
			dewey.EndGame();

			AudioSource.PlayClipAtPoint(acid, transform.position);
			AudioSource.PlayClipAtPoint(loseSound, transform.position);
		}
	}
}
