/*
 * Records its box collider's world-space width as the link length the Shoelace uses to place it.
 */
using UnityEngine;

public class ShoelaceMiddleFragment : MonoBehaviour
{
	public float myLength;
	
	void Awake(){
		BoxCollider2D box = GetComponent<BoxCollider2D>();
		myLength = box.bounds.size.x;
	}
	
	
	void Update ()
	{
	
	}
}
