/*
 * An empty marker component; DeweyController only fires the shoelace at colliders that carry it.
 */
using UnityEngine;

public class Attachable : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
