/*
 * Losing trigger: when Dewey enters, it plays the losing sound, shows the end-game object and
 * stops Dewey's input and shoelace.
 */
using UnityEngine;

public class SpikeHitBox : MonoBehaviour {
	public AudioClip loseSound;
	public GameObject endGame;
	public DeweyController dewey;

	void Start () {
	
	}
	
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D other){
		if(other.gameObject == dewey.gameObject){
			AudioSource.PlayClipAtPoint(loseSound, transform.position);
			endGame.SetActive(true);
			dewey.EndGame();
		}
	}
}
