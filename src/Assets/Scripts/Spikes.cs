/*
 * Cycles the spikes while playerCollided is false. Each cycle waits two seconds, plays the out
 * sound at the camera, moves the spikes up to upPosition, waits one second, plays the in sound and
 * moves them back down.
 */
using System.Collections;
using UnityEngine;

public class Spikes : MonoBehaviour {
	public float moveSpeed;
	public Transform spikes;
	public Transform upPosition;
	public Transform downPosition;
	public AudioClip spikesIn;
	public AudioClip spikesOut;

	private bool playerCollided;

	void Start () {
		StartCoroutine(SpikeMovement());
	}

	IEnumerator SpikeMovement(){
		while(!playerCollided){
			yield return new WaitForSeconds(2.0f); //Wait
			AudioSource.PlayClipAtPoint(spikesOut, Camera.main.transform.position);

			// MoveTowards lands exactly on the target once it is within one step, so this exact
			// comparison ends the loop; moveSpeed must be positive for it to get there.
			while(spikes.position != upPosition.position){
				spikes.position = Vector3.MoveTowards(spikes.position, upPosition.position, (Time.deltaTime * moveSpeed));
				yield return null;
			}
			
			yield return new WaitForSeconds(1.0f); //Wait
			AudioSource.PlayClipAtPoint(spikesIn, transform.position);

			while(spikes.position != downPosition.position){
				spikes.position = Vector3.MoveTowards(spikes.position, downPosition.position, (Time.deltaTime * moveSpeed));
				yield return null;
			}
		}
	}
}
