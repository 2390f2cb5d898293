/*
 * Moves the camera each frame a fraction of the way toward its target on x and y, then clamps the
 * result to the min and max bounds.
 */
using UnityEngine;

public class SmoothCamera : MonoBehaviour {
	public Vector2 maxXAndY;
	public Vector2 minXAndY;
	public Transform cameraTarget;
	public float xSmooth = 10;
	public float ySmooth = 10;

	void Update () {
		TrackPlayer ();
	}

	void TrackPlayer(){
		float targetX = transform.position.x;
		float targetY = transform.position.y;
		
		// The lerp factor is smooth times deltaTime; for example, 10 × 0.016 = 0.16 closes 16% of
		// the gap per frame, and Lerp caps the factor at 1.
		targetX = Mathf.Lerp(transform.position.x, cameraTarget.position.x, xSmooth * Time.deltaTime);
		targetY = Mathf.Lerp(transform.position.y, cameraTarget.position.y, ySmooth * Time.deltaTime);
		
		targetX = Mathf.Clamp (targetX, minXAndY.x, maxXAndY.x);
		targetY = Mathf.Clamp (targetY, minXAndY.y, maxXAndY.y);
		
		transform.position = new Vector3 (targetX, targetY, transform.position.z);
	}
}
