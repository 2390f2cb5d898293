/*
 * Plays the bed-jump sound at the bed's position each time Dewey's body collides with it.
 */
using UnityEngine;

public class Bed : MonoBehaviour {

	public DeweyController dewey;
	public AudioClip bedJump;

	void Start () {
	
	}
	
	void Update () {
	
	}

	void OnCollisionEnter2D(Collision2D other){
		if(other.gameObject == dewey.gameObject){
			AudioSource.PlayClipAtPoint (bedJump, transform.position);
		}
	}
}
